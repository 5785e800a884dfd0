// Stand-in for DevExpress DevExpress.XtraVerticalGrid.Rows (rows of a vertical grid: caption, editor, value or bound field).
using System.Collections;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        private object m_Value;

        internal RowProperties(BaseRow _row)
        {
            Row = _row;
        }

        public BaseRow Row { get; }
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public bool ReadOnly { get; set; }
        public RepositoryItem RowEdit { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public string ToolTip { get; set; }
        public object ImageIndex { get; set; }

        /// <summary>The row's value: the focused record's field when the grid is bound and the row names a field, else the value set.</summary>
        public object Value
        {
            get
            {
                var grid = Row.OwnerGrid;
                if (grid != null && !string.IsNullOrEmpty(FieldName) && grid.HasRecord)
                    return grid.GetCellValue(Row, grid.FocusedRecord);
                return m_Value;
            }
            set
            {
                var grid = Row.OwnerGrid;
                if (grid != null && !string.IsNullOrEmpty(FieldName) && grid.HasRecord)
                    grid.SetCellValue(Row, grid.FocusedRecord, value);
                else
                    m_Value = value;
                grid?.ShowRowValue(Row);
            }
        }

        public string GetDisplayText()
        {
            return RowEdit != null ? RowEdit.GetDisplayText(Value) : Format.GetDisplayText(Value);
        }
    }

    public class RowHeaderInfo
    {
        public AppearanceObject Style { get; } = new AppearanceObject();
    }

    public class BaseRow
    {
        internal BaseRow()
        {
            Properties = new RowProperties(this);
            ChildRows = new VGridRows(this);
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Expanded { get; set; } = true;
        public int Height { get; set; } = -1;
        public bool Enabled { get; set; } = true;
        public RowProperties Properties { get; }
        public VGridRows ChildRows { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public RowHeaderInfo HeaderInfo { get; } = new RowHeaderInfo();
        public BaseRow ParentRow { get; internal set; }
        internal VGridControlBase OwnerGrid { get; set; }
        public VGridControl Grid => OwnerGrid as VGridControl;
        public bool HasChildren => ChildRows.Count > 0;

        public int Index => ParentRow != null ? ParentRow.ChildRows.IndexOf(this) : OwnerGrid?.Rows.IndexOf(this) ?? -1;
    }

    public class EditorRow : BaseRow
    {
        public EditorRow()
        {
        }

        public EditorRow(string _fieldName)
        {
            Properties.FieldName = _fieldName;
            Properties.Caption = _fieldName;
        }
    }

    public class CategoryRow : BaseRow
    {
        public CategoryRow()
        {
        }

        public CategoryRow(string _caption)
        {
            Properties.Caption = _caption;
        }
    }

    public class VGridRows : CollectionBase, IEnumerable<BaseRow>
    {
        private readonly BaseRow m_Parent;

        internal VGridRows(BaseRow _parent)
        {
            m_Parent = _parent;
        }

        internal VGridControlBase Grid { get; set; }

        public BaseRow this[int _index] => (BaseRow)List[_index];

        public BaseRow this[string _name]
        {
            get
            {
                foreach (BaseRow row in List)
                    if (row.Name == _name)
                        return row;
                return null;
            }
        }

        public int Add(BaseRow _row)
        {
            return List.Add(_row);
        }

        public void AddRange(BaseRow[] _rows)
        {
            foreach (BaseRow row in _rows)
                List.Add(row);
        }

        public void Insert(int _index, BaseRow _row)
        {
            List.Insert(_index, _row);
        }

        public void Insert(BaseRow _row, int _index)
        {
            List.Insert(_index, _row);
        }

        public void Remove(BaseRow _row)
        {
            List.Remove(_row);
        }

        public int IndexOf(BaseRow _row)
        {
            return List.IndexOf(_row);
        }

        public bool Contains(BaseRow _row)
        {
            return List.Contains(_row);
        }

        private VGridControlBase OwnerGrid => m_Parent != null ? m_Parent.OwnerGrid : Grid;

        private void Attach(BaseRow _row, VGridControlBase _grid)
        {
            _row.OwnerGrid = _grid;
            foreach (BaseRow child in _row.ChildRows)
                Attach(child, _grid);
        }

        protected override void OnInsertComplete(int _index, object _value)
        {
            var row = (BaseRow)_value;
            row.ParentRow = m_Parent;
            Attach(row, OwnerGrid);
            OwnerGrid?.RowsChanged();
        }

        protected override void OnRemoveComplete(int _index, object _value)
        {
            OwnerGrid?.RowsChanged();
        }

        protected override void OnClearComplete()
        {
            OwnerGrid?.RowsChanged();
        }

        IEnumerator<BaseRow> IEnumerable<BaseRow>.GetEnumerator()
        {
            foreach (BaseRow row in List)
                yield return row;
        }
    }
}
