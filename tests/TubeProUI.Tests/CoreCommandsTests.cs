/*
 * Lays out 3 rows of 4 tubes, exports them to DXF, starts a new project and imports the file back.
 * It checks the tube count and the tube coordinates.
 */
using System.IO;
using System.Linq;
using devDept.Geometry;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The main window's layout commands: a DXF it exports, its DXF import reads back into a new
    /// project's tube layout.
    /// </summary>
    public class CoreCommandsTests
    {
        private static double[] xs()
        {
            // Rounding to three decimals and sorting makes the comparison independent of shape
            // order and of tiny floating-point differences.
            return Globals.Project.ShapeLayout.Shapes.Select(s => System.Math.Round(s.X, 3)).OrderBy(x => x).ToArray();
        }

        private static double[] ys()
        {
            return Globals.Project.ShapeLayout.Shapes.Select(s => System.Math.Round(s.Y, 3)).OrderBy(y => y).ToArray();
        }

        [Fact]
        public void ExportedDxfImportsIntoANewProject()
        {
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".dxf");
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                double[] written = xs();
                double[] writtenY = ys();
                main.ExportDxf(file);

                main.NewProject();
                main.ImportDxf(file);

                // Twelve tubes means all 3 x 4 tubes came back.
                Assert.Equal(12, Globals.Project.Layout.TubeCount);
                Assert.Equal(written, xs());
                Assert.Equal(writtenY, ys());
            }
            File.Delete(file);
        }
    }
}
