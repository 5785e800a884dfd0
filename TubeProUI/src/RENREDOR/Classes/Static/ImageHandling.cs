using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using WELRONEX.MetaDraw;

namespace RENREDOR.Classes.Static
{
    /// <summary>
    /// Resizing and cutting of pictures before they are stored or shown, and copying of drawings.
    /// </summary>
    public class ImageHandling
    {
        /// <summary>
        /// A copy scaled so that its longer side is maxSize pixels, keeping the aspect ratio.
        /// </summary>
        public Image ResizeImage(Image image, int maxSize)
        {
            double scale = (double)maxSize / Math.Max(image.Width, image.Height);
            Size size = new Size(Math.Max(1, (int)Math.Round(image.Width * scale)), Math.Max(1, (int)Math.Round(image.Height * scale)));
            return ResizeImage(image, size, false);
        }

        /// <summary>
        /// A copy drawn at the given size; with keepAspectRatio the picture is fitted inside the
        /// size and the copy takes the fitted size.
        /// </summary>
        public Image ResizeImage(Image image, Size size, bool keepAspectRatio)
        {
            if (keepAspectRatio)
            {
                double scale = Math.Min((double)size.Width / image.Width, (double)size.Height / image.Height);
                size = new Size(Math.Max(1, (int)Math.Round(image.Width * scale)), Math.Max(1, (int)Math.Round(image.Height * scale)));
            }
            Bitmap result = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, size.Width, size.Height);
            }
            return result;
        }

        /// <summary>
        /// The part of the picture at (x, y) of the given size, in pixels.
        /// </summary>
        public Image CutImage(Image image, int x, int y, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, new Rectangle(0, 0, width, height), new Rectangle(x, y, width, height), GraphicsUnit.Pixel);
            }
            return result;
        }

        /// <summary>
        /// The screen's horizontal and vertical resolution, in dots per inch.
        /// </summary>
        public void GetScreenInfo(out double tpiResolution, out double ppiResolution)
        {
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                tpiResolution = g.DpiX;
                ppiResolution = g.DpiY;
            }
        }

        /// <summary>
        /// Replaces the target drawing's contents with a copy of the source drawing (its picture,
        /// objects and tags), through the drawing's own data stream.
        /// </summary>
        public void duplicateMDContents(MetaDraw source, MetaDraw target)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                source.SaveData(ms);
                ms.Position = 0;
                target.LoadData(ms);
            }
        }
    }
}
