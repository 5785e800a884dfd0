// Stand-in for DevExpress DevExpress.XtraRichEdit.API.Native (a rich edit document kept as text with positions, ranges, fields, images, tables, sections and variables).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using DevExpress.Office;
using DevExpress.Office.Utils;

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum HeaderFooterType { First, Primary, Odd = Primary, Even }

    public enum AutoFitBehaviorType { FixedColumnWidth, AutoFitToContents, AutoFitToWindow }

    public enum ParagraphAlignment { Left, Right, Center, Justify }

    public class DocumentPosition : IComparable<DocumentPosition>
    {
        internal DocumentPosition(SubDocument _document, int _offset)
        {
            Document = _document;
            Offset = _offset;
        }

        internal SubDocument Document { get; }
        internal int Offset { get; set; }
        internal bool IsStart { get; set; }

        internal int ToInt()
        {
            return Offset;
        }

        public int CompareTo(DocumentPosition _other)
        {
            return Offset.CompareTo(_other.Offset);
        }

        public override string ToString()
        {
            return Offset.ToString();
        }
    }

    public class DocumentRange
    {
        internal DocumentRange(SubDocument _document, int _start, int _length)
        {
            Start = new DocumentPosition(_document, _start) { IsStart = true };
            End = new DocumentPosition(_document, _start + _length);
        }

        public DocumentPosition Start { get; }
        public DocumentPosition End { get; }
        public int Length => End.Offset - Start.Offset;

        public bool Contains(DocumentPosition _position)
        {
            return _position.Offset >= Start.Offset && _position.Offset <= End.Offset;
        }
    }

    public class FixedRange
    {
        public FixedRange(int _start, int _length)
        {
            Start = _start;
            Length = _length;
        }

        public int Start { get; }
        public int Length { get; }
    }

    public class CharacterProperties
    {
        public string FontName { get; set; }
        public float? FontSize { get; set; }
        public bool? Bold { get; set; }
        public bool? Italic { get; set; }
        public Color? ForeColor { get; set; }
        public Color? BackColor { get; set; }
    }

    /// <summary>A field: its result is a range of the document's text; its code is kept in a piece of its own, as the document hides it.</summary>
    public class Field
    {
        private readonly SubDocument m_Code;

        internal Field(SubDocument _document, string _code, DocumentRange _resultRange)
        {
            Document = _document;
            m_Code = new SubDocument(_document.Owner);
            m_Code.AppendText(_code);
            ResultRange = _resultRange;
        }

        internal SubDocument Document { get; }
        internal string Code => m_Code.Text;
        public DocumentRange CodeRange => m_Code.Range;
        public DocumentRange ResultRange { get; }
        public DocumentRange Range => ResultRange;
        /// <summary>
        /// ShowCodes is only stored here; unlike DevExpress, setting it does not show the field
        /// code in place of its result.
        /// </summary>
        public bool ShowCodes { get; set; }

        public void Update()
        {
            Document.UpdateField(this);
        }

        /// <summary>Leaves the field's result as plain text.</summary>
        public void Unlink()
        {
            Document.RemoveField(this);
        }
    }

    public class FieldCollection : IEnumerable<Field>
    {
        private readonly SubDocument m_Document;

        internal FieldCollection(SubDocument _document)
        {
            m_Document = _document;
        }

        internal List<Field> Items { get; } = new List<Field>();

        public int Count => Items.Count;
        public Field this[int _index] => Items[_index];

        public Field Create(DocumentPosition _position, string _code)
        {
            return m_Document.CreateField(_position.Offset, _code);
        }

        public Field Create(DocumentRange _range)
        {
            string code = m_Document.GetText(_range);
            m_Document.Delete(_range);
            return m_Document.CreateField(_range.Start.Offset, code);
        }

        public void Update()
        {
            foreach (Field field in Items.ToArray())
                field.Update();
        }

        public IEnumerator<Field> GetEnumerator()
        {
            return ((IEnumerable<Field>)Items.ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DocumentImage
    {
        internal DocumentImage(DocumentRange _range, Image _image)
        {
            Range = _range;
            Image = new OfficeImage(_image);
        }

        public DocumentRange Range { get; }
        public OfficeImage Image { get; }
        public string Uri { get; set; } = "";
        public SizeF Size { get; set; }
        public float ScaleX { get; set; } = 100;
        public float ScaleY { get; set; } = 100;
        public SizeF OriginalSize => Image.NativeImage == null ? SizeF.Empty : Image.NativeImage.Size;
    }

    public class ReadOnlyDocumentImageCollection : IEnumerable<DocumentImage>
    {
        internal ReadOnlyDocumentImageCollection(List<DocumentImage> _images)
        {
            Items = _images;
        }

        internal List<DocumentImage> Items { get; }

        public int Count => Items.Count;
        public DocumentImage this[int _index] => Items[_index];

        public IEnumerator<DocumentImage> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DocumentImageCollection : ReadOnlyDocumentImageCollection
    {
        private readonly SubDocument m_Document;

        internal DocumentImageCollection(SubDocument _document)
            : base(new List<DocumentImage>())
        {
            m_Document = _document;
        }

        public DocumentImage Insert(DocumentPosition _position, Image _image)
        {
            var range = m_Document.InsertText(_position, SubDocument.ObjectChar);
            var image = new DocumentImage(range, _image);
            Items.Add(image);
            return image;
        }

        public DocumentImage Append(Image _image)
        {
            return Insert(m_Document.Range.End, _image);
        }

        public ReadOnlyDocumentImageCollection Get(DocumentRange _range)
        {
            return new ReadOnlyDocumentImageCollection(Items.FindAll(i => i.Range.Start.Offset >= _range.Start.Offset && i.Range.End.Offset <= _range.End.Offset));
        }
    }

    public class Paragraph
    {
        internal Paragraph(DocumentRange _range)
        {
            Range = _range;
        }

        public DocumentRange Range { get; }
        public ParagraphAlignment Alignment { get; set; }
    }

    public class ParagraphCollection : IEnumerable<Paragraph>
    {
        private readonly SubDocument m_Document;

        internal ParagraphCollection(SubDocument _document)
        {
            m_Document = _document;
        }

        private List<Paragraph> Items
        {
            get
            {
                // Paragraphs are rebuilt from the text's line breaks on each access, so an
                // Alignment set on one is not kept, unlike DevExpress, where it stays with the
                // paragraph.
                var items = new List<Paragraph>();
                string text = m_Document.Text;
                int start = 0;
                for (int i = 0; i <= text.Length; i++)
                    if (i == text.Length || text[i] == '\n')
                    {
                        items.Add(new Paragraph(m_Document.CreateRange(start, i - start)));
                        start = i + 1;
                    }
                return items;
            }
        }

        public int Count => Items.Count;
        public Paragraph this[int _index] => Items[_index];

        public Paragraph Append()
        {
            m_Document.AppendText("\n");
            return Items[Items.Count - 1];
        }

        public Paragraph Get(DocumentPosition _position)
        {
            return Items.Find(p => p.Range.Contains(_position));
        }

        public ReadOnlyParagraphCollection Get(DocumentRange _range)
        {
            return new ReadOnlyParagraphCollection(Items.FindAll(p => p.Range.End.Offset >= _range.Start.Offset && p.Range.Start.Offset <= _range.End.Offset));
        }

        public IEnumerator<Paragraph> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ReadOnlyParagraphCollection : List<Paragraph>
    {
        internal ReadOnlyParagraphCollection(IEnumerable<Paragraph> _items)
            : base(_items)
        {
        }
    }

    /// <summary>A cell of a table: the text between tabs on one line of the table.</summary>
    public class TableCell
    {
        internal TableCell(Table _table, int _row, int _column)
        {
            Table = _table;
            RowIndex = _row;
            Index = _column;
        }

        public Table Table { get; }
        public int RowIndex { get; }
        public int Index { get; }
        public DocumentRange Range => Table.CellRange(RowIndex, Index);
        public TableCell Next => Index + 1 < Table.ColumnCount ? new TableCell(Table, RowIndex, Index + 1) : RowIndex + 1 < Table.RowCount ? new TableCell(Table, RowIndex + 1, 0) : null;
    }

    public class TableRow
    {
        internal TableRow(Table _table, int _index)
        {
            Table = _table;
            Index = _index;
        }

        public Table Table { get; }
        public int Index { get; }
        public TableCell FirstCell => new TableCell(Table, Index, 0);
        public TableCell this[int _column] => new TableCell(Table, Index, _column);
        public DocumentRange Range => Table.Document.CreateRange(Table.CellRange(Index, 0).Start, Table.CellRange(Index, Table.ColumnCount - 1).End.Offset - Table.CellRange(Index, 0).Start.Offset);
    }

    public class TableRowCollection : IEnumerable<TableRow>
    {
        private readonly Table m_Table;

        internal TableRowCollection(Table _table)
        {
            m_Table = _table;
        }

        public int Count => m_Table.RowCount;
        public TableRow this[int _index] => new TableRow(m_Table, _index);
        public TableRow First => this[0];
        public TableRow Last => this[Count - 1];

        /// <summary>Adds an empty row at the end of the table.</summary>
        public TableRow Append()
        {
            m_Table.Document.InsertText(m_Table.Range.End, new string('\t', Math.Max(m_Table.ColumnCount - 1, 0)) + "\n");
            m_Table.RowCount++;
            return Last;
        }

        public IEnumerator<TableRow> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A table: a grid of cells, each a tab-separated piece of a line of the document's text.</summary>
    public class Table
    {
        internal Table(SubDocument _document, DocumentRange _range, int _rows, int _columns)
        {
            Document = _document;
            Range = _range;
            RowCount = _rows;
            ColumnCount = _columns;
            Rows = new TableRowCollection(this);
        }

        internal SubDocument Document { get; }
        public int RowCount { get; internal set; }
        public int ColumnCount { get; }
        public DocumentRange Range { get; }
        public TableRowCollection Rows { get; }
        public TableRow FirstRow => Rows.First;
        public TableCell this[int _row, int _column] => new TableCell(this, _row, _column);

        public TableCell Cell(int _row, int _column)
        {
            return this[_row, _column];
        }

        internal DocumentRange CellRange(int _row, int _column)
        {
            string[] lines = Document.GetText(Range).Split('\n');
            int offset = Range.Start.Offset;
            for (int r = 0; r < _row; r++)
                offset += lines[r].Length + 1;
            string[] cells = lines[_row].Split('\t');
            for (int c = 0; c < _column; c++)
                offset += cells[c].Length + 1;
            return Document.CreateRange(offset, cells[_column].Length);
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class TableCollection : IEnumerable<Table>
    {
        private readonly SubDocument m_Document;
        private readonly List<Table> m_Items = new List<Table>();

        internal TableCollection(SubDocument _document)
        {
            m_Document = _document;
        }

        public int Count => m_Items.Count;
        public Table this[int _index] => m_Items[_index];

        public Table Create(DocumentPosition _position, int _rows, int _columns)
        {
            return Create(_position, _rows, _columns, AutoFitBehaviorType.AutoFitToWindow);
        }

        public Table Create(DocumentPosition _position, int _rows, int _columns, AutoFitBehaviorType _autoFit)
        {
            // The autofit argument is ignored here, unlike DevExpress, which sizes the columns by
            // it; the table is rows of tab-separated text, not a table structure.
            var line = new string('\t', Math.Max(_columns - 1, 0));
            var text = new StringBuilder();
            for (int r = 0; r < _rows; r++)
                text.Append(line).Append('\n');
            var range = m_Document.InsertText(_position, text.ToString());
            var table = new Table(m_Document, range, _rows, _columns);
            m_Items.Add(table);
            return table;
        }

        public bool Contains(Table _table)
        {
            return m_Items.Contains(_table);
        }

        public void Remove(Table _table)
        {
            if (m_Items.Remove(_table))
                m_Document.Delete(_table.Range);
        }

        public IEnumerator<Table> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class DocumentVariableCollection : IEnumerable<string>
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public int Count => m_Values.Count;
        public object this[string _name] => m_Values.TryGetValue(_name, out object value) ? value : null;

        public void Add(string _name, object _value)
        {
            m_Values[_name] = _value;
        }

        public void Remove(string _name)
        {
            m_Values.Remove(_name);
        }

        public void Clear()
        {
            m_Values.Clear();
        }

        public IEnumerator<string> GetEnumerator()
        {
            return m_Values.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A piece of a document (main body, header or footer): text with the ranges that live in it.</summary>
    public class SubDocument
    {
        internal const string ObjectChar = "\uFFFC";
        private readonly StringBuilder m_Text = new StringBuilder();
        private readonly List<WeakReference> m_Ranges = new List<WeakReference>();

        internal SubDocument(Document _owner)
        {
            Owner = _owner ?? this as Document;
            Fields = new FieldCollection(this);
            Images = new DocumentImageCollection(this);
            Tables = new TableCollection(this);
            Paragraphs = new ParagraphCollection(this);
        }

        internal Document Owner { get; }
        public FieldCollection Fields { get; }
        public DocumentImageCollection Images { get; }
        public TableCollection Tables { get; }
        public ParagraphCollection Paragraphs { get; }
        public DocumentUnit Unit { get; set; } = DocumentUnit.Document;

        public string Text
        {
            get { return m_Text.ToString(); }
            set
            {
                Delete(Range);
                InsertText(Range.Start, value ?? "");
            }
        }

        public DocumentRange Range => CreateRange(0, m_Text.Length);

        public DocumentPosition CreatePosition(int _offset)
        {
            return CreateRange(_offset, 0).Start;
        }

        public DocumentRange CreateRange(int _start, int _length)
        {
            _start = Math.Max(0, Math.Min(_start, m_Text.Length));
            _length = Math.Max(0, Math.Min(_length, m_Text.Length - _start));
            var range = new DocumentRange(this, _start, _length);
            m_Ranges.Add(new WeakReference(range.Start));
            m_Ranges.Add(new WeakReference(range.End));
            return range;
        }

        public DocumentRange CreateRange(DocumentPosition _start, int _length)
        {
            return CreateRange(_start.Offset, _length);
        }

        public string GetText(DocumentRange _range)
        {
            if (_range.Start.Document != this)
                return _range.Start.Document.GetText(_range);
            int start = Math.Min(_range.Start.Offset, m_Text.Length);
            return m_Text.ToString(start, Math.Max(0, Math.Min(_range.End.Offset, m_Text.Length) - start));
        }

        public string GetRtfText(DocumentRange _range)
        {
            return RtfText.FromDocument(this, _range);
        }

        public DocumentRange InsertText(DocumentPosition _position, string _text)
        {
            int at = Math.Min(_position.Offset, m_Text.Length);
            m_Text.Insert(at, _text);
            m_Ranges.RemoveAll(r => !r.IsAlive);
            foreach (WeakReference reference in m_Ranges.ToArray())
                if (reference.Target is DocumentPosition position && (position.Offset > at || (position.Offset == at && !position.IsStart)))
                    position.Offset += _text.Length;
            Owner?.Changed();
            return CreateRange(at, _text.Length);
        }

        public DocumentRange AppendText(string _text)
        {
            return InsertText(Range.End, _text);
        }

        public DocumentRange InsertSingleLineText(DocumentPosition _position, string _text)
        {
            return InsertText(_position, (_text ?? "").Replace("\r", "").Replace("\n", " "));
        }

        /// <summary>Appends another range's text (from any document).</summary>
        public DocumentRange AppendDocumentContent(DocumentRange _range)
        {
            return AppendText(_range.Start.Document.GetText(_range));
        }

        public DocumentRange[] FindAll(System.Text.RegularExpressions.Regex _regex)
        {
            var ranges = new List<DocumentRange>();
            foreach (System.Text.RegularExpressions.Match match in _regex.Matches(Text))
                ranges.Add(CreateRange(match.Index, match.Length));
            return ranges.ToArray();
        }


        /// <summary>Inserts RTF's text with its fields.</summary>
        public DocumentRange InsertRtfText(DocumentPosition _position, string _rtf)
        {
            // Character and paragraph formatting in the RTF is dropped here, unlike DevExpress,
            // which keeps it.
            return InsertContent(_position.Offset, RtfText.Parse(_rtf));
        }

        internal DocumentRange InsertContent(int _offset, ParsedText _content)
        {
            var range = InsertText(CreatePosition(_offset), _content.Text);
            int start = range.Start.Offset;
            foreach (var field in _content.Fields)
                Fields.Items.Add(new Field(this, field.Code, CreateRange(start + field.Start, field.Length)));
            Fields.Items.Sort((a, b) => a.ResultRange.Start.Offset.CompareTo(b.ResultRange.Start.Offset));
            return range;
        }

        public DocumentRange AppendRtfText(string _rtf)
        {
            return InsertRtfText(Range.End, _rtf);
        }

        public void Delete(DocumentRange _range)
        {
            int start = Math.Min(_range.Start.Offset, m_Text.Length);
            int length = Math.Max(0, Math.Min(_range.End.Offset, m_Text.Length) - start);
            if (length == 0)
                return;
            m_Text.Remove(start, length);
            foreach (WeakReference reference in m_Ranges.ToArray())
                if (reference.Target is DocumentPosition position && position.Offset > start)
                    position.Offset = position.Offset >= start + length ? position.Offset - length : start;
            Images.Items.RemoveAll(i => i.Range.Length == 0 && i.Range.Start.Offset == start && length > 0 && i.Range.End.Offset == start);
            Owner?.Changed();
        }

        public void Replace(DocumentRange _range, string _text)
        {
            int start = _range.Start.Offset;
            int oldLength = _range.Length;
            m_Text.Remove(start, Math.Min(oldLength, m_Text.Length - start));
            m_Text.Insert(start, _text);
            int delta = _text.Length - oldLength;
            foreach (WeakReference reference in m_Ranges.ToArray())
                if (reference.Target is DocumentPosition position && position.Offset >= start + oldLength && !ReferenceEquals(position, _range.Start))
                    position.Offset += delta;
            _range.End.Offset = start + _text.Length;
            Owner?.Changed();
        }

        internal Field CreateField(int _offset, string _code)
        {
            var field = new Field(this, _code, CreateRange(_offset, 0));
            Fields.Items.Add(field);
            return field;
        }

        internal void RemoveField(Field _field)
        {
            Fields.Items.Remove(_field);
        }

        /// <summary>Puts a field's result: DOCVARIABLE asks the owner's CalculateDocumentVariable event, else the document's variables.</summary>
        internal void UpdateField(Field _field)
        {
            string code = GetText(_field.CodeRange).Trim();
            string[] parts = code.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // Only DOCVARIABLE fields get a result here; other field codes keep their result as it
            // is, unlike DevExpress, which updates other field types too.
            if (parts.Length == 0 || !parts[0].Equals("DOCVARIABLE", StringComparison.OrdinalIgnoreCase))
                return;
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            string name = rest.StartsWith("\"") ? rest.Substring(1, Math.Max(0, rest.IndexOf('"', 1) - 1)) : rest.Split(' ')[0];
            object value = null;
            if (Owner != null && Owner.CalculateVariable(name, rest.Substring(Math.Min(rest.Length, name.Length + (rest.StartsWith("\"") ? 2 : 0))).Trim(), out value))
                Replace(_field.ResultRange, value?.ToString() ?? "");
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public CharacterProperties BeginUpdateCharacters(DocumentRange _range)
        {
            // The returned properties are not tied to the range, so values set on them change
            // nothing, unlike DevExpress, where they format the range's text.
            return new CharacterProperties();
        }

        public void EndUpdateCharacters(CharacterProperties _properties)
        {
        }

        internal void Clear()
        {
            Delete(Range);
            Fields.Items.Clear();
            Images.Items.Clear();
        }
    }

    public class SectionMargins
    {
        public float Left { get; set; } = 100;
        public float Right { get; set; } = 100;
        public float Top { get; set; } = 100;
        public float Bottom { get; set; } = 100;
    }

    public class SectionPage
    {
        public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.Letter;
        public bool Landscape { get; set; }
        public float Width { get; set; } = 850;
        public float Height { get; set; } = 1100;
    }

    public class Section
    {
        private readonly Dictionary<HeaderFooterType, SubDocument> m_Headers = new Dictionary<HeaderFooterType, SubDocument>();
        private readonly Dictionary<HeaderFooterType, SubDocument> m_Footers = new Dictionary<HeaderFooterType, SubDocument>();

        internal Section(Document _document)
        {
            Document = _document;
        }

        internal Document Document { get; }
        public SectionMargins Margins { get; } = new SectionMargins();
        public SectionPage Page { get; } = new SectionPage();
        public int StartPageNumber { get; set; } = 1;

        public bool HasHeader(HeaderFooterType _type)
        {
            return m_Headers.ContainsKey(_type);
        }

        public bool HasFooter(HeaderFooterType _type)
        {
            return m_Footers.ContainsKey(_type);
        }

        public SubDocument BeginUpdateHeader()
        {
            return BeginUpdateHeader(HeaderFooterType.Primary);
        }

        public SubDocument BeginUpdateHeader(HeaderFooterType _type)
        {
            if (!m_Headers.TryGetValue(_type, out SubDocument header))
                m_Headers[_type] = header = new SubDocument(Document);
            return header;
        }

        public void EndUpdateHeader(SubDocument _header)
        {
        }

        public SubDocument BeginUpdateFooter()
        {
            return BeginUpdateFooter(HeaderFooterType.Primary);
        }

        public SubDocument BeginUpdateFooter(HeaderFooterType _type)
        {
            if (!m_Footers.TryGetValue(_type, out SubDocument footer))
                m_Footers[_type] = footer = new SubDocument(Document);
            return footer;
        }

        public void EndUpdateFooter(SubDocument _footer)
        {
        }
    }

    public class SectionCollection : IEnumerable<Section>
    {
        private readonly Document m_Document;
        internal readonly List<Section> Items = new List<Section>();

        internal SectionCollection(Document _document)
        {
            m_Document = _document;
            Items.Add(new Section(_document));
        }

        public int Count => Items.Count;
        public Section this[int _index] => Items[_index];

        public Section Append()
        {
            var section = new Section(m_Document);
            Items.Add(section);
            return section;
        }

        public IEnumerator<Section> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The main document: body text, sections with headers and footers, variables; loaded and saved as text, RTF or DOCX.</summary>
    public class Document : SubDocument
    {
        internal Document(RichEditDocumentServer _server)
            : base(null)
        {
            Server = _server;
            Sections = new SectionCollection(this);
        }

        internal RichEditDocumentServer Server { get; }
        public SectionCollection Sections { get; }
        public DocumentVariableCollection Variables { get; } = new DocumentVariableCollection();
        private DocumentPosition m_Caret;

        public DocumentPosition CaretPosition
        {
            get { return m_Caret != null && m_Caret.Offset <= Range.End.Offset ? m_Caret : Range.End; }
            set { m_Caret = value; }
        }
        public DocumentRange Selection { get; set; }
        public bool IsEmpty => Text.Length == 0;

        internal event EventHandler ContentChanged;

        internal void Changed()
        {
            ContentChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>A variable's value from the CalculateDocumentVariable event, else from the document's variables; false when neither has it.</summary>
        internal bool CalculateVariable(string _name, string _arguments, out object _value)
        {
            var e = new CalculateDocumentVariableEventArgs(_name, _arguments);
            Server?.RaiseCalculateDocumentVariable(e);
            if (e.Handled)
            {
                _value = e.Value;
                return true;
            }
            _value = Variables[_name];
            return _value != null;
        }

        public void LoadDocument(string _path)
        {
            LoadDocument(_path, DocumentFormatOf(_path));
        }

        public void LoadDocument(string _path, DocumentFormat _format)
        {
            using (var stream = File.OpenRead(_path))
                LoadDocument(stream, _format);
        }

        public void LoadDocument(Stream _stream, DocumentFormat _format)
        {
            Clear();
            Variables.Clear();
            ParsedText content;
            if (_format == DocumentFormat.OpenXml)
                content = OpenXmlText.Read(_stream, Variables);
            else
            {
                // Doc and Html input is read as plain text here, or as RTF when the text starts
                // with an RTF header, unlike DevExpress, which parses those formats.
                string text = new StreamReader(_stream).ReadToEnd();
                content = _format == DocumentFormat.Rtf || text.StartsWith("{\\rtf") ? RtfText.Parse(text) : new ParsedText(text.Replace("\r\n", "\n"));
            }
            InsertContent(0, content);
        }

        public void SaveDocument(string _path, DocumentFormat _format)
        {
            using (var stream = File.Create(_path))
                SaveDocument(stream, _format);
        }

        public void SaveDocument(Stream _stream, DocumentFormat _format)
        {
            if (_format == DocumentFormat.OpenXml)
            {
                OpenXmlText.Write(_stream, this, Variables);
                return;
            }
            // Doc, Html and other formats besides RTF and OpenXml are written as plain text here,
            // unlike DevExpress, which writes each in its own format.
            var writer = new StreamWriter(_stream);
            writer.Write(_format == DocumentFormat.Rtf ? RtfText.FromDocument(this, Range) : Text);
            writer.Flush();
        }

        internal static DocumentFormat DocumentFormatOf(string _path)
        {
            switch (Path.GetExtension(_path).ToLowerInvariant())
            {
                case ".rtf": return DocumentFormat.Rtf;
                case ".docx": return DocumentFormat.OpenXml;
                case ".doc": return DocumentFormat.Doc;
                case ".html":
                case ".htm": return DocumentFormat.Html;
                default: return DocumentFormat.PlainText;
            }
        }
    }
}
