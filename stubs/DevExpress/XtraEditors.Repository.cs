// Stand-in for DevExpress DevExpress.XtraEditors.Repository (editor settings shared by editors and grid cells).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public enum ZoomingOperationMode { Default, MouseWheel, ControlMouseWheel }
    public class RepositoryItem : Component, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool ReadOnly { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool AllowMouseWheel { get; set; } = true;
        public string NullText { get; set; } = "";
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event KeyEventHandler KeyDown;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler Click;
        public event CustomDisplayTextEventHandler CustomDisplayText;

        public virtual string GetDisplayText(object _value)
        {
            var e = new CustomDisplayTextEventArgs(_value, DisplayFormat.GetDisplayText(_value));
            CustomDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }

        public virtual string GetDisplayText(FormatInfo _format, object _value)
        {
            return (_format ?? DisplayFormat).GetDisplayText(_value);
        }

        internal void RaiseEditValueChanged(object _sender) { EditValueChanged?.Invoke(_sender, EventArgs.Empty); }
        internal bool RaiseEditValueChanging(object _sender, object _old, object _new)
        {
            var e = new ChangingEventArgs(_old, _new);
            EditValueChanging?.Invoke(_sender, e);
            return !e.Cancel;
        }
        internal void RaiseKeyDown(object _sender, KeyEventArgs _e) { KeyDown?.Invoke(_sender, _e); }
        internal void RaiseKeyPress(object _sender, KeyPressEventArgs _e) { KeyPress?.Invoke(_sender, _e); }
        internal void RaiseClick(object _sender) { Click?.Invoke(_sender, EventArgs.Empty); }
    }

    public class AdvancedModeOptions
    {
        public string Label { get; set; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public MaskProperties Mask { get; } = new MaskProperties();
        public MaskSettings MaskSettings { get; } = new MaskSettings();
        public DefaultBoolean UseAdvancedMode { get; set; }
        public AdvancedModeOptions AdvancedModeOptions { get; } = new AdvancedModeOptions();
        public int MaxLength { get; set; }

        public string EditMask { get { return Mask.EditMask; } set { Mask.EditMask = value; } }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; }
        public bool WordWrap { get; set; } = true;
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        public RepositoryItemButtonEdit()
        {
            Buttons.Add(new EditorButton());
        }

        internal void RaiseButtonClick(object _sender, EditorButton _button)
        {
            ButtonClick?.Invoke(_sender, new ButtonPressedEventArgs(_button));
        }
    }

    public class RepositoryItemMemoExEdit : RepositoryItemButtonEdit
    {
        public bool ShowIcon { get; set; }
        public ScrollBars ScrollBars { get; set; }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public bool PopupSizeable { get; set; }

        /// <summary>
        /// This stub never raises Closed or QueryResultValue, since nothing pops up. DevExpress
        /// raises them when the editor's popup closes.
        /// </summary>
        public event EventHandler Closed;
        public event QueryResultValueEventHandler QueryResultValue;
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public RepositoryItemComboBox()
        {
            Buttons[0].Kind = ButtonPredefines.Combo;
        }

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        public bool Sorted { get; set; }
        public bool AutoComplete { get; set; } = true;

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        internal void RaiseSelectedIndexChanged(object _sender)
        {
            SelectedIndexChanged?.Invoke(_sender, EventArgs.Empty);
            SelectedValueChanged?.Invoke(_sender, EventArgs.Empty);
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }

        public override string GetDisplayText(object _value)
        {
            var item = Items.GetItem(_value);
            return item != null ? item.Description : base.GetDisplayText(_value);
        }
    }

    public class RepositoryItemFontEdit : RepositoryItemComboBox
    {
        public RepositoryItemFontEdit()
        {
            foreach (FontFamily family in FontFamily.Families)
                Items.Add(family.Name);
        }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemComboBox
    {
        public char SeparatorChar { get; set; } = ',';
        public bool AllowMultiSelect { get; set; } = true;
        public object DataSource { get; set; }
        public bool SelectAllItemVisible { get; set; } = true;
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public bool CalendarDateEditing { get; set; } = true;
        public bool UseMaskAsDisplayFormat { get { return Mask.UseMaskAsDisplayFormat; } set { Mask.UseMaskAsDisplayFormat = value; } }

        public event CancelEventHandler Validating;
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public bool UseMaskAsDisplayFormat { get { return Mask.UseMaskAsDisplayFormat; } set { Mask.UseMaskAsDisplayFormat = value; } }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get; set; } = 1;
    }

    public class RepositoryItemCalcEdit : RepositoryItemPopupBase
    {
    }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public ColorText ColorText { get; set; }
        public bool StoreColorAsInteger { get; set; }
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;

        public override string GetDisplayText(object _value)
        {
            if (_value is Color color)
                return color.IsEmpty ? "" : color.IsNamedColor ? color.Name : ColorText == ColorText.Integer ? color.ToArgb().ToString() : "#" + color.ToArgb().ToString("X8");
            return base.GetDisplayText(_value);
        }
    }

    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
    {
        public Color AutomaticColor { get; set; }
    }

    public class ContextButtonImageOptions
    {
        public Image Image { get; set; }
    }

    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public ContextButtonImageOptions ContextImageOptions { get; } = new ContextButtonImageOptions();
        public Image Images { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public PictureSizeMode SizeMode { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public bool ShowMenu { get; set; } = true;
        public ZoomingOperationMode ZoomingOperationMode { get; set; }
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public Size SvgImageSize { get; set; }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
    }

    public class RepositoryItemRichTextEdit : RepositoryItem
    {
        public int MaxHeight { get; set; }
        public bool ShowCaretInReadOnly { get; set; } = true;
    }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        public object DataSource { get; set; }
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemLookUpEditBase
    {
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; } = new DevExpress.XtraGrid.Views.Grid.GridView();
    }

    public class RepositoryItemSearchLookUpEdit : RepositoryItemGridLookUpEdit
    {
        public bool ShowAddNewButton { get; set; }
        public bool ShowClearButton { get; set; } = true;

        /// <summary>
        /// This stub never raises AddNewValue or ParseEditValue. DevExpress raises them when the
        /// user asks to add a new value and when typed text is converted to an edit value.
        /// </summary>
        public event AddNewValueEventHandler AddNewValue;
        public event ConvertEditValueEventHandler ParseEditValue;
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get; set; } = "";
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public int RadioGroupIndex { get; set; } = -1;
        public bool FullFocusRect { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public string DisplayValueChecked { get; set; }
        public string DisplayValueUnchecked { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public CheckEditImageOptions ImageOptions { get; } = new CheckEditImageOptions();

        public event EventHandler CheckedChanged;

        internal void RaiseCheckedChanged(object _sender) { CheckedChanged?.Invoke(_sender, EventArgs.Empty); }
    }

    public class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
    }

    public class CheckEditImageOptions
    {
        public Image ImageChecked { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get; set; }

        public event EventHandler SelectedIndexChanged;

        internal void RaiseSelectedIndexChanged(object _sender) { SelectedIndexChanged?.Invoke(_sender, EventArgs.Empty); }
    }

    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int _index] => (RepositoryItem)List[_index];

        public int Add(RepositoryItem _item)
        {
            return List.Add(_item);
        }

        /// <summary>Adds a new item of the named editor kind ("PictureEdit" makes a RepositoryItemPictureEdit).</summary>
        public RepositoryItem Add(string _editorName)
        {
            // Only editor kinds with a RepositoryItem class in this stub's namespace resolve. Any
            // other name yields a plain RepositoryItem, whereas DevExpress creates the item for
            // any registered editor.
            var type = typeof(RepositoryItem).Assembly.GetType(typeof(RepositoryItem).Namespace + ".RepositoryItem" + _editorName);
            var item = type == null ? new RepositoryItem() : (RepositoryItem)Activator.CreateInstance(type);
            List.Add(item);
            return item;
        }

        public void AddRange(RepositoryItem[] _items)
        {
            foreach (RepositoryItem item in _items)
                List.Add(item);
        }
    }
}
