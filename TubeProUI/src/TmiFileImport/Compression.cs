/*
 * Reads a TMI file whose header begins with "HTC-TMI", inflates its payload through the native
 * zlib uncompress export, and writes the result to a new file. The layout read is a 245-character
 * header, a skipped float, a 32-bit original size, and then the compressed bytes to the end of the
 * file. Separate static helpers compress or decompress whole byte arrays in memory through managed
 * zlib streams, and both use CopyStream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;


namespace TmiFileImport
{
    public class Compression
    {
        [DllImport("htczlib.dll")]
        public static extern int uncompress(Byte[] dest, ref uint destLen, Byte[] src, uint srcLen);

        public void DecompressFile(string InFile, string outFile)
        {
            try
            {
                byte[] src;
                byte[] dst;
                int origSize;


                // The header is read as characters through the reader's text decoding, so the
                // number of bytes consumed depends on that encoding.
                char[] Header = new char[245];
                long length = new FileInfo(InFile).Length;

                using (BinaryReader br = new BinaryReader(System.IO.File.Open(InFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    br.Read(Header, 0, 245);
                    br.ReadSingle();
                    origSize = br.ReadInt32();
                    // Asking for the whole file length reads whatever remains after the header,
                    // the skipped float and the size, because ReadBytes stops at the end of the
                    // stream.
                    src = br.ReadBytes((int)length);
                }

                string strHeader = new string(Header);
                // Files without this prefix are left alone: nothing is written and no error is
                // raised.
                if (strHeader.StartsWith("HTC-TMI"))
                {
                    // a zlib stream expands at most 1032 times its compressed size
                    if (origSize < 0 || origSize > src.LongLength * 1032L)
                        throw new InvalidDataException("Invalid original size.");
                    dst = DecompressData(src, origSize);
                    // Any existing output file is replaced.
                    if (File.Exists(outFile))
                        File.Delete(outFile);
                    using (BinaryWriter bw = new BinaryWriter(System.IO.File.Open(outFile, FileMode.Create)))
                    {
                        bw.Write(dst);
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Returns a copy one byte longer with newByte in front, so {5, 6} with 9 gives {9, 5, 6};
        /// the input array is not changed.
        /// </summary>
        public Byte[] addByteToArray(Byte[] bArray, Byte newByte)
        {
            Byte[] newArray = new Byte[bArray.Length + 1];
            bArray.CopyTo(newArray, 1);
            newArray[0] = newByte;
            return newArray;
        }

        private Byte[] DecompressData(byte[] TheData, int origSize)
        {
            // The length is passed by reference because uncompress updates it with the number of
            // bytes it actually wrote.
            uint uorigSize = (uint)origSize;
            Byte[] WholeBoundary = new byte[uorigSize];
            // A failed inflate throws. The actual output length is ignored; the buffer is
            // always returned at the size stated in the header.
            if (uncompress(WholeBoundary, ref uorigSize, TheData, (uint)TheData.Length) != 0)
                throw new InvalidDataException("Decompression failed.");
            return WholeBoundary;

        }

        public static void CompressData(byte[] inData, out byte[] outData)
        {
            using (var outMemoryStream = new MemoryStream())
            using (var outZStream = new zlib.ZOutputStream(outMemoryStream, zlib.zlibConst.Z_DEFAULT_COMPRESSION))
            using (var inMemoryStream = new MemoryStream(inData))
            {
                CopyStream(inMemoryStream, outZStream);
                // finish is called before ToArray so that output still held by the zlib stream
                // reaches the memory stream.
                outZStream.finish();
                outData = outMemoryStream.ToArray();
            }
        }

        public static void DecompressData(byte[] inData, out byte[] outData)
        {
            using (var outMemoryStream = new MemoryStream())
            using (var outZStream = new zlib.ZOutputStream(outMemoryStream))
            using (var inMemoryStream = new MemoryStream(inData))
            {
                CopyStream(inMemoryStream, outZStream);
                outZStream.finish();
                outData = outMemoryStream.ToArray();
            }
        }

        public static void CopyStream(System.IO.Stream input, System.IO.Stream output)
        {
            // Copies in chunks of up to 2000 bytes until Read returns 0, then flushes the output.
            byte[] buffer = new byte[2000];
            int len;
            while ((len = input.Read(buffer, 0, 2000)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            output.Flush();
        }
    }
}
