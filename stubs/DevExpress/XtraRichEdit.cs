// Stand-in for DevExpress DevExpress.XtraRichEdit (rich edit server and control over the text document model; RTF read and written as plain paragraphs, DOCX through DocumentFormat.OpenXml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, ePub, Doc, FlatOpc }

    public enum RichEditViewType { Simple, Draft, PrintLayout }

    public enum RichEditRulerVisibility { Auto, Visible, Hidden }

    public enum DocumentLayoutUnit { Document, Twip, Pixel, Point }

    public enum AutoSizeMode { None, Horizontal, Vertical, Both }

    public class CalculateDocumentVariableEventArgs : EventArgs
    {
        public CalculateDocumentVariableEventArgs(string _variableName, string _arguments)
        {
            VariableName = _variableName;
            Arguments = new ArgumentCollection(_arguments);
        }

        public string VariableName { get; }
        public ArgumentCollection Arguments { get; }
        public object Value { get; set; }
        public bool Handled { get; set; }
    }

    public class Argument
    {
        internal Argument(string _value)
        {
            Value = _value;
        }

        public string Value { get; }
    }

    public class ArgumentCollection : List<Argument>
    {
        internal ArgumentCollection(string _arguments)
        {
            foreach (string part in (_arguments ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                Add(new Argument(part.Trim('"')));
        }
    }

    public delegate void CalculateDocumentVariableEventHandler(object sender, CalculateDocumentVariableEventArgs e);

    public class BeforePagePaintEventArgs : EventArgs
    {
        public BeforePagePaintEventArgs(int _pageIndex)
        {
            PageIndex = _pageIndex;
        }

        public int PageIndex { get; }
        public bool Handled { get; set; }
    }

    public delegate void BeforePagePaintEventHandler(object sender, BeforePagePaintEventArgs e);

    public class FieldOptions
    {
        public bool UpdateDocVariablesBeforePrint { get; set; } = true;
    }

    public class SpellCheckerOptions
    {
        public bool AutoDetectDocumentCulture { get; set; } = true;
    }

    public class MailMergeOptions
    {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class RulerOptions
    {
        public RichEditRulerVisibility Visibility { get; set; }
    }

    public class PrintingOptions
    {
        public PrintPreviewFormKind PrintPreviewFormKind { get; set; }
    }

    public enum PrintPreviewFormKind { Default, Bars, Ribbon }

    public class RichEditAppearance
    {
        public DevExpress.Utils.AppearanceObject Text { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public class RichEditView
    {
    }

    /// <summary>The print layout view: the whole body is one page.</summary>
    public class PageBasedRichEditView : RichEditView
    {
        public int PageCount => 1;
    }

    public class RichEditControlOptions
    {
        public FieldOptions Fields { get; } = new FieldOptions();
        public SpellCheckerOptions SpellChecker { get; } = new SpellCheckerOptions();
        public MailMergeOptions MailMerge { get; } = new MailMergeOptions();
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public PrintingOptions Printing { get; } = new PrintingOptions();
    }

    /// <summary>The document server: a document with load, save and the CalculateDocumentVariable event.</summary>
    public class RichEditDocumentServer : IDisposable
    {
        public RichEditDocumentServer()
        {
            Document = new Document(this);
        }

        public Document Document { get; }
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public bool Modified { get; set; }

        public string Text
        {
            get { return Document.Text; }
            set { Document.Text = value; }
        }

        public string RtfText
        {
            get { return global::DevExpress.XtraRichEdit.RtfText.FromText(Document.Text); }
            set { Document.Text = global::DevExpress.XtraRichEdit.RtfText.ToText(value ?? ""); }
        }

        public event CalculateDocumentVariableEventHandler CalculateDocumentVariable;

        internal void RaiseCalculateDocumentVariable(CalculateDocumentVariableEventArgs _e)
        {
            CalculateDocumentVariable?.Invoke(this, _e);
        }

        public void CreateNewDocument()
        {
            Document.Text = "";
        }

        public bool LoadDocument(string _path)
        {
            Document.LoadDocument(_path);
            return true;
        }

        public bool LoadDocument(string _path, DocumentFormat _format)
        {
            Document.LoadDocument(_path, _format);
            return true;
        }

        public bool LoadDocument(Stream _stream, DocumentFormat _format)
        {
            Document.LoadDocument(_stream, _format);
            return true;
        }

        public void SaveDocument(string _path, DocumentFormat _format)
        {
            Document.SaveDocument(_path, _format);
        }

        public void SaveDocument(Stream _stream, DocumentFormat _format)
        {
            Document.SaveDocument(_stream, _format);
        }

        public void ExportToPdf(string _path)
        {
            ExportToPdf(_path, new DevExpress.XtraPrinting.PdfExportOptions());
        }

        public void ExportToPdf(Stream _stream)
        {
            ExportToPdf(_stream, new DevExpress.XtraPrinting.PdfExportOptions());
        }

        public void ExportToPdf(string _path, DevExpress.XtraPrinting.PdfExportOptions _options)
        {
            using (var stream = File.Create(_path))
                ExportToPdf(stream, _options);
        }

        /// <summary>Writes the document's paragraphs as a PDF.</summary>
        public void ExportToPdf(Stream _stream, DevExpress.XtraPrinting.PdfExportOptions _options)
        {
            DevExpress.XtraPrinting.PrintText.WritePdf(_stream, Document.Text.Split('\n'), Document.Sections[0].Page.Landscape);
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>The rich edit control: a RichTextBox showing its document server's text.</summary>
    public class RichEditControl : RichTextBox, DevExpress.XtraPrinting.IPrintable
    {
        private readonly RichEditDocumentServer m_Server = new RichEditDocumentServer();
        private bool m_Showing;

        public RichEditControl()
        {
            m_Server.CalculateDocumentVariable += (s, e) => CalculateDocumentVariable?.Invoke(this, e);
            m_Server.Document.ContentChanged += (s, e) => ShowDocument();
        }

        public Document Document => m_Server.Document;
        public RichEditControlOptions Options => m_Server.Options;
        public RichEditViewType ActiveViewType { get; set; }
        public DocumentLayoutUnit LayoutUnit { get; set; }
        public new AutoSizeMode AutoSizeMode { get; set; }
        public DevExpress.XtraEditors.LookAndFeelSettings LookAndFeel { get; } = new DevExpress.XtraEditors.LookAndFeelSettings();
        public object SpellChecker { get; set; }
        public object MenuManager { get; set; }
        public DevExpress.XtraRichEdit.API.Layout.DocumentLayout DocumentLayout => new DevExpress.XtraRichEdit.API.Layout.DocumentLayout(Document);
        public RichEditAppearance Appearance { get; } = new RichEditAppearance();

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Simple; }
            set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
        public RichEditView ActiveView { get; } = new PageBasedRichEditView();
        public DevExpress.Office.DocumentUnit Unit { get { return Document.Unit; } set { Document.Unit = value; } }

        public float DpiX
        {
            get { using (var graphics = CreateGraphics()) return graphics.DpiX; }
        }

        public float DpiY
        {
            get { using (var graphics = CreateGraphics()) return graphics.DpiY; }
        }

        /// <summary>The document position under a point given in document units (1/300 inch).</summary>
        public DocumentPosition GetPositionFromPoint(System.Drawing.Point _point)
        {
            var pixels = new System.Drawing.Point((int)(_point.X * DpiX / 300f), (int)(_point.Y * DpiY / 300f));
            return Document.CreatePosition(GetCharIndexFromPosition(pixels));
        }

        /// <summary>The bounds, in document units, of the character at a position.</summary>
        public System.Drawing.Rectangle GetBoundsFromPosition(DocumentPosition _position)
        {
            var pixel = GetPositionFromCharIndex(_position.ToInt());
            int height = Font.Height;
            return new System.Drawing.Rectangle((int)(pixel.X * 300f / DpiX), (int)(pixel.Y * 300f / DpiY), (int)(2 * 300f / DpiX), (int)(height * 300f / DpiY));
        }

        public string RtfText
        {
            get { return m_Server.RtfText; }
            set { m_Server.RtfText = value; }
        }

        public new string Text
        {
            get { return m_Server.Text; }
            set { m_Server.Text = value; }
        }

        public event CalculateDocumentVariableEventHandler CalculateDocumentVariable;
        public event BeforePagePaintEventHandler BeforePagePaint;

        protected override void OnPaint(PaintEventArgs e)
        {
            BeforePagePaint?.Invoke(this, new BeforePagePaintEventArgs(0));
            base.OnPaint(e);
        }

        private void ShowDocument()
        {
            if (m_Showing)
                return;
            m_Showing = true;
            base.Text = m_Server.Document.Text;
            m_Showing = false;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (m_Showing)
                return;
            m_Showing = true;
            m_Server.Document.Text = base.Text;
            m_Showing = false;
        }

        public void CreateNewDocument()
        {
            m_Server.CreateNewDocument();
        }

        public bool CreateNewDocument(bool _raiseDocumentClosing)
        {
            m_Server.CreateNewDocument();
            return true;
        }

        public bool LoadDocument(string _path)
        {
            return m_Server.LoadDocument(_path);
        }

        public bool LoadDocument(string _path, DocumentFormat _format)
        {
            return m_Server.LoadDocument(_path, _format);
        }

        public bool LoadDocument(Stream _stream, DocumentFormat _format)
        {
            return m_Server.LoadDocument(_stream, _format);
        }

        public void SaveDocument(string _path, DocumentFormat _format)
        {
            m_Server.SaveDocument(_path, _format);
        }

        public void SaveDocument(Stream _stream, DocumentFormat _format)
        {
            m_Server.SaveDocument(_stream, _format);
        }

        public void ExportToPdf(string _path)
        {
            m_Server.ExportToPdf(_path);
        }

        public void ExportToPdf(string _path, DevExpress.XtraPrinting.PdfExportOptions _options)
        {
            m_Server.ExportToPdf(_path, _options);
        }

        public void ExportToPdf(Stream _stream, DevExpress.XtraPrinting.PdfExportOptions _options)
        {
            m_Server.ExportToPdf(_stream, _options);
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
            ShowDocument();
        }
    }

    /// <summary>Plain RTF: paragraphs written with escapes; read back by dropping control groups and words.</summary>
    internal static class RtfText
    {
        public static string FromText(string _text)
        {
            var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Calibri;}}\\f0\\fs22 ");
            foreach (char c in _text ?? "")
            {
                if (c == '\\' || c == '{' || c == '}')
                    rtf.Append('\\').Append(c);
                else if (c == '\n')
                    rtf.Append("\\par\r\n");
                else if (c == '\t')
                    rtf.Append("\\tab ");
                else if (c > 127)
                    rtf.Append("\\u").Append((int)(short)c).Append('?');
                else if (c != '\r')
                    rtf.Append(c);
            }
            return rtf.Append('}').ToString();
        }

        public static string ToText(string _rtf)
        {
            if (!(_rtf ?? "").TrimStart().StartsWith("{\\rtf"))
                return _rtf ?? "";
            var text = new StringBuilder();
            var skip = new Stack<bool>();
            bool skipping = false;
            for (int i = 0; i < _rtf.Length; i++)
            {
                char c = _rtf[i];
                if (c == '{')
                {
                    skip.Push(skipping);
                    if (i + 2 < _rtf.Length && _rtf[i + 1] == '\\' && _rtf[i + 2] == '*')
                        skipping = true;
                    else if (Regex(_rtf, i + 1, "\\fonttbl") || Regex(_rtf, i + 1, "\\colortbl") || Regex(_rtf, i + 1, "\\stylesheet") || Regex(_rtf, i + 1, "\\info") || Regex(_rtf, i + 1, "\\pict"))
                        skipping = true;
                }
                else if (c == '}')
                    skipping = skip.Count > 0 ? skip.Pop() : false;
                else if (c == '\\' && i + 1 < _rtf.Length)
                {
                    char next = _rtf[i + 1];
                    if (next == '\\' || next == '{' || next == '}')
                    {
                        if (!skipping)
                            text.Append(next);
                        i++;
                    }
                    else if (next == '\'' && i + 3 < _rtf.Length)
                    {
                        if (!skipping)
                            text.Append((char)Convert.ToInt32(_rtf.Substring(i + 2, 2), 16));
                        i += 3;
                    }
                    else
                    {
                        int start = i + 1;
                        int j = start;
                        while (j < _rtf.Length && char.IsLetter(_rtf[j]))
                            j++;
                        string word = _rtf.Substring(start, j - start);
                        int numberStart = j;
                        if (j < _rtf.Length && (_rtf[j] == '-' || char.IsDigit(_rtf[j])))
                        {
                            j++;
                            while (j < _rtf.Length && char.IsDigit(_rtf[j]))
                                j++;
                        }
                        string number = _rtf.Substring(numberStart, j - numberStart);
                        if (j < _rtf.Length && _rtf[j] == ' ')
                            j++;
                        if (!skipping)
                        {
                            if (word == "par" || word == "line")
                                text.Append('\n');
                            else if (word == "tab")
                                text.Append('\t');
                            else if (word == "u" && number.Length > 0)
                            {
                                text.Append((char)(short)int.Parse(number));
                                if (j < _rtf.Length && _rtf[j] == '?')
                                    j++;
                            }
                        }
                        i = j - 1;
                    }
                }
                else if (!skipping && c != '\r' && c != '\n')
                    text.Append(c);
            }
            string result = text.ToString();
            return result.EndsWith("\n") ? result.Substring(0, result.Length - 1) : result;
        }

        private static bool Regex(string _rtf, int _at, string _word)
        {
            return string.CompareOrdinal(_rtf, _at, _word, 0, _word.Length) == 0;
        }
    }

    /// <summary>DOCX through the Open XML SDK: one paragraph per line of text; document variables in the settings part.</summary>
    internal static class OpenXmlText
    {
        public static string Read(Stream _stream, DocumentVariableCollection _variables)
        {
            var copy = new MemoryStream();
            _stream.CopyTo(copy);
            copy.Position = 0;
            using (var document = global::DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(copy, false))
            {
                var lines = new List<string>();
                var body = document.MainDocumentPart?.Document?.Body;
                if (body != null)
                    foreach (var paragraph in body.Elements<global::DocumentFormat.OpenXml.Wordprocessing.Paragraph>())
                        lines.Add(paragraph.InnerText);
                var settings = document.MainDocumentPart?.DocumentSettingsPart?.Settings;
                if (settings != null)
                    foreach (var variable in settings.Descendants<global::DocumentFormat.OpenXml.Wordprocessing.DocumentVariable>())
                        _variables.Add(variable.Name?.Value ?? "", variable.Val?.Value);
                return string.Join("\n", lines);
            }
        }

        public static void Write(Stream _stream, string _text, DocumentVariableCollection _variables)
        {
            var buffer = new MemoryStream();
            using (var document = global::DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(buffer, global::DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = document.AddMainDocumentPart();
                var body = new global::DocumentFormat.OpenXml.Wordprocessing.Body();
                foreach (string line in (_text ?? "").Split('\n'))
                    body.AppendChild(new global::DocumentFormat.OpenXml.Wordprocessing.Paragraph(new global::DocumentFormat.OpenXml.Wordprocessing.Run(new global::DocumentFormat.OpenXml.Wordprocessing.Text(line) { Space = global::DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve })));
                main.Document = new global::DocumentFormat.OpenXml.Wordprocessing.Document(body);
                if (_variables.Count > 0)
                {
                    var settingsPart = main.AddNewPart<global::DocumentFormat.OpenXml.Packaging.DocumentSettingsPart>();
                    var variables = new global::DocumentFormat.OpenXml.Wordprocessing.DocumentVariables();
                    foreach (string name in _variables)
                        variables.AppendChild(new global::DocumentFormat.OpenXml.Wordprocessing.DocumentVariable { Name = name, Val = _variables[name]?.ToString() ?? "" });
                    settingsPart.Settings = new global::DocumentFormat.OpenXml.Wordprocessing.Settings(variables);
                }
            }
            buffer.Position = 0;
            buffer.CopyTo(_stream);
        }
    }
}
