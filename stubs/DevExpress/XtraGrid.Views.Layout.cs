// Stand-in for DevExpress DevExpress.XtraGrid.Views.Layout (the card view: one record per card over the grid's data).
using System;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutViewOptionsView
    {
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowViewCaption { get; set; }
        public bool ShowCardLines { get; set; } = true;
    }

    public class LayoutViewOptionsPrint
    {
        public bool PrintCardCaption { get; set; } = true;
    }

    public class LayoutViewOptionsBehavior : ColumnViewOptionsBehavior
    {
    }

    public class LayoutFieldImageOptions
    {
        public System.Drawing.ContentAlignment Alignment { get; set; }
        public Image Image { get; set; }
    }

    public class CardCaptionImageOptions
    {
        public bool Visible { get; set; } = true;
        public Image Image { get; set; }
    }

    public class OptionsItemText
    {
        public int TextToControlDistance { get; set; }
    }

    public class LayoutViewField : DevExpress.XtraLayout.BaseLayoutItem
    {
        public Size Size { get; set; }
        public Point Location { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public int EditorPreferredWidth { get; set; }
        public int Width { get { return Size.Width; } set { Size = new Size(value, Size.Height); } }
        public Size MinSize { get; set; }
        public bool StartNewLine { get; set; }
        public LayoutFieldImageOptions ImageOptions { get; } = new LayoutFieldImageOptions();

    }
    public class LayoutViewCard : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public CardCaptionImageOptions CaptionImageOptions { get; } = new CardCaptionImageOptions();
        public string CustomizationFormText { get; set; }
        public GroupElementLocation HeaderButtonsLocation { get; set; }
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public System.Collections.Generic.List<DevExpress.XtraLayout.BaseLayoutItem> Items { get; } = new System.Collections.Generic.List<DevExpress.XtraLayout.BaseLayoutItem>();
    }

    public class LayoutView : ColumnView
    {
        private int m_VisibleRecordIndex;

        public LayoutView()
        {
        }

        protected override DevExpress.XtraGrid.Columns.GridColumnCollection CreateColumnCollection()
        {
            return new DevExpress.XtraGrid.Columns.LayoutViewColumnCollection(this);
        }

        public new DevExpress.XtraGrid.Columns.LayoutViewColumnCollection Columns => (DevExpress.XtraGrid.Columns.LayoutViewColumnCollection)base.Columns;
        public int DetailHeight { get; set; }

        public void ShowCustomizationForm()
        {
        }

        public LayoutView(GridControl _grid)
        {
            GridControl = _grid;
        }

        public LayoutViewOptionsView OptionsView { get; } = new LayoutViewOptionsView();
        public LayoutViewOptionsPrint OptionsPrint { get; } = new LayoutViewOptionsPrint();
        public LayoutViewOptionsBehavior OptionsBehavior { get; } = new LayoutViewOptionsBehavior();
        public LayoutViewCard TemplateCard { get; set; }
        public System.Collections.Generic.List<DevExpress.XtraLayout.BaseLayoutItem> HiddenItems { get; } = new System.Collections.Generic.List<DevExpress.XtraLayout.BaseLayoutItem>();
        public Size CardMinSize { get; set; }

        public int VisibleRecordIndex
        {
            get { return m_VisibleRecordIndex; }
            set
            {
                if (m_VisibleRecordIndex == value)
                    return;
                int previous = m_VisibleRecordIndex;
                m_VisibleRecordIndex = value;
                VisibleRecordIndexChanged?.Invoke(this, new Events.LayoutViewVisibleRecordIndexChangedEventArgs(previous, value));
            }
        }

        public event Events.LayoutViewVisibleRecordIndexChangedEventHandler VisibleRecordIndexChanged;
        public event EventHandler Layout;

        public override BaseViewInfo GetViewInfo()
        {
            return new ViewInfo.LayoutViewInfo(this);
        }
    }
}
