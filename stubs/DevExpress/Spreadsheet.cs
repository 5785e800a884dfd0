// Stand-in for DevExpress DevExpress.Spreadsheet (a workbook of sheets, cells with values and formula text, defined names and pictures; XLSX through DocumentFormat.OpenXml, Excel 97 XLS read through NPOI, CSV text read).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DevExpress.Spreadsheet
{
    public enum DocumentFormat { Undefined, Xlsx, Xls, Csv, Text, OpenXml = Xlsx, Xlsm, Xlsb, Xltx }

    public enum ImageReplacementMode { KeepAspectRatio, StretchToFit }

    public enum SpreadsheetHorizontalAlignment { General, Left, Center, Right, Fill, Justify, CenterContinuous, Distributed }

    public enum SpreadsheetVerticalAlignment { Top, Center, Bottom, Justify, Distributed }

    public enum BorderLineStyle { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair }

    public enum CellValueType { None, Boolean, Numeric, Text, DateTime, Error }

    public enum UnderlineType { None, Single, Double, SingleAccounting, DoubleAccounting }

    public enum PatternType { None, Solid, MediumGray, DarkGray, LightGray }

    public class Fill
    {
        public PatternType PatternType { get; set; }
    }

    /// <summary>A cell's value: empty, number, text, date or boolean.</summary>
    public class CellValue
    {
        public static readonly CellValue Empty = new CellValue(null);

        private readonly object m_Value;

        private CellValue(object _value)
        {
            m_Value = _value;
        }

        public bool IsEmpty => m_Value == null;
        public bool IsNumeric => m_Value is double;
        public bool IsText => m_Value is string;
        public bool IsDateTime => m_Value is DateTime;
        public bool IsBoolean => m_Value is bool;
        /// <summary>
        /// Type never yields Error, because this stub has no error values. DevExpress's CellValue
        /// has IsError and values such as #DIV/0!, which this stub turns into Empty instead.
        /// </summary>
        public CellValueType Type => IsEmpty ? CellValueType.None : IsNumeric ? CellValueType.Numeric : IsText ? CellValueType.Text : IsDateTime ? CellValueType.DateTime : CellValueType.Boolean;
        public double NumericValue => m_Value is double d ? d : m_Value is DateTime t ? t.ToOADate() : 0;
        public string TextValue => m_Value as string;
        public DateTime DateTimeValue => m_Value is DateTime t ? t : m_Value is double d ? DateTime.FromOADate(d) : DateTime.MinValue;
        public bool BooleanValue => m_Value is bool b && b;

        public static CellValue FromObject(object _value)
        {
            switch (_value)
            {
                case null:
                case DBNull _:
                    return Empty;
                case CellValue value:
                    return value;
                case string text:
                    return new CellValue(text);
                case bool flag:
                    return new CellValue(flag);
                case DateTime date:
                    return new CellValue(date);
                case IConvertible convertible:
                    return new CellValue(convertible.ToDouble(CultureInfo.InvariantCulture));
                default:
                    return new CellValue(_value.ToString());
            }
        }

        public object ToObject()
        {
            return m_Value;
        }

        public static bool operator ==(CellValue _a, CellValue _b)
        {
            return ReferenceEquals(_a, _b) || (!ReferenceEquals(_a, null) && !ReferenceEquals(_b, null) && Equals(_a.m_Value, _b.m_Value));
        }

        public static bool operator !=(CellValue _a, CellValue _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _other)
        {
            return _other is CellValue value && this == value;
        }

        public override int GetHashCode()
        {
            return m_Value?.GetHashCode() ?? 0;
        }

        public static implicit operator CellValue(string _value) { return FromObject(_value); }
        public static implicit operator CellValue(double _value) { return FromObject(_value); }
        public static implicit operator CellValue(int _value) { return FromObject(_value); }
        public static implicit operator CellValue(bool _value) { return FromObject(_value); }
        public static implicit operator CellValue(DateTime _value) { return FromObject(_value); }

        public override string ToString()
        {
            return m_Value is double d ? d.ToString(CultureInfo.CurrentCulture) : m_Value?.ToString() ?? "";
        }
    }

    public class Alignment
    {
        public SpreadsheetHorizontalAlignment Horizontal { get; set; }
        public SpreadsheetVerticalAlignment Vertical { get; set; }
        public bool WrapText { get; set; }
    }

    public class Border
    {
        public BorderLineStyle LineStyle { get; set; }
        public Color Color { get; set; }
    }

    public class Borders
    {
        public Border TopBorder { get; } = new Border();
        public Border BottomBorder { get; } = new Border();
        public Border LeftBorder { get; } = new Border();
        public Border RightBorder { get; } = new Border();
    }

    public class SpreadsheetFont
    {
        public string Name { get; set; } = "Calibri";
        public double Size { get; set; } = 11;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Strikethrough { get; set; }
        public UnderlineType UnderlineType { get; set; }
        public Color Color { get; set; } = Color.Black;
    }

    internal class CellData
    {
        public CellValue Value = CellValue.Empty;
        public string Formula;
        public string NumberFormat = "";
        public Alignment Alignment = new Alignment();
        public Borders Borders = new Borders();
        public SpreadsheetFont Font = new SpreadsheetFont();
        public Color FillColor = Color.Empty;
        public Fill Fill = new Fill();
        public object Tag;
    }

    [Flags]
    public enum ReferenceElement { None = 0, RowAbsolute = 1, ColumnAbsolute = 2, IncludeSheetName = 4 }

    public class Comment
    {
        internal Comment(string _reference, string _author, string _text)
        {
            Reference = _reference;
            Author = _author;
            Text = _text;
        }

        public string Reference { get; }
        public string Author { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; }
    }

    public class CommentCollection : List<Comment>
    {
        public Comment Add(CellRange _cell, string _author, string _text)
        {
            var comment = new Comment(_cell.TopLeftCell.GetReferenceA1(ReferenceElement.ColumnAbsolute | ReferenceElement.RowAbsolute), _author, _text);
            Add(comment);
            return comment;
        }
    }

    /// <summary>A rectangle of cells on a sheet.</summary>
    public class CellRange : IEnumerable<Cell>
    {
        internal CellRange(Worksheet _sheet, int _top, int _left, int _bottom, int _right)
        {
            Worksheet = _sheet;
            TopRowIndex = _top;
            LeftColumnIndex = _left;
            BottomRowIndex = _bottom;
            RightColumnIndex = _right;
        }

        public Worksheet Worksheet { get; }
        public int TopRowIndex { get; }
        public int LeftColumnIndex { get; }
        public int BottomRowIndex { get; }
        public int RightColumnIndex { get; }
        public int RowCount => BottomRowIndex - TopRowIndex + 1;
        public int ColumnCount => RightColumnIndex - LeftColumnIndex + 1;
        public Cell TopLeftCell => Worksheet.Cells[TopRowIndex, LeftColumnIndex];
        public string Name { get; set; }

        public Cell this[int _row, int _column] => Worksheet.Cells[TopRowIndex + _row, LeftColumnIndex + _column];
        public Cell this[int _index] => this[_index / ColumnCount, _index % ColumnCount];

        public CellValue Value
        {
            get { return TopLeftCell.Value; }
            set { foreach (Cell cell in this) cell.Value = value; }
        }

        public string Formula
        {
            get { return TopLeftCell.Formula; }
            // Only the top-left cell gets the formula. DevExpress sets it in every cell of the
            // range and shifts the relative references for each cell.
            set { TopLeftCell.Formula = value; }
        }

        public string NumberFormat
        {
            get { return TopLeftCell.NumberFormat; }
            set { foreach (Cell cell in this) cell.NumberFormat = value; }
        }

        public double ColumnWidth
        {
            get { return Worksheet.GetColumnWidth(LeftColumnIndex); }
            set { for (int c = LeftColumnIndex; c <= RightColumnIndex; c++) Worksheet.SetColumnWidth(c, value); }
        }

        public double ColumnWidthInCharacters
        {
            get { return ColumnWidth / 7.0; }
            set { ColumnWidth = value * 7.0; }
        }

        public double RowHeight
        {
            get { return Worksheet.GetRowHeight(TopRowIndex); }
            set { for (int r = TopRowIndex; r <= BottomRowIndex; r++) Worksheet.SetRowHeight(r, value); }
        }

        public string GetReferenceA1()
        {
            string first = Cell.ReferenceOf(TopRowIndex, LeftColumnIndex);
            return RowCount == 1 && ColumnCount == 1 ? first : first + ":" + Cell.ReferenceOf(BottomRowIndex, RightColumnIndex);
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            for (int r = TopRowIndex; r <= BottomRowIndex; r++)
                for (int c = LeftColumnIndex; c <= RightColumnIndex; c++)
                    yield return Worksheet.Cells[r, c];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>One cell: its value, formula text and format live in the sheet.</summary>
    public class Cell : CellRange
    {
        internal Cell(Worksheet _sheet, int _row, int _column)
            : base(_sheet, _row, _column, _row, _column)
        {
        }

        public int RowIndex => TopRowIndex;
        public int ColumnIndex => LeftColumnIndex;

        private CellData Data => Worksheet.Data(RowIndex, ColumnIndex, true);
        private CellData Peek => Worksheet.Data(RowIndex, ColumnIndex, false);

        public new CellValue Value
        {
            get { return Peek?.Value ?? CellValue.Empty; }
            set
            {
                Data.Value = value ?? CellValue.Empty;
                Data.Formula = null;
            }
        }

        public new string Formula
        {
            get { return Peek?.Formula ?? ""; }
            set
            {
                Data.Formula = string.IsNullOrEmpty(value) ? null : value.StartsWith("=") ? value : "=" + value;
                if (Data.Formula != null)
                    Data.Value = Worksheet.Workbook.EvaluateFormula(Worksheet, Data.Formula, RowIndex, ColumnIndex);
            }
        }

        public new string NumberFormat { get { return Peek?.NumberFormat ?? ""; } set { Data.NumberFormat = value ?? ""; } }
        public Alignment Alignment => Data.Alignment;
        public Borders Borders => Data.Borders;
        public SpreadsheetFont Font => Data.Font;
        public Color FillColor { get { return Peek?.FillColor ?? Color.Empty; } set { Data.FillColor = value; } }

        public string DisplayText
        {
            get
            {
                var value = Value;
                string format = NumberFormat;
                // The number format is applied as a .NET format string with backslashes removed.
                // Excel formats that .NET rejects fall through to the plain value text, and .NET
                // misreads parts such as colour tags or section rules, which DevExpress renders
                // with Excel's own formatting rules.
                if (value.IsNumeric && format.Length > 0 && format != "General" && format != "@")
                    try { return value.NumericValue.ToString(format.Replace("\\", ""), CultureInfo.CurrentCulture); } catch (FormatException) { }
                if (value.IsDateTime)
                    return format.Length > 0 ? value.DateTimeValue.ToString(format) : value.DateTimeValue.ToShortDateString();
                return value.ToString();
            }
        }

        public void SetValue(object _value)
        {
            Value = CellValue.FromObject(_value);
        }

        public object Tag { get { return Peek?.Tag; } set { Data.Tag = value; } }
        public Fill Fill => Data.Fill;

        public bool IsMerged => Worksheet.MergedRanges.Exists(r => r.TopRowIndex <= RowIndex && RowIndex <= r.BottomRowIndex && r.LeftColumnIndex <= ColumnIndex && ColumnIndex <= r.RightColumnIndex);

        public IList<CellRange> GetMergedRanges()
        {
            return Worksheet.MergedRanges.FindAll(r => r.TopRowIndex <= RowIndex && RowIndex <= r.BottomRowIndex && r.LeftColumnIndex <= ColumnIndex && ColumnIndex <= r.RightColumnIndex);
        }

        /// <summary>Sets the value from text as typed: a number, a date, TRUE/FALSE, a formula when it starts with '=', else the text.</summary>
        public void SetValueFromText(string _text)
        {
            if (_text != null && _text.StartsWith("=") && _text.Length > 1)
                Formula = _text;
            else if (double.TryParse(_text, NumberStyles.Float, CultureInfo.CurrentCulture, out double number))
                Value = number;
            else if (bool.TryParse(_text, out bool flag))
                Value = flag;
            else if (DateTime.TryParse(_text, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime date))
                Value = date;
            else
                Value = _text ?? "";
        }

        public string GetReferenceA1(ReferenceElement _elements)
        {
            string reference = ReferenceOf(RowIndex, ColumnIndex);
            int digits = reference.IndexOfAny("0123456789".ToCharArray());
            string column = reference.Substring(0, digits);
            string row = reference.Substring(digits);
            return ((_elements & ReferenceElement.ColumnAbsolute) != 0 ? "$" : "") + column + ((_elements & ReferenceElement.RowAbsolute) != 0 ? "$" : "") + row;
        }

        internal static string ReferenceOf(int _row, int _column)
        {
            string letters = "";
            for (int c = _column + 1; c > 0; c = (c - 1) / 26)
                letters = (char)('A' + (c - 1) % 26) + letters;
            return letters + (_row + 1);
        }

        internal static bool TryParse(string _reference, out int _row, out int _column)
        {
            _row = _column = -1;
            string reference = _reference.Replace("$", "").Trim().ToUpperInvariant();
            int i = 0;
            int column = 0;
            while (i < reference.Length && char.IsLetter(reference[i]))
                column = column * 26 + (reference[i++] - 'A' + 1);
            if (i == 0 || i == reference.Length || !int.TryParse(reference.Substring(i), out int row))
                return false;
            _row = row - 1;
            _column = column - 1;
            return true;
        }
    }

    public class CellCollection
    {
        private readonly Worksheet m_Sheet;

        internal CellCollection(Worksheet _sheet)
        {
            m_Sheet = _sheet;
        }

        public Cell this[int _row, int _column] => new Cell(m_Sheet, _row, _column);

        public Cell this[string _reference]
        {
            get
            {
                if (!Cell.TryParse(_reference, out int row, out int column))
                    return m_Sheet.Workbook.RangeOfName(_reference, m_Sheet)?.TopLeftCell;
                return new Cell(m_Sheet, row, column);
            }
        }
    }

    public class Column
    {
        private readonly Worksheet m_Sheet;
        private readonly int m_Index;

        internal Column(Worksheet _sheet, int _index)
        {
            m_Sheet = _sheet;
            m_Index = _index;
        }

        public double Width
        {
            get { return m_Sheet.GetColumnWidth(m_Index); }
            set { m_Sheet.SetColumnWidth(m_Index, value); }
        }
    }

    public class Row
    {
        private readonly Worksheet m_Sheet;
        private readonly int m_Index;

        internal Row(Worksheet _sheet, int _index)
        {
            m_Sheet = _sheet;
            m_Index = _index;
        }

        public double Height
        {
            get { return m_Sheet.GetRowHeight(m_Index); }
            set { m_Sheet.SetRowHeight(m_Index, value); }
        }
    }

    public class ColumnCollection
    {
        private readonly Worksheet m_Sheet;

        internal ColumnCollection(Worksheet _sheet)
        {
            m_Sheet = _sheet;
        }

        public Column this[int _index] => new Column(m_Sheet, _index);

        public int LastUsedIndex => m_Sheet.UsedColumns - 1;
    }

    public class RowCollection
    {
        private readonly Worksheet m_Sheet;

        internal RowCollection(Worksheet _sheet)
        {
            m_Sheet = _sheet;
        }

        public Row this[int _index] => new Row(m_Sheet, _index);

        public int LastUsedIndex => m_Sheet.UsedRows - 1;
    }

    public class DefinedName
    {
        internal DefinedName(string _name, string _refersTo, Worksheet _scope)
        {
            Name = _name;
            RefersTo = _refersTo;
            Scope = _scope;
        }

        public string Name { get; set; }
        public string RefersTo { get; set; }
        public string Comment { get; set; }
        public bool Hidden { get; set; }
        public Worksheet Scope { get; }

        public CellRange Range => (Scope?.Workbook ?? null)?.RangeOfReference(RefersTo, Scope);
    }

    public class DefinedNameCollection : IEnumerable<DefinedName>
    {
        private readonly Workbook m_Workbook;
        private readonly Worksheet m_Scope;
        internal readonly List<DefinedName> Items = new List<DefinedName>();

        internal DefinedNameCollection(Workbook _workbook, Worksheet _scope)
        {
            m_Workbook = _workbook;
            m_Scope = _scope;
        }

        public int Count => Items.Count;
        public DefinedName this[int _index] => Items[_index];

        public DefinedName Add(string _name, string _refersTo)
        {
            Remove(_name);
            var name = new DefinedName(_name, _refersTo.StartsWith("=") ? _refersTo.Substring(1) : _refersTo, m_Scope ?? m_Workbook.Worksheets.ActiveWorksheet);
            Items.Add(name);
            return name;
        }

        public bool Contains(string _name)
        {
            return GetDefinedName(_name) != null;
        }

        public DefinedName GetDefinedName(string _name)
        {
            return Items.Find(n => string.Equals(n.Name, _name, StringComparison.OrdinalIgnoreCase));
        }

        public bool Remove(string _name)
        {
            return Items.RemoveAll(n => string.Equals(n.Name, _name, StringComparison.OrdinalIgnoreCase)) > 0;
        }

        public void Clear()
        {
            Items.Clear();
        }

        public IEnumerator<DefinedName> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Picture
    {
        internal Picture(Image _image, Cell _topLeft)
        {
            m_Image = _image;
            TopLeftCell = _topLeft;
            Width = _image?.Width ?? 0;
            Height = _image?.Height ?? 0;
        }

        private Image m_Image;

        public DevExpress.Office.Utils.OfficeImage Image => new DevExpress.Office.Utils.OfficeImage(m_Image);
        public Cell TopLeftCell { get; }

        public DevExpress.Office.Utils.OfficeImageFormat ImageFormat
        {
            get
            {
                var format = m_Image?.RawFormat;
                if (format == null)
                    return DevExpress.Office.Utils.OfficeImageFormat.None;
                if (format.Equals(System.Drawing.Imaging.ImageFormat.Bmp) || format.Equals(System.Drawing.Imaging.ImageFormat.MemoryBmp))
                    return DevExpress.Office.Utils.OfficeImageFormat.Bmp;
                if (format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                    return DevExpress.Office.Utils.OfficeImageFormat.Jpeg;
                if (format.Equals(System.Drawing.Imaging.ImageFormat.Gif))
                    return DevExpress.Office.Utils.OfficeImageFormat.Gif;
                if (format.Equals(System.Drawing.Imaging.ImageFormat.Wmf))
                    return DevExpress.Office.Utils.OfficeImageFormat.Wmf;
                if (format.Equals(System.Drawing.Imaging.ImageFormat.Emf))
                    return DevExpress.Office.Utils.OfficeImageFormat.Emf;
                return DevExpress.Office.Utils.OfficeImageFormat.Png;
            }
        }

        public void ChangeImage(Image _image, ImageReplacementMode _mode)
        {
            // The replacement mode is ignored, and Width and Height keep the old image's size.
            // DevExpress fits the new image to the old frame, either keeping its aspect ratio or
            // stretching it.
            m_Image = _image;
        }
        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public int ZOrderPosition { get; set; }
        public float Rotation { get; set; }
        public string Name { get; set; }

        public void Delete()
        {
            TopLeftCell.Worksheet.Pictures.Remove(this);
        }
    }

    public class PictureCollection : IEnumerable<Picture>
    {
        private readonly List<Picture> m_Items = new List<Picture>();
        private readonly Worksheet m_Sheet;

        internal PictureCollection(Worksheet _sheet)
        {
            m_Sheet = _sheet;
        }

        public int Count => m_Items.Count;
        public Picture this[int _index] => m_Items[_index];

        public Picture AddPicture(Image _image, Cell _topLeft)
        {
            var picture = new Picture(_image, _topLeft);
            m_Items.Add(picture);
            return picture;
        }

        public Picture AddPicture(string _path, Cell _topLeft)
        {
            return AddPicture(Image.FromFile(_path), _topLeft);
        }

        /// <summary>Adds a picture at a point of the sheet (in the workbook's units), anchored to the first cell.</summary>
        public Picture AddPicture(Image _image, float _left, float _top)
        {
            var picture = new Picture(_image, m_Sheet.Cells[0, 0]) { Left = _left, Top = _top };
            m_Items.Add(picture);
            return picture;
        }

        public void Remove(Picture _picture)
        {
            m_Items.Remove(_picture);
        }

        public void RemoveAt(int _index)
        {
            m_Items.RemoveAt(_index);
        }

        public void Clear()
        {
            m_Items.Clear();
        }

        public IEnumerator<Picture> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PageMargins
    {
        public float Left { get; set; } = 0.7f;
        public float Right { get; set; } = 0.7f;
        public float Top { get; set; } = 0.75f;
        public float Bottom { get; set; } = 0.75f;
    }

    public class WorksheetView
    {
        public PageMargins Margins { get; } = new PageMargins();
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public PageOrientation Orientation { get; set; }
        public int Zoom { get; set; } = 100;
    }

    public enum PageOrientation { Default, Portrait, Landscape }

    public class WorksheetPrintOptions
    {
        public bool AutoPageBreaks { get; set; } = true;
    }

    public class Sheet
    {
        internal Sheet(Workbook _workbook, string _name)
        {
            Workbook = _workbook;
            Name = _name;
        }

        public Workbook Workbook { get; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public int Index => Workbook.Worksheets.IndexOf(this as Worksheet);
    }

    public class Worksheet : Sheet
    {
        private readonly Dictionary<long, CellData> m_Cells = new Dictionary<long, CellData>();
        private readonly Dictionary<int, double> m_ColumnWidths = new Dictionary<int, double>();
        private readonly Dictionary<int, double> m_RowHeights = new Dictionary<int, double>();
        private CellRange m_PrintRange;

        internal Worksheet(Workbook _workbook, string _name)
            : base(_workbook, _name)
        {
            Cells = new CellCollection(this);
            Columns = new ColumnCollection(this);
            Rows = new RowCollection(this);
            DefinedNames = new DefinedNameCollection(_workbook, this);
            Pictures = new PictureCollection(this);
        }

        public CellCollection Cells { get; }
        public ColumnCollection Columns { get; }
        public RowCollection Rows { get; }
        public DefinedNameCollection DefinedNames { get; }
        public PictureCollection Pictures { get; }
        public CommentCollection Comments { get; } = new CommentCollection();
        public IEnumerable<Picture> Shapes => Pictures;
        internal List<CellRange> MergedRanges { get; } = new List<CellRange>();
        public WorksheetView ActiveView { get; } = new WorksheetView();
        public WorksheetPrintOptions PrintOptions { get; } = new WorksheetPrintOptions();
        private const double DefaultColumnWidth = 64;
        private const double DefaultRowHeight = 20;

        public CellRange this[string _reference] => Range[_reference];

        public RangeAccessor Range => new RangeAccessor(this);

        internal IEnumerable<KeyValuePair<long, CellData>> AllCells => m_Cells;

        internal CellData Data(int _row, int _column, bool _create)
        {
            long key = ((long)_row << 20) | (uint)_column;
            if (!m_Cells.TryGetValue(key, out CellData data) && _create)
                m_Cells[key] = data = new CellData();
            return data;
        }

        internal int UsedRows => m_Cells.Count == 0 ? 0 : (int)(m_Cells.Keys.Max() >> 20) + 1;
        internal int UsedColumns => m_Cells.Count == 0 ? 0 : m_Cells.Keys.Max(k => (int)(k & 0xFFFFF)) + 1;

        internal double GetColumnWidth(int _column) { return m_ColumnWidths.TryGetValue(_column, out double width) ? width : DefaultColumnWidth; }
        internal void SetColumnWidth(int _column, double _width) { m_ColumnWidths[_column] = _width; }
        internal double GetRowHeight(int _row) { return m_RowHeights.TryGetValue(_row, out double height) ? height : DefaultRowHeight; }
        internal void SetRowHeight(int _row, double _height) { m_RowHeights[_row] = _height; }

        public CellRange GetUsedRange()
        {
            if (m_Cells.Count == 0)
                return new CellRange(this, 0, 0, 0, 0);
            int top = int.MaxValue, left = int.MaxValue, bottom = 0, right = 0;
            foreach (long key in m_Cells.Keys)
            {
                int row = (int)(key >> 20);
                int column = (int)(key & 0xFFFFF);
                top = Math.Min(top, row);
                left = Math.Min(left, column);
                bottom = Math.Max(bottom, row);
                right = Math.Max(right, column);
            }
            return new CellRange(this, top, left, bottom, right);
        }

        public CellRange GetPrintableRange(bool _ignoreHidden)
        {
            // The _ignoreHidden flag is never read, so hidden rows and columns stay in the range.
            // DevExpress leaves them out when it is true.
            return m_PrintRange ?? GetUsedRange();
        }

        public void SetPrintRange(CellRange _range)
        {
            m_PrintRange = _range;
        }

        public void Clear(CellRange _range)
        {
            foreach (Cell cell in _range)
                m_Cells.Remove(((long)cell.RowIndex << 20) | (uint)cell.ColumnIndex);
        }
    }

    public class RangeAccessor
    {
        private readonly Worksheet m_Sheet;

        internal RangeAccessor(Worksheet _sheet)
        {
            m_Sheet = _sheet;
        }

        public CellRange this[string _reference] => m_Sheet.Workbook.RangeOfReference(_reference, m_Sheet);

    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Workbook m_Workbook;
        private readonly List<Worksheet> m_Items = new List<Worksheet>();
        private Worksheet m_Active;

        internal WorksheetCollection(Workbook _workbook)
        {
            m_Workbook = _workbook;
        }

        public int Count => m_Items.Count;
        public Worksheet this[int _index] => m_Items[_index];
        public Worksheet this[string _name] => m_Items.Find(s => string.Equals(s.Name, _name, StringComparison.OrdinalIgnoreCase));

        public Worksheet ActiveWorksheet
        {
            get { return m_Active ?? (m_Items.Count > 0 ? m_Items[0] : null); }
            set { m_Active = value; }
        }

        public Worksheet Add()
        {
            return Add("Sheet" + (m_Items.Count + 1));
        }

        public Worksheet Add(string _name)
        {
            // A name already in use is accepted, so two sheets can share it. The string indexer
            // then finds only the first of them. DevExpress, like Excel, refuses a duplicate sheet
            // name.
            var sheet = new Worksheet(m_Workbook, _name);
            m_Items.Add(sheet);
            return sheet;
        }

        public Worksheet Insert(int _index, string _name)
        {
            var sheet = new Worksheet(m_Workbook, _name);
            m_Items.Insert(_index, sheet);
            return sheet;
        }

        public bool Contains(string _name)
        {
            return this[_name] != null;
        }

        public bool Contains(Worksheet _sheet)
        {
            return m_Items.Contains(_sheet);
        }

        public int IndexOf(Worksheet _sheet)
        {
            return m_Items.IndexOf(_sheet);
        }

        public void Remove(Worksheet _sheet)
        {
            // Removing the last sheet is allowed here and leaves the workbook with none.
            // DevExpress refuses this because a workbook must keep at least one visible worksheet.
            m_Items.Remove(_sheet);
            if (m_Active == _sheet)
                m_Active = null;
        }

        public void RemoveAt(int _index)
        {
            Remove(m_Items[_index]);
        }

        internal void Clear()
        {
            m_Items.Clear();
            m_Active = null;
        }

        public IEnumerator<Worksheet> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public interface IWorkbook : IDisposable
    {
        WorksheetCollection Worksheets { get; }
        IList<Sheet> Sheets { get; }
        DefinedNameCollection DefinedNames { get; }
        Functions.CustomFunctionCollection CustomFunctions { get; }
        DevExpress.Office.DocumentUnit Unit { get; set; }
        bool Modified { get; set; }
        bool LoadDocument(string _path);
        bool LoadDocument(string _path, DocumentFormat _format);
        void SaveDocument(string _path);
        void SaveDocument(string _path, DocumentFormat _format);
        CellValue Evaluate(string _formula);
        void CalculateFull();
        void BeginUpdate();
        void EndUpdate();
    }

    /// <summary>The workbook: sheets, names and the formulas' text and values (see EvaluateFormula).</summary>
    public class Workbook : IWorkbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection(this);
            DefinedNames = new DefinedNameCollection(this, null);
            Worksheets.Add("Sheet1");
        }

        public WorksheetCollection Worksheets { get; }
        public IList<Sheet> Sheets => new List<Sheet>(Worksheets);
        public DefinedNameCollection DefinedNames { get; }
        public Functions.CustomFunctionCollection CustomFunctions { get; } = new Functions.CustomFunctionCollection();
        /// <summary>
        /// Unit is stored but never read, so column widths and row heights stay in this stub's
        /// fixed scale. In DevExpress, changing Unit changes the units that widths, heights and
        /// picture positions are given in.
        /// </summary>
        public DevExpress.Office.DocumentUnit Unit { get; set; }
        /// <summary>
        /// Only CalculateFull sets Modified here, and only when a formula's value changes.
        /// DevExpress also sets it on any edit of cells, sheets or names.
        /// </summary>
        public bool Modified { get; set; }

        /// <summary>
        /// Empty here, so nothing is batched. In DevExpress, BeginUpdate holds back recalculation
        /// and change notifications until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void CreateNewDocument()
        {
            Worksheets.Clear();
            DefinedNames.Clear();
            Worksheets.Add("Sheet1");
        }

        public bool LoadDocument(string _path)
        {
            return LoadDocument(_path, DocumentFormat.Undefined);
        }

        /// <summary>
        /// _format is passed on but never read, so the file's first bytes alone choose XLS, XLSX or
        /// CSV. DevExpress reads the format it is given.
        /// </summary>
        public bool LoadDocument(string _path, DocumentFormat _format)
        {
            using (var stream = File.OpenRead(_path))
                return LoadDocument(stream, _format);
        }

        /// <summary>Reads by content: an Excel 97 file (an OLE2 compound file) as XLS, any other as XLSX (the stand-in saves every format as XLSX).</summary>
        public bool LoadDocument(Stream _stream, DocumentFormat _format)
        {
            var copy = new MemoryStream();
            _stream.CopyTo(copy);
            copy.Position = 0;
            Worksheets.Clear();
            DefinedNames.Clear();
            if (copy.Length >= 8 && BitConverter.ToUInt64(copy.GetBuffer(), 0) == 0xE11AB1A1E011CFD0)
                XlsFile.Read(this, copy);
            else if (copy.Length >= 2 && copy.GetBuffer()[0] == 'P' && copy.GetBuffer()[1] == 'K')
                XlsxFile.Read(this, copy);
            else
                CsvFile.Read(this, copy);
            if (Worksheets.Count == 0)
                Worksheets.Add("Sheet1");
            // Always true: a file that cannot be read throws out of the XLS or XLSX reader
            // instead. DevExpress's result reports whether loading succeeded.
            return true;
        }

        public void SaveDocument(string _path)
        {
            SaveDocument(_path, DocumentFormat.Xlsx);
        }

        public void SaveDocument(string _path, DocumentFormat _format)
        {
            using (var stream = File.Create(_path))
                SaveDocument(stream, _format);
        }

        public void SaveDocument(Stream _stream, DocumentFormat _format)
        {
            // _format is never read. A file saved as CSV or XLS is still an XLSX package, which
            // LoadDocument reads back only because it starts with "PK". DevExpress writes the
            // format that is asked for.
            XlsxFile.Write(this, _stream);
        }

        // The scratch NPOI workbook and its evaluator of the CalculateFull pass under way (null outside one).
        private NPOI.XSSF.UserModel.XSSFWorkbook m_Scratch;
        private NPOI.SS.UserModel.IFormulaEvaluator m_Evaluator;

        /// <summary>Works out every formula again, against one scratch NPOI workbook for the pass: first the custom function calls and formulas NPOI can't read, whose values then go into the scratch, then the rest, all by NPOI, which follows chains of formulas itself.</summary>
        public void CalculateFull()
        {
            m_Scratch = Scratch();
            m_Evaluator = m_Scratch.GetCreationHelper().CreateFormulaEvaluator();
            try
            {
                foreach (bool npoi in new[] { false, true })
                    foreach (Worksheet sheet in Worksheets)
                        foreach (var cell in sheet.AllCells.ToArray())
                        {
                            var scratch = ScratchCell(m_Scratch, sheet, (int)(cell.Key >> 20), (int)(cell.Key & 0xFFFFF));
                            if (cell.Value.Formula != null && (scratch.CellType == NPOI.SS.UserModel.CellType.Formula) == npoi)
                            {
                                var value = npoi ? EvaluateInNpoi(sheet, cell.Value.Formula.Substring(1).Trim(), (int)(cell.Key >> 20), (int)(cell.Key & 0xFFFFF)) : EvaluateFormula(sheet, cell.Value.Formula, (int)(cell.Key >> 20), (int)(cell.Key & 0xFFFFF));
                                if (!Equals(value.ToObject(), cell.Value.Value.ToObject()))
                                    Modified = true;
                                cell.Value.Value = value;
                                if (!npoi)
                                {
                                    SetScratchValue(scratch, value);
                                    m_Evaluator.NotifyUpdateCell(scratch);
                                }
                            }
                        }
            }
            finally
            {
                m_Scratch = null;
                m_Evaluator = null;
            }
        }

        public void Calculate()
        {
            CalculateFull();
        }

        /// <summary>Works the formula out at the active sheet's last cell, which no formula reads.</summary>
        public CellValue Evaluate(string _formula)
        {
            return EvaluateFormula(Worksheets.ActiveWorksheet, _formula, 1048575, 16383);
        }

        public void ExportToPdf(string _path)
        {
            using (var stream = File.Create(_path))
                ExportToPdf(stream);
        }

        /// <summary>Writes the active sheet's used cells as a PDF.</summary>
        public void ExportToPdf(Stream _stream)
        {
            // Only the active sheet's cells go into the PDF, as plain text lines. DevExpress lays
            // out the workbook's sheets with their cell formatting, page setup and pictures.
            DevExpress.XtraPrinting.PrintText.WritePdf(_stream, new List<string>(DevExpress.XtraPrinting.PrintText.LinesOf(Worksheets.ActiveWorksheet)), false);
        }

        /// <summary>
        /// Releases nothing here, and the workbook stays usable after this call. Disposing a
        /// DevExpress workbook frees its document.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>A formula that is a number, a text, a cell reference, a defined name or a call of a custom function with such arguments gets its value here; any other (operators, Excel's own functions) is worked out by NPOI's formula evaluator. One neither works out, or whose result is an error, keeps its text and an empty value.</summary>
        internal CellValue EvaluateFormula(Worksheet _sheet, string _formula, int _row, int _column)
        {
            string body = (_formula ?? "").TrimStart('=').Trim();
            if (body.Length == 0)
                return CellValue.Empty;
            if (double.TryParse(body, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                return number;
            if (body.Length >= 2 && body.StartsWith("\"") && body.EndsWith("\"") && !body.Substring(1, body.Length - 2).Replace("\"\"", "").Contains("\""))
                return body.Substring(1, body.Length - 2).Replace("\"\"", "\"");
            int open = body.IndexOf('(');
            var function = CustomFunctionOf(body);
            if (function != null)
            {
                var arguments = new List<Functions.ParameterValue>();
                foreach (string argument in SplitArguments(body.Substring(open + 1, body.Length - open - 2)))
                    arguments.Add(EvaluateFormula(_sheet, argument, _row, _column));
                return function.Evaluate(arguments, new Functions.EvaluationContext(_sheet, _row, _column)).ToCellValue();
            }
            var range = RangeOfReference(body, _sheet);
            return range != null ? range.TopLeftCell.Value : EvaluateInNpoi(_sheet, body, _row, _column);
        }

        private Functions.ICustomFunction CustomFunctionOf(string _body)
        {
            int open = _body.IndexOf('(');
            return open > 0 && _body.EndsWith(")") ? CustomFunctions.Find(_body.Substring(0, open).Trim()) : null;
        }

        /// <summary>Hands the formula to NPOI's evaluator in the pass's scratch workbook, or outside a pass in one made for the call: a cell's own formula in its cell (empty where NPOI can't read it), any other (an argument of a custom function, a formula of Evaluate) in the sheet's last cell, which no formula reads.</summary>
        private CellValue EvaluateInNpoi(Worksheet _sheet, string _body, int _row, int _column)
        {
            try
            {
                var book = m_Scratch ?? Scratch();
                var evaluator = m_Evaluator ?? book.GetCreationHelper().CreateFormulaEvaluator();
                bool own = _body == (_sheet.Data(_row, _column, false)?.Formula ?? "").TrimStart('=').Trim();
                var formula = ScratchCell(book, _sheet, own ? _row : 1048575, own ? _column : 16383);
                if (own && formula.CellType != NPOI.SS.UserModel.CellType.Formula)
                    return CellValue.Empty;
                if (!own)
                {
                    formula.SetCellFormula(_body);
                    evaluator.NotifySetFormula(formula);
                }
                var result = evaluator.Evaluate(formula);
                switch (result.CellType)
                {
                    case NPOI.SS.UserModel.CellType.Numeric:
                        return result.NumberValue;
                    case NPOI.SS.UserModel.CellType.String:
                        return result.StringValue;
                    case NPOI.SS.UserModel.CellType.Boolean:
                        return result.BooleanValue;
                    // Error results such as a division by zero come out as Empty. DevExpress keeps
                    // them as error values (for example #DIV/0!) that formulas and IsError can
                    // see.
                    default:
                        return CellValue.Empty;
                }
            }
            catch (Exception)
            {
                // NPOI can't parse the formula or lacks a function it calls.
                return CellValue.Empty;
            }
        }

        /// <summary>A scratch NPOI workbook holding the sheets, their defined names and the workbook's, and every cell: a formula NPOI can read and that calls no custom function as that formula, any other cell as its value.</summary>
        private NPOI.XSSF.UserModel.XSSFWorkbook Scratch()
        {
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            foreach (Worksheet sheet in Worksheets)
                book.CreateSheet(sheet.Name);
            foreach (Worksheet sheet in Worksheets.Concat(new Worksheet[] { null }))
                foreach (DefinedName name in sheet?.DefinedNames ?? DefinedNames)
                    try
                    {
                        var copy = book.CreateName();
                        copy.NameName = name.Name;
                        copy.SheetIndex = sheet?.Index ?? -1;
                        copy.RefersToFormula = name.RefersTo;
                    }
                    catch (Exception)
                    {
                        // NPOI can't read the name; formulas using it are left empty.
                    }
            foreach (Worksheet sheet in Worksheets)
                foreach (var cell in sheet.AllCells)
                {
                    var target = ScratchCell(book, sheet, (int)(cell.Key >> 20), (int)(cell.Key & 0xFFFFF));
                    if (cell.Value.Formula != null && CustomFunctionOf(cell.Value.Formula.Substring(1).Trim()) == null)
                        try
                        {
                            target.SetCellFormula(cell.Value.Formula.Substring(1));
                            continue;
                        }
                        catch (Exception)
                        {
                            // NPOI can't read the formula: the scratch holds its value, as for a custom function's.
                        }
                    SetScratchValue(target, cell.Value.Value);
                }
            return book;
        }

        private static NPOI.SS.UserModel.ICell ScratchCell(NPOI.XSSF.UserModel.XSSFWorkbook _book, Worksheet _sheet, int _row, int _column)
        {
            var sheet = _book.GetSheetAt(_sheet.Index);
            var row = sheet.GetRow(_row) ?? sheet.CreateRow(_row);
            return row.GetCell(_column) ?? row.CreateCell(_column);
        }

        private static void SetScratchValue(NPOI.SS.UserModel.ICell _cell, CellValue _value)
        {
            if (_value.IsText)
                _cell.SetCellValue(_value.TextValue);
            else if (_value.IsBoolean)
                _cell.SetCellValue(_value.BooleanValue);
            else if (!_value.IsEmpty)
                _cell.SetCellValue(_value.NumericValue);
            else
                _cell.SetBlank();
        }

        private static List<string> SplitArguments(string _text)
        {
            var arguments = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < _text.Length; i++)
            {
                char c = _text[i];
                if (c == '"')
                    quoted = !quoted;
                else if (!quoted && c == '(')
                    depth++;
                else if (!quoted && c == ')')
                    depth--;
                else if (!quoted && depth == 0 && (c == ',' || c == ';'))
                {
                    arguments.Add(_text.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            if (_text.Trim().Length > 0)
                arguments.Add(_text.Substring(start).Trim());
            return arguments;
        }

        internal CellRange RangeOfName(string _name, Worksheet _sheet)
        {
            var name = _sheet?.DefinedNames.GetDefinedName(_name) ?? DefinedNames.GetDefinedName(_name);
            return name == null ? null : RangeOfReference(name.RefersTo, name.Scope ?? _sheet);
        }

        internal CellRange RangeOfReference(string _reference, Worksheet _sheet)
        {
            string reference = (_reference ?? "").TrimStart('=').Trim();
            var sheet = _sheet ?? Worksheets.ActiveWorksheet;
            int bang = reference.LastIndexOf('!');
            if (bang > 0)
            {
                sheet = Worksheets[reference.Substring(0, bang).Trim('\'')];
                reference = reference.Substring(bang + 1);
                if (sheet == null)
                    return null;
            }
            string[] parts = reference.Split(':');
            if (!Cell.TryParse(parts[0], out int top, out int left))
                return parts.Length == 1 && bang < 0 ? RangeOfName(reference, sheet) : null;
            int bottom = top, right = left;
            if (parts.Length > 1 && !Cell.TryParse(parts[1], out bottom, out right))
                return null;
            return new CellRange(sheet, Math.Min(top, bottom), Math.Min(left, right), Math.Max(top, bottom), Math.Max(left, right));
        }
    }

    /// <summary>Comma-separated text: one row per line, numbers as numbers, quotes around a field dropped.</summary>
    internal static class CsvFile
    {
        public static void Read(Workbook _workbook, Stream _stream)
        {
            var sheet = _workbook.Worksheets.Add("Sheet1");
            string[] lines = new StreamReader(_stream).ReadToEnd().Replace("\r\n", "\n").Split('\n');
            for (int row = 0; row < lines.Length; row++)
            {
                // Fields are split at every comma, including commas inside quotes. Quote marks are
                // then only trimmed, so "a,b" becomes two cells and a doubled quote is not turned
                // back into one. DevExpress's CSV import follows the quoting rules.
                string[] fields = lines[row].Split(',');
                for (int column = 0; column < fields.Length; column++)
                {
                    string field = fields[column].Trim().Trim('"');
                    if (field == "")
                        continue;
                    double number;
                    if (double.TryParse(field, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        sheet.Data(row, column, true).Value = number;
                    else
                        sheet.Data(row, column, true).Value = field;
                }
            }
        }
    }

    /// <summary>Excel 97 (BIFF) through NPOI's HSSF: sheets, cell values and formulas, merged cells, defined names.</summary>
    internal static class XlsFile
    {
        public static void Read(Workbook _workbook, Stream _stream)
        {
            // Only values, formulas, merged regions and names are taken from the XLS file. Number
            // formats, fonts, fills, widths, heights, pictures and comments are dropped, which
            // DevExpress loads along with the rest.
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook(_stream);
            for (int s = 0; s < book.NumberOfSheets; s++)
            {
                var from = book.GetSheetAt(s);
                var sheet = _workbook.Worksheets.Add(from.SheetName);
                foreach (var merge in from.MergedRegions)
                    sheet.MergedRanges.Add(new CellRange(sheet, merge.FirstRow, merge.FirstColumn, merge.LastRow, merge.LastColumn));
                foreach (NPOI.SS.UserModel.IRow row in from)
                    foreach (var cell in row.Cells)
                    {
                        bool formula = cell.CellType == NPOI.SS.UserModel.CellType.Formula;
                        var type = formula ? cell.CachedFormulaResultType : cell.CellType;
                        if (type == NPOI.SS.UserModel.CellType.Numeric)
                            sheet.Data(cell.RowIndex, cell.ColumnIndex, true).Value = cell.NumericCellValue;
                        else if (type == NPOI.SS.UserModel.CellType.String)
                            sheet.Data(cell.RowIndex, cell.ColumnIndex, true).Value = cell.StringCellValue;
                        else if (type == NPOI.SS.UserModel.CellType.Boolean)
                            sheet.Data(cell.RowIndex, cell.ColumnIndex, true).Value = cell.BooleanCellValue;
                        if (formula)
                            sheet.Data(cell.RowIndex, cell.ColumnIndex, true).Formula = "=" + cell.CellFormula;
                    }
            }
            for (int i = 0; i < book.NumberOfNames; i++)
            {
                var name = book.GetNameAt(i);
                if (name.IsFunctionName)
                    continue;
                // The built-in print area keeps the name an XLSX file gives it.
                string text = name.NameName == "Print_Area" ? "_xlnm.Print_Area" : name.NameName;
                if (name.SheetIndex >= 0 && name.SheetIndex < _workbook.Worksheets.Count)
                    _workbook.Worksheets[name.SheetIndex].DefinedNames.Add(text, name.RefersToFormula);
                else
                    _workbook.DefinedNames.Add(text, name.RefersToFormula);
            }
        }
    }

    /// <summary>XLSX through the Open XML SDK: sheets, cell values and formulas, defined names.</summary>
    internal static class XlsxFile
    {
        public static void Read(Workbook _workbook, Stream _stream)
        {
            var copy = new MemoryStream();
            _stream.CopyTo(copy);
            copy.Position = 0;
            using (var document = global::DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(copy, false))
            {
                // As with XLS, only values, formulas, merges and defined names are read. Styles,
                // number formats, column widths, row heights, pictures and comments are lost,
                // which DevExpress keeps.
                var part = document.WorkbookPart;
                var shared = part.SharedStringTablePart?.SharedStringTable?.Elements<global::DocumentFormat.OpenXml.Spreadsheet.SharedStringItem>().Select(s => s.InnerText).ToList() ?? new List<string>();
                foreach (var entry in part.Workbook.Sheets.Elements<global::DocumentFormat.OpenXml.Spreadsheet.Sheet>())
                {
                    var sheet = _workbook.Worksheets.Add(entry.Name);
                    var sheetPart = (global::DocumentFormat.OpenXml.Packaging.WorksheetPart)part.GetPartById(entry.Id);
                    foreach (var merge in sheetPart.Worksheet.Descendants<global::DocumentFormat.OpenXml.Spreadsheet.MergeCell>())
                    {
                        var range = _workbook.RangeOfReference(merge.Reference?.Value, sheet);
                        if (range != null)
                            sheet.MergedRanges.Add(range);
                    }
                    foreach (var cell in sheetPart.Worksheet.Descendants<global::DocumentFormat.OpenXml.Spreadsheet.Cell>())
                    {
                        if (cell.CellReference == null || !Cell.TryParse(cell.CellReference.Value, out int row, out int column))
                            continue;
                        var target = sheet.Cells[row, column];
                        string text = cell.CellValue?.Text;
                        var type = cell.DataType?.Value;
                        if (text != null)
                        {
                            if (type == global::DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString)
                                target.Value = shared[int.Parse(text)];
                            else if (type == global::DocumentFormat.OpenXml.Spreadsheet.CellValues.Boolean)
                                target.Value = text == "1";
                            else if (type == global::DocumentFormat.OpenXml.Spreadsheet.CellValues.String || type == global::DocumentFormat.OpenXml.Spreadsheet.CellValues.InlineString)
                                target.Value = text;
                            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                                target.Value = number;
                        }
                        else if (cell.InlineString != null)
                            target.Value = cell.InlineString.InnerText;
                        if (cell.CellFormula != null && cell.CellFormula.Text.Length > 0)
                        {
                            var value = target.Value;
                            sheet.Data(row, column, true).Formula = "=" + cell.CellFormula.Text;
                            sheet.Data(row, column, true).Value = value;
                        }
                    }
                }
                if (part.Workbook.DefinedNames != null)
                    foreach (var name in part.Workbook.DefinedNames.Elements<global::DocumentFormat.OpenXml.Spreadsheet.DefinedName>())
                    {
                        if (name.LocalSheetId != null && name.LocalSheetId.Value < _workbook.Worksheets.Count)
                            _workbook.Worksheets[(int)name.LocalSheetId.Value].DefinedNames.Add(name.Name, name.Text);
                        else
                            _workbook.DefinedNames.Add(name.Name, name.Text);
                    }
            }
        }

        /// <summary>
        /// Only cell values, formulas, sheet names and defined names are written. Formats, merges,
        /// widths, heights, pictures, comments and page setup are not saved, all of which
        /// DevExpress writes.
        /// </summary>
        public static void Write(Workbook _workbook, Stream _stream)
        {
            var buffer = new MemoryStream();
            using (var document = global::DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(buffer, global::DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                var part = document.AddWorkbookPart();
                part.Workbook = new global::DocumentFormat.OpenXml.Spreadsheet.Workbook();
                var sheets = part.Workbook.AppendChild(new global::DocumentFormat.OpenXml.Spreadsheet.Sheets());
                var names = new global::DocumentFormat.OpenXml.Spreadsheet.DefinedNames();
                uint id = 1;
                foreach (Worksheet sheet in _workbook.Worksheets)
                {
                    var sheetPart = part.AddNewPart<global::DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                    var data = new global::DocumentFormat.OpenXml.Spreadsheet.SheetData();
                    foreach (var rowGroup in sheet.AllCells.GroupBy(c => (int)(c.Key >> 20)).OrderBy(g => g.Key))
                    {
                        var row = new global::DocumentFormat.OpenXml.Spreadsheet.Row { RowIndex = (uint)(rowGroup.Key + 1) };
                        foreach (var entry in rowGroup.OrderBy(c => c.Key & 0xFFFFF))
                        {
                            var cell = new global::DocumentFormat.OpenXml.Spreadsheet.Cell { CellReference = Cell.ReferenceOf(rowGroup.Key, (int)(entry.Key & 0xFFFFF)) };
                            var value = entry.Value.Value;
                            if (entry.Value.Formula != null)
                                cell.CellFormula = new global::DocumentFormat.OpenXml.Spreadsheet.CellFormula(entry.Value.Formula.Substring(1));
                            // A DateTime value reaches the last branch below and is written as its
                            // OLE date number with no date style. Reading the file back therefore
                            // gives a plain number, where DevExpress keeps a date format on the
                            // cell.
                            if (value.IsText)
                            {
                                cell.DataType = global::DocumentFormat.OpenXml.Spreadsheet.CellValues.String;
                                cell.CellValue = new global::DocumentFormat.OpenXml.Spreadsheet.CellValue(value.TextValue);
                            }
                            else if (value.IsBoolean)
                            {
                                cell.DataType = global::DocumentFormat.OpenXml.Spreadsheet.CellValues.Boolean;
                                cell.CellValue = new global::DocumentFormat.OpenXml.Spreadsheet.CellValue(value.BooleanValue ? "1" : "0");
                            }
                            else if (!value.IsEmpty)
                                cell.CellValue = new global::DocumentFormat.OpenXml.Spreadsheet.CellValue(value.NumericValue.ToString("R", CultureInfo.InvariantCulture));
                            row.AppendChild(cell);
                        }
                        data.AppendChild(row);
                    }
                    sheetPart.Worksheet = new global::DocumentFormat.OpenXml.Spreadsheet.Worksheet(data);
                    sheets.AppendChild(new global::DocumentFormat.OpenXml.Spreadsheet.Sheet { Id = part.GetIdOfPart(sheetPart), SheetId = id, Name = sheet.Name });
                    foreach (DefinedName name in sheet.DefinedNames)
                        names.AppendChild(new global::DocumentFormat.OpenXml.Spreadsheet.DefinedName(name.RefersTo) { Name = name.Name, LocalSheetId = id - 1 });
                    id++;
                }
                foreach (DefinedName name in _workbook.DefinedNames)
                    names.AppendChild(new global::DocumentFormat.OpenXml.Spreadsheet.DefinedName(name.RefersTo) { Name = name.Name });
                if (names.HasChildren)
                    part.Workbook.AppendChild(names);
            }
            buffer.Position = 0;
            buffer.CopyTo(_stream);
        }
    }
}
