// Stand-in for AForge.NET (AForge.Imaging): the pixel buffer the filters, blob counter and transforms below work on.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Imaging
{
    /// <summary>
    /// A copy of an image's pixels, one byte a channel: 1 channel (8bpp gray), 3 (BGR) or 4 (BGRA).
    /// </summary>
    internal sealed class Pixels
    {
        public int Width;
        public int Height;
        public int Channels;
        public byte[] Data;

        public Pixels(int width, int height, int channels)
        {
            Width = width;
            Height = height;
            Channels = channels;
            Data = new byte[width * height * channels];
        }

        public int ColorChannels => Channels == 4 ? 3 : Channels;

        public int Index(int x, int y) => (y * Width + x) * Channels;

        public byte Gray(int x, int y) => Data[y * Width + x];

        public Pixels Clone()
        {
            Pixels copy = new Pixels(Width, Height, Channels);
            Buffer.BlockCopy(Data, 0, copy.Data, 0, Data.Length);
            return copy;
        }

        public static int ChannelsOf(PixelFormat format)
        {
            switch (format)
            {
                case PixelFormat.Format8bppIndexed: return 1;
                case PixelFormat.Format24bppRgb: return 3;
                case PixelFormat.Format32bppArgb:
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppPArgb: return 4;
                // This stub throws ArgumentException for any other format, where AForge.NET's blob
                // counter, Hough transform and template matching throw
                // UnsupportedImageFormatException.
                default: throw new ArgumentException("Unsupported pixel format of the source image: " + format);
            }
        }

        public static Pixels Read(BitmapData data)
        {
            Pixels p = new Pixels(data.Width, data.Height, ChannelsOf(data.PixelFormat));
            int row = p.Width * p.Channels;
            for (int y = 0; y < p.Height; y++)
            {
                Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), p.Data, y * row, row);
            }
            return p;
        }

        public void Write(BitmapData data)
        {
            int row = Width * Channels;
            for (int y = 0; y < Height; y++)
            {
                Marshal.Copy(Data, y * row, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row);
            }
        }

        public static Pixels Read(Bitmap image)
        {
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, image.PixelFormat);
            try
            {
                return Read(data);
            }
            finally
            {
                image.UnlockBits(data);
            }
        }

        public void Write(Bitmap image)
        {
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, image.PixelFormat);
            try
            {
                Write(data);
            }
            finally
            {
                image.UnlockBits(data);
            }
        }

        public Bitmap ToBitmap()
        {
            Bitmap image = Channels == 1 ? CreateGrayscaleImage(Width, Height)
                : new Bitmap(Width, Height, Channels == 3 ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb);
            Write(image);
            return image;
        }

        public static Bitmap CreateGrayscaleImage(int width, int height)
        {
            Bitmap image = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            ColorPalette palette = image.Palette;
            for (int i = 0; i < 256; i++)
            {
                palette.Entries[i] = Color.FromArgb(i, i, i);
            }
            image.Palette = palette;
            return image;
        }

        public void RequireGray()
        {
            if (Channels != 1)
            {
                throw new ArgumentException("Unsupported pixel format of the source image: only 8bpp grayscale images are accepted.");
            }
        }
    }
}
