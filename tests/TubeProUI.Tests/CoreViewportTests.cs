using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Geometry;
using Xunit;
using Mode = TubeProUI.TubeEditorViewport.EditModeEnum;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The Map Editor tab's viewport: each edit mode's clicks, as the mouse events deliver them,
    /// change the project's shapes and tube layout.
    /// </summary>
    public class CoreViewportTests
    {
        /// <summary>
        /// 3 rows of 4 tubes, 30 drawing units apart, shown in the map editor at 2 pixels a unit, with
        /// the layout's active section (and, with grid, its tube grid) set as the main window sets it.
        /// The first row sits y layout units (1.5 a row) above the origin.
        /// </summary>
        private static TubeEditorViewport editor(frmMain main, Mode mode, bool grid = false, double y = 0)
        {
            Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, y, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            main.ApplyShapeLayout();
            TubeEditorViewport v = main.vptMap;
            v.Size = new Size(400, 300);
            v.Camera.ZoomFactor = 2;
            v.Camera.Target = Centre(Globals.Project.ShapeLayout.Shapes);
            v.GridIsUsed = grid;
            v.ActiveSection = Globals.Project.ShapeLayout.ActiveSection;
            v.EditMode = mode;
            return v;
        }

        private static Point3D Centre(System.Collections.Generic.List<ShapeLayout.Shape> shapes)
        {
            return new Point3D(shapes.Average(s => s.X), -shapes.Average(s => s.Y), 0);
        }

        /// <summary>Moves the mouse to the drawing point and clicks there (or only moves).</summary>
        private static void click(TubeEditorViewport v, double x, double y, bool moveOnly = false)
        {
            Point3D p = v.WorldToScreen(new Point3D(x, y, 0));
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, (int)System.Math.Round(p.X), v.Height - (int)System.Math.Round(p.Y), 0);
            foreach (string handler in moveOnly ? new[] { "OnMouseMove" } : new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
            {
                typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(v, new object[] { e });
            }
        }

        private static ShapeLayout.Shape shape(int index)
        {
            return Globals.Project.ShapeLayout.Shapes.OrderBy(s => s.Y).ThenBy(s => s.X).ElementAt(index);
        }

        // A click selects the tube under it alone; the Delete key (the shortcut table) then takes
        // the selected tube out of the shapes and the layout.
        [Fact]
        public void ClickSelectsTheTubeUnderItAndDeleteKeyRemovesIt()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.Select);
                ShapeLayout.Shape first = shape(0), gone = shape(5);

                click(v, first.X, -first.Y);
                click(v, gone.X, -gone.Y);
                Assert.Equal(new[] { gone }, Globals.Project.ShapeLayout.GetSelectedShapes(Globals.Project.ShapeLayout.Shapes));

                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(v, new object[] { new KeyEventArgs(Keys.Delete) });

                Assert.DoesNotContain(gone, Globals.Project.ShapeLayout.Shapes);
                Assert.Contains(first, Globals.Project.ShapeLayout.Shapes);
                Assert.Equal(11, Globals.Project.Layout.TubeCount);
            }
        }

        [Fact]
        public void RectangleSelectsTheTubesInsideItOnTheSecondClick()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.SelectInsideRect);
                ShapeLayout.Shape a = shape(0), b = shape(5);

                click(v, a.X - 5, -a.Y + 5);
                Assert.Empty(Globals.Project.ShapeLayout.GetSelectedShapes(Globals.Project.ShapeLayout.Shapes));
                click(v, b.X + 5, -b.Y - 5);

                Assert.Equal(4, Globals.Project.ShapeLayout.GetSelectedShapes(Globals.Project.ShapeLayout.Shapes).Count);
            }
        }

        [Fact]
        public void LineDeletesTheTubesItCrosses()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.DeleteLine);
                ShapeLayout.Shape a = shape(4), b = shape(7);

                click(v, a.X, -a.Y);
                click(v, b.X, -b.Y);

                Assert.Equal(8, Globals.Project.Layout.TubeCount);
                Assert.DoesNotContain(Globals.Project.ShapeLayout.Shapes, s => System.Math.Abs(s.Y - a.Y) < 0.01);
            }
        }

        // Far up from the origin, the vertical line still deletes the whole column under the cursor.
        [Fact]
        public void VertLineDeletesTheColumnUnderTheCursor()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.DeleteVertLine, false, 60);
                ShapeLayout.Shape a = shape(5);
                double x = a.X;

                click(v, x, -a.Y);

                Assert.Equal(9, Globals.Project.Layout.TubeCount);
                Assert.DoesNotContain(Globals.Project.ShapeLayout.Shapes, s => System.Math.Abs(s.X - x) < 0.01);
            }
        }

        [Fact]
        public void PolygonDeletesTheTubesInsideItWhenClosedOnItsFirstCorner()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.DeleteInsidePoly);
                ShapeLayout.Shape a = shape(0);

                click(v, a.X - 8, -a.Y + 8);
                click(v, a.X + 38, -a.Y + 8);
                click(v, a.X + 98, -a.Y - 68, true);
                click(v, a.X + 38, -a.Y - 38);
                click(v, a.X - 8, -a.Y - 38);
                Assert.Equal(12, Globals.Project.Layout.TubeCount);
                click(v, a.X - 8, -a.Y + 8);

                Assert.Equal(8, Globals.Project.Layout.TubeCount);
            }
        }

        [Fact]
        public void MoveSelectionShiftsTheSelectedTubesByTheTwoClicks()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.Select);
                ShapeLayout.Shape moved = shape(0);
                double x = moved.X, y = moved.Y;
                click(v, x, -y);
                v.EditMode = Mode.MoveSelection;

                click(v, x, -y);
                click(v, x - 40, -y);

                Assert.Equal(x - 40, moved.X, 6);
                Assert.Equal(y, moved.Y, 6);
                Assert.Equal(12, Globals.Project.Layout.TubeCount);
            }
        }

        [Fact]
        public void AddTubeOnTheSectionGridAddsOneTube()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.AddTube, true);
                ShapeLayout.Shape first = shape(0);
                Point3D gridPoint = new Point3D(first.X + v.GridXSize + v.GridRowOffset, -first.Y - v.GridYSize);

                click(v, gridPoint.X, gridPoint.Y);

                Assert.Equal(13, Globals.Project.Layout.TubeCount);
                Assert.Contains(Globals.Project.ShapeLayout.Shapes, s => new Point3D(s.X, -s.Y).DistanceTo(gridPoint) < 0.001);
            }
        }

        // The square grid (30 units) set to a Triangular section (1001) with a 3 in long pitch:
        // the three rows stand the long pitch (60 units) apart.
        [Fact]
        public void TriangularSectionSpacesTheRowsByTheLongPitch()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.Select);
                v.GridPattern = 90;
                v.GridPitch = 30;
                v.StoreCurrentGridSettings();
                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections[0];
                section.TubePattern = 1001;
                section.TubePitchLong = 3;
                double top = shape(0).Y;

                v.UpdateTubesWithNewGridSettings(section, Globals.Project.ShapeLayout.Shapes);

                Assert.Equal(new[] { top, top + 60, top + 120 }, Globals.Project.ShapeLayout.Shapes.Select(s => System.Math.Round(s.Y, 6)).Distinct().OrderBy(y => y));
            }
        }

        // A Rectangular grid (30 units both ways) stored, then its long pitch set to 60: the tubes'
        // rows are counted on the stored 30, so the section's 1.5 in long pitch keeps them 30 apart.
        [Fact]
        public void RectangularRowsAreCountedOnTheStoredLongPitch()
        {
            using (frmMain main = new frmMain())
            {
                TubeEditorViewport v = editor(main, Mode.Select);
                v.GridPattern = 1002;
                v.GridPitch = 30;
                v.GridPitchLong = 30;
                v.StoreCurrentGridSettings();
                v.GridPitchLong = 60;
                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections[0];
                section.TubePattern = 1002;
                section.TubePitchLong = 1.5;
                double top = shape(0).Y;

                v.UpdateTubesWithNewGridSettings(section, Globals.Project.ShapeLayout.Shapes);

                Assert.Equal(new[] { top, top + 30, top + 60 }, Globals.Project.ShapeLayout.Shapes.Select(s => System.Math.Round(s.Y, 6)).Distinct().OrderBy(y => y));
            }
        }
    }
}
