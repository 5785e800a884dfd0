/*
 * Renders a grid view to PDF or to a page image, and builds a cache of per-page metafile images,
 * using page setup read from BaseProperties.CustomProperties. ExportToPdf first prints through the
 * view itself, where Gv_PrintInitialize1 hooks the view's print link to apply margins, paper,
 * orientation and the marginal header and footer handlers. When needed, ExportToPdf then rebuilds
 * the document through a CompositeLink wrapping RenderControl. GeneratePageImagesNoHeader prints
 * RenderControl through its own link with no marginal handlers, writes each page to a temporary
 * metafile and loads the pages into PageImages. The plink field, the page-number fields and
 * ReportImageUpToDate are shared by these paths, and RenderControl's parent, view and data source
 * are changed while rendering and restored afterwards.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Remoting.Contexts;
using System.Windows.Forms;
using AForge.Controls;
using AForge.Imaging;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrintingLinks;
using RENREDOR.Classes.Objects.Static;
using TubeProLicensing;
using TubeProUI.Properties;
using GUI;
using TubeProUI;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Timer = System.Threading.Timer;
using System.Collections.Generic;
using DevExpress.Utils.Drawing;
using System.Windows.Threading;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using System.Drawing.Drawing2D;
using DevExpress.Office.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraSpreadsheet;
using System.Data.SqlClient;

namespace RENREDOR.Classes.Objects
{
    public partial class DataSource : ChartSource 
    {

        /// <summary>
        /// Exports the grid to a PDF file, or when exportToImage is set, to an image of page 1. It
        /// always writes a plain PDF through the view first. The paged, header-and-footer version
        /// is built when the cached page images are stale or empty, or for an image, and it
        /// writes over the same file. An exception puts the render grid back and goes on to the
        /// caller.
        /// </summary>
        public void ExportToPdf(GridView gv, string filename, int currentPagecount = 0, int totalPagecount = 0, bool exportToImage = false)
        {
            // Captured before anything moves RenderControl, so the outer catch can tell whether
            // the control was re-parented and put it back.
            var parent = RenderControl?.Parent;
            try
            {
                _gvCurrent = gv;
                // Header text wraps and the header row is sized to fit it, so long captions print
                // on several lines instead of being cut off.
                _gvCurrent.OptionsView.ColumnHeaderAutoHeight = DefaultBoolean.True;

                _gvCurrent.OptionsPrint.AllowMultilineHeaders = true;
                _gvCurrent.ColumnPanelRowHeight = -1;
                _gvCurrent.AppearancePrint.HeaderPanel.TextOptions.WordWrap = WordWrap.Wrap;
                _gvCurrent.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.Wrap;
                _gvCurrent.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
                _gvCurrent.Appearance.HeaderPanel.Options.UseTextOptions = true;


                // Removing before adding leaves exactly one subscription even when ExportToPdf
                // runs again on the same view, so the print setup is not applied twice.
                gv.PrintInitialize -= Gv_PrintInitialize1;
                gv.PrintInitialize += Gv_PrintInitialize1;

                // The caller's page numbers are kept in fields, but Gv_PrintInitialize1 overwrites
                // the total with the page count of the view's own print link.
                exportReportStartPageNumber = currentPagecount;
                exportReportTotalPageNumber = totalPagecount;
                try
                {
                    // CreateDocument builds the view's printable document, and the view's
                    // ExportToPdf raises PrintInitialize. That lets Gv_PrintInitialize1 apply page
                    // setup and marginal handlers to the link before the file is written.
                    gv.CreateDocument();
                    plink = new PrintableComponentLink();
                    plink.PrintingSystem = new PrintingSystem();
                    exportReportTotalPageNumber = plink.PrintingSystem.PageCount;
                    gv.ExportToPdf(filename);
                }
                catch
                {
                    // A failure in the first attempt gets one retry of the same steps. If this
                    // also throws, the outer catch restores RenderControl and rethrows. Here plink
                    // is whatever the field held when the first attempt stopped.
                    gv.CreateDocument();
                    exportReportTotalPageNumber = plink.PrintingSystem.PageCount;
                    gv.ExportToPdf(filename);
                }

                // The paged rebuild runs when the cached images are out of date or none exist, and
                // always for an image. Otherwise only the plain export above has run.
                if (exportToImage || !ReportImageUpToDate || PageImages.Count == 0)
                {
                    _gvCurrent = gv;
                    _gvCurrent.OptionsView.ColumnHeaderAutoHeight = DefaultBoolean.True;

                    _gvCurrent.OptionsPrint.AllowMultilineHeaders = true;
                    _gvCurrent.ColumnPanelRowHeight = -1;
                    _gvCurrent.AppearancePrint.HeaderPanel.TextOptions.WordWrap = WordWrap.Wrap;
                    _gvCurrent.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.Wrap;
                    _gvCurrent.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
                    _gvCurrent.Appearance.HeaderPanel.Options.UseTextOptions = true;

                    // Each column header also gets wrapping, with UseTextOptions switched on so
                    // that its own text options take effect.
                    foreach (GridColumn column in _gvCurrent.Columns)
                    {
                        column.AppearanceHeader.TextOptions.WordWrap = WordWrap.Wrap;
                        column.AppearanceHeader.Options.UseTextOptions = true;
                    }

                    // Reset from the arguments because the plain export above may have replaced
                    // the total with the view link's page count.
                    exportReportStartPageNumber = currentPagecount;
                    exportReportTotalPageNumber = totalPagecount;
                    // Kept in its own try so that a failure to hide the caption does not stop the
                    // export.
                    try
                    {
                        _gvCurrent.OptionsView.ShowViewCaption = false;
                    }
                    catch
                    {
                    }

                    // Emptied here, so PageImages.Count is 0 afterwards and the next ExportToPdf
                    // or GeneratePageImagesNoHeader call takes its rebuild branch again.
                    PageImages = new List<PageImage>();
                    // defaultLink is the document actually exported: it wraps plink, which prints
                    // RenderControl, and it adds the marginal header and footer.
                    CompositeLink defaultLink = new CompositeLink(new PrintingSystem());
                    plink = new PrintableComponentLink();
                    plink.PrintingSystem = new PrintingSystem();

                    Link headerLink = new Link();
                    headerLink.CreateDetailHeaderArea += headerLink_CreateDetailArea;

                    Link linkfooter = new Link();
                    linkfooter.CreateDetailFooterArea += footerLink_CreateDetailArea;

                    // Re-read just before RenderControl is moved onto the main form, so both the
                    // cleanup below and the outer catch return it to this parent.
                    parent = RenderControl.Parent;
                    frmMain.self.Controls.Add(RenderControl);
                    // RenderControl is switched to the caller's view, and both refreshes run
                    // before plink takes it as its component, so the printed rows are current.
                    RenderControl.MainView = gv;
                    RenderControl.RefreshDataSource();
                    RenderControl.MainView.RefreshData();

                    plink.Component = RenderControl;
                    checkGridValues();
                    System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.emf");
                    ImageExportOptions imageOptions = new ImageExportOptions();
                    imageOptions.PageBorderWidth = 0;
                    defaultLink.Links.Add(plink);
                    // Margins are stored as decimal strings, parsed with sdbl and scaled by 100,
                    // so a stored 0.75 becomes 75. The int cast truncates, so 0.755 also gives 75.
                    plink.PrintingSystem.PageSettings.LeftMargin = (int)(BaseProperties.CustomProperties["mgl".ToUpper()].Value.sdbl() * 100);
                    plink.PrintingSystem.PageSettings.RightMargin = (int)(BaseProperties.CustomProperties["mgr".ToUpper()].Value.sdbl() * 100);
                    plink.PrintingSystem.PageSettings.TopMargin = (int)(BaseProperties.CustomProperties["mgt".ToUpper()].Value.sdbl() * 100);
                    plink.PrintingSystem.PageSettings.BottomMargin = (int)(BaseProperties.CustomProperties["mgb".ToUpper()].Value.sdbl() * 100);
                    // The stored value is a PaperKind number. Only Custom reads paperWidth and
                    // paperHeight, scaled by 100 like the margins, so 8.5 by 11 becomes 850 by
                    // 1100.
                    plink.PrintingSystem.PageSettings.PaperKind = (PaperKind)Convert.ToInt32(BaseProperties.CustomProperties["PaperKind".ToUpper()].Value);

                    if (plink.PrintingSystem.PageSettings.PaperKind == PaperKind.Custom)
                    {
                        plink.CustomPaperSize = new System.Drawing.Size((int)(BaseProperties.CustomProperties["paperWidth".ToUpper()].Value.sdbl() * 100), (int)(BaseProperties.CustomProperties["paperHeight".ToUpper()].Value.sdbl() * 100));
                    }
                    plink.Margins.Left = plink.PrintingSystem.PageSettings.LeftMargin;
                    plink.Margins.Right = plink.PrintingSystem.PageSettings.RightMargin;
                    plink.Margins.Top = plink.PrintingSystem.PageSettings.TopMargin;
                    plink.Margins.Bottom = plink.PrintingSystem.PageSettings.BottomMargin;
                    // Orientation is landscape only for the exact string "Yes"; any other value,
                    // including a different case, gives portrait.
                    if (BaseProperties.CustomProperties["Page Landscape".ToUpper()].Value == "Yes")
                    {
                        plink.PrintingSystem.PageSettings.Landscape = true;
                        plink.Landscape = true;
                    }
                    else
                        plink.PrintingSystem.PageSettings.Landscape = false;
                    // Trial builds overlay a diagonal text watermark drawn in front of the
                    // content, on the pages its PageRange lists.
                    if (Program.IsTrial)
                    {
                        Watermark textWatermark = new Watermark();
                        textWatermark.Text = Program.VersionTitle + " TRIAL VERSION";
                        textWatermark.TextDirection = DirectionMode.ForwardDiagonal;
                        textWatermark.Font = new Font("Arial", 40);
                        textWatermark.ForeColor = System.Drawing.Color.DodgerBlue;
                        textWatermark.TextTransparency = 150;
                        textWatermark.ShowBehind = false;

                        textWatermark.PageRange = "1,3-5";
                        plink.PrintingSystem.Watermark.CopyFrom(textWatermark);
                    }

                    // The same handlers fill the marginal header and footer of every page in the
                    // composite document. They are detached again after a successful export.
                    defaultLink.CreateMarginalHeaderArea += headerLink_CreateDetailArea;
                    defaultLink.CreateMarginalFooterArea += footerLink_CreateDetailArea;

                    // The composite link does not inherit its orientation, paper or margins from
                    // plink, so they are copied across explicitly.
                    defaultLink.Landscape = plink.Landscape;
                    defaultLink.PaperKind = plink.PrintingSystem.PageSettings.PaperKind;
                    if (defaultLink.PaperKind == PaperKind.Custom)
                        defaultLink.CustomPaperSize = plink.CustomPaperSize;
                    plink.PrintingSystem.PageSettings.LeftMargin = (int)(BaseProperties.CustomProperties["mgl".ToUpper()].Value.sdbl() * 100);
                    plink.PrintingSystem.PageSettings.RightMargin = (int)(BaseProperties.CustomProperties["mgr".ToUpper()].Value.sdbl() * 100);
                    plink.PrintingSystem.PageSettings.TopMargin = (int)(BaseProperties.CustomProperties["mgt".ToUpper()].Value.sdbl() * 100);
                    plink.PrintingSystem.PageSettings.BottomMargin = (int)(BaseProperties.CustomProperties["mgb".ToUpper()].Value.sdbl() * 100);
                    defaultLink.Margins.Left = plink.PrintingSystem.PageSettings.LeftMargin;
                    defaultLink.Margins.Right = plink.PrintingSystem.PageSettings.RightMargin;
                    defaultLink.Margins.Top = plink.PrintingSystem.PageSettings.TopMargin;
                    defaultLink.Margins.Bottom = plink.PrintingSystem.PageSettings.BottomMargin;

                    // As with the view export, document creation gets one retry before an
                    // exception reaches the outer catch.
                    try
                    {
                        defaultLink.CreateDocument();
                    }
                    catch
                    {
                        defaultLink.CreateDocument();
                    }
                    // Globals is reset to the first page and given the composite page count, so
                    // later readers see the count of the document just built.
                    Globals.CURRENT_PAGE = 0;
                    Globals.CURRENT_PAGECOUNT = defaultLink.PrintingSystem.PageCount;
                    // Image export writes page 1 only, as a single file. The PDF branch writes
                    // every page and replaces the plain PDF written earlier under the same
                    // filename.
                    if (exportToImage)
                    {
                        ImageExportOptions printoption = new ImageExportOptions();
                        printoption.PageRange = "1-1";
                        printoption.ExportMode = ImageExportMode.SingleFilePageByPage;

                        defaultLink.ExportToImage(filename, printoption);

                    }
                    else
                        defaultLink.ExportToPdf(filename);
                    // This cleanup is reached only when document creation and export both succeed;
                    // on an exception the outer catch deals only with RenderControl.
                    plink.Dispose();
                    defaultLink.Dispose();
                    RenderControl.Parent = parent;
                    // After rendering, the data source is set to _dataTable and the control goes
                    // back to the parent captured before it was moved.
                    RenderControl.DataSource = _dataTable;
                    // Detaching this handler ends the page-setup hook, so later prints of gv made
                    // outside ExportToPdf are not routed through Gv_PrintInitialize1.
                    gv.PrintInitialize -= Gv_PrintInitialize1;
                    defaultLink.CreateMarginalHeaderArea -= headerLink_CreateDetailArea;
                    defaultLink.CreateMarginalFooterArea -= footerLink_CreateDetailArea;
                    plink.CreateMarginalHeaderArea -= headerLink_CreateDetailArea;
                    plink.CreateMarginalFooterArea -= footerLink_CreateDetailArea;
                    headerLink.CreateDetailHeaderArea -= headerLink_CreateDetailArea;
                    linkfooter.CreateDetailFooterArea -= footerLink_CreateDetailArea;
                   
                }
            }
            catch
            {
                // Restores the control only when it was actually moved. The bare throw passes the
                // original exception, with its stack trace, to the caller.
                if (RenderControl != null && RenderControl.Parent != parent)
                {
                    RenderControl.Parent = parent;
                    RenderControl.DataSource = _dataTable;
                }
                throw;
            }
        }

        /// <summary>
        /// Runs when the view prints through its own link, and points the plink field at that link
        /// so the page setup below is applied to what the view actually prints.
        /// </summary>
        private void Gv_PrintInitialize1(object sender, DevExpress.XtraGrid.Views.Base.PrintInitializeEventArgs e)
        {
            plink = (DevExpress.XtraPrinting.PrintableComponentLink)e.Link;
            // A new PrintingSystem is attached when the link has none, so the page settings below
            // have somewhere to be stored.
            if (plink.PrintingSystem == null)
                plink.PrintingSystem = new PrintingSystem();
            // Remove then add, because the view may print more than once and each print would
            // otherwise add another pair of handlers.
            plink.CreateMarginalHeaderArea -= headerLink_CreateDetailArea;
            plink.CreateMarginalFooterArea -= footerLink_CreateDetailArea;
            plink.CreateMarginalHeaderArea += headerLink_CreateDetailArea;
            plink.CreateMarginalFooterArea += footerLink_CreateDetailArea;

            // Same margin, paper and orientation rules as ExportToPdf, read from the same custom
            // properties, so the plain PDF and the rebuilt one share one page setup.
            plink.PrintingSystem.PageSettings.LeftMargin = (int)(BaseProperties.CustomProperties["mgl".ToUpper()].Value.sdbl() * 100);
            plink.PrintingSystem.PageSettings.RightMargin = (int)(BaseProperties.CustomProperties["mgr".ToUpper()].Value.sdbl() * 100);
            plink.PrintingSystem.PageSettings.TopMargin = (int)(BaseProperties.CustomProperties["mgt".ToUpper()].Value.sdbl() * 100);
            plink.PrintingSystem.PageSettings.BottomMargin = (int)(BaseProperties.CustomProperties["mgb".ToUpper()].Value.sdbl() * 100);
            plink.PrintingSystem.PageSettings.PaperKind = (PaperKind)Convert.ToInt32(BaseProperties.CustomProperties["PaperKind".ToUpper()].Value);
            plink.PaperKind = plink.PrintingSystem.PageSettings.PaperKind;

            if (plink.PrintingSystem.PageSettings.PaperKind == PaperKind.Custom)
            {
                plink.CustomPaperSize = new System.Drawing.Size((int)(BaseProperties.CustomProperties["paperWidth".ToUpper()].Value.sdbl() * 100), (int)(BaseProperties.CustomProperties["paperHeight".ToUpper()].Value.sdbl() * 100));
            }
            plink.Margins.Left = plink.PrintingSystem.PageSettings.LeftMargin;
            plink.Margins.Right = plink.PrintingSystem.PageSettings.RightMargin;
            plink.Margins.Top = plink.PrintingSystem.PageSettings.TopMargin;
            plink.Margins.Bottom = plink.PrintingSystem.PageSettings.BottomMargin;
            if (BaseProperties.CustomProperties["Page Landscape".ToUpper()].Value == "Yes")
            {
                plink.PrintingSystem.PageSettings.Landscape = true;
                plink.Landscape = true;
            }
            else
                plink.PrintingSystem.PageSettings.Landscape = false;
            // The page count read here is the one the link's printing system reports when
            // PrintInitialize fires. It goes both to Globals and to exportReportTotalPageNumber.
            Globals.CURRENT_PAGE = 0;
            Globals.CURRENT_PAGECOUNT = plink.PrintingSystem.PageCount;

            exportReportTotalPageNumber = plink.PrintingSystem.PageCount;
        }

        private void Gv_PrintExportProgress(object sender, ProgressChangedEventArgs e)
        {
        }
        

        /// <summary>
        /// Fills PageImages with one metafile per printed page of gv, rendered through
        /// RenderControl, and skips the work when the cache is marked current and is not empty.
        /// </summary>
        public void GeneratePageImagesNoHeader(GridView gv)
        {
            try
            {
                // Any exception below is caught and ignored. PageImages may then hold only the
                // pages added before the failure, and ReportImageUpToDate keeps its earlier value.
                if (!ReportImageUpToDate || PageImages.Count == 0)
                {
                    Metafile metafile = null;
                    PageImages = new List<PageImage>();
                    CompositeLink defaultLink = new CompositeLink(new PrintingSystem());
                    // This plink is a local that hides the field, so the link stored by
                    // Gv_PrintInitialize1 is not touched here.
                    PrintableComponentLink plink = new PrintableComponentLink();
                    plink.PrintingSystem = new PrintingSystem();


                    RenderControl.MainView = gv;
                    RenderControl.RefreshDataSource();
                    RenderControl.MainView.RefreshData();
                    plink.Component = RenderControl;
                    checkGridValues();
                    string FilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp.emf");
                    ImageExportOptions imageOptions = new ImageExportOptions();
                    imageOptions.PageBorderWidth = 0;


                    // Same margin scaling as the export path, with an extra conversion to float
                    // before multiplying by 100.
                    plink.PrintingSystem.PageSettings.LeftMargin = (int)(Convert.ToSingle(BaseProperties.CustomProperties["mgl".ToUpper()].Value.sdbl()) * 100);
                    plink.PrintingSystem.PageSettings.RightMargin = (int)(Convert.ToSingle(BaseProperties.CustomProperties["mgr".ToUpper()].Value.sdbl()) * 100);
                    plink.PrintingSystem.PageSettings.TopMargin = (int)(Convert.ToSingle(BaseProperties.CustomProperties["mgt".ToUpper()].Value.sdbl()) * 100);
                    plink.PrintingSystem.PageSettings.BottomMargin = (int)(Convert.ToSingle(BaseProperties.CustomProperties["mgb".ToUpper()].Value.sdbl()) * 100);
                    plink.PrintingSystem.PageSettings.PaperKind = (PaperKind)Convert.ToInt32(BaseProperties.CustomProperties["PaperKind".ToUpper()].Value);
                    plink.PaperKind = plink.PrintingSystem.PageSettings.PaperKind;
                    if (plink.PrintingSystem.PageSettings.PaperKind == PaperKind.Custom)
                    {
                        // Paper size strings go to Convert.ToSingle without sdbl, so a value it
                        // cannot parse throws and the catch ends the rebuild.
                        plink.CustomPaperSize = new System.Drawing.Size(
                     (int)(Convert.ToSingle(BaseProperties.CustomProperties["paperWidth".ToUpper()].Value) * 100),
                     (int)(Convert.ToSingle(BaseProperties.CustomProperties["paperHeight".ToUpper()].Value) * 100));
                    }
                    plink.Margins.Left = plink.PrintingSystem.PageSettings.LeftMargin;
                    plink.Margins.Right = plink.PrintingSystem.PageSettings.RightMargin;
                    plink.Margins.Top = plink.PrintingSystem.PageSettings.TopMargin;
                    plink.Margins.Bottom = plink.PrintingSystem.PageSettings.BottomMargin;
                    if (BaseProperties.CustomProperties["Page Landscape".ToUpper()].Value == "Yes")
                    {
                        plink.PrintingSystem.PageSettings.Landscape = true;
                        plink.Landscape = true;
                    }
                    else
                        plink.PrintingSystem.PageSettings.Landscape = false;
                    if (Program.IsTrial)
                    {
                        Watermark textWatermark = new Watermark();
                        textWatermark.Text = Program.VersionTitle + " TRIAL VERSION";
                        textWatermark.TextDirection = DirectionMode.ForwardDiagonal;
                        textWatermark.Font = new Font("Arial", 40);
                        textWatermark.ForeColor = System.Drawing.Color.DodgerBlue;
                        textWatermark.TextTransparency = 150;
                        textWatermark.ShowBehind = false;

                        textWatermark.PageRange = "1,3-5";
                        plink.PrintingSystem.Watermark.CopyFrom(textWatermark);
                    }

                    // WMF format with DifferentFiles writes one file per page, and the page range
                    // caps the export at 1000 pages.
                    imageOptions.Format = ImageFormat.Wmf;
                    imageOptions.ExportMode = ImageExportMode.DifferentFiles;
                    imageOptions.PageRange = "1-1000";

                    // No marginal header or footer handlers are attached to this link, so the
                    // pages carry only the grid and the optional watermark.
                    plink.ExportToImage(FilePath, imageOptions);

                    if (plink.PrintingSystem.PageCount > 0)
                    {
                        // Each page file is read back by its 1-based index, so three pages give
                        // temp1.emf to temp3.emf. The image is cloned before the metafile is
                        // disposed and the file deleted, so the PageImage holds its own copy.
                        for (int i = 1; i <= plink.PrintingSystem.PageCount; i++)
                        {
                            FilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "temp" + i + ".emf");

                            metafile = new Metafile(FilePath);

                            var myPageImage = new PageImage(i, this);

                            myPageImage.Image = (Metafile)metafile.Clone();
                            PageImages.Add(myPageImage);
                            metafile.Dispose();
                            File.Delete(FilePath);
                        }
                    }

                    // With ReportImageUpToDate set and at least one page present, the next call
                    // skips the rebuild until the flag is cleared elsewhere.
                    ReportImageWasUpdated = true;
                    ReportImageUpToDate = true;
                    CurrentInMainReport = false;
                    plink.Dispose();
                    // RenderControl is set back to _dataTable and to the first entry of GridViews,
                    // not to gv.
                    RenderControl.DataSource = _dataTable;
                    RenderControl.MainView = GridViews[0];
                }
            }
            catch
            {

            }
        }
    }

}
