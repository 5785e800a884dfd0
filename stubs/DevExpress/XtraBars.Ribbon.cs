// Stand-in for DevExpress DevExpress.XtraBars.Ribbon (the ribbon shown as a menu strip: one menu per page, its groups' items inside).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Imitates the DevExpress ribbon with plain Windows Forms controls. The ribbon is a MenuStrip
    /// that rebuilds one menu per visible page, holding its visible groups' links split by
    /// separators, whenever pages, groups or links change or EndInit runs. The DevExpress
    /// RibbonControl draws tabbed pages with grouped buttons instead. The gallery is a ListView
    /// refilled from its groups on every change, and the backstage view stays hidden. Settings such
    /// as ColorScheme, RibbonStyle and Minimized are only stored and change nothing on screen.
    /// </summary>
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    public enum RibbonControlColorScheme { Default, Yellow, Blue, Green, Orange, Purple, Red, DarkBlue }

    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }

    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, Office2019, MacOffice, OfficeUniversal }

    public class RibbonPageGroup : Component
    {
        public RibbonPageGroup()
        {
            ItemLinks = new BarItemLinkCollection(() => Page?.Changed());
        }

        public RibbonPageGroup(string _text)
            : this()
        {
            Text = _text;
        }

        public string Name { get; set; }
        public string Text { get; set; } = "";
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public BarItemLinkCollection ItemLinks { get; }
        public RibbonPage Page { get; internal set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
    }

    public class RibbonPageGroupCollection : CollectionBase, IEnumerable<RibbonPageGroup>
    {
        private readonly RibbonPage m_Page;

        internal RibbonPageGroupCollection(RibbonPage _page)
        {
            m_Page = _page;
        }

        public RibbonPageGroup this[int _index] => (RibbonPageGroup)List[_index];

        public void Add(RibbonPageGroup _group)
        {
            List.Add(_group);
        }

        public void AddRange(RibbonPageGroup[] _groups)
        {
            foreach (RibbonPageGroup group in _groups)
                List.Add(group);
        }

        public void Remove(RibbonPageGroup _group)
        {
            List.Remove(_group);
        }

        protected override void OnInsertComplete(int _index, object _value)
        {
            ((RibbonPageGroup)_value).Page = m_Page;
            m_Page.Changed();
        }

        protected override void OnRemoveComplete(int _index, object _value)
        {
            m_Page.Changed();
        }

        IEnumerator<RibbonPageGroup> IEnumerable<RibbonPageGroup>.GetEnumerator()
        {
            foreach (RibbonPageGroup group in List)
                yield return group;
        }
    }

    public class RibbonPage : Component
    {
        private bool m_Visible = true;

        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
        }

        public RibbonPage(string _text)
            : this()
        {
            Text = _text;
        }

        public string Name { get; set; }
        public string Text { get; set; } = "";
        public object Tag { get; set; }
        public bool Visible { get { return m_Visible; } set { m_Visible = value; Changed(); } }
        public RibbonPageGroupCollection Groups { get; }
        public RibbonControl Ribbon { get; internal set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();

        internal void Changed()
        {
            Ribbon?.Rebuild();
        }
    }

    public class RibbonPageCollection : CollectionBase, IEnumerable<RibbonPage>
    {
        private readonly RibbonControl m_Ribbon;

        internal RibbonPageCollection(RibbonControl _ribbon)
        {
            m_Ribbon = _ribbon;
        }

        public RibbonPage this[int _index] => (RibbonPage)List[_index];

        public void Add(RibbonPage _page)
        {
            List.Add(_page);
        }

        public void AddRange(RibbonPage[] _pages)
        {
            foreach (RibbonPage page in _pages)
                List.Add(page);
        }

        public void Remove(RibbonPage _page)
        {
            List.Remove(_page);
        }

        protected override void OnInsertComplete(int _index, object _value)
        {
            ((RibbonPage)_value).Ribbon = m_Ribbon;
            m_Ribbon.Rebuild();
        }

        protected override void OnRemoveComplete(int _index, object _value)
        {
            m_Ribbon.Rebuild();
        }

        IEnumerator<RibbonPage> IEnumerable<RibbonPage>.GetEnumerator()
        {
            foreach (RibbonPage page in List)
                yield return page;
        }
    }

    /// <summary>The ribbon: a MenuStrip with one top menu per visible page.</summary>
    public class RibbonControl : MenuStrip, ISupportInitialize
    {
        private RibbonPage m_SelectedPage;
        private bool m_Initializing;

        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            ExpandCollapseItem = new BarButtonItem();
            SearchEditItem = new BarEditItem();
            Dock = DockStyle.Top;
        }

        public RibbonPageCollection Pages { get; }
        public BarItems Items { get; } = new BarItems();
        public BarButtonItem ExpandCollapseItem { get; }
        public BarEditItem SearchEditItem { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public int MaxItemId { get; set; }
        public RibbonControlColorScheme ColorScheme { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; } = true;
        public DefaultBoolean TransparentEditorsMode { get; set; }
        public RibbonEmptyAreaImageOptions EmptyAreaImageOptions { get; } = new RibbonEmptyAreaImageOptions();
        public BarItemLinkCollection QuickToolbarItemLinks => Toolbar.ItemLinks;
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool Minimized { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public int OptionsMenuMinWidth { get; set; }
        public object ApplicationButtonDropDownControl { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public BarManager Manager { get; } = new BarManager();

        public RibbonPage SelectedPage
        {
            get { return m_SelectedPage ?? (Pages.Count > 0 ? Pages[0] : null); }
            set
            {
                if (m_SelectedPage == value)
                    return;
                m_SelectedPage = value;
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedPageChanged;

        /// <summary>The ribbon is one menu line high, whatever height the designer gave it.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, Math.Max(GetPreferredSize(Size.Empty).Height, 24), specified);
        }

        /// <summary>
        /// Gives an empty hit info for any point in this stub, whereas DevExpress reports the page,
        /// group or item under the point.
        /// </summary>
        public ViewInfo.RibbonHitInfo CalcHitInfo(Point _point)
        {
            return new ViewInfo.RibbonHitInfo();
        }

        public void BeginInit()
        {
            m_Initializing = true;
        }

        public void EndInit()
        {
            m_Initializing = false;
            Rebuild();
        }

        internal void Rebuild()
        {
            if (m_Initializing)
                return;
            Items.Clear();
            foreach (RibbonPage page in Pages)
            {
                if (!page.Visible)
                    continue;
                var menu = new ToolStripMenuItem(page.Text);
                menu.Click += (s, e) => SelectedPage = page;
                foreach (RibbonPageGroup group in page.Groups)
                {
                    if (!group.Visible)
                        continue;
                    if (menu.DropDownItems.Count > 0)
                        menu.DropDownItems.Add(new ToolStripSeparator());
                    foreach (BarItemLink link in group.ItemLinks)
                    {
                        if (link.BeginGroup && menu.DropDownItems.Count > 0)
                            menu.DropDownItems.Add(new ToolStripSeparator());
                        menu.DropDownItems.Add(new BarItemLink(link.Item, link.BeginGroup));
                    }
                }
                base.Items.Add(menu);
            }
        }

    }

    public class RibbonEmptyAreaImageOptions
    {
        public Padding ImagePadding { get; set; }
        public Image Image { get; set; }
    }

    public class RibbonQuickAccessToolbar
    {
        public bool ShowCustomizeItem { get; set; }
        /// <summary>
        /// Links added here are never shown in this stub, unlike the DevExpress quick access
        /// toolbar, which displays them.
        /// </summary>
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
    }

    public class RibbonStatusBar : StatusStrip
    {
        public RibbonControl Ribbon { get; set; }
        /// <summary>
        /// These links are not put into the strip in this stub, so the status bar shows none of
        /// them, whereas the DevExpress status bar displays its item links.
        /// </summary>
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(null);
    }

    public class RibbonForm : XtraForm
    {
        private RibbonControl m_Ribbon;

        public RibbonControl Ribbon
        {
            get { return m_Ribbon; }
            set { m_Ribbon = value; }
        }

        public RibbonStatusBar StatusBar { get; set; }
    }

    public class GalleryItem
    {
        public GalleryItem()
        {
        }

        public GalleryItem(Image _image, string _caption, string _description)
        {
            ImageOptions.Image = _image;
            Caption = _caption;
            Description = _description;
        }

        public string Caption { get; set; }
        public string Description { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public object Value { get; set; }
        public bool Checked { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
    }

    public class GalleryItemCollection : CollectionBase, IEnumerable<GalleryItem>
    {
        private readonly GalleryItemGroup m_Group;

        internal GalleryItemCollection(GalleryItemGroup _group)
        {
            m_Group = _group;
        }

        public GalleryItem this[int _index] => (GalleryItem)List[_index];

        public void Add(GalleryItem _item)
        {
            List.Add(_item);
        }

        public void AddRange(GalleryItem[] _items)
        {
            foreach (GalleryItem item in _items)
                List.Add(item);
        }

        public void Remove(GalleryItem _item)
        {
            List.Remove(_item);
        }

        protected override void OnInsertComplete(int _index, object _value) { m_Group.Changed(); }
        protected override void OnRemoveComplete(int _index, object _value) { m_Group.Changed(); }
        protected override void OnClearComplete() { m_Group.Changed(); }

        IEnumerator<GalleryItem> IEnumerable<GalleryItem>.GetEnumerator()
        {
            foreach (GalleryItem item in List)
                yield return item;
        }
    }

    public class GalleryItemGroup
    {
        public GalleryItemGroup()
        {
            Items = new GalleryItemCollection(this);
        }

        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public GalleryItemCollection Items { get; }
        internal GalleryControlGallery Gallery { get; set; }

        internal void Changed()
        {
            Gallery?.Changed();
        }
    }

    public class GalleryItemGroupCollection : CollectionBase, IEnumerable<GalleryItemGroup>
    {
        private readonly GalleryControlGallery m_Gallery;

        internal GalleryItemGroupCollection(GalleryControlGallery _gallery)
        {
            m_Gallery = _gallery;
        }

        protected override void OnInsertComplete(int _index, object _value)
        {
            ((GalleryItemGroup)_value).Gallery = m_Gallery;
            m_Gallery.Changed();
        }

        protected override void OnRemoveComplete(int _index, object _value) { m_Gallery.Changed(); }
        protected override void OnClearComplete() { m_Gallery.Changed(); }

        public GalleryItemGroup this[int _index] => (GalleryItemGroup)List[_index];

        public void Add(GalleryItemGroup _group)
        {
            List.Add(_group);
        }

        public void AddRange(GalleryItemGroup[] _groups)
        {
            foreach (GalleryItemGroup group in _groups)
                List.Add(group);
        }

        IEnumerator<GalleryItemGroup> IEnumerable<GalleryItemGroup>.GetEnumerator()
        {
            foreach (GalleryItemGroup group in List)
                yield return group;
        }
    }

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem _item)
        {
            Item = _item;
        }

        public GalleryItem Item { get; }
    }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class GalleryControlGallery
    {
        private readonly GalleryControl m_Control;

        internal GalleryControlGallery(GalleryControl _control)
        {
            m_Control = _control;
            Groups = new GalleryItemGroupCollection(this);
        }

        internal void Changed()
        {
            m_Control.Fill();
        }

        public GalleryItemGroupCollection Groups { get; }
        public bool ShowItemText { get; set; }
        public Gallery.ItemCheckMode ItemCheckMode { get; set; }
        public Gallery.CheckDrawMode CheckDrawMode { get; set; }
        public Gallery.ShowScrollBar ShowScrollBar { get; set; }
        public Gallery.GalleryItemAutoSizeMode ItemAutoSizeMode { get; set; }
        public Locations ItemImageLocation { get; set; }
        public DevExpress.Utils.Drawing.ImageLayoutMode ItemImageLayout { get; set; }
        public Size ImageSize { get; set; }
        /// <summary>
        /// ColumnCount and the other layout settings here are only stored in this stub, since the
        /// ListView arranges items itself, whereas the DevExpress gallery lays out its items by
        /// them.
        /// </summary>
        public int ColumnCount { get; set; }
        public Color BackColor { get; set; }
        public bool AllowHtmlText { get; set; }
        public object Images { get; set; }

        public event GalleryItemClickEventHandler ItemClick;
        public event GalleryItemClickEventHandler ItemDoubleClick;

        internal List<GalleryItem> GetAllItems()
        {
            var items = new List<GalleryItem>();
            foreach (GalleryItemGroup group in Groups)
                foreach (GalleryItem item in group.Items)
                    items.Add(item);
            return items;
        }

        internal void SetItemCheck(GalleryItem _item, bool _checked)
        {
            if (_checked && ItemCheckMode != Gallery.ItemCheckMode.Multiple && ItemCheckMode != Gallery.ItemCheckMode.None)
                foreach (GalleryItem other in GetAllItems())
                    other.Checked = false;
            _item.Checked = _checked;
        }

        internal void RaiseItemClick(object _sender, GalleryItem _item, bool _double)
        {
            if (ItemCheckMode != Gallery.ItemCheckMode.None)
                SetItemCheck(_item, ItemCheckMode == Gallery.ItemCheckMode.SingleCheck || ItemCheckMode == Gallery.ItemCheckMode.Multiple ? !_item.Checked : true);
            (_double ? ItemDoubleClick : ItemClick)?.Invoke(_sender, new GalleryItemClickEventArgs(_item));
        }
    }

    /// <summary>A gallery of items: a list view of the groups' items with their images, caption and description; a click checks and raises the item's events.</summary>
    public class GalleryControl : ListView, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public GalleryControl()
        {
            View = View.LargeIcon;
            MultiSelect = false;
            HideSelection = false;
            Gallery = new GalleryControlGallery(this);
        }

        public GalleryControlGallery Gallery { get; }
        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();
        public string ToolTip { get; set; }

        internal void Fill()
        {
            BeginUpdate();
            Items.Clear();
            Groups.Clear();
            var images = new ImageList { ImageSize = Gallery.ImageSize.IsEmpty ? new Size(48, 48) : Gallery.ImageSize, ColorDepth = ColorDepth.Depth32Bit };
            foreach (GalleryItemGroup group in Gallery.Groups)
            {
                if (!group.Visible)
                    continue;
                var shownGroup = new ListViewGroup(group.Caption ?? "");
                Groups.Add(shownGroup);
                foreach (GalleryItem item in group.Items)
                {
                    if (!item.Visible)
                        continue;
                    var shown = new ListViewItem(Gallery.ShowItemText ? ((item.Caption ?? "") + " " + (item.Description ?? "")).Trim() : "", shownGroup) { Tag = item, ToolTipText = item.Hint ?? item.Description };
                    if (item.Image != null)
                    {
                        images.Images.Add(item.Image);
                        shown.ImageIndex = images.Images.Count - 1;
                    }
                    shown.Selected = item.Checked;
                    Items.Add(shown);
                }
            }
            LargeImageList = images;
            if (!Gallery.BackColor.IsEmpty)
                BackColor = Gallery.BackColor;
            EndUpdate();
        }

        public ViewInfo.RibbonHitInfo CalcHitInfo(Point _point)
        {
            var item = GetItemAt(_point.X, _point.Y)?.Tag as GalleryItem;
            return new ViewInfo.RibbonHitInfo { HitTest = item != null ? ViewInfo.RibbonHitTest.GalleryItem : ViewInfo.RibbonHitTest.None, GalleryItem = item };
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (GetItemAt(e.X, e.Y)?.Tag is GalleryItem item)
                Gallery.RaiseItemClick(this, item, false);
            base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (GetItemAt(e.X, e.Y)?.Tag is GalleryItem item)
                Gallery.RaiseItemClick(this, item, true);
            base.OnMouseDoubleClick(e);
        }
    }

    /// <summary>The gallery's client area: the gallery control itself shows the items, so this stays hidden.</summary>
    public class GalleryControlClient : Control
    {
        public GalleryControlClient()
        {
            Visible = false;
        }

        public GalleryControl GalleryControl { get; set; }
    }
    /// <summary>The backstage view: hidden (the ribbon's application menu is not shown).</summary>
    public class BackstageViewControl : Control, ISupportInitialize
    {
        public BackstageViewControl()
        {
            Visible = false;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public RibbonControl Ribbon { get; set; }
        public Control OwnerControl { get; set; }
        public RibbonControlColorScheme ColorScheme { get; set; }
        public bool VisibleInDesignTime { get; set; }
        public List<BackstageViewTabItem> Items { get; } = new List<BackstageViewTabItem>();
        public BackstageViewTabItem SelectedTab { get; set; }
    }

    public class BackstageViewTabItem : Component
    {
        public string Caption { get; set; }
        public string Name { get; set; }
        public BackstageViewClientControl ContentControl { get; set; }
        public bool Selected { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
    }

    public class BackstageViewClientControl : Panel
    {
    }
}
