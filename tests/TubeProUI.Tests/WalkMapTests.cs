using System.IO;
using devDept.Geometry;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The map editor's work on a project opened from its file.
    /// </summary>
    public class WalkMapTests
    {
        // The map tools work on the layout's active section: after File > Open it is there
        // again, with the grid size the file kept for it.
        [Fact]
        public void OpenedProjectsMapHasItsSectionsAndTheirGridSizes()
        {
            string file = Path.Combine(Path.GetTempPath(), "walkmap-open.tpr");
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                Globals.Project.ShapeLayout.Sections[0].OriginalGridXSize = 2.25;
                main.SaveProject(file);

                main.OpenProject(file);
                ShapeLayout.ShapeSection section = Globals.Project.ShapeLayout.ActiveSection;
                Assert.Equal("Section 1", section.Name);
                Assert.Equal(12, section.Shapes.Count);
                Assert.Equal(2.25, section.OriginalGridXSize);
            }
            File.Delete(file);
        }
    }
}
