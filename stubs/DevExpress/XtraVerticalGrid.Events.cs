// Stand-in for DevExpress DevExpress.XtraVerticalGrid.Events (vertical grid events).
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events
{
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(BaseRow _row, BaseRow _oldRow)
        {
            Row = _row;
            OldRow = _oldRow;
        }

        public BaseRow Row { get; }
        public BaseRow OldRow { get; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(BaseRow _row)
        {
            Row = _row;
        }

        public BaseRow Row { get; }
    }

    public class CellValueChangedEventArgs : RowEventArgs
    {
        public CellValueChangedEventArgs(BaseRow _row, int _recordIndex, object _value)
            : base(_row)
        {
            RecordIndex = _recordIndex;
            Value = _value;
        }

        public int RecordIndex { get; }
        public object Value { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomRowCellEditEventArgs : RowEventArgs
    {
        public GetCustomRowCellEditEventArgs(BaseRow _row, int _recordIndex, RepositoryItem _item)
            : base(_row)
        {
            RecordIndex = _recordIndex;
            RepositoryItem = _item;
        }

        public int RecordIndex { get; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void GetCustomRowCellEditEventHandler(object sender, GetCustomRowCellEditEventArgs e);

    public class CustomDrawRowValueCellEventArgs : RowEventArgs
    {
        public CustomDrawRowValueCellEventArgs(BaseRow _row, Graphics _graphics, Rectangle _bounds, object _value, string _text)
            : base(_row)
        {
            Graphics = _graphics;
            Bounds = _bounds;
            CellValue = _value;
            CellText = _text;
            Cache = new DevExpress.Utils.Drawing.GraphicsCache(_graphics);
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public object CellValue { get; }
        public string CellText { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public bool Handled { get; set; }
        /// <summary>
        /// RecordIndex is always 0 in this stub, unlike DevExpress, which gives the index of the
        /// record whose cell is being drawn.
        /// </summary>
        public int RecordIndex => 0;
    }

    public delegate void CustomDrawRowValueCellEventHandler(object sender, CustomDrawRowValueCellEventArgs e);

    public class RowChangedEventArgs : RowEventArgs
    {
        public RowChangedEventArgs(BaseRow _row, RowChangeTypeEnum _changeType)
            : base(_row)
        {
            ChangeType = _changeType;
        }

        public RowChangeTypeEnum ChangeType { get; }
    }

    public delegate void RowChangedEventHandler(object sender, RowChangedEventArgs e);

    public class StartDragRowEventArgs : RowEventArgs
    {
        public StartDragRowEventArgs(BaseRow _row)
            : base(_row)
        {
        }

    }

    public delegate void StartDragRowEventHandler(object sender, StartDragRowEventArgs e);
}
