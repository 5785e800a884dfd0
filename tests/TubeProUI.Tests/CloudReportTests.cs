/*
 * Saves a cloud report for the current project, decompresses the saved file, and checks that it
 * holds the version 11 as a double followed by the project's cloud XML.
 */
using System;
using System.IO;
using RENREDOR.Classes.Static;
using Xunit;

namespace TubeProUI.Tests
{
    public class CloudReportTests
    {
        [Fact]
        public void CloudReportHoldsTheProjectAfterItsVersion()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cloud");
            using (frmMain main = new frmMain())
            {
                Assert.True(new CloudReport().SaveCloudReport(file, Globals.Project));

                using (BinaryReader r = new BinaryReader(new MemoryStream(FileHandlingFunctions.Decompress(File.ReadAllBytes(file)))))
                {
                    Assert.Equal(11d, r.ReadDouble());
                    // ReadString reads the length-prefixed string format that
                    // BinaryWriter.Write(string) produces.
                    Assert.Equal(Globals.Project.GetCloudXMLString(), r.ReadString());
                }
            }
            File.Delete(file);
        }
    }
}
