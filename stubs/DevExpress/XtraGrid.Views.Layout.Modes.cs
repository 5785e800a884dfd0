// Stand-in for DevExpress DevExpress.XtraGrid.Views.Layout.Modes (card arrangement: one card per record, one record shown).
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Layout.Modes
{
    public class CardArrangeCache
    {
        internal CardArrangeCache(LayoutView _view)
        {
            int rows = _view.RowCount;
            CanPanVert = rows > 1;
            EmptySpace = new Size(0, -(_view.CardMinSize.Height * System.Math.Max(rows - 1, 0)));
        }

        public bool CanPanVert { get; }
        public Size EmptySpace { get; }
    }
}
