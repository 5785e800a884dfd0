// Stand-in for DevExpress DevExpress.XtraTab (tab control and pages on TabControl/TabPage).
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabPage : TabPage
    {
        public XtraTabPage()
        {
        }

        public XtraTabPage(string _text)
            : base(_text)
        {
        }

        private bool m_PageVisible = true;
        private XtraTabControl m_Owner;

        /// <summary>A hidden page leaves its control's tabs (the selection goes to a shown page) and
        /// comes back at its own place when shown again.</summary>
        public bool PageVisible
        {
            get { return m_PageVisible; }
            set
            {
                if (m_PageVisible == value)
                    return;
                m_PageVisible = value;
                // Hiding a page removes it from TabPages in this stub, unlike DevExpress, where a
                // hidden page stays in TabPages and only its tab header is hidden.
                m_Owner = Parent as XtraTabControl ?? m_Owner;
                m_Owner?.ShowPage(this, value);
            }
        }
        public DevExpress.XtraEditors.BaseButtonImageOptions ImageOptions { get; } = new DevExpress.XtraEditors.BaseButtonImageOptions();
    }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage _prevPage, XtraTabPage _page)
        {
            PrevPage = _prevPage;
            Page = _page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private XtraTabPage m_Previous;
        private readonly System.Collections.Generic.List<XtraTabPage> m_Pages = new System.Collections.Generic.List<XtraTabPage>();

        internal void ShowPage(XtraTabPage _page, bool _show)
        {
            foreach (TabPage page in TabPages)
                if (page is XtraTabPage shown && !m_Pages.Contains(shown))
                    m_Pages.Add(shown);
            if (!_show)
            {
                TabPages.Remove(_page);
                return;
            }
            int index = 0;
            foreach (XtraTabPage page in m_Pages)
            {
                if (page == _page)
                    break;
                if (TabPages.Contains(page))
                    index++;
            }
            TabPages.Insert(index, _page);
        }

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public int SelectedTabPageIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }


        public DefaultBoolean MultiLine
        {
            get { return Multiline ? DefaultBoolean.True : DefaultBoolean.False; }
            set { Multiline = value == DefaultBoolean.True; }
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            var page = SelectedTabPage;
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(m_Previous, page));
            m_Previous = page;
        }
    }
}
