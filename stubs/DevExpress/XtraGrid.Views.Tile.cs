// Stand-in for DevExpress DevExpress.XtraGrid.Views.Tile (the tile view over the grid's data).
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileViewOptionsTiles
    {
        public Size ItemSize { get; set; }
        public int ColumnCount { get; set; }
        public DevExpress.XtraEditors.TileItemBorderVisibility ItemBorderVisibility { get; set; }
        public DevExpress.Utils.HorzAlignment HorizontalContentAlignment { get; set; }
    }

    public class TileView : ColumnView
    {
        public TileViewOptionsTiles OptionsTiles { get; } = new TileViewOptionsTiles();
        public List<TileViewItemElement> TileTemplate { get; } = new List<TileViewItemElement>();
    }

    public class TileViewItemElement : DevExpress.XtraEditors.TileItemElement
    {
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; set; }
    }
}
