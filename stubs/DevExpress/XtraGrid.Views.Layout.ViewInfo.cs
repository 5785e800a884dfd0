// Stand-in for DevExpress DevExpress.XtraGrid.Views.Layout.ViewInfo (the card view's areas and scrolling of its card area).
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout.Modes;

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    public class LayoutViewRects
    {
        public Rectangle CardsRect { get; set; }
    }

    internal class LayoutManager
    {
        private CardArrangeCache ArrangeCache;

        internal LayoutManager(LayoutView _view)
        {
            ArrangeCache = new CardArrangeCache(_view);
        }
    }

    public class LayoutViewInfo : BaseViewInfo
    {
        private LayoutManager layoutManager;

        public LayoutViewInfo(LayoutView _view)
            : base(_view)
        {
            layoutManager = new LayoutManager(_view);
            ViewRects.CardsRect = _view.GridControl?.ClientRectangle ?? Rectangle.Empty;
        }

        public LayoutViewRects ViewRects { get; } = new LayoutViewRects();

        /// <summary>Moves the shown record by the given number of steps.</summary>
        public void PanCardArea(int _dx, int _dy)
        {
            var view = (LayoutView)View;
            int step = _dx != 0 ? _dx : _dy;
            int index = view.VisibleRecordIndex + (step > 0 ? 1 : step < 0 ? -1 : 0);
            if (index >= 0 && index < view.RowCount)
                view.VisibleRecordIndex = index;
        }
    }
}
