// Stand-in for DevExpress DevExpress.XtraGrid.Views.Layout.ViewInfo (the card view's scrolling of its card area).
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    public class LayoutViewInfo : BaseViewInfo
    {
        public LayoutViewInfo(LayoutView _view)
            : base(_view)
        {
        }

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
