using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace GUI
{
    /// <summary>
    /// Shared helpers of the section views: numbering text, list properties, strings in the
    /// project's binary files and bitmap conversions.
    /// </summary>
    public static partial class SectionUtilities
    {
        /// <summary>
        /// The number as text, or as letters (1 = A, 26 = Z, 27 = AA) when the project numbers
        /// in the AABB format.
        /// </summary>
        public static string GetNumber(int n, bool asLetters)
        {
            if (asLetters) return new Parsing().getLetterFromNumberAABBCC(n);
            return n.ToString();
        }

        /// <summary>
        /// The values as one list property string, separated by ';'.
        /// </summary>
        public static string ArrayToListString(string[] values)
        {
            return String.Join(";", values);
        }

        /// <summary>
        /// The index of value in names, which is the enum value of that name; 0 when it is not
        /// there.
        /// </summary>
        public static int EnumValueFromString(string value, string[] names)
        {
            int index = Array.IndexOf(names, value);
            return index < 0 ? 0 : index;
        }

        public static void WriteString(BinaryWriter file, string value)
        {
            file.Write(value ?? "");
        }

        public static string ReadString(BinaryReader file)
        {
            return file.ReadString();
        }

        /// <summary>
        /// Rounds value to the nearest multiple of step.
        /// </summary>
        public static double Snap(double value, double step)
        {
            return Math.Round(value / step) * step;
        }

        public static byte[] Compress(byte[] data)
        {
            return TubeProUI.FileExport.ByteArrayCompressionUtility.Compress(data);
        }

        public static byte[] Decompress(byte[] data)
        {
            return TubeProUI.FileExport.ByteArrayCompressionUtility.Decompress(data);
        }

        private static readonly Color[] _symbolColors =
        {
            Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple, Color.DeepSkyBlue,
            Color.Magenta, Color.Gold, Color.Brown, Color.DarkCyan, Color.OliveDrab, Color.DeepPink
        };

        /// <summary>
        /// The colour of the symbol with the given index; the colours repeat after the last one.
        /// </summary>
        public static Color GetColor(int index)
        {
            return _symbolColors[Math.Abs(index) % _symbolColors.Length];
        }

        /// <summary>
        /// The symbol's rectangle (X, Y, Width, Height, moved by the offset) cut from the source
        /// image.
        /// </summary>
        public static Bitmap GetSymbolShapeImage(Image source, Elements.Symbol symbol, int offsetX, int offsetY)
        {
            Bitmap result = new Bitmap(Math.Max(1, symbol.Width), Math.Max(1, symbol.Height));
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(source, new Rectangle(0, 0, result.Width, result.Height),
                    new Rectangle(symbol.X + offsetX, symbol.Y + offsetY, result.Width, result.Height), GraphicsUnit.Pixel);
            }
            return result;
        }

        /// <summary>
        /// The point turned about the centre by the angle in degrees.
        /// </summary>
        public static PointF RotatePoint(PointF point, PointF center, double angle)
        {
            double a = angle * Math.PI / 180.0;
            double dx = point.X - center.X;
            double dy = point.Y - center.Y;
            return new PointF((float)(center.X + dx * Math.Cos(a) - dy * Math.Sin(a)),
                (float)(center.Y + dx * Math.Sin(a) + dy * Math.Cos(a)));
        }

        public static byte[] ImageToByteArrayPNG(this Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static Image ByteArrayToImagePNG(this byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            using (Image image = Image.FromStream(ms))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// A copy of the bitmap in the given pixel format.
        /// </summary>
        public static Bitmap ConvertBitmapFormat(Image source, PixelFormat format)
        {
            Bitmap result = new Bitmap(source.Width, source.Height, format);
            result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(source, 0, 0, source.Width, source.Height);
            }
            return result;
        }

        /// <summary>
        /// A copy of the image drawn at the given size; with preserveAspectRatio the image keeps
        /// its proportions and fits inside that size.
        /// </summary>
        public static Image ResizeImage(Image image, Size size, bool preserveAspectRatio)
        {
            int width = size.Width;
            int height = size.Height;
            if (preserveAspectRatio)
            {
                float ratio = Math.Min((float)size.Width / image.Width, (float)size.Height / image.Height);
                width = Math.Max(1, (int)(image.Width * ratio));
                height = Math.Max(1, (int)(image.Height * ratio));
            }
            Bitmap result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, width, height);
            }
            return result;
        }
    }
}
