/*
 * Wraps a DevExpress XtraReport as a project object and stores its settings as reserved custom
 * properties: type, name, margins and paper size. GeneratePageImages renders the report into one
 * metafile image per page and reads the "PaperKind" and "Page Landscape" properties on each run.
 * It does no work while ReportImageUpToDate is set. WriteToFile and ReadFromFile persist the
 * property set, then the base members, then the report layout as a length-prefixed byte block, so
 * both must keep the same order.
 */
using System;
using System.Text;
using System.Drawing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.IO;
using System.Drawing.Printing;
using static RENREDOR.Classes.Objects.DataSources.Utility;
using Globals = TubeProUI.Globals;

namespace GUI
{
    public class CustomReport : BaseObject
    {
        public override string Type
        {
            get { return "CustomReport"; }
        }

        /// <summary>
        /// Any exception from disposing the report is swallowed so that base.Dispose still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                RenderControl.Dispose();
            }
            catch { }
            base.Dispose();
        }

        /// <summary>
        /// DataSource forwards to this report, and Dispose releases it.
        /// </summary>
        public XtraReport RenderControl = new XtraReport();

        /// <summary>
        /// Each setting is registered as a reserved property, and most are hidden, so it is stored
        /// and serialized with BaseProperties instead of in fields.
        /// </summary>
        public CustomReport()
        {
            BaseProperties.Owner = this;
            CustomProperty p = BaseProperties.AddCustomProperty("TYPE",
                CustomProperty.PropertyType.Category);
            p.Reserved = true;
            p.Value = Type;
            p.Caption = p.Value;

            BaseProperties.AddCustomProperty("Name", 
                CustomProperty.PropertyType.Text).Reserved = true;
            // The default name is built from Type and the project's idxReport.
            BaseProperties.CustomProperties["NAME"].Value =
                Type + Globals.Project.idxReport + 1;

            BaseProperties.AddCustomProperty("Description", 
                CustomProperty.PropertyType.Text).Reserved = true;
            p = BaseProperties.AddCustomProperty("Filename", 
                CustomProperty.PropertyType.Text);
            p.Reserved = true;
            p.Hidden = true;

            // The four margin properties default to "0".
            p = BaseProperties.AddCustomProperty("mgl",
                CustomProperty.PropertyType.Number);
            p.Hidden = true;
            p.Reserved = true;
            p.Value = "0";

            p = BaseProperties.AddCustomProperty("mgr",
                CustomProperty.PropertyType.Number);
            p.Hidden = true;
            p.Reserved = true;
            p.Value = "0";

            p = BaseProperties.AddCustomProperty("mgt",
                CustomProperty.PropertyType.Number);
            p.Hidden = true;
            p.Reserved = true;
            p.Value = "0";

            p = BaseProperties.AddCustomProperty("mgb",
                CustomProperty.PropertyType.Number);
            p.Hidden = true;
            p.Reserved = true;
            p.Value = "0";

            // The paper kind is stored as the enum's integer in text form, which
            // GeneratePageImages turns back with Convert.ToInt32.
            p = BaseProperties.AddCustomProperty("PaperKind",
                CustomProperty.PropertyType.Number);
            p.Hidden = true;
            p.Reserved = true;
            p.Value = Convert.ToInt32(PaperKind.Letter).ToString();

            // 8.5 by 11 are the Letter dimensions in inches, matching the PaperKind default above.
            p = BaseProperties.AddCustomProperty("paperWidth",
                CustomProperty.PropertyType.Number);
            p.Hidden = true;
            p.Reserved = true;
            p.Value = "8.5";

            p = BaseProperties.AddCustomProperty("paperHeight",
                CustomProperty.PropertyType.Number);
            p.Hidden = true;
            p.Reserved = true;
            p.Value = "11";

        }

        public object DataSource
        {
            get { return RenderControl.DataSource; }
            set { RenderControl.DataSource = value; }
        }

        /// <summary>
        /// The name lives in the NAME property, so it is saved and loaded with the rest of
        /// BaseProperties.
        /// </summary>
        public override string Name
        {
            get { return BaseProperties.CustomProperties["NAME"].Value; }
            set { BaseProperties.CustomProperties["NAME"].Value = value; }
        }

        /// <summary>
        /// Any failure is swallowed before the up-to-date flags are set, so a later call tries the
        /// rendering again.
        /// </summary>
        public override void GeneratePageImages(bool skipGraphics = false)
        {
            try
            {                
                if (ReportImageUpToDate)
                    return;

                new DevExpress.XtraReports.UI.ReportPrintTool(RenderControl, false);

                System.Drawing.Imaging.Metafile image = null;

                // Earlier page images are cleared first because the loop below only appends.
                DisposePageImages();

                // tempReport refers to the same object, so the paper, margin and orientation
                // changes below stay on RenderControl.
                XtraReport tempReport = RenderControl;

                string exportFilename =
                    Path.Combine(Path.GetTempPath(), "temp" + ".emf");
                ImageExportOptions imageOptions = new ImageExportOptions();
                imageOptions.PageBorderWidth = 0;

                // An empty PaperKind value leaves the paper kind already in the page settings
                // unchanged.
                if (BaseProperties.CustomProperty("PaperKind", true).Value != "")
                    tempReport.PrintingSystem.PageSettings.PaperKind = (PaperKind)
                        Convert.ToInt32(BaseProperties.CustomProperty("PaperKind", true).Value);

                // The report's margins are set to zero before every render, whatever the mg
                // properties hold.
                tempReport.Margins.Left = 0;
                tempReport.Margins.Right = 0;
                tempReport.Margins.Top = 0;
                tempReport.Margins.Bottom = 0;

                // Only the exact value "Yes" selects landscape. In the other branch the page
                // settings and the report's own Landscape flag are both set back to portrait.
                if (BaseProperties.CustomProperty("Page Landscape", true).Value == "Yes")
                {
                    tempReport.PrintingSystem.PageSettings.Landscape = true;
                    tempReport.Landscape = true;
                }
                else
                {
                    tempReport.PrintingSystem.PageSettings.Landscape = false;
                    tempReport.Landscape = false;
                }

                imageOptions.Format = System.Drawing.Imaging.ImageFormat.Wmf;
                // DifferentFiles writes one file per page, and the loop below opens them as
                // temp1.emf, temp2.emf and so on in the temp folder.
                imageOptions.ExportMode = ImageExportMode.DifferentFiles;
                // Pages past 1000 are not exported.
                imageOptions.PageRange = "1-1000";
                tempReport.CreateDocument(false);
                tempReport.ExportToImage(exportFilename, imageOptions);
                for (int i = 1; i <= tempReport.PrintingSystem.PageCount; i++)
                {
                    exportFilename =
                        Path.Combine(Path.GetTempPath(), "temp" + i + ".emf");
                    // The clone keeps the page image usable after the file-backed metafile is
                    // disposed, which lets the file be deleted afterward.
                    using (image = new System.Drawing.Imaging.Metafile(exportFilename))
                    {
                        PageImage pi =
                            new PageImage(i, this);

                        Image img = (System.Drawing.Imaging.Metafile)image.Clone();

                        pi.Image = img;
                        PageImages.Add(pi);
                    }
                    File.Delete(exportFilename);
                }
                ReportImageUpToDate = true;
                ReportImageWasUpdated = true;
            }
            catch { }
        }

        /// <summary>
        /// The layout is saved to a fixed temp file and its bytes are turned into a string through
        /// StringHandling. The method returns null on any failure.
        /// </summary>
        private string WriteDocToString()
        {
            try
            {
                string filename = Path.Combine(Path.GetTempPath(), "temp" + ".dat");
                RenderControl.SaveLayout(filename);
                return
                    StringHandling.GetString(File.ReadAllBytes(filename));
            }
            catch { return null; }
        }

        /// <summary>
        /// The layout is serialized in memory, and the method returns null if saving fails.
        /// </summary>
        private byte[] WriteDocToBytes()
        {
            try
            {
                MemoryStream theStream = new MemoryStream();
                RenderControl.SaveLayout(theStream);
                return theStream.ToArray();
            }
            catch { return null; }
        }

        /// <summary>
        /// Reverses WriteDocToString: the string is turned back into bytes, written to the same
        /// temp path, and loaded from there. Errors are ignored, so the current layout is kept.
        /// </summary>
        private void ReadDocFromString(string docString)
        {
            try
            {
                string filename = Path.Combine(Path.GetTempPath(), "temp" + ".dat");
                using (BinaryWriter file =
                    new BinaryWriter(File.Open(filename, FileMode.Create)))
                {
                    file.Write(StringHandling.GetBytes(docString));
                }
                RenderControl.LoadLayout(filename);
            }
            catch { }
        }

        private void ReadDocFromBytes(byte[] data)
        {
            try
            {
                MemoryStream theStream = new MemoryStream();
                theStream.Write(data, 0, data.Length);
                // Write leaves the position at the end, so it is reset to let LoadLayout read from
                // the first byte.
                theStream.Position = 0;
                RenderControl.LoadLayout(theStream);
            }
            catch { }
        }

        /// <summary>
        /// The write order is properties, base members, an Int32 length, then the layout bytes, and
        /// ReadFromFile reads them back in that same order.
        /// </summary>
        public override void WriteToFile(BinaryWriter file)
        {
            BaseProperties.WriteToFile(file, false, false);
            WriteBaseMembers(file);
            byte[] arr = WriteDocToBytes();
            file.Write(arr.Length);
            file.Write(arr, 0, arr.Length);
        }

        public override void ReadFromFile(BinaryReader file)
        {
            BaseProperties.ReadFromFile(file);
            ReadBaseMembers(file);
            // The length prefix marks how many of the following bytes belong to the layout.
            int length = file.ReadInt32();
            byte[] arr = file.ReadBytes(length);
            ReadDocFromBytes(arr);
        }
    }
}
