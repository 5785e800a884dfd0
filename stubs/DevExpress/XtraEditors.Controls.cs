// Stand-in for DevExpress DevExpress.XtraEditors.Controls (editor buttons, list items, editor event arguments).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Combo, Ellipsis, Delete, Plus, Minus, Close, Search, OK, Clear, OpenInDropDownWindow, OpenInNewWindow, DropDown, Undo, Redo, Right, Left, Up, Down }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum PictureSizeMode { Clip, Stretch, Zoom, StretchHorizontal, StretchVertical, Squeeze }

    public enum CameraMenuItemVisibility { Auto, Always, Never }

    public enum CheckBoxStyle { Default, Custom, SvgCheckBox1, SvgToggle1 }

    public enum ColorText { Native, Integer, Hex, Web, Html }

    public class EditorButtonImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public DevExpress.XtraEditors.ImageAlignToText ImageToTextAlignment { get; set; }
    }

    public class EditorButton
    {
        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines _kind)
        {
            Kind = _kind;
            Visible = true;
            Enabled = true;
        }

        /// <summary>
        /// This stub keeps only the kind, caption, width, enabled and visible flags, image options,
        /// tooltip and tag. _isLeft, the shortcut, the four appearances, the super tip and the
        /// tooltip anchor are dropped, whereas DevExpress applies them to the button.
        /// </summary>
        public EditorButton(ButtonPredefines _kind, string _caption, int _width, bool _enabled, bool _visible, bool _isLeft, EditorButtonImageOptions _imageOptions, KeyShortcut _shortcut, SerializableAppearanceObject _appearance, SerializableAppearanceObject _appearanceHovered, SerializableAppearanceObject _appearancePressed, SerializableAppearanceObject _appearanceDisabled, string _toolTip, object _tag, SuperToolTip _superTip, ToolTipAnchor _toolTipAnchor)
        {
            Kind = _kind;
            Caption = _caption;
            Width = _width;
            Enabled = _enabled;
            Visible = _visible;
            ImageOptions = _imageOptions ?? new EditorButtonImageOptions();
            ToolTip = _toolTip;
            Tag = _tag;
        }

        public EditorButton(ButtonPredefines _kind, string _caption)
            : this(_kind)
        {
            Caption = _caption;
        }

        public EditorButton(ButtonPredefines _kind, string _caption, int _width, bool _enabled, bool _visible, bool _isLeft, HorzAlignment _imageAlignment, Image _image)
            : this(_kind, _caption, _width, _enabled, _visible, _isLeft, _imageAlignment, _image, null, null, null)
        {
        }

        /// <summary>
        /// _isLeft, _imageAlignment, _shortcut and _appearance are ignored here, whereas DevExpress
        /// applies them to the button. The image goes into the ImageOptions created by the property
        /// initializer.
        /// </summary>
        public EditorButton(ButtonPredefines _kind, string _caption, int _width, bool _enabled, bool _visible, bool _isLeft, HorzAlignment _imageAlignment, Image _image, KeyShortcut _shortcut, SerializableAppearanceObject _appearance, string _toolTip)
        {
            Kind = _kind;
            Caption = _caption;
            Width = _width;
            Enabled = _enabled;
            Visible = _visible;
            ImageOptions.Image = _image;
            ToolTip = _toolTip;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; } = "";
        public int Width { get; set; } = -1;
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public int Index { get; internal set; }
        public EditorButtonImageOptions ImageOptions { get; private set; } = new EditorButtonImageOptions();
    }

    public class EditorButtonCollection : CollectionBase
    {
        public EditorButton this[int _index] => (EditorButton)List[_index];

        public int Add(EditorButton _button)
        {
            _button.Index = List.Count;
            return List.Add(_button);
        }

        public void AddRange(EditorButton[] _buttons)
        {
            foreach (EditorButton button in _buttons)
                Add(button);
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton _button)
        {
            Button = _button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ComboBoxItem
    {
        public ComboBoxItem(object _value)
        {
            Value = _value;
        }

        public object Value { get; set; }

        public override string ToString()
        {
            return Value?.ToString() ?? "";
        }
    }

    /// <summary>A list of combo box items that tells its editor when it changes.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        public event EventHandler Changed;

        public object this[int _index] { get { return List[_index]; } set { List[_index] = value; } }

        public int Add(object _item)
        {
            return List.Add(_item);
        }

        public void AddRange(object[] _items)
        {
            foreach (object item in _items)
                List.Add(item);
        }

        public void AddRange(ICollection _items)
        {
            foreach (object item in _items)
                List.Add(item);
        }

        public bool Contains(object _item)
        {
            return List.Contains(_item);
        }

        public int IndexOf(object _item)
        {
            return List.IndexOf(_item);
        }

        public void Remove(object _item)
        {
            List.Remove(_item);
        }

        public void Insert(int _index, object _item)
        {
            List.Insert(_index, _item);
        }

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, so every insert, removal, set or
        /// clear raises Changed at once, including each item of AddRange. In DevExpress these calls
        /// batch changes until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        protected override void OnClearComplete() { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnInsertComplete(int _index, object _value) { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int _index, object _value) { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnSetComplete(int _index, object _oldValue, object _newValue) { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class ImageComboBoxItem : ComboBoxItem
    {
        public ImageComboBoxItem()
            : base(null)
        {
        }

        public ImageComboBoxItem(string _description, object _value, int _imageIndex)
            : base(_value)
        {
            Description = _description;
            Value = _value;
            ImageIndex = _imageIndex;
        }

        public ImageComboBoxItem(string _description, object _value)
            : this(_description, _value, -1)
        {
        }

        public ImageComboBoxItem(object _value)
            : this(_value?.ToString(), _value, -1)
        {
        }

        public string Description { get; set; }
        public int ImageIndex { get; set; } = -1;

        public override string ToString()
        {
            return Description ?? "";
        }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int _index] => (ImageComboBoxItem)List[_index];

        public void Add(string _description, object _value, int _imageIndex)
        {
            Add(new ImageComboBoxItem(_description, _value, _imageIndex));
        }

        public void AddRange(ImageComboBoxItem[] _items)
        {
            foreach (ImageComboBoxItem item in _items)
                List.Add(item);
        }

        internal ImageComboBoxItem GetItem(object _value)
        {
            foreach (ImageComboBoxItem item in List)
                if (Equals(item.Value, _value))
                    return item;
            return null;
        }
    }

    public class ImageListBoxItem
    {
        public ImageListBoxItem(object _value, int _imageIndex)
        {
            Value = _value;
            ImageIndex = _imageIndex;
        }

        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Value?.ToString() ?? "";
        }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem()
        {
        }

        public RadioGroupItem(object _value, string _description)
        {
            Value = _value;
            Description = _description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class RadioGroupItemCollection : CollectionBase
    {
        public event EventHandler Changed;

        public RadioGroupItem this[int _index] => (RadioGroupItem)List[_index];

        public int Add(RadioGroupItem _item)
        {
            return List.Add(_item);
        }

        public void AddRange(RadioGroupItem[] _items)
        {
            foreach (RadioGroupItem item in _items)
                List.Add(item);
        }

        internal int GetItemIndexByValue(object _value)
        {
            for (int i = 0; i < List.Count; i++)
                if (Equals(this[i].Value, _value))
                    return i;
            return -1;
        }

        protected override void OnClearComplete() { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnInsertComplete(int _index, object _value) { Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int _index, object _value) { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object _oldValue, object _newValue)
        {
            OldValue = _oldValue;
            NewValue = _newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        public ConvertEditValueEventArgs(object _value)
        {
            Value = _value;
        }

        public object Value { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object _value, string _displayText)
        {
            Value = _value;
            DisplayText = _displayText;
        }

        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class AddNewValueEventArgs : EventArgs
    {
        public object NewValue { get; set; }
        public bool Cancel { get; set; }
    }

    public delegate void AddNewValueEventHandler(object sender, AddNewValueEventArgs e);

    public class QueryResultValueEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    public delegate void QueryResultValueEventHandler(object sender, QueryResultValueEventArgs e);

    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int _index, System.Windows.Forms.CheckState _state)
        {
            Index = _index;
            State = _state;
        }

        public int Index { get; }
        public System.Windows.Forms.CheckState State { get; }
    }

    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
}
