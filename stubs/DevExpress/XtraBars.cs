// Stand-in for DevExpress DevExpress.XtraBars (bar items shown through ToolStrip menu items; popup menus are ContextMenuStrips).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Imitates DevExpress bar items with ToolStrip menu items. Each BarItemLink is a
    /// ToolStripMenuItem that registers with its item and copies its caption, image, enabled state,
    /// visibility, check state and hint on every Refresh. It also passes clicks back to the item's
    /// OnClick, where check items toggle before ItemClick fires. Popup menus are ContextMenuStrips
    /// rebuilt from their links when the link list has changed. BarManager only holds items and
    /// settings and docks or draws no bars, unlike the DevExpress BarManager.
    /// </summary>
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    public enum BarLinkUserDefines { None, Caption, PaintStyle, Width }

    public enum CheckBoxVisibility { None, BeforeText, AfterText }

    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }

    public class BarShortcut
    {
        public BarShortcut(Keys _keys)
        {
            Key = _keys;
        }

        public Keys Key { get; }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public int ImageIndex { get; set; } = -1;
        public DefaultBoolean AllowGlyphSkinning { get; set; }
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem _item, BarItemLink _link)
        {
            Item = _item;
            Link = _link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A command of a bar, menu or ribbon; every place it is linked shows it as a menu item.</summary>
    public class BarItem : Component
    {
        private string m_Caption = "";
        private bool m_Enabled = true;
        private BarItemVisibility m_Visibility;
        internal readonly List<BarItemLink> m_Links = new List<BarItemLink>();

        public string Caption { get { return m_Caption; } set { m_Caption = value ?? ""; Refresh(); } }
        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; Refresh(); } }
        public BarItemVisibility Visibility { get { return m_Visibility; } set { m_Visibility = value; Refresh(); } }
        public string Name { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
        public Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public BarManager Manager { get; set; }
        public int Width { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public bool CausesValidation { get; set; }
        public bool AllowHtmlText { get; set; }

        public Image Image { get { return ImageOptions.Image; } set { ImageOptions.Image = value; Refresh(); } }
        public Image LargeImage { get { return ImageOptions.LargeImage; } set { ImageOptions.LargeImage = value; } }

        public IEnumerable<BarItemLink> Links => m_Links;

        public event ItemClickEventHandler ItemClick;

        internal virtual void OnClick(BarItemLink _link)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, _link));
        }

        public void Refresh()
        {
            foreach (BarItemLink link in m_Links)
                link.Update();
        }

        internal virtual bool IsChecked => false;

        internal virtual IEnumerable<BarItemLink> SubLinks => null;
    }

    public class BarButtonItem : BarItem
    {
        private bool m_Down;

        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager _manager, string _caption)
        {
            Manager = _manager;
            Caption = _caption;
        }

        public BarButtonStyle ButtonStyle { get; set; }
        public Control DropDownControl { get; set; }
        public bool ActAsDropDown { get; set; }
        public int GroupIndex { get; set; }

        public bool Down
        {
            get { return m_Down; }
            set
            {
                if (m_Down == value)
                    return;
                m_Down = value;
                Refresh();
                DownChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        public event ItemClickEventHandler DownChanged;

        internal override bool IsChecked => m_Down;

        internal override void OnClick(BarItemLink _link)
        {
            if (ButtonStyle == BarButtonStyle.Check)
                Down = GroupIndex == 0 ? !Down : true;
            base.OnClick(_link);
        }

        internal override IEnumerable<BarItemLink> SubLinks => ButtonStyle == BarButtonStyle.DropDown && DropDownControl is PopupMenu menu ? menu.ItemLinks : null;
    }

    public class BarCheckItem : BarItem
    {
        private bool m_Checked;

        public BarCheckItem()
        {
        }

        public BarCheckItem(BarManager _manager, bool _checked)
        {
            Manager = _manager;
            m_Checked = _checked;
        }

        public int GroupIndex { get; set; }
        public CheckBoxVisibility CheckBoxVisibility { get; set; }

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked == value)
                    return;
                m_Checked = value;
                Refresh();
                CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
            }
        }

        public bool BindableChecked { get { return Checked; } set { Checked = value; } }

        public event ItemClickEventHandler CheckedChanged;

        internal override bool IsChecked => m_Checked;

        internal override void OnClick(BarItemLink _link)
        {
            Checked = GroupIndex == 0 ? !Checked : true;
            base.OnClick(_link);
        }
    }

    public class BarToggleSwitchItem : BarCheckItem
    {
    }

    public class BarStaticItem : BarItem
    {
        public System.Drawing.StringAlignment TextAlignment { get; set; }
        public bool AutoSize { get; set; }
    }

    public class BarHeaderItem : BarItem
    {
    }

    /// <summary>
    /// Shows only as a menu item with its caption in this stub. The repository editor is never
    /// created, so EditValue changes only from code, and ShowingEditor and HiddenEditor never fire,
    /// whereas DevExpress places an in-place editor in the bar.
    /// </summary>
    public class BarEditItem : BarItem
    {
        private object m_EditValue;

        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; }

        public object EditValue
        {
            get { return m_EditValue; }
            set
            {
                if (Equals(m_EditValue, value))
                    return;
                m_EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;
        public event EventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
    }

    public class BarLinkContainerItem : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }

        public BarLinkContainerItem()
        {
            ItemLinks = new BarItemLinkCollection(null);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        internal override IEnumerable<BarItemLink> SubLinks => ItemLinks;
    }

    public class BarSubItem : BarLinkContainerItem
    {
        public BarSubItem()
        {
        }

        public BarSubItem(BarManager _manager, string _caption)
        {
            Manager = _manager;
            Caption = _caption;
        }
    }

    public class BarButtonGroup : BarLinkContainerItem
    {
    }

    /// <summary>One placement of a bar item: a ToolStrip menu item that shows and clicks its item.</summary>
    public class BarItemLink : ToolStripMenuItem
    {
        public BarItemLink(BarItem _item, bool _beginGroup)
        {
            Item = _item;
            BeginGroup = _beginGroup;
            _item.m_Links.Add(this);
            Update();
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public string Caption { get { return Item.Caption; } }

        internal void Update()
        {
            Text = Item.Caption;
            Image = Item.ImageOptions.Image ?? Item.ImageOptions.LargeImage;
            Enabled = Item.Enabled;
            Available = Item.Visibility == BarItemVisibility.Always || Item.Visibility == BarItemVisibility.OnlyInRuntime;
            Checked = Item.IsChecked;
            ToolTipText = Item.Hint;
            var sub = Item.SubLinks;
            if (sub != null)
            {
                DropDownItems.Clear();
                foreach (BarItemLink link in sub)
                {
                    var copy = new BarItemLink(link.Item, link.BeginGroup);
                    if (copy.BeginGroup && DropDownItems.Count > 0)
                        DropDownItems.Add(new ToolStripSeparator());
                    DropDownItems.Add(copy);
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Item.Enabled && (Item.SubLinks == null || Item is BarButtonItem))
                Item.OnClick(this);
        }
    }

    public class BarItemLinkCollection : ReadOnlyCollectionBase, IEnumerable<BarItemLink>
    {
        private readonly Action m_Changed;

        internal BarItemLinkCollection(Action _changed)
        {
            m_Changed = _changed;
        }

        public BarItemLink this[int _index] => (BarItemLink)InnerList[_index];

        public BarItemLink Add(BarItem _item)
        {
            return Add(_item, false);
        }

        public BarItemLink Add(BarItem _item, bool _beginGroup)
        {
            var link = new BarItemLink(_item, _beginGroup);
            InnerList.Add(link);
            m_Changed?.Invoke();
            return link;
        }

        /// <summary>
        /// The key tip is ignored in this stub, whereas DevExpress assigns it to the new link.
        /// </summary>
        public BarItemLink Add(BarItem _item, string _keyTip)
        {
            return Add(_item, false);
        }

        public void Remove(BarItem _item)
        {
            for (int i = InnerList.Count - 1; i >= 0; i--)
                if (this[i].Item == _item)
                {
                    _item.m_Links.Remove(this[i]);
                    InnerList.RemoveAt(i);
                }
            m_Changed?.Invoke();
        }

        public void Clear()
        {
            foreach (BarItemLink link in InnerList)
                link.Item.m_Links.Remove(link);
            InnerList.Clear();
            m_Changed?.Invoke();
        }

        IEnumerator<BarItemLink> IEnumerable<BarItemLink>.GetEnumerator()
        {
            foreach (BarItemLink link in InnerList)
                yield return link;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem _item)
            : this(_item, false)
        {
        }

        public LinkPersistInfo(BarItem _item, bool _beginGroup)
        {
            Item = _item;
            BeginGroup = _beginGroup;
        }

        /// <summary>
        /// The user-define flags and the visible flag are dropped in this stub, whereas DevExpress
        /// keeps them with the link info.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines _userDefine, bool _visible, BarItem _item, bool _beginGroup)
            : this(_item, _beginGroup)
        {
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    /// <summary>Designer form of an item link list: each entry becomes a link.</summary>
    public class LinksInfo
    {
        private readonly BarItemLinkCollection m_Links;

        internal LinksInfo(BarItemLinkCollection _links)
        {
            m_Links = _links;
        }

        public void AddRange(LinkPersistInfo[] _infos)
        {
            foreach (LinkPersistInfo info in _infos)
                m_Links.Add(info.Item, info.BeginGroup);
        }

        public void Add(LinkPersistInfo _info)
        {
            m_Links.Add(_info.Item, _info.BeginGroup);
        }
    }

    public class BarItems : CollectionBase
    {
        public BarItem this[int _index] => (BarItem)List[_index];

        public void Add(BarItem _item)
        {
            List.Add(_item);
        }

        public void AddRange(BarItem[] _items)
        {
            foreach (BarItem item in _items)
                if (item != null && !List.Contains(item))
                    List.Add(item);
        }
    }
    public class BarManager : Component, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public BarManager()
        {
        }

        public BarManager(IContainer _container)
        {
            _container?.Add(this);
        }

        public Control Form { get; set; }
        public BarItems Items { get; } = new BarItems();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public int MaxItemId { get; set; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        /// <summary>
        /// Both update methods do nothing in this stub, whereas DevExpress suspends bar layout and
        /// painting between them.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }
    }

    public class StandaloneBarDockControl : BarDockControl
    {
    }

    /// <summary>A popup menu of item links: a ContextMenuStrip.</summary>
    public class PopupMenu : ContextMenuStrip, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private bool m_Dirty = true;

        public PopupMenu()
        {
            ItemLinks = new BarItemLinkCollection(() => m_Dirty = true);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public PopupMenu(IContainer _container)
            : this()
        {
            _container?.Add(this);
        }

        public PopupMenu(BarManager _manager)
            : this()
        {
            Manager = _manager;
        }

        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public BarManager Manager { get; set; }
        public Ribbon.RibbonControl Ribbon { get; set; }
        public int MinWidth { get; set; }

        public void ShowPopup(Point _screenPoint)
        {
            if (m_Dirty)
                Rebuild();
            Show(_screenPoint);
        }

        public void ShowPopup(BarManager _manager, Point _screenPoint)
        {
            ShowPopup(_screenPoint);
        }

        public void HidePopup()
        {
            Close();
        }

        private void Rebuild()
        {
            Items.Clear();
            foreach (BarItemLink link in ItemLinks)
            {
                link.Update();
                if (link.BeginGroup && Items.Count > 0)
                    Items.Add(new ToolStripSeparator());
                Items.Add(new BarItemLink(link.Item, link.BeginGroup));
            }
            m_Dirty = false;
        }
    }
    /// <summary>A popup panel: hidden until ShowPopup.</summary>
    public class PopupControlContainer : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public PopupControlContainer()
        {
            Visible = false;
        }

        public PopupControlContainer(IContainer _container)
            : this()
        {
            _container?.Add(this);
        }

        public BarManager Manager { get; set; }
        public Ribbon.RibbonControl Ribbon { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowSizeGrip { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

        /// <summary>
        /// The screen point is ignored here: the panel only becomes visible inside its parent,
        /// whereas DevExpress opens the container as a popup window at that point.
        /// </summary>
        public void ShowPopup(Point _screenPoint)
        {
            Visible = true;
            BringToFront();
        }

        public void HidePopup()
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Has no members in this stub, unlike the DevExpress tabbed form header control.
    /// </summary>
    public class TabFormControl : Control
    {
    }
}
