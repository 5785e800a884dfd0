using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TubeProUI.FileIO
{
    /// <summary>
    /// The reference image of a section file is stored as PNG bytes.
    /// </summary>
    public static class ImageBytes
    {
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
    }
}
