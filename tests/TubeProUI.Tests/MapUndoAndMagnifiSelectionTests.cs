using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Geometry;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The map editor's undo, a PDF map page read into a DXF, and the selection of the tubes a
    /// Magnifi inspection folder lists.
    /// </summary>
    public class MapUndoAndMagnifiSelectionTests
    {
        [Fact]
        public void UndoBringsBackTheTubesTheDeleteKeyRemoved()
        {
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                Globals.Project.ShapeLayout.Shapes[5].Selected = true;
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main.vptMap, new object[] { new KeyEventArgs(Keys.Delete) });
                Assert.Equal(11, Globals.Project.Layout.TubeCount);

                main.vptMap.Undo();

                Assert.Equal(12, Globals.Project.Layout.TubeCount);
                Assert.Equal(12, main.vptMap.Entities.Count);
            }
        }

        [Fact]
        public void MagnifiListedTubesAreTheOnesItsFolderDescriptionNames()
        {
            string folder = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString());
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                ShapeLayout.Shape[] scanned = { Globals.Project.ShapeLayout.Shapes[1], Globals.Project.ShapeLayout.Shapes[6] };
                // A tube numbered on the section grid goes by its assigned row and tube.
                scanned[1].RowDirection = ShapeLayout.RowDirectionEnum.Grid;
                scanned[1].AssignedRowIndex = 9;
                scanned[1].AssignedTubeIndex = 9;
                Globals.Project.MagnifiSetupProject(folder);
                Globals.Project.MagnifiConnectionLoaded = true;
                new Integration.Magnifi().UpdateGeometry(folder, Globals.Project, scanned.ToList(), false);

                Assert.Equal(scanned, Globals.Project.MagnifiSelectListedTubes(Globals.Project.ShapeLayout.Shapes));
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A PDF map page read into a temporary DXF names that DXF and leaves no empty temporary
        /// file behind (here PDFImport.exe is absent, so no DXF is written either).
        /// </summary>
        [Fact]
        public void PdfPageReadIntoATemporaryDxfNamesItAndLeavesNoEmptyFileBehind()
        {
            string temp = Path.GetTempPath();
            string[] before = Directory.GetFiles(temp);

            Assert.False(new FileExport.PdfExtraction().PdfToDxf(Path.Combine(temp, "map.pdf"), 1, out string dxf));

            Assert.Equal(Path.Combine(temp, Path.GetFileName(dxf)), dxf);
            Assert.Equal(".dxf", Path.GetExtension(dxf));
            Assert.DoesNotContain(Directory.GetFiles(temp).Except(before), f => new FileInfo(f).Length == 0);
        }
    }
}
