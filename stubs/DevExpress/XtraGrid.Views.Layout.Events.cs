// Stand-in for DevExpress DevExpress.XtraGrid.Views.Layout.Events (card view events).
using System;

namespace DevExpress.XtraGrid.Views.Layout.Events
{
    public class LayoutViewVisibleRecordIndexChangedEventArgs : EventArgs
    {
        public LayoutViewVisibleRecordIndexChangedEventArgs(int _prevVisibleRecordIndex, int _visibleRecordIndex)
        {
            PrevVisibleRecordIndex = _prevVisibleRecordIndex;
            VisibleRecordIndex = _visibleRecordIndex;
        }

        public int PrevVisibleRecordIndex { get; }
        public int VisibleRecordIndex { get; }
    }

    public delegate void LayoutViewVisibleRecordIndexChangedEventHandler(object sender, LayoutViewVisibleRecordIndexChangedEventArgs e);
}
