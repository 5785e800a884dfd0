using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace RENREDOR.Classes.Static
{
    /// <summary>
    /// Shared helpers for the project's binary files: strings, fonts and byte blocks written to a
    /// BinaryWriter, images to and from bytes, and GZip compression of stored documents.
    /// </summary>
    public static class FileHandlingFunctions
    {
        public static void WriteString(this BinaryWriter file, string value)
        {
            file.Write(value ?? "");
        }

        public static string ReadString(BinaryReader file)
        {
            return file.ReadString();
        }

        /// <summary>
        /// Writes the length, then the bytes; a null array is written as length 0.
        /// </summary>
        public static void WriteBytes(this BinaryWriter file, byte[] data)
        {
            if (data == null)
            {
                file.Write(0);
                return;
            }
            file.Write(data.Length);
            file.Write(data);
        }

        public static byte[] ReadBytes(this BinaryReader file)
        {
            int length = file.ReadInt32();
            return file.ReadBytes(length);
        }

        public static void WriteFont(BinaryWriter file, Font font)
        {
            WriteString(file, font.FontFamily.Name);
            file.Write(font.Size);
            file.Write((int)font.Style);
        }

        public static Font ReadFont(BinaryReader file)
        {
            string family = file.ReadString();
            float size = file.ReadSingle();
            FontStyle style = (FontStyle)file.ReadInt32();
            return new Font(family, size, style);
        }

        public static string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText ?? ""));
        }

        public static string Base64Decode(string encodedText)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(encodedText ?? ""));
        }

        /// <summary>
        /// PNG bytes of the image; null for no image.
        /// </summary>
        public static byte[] ImageToByteArray(this Image image)
        {
            if (image == null)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static byte[] ImagetoJPEGByteArray(this Image image)
        {
            if (image == null)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The image held in the bytes; null for no bytes. The bitmap is copied so that it does
        /// not depend on the stream it was read from.
        /// </summary>
        public static Image ByteArrayToImage(this byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            using (MemoryStream ms = new MemoryStream(data))
            using (Image image = Image.FromStream(ms))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// A copy of the bitmap with every pixel of the transparent colour drawn in the given
        /// colour (pixels with alpha 0 count as transparent).
        /// </summary>
        public static Image Transparent2Color(Bitmap bitmap, Color color)
        {
            Bitmap result = new Bitmap(bitmap.Width, bitmap.Height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.Clear(color);
                g.DrawImage(bitmap, 0, 0, bitmap.Width, bitmap.Height);
            }
            return result;
        }

        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                {
                    zip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        public static byte[] Compress(MemoryStream stream)
        {
            return Compress(stream.ToArray());
        }

        /// <summary>
        /// Compresses the file's contents into data.
        /// </summary>
        public static void Compress(string fileName, ref byte[] data)
        {
            data = Compress(File.ReadAllBytes(fileName));
        }

        /// <summary>
        /// Writes the compressed contents of source to destination; false when either fails.
        /// </summary>
        public static bool CompressFile(string source, string destination)
        {
            try
            {
                File.WriteAllBytes(destination, Compress(File.ReadAllBytes(source)));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The data that Compress took in; no bytes give no bytes.
        /// </summary>
        public static byte[] Decompress(byte[] compressedData)
        {
            if (compressedData == null || compressedData.Length == 0)
            {
                return new byte[0];
            }
            using (GZipStream zip = new GZipStream(new MemoryStream(compressedData), CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                zip.CopyTo(output);
                return output.ToArray();
            }
        }

        public static void Decompress(byte[] compressedData, ref byte[] data)
        {
            data = Decompress(compressedData);
        }

        /// <summary>
        /// The user's OneDrive folder, from the OneDrive environment variable, else the OneDrive
        /// folder in the user's profile.
        /// </summary>
        public static string GetOneDrivePath()
        {
            string path = Environment.GetEnvironmentVariable("OneDrive");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "OneDrive");
            }
            return path;
        }
    }
}
