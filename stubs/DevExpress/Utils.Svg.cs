// Stand-in for DevExpress DevExpress.Utils.Svg (an SVG image kept as its source bytes; not drawn).
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;

namespace DevExpress.Utils.Svg
{
    /// <summary>An SVG image; resources hold it as its bytes (a byte array resource converts to it).</summary>
    [Serializable]
    [TypeConverter(typeof(SvgImageConverter))]
    public class SvgImage
    {
        public SvgImage(Stream _stream)
        {
            var copy = new MemoryStream();
            _stream.CopyTo(copy);
            Data = copy.ToArray();
        }

        public byte[] Data { get; }

        public static implicit operator SvgImage(byte[] _data)
        {
            return _data == null ? null : new SvgImage(new MemoryStream(_data));
        }
    }

    public class SvgImageConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext _context, Type _sourceType)
        {
            return _sourceType == typeof(byte[]) || base.CanConvertFrom(_context, _sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext _context, CultureInfo _culture, object _value)
        {
            return _value is byte[] bytes ? new SvgImage(new MemoryStream(bytes)) : base.ConvertFrom(_context, _culture, _value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext _context, Type _destinationType)
        {
            return _destinationType == typeof(byte[]) || base.CanConvertTo(_context, _destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext _context, CultureInfo _culture, object _value, Type _destinationType)
        {
            return _destinationType == typeof(byte[]) && _value is SvgImage image ? image.Data : base.ConvertTo(_context, _culture, _value, _destinationType);
        }
    }

    /// <summary>Named built-in SVG images (none are named by the callers).</summary>
    public static class CommonSvgImages
    {
    }
}
