// Stand-in for DevExpress DevExpress.Utils (appearances, image collections, tool tips, shared enums).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum HorzAlignment { Default, Near, Center, Far }

    public enum VertAlignment { Default, Top, Center, Bottom }

    public enum WordWrap { Default, Wrap, NoWrap }

    public enum FormatType { None, Numeric, DateTime, Custom }

    public enum ToolTipAnchor { Default, Object, Cursor }

    public enum Locations { Default, Top, Bottom, Left, Right }

    public enum GroupElementLocation { Default, BeforeText, AfterText }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool HighPriority { get; set; }
    }

    public class AppearanceObject
    {
        private Font m_Font;

        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get { return m_Font ?? Control.DefaultFont; } set { m_Font = value; } }
        public FontStyle FontStyleDelta { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public StringFormat GetStringFormat()
        {
            var format = new StringFormat();
            format.Alignment = ToAlignment(TextOptions.HAlignment);
            format.LineAlignment = TextOptions.VAlignment == VertAlignment.Top ? StringAlignment.Near : TextOptions.VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (TextOptions.WordWrap == WordWrap.NoWrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            return format;
        }

        private static StringAlignment ToAlignment(HorzAlignment _alignment)
        {
            return _alignment == HorzAlignment.Center ? StringAlignment.Center : _alignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class OptionsLayoutBase
    {
        public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase();
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";

        public string GetDisplayText(object _value)
        {
            if (_value == null || _value is DBNull)
                return "";
            if (FormatType != FormatType.None && FormatString.Length > 0 && _value is IFormattable formattable)
                return formattable.ToString(FormatString, null);
            return _value.ToString();
        }
    }

    public class KeyShortcut
    {
        public KeyShortcut(Keys _key)
        {
            Key = _key;
        }

        public Keys Key { get; }
    }

    /// <summary>A list of images; designers fill it from a serialized stream.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer _container)
        {
            _container?.Add(this);
        }

        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public Size ImageSize { get; set; } = new Size(16, 16);
        /// <summary>
        /// Only stored in this stub, and the images are never changed; the real collection makes
        /// this color transparent in its images.
        /// </summary>
        public Color TransparentColor { get; set; }

        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(Images); }
            set
            {
                Images.Clear();
                if (value != null)
                    Images.AddRange(value.Images);
            }
        }
    }

    /// <summary>An image collection's images, each with an optional key.</summary>
    public class ImageCollectionImages : List<Image>
    {
        private readonly Dictionary<int, string> m_Keys = new Dictionary<int, string>();

        public void Add(string _key, Image _image)
        {
            Add(_image);
            m_Keys[Count - 1] = _key;
        }

        public void SetKeyName(int _index, string _key)
        {
            m_Keys[_index] = _key;
        }

        public Image this[string _key]
        {
            get
            {
                foreach (var pair in m_Keys)
                    if (pair.Value == _key && pair.Key < Count)
                        return this[pair.Key];
                return null;
            }
        }

        public new void Clear()
        {
            base.Clear();
            m_Keys.Clear();
        }
    }

    /// <summary>The serialized form of an ImageCollection's images (a list of PNG blobs).</summary>
    [Serializable]
    public class ImageCollectionStreamer : ISerializable
    {
        public ImageCollectionStreamer(IEnumerable<Image> _images)
        {
            Images = new List<Image>(_images);
        }

        protected ImageCollectionStreamer(SerializationInfo _info, StreamingContext _context)
        {
            Images = new List<Image>();
            foreach (byte[] blob in (byte[][])_info.GetValue("Images", typeof(byte[][])))
                Images.Add(Image.FromStream(new MemoryStream(blob)));
        }

        public List<Image> Images { get; }

        public void GetObjectData(SerializationInfo _info, StreamingContext _context)
        {
            var blobs = new List<byte[]>();
            foreach (Image image in Images)
            {
                var stream = new MemoryStream();
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                blobs.Add(stream.ToArray());
            }
            _info.AddValue("Images", blobs.ToArray());
        }
    }
    public class SvgImageCollection : Component, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private readonly Dictionary<string, string> m_Names = new Dictionary<string, string>();
        private readonly Dictionary<string, DevExpress.Utils.Svg.SvgImage> m_Images = new Dictionary<string, DevExpress.Utils.Svg.SvgImage>();

        public SvgImageCollection()
        {
        }

        public SvgImageCollection(IContainer _container)
        {
            _container?.Add(this);
        }

        /// <summary>
        /// Only records the URI under the name in this stub; the real collection loads the SVG
        /// image that the URI points to.
        /// </summary>
        public void Add(string _name, string _uri)
        {
            m_Names[_name] = _uri;
        }

        /// <summary>
        /// Images are only kept in a dictionary here, with no way to read them back, unlike the
        /// real collection, which serves them to controls by index or name.
        /// </summary>
        public void Add(string _name, DevExpress.Utils.Svg.SvgImage _image)
        {
            m_Images[_name] = _image;
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object _object, string _text)
        {
            Object = _object;
            Text = _text;
        }

        public object Object { get; }
        public string Text { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control _control, Point _point)
        {
            SelectedControl = _control;
            ControlMousePosition = _point;
        }

        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipController : Component
    {
        public ToolTipController()
        {
        }

        public ToolTipController(IContainer _container)
        {
            _container?.Add(this);
        }

        private readonly Dictionary<Control, SuperToolTip> m_SuperTips = new Dictionary<Control, SuperToolTip>();

        /// <summary>
        /// Never raised in this stub, and tips given to SetSuperTip are only stored; the real
        /// controller raises this event when the mouse rests over a control and shows the tips it
        /// holds.
        /// </summary>
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public void SetSuperTip(Control _control, SuperToolTip _tip)
        {
            m_SuperTips[_control] = _tip;
        }
    }
}
