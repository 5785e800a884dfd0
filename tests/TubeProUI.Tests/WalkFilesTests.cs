/*
 * Checks two layout imports. A TMI section of one row, row 5 with three tubes, is run through
 * ProjectFile's private populateMap into a fresh Project, and the test checks each shape's row and
 * tube numbers. A three-circle DXF is imported, exported, then imported again into a new project,
 * and the test checks that the tube diameters and X positions survive the round trip.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using TmiFileImport;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The file formats walked as a user feeds them: what a TMI project's layout becomes in the
    /// project (the TMI import's extraction step needs WPF, so its layout step is run directly),
    /// and a DXF drawing's tube sizes through the layout import and export.
    /// </summary>
    public class WalkFilesTests
    {
        [Fact]
        public void TmiLayoutTubesKeepTheirRowAndTubeNumbers()
        {
            TMIProjectFile tmi = new TMIProjectFile();
            T45Layout.Section section = new T45Layout.Section { Name = "North" };
            T45Layout.Row row = new T45Layout.Row { RowIndex = 5 };
            for (int t = 1; t <= 3; t++)
            {
                row.Tubes.Add(new T45Layout.Tube { RowIndex = 5, TubeIndex = t, X = t * 10, Y = 50, Diameter = 5, Visible = true });
            }
            section.Rows.Add(row);
            tmi.Layout.Sections.Add(section);
            Project project = new Project(true);

            // populateMap takes the target project, the TMI data and a string, which is left empty
            // here.
            typeof(ProjectFile).GetMethod("populateMap", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new ProjectFile(), new object[] { project, tmi, "" });

            // Expects RowIndex 5 with RowTubeIndex 1, 2, 3, in the order the tubes were added.
            Assert.Equal(new[] { "5.1", "5.2", "5.3" }, project.ShapeLayout.Shapes.Select(s => s.RowIndex + "." + s.RowTubeIndex));
        }

        [Fact]
        public void DxfLayoutKeepsTheDrawingsTubeSizes()
        {
            string drawing = Path.GetTempFileName(), exported = Path.GetTempFileName();
            // Each CIRCLE gives X (code 10) as i*1.181, Y (code 20) as 2 and radius (code 40) as
            // 0.375. The expected tube OD is therefore the diameter 0.75, at X 0, 1.181 and 2.362.
            string circles = string.Concat(Enumerable.Range(0, 3).Select(i => "0\nCIRCLE\n8\n0\n10\n" + (i * 1.181) + "\n20\n2\n40\n0.375\n"));
            File.WriteAllText(drawing, "0\nSECTION\n2\nHEADER\n9\n$INSUNITS\n70\n1\n0\nENDSEC\n0\nSECTION\n2\nENTITIES\n" + circles + "0\nENDSEC\n0\nEOF\n");
            using (frmMain main = new frmMain())
            {
                main.ImportDxf(drawing);
                // Formatting each tube as "OD@X" and sorting the strings makes the comparison
                // independent of import order.
                string[] tubes = Globals.Project.Layout.Tubes.Select(t => t.OD.ToString("0.###") + "@" + t.X.ToString("0.###")).OrderBy(t => t).ToArray();
                Assert.Equal(new[] { "0.75@0", "0.75@1.181", "0.75@2.362" }, tubes);

                main.ExportDxf(exported);
                // NewProject empties the layout, so the second import alone must rebuild the same
                // three tubes.
                main.NewProject();
                main.ImportDxf(exported);
                Assert.Equal(tubes, Globals.Project.Layout.Tubes.Select(t => t.OD.ToString("0.###") + "@" + t.X.ToString("0.###")).OrderBy(t => t));
            }
            File.Delete(drawing);
            File.Delete(exported);
        }
    }
}
