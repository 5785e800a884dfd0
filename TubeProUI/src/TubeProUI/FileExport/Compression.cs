/*
 * Turns one PDF page into a DXF file by running an external import program, and gzip-compresses or
 * decompresses byte arrays in memory. The short PdfToDxf overload picks a random temporary .dxf
 * name and passes fixed defaults to the full overload. The full overload deletes any old output,
 * runs the program hidden, waits for it, and reports success only if the output file then exists.
 * The compression helpers come in pairs: the ref forms replace the caller's array with the result,
 * and the others return a new array and leave the input as it is.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using System.Windows;

namespace TubeProUI.FileExport
{
    public class PdfExtraction
    {
        /// <summary>
        /// This function relys on the PDFImport.exe program in the MELREMEX.T6\Applications folder
        /// This will read a page of the PDF and export it to a temporary DXF file
        /// </summary>
        /// <param name="infile"></param>
        /// <param name="pageIndex"></param>
        /// <param name="tfile">the temporary DXF file written</param>
        public bool PdfToDxf(string infile, int pageIndex, out string tfile)
        {
            // tfile is assigned first so the out parameter has a value even when an exception
            // makes the method return false.
            tfile = null;
            try
            {
                tfile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".dxf");
                // The defaults are a tube OD of "1" and "0" for all three flip flags. A false
                // result can still leave tfile naming a file that was never written.
                return PdfToDxf(infile, tfile, pageIndex, "1", "0", "0", "0");
            }
            catch
            {
                return false;
            }
        }

        public bool PdfToDxf(string infile, string outfile, int pageIndex,string tubeOd, string flipXY,string flipHoriz, string flipVert)
        {
            try
            {

                // A stale output file is removed first, so the existence check after the run only
                // finds a file this run wrote.
                if (File.Exists(outfile))
                {
                    File.Delete(outfile);
                }

                string path;
                path = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\MELREMEX.T6\\Applications", "PDFImport.exe");
                ProcessStartInfo StartInfo = new ProcessStartInfo(path);


                StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // Both paths are quoted so they can contain spaces. The flags go out in the order
                // flipXY, flipVert, flipHoriz, which is not the parameter order.
                StartInfo.Arguments = "\"" + infile + "\" \"" + outfile + "\" " + pageIndex + " " + tubeOd + " " + flipXY + " " + flipVert + " " + flipHoriz;

                StartInfo.ErrorDialog = true;

                Process p = Process.Start(StartInfo);

                // There is no timeout, so the caller blocks until the program exits. The exit code
                // is not read; only the output file decides the result.
                p.WaitForExit();

                if (File.Exists(outfile))
                {
                    return true;
                }
                else
                {
                    return false;
                }


            }
            catch (Exception ex)
            { 
                // Any exception is shown in a WPF message box and reported as false.
                System.Windows.MessageBox.Show("Error:" + ex.Message, "Error Importing PDF", MessageBoxButton.OK, MessageBoxImage.Error);
                return false; 
            }
        }
    }

    public static class ByteArrayCompressionUtility
    {
        /// <summary>
        /// A 64 KB buffer sits between the caller's writes or reads and the GZipStream.
        /// </summary>
        private static int BUFFER_SIZE = 64 * 1024;

        public static void Compress(ref byte[] inputData)
        {
            if (inputData == null)
                throw new ArgumentNullException("inputData must be non-null");

            using (var compressIntoMs = new MemoryStream())
            {
                // Disposing the buffered stream flushes it into the GZipStream and closes that,
                // which finishes the gzip data. ToArray is read after this block, and it still
                // works on the closed MemoryStream.
                using (
                    var gzs = new BufferedStream(
                        new GZipStream(
                            compressIntoMs,
                            CompressionMode.Compress),
                        BUFFER_SIZE))
                {
                    gzs.Write(inputData, 0, inputData.Length);
                }

                inputData = compressIntoMs.ToArray();
            }
        }

        public static void Decompress(ref byte[] inputData)
        {
            if (inputData == null)
                throw new ArgumentNullException("inputData must be non-null");

            using (var compressedMs = new MemoryStream(inputData))
            {
                using (var decompressedMs = new MemoryStream())
                {
                    using (
                        var gzs = new BufferedStream(
                            new GZipStream(
                                compressedMs,
                                CompressionMode.Decompress),
                            BUFFER_SIZE))
                    {
                        // CopyTo reads to the end of the gzip data. Input that is not gzip data
                        // throws, and inputData is then left unchanged.
                        gzs.CopyTo(decompressedMs);
                    }

                    inputData = decompressedMs.ToArray();
                }
            }
        }

        public static byte[] Compress(byte[] inputData)
        {
            if (inputData == null)
                throw new ArgumentNullException("inputData must be non-null");

            using (var compressIntoMs = new MemoryStream())
            {
                using (var gzs = new BufferedStream(new GZipStream(compressIntoMs, CompressionMode.Compress), BUFFER_SIZE))
                {
                    gzs.Write(inputData, 0, inputData.Length);
                }

                return compressIntoMs.ToArray();
            }
        }

        public static byte[] Decompress(byte[] inputData)
        {
            if (inputData == null)
                throw new ArgumentNullException("inputData must be non-null");

            using (var compressedMs = new MemoryStream(inputData))
            {
                using (var decompressedMs = new MemoryStream())
                {
                    using (var gzs = new BufferedStream(new GZipStream(compressedMs, CompressionMode.Decompress), BUFFER_SIZE))
                    {
                        gzs.CopyTo(decompressedMs);
                    }

                    return decompressedMs.ToArray();
                }
            }
        }
    }
}
