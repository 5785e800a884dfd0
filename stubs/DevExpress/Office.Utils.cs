// Stand-in for DevExpress DevExpress.Office.Utils (office image formats).
namespace DevExpress.Office.Utils
{
    /// <summary>An image held by a document or a sheet.</summary>
    public class OfficeImage : System.IDisposable
    {
        public OfficeImage(System.Drawing.Image _image)
        {
            NativeImage = _image;
        }

        public System.Drawing.Image NativeImage { get; }
        public System.Drawing.Imaging.PixelFormat PixelFormat => NativeImage?.PixelFormat ?? System.Drawing.Imaging.PixelFormat.Undefined;

        public void Dispose()
        {
            NativeImage?.Dispose();
        }
    }

    public enum OfficeImageFormat { None, Bmp, Emf, Exif, Gif, Icon, Jpeg, MemoryBmp, Png, Tiff, Wmf }

    /// <summary>Conversions between screen pixels and document units (1/300 inch).</summary>
    public static class Units
    {
        public static System.Drawing.Point PixelsToDocuments(System.Drawing.Point _point, float _dpiX, float _dpiY)
        {
            return new System.Drawing.Point((int)System.Math.Round(_point.X * 300f / _dpiX), (int)System.Math.Round(_point.Y * 300f / _dpiY));
        }

        public static System.Drawing.Rectangle DocumentsToPixels(System.Drawing.Rectangle _rect, float _dpiX, float _dpiY)
        {
            return System.Drawing.Rectangle.FromLTRB((int)System.Math.Round(_rect.Left * _dpiX / 300f), (int)System.Math.Round(_rect.Top * _dpiY / 300f), (int)System.Math.Round(_rect.Right * _dpiX / 300f), (int)System.Math.Round(_rect.Bottom * _dpiY / 300f));
        }
    }
}
