/*
 * Each test adds a tube area to the global project's shape layout, opens Map > Advanced Selection
 * through the main menu, fills one panel's controls by name and clicks its Apply button. It then
 * checks which shapes in the layout end up marked as selected.
 */
using System.Linq;
using System.Windows.Forms;
using devDept.Geometry;
using Xunit;
using static TubeProUI.Tests.Walk;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Map > Advanced Selection: its panels' Select buttons select tubes in the map editor.
    /// </summary>
    public class WalkSelectionTests
    {
        private static Form openAdvancedSelection(frmMain main, int rows, int tubes)
        {
            Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), rows, tubes, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            main.ApplyShapeLayout();
            menu(main, "&Map", "Advanced S&election...");
            // Finds the dialog among the application's open forms by its caption; First throws if
            // no such form is open.
            return Application.OpenForms.Cast<Form>().First(x => x.Text == "Advanced Selection");
        }

        // Select By Increments, column increment 2: the 2nd and 4th tube of every row.
        [Fact]
        public void SelectByIncrementsSelectsEverySecondTube()
        {
            using (frmMain main = new frmMain())
            using (Form f = openAdvancedSelection(main, 3, 4))
            {
                Control panel = f.Controls.OfType<Forms.MapUI.RowColSelectionControl>().First();
                panel.Controls.Find("txtCol", true)[0].Text = "2";
                ((Button)panel.Controls.Find("btnApply", true)[0]).PerformClick();

                // Distinct X values, sorted, give one entry per column, so xs[1] and xs[3] are the
                // 2nd and 4th columns.
                double[] xs = Globals.Project.ShapeLayout.Shapes.Select(s => s.X).Distinct().OrderBy(x => x).ToArray();
                Assert.All(Globals.Project.ShapeLayout.Shapes, s => Assert.Equal(s.X == xs[1] || s.X == xs[3], s.Selected));
                // 3 rows times 2 selected columns gives 6 entities selected in the map viewport.
                Assert.Equal(6, main.vptMap.selEntities.Count);
            }
        }

        // Select Minimum Percentage Tubes with the outer tubes: the 16 outer tubes of a 5 x 5
        // block, topped up with inner ones to 80% (20 tubes).
        [Fact]
        public void MinimumPercentageKeepsTheOuterTubesAndTopsUp()
        {
            using (frmMain main = new frmMain())
            using (Form f = openAdvancedSelection(main, 5, 5))
            {
                Control panel = f.Controls.OfType<Forms.MapUI.PercentSelectionControl>().First();
                panel.Controls.Find("txtPercentage", true)[0].Text = "80";
                ((CheckBox)panel.Controls.Find("chkOuter", true)[0]).Checked = true;
                ((Button)panel.Controls.Find("btnApply", true)[0]).PerformClick();

                var shapes = Globals.Project.ShapeLayout.Shapes;
                // Sorted distinct X and Y values give the column and row positions, so index 0 and
                // index 4 are the border lines of the 5 x 5 block.
                double[] xs = shapes.Select(s => s.X).Distinct().OrderBy(x => x).ToArray(), ys = shapes.Select(s => s.Y).Distinct().OrderBy(y => y).ToArray();
                // The border holds 25 - 9 = 16 tubes, and every one of them must be selected.
                Assert.All(shapes.Where(s => s.X == xs[0] || s.X == xs[4] || s.Y == ys[0] || s.Y == ys[4]), s => Assert.True(s.Selected));
                // 80% of 25 tubes is 20.
                Assert.Equal(20, shapes.Count(s => s.Selected));
            }
        }
    }
}
