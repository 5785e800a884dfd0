/*
 * Expands a tagged compressed file into a raw output file through a native uncompress call.
 * DecompressFile reads the header, a skipped float and the original size, then passes the rest to
 * DecompressData. That method throws on a nonzero return code, and DecompressFile reports any
 * failure in a message box.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TubeProUI.TMI.Extraction
{
    class Compression
    {
        [DllImport("htczlib.dll", CharSet = CharSet.Ansi,
            EntryPoint = "uncompress", ExactSpelling = false)]
        public static extern int
            uncompress(byte[] dest, ref UInt32 destLen,
            byte[] src, UInt32 srcLen);

        public void DecompressFile(string InFile, string outFile)
        {
            try
            {
                /*open infile */
                char[] hdr = new char[245];

                byte[] data;
                long infileLen = new FileInfo(InFile).Length;
                int origSize;

                using (BinaryReader reader = new BinaryReader(File.Open(InFile, FileMode.Open)))
                {
                    reader.Read(hdr, 0, 245);
                    reader.ReadSingle();
                    origSize = reader.ReadInt32();
                    // ReadBytes stops at the end of the stream, so asking for the whole file
                    // length takes every byte after the size field.
                    data = reader.ReadBytes((int)infileLen);
                }

                string SHeader = new string(hdr);

                //Verify the file is a TMI file
                if (SHeader.StartsWith("BRARIBEX-TMI"))
                {
                    byte[] unc = DecompressData(data, origSize);
                    if (File.Exists(outFile))
                    {
                        File.Delete(outFile);
                    }

                    using (BinaryWriter writer = new BinaryWriter(File.Open(outFile, FileMode.Create)))
                    {
                        writer.Write(unc);
                    }
                }
                
            }
            catch (Exception ex)
            {
                // Every failure, including a nonzero code from DecompressData, ends here and is
                // not rethrown.
                MessageBox.Show(ex.Message);
                return;
            }
        }

        private byte[] DecompressData(byte[] TheData , int origSize)
        {
            UInt32 nBufferSize;
            nBufferSize = (UInt32)origSize;

            // The output buffer is sized from the size stored in the file.
            byte[] bytes = new byte[(int)nBufferSize];

            int ret = uncompress(bytes, ref nBufferSize, TheData, (uint)TheData.Length);
            if (ret != 0)
            {
                throw new InvalidDataException("Decompression failed with code " + ret);
            }

            return bytes;
        }
    }
}
