/*
 * Builds TMI files, which consist of a 245-byte ASCII header, a float, the data length and the
 * data packed by Compression.CompressData. It then runs TMIExtraction.exe under mono in a separate
 * process and checks the exit code and the output file, covering a byte-exact restore, a wrong
 * header and a truncated file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using TmiFileImport;
using Xunit;

namespace TMIExtraction.Tests
{
    public class TMIExtractionTests
    {
        /// <summary>
        /// The data is deterministic, so the restored output can be compared directly with this
        /// array.
        /// </summary>
        private static readonly byte[] Data = Enumerable.Range(0, 20000).Select(i => (byte)(i * i % 251)).ToArray();

        private static string MakeTmiFile(string header)
        {
            string path = Path.GetTempFileName();
            Compression.CompressData(Data, out byte[] packed);
            using (var bw = new BinaryWriter(File.Create(path)))
            {
                // PadRight fills the header with spaces to the fixed 245-byte field.
                bw.Write(Encoding.ASCII.GetBytes(header.PadRight(245)));
                bw.Write(1.5f);
                bw.Write(Data.Length);
                bw.Write(packed);
            }
            return path;
        }

        private static void RunProgram(string inFile, string outFile, bool succeeds = true)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TMIExtraction.exe");
            // The paths are quoted so that spaces in them survive; an exit code of 0 counts as
            // success.
            using (var p = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" \"{inFile}\" \"{outFile}\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(succeeds, p.ExitCode == 0);
            }
        }

        [Fact]
        public void Program_RestoresTheFileByteForByte()
        {
            string inFile = MakeTmiFile("HTC-TMI 1.0");
            string outFile = inFile + ".out";
            RunProgram(inFile, outFile);
            Assert.Equal(Data, File.ReadAllBytes(outFile));
        }

        [Fact]
        public void Program_WritesNothingWithoutHtcTmiHeader()
        {
            string inFile = MakeTmiFile("XYZ-TMI 1.0");
            string outFile = inFile + ".out";
            // An unrecognised header still exits with 0, but no output file is written.
            RunProgram(inFile, outFile);
            Assert.False(File.Exists(outFile));
        }

        [Fact]
        public void Program_TruncatedFileWritesNothingAndFails()
        {
            string inFile = MakeTmiFile("HTC-TMI 1.0");
            using (var fs = new FileStream(inFile, FileMode.Open))
            {
                // Halving the length cuts into the packed data, so the run must fail and write no
                // output.
                fs.SetLength(fs.Length / 2);
            }
            string outFile = inFile + ".out";
            RunProgram(inFile, outFile, false);
            Assert.False(File.Exists(outFile));
        }
    }
}
