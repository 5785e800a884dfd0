/*
 * Renders a grid view into a list of page images, one per printed page, with a separate up-to-date
 * flag and main-report flag for each sub-report. The string overload picks a grid view by name and
 * first adds any missing columns from the first view to the others. It then hands the view to the
 * GridView overload, which sizes the headers, sets up a printable link from the custom page
 * properties, and builds the document with the header and footer handlers attached. Each page is
 * exported to a temporary metafile and loaded into a PageImage. The handlers share the plink
 * field, _gvCurrent and the export page-number fields with that overload, so they are only valid
 * during its document creation.
 */
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraRichEdit.Commands;
using GUI;
using GUI.Reporting;
using RENREDOR.Classes.Objects.Static;
using RENREDOR.TubePro.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TubeProUI;
using static DevExpress.Utils.Svg.CommonSvgImages;

namespace RENREDOR.Classes.Objects
{
	/// <summary>The DataSource class.</summary>
	/// <seealso cref="T:RENREDOR.Classes.GUI.ChartSource"/>
	public partial class DataSource : ChartSource
	{
        #region Properties
		/// <summary>Gets or sets the current in main report.</summary>
		public override bool CurrentInMainReport
		{
			// Returns false whenever DataChanged is set, without reading or changing the stored
			// flag; otherwise returns the flag kept for the active sub-report.
			get
			{
				if (DataChanged)
				{
					return false;
				}

				// The ActiveSubReport getter already turns null into "Default", so this branch
				// only replaces an empty name.
				if (string.IsNullOrEmpty(ActiveSubReport))
				{
					ActiveSubReport = "Default";
				}

				// Ensures the key exists before the indexer below, which would throw for a missing
				// key; a new sub-report starts as not in the main report.
				if (!mCurrentInMainReport.ContainsKey(ActiveSubReport))
				{
					mCurrentInMainReport.Add(ActiveSubReport, false);
				}

				return mCurrentInMainReport[ActiveSubReport];
			}
			// Stores the flag under the active sub-report, first turning an empty name into
			// "Default" and adding the key if needed.
			set
			{
				if (string.IsNullOrEmpty(ActiveSubReport))
				{
					ActiveSubReport = "Default";
				}

				if (!mCurrentInMainReport.ContainsKey(ActiveSubReport))
				{
					mCurrentInMainReport.Add(ActiveSubReport, false);
				}

				mCurrentInMainReport[ActiveSubReport] = value;
			}
		}
		/// <summary>
		/// Gets or sets the active sub report.
		/// </summary>
		public string ActiveSubReport
        {
            // Lazily turns a null name into "Default" and adds any missing entry to both flag
            // dictionaries, so callers can index either one with the returned name.
            get {
				if (mActiveSubReport == null)
				{
					mActiveSubReport = "Default";
				}

				if (!mReportImageUpToDate.ContainsKey(mActiveSubReport))
				{
					mReportImageUpToDate.Add(mActiveSubReport, false);
				}

				if (!mCurrentInMainReport.ContainsKey(mActiveSubReport))
				{
					mCurrentInMainReport.Add(mActiveSubReport, false);
				}

				return mActiveSubReport; 
            }
			// Null is stored as is and becomes "Default" on the next read; any other value,
			// including an empty string, is added as a key to both dictionaries with a false flag.
			set 
			{ 
				mActiveSubReport = value;

				if(mActiveSubReport != null)
				{
					if (!mReportImageUpToDate.ContainsKey(mActiveSubReport))
					{
						mReportImageUpToDate.Add(mActiveSubReport, false);
					}

					if (!mCurrentInMainReport.ContainsKey(mActiveSubReport))
					{
						mCurrentInMainReport.Add(mActiveSubReport, false);
					}
				}
			}
        }
		#endregion
		#region Methods
		/// <summary>
		/// Generates the page images.
		/// </summary>
		/// <param name="skipGraphics">True to skip graphics.</param>
		public override void GeneratePageImages(bool skipGraphics = false)
        {
            // Passes the active sub-report name to the string overload, where it is matched
            // against grid view names; a name that matches no view renders nothing.
            GeneratePageImages(ActiveSubReport);
        }
        /// <summary>Generates the page images for the grid view with the given name.</summary>
        public void GeneratePageImages(string gvName)
        {
            // Every exception is swallowed here, including the one the GridView overload rethrows
            // after its rollback, so callers of this overload never see a failure.
            try
            {
                // An empty name selects the first grid view; GridViews must hold at least one
                // view, or the index throws into the empty catch.
                if (string.IsNullOrEmpty(gvName)) { GeneratePageImages(GridViews[0]); }
                else
                {
                    // Each other view whose column count differs from the first view gets every
                    // missing field of the first view added, with the same caption and made
                    // visible. Example: view 0 has A, B, C and view 1 has A, B, so C is added to
                    // view 1. A view with the same count but different fields is left as it is.
                    for (int i = 1; i < GridViews.Count; i++)
                    {
                        if (GridViews[i].Columns.Count != GridViews[0].Columns.Count)
                        {
                            foreach (DevExpress.XtraGrid.Columns.GridColumn gc in GridViews[0].Columns)
                            {
                                if (GridViews[i].Columns.ColumnByFieldName(gc.FieldName) == null)
                                {
                                    var g = GridViews[i].Columns.AddField(gc.FieldName);
                                    g.Caption = gc.Caption;
                                    g.Visible = true;
                                }

                            }
                        }
                    }
                    // Only the first view whose Name equals gvName is rendered; if none matches,
                    // PageImages keeps its previous content.
                    foreach (DevExpress.XtraGrid.Views.Grid.GridView gv in GridViews)
                    {
                        if (gv.Name == gvName) { GeneratePageImages(gv); break; }
                    }
                }
			}
            catch { }
        }


