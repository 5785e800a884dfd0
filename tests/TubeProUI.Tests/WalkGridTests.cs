using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Geometry;
using TubeProUI.SDS.Grid.Forms;
using Xunit;
using static TubeProUI.Tests.Walk;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Map > Grid Settings: the selected tubes move onto the grid of the new pattern and pitch,
    /// and the active section keeps the settings for the map editor's grid and the mirror.
    /// </summary>
    public class WalkGridTests
    {
        // Map > Grid Settings...: the settings are set on the dialog, then OK.
        private static void gridSettings(frmMain main, Action<frmGridSettings> set)
        {
            whenShown(f => f is frmGridSettings, f =>
            {
                set((frmGridSettings)f);
                field<Button>(f, "btnOK").PerformClick();
            });
            menu(main, "&Map", "&Grid Settings...");
        }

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

        // 3 rows of 4 tubes 30 units apart; Grid Settings: 90 pattern, OD 2.4 (pitch 3, 60 units).
        // The tubes stand 60 apart both ways and the section keeps the settings; Add Line on the
        // Section Grid down a new column puts a tube on each row, and Mirror Horizontal adds the
        // mirrored columns a full pitch apart, none overlapping.
        [Fact]
        public void GridSettingsStayInTheSectionForTheSectionGridAndMirror()
        {
            using (frmMain main = mainWithGrid())
            {
                ShapeLayout layout = Globals.Project.ShapeLayout;
                gridSettings(main, settings =>
                {
                    settings.TubeOD = 2.4;
                    settings.WallThickness = 0.2;
                    settings.Pattern = 90;
                });

                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections[0];
                Assert.Equal(new object[] { 90, 3.0, 2.4, 0.2 }, new object[] { section.TubePattern, section.TubePitch, section.TubeOD, section.NominalWallThickness });
                double left = layout.Shapes.Min(s => s.X), top = layout.Shapes.Min(s => s.Y);
                Assert.Equal(new[] { left, left + 60, left + 120, left + 180 }, layout.Shapes.Select(s => Math.Round(s.X, 6)).Distinct().OrderBy(x => x));
                Assert.Equal(new[] { top, top + 60, top + 120 }, layout.Shapes.Select(s => Math.Round(s.Y, 6)).Distinct().OrderBy(y => y));

                // The map editor, half a pixel a unit, on the grid Grid Settings gave it.
                TubeEditorViewport v = main.vptMap;
                v.Camera.ZoomFactor = 0.5;
                v.GridIsUsed = true;
                v.EditMode = TubeEditorViewport.EditModeEnum.AddLine;
                v.Camera.Target = new Point3D(left + 210, -top - 60, 0);
                foreach (double y in new[] { top, top + 120 })
                {
                    Point3D p = v.WorldToScreen(new Point3D(left + 240, -y, 0));
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(p.X), v.Height - (int)Math.Round(p.Y), 0);
                    foreach (string handler in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(v, new object[] { e });
                }
                Assert.Equal(new[] { top, top + 60, top + 120 }, layout.Shapes.Where(s => Math.Abs(s.X - left - 240) < 0.001).Select(s => Math.Round(s.Y, 6)).OrderBy(y => y));

                main.MirrorMap(false);
                Assert.Equal(Enumerable.Range(-5, 10).Select(i => left + 60 * i), layout.Shapes.Select(s => Math.Round(s.X, 6)).Distinct().OrderBy(x => x));
                Assert.Equal(30, Globals.Project.Layout.TubeCount);
            }
        }

        // A grid numbered section (grid mode on) set by distances, 2 across and 3 down: the
        // section's grid rows are the 3 down apart.
        [Fact]
        public void GridSettingsByDistancesGiveAGridSectionItsRowSpacing()
        {
            using (frmMain main = mainWithGrid())
            {
                Globals.Project.GridModeAllowed = true;
                foreach (ShapeLayout.Shape s in Globals.Project.ShapeLayout.Shapes)
                    s.RowDirection = ShapeLayout.RowDirectionEnum.Grid;
                gridSettings(main, settings =>
                {
                    settings.Pattern = 1002;
                    settings.HorzDist = 2;
                    settings.VertDist = 3;
                });

                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections[0];
                Assert.Equal(1002, section.TubePattern);
                Assert.Equal(3, section.GridYSpacing, 6);
            }
        }

        // An SI project: Grid Settings opens with its default tube (0.75 in, 0.0625 in wall) in
        // millimetres, and OK gives the section that tube.
        [Fact]
        public void GridSettingsInAnSIProjectGiveTheTubeInMillimetres()
        {
            using (frmMain main = mainWithGrid())
            {
                Globals.Project.Layout.UnitSet = RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI;
                gridSettings(main, settings => { });

                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections[0];
                Assert.Equal(new object[] { 19.05, 1.59 }, new object[] { section.TubeOD, section.NominalWallThickness });
            }
        }
    }
}
