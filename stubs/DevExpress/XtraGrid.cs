// Stand-in for DevExpress DevExpress.XtraGrid (the grid control: a DataGridView showing its main view's columns over its DataSource).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

    public class StyleFormatCondition
    {
        public string Name { get; set; }
        public GridColumn Column { get; set; }
        public string ColumnName { get; set; }
        public FormatConditionEnum Condition { get; set; }
        public string Expression { get; set; } = "";
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public bool ApplyToRow { get; set; }
        public bool Enabled { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public object Tag { get; set; }
        internal ColumnView View { get; set; }

        /// <summary>Whether the condition holds for a row: an expression is run as a DataTable filter over the row's table.</summary>
        public bool CheckValue(GridColumn _column, object _value, int _rowHandle)
        {
            var view = View ?? _column?.View;
            if (Condition == FormatConditionEnum.Expression)
            {
                var row = view?.GetDataRow(_rowHandle);
                if (row == null || string.IsNullOrWhiteSpace(Expression))
                    return false;
                foreach (DataRow match in row.Table.Select(Expression))
                    if (match == row)
                        return true;
                return false;
            }
            object value = _value ?? (view != null && (Column ?? _column) != null ? view.GetRowCellValue(_rowHandle, Column ?? _column) : null);
            int c1 = Compare(value, Value1);
            switch (Condition)
            {
                case FormatConditionEnum.Equal: return c1 == 0;
                case FormatConditionEnum.NotEqual: return c1 != 0;
                case FormatConditionEnum.Less: return c1 < 0;
                case FormatConditionEnum.Greater: return c1 > 0;
                case FormatConditionEnum.LessOrEqual: return c1 <= 0;
                case FormatConditionEnum.GreaterOrEqual: return c1 >= 0;
                case FormatConditionEnum.Between: return c1 >= 0 && Compare(value, Value2) <= 0;
                case FormatConditionEnum.NotBetween: return c1 < 0 || Compare(value, Value2) > 0;
                default: return false;
            }
        }

        private static int Compare(object _a, object _b)
        {
            if (_a == null || _a is DBNull || _b == null)
                return Equals(_a, _b) ? 0 : -1;
            try
            {
                return Convert.ToDouble(_a).CompareTo(Convert.ToDouble(_b));
            }
            catch (FormatException)
            {
                return string.Compare(_a.ToString(), _b.ToString(), StringComparison.Ordinal);
            }
        }
    }

    public class StyleFormatConditionCollection : CollectionBase
    {
        public StyleFormatCondition this[int _index] => (StyleFormatCondition)List[_index];

        public StyleFormatCondition this[string _name]
        {
            get
            {
                foreach (StyleFormatCondition condition in List)
                    if (condition.Name == _name)
                        return condition;
                return null;
            }
        }

        public int Add(StyleFormatCondition _condition)
        {
            return List.Add(_condition);
        }

        public void AddRange(StyleFormatCondition[] _conditions)
        {
            foreach (StyleFormatCondition condition in _conditions)
                List.Add(condition);
        }
    }

    public class GridControlNavigator
    {
        public Padding Margin { get; set; }
        public bool Visible { get; set; }
    }

    public class ViewRepositoryCollection : CollectionBase
    {
        public BaseView this[int _index] => (BaseView)List[_index];

        public void Add(BaseView _view)
        {
            List.Add(_view);
        }

        public void AddRange(BaseView[] _views)
        {
            foreach (BaseView view in _views)
                List.Add(view);
        }

        public bool Contains(BaseView _view)
        {
            return List.Contains(_view);
        }
    }

    /// <summary>The grid: a DataGridView over DataSource/DataMember, its columns taken from the main view.</summary>
    public class GridControl : DataGridView, ISupportInitialize, DevExpress.XtraPrinting.IPrintable
    {
        private BaseView m_MainView;
        private bool m_Filling;
        private readonly DevExpress.XtraEditors.InPlaceEditor m_InPlace;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            SelectionMode = DataGridViewSelectionMode.CellSelect;
            RowHeadersWidth = 24;
            m_InPlace = new DevExpress.XtraEditors.InPlaceEditor(this);
            BackgroundColor = SystemColors.Window;
            DataBindingComplete += (s, e) => FillColumns();
        }

        public BaseView MainView
        {
            get { return m_MainView; }
            set
            {
                m_MainView = value;
                if (value != null)
                {
                    value.GridControl = this;
                    if (!ViewCollection.Contains(value))
                        ViewCollection.Add(value);
                }
                FillColumns();
            }
        }

        public BaseView DefaultView => m_MainView;
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public ViewRepositoryCollection Views => ViewCollection;
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridControlNavigator EmbeddedNavigator { get; } = new GridControlNavigator();
        public object MenuManager { get; set; }
        public LookAndFeelHolder LookAndFeel { get; } = new LookAndFeelHolder();

        public new object DataSource
        {
            get { return base.DataSource; }
            set
            {
                base.DataSource = value;
                (m_MainView as ColumnView)?.RaiseDataSourceChanged();
                FillColumns();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            FillColumns();
        }

        public void ForceInitialize()
        {
            FillColumns();
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
            RefreshDataSource();
        }

        public void RefreshDataSource()
        {
            if (base.DataSource is BindingSource binding)
                binding.ResetBindings(false);
            FillColumns();
            Invalidate();
        }

        /// <summary>Builds the shown columns from the main view's visible columns (or every data field when it has none).</summary>
        private void FillColumns()
        {
            var view = m_MainView as ColumnView;
            if (view == null || m_Filling)
                return;
            m_Filling = true;
            try
            {
                if (view.Columns.Count == 0 && base.DataSource != null && view is Views.Grid.GridView grid && grid.OptionsBehavior.AutoPopulateColumns)
                    view.PopulateColumns();
                var visible = view.Columns.VisibleColumns;
                bool same = visible.Count == Columns.Count;
                for (int i = 0; same && i < visible.Count; i++)
                    same = Columns[i].Tag == visible[i] && Columns[i].DataPropertyName == visible[i].FieldName && (Columns[i] is DataGridViewCheckBoxColumn) == (visible[i].ColumnEdit is RepositoryItemCheckEdit);
                if (!same)
                {
                    m_InPlace.Hide();
                    Columns.Clear();
                    foreach (GridColumn column in visible)
                    {
                        DataGridViewColumn shown = column.ColumnEdit is RepositoryItemCheckEdit ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                        shown.DataPropertyName = column.FieldName;
                        shown.Name = column.Name ?? column.FieldName;
                        shown.Tag = column;
                        Columns.Add(shown);
                    }
                }
                foreach (DataGridViewColumn shown in Columns)
                {
                    var column = (GridColumn)shown.Tag;
                    shown.HeaderText = column.Caption;
                    shown.Width = Math.Max(column.Width, 20);
                    shown.ReadOnly = column.OptionsColumn.ReadOnly || !column.OptionsColumn.AllowEdit || (column.ColumnEdit?.ReadOnly ?? false);
                }
                if (base.DataSource != null && Columns.Count > 0 && Rows.Count != (view.DataList?.Count ?? 0))
                {
                    object source = base.DataSource;
                    base.DataSource = null;
                    base.DataSource = source;
                }
            }
            finally
            {
                m_Filling = false;
            }
        }

        internal void ShowFocusedRow(int _rowHandle)
        {
            if (_rowHandle >= 0 && _rowHandle < Rows.Count && ColumnCount > 0 && (CurrentCell == null || CurrentCell.RowIndex != _rowHandle))
                CurrentCell = Rows[_rowHandle].Cells[CurrentCell?.ColumnIndex ?? 0];
        }

        internal DevExpress.XtraEditors.TextEdit InPlaceEditor => m_InPlace.Editor;

        internal void PostInPlaceEditor()
        {
            m_InPlace.Commit();
        }

        /// <summary>A cell whose column edits with a button editor gets that editor laid over it.</summary>
        protected override void OnCellEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellEnter(e);
            if (!(m_MainView is ColumnView view) || e.RowIndex < 0 || e.ColumnIndex < 0 || !(Columns[e.ColumnIndex].Tag is GridColumn column))
                return;
            if (view.GetEditorFor(e.RowIndex, column) is RepositoryItemButtonEdit buttons && !(buttons is RepositoryItemComboBox) && view.RaiseShowingEditor())
            {
                int row = e.RowIndex;
                m_InPlace.Show(buttons, Rows[row].Cells[e.ColumnIndex], () => view.GetRowCellValue(row, column), value => view.SetRowCellValue(row, column, value));
            }
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            m_InPlace.Hide();
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            m_InPlace.HideUnless(CurrentCell);
            base.OnCurrentCellChanged(e);
            if (m_MainView is ColumnView view && CurrentCell != null)
            {
                view.FocusedRowHandle = CurrentCell.RowIndex;
                view.FocusedColumn = Columns[CurrentCell.ColumnIndex].Tag as GridColumn;
            }
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            if (m_MainView is ColumnView view && !view.RaiseShowingEditor())
                e.Cancel = true;
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (m_MainView is ColumnView view && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                view.RaiseCellValueChanged(e.RowIndex, Columns[e.ColumnIndex].Tag as GridColumn, Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (m_MainView is ColumnView view && e.RowIndex >= 0 && e.ColumnIndex >= 0 && Columns[e.ColumnIndex].Tag is GridColumn column && !(e.Value is bool))
            {
                e.Value = view.GetRowCellDisplayText(e.RowIndex, column);
                e.FormattingApplied = true;
            }
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (m_MainView is Views.Grid.GridView grid && e.RowIndex >= 0)
                grid.RaiseRowClick(e.RowIndex, e.Clicks, e.Button, e.Location);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            m_MainView?.RaiseKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            m_MainView?.RaiseKeyUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_MainView?.RaiseMouseDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            m_MainView?.RaiseDoubleClick();
        }

        public void ShowPrintPreview()
        {
        }

        public void ShowRibbonPrintPreview()
        {
        }

        public void Print()
        {
        }

        public void PrintDialog()
        {
        }

        public void ExportToXls(string _path)
        {
            m_MainView?.ExportToXls(_path);
        }

        public void ExportToPdf(string _path)
        {
            m_MainView?.ExportToPdf(_path);
        }

        /// <summary>Writes the main view's rows as a PDF.</summary>
        public void ExportToPdf(Stream _stream)
        {
            if (m_MainView is ColumnView view)
                DevExpress.XtraPrinting.PrintText.WritePdf(_stream, view.TextLines(), false);
        }

        public void ExportToCsv(string _path)
        {
            m_MainView?.ExportToCsv(_path);
        }
    }

    public class LookAndFeelHolder
    {
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}
