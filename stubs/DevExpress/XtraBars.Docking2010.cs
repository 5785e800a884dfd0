// Stand-in for DevExpress DevExpress.XtraBars.Docking2010 (a panel of push buttons, each a WinForms button).
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.ButtonPanel;

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton, CheckButton }

    public class WindowsUIButtonAppearances
    {
        public DevExpress.Utils.AppearanceObject Normal { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Hovered { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Pressed { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public class WindowsUIButtonImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public class WindowsUIButton : IBaseButton, IButtonProperties
    {
        public IButtonProperties Properties => this;

        public WindowsUIButton()
        {
        }

        /// <summary>
        /// This stub drops the width, super tip, caption and image switches, left placement and the
        /// unused image-use flag; the real button applies each of them.
        /// </summary>
        public WindowsUIButton(string _caption, bool _checked, WindowsUIButtonImageOptions _imageOptions, ButtonStyle _style, string _toolTip, int _width, bool _enabled, object _superTip, bool _useCaption, bool _isLeft, bool _visible, object _tag, int _groupIndex, bool _useImage)
        {
            Caption = _caption;
            Checked = _checked;
            ImageOptions = _imageOptions ?? new WindowsUIButtonImageOptions();
            Style = _style;
            ToolTip = _toolTip;
            Enabled = _enabled;
            Visible = _visible;
            Tag = _tag;
            GroupIndex = _groupIndex;
        }

        public string Caption { get; set; }
        public bool Checked { get; set; }
        public WindowsUIButtonImageOptions ImageOptions { get; private set; } = new WindowsUIButtonImageOptions();
        public ButtonStyle Style { get; set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public int GroupIndex { get; set; } = -1;
    }

    public class WindowsUISeparator : IBaseButton, IButtonProperties
    {
        public WindowsUISeparator()
        {
        }

        public WindowsUISeparator(Image _image, bool _checked, int _groupIndex)
        {
        }

        public IButtonProperties Properties => this;
        public bool Checked { get; set; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(IBaseButton _button)
        {
            Button = _button;
        }

        public IBaseButton Button { get; }
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

    public class WindowsUIButtonCollection : CollectionBase
    {
        private readonly WindowsUIButtonPanel m_Panel;

        internal WindowsUIButtonCollection(WindowsUIButtonPanel _panel)
        {
            m_Panel = _panel;
        }

        public IBaseButton this[int _index] => (IBaseButton)List[_index];

        public void Add(IBaseButton _button)
        {
            List.Add(_button);
        }

        public void AddRange(IBaseButton[] _buttons)
        {
            foreach (IBaseButton button in _buttons)
                List.Add(button);
        }

        protected override void OnInsertComplete(int _index, object _value) { m_Panel.Fill(); }
        protected override void OnRemoveComplete(int _index, object _value) { m_Panel.Fill(); }
        protected override void OnClearComplete() { m_Panel.Fill(); }
    }

    /// <summary>A row of buttons: each WindowsUIButton is shown as a WinForms button that raises ButtonClick.</summary>
    public class WindowsUIButtonPanel : FlowLayoutPanel
    {
        public WindowsUIButtonPanel()
        {
            Buttons = new WindowsUIButtonCollection(this);
        }

        public WindowsUIButtonCollection Buttons { get; }
        /// <summary>
        /// This and the appearance, alignment, glyph skinning and HTML options below are only
        /// stored; the real panel uses them when it draws its buttons.
        /// </summary>
        public bool UseButtonBackgroundImages { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
        public WindowsUIButtonAppearances AppearanceButton { get; } = new WindowsUIButtonAppearances();
        public bool AllowGlyphSkinning { get; set; }
        public bool AllowHtmlDraw { get; set; }

        public Orientation Orientation
        {
            get { return FlowDirection == FlowDirection.TopDown ? Orientation.Vertical : Orientation.Horizontal; }
            set { FlowDirection = value == Orientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight; }
        }

        public event ButtonEventHandler ButtonClick;

        private readonly ToolTip m_ToolTips = new ToolTip();

        internal void Fill()
        {
            Controls.Clear();
            foreach (IBaseButton item in Buttons)
            {
                if (!(item is WindowsUIButton button) || !button.Visible)
                    continue;
                // Unlike the real panel, tags are turned into spaces instead of being drawn as
                // HTML, only ImageOptions.Image is shown while SvgImage and ImageIndex are
                // ignored, separators are skipped, and later edits to a button show only after the
                // collection changes.
                var shown = new Button { Text = System.Text.RegularExpressions.Regex.Replace(button.Caption ?? "", "<[^>]+>", " ").Trim(), AutoSize = true, Enabled = button.Enabled, Image = button.ImageOptions.Image, Tag = button };
                m_ToolTips.SetToolTip(shown, button.ToolTip);
                shown.Click += (s, e) =>
                {
                    if (button.Style == ButtonStyle.CheckButton)
                        button.Checked = !button.Checked;
                    ButtonClick?.Invoke(this, new ButtonEventArgs(button));
                };
                Controls.Add(shown);
            }
        }
    }
}
