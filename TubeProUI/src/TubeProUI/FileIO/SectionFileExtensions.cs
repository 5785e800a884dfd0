using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TubeProUI.FileIO
{
    /// <summary>
    /// What the section file writes beside the BinaryWriter's own members: its strings, read back
    /// with ReadString, and the reference image as PNG bytes.
    /// </summary>
    public static class SectionFileExtensions
    {
        public static void WriteString(this BinaryWriter w, string value)
        {
            w.Write(value ?? "");
        }

        /// <summary>
        /// No image is stored as no bytes.
        /// </summary>
        public static byte[] ImageToByteArrayPNG(this Image image)
        {
            if (image == null) return null;
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static Image ByteArrayToImagePNG(this byte[] data)
        {
            if (data == null || data.Length == 0) return null;
            using (MemoryStream ms = new MemoryStream(data))
            using (Image image = Image.FromStream(ms))
            {
                return new Bitmap(image);
            }
        }
    }
}
