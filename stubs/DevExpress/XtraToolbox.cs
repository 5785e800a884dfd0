// Stand-in for DevExpress DevExpress.XtraToolbox (a toolbox of items in groups, shown as a list; items can be dragged out).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraToolbox
{
    public enum ToolboxHitTest { None, Item, Group }

    public enum ToolboxItemViewModeEx { Default, VerticalWithSmallImage, VerticalWithLargeImage, IconsOnly }

    public class ToolboxItemImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class ToolboxItem
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public string BeginGroupCaption { get; set; }
        public ToolboxItemImageOptions ImageOptions { get; } = new ToolboxItemImageOptions();

        public override string ToString()
        {
            return Caption ?? Name ?? "";
        }
    }

    public class ToolboxGroup
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public List<ToolboxItem> Items { get; } = new List<ToolboxItem>();
        public bool Visible { get; set; } = true;
    }

    public class ToolboxOptionsView
    {
        public DevExpress.XtraBars.Navigation.ScrollBarMode ScrollBarMode { get; set; }
        public bool ShowMenuButton { get; set; } = true;
        public string MenuButtonCaption { get; set; }
        public ToolboxItemViewModeEx MenuButtonViewMode { get; set; }
        public bool ShowSearchPanel { get; set; }
        public Size ItemImageSize { get; set; }
    }

    public class ToolboxOptionsMinimizing
    {
        public bool AllowMinimizing { get; set; } = true;
    }

    public class ToolboxItemInfo
    {
        internal ToolboxItemInfo(ToolboxItem _item)
        {
            Item = _item;
        }

        public ToolboxItem Item { get; }
    }

    public class ToolboxHitInfo
    {
        public ToolboxHitTest HitTest { get; set; }
        public ToolboxItemInfo ItemInfo { get; set; }

    }

    public class ToolboxDragItemStartEventArgs : EventArgs
    {
        public ToolboxDragItemStartEventArgs(IEnumerable<ToolboxItem> _items)
        {
            Items = new List<ToolboxItem>(_items);
        }

        public List<ToolboxItem> Items { get; }
        public bool Cancel { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void ToolboxDragItemStartEventHandler(object sender, ToolboxDragItemStartEventArgs e);

    public class ToolboxDragItemMoveEventArgs : EventArgs
    {
        public ToolboxDragItemMoveEventArgs(IEnumerable<ToolboxItem> _items, Point _location)
        {
            Items = new List<ToolboxItem>(_items);
            Location = _location;
        }

        public List<ToolboxItem> Items { get; }
        public Point Location { get; }
        public DragDropEffects Effect { get; set; } = DragDropEffects.Copy;
    }

    public delegate void ToolboxDragItemMoveEventHandler(object sender, ToolboxDragItemMoveEventArgs e);

    public class ToolboxDragItemDropEventArgs : EventArgs
    {
        public ToolboxDragItemDropEventArgs(IEnumerable<ToolboxItem> _items, Point _location)
        {
            Items = new List<ToolboxItem>(_items);
            Location = _location;
        }

        public List<ToolboxItem> Items { get; }
        public Point Location { get; }
        public bool Handled { get; set; }
    }

    public delegate void ToolboxDragItemDropEventHandler(object sender, ToolboxDragItemDropEventArgs e);

    /// <summary>The toolbox: its groups' items in a list; dragging an item raises the drag events.</summary>
    public class ToolboxControl : ListBox
    {
        private ToolboxGroup m_SelectedGroup;

        public List<ToolboxGroup> Groups { get; } = new List<ToolboxGroup>();
        public ToolboxOptionsView OptionsView { get; } = new ToolboxOptionsView();
        public ToolboxOptionsMinimizing OptionsMinimizing { get; } = new ToolboxOptionsMinimizing();
        public string Caption { get; set; }
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public int SelectedGroupIndex { get { return Groups.IndexOf(SelectedGroup); } set { SelectedGroup = value >= 0 && value < Groups.Count ? Groups[value] : null; } }

        public ToolboxGroup SelectedGroup
        {
            get { return m_SelectedGroup ?? (Groups.Count > 0 ? Groups[0] : null); }
            set
            {
                m_SelectedGroup = value;
                Items.Clear();
                if (value != null)
                    foreach (ToolboxItem item in value.Items)
                        if (item.Visible)
                            Items.Add(item);
            }
        }

        /// <summary>
        /// None of these three events is raised anywhere in this stub, unlike DevExpress, which
        /// raises them as the user drags toolbox items.
        /// </summary>
        public event ToolboxDragItemStartEventHandler DragItemStart;
        public event ToolboxDragItemMoveEventHandler DragItemMove;
        public event ToolboxDragItemDropEventHandler DragItemDrop;

        public ToolboxHitInfo CalcHitInfo(Point _point)
        {
            int index = IndexFromPoint(_point);
            // Reports only Item or None, never Group, because the list shows no group captions,
            // unlike DevExpress, which also reports a hit on a group caption.
            return new ToolboxHitInfo { HitTest = index >= 0 ? ToolboxHitTest.Item : ToolboxHitTest.None, ItemInfo = index >= 0 ? new ToolboxItemInfo((ToolboxItem)Items[index]) : null };
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            SelectedGroup = SelectedGroup;
        }
    }
}
