using System;
using System.IO;
using System.Linq;
using Xunit;

// Windows and controls are made on one thread at a time: Mono's WinForms does not take them from
// parallel test threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TubeProUI.Tests
{
    /// <summary>
    /// The project file job as the main window runs it: a new project saved and opened again.
    /// </summary>
    public class ProjectFileTests
    {
        private static string tempProjectFile()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".T6PRJ");
        }

        // The unlicensed copy stamps what it writes as version 1.106; the file opens again with
        // its sections' names, its settings and its map shapes (the SDS block).
        [Fact]
        public void SavedProjectOpensAgainWithItsLayoutAndMapShapes()
        {
            string file = tempProjectFile();
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                Globals.Project.ShapeLayout.Shapes[5].X += 7;
                Globals.Project.Layout.Sections[0].Name = "North Wall";
                Globals.Project.CriticalDefectCodes = "PLG,RSTR";
                main.SaveProject(file);

                using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
                {
                    Assert.Equal(1.106, r.ReadDouble());
                }
                Project opened = new Project(true);
                Assert.Null(opened.ReadFromFile(file, false));
                Assert.Equal("North Wall", opened.Layout.Sections[0].Name);
                Assert.Equal("PLG,RSTR", opened.CriticalDefectCodes);
                Assert.Equal(Globals.Project.ShapeLayout.Shapes.Select(s => s.X + "," + s.Y), opened.ShapeLayout.Shapes.Select(s => s.X + "," + s.Y));
            }
            File.Delete(file);
        }

        // A section's offset from the bundle centre, entered in its properties, opens again as
        // saved.
        [Fact]
        public void SectionOffsetFromTheBundleCentreOpensAgainAsSaved()
        {
            string file = tempProjectFile();
            using (frmMain main = Walk.mainWithGrid())
            {
                var section = Globals.Project.Layout.Sections[0];
                section.BaseProperties.CustomProperty("Y-Offset From Bundle Center", true).DValue = 2.5;
                section.ApplyProperties(section.BaseProperties);
                main.SaveProject(file);

                Project opened = new Project(true);
                Assert.Null(opened.ReadFromFile(file, false));
                Assert.Equal(section.YOffset, opened.Layout.Sections[0].YOffset);
            }
            File.Delete(file);
        }

        // A save into a folder that is not there fails: the failure reaches the save command,
        // which tells the user and then neither names the file in the title nor reports it saved.
        [Fact]
        public void SaveIntoAMissingFolderFailsWithoutNamingTheFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "North.T6PRJ");
            using (frmMain main = new frmMain())
            {
                bool told = false;
                Walk.whenShown(d => d.GetType().Name == "MessageBoxForm", d => { told = true; d.Close(); });
                main.SaveProject(file);
                Assert.True(told);
                Assert.DoesNotContain("North.T6PRJ", main.Text);
            }
        }

        [Fact]
        public void FileOfALaterProgramVersionIsRefused()
        {
            string file = tempProjectFile();
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                w.Write(6.004);
                w.Write(1234);
            }
            Assert.Contains("later version", new Project(true).ReadFromFile(file, false));
            File.Delete(file);
        }

        [Fact]
        public void DmsConnectionSettingsAreKeptEncryptedForTheNextProject()
        {
            string kept = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("server");
            try
            {
                Project p = new Project(true);
                p.DmsProperties.CustomProperty("Connection Server", true).Value = "inspection-dms";
                p.StoreDmsProperties();

                Assert.NotEqual("inspection-dms", RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("server"));
                Assert.Equal("inspection-dms", new Project(true).ConnectionStringBuilder.DataSource);
            }
            finally
            {
                RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("server", kept);
            }
        }
    }
}
