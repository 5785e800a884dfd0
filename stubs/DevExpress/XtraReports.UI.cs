// Stand-in for DevExpress DevExpress.XtraReports.UI (reports: bands and controls are kept with their page settings; nothing is laid out).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public enum ReportUnit { HundredthsOfAnInch, TenthsOfAMillimeter, Pixels }

    public class XRControl : Component
    {
        public string Name { get; set; }
        public SizeF SizeF { get; set; }
        public float HeightF { get { return SizeF.Height; } set { SizeF = new SizeF(SizeF.Width, value); } }
        public float WidthF { get { return SizeF.Width; } set { SizeF = new SizeF(value, SizeF.Height); } }
        public List<XRControl> Controls { get; } = new List<XRControl>();
    }

    public class PrintOnPageEventArgs : EventArgs
    {
        public PrintOnPageEventArgs(int _pageIndex, int _pageCount)
        {
            PageIndex = _pageIndex;
            PageCount = _pageCount;
        }

        public int PageIndex { get; }
        public int PageCount { get; }
        public bool Cancel { get; set; }
    }

    public class XRRichText : XRControl
    {
        public string Rtf { get; set; }
        public string Text { get; set; }

    }

    public class Band : XRControl
    {
    }

    public class DetailBand : Band
    {
    }

    public class PrintableComponentContainer : XRControl
    {
        public object PrintableComponent { get; set; }
        public bool ClipContent { get; set; }
    }

    public class XtraReport : Component
    {
        public XtraReport()
        {
            PrintingSystem = new PrintingSystem();
        }

        public ReportUnit ReportUnit { get; set; }
        public PrintingSystemBase PrintingSystem { get; }
        public List<Band> Bands { get; } = new List<Band>();
        public DevExpress.Drawing.DXMargins Margins { get; set; } = new DevExpress.Drawing.DXMargins(100, 100, 100, 100);
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public int PageWidth { get; set; } = 850;
        public int PageHeight { get; set; } = 1100;
        public bool Landscape { get; set; }
        public object DataSource { get; set; }
        public Font Font { get; set; } = new Font("Times New Roman", 9.75f);
        public int Padding { get; set; }

        /// <summary>Writes the report's page settings as XML (the layout a designer would edit).</summary>
        public void SaveLayout(Stream _stream)
        {
            // Only paper kind, orientation and margins are written here, unlike DevExpress, which
            // saves the whole report definition with its bands and controls.
            var document = new System.Xml.XmlDocument();
            var root = (System.Xml.XmlElement)document.AppendChild(document.CreateElement("Report"));
            root.SetAttribute("PaperKind", PaperKind.ToString());
            root.SetAttribute("Landscape", Landscape.ToString());
            root.SetAttribute("Margins", string.Join(",", Array.ConvertAll(new[] { Margins.Left, Margins.Right, Margins.Top, Margins.Bottom }, m => m.ToString(System.Globalization.CultureInfo.InvariantCulture))));
            document.Save(_stream);
        }

        public void SaveLayout(string _path)
        {
            using (var stream = File.Create(_path))
                SaveLayout(stream);
        }

        public void LoadLayout(Stream _stream)
        {
            var document = new System.Xml.XmlDocument();
            document.Load(_stream);
            var root = document.DocumentElement;
            PaperKind = (PaperKind)Enum.Parse(typeof(PaperKind), root.GetAttribute("PaperKind"));
            Landscape = bool.Parse(root.GetAttribute("Landscape"));
            var margins = Array.ConvertAll(root.GetAttribute("Margins").Split(','), m => float.Parse(m, System.Globalization.CultureInfo.InvariantCulture));
            Margins = new DevExpress.Drawing.DXMargins(margins[0], margins[1], margins[2], margins[3]);
        }

        public void LoadLayout(string _path)
        {
            using (var stream = File.OpenRead(_path))
                LoadLayout(stream);
        }

        /// <summary>Puts the text of every band's printable components into the printing system.</summary>
        public void CreateDocument()
        {
            PrintingSystem.ClearContent();
            foreach (Band band in Bands)
                foreach (XRControl control in band.Controls)
                    if (control is PrintableComponentContainer container)
                        PrintingSystem.AddLines(PrintText.LinesOf(container.PrintableComponent));
                    else if (control is XRRichText rich)
                        PrintingSystem.AddLines(XtraRichEdit.RtfText.ToText(rich.Rtf ?? "").Split('\n'));
            PrintingSystem.Paginate();
        }

        /// <summary>The report designer is not available here: the report stays as it is.</summary>
        public void ShowDesignerDialog()
        {
        }

        /// <summary>
        /// The flag is ignored here and the document is built at once, unlike DevExpress, which can
        /// build its pages in the background.
        /// </summary>
        public void CreateDocument(bool _buildPagesInBackground)
        {
            CreateDocument();
        }

        public void ExportToPdf(string _path)
        {
            if (PrintingSystem.Pages.Count == 0)
                CreateDocument();
            PrintingSystem.ExportToPdf(_path);
        }

        public void ExportToPdf(string _path, PdfExportOptions _options)
        {
            // Unlike the one-argument overload and DevExpress, this stub does not build the
            // document first when it has no pages.
            PrintingSystem.ExportToPdf(_path, _options);
        }

        public void ExportToImage(string _path, ImageExportOptions _options)
        {
            if (PrintingSystem.Pages.Count == 0)
                CreateDocument();
            PrintingSystem.ExportToImage(_path, _options);
        }

        public void ExportToImage(Stream _stream, ImageExportOptions _options)
        {
            if (PrintingSystem.Pages.Count == 0)
                CreateDocument();
            PrintingSystem.ExportToImage(_stream, _options);
        }

        public void ExportToRtf(string _path, RtfExportOptions _options)
        {
            PrintingSystem.ExportToRtf(_path, _options);
        }
    }

    public class ReportPrintTool : IDisposable
    {
        public ReportPrintTool(XtraReport _report)
        {
            Report = _report;
        }

        public ReportPrintTool(XtraReport _report, bool _createDocument)
        {
            Report = _report;
            if (_createDocument)
                _report.CreateDocument();
        }

        public XtraReport Report { get; }

        /// <summary>
        /// Opens no preview window here, unlike DevExpress, which shows the report in a print
        /// preview.
        /// </summary>
        public void ShowPreview()
        {
        }

        /// <summary>
        /// Sends nothing to a printer here, unlike DevExpress, which prints the report.
        /// </summary>
        public void Print()
        {
        }

        public void Dispose()
        {
        }
    }
}
