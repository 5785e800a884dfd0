// Stand-in for DevExpress DevExpress.Drawing (image formats, convertible from System.Drawing's).
using System.Drawing.Imaging;

namespace DevExpress.Drawing
{
    /// <summary>Page margins in report units.</summary>
    public class DXMargins
    {
        public DXMargins(float _left, float _right, float _top, float _bottom)
        {
            Left = _left;
            Right = _right;
            Top = _top;
            Bottom = _bottom;
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
    }

    public sealed class DXImageFormat
    {
        private DXImageFormat(ImageFormat _format)
        {
            Format = _format;
        }

        public ImageFormat Format { get; }

        public static DXImageFormat Wmf { get; } = new DXImageFormat(ImageFormat.Wmf);
        public static DXImageFormat Png { get; } = new DXImageFormat(ImageFormat.Png);
        public static DXImageFormat Jpeg { get; } = new DXImageFormat(ImageFormat.Jpeg);
        public static DXImageFormat Bmp { get; } = new DXImageFormat(ImageFormat.Bmp);

        public static implicit operator DXImageFormat(ImageFormat _format)
        {
            return new DXImageFormat(_format);
        }
    }
}
