/*
 * Holds one rich-text document element in a DevExpress RichEditControl and moves it into and out
 * of a project's binary stream, into rendered page images, and into PDF files. WriteToFile and
 * ReadFromFile are mirror images, and Clone reuses that pair over a memory stream. The stream
 * holds base properties, base members, an Int32-prefixed block of compressed RTF, an image count,
 * and then a URI string and two float scales for each image. GeneratePageImages chooses between
 * exporting whole pages through a PrintableComponentLink and exporting one image of the content
 * through a temporary XtraReport. The PDF exporters load a copy of the document elsewhere and
 * replace PAGE and NUMPAGES fields in headers and footers with fixed numbers taken from the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.IO;
using System.Windows.Forms;
using RENREDOR.Classes.Static;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Office;
using DevExpress.XtraPrinting;
using System.Drawing.Printing;
using static RENREDOR.Classes.Objects.DataSources.Utility;
using System.Drawing.Imaging;
using DevExpress.Drawing;
using System.Windows;
using System.Drawing;
using Globals = TubeProUI.Globals;




namespace GUI
{
    /// <summary>
    /// A project element whose Type is "Document". RenderControl holds its content, and the
    /// PageImage list inherited from BaseObject holds its rendered pages.
    /// </summary>
    public class DOCX : GUI.BaseObject
    {
        #region Custom Variables

        #region Define Class
        public bool ControlInitialized = false;
        /// <summary>
        /// Passed to each clone's constructor, and used in ReadFromFile to look up a drawing by the
        /// name stored in a "DWG|" image URI. Dispose sets it to null.
        /// </summary>
        private TubeProUI.Project _project = null;

        #region Member Variables

        #region Attributes

        #endregion
        #region Components
        #endregion
        #region Fields
        /// <summary>
        /// Not created in this class; Dispose disposes it only when it has been set.
        /// </summary>
        public PageSetup PageSetup = null;
        public bool CalculateDocumentVariable_Initalized = false;

        #endregion
        #region Nested Types
        #endregion
        #endregion

        #region Constructors

        #endregion

        #region Overrides

        #region TubePro Member Overrides
        /// <summary>
        /// Matches the reserved TYPE category property that the constructor fills with the same
        /// text.
        /// </summary>
        public override string Type
        {
            get { return "Document"; }
        }
        #endregion

        #endregion

        #region Cleaning-Up Functions (Destructor/Dispose)
        #region Dispose()
        /// <summary>
        /// The references are cleared and plink and PageSetup are disposed inside a try whose catch
        /// is empty. A failure there still lets base.Dispose run. RenderControl is set to null
        /// here, not disposed.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                this.RenderControl = null;
                _project = null;
                this.plink.Dispose();
                if (PageSetup != null)
                {
                    PageSetup.Dispose();
                }
            }
            catch { }


            base.Dispose();
        }
        #endregion
        #endregion

        #region Definitions

        #endregion

        #region Custom Attributes

        #endregion

        #region Custom Controls
        /// <summary>
        /// The field initializer builds one control, and the constructor replaces it with a new
        /// one. All loading, saving, rendering and export in this class goes through the instance
        /// held here.
        /// </summary>
        public RichEditControl RenderControl = new RichEditControl();
        #endregion
        #endregion
        #endregion

        #region Custom Enumerators (ENUM)

        #endregion

        #region Custom Classes

        #endregion

        #region Custom Interfaces
        #endregion

        #region Custom Declaration(OBJECT)

        #endregion

        #region Custom Structure

        #endregion

        #region Custom Functions

        #endregion

        #region Custom Attributes
        /// <summary>
        /// An empty string means no temp path has been chosen yet. The TempFileName getter fills it
        /// on first read, and DeleteTempFile reads it directly, so DeleteTempFile never creates
        /// one.
        /// </summary>
        private string _TempFileName = "";
        #endregion

        /// <summary>
        /// Disposed in Dispose. Page rendering builds its own link rather than using this one.
        /// </summary>
        PrintableComponentLink plink = new PrintableComponentLink();
        /// <summary>
        /// Registers the reserved TYPE, Name, Description and hidden Filename properties, then sets
        /// the name to "Main" through the key "NAME", the same key the Name accessor uses.
        /// </summary>
        public DOCX(TubeProUI.Project project)
        {
            _project = project;
            this.BaseProperties.Owner = this;
            CustomProperty cpType = this.BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
            cpType.Reserved = true;
            cpType.Value = "Document";
            cpType.Caption = cpType.Value;
 
            CustomProperty cp = this.BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
            cp.Reserved = true;
            this.BaseProperties.CustomProperties["NAME"].Value = "Main";

            cp = this.BaseProperties.AddCustomProperty("Description", CustomProperty.PropertyType.Text);
            cp.Reserved = true;

            cp = this.BaseProperties.AddCustomProperty("Filename", CustomProperty.PropertyType.Text);
            cp.Reserved = true;
            cp.Hidden = true;

            // CreateControl forces the control's window handle to exist, although the control is
            // not placed on any form in this class. Views and layout, such as the page count that
            // NumPages reads, depend on that handle.
            RenderControl = new RichEditControl();
            RenderControl.CreateControl();
            RenderControl.CreateGraphics();
            RenderControl.LookAndFeel.UseDefaultLookAndFeel = false;
            // DOCVARIABLE fields keep their current results during print and export instead of
            // being recalculated.
            RenderControl.Options.Fields.UpdateDocVariablesBeforePrint = false;
            RenderControl.Options.SpellChecker.AutoDetectDocumentCulture = false;
        }

        /// <summary>
        /// Returns the number of pages of a RTF document.
        /// </summary>
        public int NumPages
        {
            get
            {
                try
                {
                    // The cast succeeds only when the active view is page-based. In any other view
                    // it throws, and the catch reports 1 page.
                    return ((PageBasedRichEditView)RenderControl.ActiveView).PageCount;
                }
                catch
                {
                    return 1;
                }
            }
        }




        public override string Name
        {
            get
            {
                return this.BaseProperties.CustomProperties["NAME"].Value;
            }
            set
            {
                this.BaseProperties.CustomProperties["NAME"].Value = value;
            }
        }
        /// <summary>
        /// Writes the contents of the RichEditCtrl to a .pdf file.
        /// </summary>
        /// <param name="filename">The filename and path of the file to write to.</param>
        public void WriteToPdfFile(string filename, string pageRange)
        {
            try
            {
                using (MemoryStream data = new MemoryStream())
                {
                    // The stream overload writes an Int32 length first, followed by the PDF bytes.
                    WriteToPdfFile(new BinaryWriter(data), pageRange);
                    // The Int32 length prefix that the stream form writes first is left out, so
                    // the file holds the PDF bytes alone.
                    byte[] bytes = data.ToArray();
                    using (FileStream file = File.Open(filename, FileMode.Create))
                    {
                        file.Write(bytes, 4, bytes.Length - 4);
                    }
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Writes the contents of the RichEditCtrl to a binary file.
        /// </summary>
        /// <param name="file">The binary file to write to.</param>
        public void WriteToPdfFile(BinaryWriter file, string pageRange = null)
        {
            try
            {
                MemoryStream data = new MemoryStream();
                PdfExportOptions options = new PdfExportOptions();
                options.ImageQuality = PdfJpegImageQuality.Medium;
                options.ConvertImagesToJpeg = true;
                if (pageRange != null)
                {
                    options.PageRange = pageRange;
                }
                RenderControl.ExportToPdf(data, options);


                data.Position = 0;
                byte[] bytes = data.ToArray();
                // Length-prefix framing lets a reader take exactly this many bytes back out of a
                // shared stream.
                file.Write(bytes.Length);
                file.Write(bytes, 0, bytes.Length);
                data.Dispose();
            }
            catch
            {
            }
        }

        // Properties
        public void CloneProperties(DOCX clone)
        {
            this.CropMode = clone.CropMode;
            this.CropWidth = clone.CropWidth;
            this.CropHeight = clone.CropHeight;
            this.CropLeft = clone.CropLeft;
            this.CropTop = clone.CropTop;
            this.BaseProperties = clone.BaseProperties.Clone();
        }
        /// <summary>
        /// The copy is made by round-tripping this element through WriteToFile and ReadFromFile in
        /// memory. The clone therefore gets properties, base members, content and image scales
        /// exactly as a saved project would. As a side effect, WriteToFile clears this document's
        /// Modified flag.
        /// </summary>
        public DOCX Clone()
        {
            DOCX clone = new DOCX(_project);

            MemoryStream ns = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ns);
            this.WriteToFile(bw);
            ns.Position = 0;
            BinaryReader br = new BinaryReader(ns);
            clone.ReadFromFile(br);

            return clone;
        }
        //Methods
        public override void GeneratePageImages(bool skipGraphics = false)
        {
            // skipGraphics ignored for this object

            if (!ReportImageUpToDate)
            {
                // Render runs before either export path, so the images reflect the document as the
                // generator leaves it.
                GUI.Reporting.DOCX_ReportGenerator generator = new GUI.Reporting.DOCX_ReportGenerator();
                generator.Render(this, _project);

                // Whole pages are rendered when no cropping is set and for the element at
                // Index 1. Every other element is rendered as one cropped image of its content.
                if (this.CropMode == PageCropping.None || this.Index == 1)
                {
                    GeneratePageImagesPLINK();
                }
                else
                {
                    GeneratePageImagesCrop();
                }

                ReportImageUpToDate = true;
                ReportImageWasUpdated = true;
            }
        }

        /// <summary>
        /// Replaces the page images with one image of the content. The first section's margins are
        /// set to 1 inch for the export and put back afterwards, and the report built by
        /// createCroppedReport is exported as WMF at 300 dpi.
        /// </summary>
        void GeneratePageImagesCrop()
        {
            Metafile mf = null;
            DisposePageImages();
            try
            {


                // Same fixed temp name as the page-by-page path uses as its base name.
                string filename = Path.Combine(Path.GetTempPath(), "temp.emf");
                // Switching the document unit to Inch makes the margin values read and written
                // below mean inches; for example, 1.0f is one inch.
                this.RenderControl.Document.Unit = DevExpress.Office.DocumentUnit.Inch;

                float left_old = RenderControl.Document.Sections[0].Margins.Left;
                float right_old = RenderControl.Document.Sections[0].Margins.Right;
                float top_old = RenderControl.Document.Sections[0].Margins.Top;
                float bottom_old = RenderControl.Document.Sections[0].Margins.Bottom;
                // temporarily make margins 1 inch so that the exported metafile includes all content (within one inch, anyway)

                RenderControl.Document.Sections[0].Margins.Left = 1.0f;
                RenderControl.Document.Sections[0].Margins.Right = 1.0f;
                RenderControl.Document.Sections[0].Margins.Top = 1.0f;
                RenderControl.Document.Sections[0].Margins.Bottom = 1.0f;

                ImageExportOptions imageOptions = new ImageExportOptions();
                imageOptions.PageBorderWidth = 0;
                imageOptions.Resolution = 300;
                imageOptions.Format = DXImageFormat.Wmf;
                // Covers documents of up to 1000 pages.
                imageOptions.PageRange = "1-1000";

                DevExpress.XtraReports.UI.XtraReport report = createCroppedReport(RenderControl.Document);
                report.CreateDocument();

                // The report's page size was set from the measured content, so the export is read
                // back as a single image.
                report.ExportToImage(filename, imageOptions);
                mf = new Metafile(filename);

                PageImage image = new PageImage(1, this);
                // A clone is kept so that the file-backed metafile can be disposed and its temp
                // file deleted right after.
                image.Image = (Metafile)mf.Clone();
                PageImages.Add(image);

                mf.Dispose();
                File.Delete(filename);

                RenderControl.Document.Sections[0].Margins.Left = left_old;
                RenderControl.Document.Sections[0].Margins.Right = right_old;
                RenderControl.Document.Sections[0].Margins.Top = top_old;
                RenderControl.Document.Sections[0].Margins.Bottom = bottom_old;
            }
            catch
            {
                return;
            }
            finally
            {
                if (mf != null)
                {
                    mf.Dispose();
                }
            }
        }

        /// <summary>
        /// Appends the whole document into a fresh control that has a simple view, zero margins and
        /// AutoSizeMode.Both, so that the control grows to fit the content. Its Width and Height
        /// are stored in CropWidth and CropHeight and used as the report's custom page size in
        /// hundredths of an inch.
        /// </summary>
        DevExpress.XtraReports.UI.XtraReport createCroppedReport(DevExpress.XtraRichEdit.API.Native.Document doc)
        {
            DevExpress.XtraRichEdit.RichEditControl Renderer = new RichEditControl();
            Renderer.Unit = DevExpress.Office.DocumentUnit.Inch;

            Renderer.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;

            Renderer.Document.Sections[0].Margins.Left = 0.0f;
            Renderer.Document.Sections[0].Margins.Right = 0.0f;
            Renderer.Document.Sections[0].Margins.Top = 0.0f;
            Renderer.Document.Sections[0].Margins.Bottom = 0.0f;

            Renderer.BeginUpdate();
            (Renderer.Document).AppendDocumentContent(doc.Range);
            Renderer.AutoSizeMode = DevExpress.XtraRichEdit.AutoSizeMode.Both;
            Renderer.EndUpdate();

            // Side effect: CropWidth and CropHeight change on this object each time a cropped
            // report is built.
            CropHeight = Renderer.Height;
            CropWidth = Renderer.Width;


            DevExpress.XtraReports.UI.XtraReport Report = new DevExpress.XtraReports.UI.XtraReport();
            Report.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.HundredthsOfAnInch;
            Report.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            Report.Margins.Left = 0;
            Report.Margins.Right = 0;
            Report.Margins.Top = 0;
            Report.Margins.Bottom = 0;
            Report.PageWidth = CropWidth;
            Report.PageHeight = CropHeight;

            DevExpress.XtraReports.UI.DetailBand detailBand = new DevExpress.XtraReports.UI.DetailBand();
            Report.Bands.Add(detailBand);

            DevExpress.XtraReports.UI.PrintableComponentContainer printableComponentContainer = new DevExpress.XtraReports.UI.PrintableComponentContainer();
            detailBand.Controls.Add(printableComponentContainer);

            printableComponentContainer.WidthF = Report.PageWidth;
            printableComponentContainer.HeightF = Report.PageHeight;
            // The printed component is RenderControl, the live document. Renderer only serves to
            // measure the content, and ClipContent cuts the output at the measured page size.
            printableComponentContainer.PrintableComponent = RenderControl;
            printableComponentContainer.ClipContent = true;

            return Report;
        }

        /// <summary>
        /// Exports each page of RenderControl to its own metafile and reads them back as PageImage
        /// entries numbered 1 to PageCount, in page order.
        /// </summary>
        void GeneratePageImagesPLINK()
        {
            Metafile mf = null;
            PageImages = new List<PageImage>();
            try
            {
                PrintableComponentLink _link = new PrintableComponentLink();
                _link.PrintingSystem = new PrintingSystem();
                _link.Component = RenderControl;

                string filename = Path.Combine(Path.GetTempPath(), "temp.emf");

                ImageExportOptions imageOptions = new ImageExportOptions();
                imageOptions.PageBorderWidth = 0;

                // The paper kind comes from the first section only and is set on both the printing
                // system and the link.
                _link.PrintingSystem.PageSettings.PaperKind = RenderControl.Document.Sections[0].Page.PaperKind;
                _link.PaperKind = _link.PrintingSystem.PageSettings.PaperKind;


                // The printing system gets 1-unit margins, and the link's own margins are set to
                // zero.
                _link.PrintingSystem.PageSettings.LeftMargin = 1;
                _link.PrintingSystem.PageSettings.RightMargin = 1;
                _link.PrintingSystem.PageSettings.TopMargin = 1;
                _link.PrintingSystem.PageSettings.BottomMargin = 1;
                _link.Margins.Left = 0;
                _link.Margins.Right = 0;
                _link.Margins.Top = 0;
                _link.Margins.Bottom = 0;
                double tpiResolution = 0;
                double PPIResolution = 0;
                ImageHandling ih = new ImageHandling();
                ih.GetScreenInfo(out tpiResolution, out PPIResolution);
                // The export resolution is taken from the first value returned by GetScreenInfo.
                imageOptions.Resolution = (int)tpiResolution;
                imageOptions.Format = DXImageFormat.Wmf;
                // In this mode each page goes to its own file. The loop below expects the names
                // temp1.emf, temp2.emf and so on, derived from the base name temp.emf.
                imageOptions.ExportMode = ImageExportMode.SingleFilePageByPage;
                imageOptions.PageRange = "1-1000";
                _link.ExportToImage(filename, imageOptions);

                // PageCount is read after the export, so it counts the pages the link actually
                // produced.
                for (int i = 1; i <= _link.PrintingSystem.PageCount; i++)
                {
                    filename = Path.Combine(Path.GetTempPath(), "temp" + i + ".emf");
                    mf = new Metafile(filename);

                    PageImage image = new PageImage(i, this);
                    image.Image = (Metafile)mf.Clone();
                    PageImages.Add(image);

                    mf.Dispose();
                    File.Delete(filename);
                }
                _link.Dispose();

            }
            catch
            {
                return;
            }
            finally
            {
                if (mf != null)
                {
                    mf.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes the contents of the RichEditCtrl to a compressed string.
        /// </summary>
        private string WriteDocToString()
        {
            try
            {

                string tempFile = Path.Combine(Path.GetTempPath(), "temp.dat");
                RenderControl.SaveDocument(tempFile, DevExpress.XtraRichEdit.DocumentFormat.Rtf);

                RenderControl.Modified = false;

                return RENREDOR.Classes.Objects.DataSources.Utility.StringHandling.GetString(RENREDOR.Classes.Static.FileHandlingFunctions.Compress(File.ReadAllBytes(tempFile)));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Round-trips the source through RTF in memory, replacing the target's content. Returns
        /// true on success and false on any exception, including one thrown partway through
        /// loading.
        /// </summary>
        public bool CopyDocumentContents(RichEditControl reFrom, RichEditControl reTo)
        {
            try
            {
                MemoryStream rtf = new MemoryStream();
                reFrom.SaveDocument(rtf, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
 
                rtf.Position = 0;
                reTo.LoadDocument(rtf, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                rtf.Close(); //close memory stream
 
                return true;
            }
            catch
            {
               return false;
            }
        }


        /// <summary>
        /// In-memory variant: RTF goes into a memory stream that is then compressed. Returns null
        /// on any failure.
        /// </summary>
        private byte[] WriteDocToBytes()
        {
            try
            {
                GC.Collect();
                MemoryStream ms = new MemoryStream();
                RenderControl.SaveDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                RenderControl.Modified = false;
                GC.Collect();
                return RENREDOR.Classes.Static.FileHandlingFunctions.Compress(ms);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Produces the compressed RTF written into project files. A failure is passed on, so a
        /// project save reports it instead of writing the document empty.
        /// </summary>
        private void WriteDocToBytes(ref byte[] data)
        {
            try
            {
                MemoryStream ms = new MemoryStream();

                // Images whose URI starts with "DWG" are scaled up by 1.5 only for the save, then
                // divided back. The RTF block therefore stores 1.5 times the live scale; for
                // example, a live 0.4 is saved as 0.6 and returns to 0.4 in the control.
                foreach (DocumentImage di in RenderControl.Document.Images.Get(RenderControl.Document.Range))
                {
                    if (di.Uri.StartsWith("DWG"))
                    {
                        di.ScaleX = di.ScaleX * 1.5f;
                        di.ScaleY = di.ScaleY * 1.5f;
                    }
                }

                // The ".rtf" suffix names a file apart from the one GetTempFileName returns. That
                // suffixed file is deleted after compression.
                string tempFile = Path.GetTempFileName() + ".rtf";
                RenderControl.SaveDocument(tempFile, DevExpress.XtraRichEdit.DocumentFormat.Rtf);

                // This edit happens after the save, so the file being compressed is not affected
                // by it.
                Paragraph tempParagraph = RenderControl.Document.Paragraphs.Append();
                RenderControl.Document.Delete(tempParagraph.Range);

                foreach (DocumentImage di in RenderControl.Document.Images.Get(RenderControl.Document.Range))
                {
                    if (di.Uri.StartsWith("DWG"))
                    {
                        di.ScaleX = di.ScaleX / 1.5f;
                        di.ScaleY = di.ScaleY / 1.5f;
                    }
                }

                // Clearing Modified here marks the content as persisted once the bytes have been
                // produced.
                RenderControl.Modified = false;

                RENREDOR.Classes.Static.FileHandlingFunctions.Compress(tempFile, ref data);
                try { File.Delete(tempFile); }
                catch { }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Decompresses the string, writes it to temp.dat, and loads it. Strings beginning with
        /// "UEs" load as OpenXml and others as RTF; the check looks at the encoded string, not the
        /// decompressed bytes. A string shorter than three characters makes Substring throw, and
        /// the catch leaves the current content in place.
        /// </summary>
        private void ReadDocFromString(string docString)
        {
            try
            {
                string tempFile = Path.Combine(Path.GetTempPath(), "temp.dat");
                byte[] data = RENREDOR.Classes.Static.FileHandlingFunctions.Decompress(RENREDOR.Classes.Objects.DataSources.Utility.StringHandling.GetBytes(docString));

                using (BinaryWriter bw = new BinaryWriter(File.Open(tempFile, FileMode.Create)))
                {
                    bw.Write(data);
                }

                if (docString.Substring(0, 3) == "UEs")
                {
                    RenderControl.LoadDocument(tempFile, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);
                }
                else
                    RenderControl.LoadDocument(tempFile, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the contents of the RichEditCtrl from compressed data.
        /// </summary>
        /// <param name="compressedData">The compressed document data.</param>
        private void ReadDocFromBytes(byte[] compressedData)
        {
            try
            {
                byte[] data = RENREDOR.Classes.Static.FileHandlingFunctions.Decompress(compressedData);
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(data, 0, data.Length);
                    ms.Position = 0;
                    // Culture auto-detection is turned off again before each load, so a load does
                    // not depend on whatever the setting was left at.
                    RenderControl.Options.SpellChecker.AutoDetectDocumentCulture = false;
                    RenderControl.LoadDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the contents of the RichEditCtrl from compressed data.
        /// </summary>
        /// <param name="compressedData">The compressed document data.</param>
        private void ReadDocFromBytes(ref byte[] compressedData)
        {
            try
            {
                byte[] data = new byte[0];
                RENREDOR.Classes.Static.FileHandlingFunctions.Decompress(compressedData, ref data);
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(data, 0, data.Length);
                    ms.Position = 0;
                    RenderControl.Options.SpellChecker.AutoDetectDocumentCulture = false;
                    RenderControl.LoadDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the contents of the RichEditCtrl from compressed data.
        /// </summary>
        /// <param name="compressedData">The compressed document data.</param>
        private void ReadDocFromBytesOrig(byte[] compressedData)
        {
            try
            {
                byte[] data = RENREDOR.Classes.Static.FileHandlingFunctions.Decompress(compressedData);
                MemoryStream ms = new MemoryStream();
                ms.Write(data, 0, data.Length);
                ms.Position = 0;

                if (Name == "Main")
                {
                    if (!TubeProUI.Program.AutomatedUI)
                    {
                        RichEditControl dockTemp = new RichEditControl();
                        dockTemp.LoadDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                        dockTemp.SaveDocument(this.TempFileName, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                    }
                    else
                    {
                        RenderControl.Options.SpellChecker.AutoDetectDocumentCulture = false;
                        RenderControl.LoadDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                    }
                }
                else
                {
                    RenderControl.Options.SpellChecker.AutoDetectDocumentCulture = false;
                    RenderControl.LoadDocument(ms, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// The first read creates a temp file name through Path.GetTempFileName, which also creates
        /// an empty file at that path. Later reads return the same path until the setter replaces
        /// it.
        /// </summary>
        public string TempFileName
        {
            get
            {
                if (this._TempFileName == "")
                {
                    this._TempFileName = Path.GetTempFileName();
                }
                return this._TempFileName;
            }
            set { this._TempFileName = value; }
        }
        /// <summary>
        /// Deletes only a temp file that was actually assigned. An unassigned empty path fails
        /// File.Exists, and any error is swallowed.
        /// </summary>
        public void DeleteTempFile()
        {
            try
            {
                if (File.Exists(_TempFileName))
                {
                    File.Delete(_TempFileName);
                }
            }
            catch { }
        }
        /// <summary>
        /// Write order is base properties, base members, Int32 length plus compressed RTF, Int32
        /// image count, then per image a URI string, ScaleX and ScaleY. For example, two images
        /// give [props][members][n][n bytes][2][uri][f][f][uri][f][f]. ReadFromFile must consume
        /// the fields in the same order.
        /// </summary>
        public override void WriteToFile(BinaryWriter file)
        {
            this.BaseProperties.WriteToFile(file);
            this.WriteBaseMembers(file);

            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            byte[] rtfData = new byte[0];
            // Exceptions from WriteDocToBytes propagate out of this method. By then the properties
            // and base members are already in the stream.
            this.WriteDocToBytes(ref rtfData);
            file.Write(rtfData.Length);
            file.Write(rtfData, 0, rtfData.Length);

            // The per-image records hold the live scales, because WriteDocToBytes has already
            // undone its 1.5 factor. ReadFromFile pairs them with loaded images purely by index.
            DevExpress.XtraRichEdit.API.Native.ReadOnlyDocumentImageCollection reDocImagesC = this.RenderControl.Document.Images.Get(this.RenderControl.Document.Range);
            int images = reDocImagesC.Count;
            file.Write(images);
            for (int i = 0; i < images; i++)
            {
                DevExpress.XtraRichEdit.API.Native.DocumentImage di = reDocImagesC[i];
                FileHandlingFunctions.WriteString(file, di.Uri);
                file.Write(di.ScaleX);
                file.Write(di.ScaleY);
            }
        }


        public override void ReadFromFile(BinaryReader file)
        {
            // BeginUpdate here is balanced by EndUpdate at the end, so the document is not
            // re-laid-out after each image change.
            this.RenderControl.Document.BeginUpdate();

            this.BaseProperties.ReadFromFile(file);
            this.ReadBaseMembers(file);


            int rtfDataLength = file.ReadInt32();
            System.GC.Collect();

            // ReadBytes has already advanced past the block even if ReadDocFromBytes swallows a
            // load error, so the image records that follow are still read from the right position.
            byte[] rtfData = file.ReadBytes(rtfDataLength);
            ReadDocFromBytes(ref rtfData);

            DevExpress.XtraRichEdit.API.Native.ReadOnlyDocumentImageCollection reDocImagesC = this.RenderControl.Document.Images.Get(this.RenderControl.Document.Range);
            // Records beyond the number of loaded images are read and discarded in the else branch
            // to keep the stream aligned. Loaded images without a record keep the scales from the
            // RTF.
            int images = file.ReadInt32();
            for (int i = 0; i < images; i++)
            {
                if (i < reDocImagesC.Count)
                {
                    DevExpress.XtraRichEdit.API.Native.DocumentImage di = reDocImagesC[i];

                    di.Uri = FileHandlingFunctions.ReadString(file);
                    float scaleX_ = 1;
                    float scaleY_ = 1;

                    // A URI such as "DWG|name" marks an image from the drawing with that name.
                    // Splitting on '|' gives "DWG" and the name.
                    string[] split = di.Uri.Split(new char[] { '|' });
                    float scaling = 1;
                    bool pictureExistsInDWG = false;
                    if (split.Length > 1)
                    {
                        if (split[0] == "DWG")
                        {
                            pictureExistsInDWG = true;
                            DWG dwg = _project.Drawing(split[1]);
                            if (dwg != null)
                            {

                                // The factor becomes 1/1.5 when the drawing exists and either
                                // legacy scaling is on or a scale loaded from the RTF exceeds 1.
                                // For example, a saved RTF scale of 1.2 selects the factor, and a
                                // stored 0.9 becomes 0.6.
                                if ((dwg.PerformLegacyScaling == true || di.ScaleX > 1 || di.ScaleY > 1))
                                {
                                    scaling = 1 / 1.5f;
                                }
                            }
                        }
                    }

                    scaleX_ = 1;

                    scaleX_ = file.ReadSingle();
                    
                    // A stored value of zero or less leaves the scale that came with the RTF.
                    if (scaleX_ > 0)
                    {
                        di.ScaleX = scaleX_ * scaling;
                    }

                    scaleY_ = file.ReadSingle();
                    if (scaleY_ > 0)
                    {
                        di.ScaleY = scaleY_ * scaling;
                    }
                    // For every "DWG" image, whether or not the drawing was found, both scales end
                    // as the smaller raw stored value, replacing the scaled results above. For
                    // example, stored values 0.8 and 0.6 set both scales to 0.6.
                    if (pictureExistsInDWG == true)
                    {
                        var mean = Math.Min(scaleX_, scaleY_);
                        di.ScaleX = mean;
                        di.ScaleY = mean;
                    }
                }
                else
                {
                    // Consumes one record's string and two floats without applying them, so the
                    // next Int32 read stays aligned.
                    FileHandlingFunctions.ReadString(file);
                    file.ReadSingle();
                    file.ReadSingle();
                }
            }

            this.RenderControl.Document.EndUpdate();
        }

        /// <summary>
        /// Backing field for CurrentRtfVersionAvailable. It starts false.
        /// </summary>
        bool mCurrentRtfVersionAvailable = false;

        internal bool CurrentRtfVersionAvailable
        {
            get
            {
                return mCurrentRtfVersionAvailable;
            }
            // Assigning false deletes the snapshot file named by currentRtfVersionFileName if it
            // exists. The assignment leaves the backing field as it is.
            set
            {
                try
                {
                    if (value == false && File.Exists(currentRtfVersionFileName))
                    {
                        File.Delete(currentRtfVersionFileName);
                    }
                }
                catch { }
            }
        }



        /// <summary>
        /// Path of the RTF snapshot that ExportToPdf saves and then loads into the main form's
        /// temporary editor.
        /// </summary>
        string currentRtfVersionFileName;
        /// <summary>
        /// Numbers written in place of PAGE fields. footerLink_CreateDetailArea adds one after each
        /// use.
        /// </summary>
        int exportReportStartPageNumber;
        /// <summary>
        /// Number written in place of NUMPAGES fields.
        /// </summary>
        int exportReportTotalPageNumber;



        /// <summary>
        /// Writes page numbers into the first section's header and footer of a copy of the
        /// document, then exports the whole copy to PDF via a temp DOCX. fromPage and toPage are
        /// only stored in unused printer settings.
        /// </summary>
        public void PrintToPdf(string filename, int fromPage, int toPage, int currentPagecount = 0, int totalPagecount = 0)
        {
            try
            {
                exportReportStartPageNumber = currentPagecount;
                exportReportTotalPageNumber = totalPagecount;

                // A copy of the document is loaded into a control of its own, so the header and
                // footer edits below leave the live document as it is.
                RichEditControl tempControl = new RichEditControl();

                MemoryStream rtf = new MemoryStream();
                RenderControl.SaveDocument(rtf, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                rtf.Position = 0;
                // The copy lives in its own control, so the live RenderControl keeps its fields.
                tempControl.LoadDocument(rtf);


                SubDocument headerSubDocument = tempControl.Document.Sections[0].BeginUpdateHeader();
                headerSubDocument.BeginUpdate();
                string t = headerSubDocument.GetRtfText(headerSubDocument.Range);

                DocumentRange currentPageRange = null;
                DocumentRange pageCountRange = null;

                // NUMPAGES is tested first because its code also contains "PAGE". When several
                // fields of one kind exist, only the last one found is replaced. For example, a
                // footer of "Page {PAGE} of {NUMPAGES}" with currentPagecount 3 and totalPagecount
                // 10 becomes "Page 3 of 10".
                foreach (Field field in headerSubDocument.Fields)
                {

                    string TR = headerSubDocument.GetText(field.CodeRange);
                    if (TR.Contains("NUMPAGES"))
                    {
                        pageCountRange = field.Range;
                    }
                    else if (TR.Contains("PAGE"))
                    {
                        currentPageRange = field.Range;
                    }
                }

                if (currentPageRange != null)
                {
                    // Replace puts plain text over the whole field range, so the copy no longer
                    // updates that number.
                    headerSubDocument.Replace(currentPageRange, exportReportStartPageNumber.ToString());
                }
                if (pageCountRange != null)
                {
                    headerSubDocument.Replace(pageCountRange, exportReportTotalPageNumber.ToString());
                }

                headerSubDocument.EndUpdate();
                tempControl.Document.Sections[0].EndUpdateHeader(headerSubDocument);

                SubDocument footerSubDocument = tempControl.Document.Sections[0].BeginUpdateFooter();
                footerSubDocument.BeginUpdate();
                string tFooter = footerSubDocument.GetRtfText(footerSubDocument.Range);

                currentPageRange = null;
                pageCountRange = null;

                foreach (DevExpress.XtraRichEdit.API.Native.Field field in footerSubDocument.Fields)
                {
                    string TR = footerSubDocument.GetText(field.CodeRange);
                    if (TR.Contains("NUMPAGES"))
                    {
                        pageCountRange = field.Range;
                    }
                    else if (TR.Contains("PAGE"))
                    {
                        currentPageRange = field.Range;
                    }
                }

                if (currentPageRange != null)
                {
                    footerSubDocument.Replace(currentPageRange, exportReportStartPageNumber.ToString());
                }
                if (pageCountRange != null)
                {
                    footerSubDocument.Replace(pageCountRange, exportReportTotalPageNumber.ToString());
                }

                footerSubDocument.EndUpdate();
                tempControl.Document.Sections[0].EndUpdateFooter(footerSubDocument);

                PrinterSettings settings = new PrinterSettings();
                settings.FromPage = fromPage;
                settings.ToPage = toPage;


                // The copy goes through a DOCX temp file into a document server, and the server
                // produces the PDF.
                string tempFile = Path.GetTempFileName()+".docx";
                tempControl.SaveDocument(tempFile, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);


                RichEditDocumentServer srv = new RichEditDocumentServer();

                srv.LoadDocument(tempFile, DevExpress.XtraRichEdit.DocumentFormat.OpenXml);

                PdfExportOptions pdfOpts = new PdfExportOptions();
                // Sets the PDF's Author metadata, turns off stream compression, and asks for the
                // highest JPEG image quality.
                pdfOpts.DocumentOptions.Author = "TubePro 5.6";
                pdfOpts.Compressed = false;
                pdfOpts.ImageQuality = PdfJpegImageQuality.Highest;

                using (FileStream outStream = new FileStream(filename, FileMode.Create))
                {
                    srv.ExportToPdf(outStream, pdfOpts);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unlike PrintToPdf, this method replaces PAGE and NUMPAGES fields in the header and
        /// footer of every section. It exports through the main form's shared reTemp control, so
        /// that form must exist, and each call overwrites reTemp's content.
        /// </summary>
        public void ExportToPdf(string filename, string pageRange, int currentPagecount = 0, int totalPagecount = 0)
        {
            try
            {
                exportReportStartPageNumber = currentPagecount;
                exportReportTotalPageNumber = totalPagecount;
                // When CurrentRtfVersionAvailable reads true, the earlier snapshot is reused
                // instead of saving the live document again. Edits made since that snapshot would
                // then not appear in the PDF.
                if (CurrentRtfVersionAvailable == false)
                {
                    currentRtfVersionFileName = Path.GetTempFileName() + ".pdf";
                    RenderControl.SaveDocument(currentRtfVersionFileName, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                }


                TubeProUI.frmMain.self.reTemp.LoadDocument(currentRtfVersionFileName);

                // Each section's header and footer are scanned separately. Each one gets the same
                // start and total numbers, since the number is not advanced between sections.
                for (int sectionCounter = 0; sectionCounter < TubeProUI.frmMain.self.reTemp.Document.Sections.Count; sectionCounter++)
                {
                    SubDocument headerSubDocument = TubeProUI.frmMain.self.reTemp.Document.Sections[sectionCounter].BeginUpdateHeader();
                    headerSubDocument.BeginUpdate();

                    DocumentRange currentPageRange = null;
                    DocumentRange pageCountRange = null;

                    foreach (Field field in headerSubDocument.Fields)
                    {
                        string TR = headerSubDocument.GetText(field.CodeRange);
                        if (TR.Contains("NUMPAGES"))
                        {
                            pageCountRange = field.Range;
                        }
                        else if (TR.Contains("PAGE"))
                        {
                            currentPageRange = field.Range;
                        }
                    }

                    if (currentPageRange != null)
                    {
                        headerSubDocument.Replace(currentPageRange, exportReportStartPageNumber.ToString());
                    }
                    if (pageCountRange != null)
                    {
                        headerSubDocument.Replace(pageCountRange, exportReportTotalPageNumber.ToString());
                    }

                    headerSubDocument.EndUpdate();

                    TubeProUI.frmMain.self.reTemp.Document.Sections[sectionCounter].EndUpdateHeader(headerSubDocument);

                    SubDocument footerSubDocument = TubeProUI.frmMain.self.reTemp.Document.Sections[sectionCounter].BeginUpdateFooter();
                    footerSubDocument.BeginUpdate();

                    currentPageRange = null;
                    pageCountRange = null;

                    foreach (DevExpress.XtraRichEdit.API.Native.Field field in footerSubDocument.Fields)
                    {
                        string TR = footerSubDocument.GetText(field.CodeRange);
                        if (TR.Contains("NUMPAGES"))
                        {
                            pageCountRange = field.Range;
                        }
                        else if (TR.Contains("PAGE"))
                        {
                            currentPageRange = field.Range;
                        }
                    }

                    if (currentPageRange != null)
                    {
                        footerSubDocument.Replace(currentPageRange, exportReportStartPageNumber.ToString());
                    }
                    if (pageCountRange != null)
                    {
                        footerSubDocument.Replace(pageCountRange, exportReportTotalPageNumber.ToString());
                    }

                    footerSubDocument.EndUpdate();

                    TubeProUI.frmMain.self.reTemp.Document.Sections[sectionCounter].EndUpdateFooter(footerSubDocument);
                }
                DevExpress.XtraPrinting.PdfExportOptions options = new DevExpress.XtraPrinting.PdfExportOptions();
                // pageRange limits which pages of the edited copy are exported.
                options.PageRange = pageRange;
                options.ImageQuality = PdfJpegImageQuality.Highest;
                // DOCVARIABLE fields in reTemp keep their current results during export, matching
                // the setting on RenderControl.
                TubeProUI.frmMain.self.reTemp.Options.Fields.UpdateDocVariablesBeforePrint = false;
                TubeProUI.frmMain.self.reTemp.ExportToPdf(filename,options);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handler with the CreateDetailArea event signature. It edits the live first-section
        /// footer of RenderControl, not a copy. After writing the numbers it advances
        /// exportReportStartPageNumber, so the next call uses the next page number.
        /// </summary>
        void footerLink_CreateDetailArea(object sender, CreateAreaEventArgs e)
        {
            try
            {
                SubDocument footerSubDocument = this.RenderControl.Document.Sections[0].BeginUpdateFooter();
                footerSubDocument.BeginUpdate();
                string tFooter = footerSubDocument.GetRtfText(footerSubDocument.Range);

                DocumentRange currentPageRange = null;
                DocumentRange pageCountRange = null;

                foreach (DevExpress.XtraRichEdit.API.Native.Field field in footerSubDocument.Fields)
                {
                    string TR = footerSubDocument.GetText(field.CodeRange);
                    if (TR.Contains("NUMPAGES"))
                    {
                        pageCountRange = field.Range;
                    }
                    else if (TR.Contains("PAGE"))
                    {
                        currentPageRange = field.Range;
                    }
                }

                if (currentPageRange != null)
                {
                    footerSubDocument.Replace(currentPageRange, this.exportReportStartPageNumber.ToString());
                }
                if (pageCountRange != null)
                {
                    footerSubDocument.Replace(pageCountRange, this.exportReportTotalPageNumber.ToString());
                }

                footerSubDocument.EndUpdate();
                this.RenderControl.Document.Sections[0].EndUpdateFooter(footerSubDocument);
                exportReportStartPageNumber++;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Header counterpart. It advances the shared Globals.CURRENT_PAGE before using it, so a
        /// value of 4 on entry puts 5 in place of the PAGE field. NUMPAGES gets
        /// exportReportTotalPageNumber. Only the first section's header is edited.
        /// </summary>
        void headerLink_CreateDetailArea(object sender, CreateAreaEventArgs e)
        {
            try
            {
                Globals.CURRENT_PAGE = Globals.CURRENT_PAGE + 1;
                SubDocument headerSubDocument = this.RenderControl.Document.Sections[0].BeginUpdateHeader();
                headerSubDocument.BeginUpdate();
                string t = headerSubDocument.GetRtfText(headerSubDocument.Range);

                DocumentRange currentPageRange = null;
                DocumentRange pageCountRange = null;

                foreach (DevExpress.XtraRichEdit.API.Native.Field field in headerSubDocument.Fields)
                {
                    string TR = headerSubDocument.GetText(field.CodeRange);
                    if (TR.Contains("NUMPAGES"))
                    {
                        pageCountRange = field.Range;
                    }
                    else if (TR.Contains("PAGE"))
                    {
                        currentPageRange = field.Range;
                    }
                }

                if (currentPageRange != null)
                {
                    headerSubDocument.Replace(currentPageRange, Globals.CURRENT_PAGE.ToString());
                }
                if (pageCountRange != null)
                {
                    headerSubDocument.Replace(pageCountRange, this.exportReportTotalPageNumber.ToString());
                }

                headerSubDocument.EndUpdate();
                this.RenderControl.Document.Sections[0].EndUpdateHeader(headerSubDocument);
            }
            catch
            {
            }
        }
    }
}
