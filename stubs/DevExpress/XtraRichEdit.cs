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
        /// <summary>
        /// This is always one page, unlike DevExpress, where the view reports how many pages the
        /// layout actually has.
        /// </summary>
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
            get { return global::DevExpress.XtraRichEdit.RtfText.FromDocument(Document, Document.Range); }
            set
            {
                Document.LoadDocument(new MemoryStream(Encoding.UTF8.GetBytes(value ?? "")), DocumentFormat.Rtf);
            }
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

        /// <summary>Loads a stream whose format is told by its first bytes: a zip package is DOCX, "{\rtf" is RTF, anything else plain text.</summary>
        public bool LoadDocument(Stream _stream)
        {
            var copy = new MemoryStream();
            _stream.CopyTo(copy);
            byte[] head = copy.ToArray();
            copy.Position = 0;
            var format = head.Length > 1 && head[0] == 'P' && head[1] == 'K' ? DocumentFormat.OpenXml : head.Length > 4 && Encoding.ASCII.GetString(head, 0, 5) == "{\\rtf" ? DocumentFormat.Rtf : DocumentFormat.PlainText;
            return LoadDocument(copy, format);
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
            // The options are ignored in this stub, unlike DevExpress, which applies them to the
            // export. Only the plain text, split into lines, and the first section's landscape
            // flag reach the PDF, so formatting is not exported.
            DevExpress.XtraPrinting.PrintText.WritePdf(_stream, Document.Text.Split('\n'), Document.Sections[0].Page.Landscape);
        }

        /// <summary>
        /// The body is empty in this stub, whereas disposing a DevExpress document server releases
        /// its document model.
        /// </summary>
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
        /// <summary>
        /// This is only stored: the control always shows plain text in one view. DevExpress
        /// switches between its simple, draft and print layout views when this is set.
        /// </summary>
        public RichEditViewType ActiveViewType { get; set; }
        public DocumentLayoutUnit LayoutUnit { get; set; }
        /// <summary>
        /// This is only stored, and nothing in this stub resizes the control. In DevExpress, the
        /// control grows to fit its content along the chosen direction.
        /// </summary>
        public new AutoSizeMode AutoSizeMode { get; set; }
        public DevExpress.XtraEditors.LookAndFeelSettings LookAndFeel { get; } = new DevExpress.XtraEditors.LookAndFeelSettings();
        public object SpellChecker { get; set; }
        public object MenuManager { get; set; }
        public DevExpress.XtraRichEdit.API.Layout.DocumentLayout DocumentLayout => new DevExpress.XtraRichEdit.API.Layout.DocumentLayout(Document);
        public RichEditAppearance Appearance { get; } = new RichEditAppearance();

        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Simple; }
            // Every style except NoBorder becomes FixedSingle, so reading the property back gives
            // Simple. DevExpress keeps the exact style that was set.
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
            // The point is always read as 1/300 inch, whatever LayoutUnit says, whereas DevExpress
            // reads it in the control's layout unit. For example, at 96 DPI, X = 300 becomes 300 *
            // 96 / 300 = 96 pixels before the character lookup.
            var pixels = new System.Drawing.Point((int)(_point.X * DpiX / 300f), (int)(_point.Y * DpiY / 300f));
            return Document.CreatePosition(GetCharIndexFromPosition(pixels));
        }

        /// <summary>The bounds, in document units, of the character at a position.</summary>
        public System.Drawing.Rectangle GetBoundsFromPosition(DocumentPosition _position)
        {
            var pixel = GetPositionFromCharIndex(_position.ToInt());
            int height = Font.Height;
            // The width is a fixed two pixels and the height is the control's font height.
            // DevExpress instead returns the laid-out box of that character. At 96 DPI, a 2-pixel
            // width converts to (int)(2 * 300 / 96) = 6 document units.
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
            // In this stub, the event is raised once per paint with page index 0, and Handled is
            // never read afterwards. DevExpress raises it for each page it draws.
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
            // Only the typed part changes, so fields and images before and after it keep their places.
            string before = m_Server.Document.Text;
            string after = base.Text.Replace("\r\n", "\n");
            int start = 0;
            while (start < before.Length && start < after.Length && before[start] == after[start])
                start++;
            int end = 0;
            while (end < before.Length - start && end < after.Length - start && before[before.Length - 1 - end] == after[after.Length - 1 - end])
                end++;
            m_Server.Document.Replace(m_Server.Document.CreateRange(start, before.Length - start - end), after.Substring(start, after.Length - start - end));
            m_Showing = false;
        }

        public void CreateNewDocument()
        {
            m_Server.CreateNewDocument();
        }

        /// <summary>
        /// The flag is ignored and the result is always true. In DevExpress, a handler of
        /// DocumentClosing can cancel the new document, which makes this return false.
        /// </summary>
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

        public bool LoadDocument(Stream _stream)
        {
            return m_Server.LoadDocument(_stream);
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

        public void ExportToPdf(Stream _stream)
        {
            m_Server.ExportToPdf(_stream);
        }

        public void ExportToPdf(Stream _stream, DevExpress.XtraPrinting.PdfExportOptions _options)
        {
            m_Server.ExportToPdf(_stream, _options);
        }

        /// <summary>
        /// The body is empty, so nothing is suspended; only EndUpdate refreshes the shown text. In
        /// DevExpress, BeginUpdate holds off layout and repainting until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
            ShowDocument();
        }
    }

    /// <summary>Text with the fields that live in it: each field's code and its result's place in the text.</summary>
    internal class ParsedText
    {
        internal class FieldPart
        {
            public string Code;
            public int Start;
            public int Length;
        }

        public ParsedText(string _text)
        {
            Text = _text ?? "";
        }

        public string Text { get; set; }
        public List<FieldPart> Fields { get; } = new List<FieldPart>();
    }

    /// <summary>Plain RTF: paragraphs and fields ({\field{\*\fldinst code}{\fldrslt result}}) written with escapes; read back by dropping the other control groups and words.</summary>
    internal static class RtfText
    {
        public static string FromText(string _text)
        {
            return FromContent(new ParsedText(_text));
        }

        public static string ToText(string _rtf)
        {
            return Parse(_rtf).Text;
        }

        public static string FromDocument(SubDocument _document, DocumentRange _range)
        {
            int start = _range.Start.Offset;
            var content = new ParsedText(_document.GetText(_range));
            foreach (Field field in _document.Fields)
                if (field.ResultRange.Start.Offset >= start && field.ResultRange.End.Offset <= _range.End.Offset)
                    content.Fields.Add(new ParsedText.FieldPart { Code = field.Code, Start = field.ResultRange.Start.Offset - start, Length = field.ResultRange.Length });
            // Only text and fields are written, so character formatting, paragraph formatting and
            // document variables are lost, unlike the RTF that DevExpress produces.
            return FromContent(content);
        }

        private static string FromContent(ParsedText _content)
        {
            var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Calibri;}}\\f0\\fs22 ");
            string text = _content.Text;
            int at = 0;
            foreach (var field in _content.Fields)
            {
                Escape(rtf, text, at, field.Start);
                rtf.Append("{\\field{\\*\\fldinst ");
                Escape(rtf, field.Code, 0, field.Code.Length);
                rtf.Append("}{\\fldrslt ");
                Escape(rtf, text, field.Start, field.Start + field.Length);
                rtf.Append("}}");
                at = field.Start + field.Length;
            }
            Escape(rtf, text, at, text.Length);
            return rtf.Append('}').ToString();
        }

        private static void Escape(StringBuilder _rtf, string _text, int _from, int _to)
        {
            for (int i = _from; i < _to; i++)
            {
                char c = _text[i];
                if (c == '\\' || c == '{' || c == '}')
                    _rtf.Append('\\').Append(c);
                else if (c == '\n')
                    _rtf.Append("\\par\r\n");
                else if (c == '\t')
                    _rtf.Append("\\tab ");
                else if (c > 127)
                    _rtf.Append("\\u").Append((int)(short)c).Append('?');
                else if (c != '\r')
                    _rtf.Append(c);
            }
        }

        private class Group
        {
            public bool Skip;
            public StringBuilder Code;
            public ParsedText.FieldPart Field;
        }

        public static ParsedText Parse(string _rtf)
        {
            if (!(_rtf ?? "").TrimStart().StartsWith("{\\rtf"))
                return new ParsedText(_rtf);
            var content = new ParsedText("");
            var text = new StringBuilder();
            var groups = new Stack<Group>();
            var group = new Group();
            for (int i = 0; i < _rtf.Length; i++)
            {
                char c = _rtf[i];
                if (c == '{')
                {
                    groups.Push(group);
                    group = new Group { Skip = group.Skip, Code = group.Code };
                    if (At(_rtf, i + 1, "\\*\\fldinst"))
                    {
                        group.Skip = false;
                        group.Code = new StringBuilder();
                        i += "\\*\\fldinst".Length;
                    }
                    else if (At(_rtf, i + 1, "\\field"))
                    {
                        group.Field = new ParsedText.FieldPart { Start = text.Length };
                        i += "\\field".Length;
                    }
                    else if (At(_rtf, i + 1, "\\*") || At(_rtf, i + 1, "\\fonttbl") || At(_rtf, i + 1, "\\colortbl") || At(_rtf, i + 1, "\\stylesheet") || At(_rtf, i + 1, "\\info") || At(_rtf, i + 1, "\\pict"))
                        group.Skip = true;
                }
                else if (c == '}')
                {
                    var closed = group;
                    group = groups.Count > 0 ? groups.Pop() : new Group();
                    if (closed.Code != null && group.Code == null)
                        FieldOf(groups, group).Code = closed.Code.ToString().Trim();
                    if (closed.Field != null)
                    {
                        closed.Field.Length = text.Length - closed.Field.Start;
                        if (closed.Field.Code != null)
                            content.Fields.Add(closed.Field);
                    }
                }
                else if (c == '\\' && i + 1 < _rtf.Length)
                {
                    char next = _rtf[i + 1];
                    if (next == '\\' || next == '{' || next == '}')
                    {
                        Put(group, text, next);
                        i++;
                    }
                    else if (next == '\'' && i + 3 < _rtf.Length)
                    {
                        Put(group, text, (char)Convert.ToInt32(_rtf.Substring(i + 2, 2), 16));
                        i += 3;
                    }
                    else
                    {
                        int j = i + 1;
                        while (j < _rtf.Length && char.IsLetter(_rtf[j]))
                            j++;
                        string word = _rtf.Substring(i + 1, j - i - 1);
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
                        if (word == "par" || word == "line")
                            Put(group, text, '\n');
                        else if (word == "tab")
                            Put(group, text, '\t');
                        else if (word == "u" && number.Length > 0)
                        {
                            Put(group, text, (char)(short)int.Parse(number));
                            if (j < _rtf.Length && _rtf[j] == '?')
                                j++;
                        }
                        i = j - 1;
                    }
                }
                else if (c != '\r' && c != '\n')
                    Put(group, text, c);
            }
            string result = text.ToString();
            if (result.EndsWith("\n"))
                result = result.Substring(0, result.Length - 1);
            content.Text = result;
            content.Fields.Sort((a, b) => a.Start.CompareTo(b.Start));
            return content;
        }

        private static ParsedText.FieldPart FieldOf(Stack<Group> _groups, Group _group)
        {
            if (_group.Field != null)
                return _group.Field;
            foreach (Group outer in _groups)
                if (outer.Field != null)
                    return outer.Field;
            return new ParsedText.FieldPart();
        }

        private static void Put(Group _group, StringBuilder _text, char _c)
        {
            if (_group.Code != null)
                _group.Code.Append(_c);
            else if (!_group.Skip)
                _text.Append(_c);
        }

        private static bool At(string _rtf, int _at, string _word)
        {
            return string.CompareOrdinal(_rtf, _at, _word, 0, _word.Length) == 0 && (_at + _word.Length >= _rtf.Length || !char.IsLetter(_rtf[_at + _word.Length]));
        }
    }

    /// <summary>DOCX through the Open XML SDK: one paragraph per line of text, fields as field characters with their code; document variables in the settings part.</summary>
    internal static class OpenXmlText
    {
        public static ParsedText Read(Stream _stream, DocumentVariableCollection _variables)
        {
            var copy = new MemoryStream();
            _stream.CopyTo(copy);
            copy.Position = 0;
            var content = new ParsedText("");
            var text = new StringBuilder();
            using (var document = global::DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(copy, false))
            {
                var body = document.MainDocumentPart?.Document?.Body;
                if (body != null)
                    foreach (var paragraph in body.Elements<global::DocumentFormat.OpenXml.Wordprocessing.Paragraph>())
                    {
                        if (text.Length > 0 || content.Fields.Count > 0)
                            text.Append('\n');
                        ParsedText.FieldPart field = null;
                        bool inCode = false;
                        foreach (var element in paragraph.Descendants())
                        {
                            if (element is global::DocumentFormat.OpenXml.Wordprocessing.SimpleField simple)
                            {
                                var part = new ParsedText.FieldPart { Code = simple.Instruction?.Value?.Trim() ?? "", Start = text.Length };
                                text.Append(simple.InnerText);
                                part.Length = text.Length - part.Start;
                                content.Fields.Add(part);
                            }
                            else if (element is global::DocumentFormat.OpenXml.Wordprocessing.FieldChar fieldChar)
                            {
                                var kind = fieldChar.FieldCharType?.Value;
                                if (kind == global::DocumentFormat.OpenXml.Wordprocessing.FieldCharValues.Begin)
                                {
                                    field = new ParsedText.FieldPart { Code = "" };
                                    inCode = true;
                                }
                                else if (kind == global::DocumentFormat.OpenXml.Wordprocessing.FieldCharValues.Separate && field != null)
                                {
                                    inCode = false;
                                    field.Start = text.Length;
                                }
                                else if (kind == global::DocumentFormat.OpenXml.Wordprocessing.FieldCharValues.End && field != null)
                                {
                                    if (inCode)
                                        field.Start = text.Length;
                                    field.Length = text.Length - field.Start;
                                    field.Code = field.Code.Trim();
                                    content.Fields.Add(field);
                                    field = null;
                                    inCode = false;
                                }
                            }
                            else if (element is global::DocumentFormat.OpenXml.Wordprocessing.FieldCode code && field != null)
                                field.Code += code.Text;
                            else if (element is global::DocumentFormat.OpenXml.Wordprocessing.Text run && !inCode && !(run.Ancestors<global::DocumentFormat.OpenXml.Wordprocessing.SimpleField>().GetEnumerator().MoveNext()))
                                text.Append(run.Text);
                            else if (element is global::DocumentFormat.OpenXml.Wordprocessing.TabChar && !inCode)
                                text.Append('\t');
                        }
                    }
                var settings = document.MainDocumentPart?.DocumentSettingsPart?.Settings;
                if (settings != null)
                    foreach (var variable in settings.Descendants<global::DocumentFormat.OpenXml.Wordprocessing.DocumentVariable>())
                        _variables.Add(variable.Name?.Value ?? "", variable.Val?.Value);
            }
            content.Text = text.ToString();
            return content;
        }

        /// <summary>
        /// Character and paragraph formatting is not written here, unlike DevExpress's DOCX export.
        /// Each '\n' starts a new paragraph, and a field result that runs past a line end is cut at
        /// that line's end.
        /// </summary>
        public static void Write(Stream _stream, SubDocument _document, DocumentVariableCollection _variables)
        {
            var buffer = new MemoryStream();
            string text = _document.Text;
            var fields = new List<Field>(_document.Fields);
            fields.Sort((a, b) => a.ResultRange.Start.Offset.CompareTo(b.ResultRange.Start.Offset));
            using (var document = global::DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(buffer, global::DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = document.AddMainDocumentPart();
                var body = new global::DocumentFormat.OpenXml.Wordprocessing.Body();
                int lineStart = 0;
                foreach (string line in text.Split('\n'))
                {
                    var paragraph = new global::DocumentFormat.OpenXml.Wordprocessing.Paragraph();
                    int at = lineStart;
                    int lineEnd = lineStart + line.Length;
                    foreach (Field field in fields)
                    {
                        int start = field.ResultRange.Start.Offset;
                        if (start < at || start > lineEnd)
                            continue;
                        int end = Math.Min(field.ResultRange.End.Offset, lineEnd);
                        AddRun(paragraph, text.Substring(at, start - at));
                        paragraph.AppendChild(new global::DocumentFormat.OpenXml.Wordprocessing.Run(new global::DocumentFormat.OpenXml.Wordprocessing.FieldChar { FieldCharType = global::DocumentFormat.OpenXml.Wordprocessing.FieldCharValues.Begin }));
                        paragraph.AppendChild(new global::DocumentFormat.OpenXml.Wordprocessing.Run(new global::DocumentFormat.OpenXml.Wordprocessing.FieldCode(" " + field.Code + " ") { Space = global::DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }));
                        paragraph.AppendChild(new global::DocumentFormat.OpenXml.Wordprocessing.Run(new global::DocumentFormat.OpenXml.Wordprocessing.FieldChar { FieldCharType = global::DocumentFormat.OpenXml.Wordprocessing.FieldCharValues.Separate }));
                        AddRun(paragraph, text.Substring(start, end - start));
                        paragraph.AppendChild(new global::DocumentFormat.OpenXml.Wordprocessing.Run(new global::DocumentFormat.OpenXml.Wordprocessing.FieldChar { FieldCharType = global::DocumentFormat.OpenXml.Wordprocessing.FieldCharValues.End }));
                        at = end;
                    }
                    AddRun(paragraph, text.Substring(at, lineEnd - at));
                    body.AppendChild(paragraph);
                    lineStart = lineEnd + 1;
                }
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

        private static void AddRun(global::DocumentFormat.OpenXml.Wordprocessing.Paragraph _paragraph, string _text)
        {
            if (_text.Length > 0)
                _paragraph.AppendChild(new global::DocumentFormat.OpenXml.Wordprocessing.Run(new global::DocumentFormat.OpenXml.Wordprocessing.Text(_text) { Space = global::DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }));
        }
    }
}
