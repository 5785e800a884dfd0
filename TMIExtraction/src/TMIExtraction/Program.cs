/*
 * Decompresses one file named on the command line by passing the input and output paths to
 * Compression.DecompressFile.
 */
using TmiFileImport;
namespace TMIExtraction
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            string InFile;
            string outFile;
            // With no arguments both paths fall back to fixed files under c:\temp, and with one
            // argument only the output path does.
            if (args.Length > 0)
            {
                InFile = args[0];
                outFile = args.Length > 1 ? args[1] : "c:\\temp\\decompressed.tmi";
            }
            else
            {
                InFile = "c:\\temp\\compressed.tmi";
                outFile = "c:\\temp\\decompressed.tmi";
            }

            Compression Compressor = new Compression();
            Compressor.DecompressFile(InFile, outFile);
        }
    }
}
