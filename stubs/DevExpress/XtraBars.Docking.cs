// Stand-in for DevExpress DevExpress.XtraBars.Docking (dock panels as docked WinForms panels).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockPanelOptions
    {
        public bool ShowCloseButton { get; set; } = true;
    }

    public class ControlContainer : Panel
    {
    }

    public class DockPanel : Panel
    {
        private DockingStyle m_Dock = DockingStyle.Left;
        private DockVisibility m_Visibility;

        public Guid ID { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public Size OriginalSize { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public int SavedIndex { get; set; }
        public ControlContainer ControlContainer => Controls.Count > 0 ? Controls[0] as ControlContainer : null;

        public new DockingStyle Dock
        {
            get { return m_Dock; }
            set
            {
                m_Dock = value;
                // Float only undocks the panel inside its parent here, while the real panel moves
                // into a separate floating window.
                base.Dock = value == DockingStyle.Float ? DockStyle.None : (DockStyle)Enum.Parse(typeof(DockStyle), value.ToString());
            }
        }

        /// <summary>
        /// AutoHide only keeps the panel visible in this stub; the real panel collapses to a tab on
        /// the form edge and slides out on demand.
        /// </summary>
        public DockVisibility Visibility
        {
            get { return m_Visibility; }
            set
            {
                m_Visibility = value;
                Visible = value != DockVisibility.Hidden;
            }
        }

        public void Show()
        {
            Visibility = DockVisibility.Visible;
        }

        public void Hide()
        {
            Visibility = DockVisibility.Hidden;
        }

        public void Close()
        {
            Visibility = DockVisibility.Hidden;
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager()
        {
        }

        public DockManager(IContainer _container)
        {
            _container?.Add(this);
        }

        public ContainerControl Form { get; set; }
        public List<DockPanel> RootPanels { get; } = new List<DockPanel>();
        public List<DockPanel> HiddenPanels { get; } = new List<DockPanel>();
        public List<string> TopZIndexControls { get; } = new List<string>();
        public BarManager MenuManager { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Form and RootPanels are only stored here and no panel is placed on the form; the real
        /// manager docks its root panels onto Form.
        /// </summary>
        public void EndInit()
        {
            foreach (DockPanel panel in HiddenPanels)
                panel.Visibility = DockVisibility.Hidden;
        }
    }
}
