// Stand-in for DevExpress DevExpress.XtraEditors (editors and containers, each on the WinForms control that does the same job).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public enum SplitFixedPanel { None, Panel1, Panel2 }

    public enum SvgImageSizeMode { Clip, Stretch, Zoom, Squeeze }

    public class LookAndFeelSettings
    {
        public LookAndFeel.LookAndFeelStyle Style { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }

    public class FormIconOptions
    {
        private readonly Form m_Form;

        internal FormIconOptions(Form _form)
        {
            m_Form = _form;
        }

        public bool ShowIcon { get { return m_Form.ShowIcon; } set { m_Form.ShowIcon = value; } }
        public Icon Icon { get { return m_Form.Icon; } set { m_Form.Icon = value; } }
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();
    }

    public class XtraUserControl : UserControl
    {
        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();
    }

    public class BaseButtonImageOptions
    {
        public Image Image { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object ImageList { get; set; }
        public ContentAlignment Location { get; set; }
    }

    public class SimpleButton : Button
    {
        private BaseButtonImageOptions m_ImageOptions = new BaseButtonImageOptions();

        public BaseButtonImageOptions ImageOptions => m_ImageOptions;
        /// <summary>
        /// Appearance and LookAndFeel are only stored in this stub, so the button paints as a
        /// standard WinForms Button, unlike DevExpress, which draws the button with those
        /// appearance and skin settings.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public BorderStyles ButtonStyle { get; set; }
        public ToolTipController ToolTipController { get; set; }
        /// <summary>
        /// ToolTip and ToolTipTitle are only stored in this stub and no tooltip appears on hover,
        /// unlike DevExpress, where a SimpleButton shows its ToolTip text in a hint.
        /// </summary>
        public string ToolTip { get; set; }
        public string ToolTipTitle { get; set; }

        public new Image Image
        {
            get { return m_ImageOptions.Image; }
            set { m_ImageOptions.Image = value; base.Image = value; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (base.Image == null && m_ImageOptions.Image != null)
                base.Image = m_ImageOptions.Image;
        }
    }

    public class CheckButton : SimpleButton
    {
        private bool m_Checked;

        public int GroupIndex { get; set; } = -1;

        public bool Checked
        {
            get { return m_Checked; }
            set
            {
                if (m_Checked == value)
                    return;
                m_Checked = value;
                FlatStyle = value ? FlatStyle.Popup : FlatStyle.Standard;
                if (value && GroupIndex >= 0 && Parent != null)
                    foreach (Control sibling in Parent.Controls)
                        if (sibling != this && sibling is CheckButton other && other.GroupIndex == GroupIndex)
                            other.Checked = false;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler CheckedChanged;

        protected override void OnClick(EventArgs e)
        {
            if (!Checked || GroupIndex < 0)
                Checked = !Checked;
            base.OnClick(e);
        }
    }

    public class DropDownButton : SimpleButton
    {
        public Control DropDownControl { get; set; }
        /// <summary>
        /// ActAsDropDown is ignored in this stub, and every click raises Click and then opens
        /// DropDownControl. In DevExpress, clicking the main part of the button opens the drop-down
        /// only when ActAsDropDown is true.
        /// </summary>
        public bool ActAsDropDown { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (DropDownControl is ContextMenuStrip menu)
                menu.Show(this, new Point(0, Height));
            else if (DropDownControl is XtraBars.PopupControlContainer container)
                container.ShowPopup(PointToScreen(new Point(0, Height)));
        }
    }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode { get; set; }
        /// <summary>
        /// AllowHtmlString is ignored in this stub, so HTML tags in the text show as literal
        /// characters. DevExpress instead renders them as formatting when the flag is true.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public BaseButtonImageOptions ImageOptions { get; } = new BaseButtonImageOptions();
        public string ToolTip { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
    }
    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// ShowCaption is only stored in this stub, so the GroupBox always draws its Text.
        /// DevExpress hides the caption bar when ShowCaption is false.
        /// </summary>
        public bool ShowCaption { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }
        public BaseButtonImageOptions CaptionImageOptions { get; } = new BaseButtonImageOptions();
        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();
    }
    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// This property hides Panel.BorderStyle and is never applied, so the panel keeps the
        /// WinForms default of no border whatever value is set. A DevExpress PanelControl draws the
        /// border that BorderStyle selects.
        /// </summary>
        public new BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();
    }
    /// <summary>A popup's content panel: hidden until an editor shows it.</summary>
    public class PopupContainerControl : Panel, ISupportInitialize
    {
        public PopupContainerControl()
        {
            Visible = false;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

    }

    public class ImageEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemImageEdit();
        }

        public new RepositoryItemImageEdit Properties => (RepositoryItemImageEdit)PropertiesBase;

        public Image Image
        {
            get { return EditValue as Image; }
            set { EditValue = value; }
        }
    }
    public class SplitGroupPanel : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

    }
    public class SplitContainerControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private readonly SplitContainer m_Split = new SplitContainer();

        public SplitContainerControl()
        {
            m_Split.Dock = DockStyle.Fill;
            Panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
            Panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
            m_Split.Panel1.Controls.Add(Panel1);
            m_Split.Panel2.Controls.Add(Panel2);
            Controls.Add(m_Split);
        }

        public SplitGroupPanel Panel1 { get; }
        public SplitGroupPanel Panel2 { get; }

        public bool Horizontal
        {
            get { return m_Split.Orientation == Orientation.Vertical; }
            set { m_Split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        private int m_Position = -1;

        /// <summary>The size of the fixed panel (Panel2 when it is the fixed one, else Panel1).</summary>
        public int SplitterPosition
        {
            get { return FixedPanel == SplitFixedPanel.Panel2 ? (Horizontal ? m_Split.Width : m_Split.Height) - m_Split.SplitterDistance - m_Split.SplitterWidth : m_Split.SplitterDistance; }
            set
            {
                m_Position = value;
                ApplyPosition();
            }
        }

        public SplitFixedPanel FixedPanel
        {
            get { return (SplitFixedPanel)m_Split.FixedPanel; }
            set
            {
                m_Split.FixedPanel = (FixedPanel)value;
                ApplyPosition();
            }
        }

        private void ApplyPosition()
        {
            if (m_Position < 0)
                return;
            int size = Horizontal ? m_Split.Width : m_Split.Height;
            int distance = FixedPanel == SplitFixedPanel.Panel2 ? size - m_Position - m_Split.SplitterWidth : m_Position;
            if (distance > m_Split.Panel1MinSize && distance < size - m_Split.Panel2MinSize - m_Split.SplitterWidth)
                m_Split.SplitterDistance = distance;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            ApplyPosition();
        }
    }

    /// <summary>The text editor: a TextBox whose EditValue is kept apart from its display text.</summary>
    public class TextEdit : TextBox
    {
        private object m_EditValue;
        private bool m_Setting;
        private RepositoryItem m_Properties;

        public TextEdit()
        {
        }

        protected virtual RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTextEdit();
        }

        internal RepositoryItem PropertiesBase => m_Properties ?? (m_Properties = CreateRepositoryItem());

        /// <summary>The cell this editor edits in place, when a grid hosts it.</summary>
        internal InPlaceEditor Host { get; set; }

        /// <summary>Takes a grid column's or row's settings when the editor edits a cell in place.</summary>
        internal virtual void UseProperties(RepositoryItem _item)
        {
            m_Properties = _item;
        }

        /// <summary>Takes back the value of the edited cell (or drops the typed text).</summary>
        public void Reset()
        {
            if (Host != null)
                EditValue = Host.ReadValue();
        }

        public RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)PropertiesBase;

        public AppearanceObject Appearance => PropertiesBase.Appearance;

        public LookAndFeelSettings LookAndFeel { get; } = new LookAndFeelSettings();

        public string ToolTip { get; set; }

        public object EditValue
        {
            get { return m_EditValue; }
            set
            {
                if (Equals(m_EditValue, value))
                    return;
                if (!PropertiesBase.RaiseEditValueChanging(this, m_EditValue, value))
                    return;
                m_EditValue = value;
                m_Setting = true;
                try
                {
                    base.Text = PropertiesBase.GetDisplayText(value);
                }
                finally
                {
                    m_Setting = false;
                }
                OnEditValueChanged();
            }
        }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging
        {
            add { PropertiesBase.EditValueChanging += value; }
            remove { PropertiesBase.EditValueChanging -= value; }
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            PropertiesBase.RaiseEditValueChanged(this);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!m_Setting && !Equals(m_EditValue, base.Text))
            {
                m_EditValue = base.Text;
                OnEditValueChanged();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            PropertiesBase.RaiseKeyDown(this, e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            PropertiesBase.RaiseKeyPress(this, e);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemMemoEdit();
        }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)PropertiesBase;
    }

    public class ButtonEdit : TextEdit
    {
        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemButtonEdit();
        }

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)PropertiesBase;

        public event ButtonPressedEventHandler ButtonClick
        {
            add { Properties.ButtonClick += value; }
            remove { Properties.ButtonClick -= value; }
        }

        internal override void UseProperties(RepositoryItem _item)
        {
            base.UseProperties(_item);
            ShowButtons();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowButtons();
        }

        /// <summary>Shows the editor's visible buttons at its right edge; a click raises ButtonClick.</summary>
        private void ShowButtons()
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
                if (Controls[i].Tag is EditorButton)
                    Controls.RemoveAt(i);
            ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
            foreach (EditorButton button in Properties.Buttons)
            {
                if (!button.Visible)
                    continue;
                var shown = new Button { Tag = button, Dock = DockStyle.Right, Width = 22, Enabled = button.Enabled, Image = button.ImageOptions.Image, Cursor = Cursors.Default };
                shown.Text = shown.Image != null ? "" : !string.IsNullOrEmpty(button.Caption) ? button.Caption : button.Kind == ButtonPredefines.Plus ? "+" : button.Kind == ButtonPredefines.Delete || button.Kind == ButtonPredefines.Close ? "x" : button.Kind == ButtonPredefines.Combo ? "v" : "...";
                shown.Click += (s, e) => PerformClick(button);
                Controls.Add(shown);
            }
        }

        internal void PerformClick(EditorButton _button)
        {
            Properties.RaiseButtonClick(this, _button);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (Properties.Buttons.Count > 0)
                PerformClick(Properties.Buttons[0]);
        }
    }

    /// <summary>Edits one cell of a grid in place: a button editor laid over the cell, with the column's or row's settings.</summary>
    internal class InPlaceEditor
    {
        private readonly Control m_Grid;
        private ButtonEdit m_Editor;
        private Func<object> m_Read;
        private Action<object> m_Write;

        internal InPlaceEditor(Control _grid)
        {
            m_Grid = _grid;
        }

        internal TextEdit Editor => m_Editor != null && m_Editor.Visible ? m_Editor : null;

        internal object ReadValue()
        {
            return m_Read?.Invoke();
        }

        private Point m_Cell;

        /// <summary>Hides the editor when the grid's current cell is no longer the one it edits.</summary>
        internal void HideUnless(DataGridViewCell _current)
        {
            if (_current == null || _current.RowIndex != m_Cell.Y || _current.ColumnIndex != m_Cell.X)
                Hide();
        }

        internal void Show(RepositoryItemButtonEdit _item, DataGridViewCell _cell, Func<object> _read, Action<object> _write)
        {
            var grid = _cell.DataGridView;
            m_Cell = new Point(_cell.ColumnIndex, _cell.RowIndex);
            var bounds = grid.GetCellDisplayRectangle(_cell.ColumnIndex, _cell.RowIndex, false);
            if (m_Editor == null)
            {
                m_Editor = new ButtonEdit { Visible = false, Host = this };
                m_Editor.Leave += (s, e) => Commit();
                m_Editor.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter)
                        Commit();
                };
                m_Grid.Controls.Add(m_Editor);
            }
            Commit();
            m_Read = _read;
            m_Write = _write;
            m_Editor.UseProperties(_item);
            m_Editor.EditValue = _read();
            m_Editor.Bounds = bounds;
            m_Editor.Visible = true;
            m_Editor.BringToFront();
            m_Editor.Focus();
        }

        internal void Commit()
        {
            if (m_Editor == null || !m_Editor.Visible || m_Write == null || m_Editor.Properties.ReadOnly)
                return;
            object value = m_Editor.EditValue;
            if (!Equals(value, m_Read()) && !Equals(value?.ToString() ?? "", m_Read()?.ToString() ?? ""))
                m_Write(value);
        }

        internal void Hide()
        {
            if (m_Editor == null || !m_Editor.Visible)
                return;
            Commit();
            m_Editor.Visible = false;
        }
    }

    public class DateEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemDateEdit();
        }

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)PropertiesBase;

        public DateTime DateTime
        {
            get { return EditValue is DateTime date ? date : DateTime.TryParse(Text, out date) ? date : DateTime.MinValue; }
            set { EditValue = value; }
        }
    }

    public class ColorEdit : ButtonEdit
    {
        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemColorEdit();
        }

        public new RepositoryItemColorEdit Properties => (RepositoryItemColorEdit)PropertiesBase;

        public Color Color
        {
            get { return EditValue is Color color ? color : EditValue is int argb ? Color.FromArgb(argb) : Color.Empty; }
            set { EditValue = value; }
        }

        public event EventHandler ColorChanged;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            BackColor = Color.IsEmpty ? SystemColors.Window : Color.FromArgb(255, Color);
            ColorChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            using (var dialog = new ColorDialog { Color = Color })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Color = dialog.Color;
        }
    }

    public class ColorPickEdit : ColorEdit
    {
        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemColorPickEdit();
        }

        public new RepositoryItemColorPickEdit Properties => (RepositoryItemColorPickEdit)PropertiesBase;
    }

    /// <summary>The combo box editor: a ComboBox filled from Properties.Items.</summary>
    public class ComboBoxEdit : ComboBox
    {
        private RepositoryItemComboBox m_Properties;
        private object m_EditValue;
        private bool m_Setting;
        private bool m_Filling;

        protected virtual RepositoryItemComboBox CreateRepositoryItem()
        {
            return new RepositoryItemComboBox();
        }

        internal RepositoryItemComboBox PropertiesBase
        {
            get
            {
                if (m_Properties == null)
                {
                    m_Properties = CreateRepositoryItem();
                    ItemsOf(m_Properties).Changed += (s, e) => FillItems();
                }
                return m_Properties;
            }
        }

        internal virtual ComboBoxItemCollection ItemsOf(RepositoryItemComboBox _properties)
        {
            return _properties.Items;
        }

        public RepositoryItemComboBox Properties => PropertiesBase;

        public AppearanceObject Appearance => PropertiesBase.Appearance;

        public void Clear()
        {
            EditValue = null;
            Text = "";
        }

        public object EditValue
        {
            get { return m_EditValue; }
            set
            {
                if (Equals(m_EditValue, value))
                    return;
                m_EditValue = value;
                m_Setting = true;
                try
                {
                    int index = IndexOfValue(value);
                    if (index >= 0)
                        SelectedIndex = index;
                    else
                    {
                        SelectedIndex = -1;
                        Text = PropertiesBase.GetDisplayText(value);
                    }
                }
                finally
                {
                    m_Setting = false;
                }
                OnEditValueChanged();
            }
        }

        public event EventHandler EditValueChanged;

        protected virtual int IndexOfValue(object _value)
        {
            for (int i = 0; i < Items.Count; i++)
                if (Equals(Items[i], _value) || Equals(Items[i]?.ToString(), _value?.ToString()))
                    return i;
            return -1;
        }

        protected virtual object ValueOf(object _item)
        {
            return _item;
        }

        /// <summary>Rebuilds the list; the edit value stays shown, with no selection events, as the real editor keeps its EditValue.</summary>
        private void FillItems()
        {
            m_Filling = true;
            BeginUpdate();
            Items.Clear();
            foreach (object item in ItemsOf(PropertiesBase))
                Items.Add(item);
            SelectedIndex = IndexOfValue(m_EditValue);
            EndUpdate();
            m_Filling = false;
            DropDownStyle = PropertiesBase.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (PropertiesBase.TextEditStyle != TextEditStyles.Standard && DropDownStyle != ComboBoxStyle.DropDownList)
                DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected virtual void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            PropertiesBase.RaiseEditValueChanged(this);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (m_Filling)
                return;
            base.OnSelectedIndexChanged(e);
            if (!m_Setting)
            {
                m_EditValue = SelectedIndex >= 0 ? ValueOf(Items[SelectedIndex]) : null;
                OnEditValueChanged();
            }
            PropertiesBase.RaiseSelectedIndexChanged(this);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!m_Setting && SelectedIndex < 0 && DropDownStyle == ComboBoxStyle.DropDown && !Equals(m_EditValue, Text))
            {
                m_EditValue = Text;
                OnEditValueChanged();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            PropertiesBase.RaiseKeyDown(this, e);
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        protected override RepositoryItemComboBox CreateRepositoryItem()
        {
            return new RepositoryItemImageComboBox();
        }

        internal override ComboBoxItemCollection ItemsOf(RepositoryItemComboBox _properties)
        {
            return ((RepositoryItemImageComboBox)_properties).Items;
        }

        public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)PropertiesBase;

        public new ImageComboBoxItem SelectedItem
        {
            get { return (ImageComboBoxItem)base.SelectedItem; }
            set { base.SelectedItem = value; }
        }

        protected override int IndexOfValue(object _value)
        {
            for (int i = 0; i < Items.Count; i++)
                if (Equals(((ImageComboBoxItem)Items[i]).Value, _value))
                    return i;
            return -1;
        }

        protected override object ValueOf(object _item)
        {
            return ((ImageComboBoxItem)_item).Value;
        }
    }

    public class FontEdit : ComboBoxEdit
    {
        protected override RepositoryItemComboBox CreateRepositoryItem()
        {
            return new RepositoryItemFontEdit();
        }

        public new RepositoryItemFontEdit Properties => (RepositoryItemFontEdit)PropertiesBase;
    }

    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit m_Properties = new RepositoryItemCheckEdit();

        public RepositoryItemCheckEdit Properties => m_Properties;
        public bool AutoSizeInLayoutControl { get; set; }

        public object EditValue
        {
            get { return Checked ? m_Properties.ValueChecked : m_Properties.ValueUnchecked; }
            set { Checked = Equals(value, m_Properties.ValueChecked) || (value is bool b && b); }
        }

        public event EventHandler EditValueChanged;

        public override string Text
        {
            get { return string.IsNullOrEmpty(m_Properties.Caption) ? base.Text : m_Properties.Caption; }
            set { m_Properties.Caption = value; base.Text = value; }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (base.Text != m_Properties.Caption)
                base.Text = m_Properties.Caption;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Checked && m_Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control sibling in Parent.Controls)
                    if (sibling != this && sibling is CheckEdit other && other.Properties.RadioGroupIndex == m_Properties.RadioGroupIndex)
                        other.Checked = false;
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            m_Properties.RaiseCheckedChanged(this);
            m_Properties.RaiseEditValueChanged(this);
        }
    }

    /// <summary>A group of radio buttons built from Properties.Items.</summary>
    public class RadioGroup : Panel
    {
        private readonly RepositoryItemRadioGroup m_Properties = new RepositoryItemRadioGroup();
        private int m_SelectedIndex = -1;
        private bool m_Filling;

        public RadioGroup()
        {
            m_Properties.Items.Changed += (s, e) => FillButtons();
        }

        public RepositoryItemRadioGroup Properties => m_Properties;

        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            set
            {
                if (m_SelectedIndex == value)
                    return;
                m_SelectedIndex = value;
                m_Filling = true;
                for (int i = 0; i < Controls.Count; i++)
                    ((RadioButton)Controls[i]).Checked = i == value;
                m_Filling = false;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                m_Properties.RaiseSelectedIndexChanged(this);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                m_Properties.RaiseEditValueChanged(this);
            }
        }

        public object EditValue
        {
            get { return m_SelectedIndex >= 0 && m_SelectedIndex < m_Properties.Items.Count ? m_Properties.Items[m_SelectedIndex].Value : null; }
            set
            {
                // A value set before its item is added (the designer sets EditValue first) is
                // selected once the items come.
                m_EditValue = value;
                SelectedIndex = m_Properties.Items.GetItemIndexByValue(value);
            }
        }

        private object m_EditValue;

        public event EventHandler SelectedIndexChanged;
        public event EventHandler EditValueChanged;

        private void FillButtons()
        {
            Controls.Clear();
            int count = m_Properties.Items.Count;
            if (m_SelectedIndex < 0 && m_EditValue != null)
                m_SelectedIndex = m_Properties.Items.GetItemIndexByValue(m_EditValue);
            for (int i = 0; i < count; i++)
            {
                int index = i;
                var button = new RadioButton { Text = m_Properties.Items[i].Description, AutoSize = true, Checked = i == m_SelectedIndex };
                button.Location = new Point(4, 4 + i * 22);
                button.CheckedChanged += (s, e) =>
                {
                    if (!m_Filling && button.Checked)
                        SelectedIndex = index;
                };
                Controls.Add(button);
            }
        }
    }
    public class PictureEdit : PictureBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private readonly RepositoryItemPictureEdit m_Properties = new RepositoryItemPictureEdit();

        public RepositoryItemPictureEdit Properties => m_Properties;
        public object MenuManager { get; set; }

        public object EditValue
        {
            get { return Image; }
            set
            {
                Image = value as Image ?? (value is byte[] bytes && bytes.Length > 0 ? Image.FromStream(new System.IO.MemoryStream(bytes)) : null);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // The size mode is read only once, when the control is created, so later changes to
            // Properties.SizeMode have no effect here. Squeeze also maps to Zoom, which enlarges
            // small images. In DevExpress, Squeeze shows an image that fits at its own size and
            // only shrinks larger ones.
            SizeMode = m_Properties.SizeMode == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage : m_Properties.SizeMode == PictureSizeMode.Clip ? PictureBoxSizeMode.Normal : PictureBoxSizeMode.Zoom;
        }
    }
    public class SvgImageBox : Control, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// SvgImage and SizeMode are only stored in this stub and the control paints nothing,
        /// unlike DevExpress, which renders the SVG image scaled by SizeMode.
        /// </summary>
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public SvgImageSizeMode SizeMode { get; set; }
    }

    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object _value, string _description, CheckState _checkState, bool _enabled)
        {
            Value = _value;
            Description = _description;
            CheckState = _checkState;
            Enabled = _enabled;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; }

        public override string ToString()
        {
            return Description ?? Value?.ToString() ?? "";
        }
    }

    /// <summary>The checked list's items: each added with its description and check state.</summary>
    public class CheckedListBoxItemCollection
    {
        private readonly CheckedListBox m_List;

        internal CheckedListBoxItemCollection(CheckedListBox _list)
        {
            m_List = _list;
        }

        public int Count => m_List.Items.Count;
        public CheckedListBoxItem this[int _index] => (CheckedListBoxItem)m_List.Items[_index];

        public int Add(object _value, string _description, CheckState _checkState, bool _enabled)
        {
            var item = new CheckedListBoxItem(_value, _description, _checkState, _enabled);
            int index = m_List.Items.Add(item);
            // An added item comes with its state: no ItemCheck for it.
            ((CheckedListBoxControl)m_List).m_Adding = true;
            m_List.SetItemCheckState(index, _checkState);
            ((CheckedListBoxControl)m_List).m_Adding = false;
            return index;
        }

        public int Add(object _value)
        {
            return Add(_value, null, CheckState.Unchecked, true);
        }

        public int Add(object _value, bool _isChecked)
        {
            return Add(_value, null, _isChecked ? CheckState.Checked : CheckState.Unchecked, true);
        }

        public void Clear()
        {
            m_List.Items.Clear();
        }

        public void Remove(object _item)
        {
            m_List.Items.Remove(_item);
        }
    }
    public class CheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public CheckedListBoxControl()
        {
            Items = new CheckedListBoxItemCollection(this);
        }

        public new CheckedListBoxItemCollection Items { get; }
        public bool HotTrackItems { get; set; }
        // DevExpress's checked list selects several items; a WinForms CheckedListBox selects one.
        public new SelectionMode SelectionMode { get; set; }
        public new event Controls.ItemCheckEventHandler ItemCheck;
        internal bool m_Adding;

        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            if (!m_Adding)
                ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(ice.Index, ice.NewValue));
        }
    }

    public class ScrollBarBase : System.Windows.Forms.VScrollBar
    {
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class VScrollBar : ScrollBarBase
    {
    }

    public class FilterControl : Control
    {
        /// <summary>
        /// The criteria are only held and converted to and from a string here. The control draws no
        /// filter editor and ignores NodeSeparatorHeight and SourceControl, unlike DevExpress,
        /// which shows an editable tree of conditions built from the source control's columns.
        /// </summary>
        public Data.Filtering.CriteriaOperator FilterCriteria { get; set; }
        public string FilterString { get { return Data.Filtering.CriteriaOperator.ToString(FilterCriteria); } set { FilterCriteria = Data.Filtering.CriteriaOperator.Parse(value); } }
        public int NodeSeparatorHeight { get; set; }
        public object SourceControl { get; set; }
    }

    public class XtraOpenFileDialog : Component
    {
        public XtraOpenFileDialog()
        {
        }

        public XtraOpenFileDialog(IContainer _container)
        {
            _container?.Add(this);
        }

        /// <summary>
        /// Location is never passed to the OpenFileDialog in this stub, so the system decides where
        /// the dialog appears. The same holds for the save and folder dialogs below.
        /// </summary>
        public Point Location { get; set; }
        public string Filter { get; set; } = "";
        public int FilterIndex { get; set; } = 1;
        public string FileName { get; set; } = "";
        public string[] FileNames { get; private set; } = new string[0];
        public string Title { get; set; }
        public string DefaultExt { get; set; }
        public bool Multiselect { get; set; }

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window _owner)
        {
            using (var dialog = new OpenFileDialog { Filter = Filter, FilterIndex = FilterIndex, FileName = FileName, Title = Title, DefaultExt = DefaultExt, Multiselect = Multiselect })
            {
                var result = dialog.ShowDialog(_owner);
                FileName = dialog.FileName;
                FileNames = dialog.FileNames;
                FilterIndex = dialog.FilterIndex;
                return result;
            }
        }
    }

    public class XtraSaveFileDialog : Component
    {
        public XtraSaveFileDialog()
        {
        }

        public XtraSaveFileDialog(IContainer _container)
        {
            _container?.Add(this);
        }

        public Point Location { get; set; }
        public string Filter { get; set; } = "";
        public int FilterIndex { get; set; } = 1;
        public string FileName { get; set; } = "";
        public string Title { get; set; }
        public string DefaultExt { get; set; }
        public bool OverwritePrompt { get; set; } = true;

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window _owner)
        {
            using (var dialog = new SaveFileDialog { Filter = Filter, FilterIndex = FilterIndex, FileName = FileName, Title = Title, DefaultExt = DefaultExt, OverwritePrompt = OverwritePrompt })
            {
                var result = dialog.ShowDialog(_owner);
                FileName = dialog.FileName;
                FilterIndex = dialog.FilterIndex;
                return result;
            }
        }
    }

    public class XtraFolderBrowserDialog : Component
    {
        public XtraFolderBrowserDialog()
        {
        }

        public XtraFolderBrowserDialog(IContainer _container)
        {
            _container?.Add(this);
        }

        public Point Location { get; set; }
        public string SelectedPath { get; set; } = "";
        public string Description { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// DialogStyle is ignored in this stub, which always shows the classic WinForms
        /// FolderBrowserDialog, unlike DevExpress, which can show a wider explorer-style folder
        /// picker depending on this setting.
        /// </summary>
        public DevExpress.Utils.CommonDialogs.FolderBrowserDialogStyle DialogStyle { get; set; }

        public DialogResult ShowDialog()
        {
            return ShowDialog(null);
        }

        public DialogResult ShowDialog(IWin32Window _owner)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = SelectedPath, Description = Description ?? Title ?? "" })
            {
                var result = dialog.ShowDialog(_owner);
                SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }

    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Manual }

    public enum TileItemImageScaleMode { Default, NoScale, Stretch, ZoomInside, ZoomOutside, Squeeze }

    public enum TileItemBorderVisibility { Auto, Always, Never }

    public enum TileItemElementImageBorderMode { Default, None, SingleColor, ShadowColor }

    public class TileItemAppearances
    {
        public DevExpress.Utils.AppearanceObject Normal { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Hovered { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Selected { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public class TileItemElement
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public TileItemContentAlignment TextAlignment { get; set; }
        public TileItemContentAlignment ImageAlignment { get; set; }
        public TileItemImageScaleMode ImageScaleMode { get; set; }
        public Point TextLocation { get; set; }
        public Point ImageLocation { get; set; }
        public Size ImageSize { get; set; }
        public TileItemElementImageBorderMode ImageBorder { get; set; }
        public TileItemAppearances Appearance { get; } = new TileItemAppearances();
    }
}