        /// <summary>
        /// Draws the footer in the marginal footer area of each page, but only when an upper-cased
        /// FooterText custom property exists. The other footer properties are read through the
        /// indexer, so a missing key throws and the outer catch drops the rest of the footer
        /// without notice.
        /// </summary>
        private void footerLink_CreateDetailArea(object sender, CreateAreaEventArgs e)
        {
            try
            {
                if (BaseProperties.CustomPropertyExists("FooterText".ToUpper()))
                {
                    DOCX_ReportGenerator rg = new DOCX_ReportGenerator();
                    PageInfoBrick pageInfo = new PageInfoBrick();
                    pageInfo.PrintingSystem = e.Graph.PrintingSystem;
                    RichTextBrick brick = new RichTextBrick();
                    // The footer text is passed through ParseRTF with the current project before
                    // it becomes the brick's RTF content.
                    brick.RtfText = rg.ParseRTF(Globals.Project, BaseProperties.CustomProperties["FooterText".ToUpper()].Value);
                    SizeF size = e.Graph.ClientPageSize;

                    // The brick spans the client page width and is as tall as the bottom margin,
                    // which GeneratePageImages sets to zero outside PDF export.
                    size.Height = plink.PrintingSystem.PageSettings.BottomMargin;
                    brick.Size = size;
                    float h = 0;
                    RectangleF rf = new RectangleF(0, h, size.Width, Convert.ToSingle(size.Height));
                    e.Graph.DrawBrick(brick, rf);
  
                    PageInfoBrick pib;
                    // rf2 keeps a zero origin and zero width and takes only the footer height.
                    RectangleF rf2 = RectangleF.Empty;
                    rf2.Height = size.Height;
                    
                    // "Page" and "Page (Number Only)" print just the page number. "Page of Pages
                    // (Number Only)" prints "n of total". Any other non-"None" value prints "Page
                    // n of total".
                    if (BaseProperties.CustomProperties["FooterTextType".ToUpper()].Value != "None")
                    {
                        if(BaseProperties.CustomProperties["FooterTextType".ToUpper()].Value== "Page")
                        {
                            pib = e.Graph.DrawPageInfo(PageInfo.Number, "Page {0}", Color.Black, rf2, BorderSide.None);
                        }
                        else if (BaseProperties.CustomProperties["FooterTextType".ToUpper()].Value == "Page (Number Only)")
                        {
                            pib = e.Graph.DrawPageInfo(PageInfo.Number, "{0}", Color.Black, rf2, BorderSide.None);
                        }
                        else if (BaseProperties.CustomProperties["FooterTextType".ToUpper()].Value == "Page of Pages (Number Only)")
                        {
                            // A positive exportReportTotalPageNumber is baked into the format text
                            // in place of this document's own page count. This lets a part of a
                            // larger export show, for example, "5 of 12" even when this document
                            // has only two pages.
                            if (exportReportTotalPageNumber > 0)
                            {
                                pib = e.Graph.DrawPageInfo(PageInfo.Number, "{0} of " + exportReportTotalPageNumber, Color.Black, rf2, BorderSide.None);
                            }
                            else
                            {
                                pib = e.Graph.DrawPageInfo(PageInfo.NumberOfTotal, "{0} of {1}", Color.Black, rf2, BorderSide.None);
                            }
                        }
                        else
                        {
                            if (exportReportTotalPageNumber > 0)
                            {
                                pib = e.Graph.DrawPageInfo(PageInfo.Number, "Page {0} of " + exportReportTotalPageNumber, Color.Black, rf2, BorderSide.None);
                            }
                            else
                            {
                                pib = e.Graph.DrawPageInfo(PageInfo.NumberOfTotal, "Page {0} of {1}", Color.Black, rf2, BorderSide.None);
                            }
                        }
                        pib.BackColor = Color.Transparent;
                        // Shifts numbering by the pages that come before this document in an
                        // export. With exportReportStartPageNumber 4, the first page reads 5; with
                        // 0 it reads 1.
                        pib.StartPageNumber = exportReportStartPageNumber + 1;
                        try
                        {
                            // FooterFont is a pipe-separated value of name, size, bold and italic,
                            // where "True" turns on bold or italic; for example,
                            // "Arial|9|True|False" gives 9-point bold Arial. A value with fewer
                            // than four parts throws inside this try, so neither the font nor the
                            // color is applied.
                            string[] f = BaseProperties.CustomProperty("FooterFont", true).Value.Split('|');
                            if (f.Length > 1)
                            {
                                float fSize = (float)HelperFunctions.sdbl(f[1]);
                                System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
                                if (f[2] == "True") { fontStyle = fontStyle | System.Drawing.FontStyle.Bold; }
                                if (f[3] == "True") { fontStyle = fontStyle | System.Drawing.FontStyle.Italic; }
                                System.Drawing.Font fnt = new System.Drawing.Font(f[0], fSize, fontStyle);
                                pib.Font = fnt;
                            }
                            pib.ForeColor = BaseProperties.CustomProperty("FooterColor", true).Color;
                        }
                        catch { }
                        // Alignment values other than Left, Center and Right (or Top, Middle and
                        // Bottom) leave the brick's existing alignment.
                        if (BaseProperties.CustomProperties["FooterTextHAlign".ToUpper()].Value == "Left") { pib.Alignment = BrickAlignment.Near; }
                        else if (BaseProperties.CustomProperties["FooterTextHAlign".ToUpper()].Value == "Center") { pib.Alignment = BrickAlignment.Center; }
                        else if (BaseProperties.CustomProperties["FooterTextHAlign".ToUpper()].Value == "Right") { pib.Alignment = BrickAlignment.Far; }

                        if (BaseProperties.CustomProperties["FooterTextVAlign".ToUpper()].Value == "Top") { pib.VertAlignment = DevExpress.Utils.VertAlignment.Top; }
                        else if (BaseProperties.CustomProperties["FooterTextVAlign".ToUpper()].Value == "Middle") { pib.VertAlignment = DevExpress.Utils.VertAlignment.Center; }
                        else if (BaseProperties.CustomProperties["FooterTextVAlign".ToUpper()].Value == "Bottom") { pib.VertAlignment = DevExpress.Utils.VertAlignment.Bottom; }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Draws the header for each page's marginal header area. It increments
        /// Globals.CURRENT_PAGE first, so the counter advances even when drawing later fails.
        /// GeneratePageImages resets the counter to 0 once the document has been created.
        /// </summary>
        private void headerLink_CreateDetailArea(object sender, CreateAreaEventArgs e)
        {
            try
            {
                Globals.CURRENT_PAGE++;
                if (BaseProperties.CustomPropertyExists("HeaderText".ToUpper()))
                {
                    DOCX_ReportGenerator rg = new DOCX_ReportGenerator();
                    PageInfoBrick pageInfo = new PageInfoBrick();
                    pageInfo.PrintingSystem = e.Graph.PrintingSystem;
                    RichTextBrick brick = new RichTextBrick();
                    // The brick is two units narrower than the client page width and as tall as
                    // the top margin, which is zero outside PDF export.
                    SizeF size = new Size();
                    size = e.Graph.ClientPageSize;
                    size.Height = plink.PrintingSystem.PageSettings.TopMargin;
                    size.Width = size.Width - 2;
                    brick.Size = size;
                    brick.RtfText = rg.ParseRTF(Globals.Project, BaseProperties.CustomProperties["HeaderText".ToUpper()].Value);
                    // After RTF parsing, the [INSPECTION_SECTION_NAME] token is replaced with the
                    // name of the inspection at Index in the project layout, followed by the
                    // section name.
                    brick.RtfText = brick.RtfText.Replace("[INSPECTION_SECTION_NAME]", "Inspection: " + _project.Layout.Inspections[Index].InspectionName + ",  Section"  + Section.Name);
                    e.Graph.DrawBrick(brick);
                    PageInfoBrick pib;
                    RectangleF rf2 = RectangleF.Empty;
                    rf2.Height = size.Height;
                    // Unlike the footer, an empty HeaderTextType also suppresses the page-number
                    // brick here.
                    if (BaseProperties.CustomProperties["HeaderTextType".ToUpper()].Value != "None" && !string.IsNullOrEmpty(BaseProperties.CustomProperties["HeaderTextType".ToUpper()].Value))
                    {
                        if (BaseProperties.CustomProperties["HeaderTextType".ToUpper()].Value == "Page")
                        {
                            pib = e.Graph.DrawPageInfo(PageInfo.Number, "Page {0}", Color.Black, rf2, BorderSide.None);
                        }
                        else if (BaseProperties.CustomProperties["HeaderTextType".ToUpper()].Value == "Page (Number Only)")
                        {
                            pib = e.Graph.DrawPageInfo(PageInfo.Number, "{0}", Color.Black, rf2, BorderSide.None);
                        }
                        else if (BaseProperties.CustomProperties["HeaderTextType".ToUpper()].Value == "Page of Pages (Number Only)")
                        {
                            if (exportReportTotalPageNumber > 0)
                            {
                                pib = e.Graph.DrawPageInfo(PageInfo.Number, "{0} of " + exportReportTotalPageNumber, Color.Black, rf2, BorderSide.None);
                            }
                            else
                            {
                                pib = e.Graph.DrawPageInfo(PageInfo.NumberOfTotal, "{0} of {1}", Color.Black, rf2, BorderSide.None);
                            }
                        }
                        else
                        {
                            if (exportReportTotalPageNumber > 0)
                            {
                                pib = e.Graph.DrawPageInfo(PageInfo.Number, "Page {0} of " + exportReportTotalPageNumber, Color.Black, rf2, BorderSide.None);
                            }
                            else
                            {
                                pib = e.Graph.DrawPageInfo(PageInfo.NumberOfTotal, "Page {0} of {1}", Color.Black, rf2, BorderSide.None);
                            }
                        }
                        // Uses the same offset as the footer, so the header and footer numbers on
                        // a page agree.
                        pib.StartPageNumber = exportReportStartPageNumber+1;
                        pib.BackColor = Color.Transparent;
                        try
                        {
                            // Uses the same pipe format as FooterFont. The guard only checks for
                            // one part, so a value without separators throws at f[1] inside the
                            // try and leaves the default font and color.
                            string[] f = BaseProperties.CustomProperty("HeaderFont", true).Value.Split('|');
                            if (f.Length > 0)
                            {
                                float fSize = (float)HelperFunctions.sdbl(f[1]);
                                System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
                                if (f[2] == "True") { fontStyle = fontStyle | System.Drawing.FontStyle.Bold; }
                                if (f[3] == "True") { fontStyle = fontStyle | System.Drawing.FontStyle.Italic; }
                                System.Drawing.Font fnt = new System.Drawing.Font(f[0], fSize, fontStyle);
                                pib.Font = fnt;
                            }
                            pib.ForeColor = BaseProperties.CustomProperty("HeaderColor", true).Color;
                        }
                        catch { }
                        if (BaseProperties.CustomProperties["HeaderTextHAlign".ToUpper()].Value == "Left") { pib.Alignment = BrickAlignment.Near; }
                        else if (BaseProperties.CustomProperties["HeaderTextHAlign".ToUpper()].Value == "Center") { pib.Alignment = BrickAlignment.Center; }
                        else if (BaseProperties.CustomProperties["HeaderTextHAlign".ToUpper()].Value == "Right") { pib.Alignment = BrickAlignment.Far; }

                        if (BaseProperties.CustomProperties["HeaderTextVAlign".ToUpper()].Value == "Top") { pib.VertAlignment = DevExpress.Utils.VertAlignment.Top; }
                        else if (BaseProperties.CustomProperties["HeaderTextVAlign".ToUpper()].Value == "Middle") { pib.VertAlignment = DevExpress.Utils.VertAlignment.Center; }
                        else if (BaseProperties.CustomProperties["HeaderTextVAlign".ToUpper()].Value == "Bottom") { pib.VertAlignment = DevExpress.Utils.VertAlignment.Bottom; }
                    }
                }
                else
                {
                    // Without HeaderText, the header shows only the current grid view's caption in
                    // 12-point bold Calibri, inside a 400 by 30 box at the top left. _gvCurrent is
                    // set by GeneratePageImages before the document is created.
                    TextBrick tb = new TextBrick(BorderSide.None, 0, Color.White, Color.Transparent, Color.Black);
                    tb.Text = _gvCurrent.ViewCaption;
                    tb.Font = new System.Drawing.Font("Calibri", 12, FontStyle.Bold);

                    tb.Rect = new RectangleF(0, 0, 400, 30);
                    e.Graph.DrawBrick(tb);
                }
            }
            catch
            {
            
            }
        }

		/// <summary>Generates the page images for the given grid view.</summary>
		/// <param name="gv">The <see cref="DevExpress.XtraGrid.Views.Grid.GridView" />.</param>
		public void GeneratePageImages(DevExpress.XtraGrid.Views.Grid.GridView gv)
        {
            // Keeps the previous list and the render control's current parent so the catch can
            // restore both before rethrowing.
            var oldImages = PageImages;
            Control p = RenderControl?.Parent;
            try
            {
                // Rebuilds only when the report image is not up to date or the list is empty;
                // otherwise the existing PageImages are kept.
                if (!ReportImageUpToDate || PageImages.Count==0)
                {
                    // The header handler reads _gvCurrent for its caption fallback; any failure
                    // while hiding the view caption is ignored.
                    _gvCurrent = gv;
                    try
                    {
                        _gvCurrent.OptionsView.ShowViewCaption = false;
                    }
                    catch { }
                    Metafile metaFile = null;
                    PageImages = new List<PageImage>();


                    // The composite link gets its own PrintingSystem, and plink gets a second one.
                    // plink's page settings are configured below and then copied onto the
                    // composite link.
                    DevExpress.XtraPrintingLinks.CompositeLink compositeLink = new DevExpress.XtraPrintingLinks.CompositeLink(new PrintingSystem());
                    plink = new DevExpress.XtraPrinting.PrintableComponentLink();
                    plink.PrintingSystem = new DevExpress.XtraPrinting.PrintingSystem();
                    // RenderControl must be non-null here, unlike in the null-conditional read
                    // above; any exception lands in the rollback catch.
                    p = RenderControl.Parent;
                    
                    // Moves RenderControl onto the main form for printing; the control is returned
                    // to p after the export.
                    frmMain.self.Controls.Add(RenderControl);

                    List<int> WidthList = new List<int>();
                    foreach (DevExpress.XtraGrid.Columns.GridColumn gc in gv.Columns) 
                    {
                        WidthList.Add(gc.VisibleWidth);
                    }

                    // Estimates the header height. For each column whose caption, measured at 1.5
                    // times its width, is wider than the column, words are appended one at a time.
                    // Each time the running text overflows, the height v doubles and the text
                    // starts again. Example: a one-line height of 15 with two overflows gives 60.
                    // The tallest result becomes the header height, which stays 0 if no caption
                    // overflows.
                    float headerHeight = 0;
                    using (Graphics graphics = gv.GridControl.CreateGraphics())
                    {
                        for (int i = 0; i < gv.Columns.Count; i++)
                        {
                            string captionLabel = gv.Columns[i].GetCaption();
                            float size = graphics.MeasureString(captionLabel, gv.AppearancePrint.HeaderPanel.Font).Width * 1.5f;
                            if (size > gv.Columns[i].VisibleWidth)
                            {
                                string[] words = captionLabel.Split(' ');
                                string str = "";
                                float v = graphics.MeasureString(words[0], gv.AppearancePrint.HeaderPanel.Font).Height;
                                for (int j = 0; j < words.Length; j++)
                                {
                                    str = str + words[j] + " ";
                                    float size2 = graphics.MeasureString(str, gv.AppearancePrint.HeaderPanel.Font).Width * 1.5f;
                                    if (size2 > gv.Columns[i].VisibleWidth)
                                    {
                                        v += v;
                                        str = "";
                                    }
                                }
                                headerHeight = Math.Max(v, headerHeight);
                            }
                        }
                    }
                    // Turns on wrapped, auto-height headers for both the print and the on-screen
                    // appearance, so long captions can span several lines.
                    gv.OptionsPrint.AllowMultilineHeaders = true;
                    gv.AppearancePrint.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                    gv.Appearance.HeaderPanel.Options.UseTextOptions = true;
                    gv.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                    gv.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
                    gv.OptionsPrint.AllowMultilineHeaders = true;

                    // Convert.ToInt32 rounds the float estimate to the nearest whole number.
                    gv.ColumnPanelRowHeight = Convert.ToInt32(headerHeight);
                    // The view is attached to RenderControl and its data refreshed before the link
                    // takes the control as its component.
                    RenderControl.MainView = gv;
                    RenderControl.RefreshDataSource();
                    RenderControl.MainView.RefreshData();

                    plink.Component = RenderControl;
                    checkGridValues();
                    // p2 is the base export path; the loop below reads the pages back as
                    // temp1.emf, temp2.emf and so on from the temp folder.
                    string p2 = Path.Combine(Path.GetTempPath(), "temp.emf");

                    ImageExportOptions ieo = new ImageExportOptions();
                    ieo.PageBorderWidth = 0;

                    // Outside PDF export all margins are zero. For PDF they come from the mgl,
                    // mgr, mgt and mgb properties multiplied by 100 and truncated, so "0.5"
                    // becomes 50, and are mirrored into the inner printer page settings.
                    if (!Globals.EXPORTING_TO_PDF)
                    {
                        plink.PrintingSystem.PageSettings.LeftMargin = 0;
                        plink.PrintingSystem.PageSettings.RightMargin = 0;
                        plink.PrintingSystem.PageSettings.TopMargin = 0;
                        plink.PrintingSystem.PageSettings.BottomMargin = 0;
                    }
                    else
                    {
                        plink.PrintingSystem.PageSettings.LeftMargin = (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["mgl".ToUpper()].Value)) * 100);
                        plink.PrintingSystem.PageSettings.RightMargin = (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["mgr".ToUpper()].Value)) * 100);
                        plink.PrintingSystem.PageSettings.TopMargin = (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["mgt".ToUpper()].Value)) * 100);
                        plink.PrintingSystem.PageSettings.BottomMargin = (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["mgb".ToUpper()].Value)) * 100);
                        plink.PrintingSystem.PageSettings.PageSettings.Margins.Left = plink.PrintingSystem.PageSettings.LeftMargin;
                        plink.PrintingSystem.PageSettings.PageSettings.Margins.Right = plink.PrintingSystem.PageSettings.RightMargin;
                        plink.PrintingSystem.PageSettings.PageSettings.Margins.Top = plink.PrintingSystem.PageSettings.TopMargin;
                        plink.PrintingSystem.PageSettings.PageSettings.Margins.Bottom = plink.PrintingSystem.PageSettings.BottomMargin;
                    }
                    // PaperKind is stored as the integer value of
                    // System.Drawing.Printing.PaperKind. Custom paper takes paperWidth and
                    // paperHeight, each scaled by 100 in the same way as the margins.
                    plink.PrintingSystem.PageSettings.PaperKind = (System.Drawing.Printing.PaperKind)Convert.ToInt32(BaseProperties.CustomProperties["PaperKind".ToUpper()].Value);
                    if (plink.PrintingSystem.PageSettings.PaperKind == System.Drawing.Printing.PaperKind.Custom)
                    {
                        plink.CustomPaperSize = new Size((int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["paperWidth".ToUpper()].Value)) * 100), (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["paperHeight".ToUpper()].Value)) * 100));
                    }
                    // The link's own margins mirror the page settings so they can be copied onto
                    // the composite link below.
                    plink.Margins.Left = plink.PrintingSystem.PageSettings.LeftMargin;
                    plink.Margins.Right = plink.PrintingSystem.PageSettings.RightMargin;
                    plink.Margins.Top = plink.PrintingSystem.PageSettings.TopMargin;
                    plink.Margins.Bottom = plink.PrintingSystem.PageSettings.BottomMargin;
                    // Only the value "Yes" selects landscape, and plink.Landscape is set only in
                    // that branch.
                    if (BaseProperties.CustomProperties["Page Landscape".ToUpper()].Value == "Yes")
                    {
                        plink.PrintingSystem.PageSettings.Landscape = true;
                        plink.Landscape = true;
                    }
                    else { plink.PrintingSystem.PageSettings.Landscape = false; }
                    // Trial builds get a diagonal text watermark in front of the content, limited
                    // by its page range to pages 1 and 3 through 5.
                    if (Program.IsTrial)
                    {
                        Watermark watermark = new Watermark();
                        watermark.Text = Program.VersionTitle + " TRIAL VERSION";
                        watermark.TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal;
                        watermark.Font = new System.Drawing.Font("Arial", 40);
                        watermark.ForeColor = Color.DodgerBlue;
                        watermark.TextTransparency = 150;
                        watermark.ShowBehind = false;
                        watermark.PageRange = "1,3-5";
                        plink.PrintingSystem.Watermark.CopyFrom(watermark);
                    }

                    // Each page goes to its own file, and the range covers pages 1 through 1000.
                    ieo.Format = DevExpress.Drawing.DXImageFormat.Wmf;
                    ieo.ExportMode = DevExpress.XtraPrinting.ImageExportMode.DifferentFiles;
                    ieo.PageRange = "1-1000";
                    // The composite link renders with its own PrintingSystem, so it copies
                    // orientation, paper kind, custom size and margins from plink.
                    compositeLink.Links.Add(plink);
                    compositeLink.Landscape = plink.Landscape;
                    compositeLink.PaperKind = plink.PrintingSystem.PageSettings.PaperKind;
                    if (compositeLink.PaperKind == System.Drawing.Printing.PaperKind.Custom)
                        compositeLink.CustomPaperSize = plink.CustomPaperSize;
                    compositeLink.Margins = plink.Margins;
                    // The handlers must be attached before CreateDocument, because they draw the
                    // header and footer while the document is built.
                    compositeLink.CreateMarginalHeaderArea += headerLink_CreateDetailArea;
                    compositeLink.CreateMarginalFooterArea += footerLink_CreateDetailArea;
                    compositeLink.CreateDocument();
                    // Resets the page counter that the header handler advanced during creation and
                    // records the final page count.
                    Globals.CURRENT_PAGE = 0;
                    Globals.CURRENT_PAGECOUNT = compositeLink.PrintingSystem.PageCount;
                    compositeLink.ExportToImage(p2, ieo);
                    // Each page file is loaded, a clone is stored in a PageImage numbered from 1,
                    // and then the loaded metafile is disposed and the file deleted before the
                    // next page.
                    if (compositeLink.PrintingSystem.PageCount > 0)
                    {
                        for (int k = 1; k <= compositeLink.PrintingSystem.PageCount; k++)
                        {
                            p2 = Path.Combine(Path.GetTempPath(), "temp" + k + ".emf");
                            metaFile = new Metafile(p2);
                            PageImage PI = new PageImage(k, this);
                            PI.Image = (Metafile)metaFile.Clone();
                            PageImages.Add(PI);
                            metaFile.Dispose();
                            File.Delete(p2);
                        }
                    }
                    // Marks the image as fresh and clears the main-report flag, which is written
                    // under the active sub-report's key.
                    ReportImageWasUpdated = true;
                    ReportImageUpToDate = true;
                    CurrentInMainReport = false;
                    plink.Dispose();
                    // Puts RenderControl back under its previous parent, with the original data
                    // table and the first grid view.
                    RenderControl.Parent = p;
                    RenderControl.DataSource = _dataTable;
                    RenderControl.MainView = GridViews[0];
                    gv.PrintInitialize -= Gv_PrintInitialize;
                    compositeLink.CreateMarginalHeaderArea -= headerLink_CreateDetailArea;
                    compositeLink.CreateMarginalFooterArea -= footerLink_CreateDetailArea;
                }
            }
            catch
            {
                // On failure the old list is restored. If the control was moved, its parent, data
                // source and main view are also restored before the exception is rethrown to the
                // caller.
                PageImages = oldImages;
                if (RenderControl != null && RenderControl.Parent != p)
                {
                    RenderControl.Parent = p;
                    RenderControl.DataSource = _dataTable;
                    RenderControl.MainView = GridViews[0];
                }
                throw;
            }
        }
        /// <summary>
        /// Turns on wrapped header text and auto-height column headers on the sending view; any
        /// exception, such as a sender that is not a GridView, is ignored.
        /// </summary>
        private void Gv_PrintInitialize(object sender, DevExpress.XtraGrid.Views.Base.PrintInitializeEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView g = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
                g.Appearance.HeaderPanel.Options.UseTextOptions = true;
                g.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
                g.OptionsView.ColumnHeaderAutoHeight = DevExpress.Utils.DefaultBoolean.True;
            }
            catch { }
        }
        #endregion
    }
}
