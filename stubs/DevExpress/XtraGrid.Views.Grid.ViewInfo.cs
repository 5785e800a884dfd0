// Stand-in for DevExpress DevExpress.XtraGrid.Views.Grid.ViewInfo (where a point falls on a grid view).
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnButton, ColumnEdge, RowCell, RowIndicator, Row, EmptyRow }

    public class GridHitInfo
    {
        public GridHitTest HitTest { get; set; }
        public int RowHandle { get; set; } = int.MinValue;
        public GridColumn Column { get; set; }
        public bool InRow { get; set; }
        public bool InColumn { get; set; }
    }
}
