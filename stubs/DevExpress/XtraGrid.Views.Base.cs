// Stand-in for DevExpress DevExpress.XtraGrid.Views.Base (views over a grid's data source: rows, columns, focus and cell values kept for real).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Never, Auto, Always, Horizontal, Vertical }

    public class OptionsLayoutColumns
    {
        public bool StoreLayout { get; set; } = true;
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
        public bool StoreAllOptions { get; set; }
    }

    public class OptionsLayoutGrid : OptionsLayoutBase
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreVisualOptions { get; set; } = true;
        public OptionsLayoutColumns Columns { get; } = new OptionsLayoutColumns();
        public bool AddNewColumns { get { return Columns.AddNewColumns; } set { Columns.AddNewColumns = value; } }
    }

    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public ScrollVisibility ScrollVisibility { get; set; }
    }

    public class ColumnViewOptionsFilter
    {
        public DevExpress.XtraGrid.Views.Grid.ShowInHeaderSearchResultsMode ShowInHeaderSearchResults { get; set; }
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int _prevFocusedRowHandle, int _focusedRowHandle)
        {
            PrevFocusedRowHandle = _prevFocusedRowHandle;
            FocusedRowHandle = _focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn _prevFocusedColumn, GridColumn _focusedColumn)
        {
            PrevFocusedColumn = _prevFocusedColumn;
            FocusedColumn = _focusedColumn;
        }

        public GridColumn PrevFocusedColumn { get; }
        public GridColumn FocusedColumn { get; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int _rowHandle, GridColumn _column, object _value)
        {
            RowHandle = _rowHandle;
            Column = _column;
            Value = _value;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int _rowHandle, object _row)
        {
            RowHandle = _rowHandle;
            Row = _row;
        }

        public int RowHandle { get; }
        public object Row { get; }
    }

    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int _rowHandle, GridColumn _column, RepositoryItem _item)
        {
            RowHandle = _rowHandle;
            Column = _column;
            RepositoryItem = _item;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public RepositoryItem RepositoryItem { get; set; }
        public object CellValue => Column?.View?.GetRowCellValue(RowHandle, Column);
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(int _listSourceRowIndex, GridColumn _column, object _value, string _displayText)
        {
            ListSourceRowIndex = _listSourceRowIndex;
            Column = _column;
            Value = _value;
            DisplayText = _displayText;
        }

        public int ListSourceRowIndex { get; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        public GridColumn Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
        public Data.ColumnSortOrder SortOrder { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics _graphics, Rectangle _bounds, int _rowHandle, GridColumn _column, object _cellValue, string _displayText)
        {
            Graphics = _graphics;
            Bounds = _bounds;
            RowHandle = _rowHandle;
            Column = _column;
            CellValue = _cellValue;
            DisplayText = _displayText;
            Cache = new DevExpress.Utils.Drawing.GraphicsCache(_graphics);
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; }
        public string DisplayText { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public bool Handled { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    public class PrintInitializeEventArgs : EventArgs
    {
        public PrintInitializeEventArgs(DevExpress.XtraPrinting.PrintingSystemBase _printingSystem, DevExpress.XtraPrinting.LinkBase _link)
        {
            PrintingSystem = _printingSystem;
            Link = _link;
        }

        public DevExpress.XtraPrinting.PrintingSystemBase PrintingSystem { get; }
        public DevExpress.XtraPrinting.LinkBase Link { get; }
    }

    public delegate void PrintInitializeEventHandler(object sender, PrintInitializeEventArgs e);

    public class ViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject ItemNormal { get; } = new AppearanceObject();
    }
    public class BaseView : Component, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private GridControl m_GridControl;

        public GridControl GridControl
        {
            get { return m_GridControl; }
            set
            {
                m_GridControl = value;
                if (value != null && value.MainView == null)
                    value.MainView = this;
            }
        }
        public string Name { get; set; }
        public string ViewCaption { get; set; } = "";
        public object Tag { get; set; }
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public ViewAppearances Appearance { get; } = new ViewAppearances();
        public ViewAppearances AppearancePrint { get; } = new ViewAppearances();

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event EventHandler DoubleClick;
        public event EventHandler Click;
        public event PrintInitializeEventHandler PrintInitialize;

        internal void RaiseKeyDown(KeyEventArgs _e) { KeyDown?.Invoke(this, _e); }
        internal void RaiseKeyUp(KeyEventArgs _e) { KeyUp?.Invoke(this, _e); }
        internal void RaiseKeyPress(KeyPressEventArgs _e) { KeyPress?.Invoke(this, _e); }
        internal void RaiseMouseDown(MouseEventArgs _e) { MouseDown?.Invoke(this, _e); }
        internal void RaiseMouseUp(MouseEventArgs _e) { MouseUp?.Invoke(this, _e); }
        internal void RaiseDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }
        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
        internal void RaisePrintInitialize(DevExpress.XtraPrinting.PrintingSystemBase _ps, DevExpress.XtraPrinting.LinkBase _link) { PrintInitialize?.Invoke(this, new PrintInitializeEventArgs(_ps, _link)); }

        public DevExpress.XtraEditors.TextEdit ActiveEditor => GridControl?.InPlaceEditor;

        public virtual int RowCount => 0;

        private protected bool m_Posting;

        /// <summary>Posts the open edit once: the grid raises CellValueChanged while the cell is still in edit, so a call from that handler (whoever ended the edit) does nothing.</summary>
        public bool PostEditor()
        {
            if (m_Posting)
                return true;
            m_Posting = true;
            try
            {
                GridControl?.PostInPlaceEditor();
                GridControl?.EndEdit();
            }
            finally
            {
                m_Posting = false;
            }
            return true;
        }

        public virtual bool UpdateCurrentRow()
        {
            return PostEditor();
        }

        public virtual BaseViewInfo GetViewInfo()
        {
            return new BaseViewInfo(this);
        }

        public void Focus()
        {
            GridControl?.Focus();
        }

        /// <summary>
        /// CreateDocument does nothing in this stub, unlike DevExpress, which builds the view's
        /// printable document.
        /// </summary>
        public void CreateDocument()
        {
        }

        /// <summary>
        /// This overload and the three below ignore their OptionsLayoutBase argument in this stub,
        /// so the whole layout is saved or restored no matter what the options ask for, unlike
        /// DevExpress, which uses those options to choose what is stored and restored.
        /// </summary>
        public void SaveLayoutToStream(Stream _stream, OptionsLayoutBase _options)
        {
            SaveLayoutToStream(_stream);
        }

        public void RestoreLayoutFromStream(Stream _stream, OptionsLayoutBase _options)
        {
            RestoreLayoutFromStream(_stream);
        }

        public void SaveLayoutToXml(string _path, OptionsLayoutBase _options)
        {
            SaveLayoutToXml(_path);
        }

        public void RestoreLayoutFromXml(string _path, OptionsLayoutBase _options)
        {
            RestoreLayoutFromXml(_path);
        }

        public virtual void RefreshData()
        {
            GridControl?.RefreshDataSource();
        }

        /// <summary>
        /// BeginUpdate does nothing in this stub, and EndUpdate only refreshes the data. In
        /// DevExpress the pair stops the view from redrawing until EndUpdate and then updates it
        /// once.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
            RefreshData();
        }

        public void Invalidate()
        {
            GridControl?.Invalidate();
        }

        public virtual void SaveLayoutToStream(Stream _stream)
        {
        }

        public virtual void RestoreLayoutFromStream(Stream _stream)
        {
        }

        public void SaveLayoutToXml(string _path)
        {
            using (var stream = File.Create(_path))
                SaveLayoutToStream(stream);
        }

        public void RestoreLayoutFromXml(string _path)
        {
            using (var stream = File.OpenRead(_path))
                RestoreLayoutFromStream(stream);
        }

        public virtual void ExportToCsv(string _path)
        {
        }

        public virtual void ExportToXls(string _path)
        {
        }

        public virtual void ExportToPdf(string _path)
        {
        }

        public virtual void ExportToRtf(string _path)
        {
        }

        /// <summary>
        /// ShowPrintPreview does nothing in this stub, unlike DevExpress, which shows a print
        /// preview of the view.
        /// </summary>
        public void ShowPrintPreview()
        {
        }

        /// <summary>
        /// Print does nothing in this stub, unlike DevExpress, which prints the view.
        /// </summary>
        public void Print()
        {
        }
    }

    /// <summary>A view of rows and columns over the grid's data source.</summary>
    public class ColumnView : BaseView
    {
        public const int InvalidRowHandle = int.MinValue;

        private int m_FocusedRowHandle = InvalidRowHandle;
        private GridColumn m_FocusedColumn;
        private string m_ActiveFilterString = "";
        private readonly List<int> m_Selected = new List<int>();

        public ColumnView()
        {
            Columns = CreateColumnCollection();
        }

        protected virtual GridColumnCollection CreateColumnCollection()
        {
            return new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public bool Editable { get; set; } = true;

        public string ActiveFilterString
        {
            get { return m_ActiveFilterString; }
            set
            {
                m_ActiveFilterString = value ?? "";
                // This stub filters rows by setting RowFilter on a DataView data source, which
                // changes the source itself, and with any other source the rows stay unfiltered.
                // DevExpress applies the filter inside the view and leaves the data source as it
                // is.
                if (DataList is DataView dataView)
                    dataView.RowFilter = m_ActiveFilterString;
                ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
                RefreshData();
            }
        }


        internal IList DataList
        {
            get
            {
                if (GridControl?.DataSource == null)
                    return null;
                var list = ListBindingHelper.GetList(GridControl.DataSource, GridControl.DataMember);
                return list as IList ?? (list is IListSource source ? source.GetList() : null);
            }
        }

        internal PropertyDescriptorCollection DataProperties
        {
            get
            {
                var list = DataList;
                return list == null ? new PropertyDescriptorCollection(new PropertyDescriptor[0]) : ListBindingHelper.GetListItemProperties(list);
            }
        }

        public override int RowCount => DataList?.Count ?? 0;

        public int DataRowCount => RowCount;

        public int FocusedRowHandle
        {
            get { return m_FocusedRowHandle == InvalidRowHandle && RowCount > 0 ? 0 : m_FocusedRowHandle; }
            set
            {
                int previous = FocusedRowHandle;
                m_FocusedRowHandle = value;
                if (previous == value)
                    return;
                GridControl?.ShowFocusedRow(value);
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, value));
            }
        }

        public GridColumn FocusedColumn
        {
            get { return m_FocusedColumn; }
            set
            {
                if (m_FocusedColumn == value)
                    return;
                var previous = m_FocusedColumn;
                m_FocusedColumn = value;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(previous, value));
            }
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler ColumnPositionChanged;
        public event EventHandler ColumnChanged;
        public event RowObjectEventHandler RowUpdated;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
        public event EventHandler SelectionChanged;
        public event EventHandler DataSourceChanged;

        public object GetRow(int _rowHandle)
        {
            var list = DataList;
            return list != null && _rowHandle >= 0 && _rowHandle < list.Count ? list[_rowHandle] : null;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public DataRow GetDataRow(int _rowHandle)
        {
            return (GetRow(_rowHandle) as DataRowView)?.Row;
        }

        /// <summary>
        /// This stub returns the data source index unchanged as the row handle. DevExpress maps
        /// between data source indexes and row handles, so after sorting or filtering the two can
        /// differ.
        /// </summary>
        public int GetRowHandle(int _dataSourceIndex)
        {
            return _dataSourceIndex;
        }

        /// <summary>
        /// This stub returns the row handle unchanged as the visible index. In DevExpress the
        /// visible index follows the rows' shown order, which can differ after sorting or grouping.
        /// </summary>
        public int GetVisibleIndex(int _rowHandle)
        {
            return _rowHandle;
        }

        private PropertyDescriptor FindProperty(string _fieldName)
        {
            return _fieldName == null ? null : DataProperties.Find(_fieldName, true);
        }

        public object GetRowCellValue(int _rowHandle, string _fieldName)
        {
            var row = GetRow(_rowHandle);
            var property = FindProperty(_fieldName);
            if (row == null || property == null)
                return Columns.ColumnByFieldName(_fieldName)?.GetUnboundValue(_rowHandle);
            return property.GetValue(row);
        }

        public object GetRowCellValue(int _rowHandle, GridColumn _column)
        {
            return _column == null ? null : GetRowCellValue(_rowHandle, _column.FieldName);
        }

        public string GetRowCellDisplayText(int _rowHandle, GridColumn _column)
        {
            if (_column == null)
                return "";
            object value = GetRowCellValue(_rowHandle, _column);
            string text = _column.ColumnEdit != null ? _column.ColumnEdit.GetDisplayText(value) : _column.DisplayFormat.GetDisplayText(value);
            var e = new CustomColumnDisplayTextEventArgs(_rowHandle, _column, value, text);
            CustomColumnDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }

        public string GetRowCellDisplayText(int _rowHandle, string _fieldName)
        {
            return GetRowCellDisplayText(_rowHandle, Columns.ColumnByFieldName(_fieldName));
        }

        public void SetRowCellValue(int _rowHandle, string _fieldName, object _value)
        {
            var row = GetRow(_rowHandle);
            var property = FindProperty(_fieldName);
            if (row != null && property != null && !property.IsReadOnly)
            {
                property.SetValue(row, _value ?? DBNull.Value);
                RaiseCellValueChanged(_rowHandle, Columns.ColumnByFieldName(_fieldName), _value);
                GridControl?.Invalidate();
            }
        }

        public void SetRowCellValue(int _rowHandle, GridColumn _column, object _value)
        {
            if (_column != null)
                SetRowCellValue(_rowHandle, _column.FieldName, _value);
        }

        internal void RaiseCellValueChanged(int _rowHandle, GridColumn _column, object _value)
        {
            bool posting = m_Posting;
            m_Posting = true;
            try
            {
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(_rowHandle, _column, _value));
            }
            finally
            {
                m_Posting = posting;
            }
        }

        internal RepositoryItem GetEditorFor(int _rowHandle, GridColumn _column)
        {
            var e = new CustomRowCellEditEventArgs(_rowHandle, _column, _column?.ColumnEdit);
            CustomRowCellEditForEditing?.Invoke(this, e);
            return e.RepositoryItem;
        }

        internal bool RaiseShowingEditor()
        {
            var e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            return !e.Cancel;
        }

        public void ShowEditor()
        {
            GridControl?.BeginEdit(true);
        }

        public void HideEditor()
        {
            GridControl?.CancelEdit();
        }

        public override bool UpdateCurrentRow()
        {
            PostEditor();
            var row = GetFocusedRow();
            if (row is IEditableObject editable)
                editable.EndEdit();
            RowUpdated?.Invoke(this, new RowObjectEventArgs(FocusedRowHandle, row));
            return true;
        }

        public void AddNewRow()
        {
            var list = DataList;
            if (list is IBindingList binding && binding.AllowNew)
                (binding.AddNew() as IEditableObject)?.EndEdit();
            RefreshData();
            FocusedRowHandle = RowCount - 1;
        }

        public void DeleteRow(int _rowHandle)
        {
            var list = DataList;
            if (list != null && _rowHandle >= 0 && _rowHandle < list.Count)
                list.RemoveAt(_rowHandle);
            RefreshData();
        }

        public void DeleteSelectedRows()
        {
            var rows = GetSelectedRows();
            Array.Sort(rows);
            for (int i = rows.Length - 1; i >= 0; i--)
                DeleteRow(rows[i]);
            m_Selected.Clear();
        }

        public void SelectRow(int _rowHandle)
        {
            if (!m_Selected.Contains(_rowHandle))
                m_Selected.Add(_rowHandle);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void UnselectRow(int _rowHandle)
        {
            m_Selected.Remove(_rowHandle);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SelectAll()
        {
            m_Selected.Clear();
            for (int i = 0; i < RowCount; i++)
                m_Selected.Add(i);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ClearSelection()
        {
            m_Selected.Clear();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public int[] GetSelectedRows()
        {
            if (m_Selected.Count == 0 && FocusedRowHandle >= 0 && FocusedRowHandle < RowCount)
                return new[] { FocusedRowHandle };
            return m_Selected.ToArray();
        }

        public void MoveNext()
        {
            if (FocusedRowHandle < RowCount - 1)
                FocusedRowHandle++;
        }

        public void ClearSorting()
        {
            SortInfo.Clear();
        }

        public void PopulateColumns()
        {
            Columns.Clear();
            int index = 0;
            foreach (PropertyDescriptor property in DataProperties)
                Columns.Add(new GridColumn { FieldName = property.Name, Caption = property.DisplayName, Name = "col" + property.Name, Visible = true, VisibleIndex = index++ });
        }

        internal void RaiseColumnPositionChanged(GridColumn _column) { ColumnPositionChanged?.Invoke(_column, EventArgs.Empty); }
        internal void RaiseColumnChanged(GridColumn _column) { ColumnChanged?.Invoke(_column, EventArgs.Empty); }

        internal bool HasCustomSort => CustomColumnSort != null;
        internal void RaiseDataSourceChanged() { DataSourceChanged?.Invoke(this, EventArgs.Empty); }

        /// <summary>The layout stream: one XML element per column with its field, caption, width, visible index, sort order and whether it prints.</summary>
        public override void SaveLayoutToStream(Stream _stream)
        {
            var document = new XmlDocument();
            var root = document.CreateElement("Layout");
            root.SetAttribute("Filter", m_ActiveFilterString);
            document.AppendChild(root);
            foreach (GridColumn column in Columns)
            {
                var element = document.CreateElement("Column");
                element.SetAttribute("Name", column.Name ?? "");
                element.SetAttribute("FieldName", column.FieldName ?? "");
                element.SetAttribute("Caption", column.Caption ?? "");
                element.SetAttribute("Width", column.Width.ToString());
                element.SetAttribute("VisibleIndex", column.VisibleIndex.ToString());
                element.SetAttribute("SortOrder", column.SortOrder.ToString());
                element.SetAttribute("Printable", column.OptionsColumn.Printable.ToString());
                root.AppendChild(element);
            }
            document.Save(_stream);
        }

        public override void RestoreLayoutFromStream(Stream _stream)
        {
            var document = new XmlDocument();
            document.Load(_stream);
            if (document.DocumentElement == null)
                return;
            if (OptionsLayout.Columns.RemoveOldColumns && OptionsLayout.Columns.StoreLayout)
            {
                var kept = new List<string>();
                foreach (XmlElement element in document.DocumentElement.SelectNodes("Column"))
                    kept.Add(element.GetAttribute("FieldName"));
                for (int i = Columns.Count - 1; i >= 0; i--)
                    if (!kept.Contains(Columns[i].FieldName) && !OptionsLayout.Columns.AddNewColumns)
                        Columns.RemoveAt(i);
            }
            foreach (XmlElement element in document.DocumentElement.SelectNodes("Column"))
            {
                var column = Columns.ColumnByFieldName(element.GetAttribute("FieldName"));
                if (column == null)
                {
                    if (!OptionsLayout.Columns.AddNewColumns)
                        continue;
                    column = Columns.AddField(element.GetAttribute("FieldName"));
                }
                column.Name = element.GetAttribute("Name");
                column.Caption = element.GetAttribute("Caption");
                column.Width = int.Parse(element.GetAttribute("Width"));
                column.VisibleIndex = int.Parse(element.GetAttribute("VisibleIndex"));
                column.SortOrder = (Data.ColumnSortOrder)Enum.Parse(typeof(Data.ColumnSortOrder), element.GetAttribute("SortOrder"));
                if (element.HasAttribute("Printable"))
                    column.OptionsColumn.Printable = (DefaultBoolean)Enum.Parse(typeof(DefaultBoolean), element.GetAttribute("Printable"));
            }
            if (document.DocumentElement.HasAttribute("Filter"))
                ActiveFilterString = document.DocumentElement.GetAttribute("Filter");
            RefreshData();
        }

        /// <summary>The view as text: the visible columns' captions, then each row's display texts, separated by tabs.</summary>
        internal List<string> TextLines()
        {
            var visible = Columns.VisibleColumns;
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(ViewCaption))
                lines.Add(ViewCaption);
            lines.Add(string.Join("\t", visible.ConvertAll(c => c.GetCaption())));
            for (int row = 0; row < RowCount; row++)
                lines.Add(string.Join("\t", visible.ConvertAll(c => GetRowCellDisplayText(row, c))));
            return lines;
        }

        public override void ExportToPdf(string _path)
        {
            using (var stream = File.Create(_path))
                DevExpress.XtraPrinting.PrintText.WritePdf(stream, TextLines(), false);
        }

        public override void ExportToXls(string _path)
        {
            DevExpress.XtraPrinting.PrintText.WriteXlsx(_path, TextLines());
        }

        public override void ExportToRtf(string _path)
        {
            File.WriteAllText(_path, DevExpress.XtraPrinting.PrintText.ToRtf(TextLines()));
        }

        /// <summary>Writes the visible columns' display texts, one line per row, separated by commas.</summary>
        public override void ExportToCsv(string _path)
        {
            var visible = Columns.VisibleColumns;
            using (var writer = new StreamWriter(_path))
            {
                writer.WriteLine(string.Join(",", visible.ConvertAll(c => Quote(c.GetCaption()))));
                for (int row = 0; row < RowCount; row++)
                    writer.WriteLine(string.Join(",", visible.ConvertAll(c => Quote(GetRowCellDisplayText(row, c)))));
            }
        }

        private static string Quote(string _text)
        {
            return _text.IndexOfAny(new[] { ',', '"', '\n' }) >= 0 ? "\"" + _text.Replace("\"", "\"\"") + "\"" : _text;
        }
    }

    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView _view)
        {
            View = _view;
        }

        public BaseView View { get; }
    }
}
