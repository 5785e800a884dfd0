using System;
using System.Linq;
using devDept.Geometry;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Map > Grid Settings: the selected tubes move onto the grid of the new pattern and pitch.
    /// </summary>
    public class WalkGridTests
    {
        // 3 staggered rows of 4 tubes at pitch 1.5 (30 drawing units), 30 degree pattern, set to
        // pitch 2.0 as frmMain passes it: every tube sits on the 40 unit grid from the top left one.
        [Fact]
        public void GridSettingsMoveEveryTubeOntoTheLargerPitch()
        {
            using (frmMain main = new frmMain())
            {
                ShapeLayout layout = Globals.Project.ShapeLayout;
                layout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 30, 0, 0, true, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                double left = layout.Shapes.Min(s => s.X), top = layout.Shapes.Min(s => s.Y);

                main.vptMap.UpdateSelectedTubesWithNewGridSettings(layout.Shapes, 30, 2.0, 0, Globals.Project.Layout.UnitSet);

                double colStep = 2 * Math.Cos(Math.PI / 6) * 40, rowStep = 20;
                var expected = Enumerable.Range(0, 12).Select(k => new { X = left + (k % 4) * colStep + (k / 4 % 2) * colStep / 2, Y = top + (k / 4) * rowStep }).ToArray();
                var moved = layout.Shapes.OrderBy(s => Math.Round(s.Y, 3)).ThenBy(s => s.X).Select(s => new { X = Math.Round(s.X, 3), Y = Math.Round(s.Y, 3) }).ToArray();
                Assert.Equal(expected.Select(p => new { X = Math.Round(p.X, 3), Y = Math.Round(p.Y, 3) }), moved);
            }
        }
    }
}
