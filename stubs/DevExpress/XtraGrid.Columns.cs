// Stand-in for DevExpress DevExpress.XtraGrid.Columns (a view's columns: field, caption, editor, format and sort).
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    public class OptionsColumn
    {
        public DefaultBoolean Printable { get; set; } = DefaultBoolean.Default;
        public bool ShowCaption { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// This stub's OptionsColumnFilter has no members, unlike DevExpress, whose class holds the
    /// column's filter settings.
    /// </summary>
    public class OptionsColumnFilter
    {
    }

    public class GridColumn
    {
        private bool m_Visible;
        private int m_VisibleIndex = -1;
        private string m_Caption;

        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get { return m_Caption ?? FieldName; } set { m_Caption = value; } }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public ColumnSortOrder SortOrder { get; set; }
        public int GroupIndex { get; set; } = -1;
        public FixedStyle Fixed { get; set; }
        public ColumnView View { get; internal set; }
        /// <summary>The column's place in its view's columns; setting it moves the column there.</summary>
        public int AbsoluteIndex
        {
            get { return View?.Columns.IndexOf(this) ?? -1; }
            set
            {
                var columns = View?.Columns;
                if (columns == null || value < 0 || value >= columns.Count || columns.IndexOf(this) == value)
                    return;
                columns.Move(this, value);
            }
        }
        public bool ReadOnly { get { return OptionsColumn.ReadOnly; } set { OptionsColumn.ReadOnly = value; } }

        public bool Visible
        {
            get { return m_Visible; }
            set
            {
                if (m_Visible == value)
                    return;
                m_Visible = value;
                if (value && m_VisibleIndex < 0)
                    m_VisibleIndex = View == null ? 0 : View.Columns.VisibleColumns.Count;
                if (!value)
                    m_VisibleIndex = -1;
                View?.RefreshData();
            }
        }

        public int VisibleIndex
        {
            get { return m_VisibleIndex; }
            set
            {
                m_VisibleIndex = value;
                m_Visible = value >= 0;
                View?.RaiseColumnPositionChanged(this);
            }
        }

        public string GetCaption()
        {
            return Caption;
        }

        public int VisibleWidth => Visible ? Width : 0;

        /// <summary>The type of the column's field in the view's data.</summary>
        public Type ColumnType => View?.DataProperties.Find(FieldName, true)?.PropertyType ?? typeof(object);

        /// <summary>The width that shows the caption and every cell's text.</summary>
        public int GetBestWidth()
        {
            var font = System.Windows.Forms.Control.DefaultFont;
            int best = System.Windows.Forms.TextRenderer.MeasureText(Caption ?? "", font).Width;
            if (View != null)
                for (int row = 0; row < View.RowCount; row++)
                    best = Math.Max(best, System.Windows.Forms.TextRenderer.MeasureText(View.GetRowCellDisplayText(row, this), font).Width);
            return best + 10;
        }

        /// <summary>
        /// BestFit has an empty body in this stub, so the column's Width stays as it was, unlike
        /// DevExpress, where BestFit resizes the column to fit its contents.
        /// </summary>
        public void BestFit()
        {
        }

        internal object GetUnboundValue(int _rowHandle)
        {
            return null;
        }

        public override string ToString()
        {
            return Caption;
        }
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        private readonly ColumnView m_View;

        public GridColumnCollection(ColumnView _view)
        {
            m_View = _view;
        }

        public GridColumn this[int _index] => (GridColumn)List[_index];

        public GridColumn this[string _fieldName] => ColumnByFieldName(_fieldName);

        public ColumnView View => m_View;

        public GridColumn Add()
        {
            var column = new GridColumn();
            List.Add(column);
            return column;
        }

        public void Add(GridColumn _column)
        {
            List.Add(_column);
        }

        public void AddRange(GridColumn[] _columns)
        {
            foreach (GridColumn column in _columns)
                List.Add(column);
        }

        public GridColumn AddField(string _fieldName)
        {
            var column = new GridColumn { FieldName = _fieldName, Name = "col" + _fieldName };
            List.Add(column);
            return column;
        }

        public void Remove(GridColumn _column)
        {
            List.Remove(_column);
        }

        internal void Move(GridColumn _column, int _index)
        {
            InnerList.Remove(_column);
            InnerList.Insert(_index, _column);
        }

        public bool Contains(GridColumn _column)
        {
            return List.Contains(_column);
        }

        public int IndexOf(GridColumn _column)
        {
            return List.IndexOf(_column);
        }

        public GridColumn ColumnByFieldName(string _fieldName)
        {
            foreach (GridColumn column in List)
                if (column.FieldName == _fieldName)
                    return column;
            return null;
        }

        public GridColumn ColumnByName(string _name)
        {
            foreach (GridColumn column in List)
                if (column.Name == _name)
                    return column;
            return null;
        }

        internal List<GridColumn> VisibleColumns
        {
            get
            {
                var visible = new List<GridColumn>();
                foreach (GridColumn column in List)
                    if (column.Visible)
                        visible.Add(column);
                visible.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
                return visible;
            }
        }

        protected override void OnInsertComplete(int _index, object _value)
        {
            ((GridColumn)_value).View = m_View;
        }

        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator()
        {
            foreach (GridColumn column in List)
                yield return column;
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn _column, ColumnSortOrder _sortOrder)
        {
            Column = _column;
            SortOrder = _sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : CollectionBase
    {
        public GridColumnSortInfo this[int _index] => (GridColumnSortInfo)List[_index];

        public void Add(GridColumnSortInfo _info)
        {
            _info.Column.SortOrder = _info.SortOrder;
            List.Add(_info);
        }

        public void AddRange(GridColumnSortInfo[] _infos)
        {
            foreach (GridColumnSortInfo info in _infos)
                Add(info);
        }
    }

    public class LayoutViewColumn : GridColumn
    {
        public DevExpress.XtraGrid.Views.Layout.LayoutViewField LayoutViewField { get; set; } = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
        public string CustomizationCaption { get; set; }
    }

    public class LayoutViewColumnCollection : GridColumnCollection
    {
        public LayoutViewColumnCollection(ColumnView _view)
            : base(_view)
        {
        }

        public new LayoutViewColumn this[int _index] => (LayoutViewColumn)List[_index];

        public new LayoutViewColumn this[string _fieldName] => (LayoutViewColumn)ColumnByFieldName(_fieldName);

        public new LayoutViewColumn AddField(string _fieldName)
        {
            var column = new LayoutViewColumn { FieldName = _fieldName, Name = "col" + _fieldName };
            List.Add(column);
            return column;
        }
    }
}
