using System.Linq;
using devDept.Geometry;
using TubeProUI.Forms.SectionNumbering;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Map > Numbering Offset, Apply to Selected Tubes in Directional Row: the selected tubes become
    /// one directional row from the dialog's row and first tube number.
    /// </summary>
    public class WalkNumberingTests
    {
        // Three tubes of the middle row of a 3 x 4 grid, numbered as row 7 from tube 3, left to
        // right; the layout's tubes keep those numbers.
        [Fact]
        public void DirectionalRowNumbersTheSelectedTubes()
        {
            using (frmMain main = new frmMain())
            using (frmAssignNumberingOffset f = new frmAssignNumberingOffset())
            {
                ShapeLayout layout = Globals.Project.ShapeLayout;
                layout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                var row = layout.Shapes.OrderBy(s => s.Y).Skip(4).Take(4).OrderBy(s => s.X).Skip(1).ToList();
                foreach (ShapeLayout.Shape s in row) s.Selected = true;
                f.AssignToDirectionalRow = true;
                f.DirectionalRowNumber = 7;
                f.DirectionalTubeNumber = 3;

                main.AssignNumberingOffset(f);

                Assert.All(row, s => Assert.Equal(ShapeLayout.RowDirectionEnum.ByDirection, s.RowDirection));
                Assert.Equal(new[] { 7, 7, 7 }, row.Select(s => s.DirectedRowIndex));
                Assert.Equal(new[] { 3, 4, 5 }, row.Select(s => s.DirectedTubeIndex));
                main.ApplyShapeLayout();
                Assert.Equal(new[] { "7:3", "7:4", "7:5" }, row.Select(s => s.Tube.AssignedRowIndex + ":" + s.Tube.AssignedTubeIndex));
            }
        }
    }
}
