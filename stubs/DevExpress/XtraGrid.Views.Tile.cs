// Stand-in for DevExpress DevExpress.XtraGrid.Views.Tile (the tile view over the grid's data).
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileView : ColumnView
    {
    }
}

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewItemElement : DevExpress.XtraEditors.TileItemElement
    {
    }
}
