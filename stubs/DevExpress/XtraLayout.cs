// Stand-in for DevExpress DevExpress.XtraLayout (layout items and their custom draw event).
using System;
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public AppearanceObject PaintAppearanceItemCaption { get; } = new AppearanceObject();
    }

    public class ItemCustomDrawEventArgs : EventArgs
    {
        public ItemCustomDrawEventArgs(BaseLayoutItem _item)
        {
            Item = _item;
        }

        public BaseLayoutItem Item { get; }
        public bool Handled { get; set; }
    }

}
