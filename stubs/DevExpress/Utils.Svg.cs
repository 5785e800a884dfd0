// Stand-in for DevExpress DevExpress.Utils.Svg (an SVG image kept as its source bytes; not drawn).
using System;
using System.IO;

namespace DevExpress.Utils.Svg
{
    [Serializable]
    public class SvgImage
    {
        public SvgImage()
        {
            Data = new byte[0];
        }

        public SvgImage(Stream _stream)
        {
            var copy = new MemoryStream();
            _stream.CopyTo(copy);
            Data = copy.ToArray();
        }

        public byte[] Data { get; }

        public static SvgImage FromStream(Stream _stream)
        {
            return new SvgImage(_stream);
        }
    }

    /// <summary>Named built-in SVG images (none are named by the callers).</summary>
    public static class CommonSvgImages
    {
    }
}
