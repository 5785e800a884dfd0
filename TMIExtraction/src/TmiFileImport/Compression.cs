/*
 * Decompresses a file laid out as a 245-character header, a single-precision value, a 32-bit
 * original size and then the compressed bytes. DecompressFile reads and checks the header, and
 * DecompressData sizes the output buffer from the stored size and calls the native uncompress.
 * Errors surface to the caller as exceptions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace TmiFileImport
{
    public class Compression
    {

        [DllImport("htczlib.dll", EntryPoint = "uncompress")]
        public static extern int uncompress(byte[] dest, ref uint destLen, byte[] src, uint srcLen);

        public void DecompressFile(string InFile,string outFile)
        {
            try
            {
                //HTC-TMI
                char[] BM = new char[245];
                FileInfo FI = new FileInfo(InFile);
                long FileLength = FI.Length;

                byte[] Buffer = new byte[4096];
                byte[] CopiedData;
                int OrigSize;
                using (var SourceReader = new BinaryReader(File.Open(InFile, FileMode.Open)))
                {
                    // These reads must keep the file's field order: header text, then the float,
                    // then the size, then the payload.
                    SourceReader.Read(BM, 0, 245);
                    float Ver = SourceReader.ReadSingle();
                    OrigSize = SourceReader.ReadInt32();
                    // Asking for the whole file length reads all bytes left after the header
                    // fields.
                    CopiedData = SourceReader.ReadBytes((int)FileLength);
                }

                string sBM = new string(BM);
                // A file whose header lacks this marker produces no output and raises no error.
                if (sBM.StartsWith("HTC-TMI"))
                {
                    byte[] DecompData = DecompressData(CopiedData,OrigSize);

                    if (File.Exists(@outFile))
                    {
                        File.Delete(@outFile);
                    }
                    using (var DeCompDestination = new BinaryWriter(File.Open(@outFile, FileMode.Create)))
                    {
                        DeCompDestination.Write(DecompData);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private byte[] DecompressData(byte[] TheData,int origSize)
        {
            if (origSize < 0)
            {
                throw new InvalidDataException("Invalid original size.");
            }

            uint DiskSize = (uint)origSize;
            byte[] decompData = new byte[DiskSize];

            //Decompress Data
            int result = uncompress(decompData, ref DiskSize, TheData, (uint)TheData.Length);
            // A nonzero return from uncompress means the data did not decompress into the given
            // buffer.
            if (result != 0)
            {
                throw new InvalidDataException("Decompression failed.");
            }

            return decompData;
        }
    }
}
