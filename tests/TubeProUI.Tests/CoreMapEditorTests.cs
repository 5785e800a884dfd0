/*
 * Tests of the main window's tube map tools (mirror, align, delete marked tubes, detect tubes in
 * an image). Each test opens a frmMain in a using block and then reads or changes the shapes
 * through Globals.Project.ShapeLayout. Most tests start from AddTubeArea's 3 rows of 4 tubes,
 * which makes 12 shapes. The assertions check both the shape list and the tube layout that
 * ApplyShapeLayout or the tool itself builds from it.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using devDept.Geometry;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The main window's tube map tools: each changes the shapes and builds the tube layout from
    /// them again.
    /// </summary>
    public class CoreMapEditorTests
    {
        [Fact]
        public void MirroredMapIsBuiltIntoTheLayout()
        {
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);

                // MirrorMap(true) on the 3 by 4 area must leave one section of 7 rows of 4 tubes
                // and 28 viewport entities. These counts fix how many rows the mirror adds to the
                // original 3.
                main.MirrorMap(true);

                var section = Assert.Single(Globals.Project.Layout.Sections);
                Assert.Equal(7, section.Rows.Count);
                Assert.All(section.Rows, r => Assert.Equal(4, r.Tubes.Count));
                Assert.Equal(28, main.vptMap.Entities.Count);
            }
        }

        // Mirrored to the right and the copies added to the layout as MirrorMap adds them: each
        // copy is there once.
        [Fact]
        public void MirrorToTheRightAddsEachCopyOnce()
        {
            using (frmMain main = new frmMain())
            {
                ShapeLayout layout = Globals.Project.ShapeLayout;
                layout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();

                // MirrorHorz only returns the copies, spaced by the column step from GetColStep;
                // the test adds them itself on the next line, as MirrorMap does.
                var copies = new Mirror().MirrorHorz(layout, layout.Shapes, false, layout.GetColStep(layout.Shapes));
                layout.Shapes.AddRange(copies);

                // 12 original shapes plus the copies. Had MirrorHorz already put any copy into
                // Shapes, the count would be higher than this.
                Assert.Equal(12 + copies.Count, layout.Shapes.Count);
            }
        }

        [Fact]
        public void AlignedMapPutsJitteredTubesOnTheirRows()
        {
            using (frmMain main = new frmMain())
            {
                var shapes = Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                // Even-indexed shapes move 2 units one way in Y and odd ones 2 units the other, so
                // no row starts out straight.
                for (int i = 0; i < shapes.Count; i++) shapes[i].Y += i % 2 == 0 ? 2 : -2;

                main.AlignMap();

                // Rows are counted as distinct Y values rounded to 6 places. After AlignMap the 12
                // tubes must sit on 3 rows 30 apart, and on 4 columns at 0, 30, 60 and 90.
                double[] rows = Globals.Project.ShapeLayout.Shapes.Select(s => System.Math.Round(s.Y, 6)).Distinct().OrderBy(y => y).ToArray();
                Assert.Equal(3, rows.Length);
                Assert.Equal(30, rows[1] - rows[0], 6);
                Assert.Equal(new[] { 0.0, 30.0, 60.0, 90.0 }, Globals.Project.ShapeLayout.Shapes.Select(s => System.Math.Round(s.X, 6)).Distinct().OrderBy(x => x).ToArray());
                Assert.Equal(12, Globals.Project.Layout.TubeCount);
            }
        }

        // One alignment used twice with AlignMap's arguments: first on a specified 50 unit row step,
        // then with the flag off on a second group, whose rows keep the 30 units it finds.
        [Fact]
        public void ReusedAlignmentWithTheFlagOffFindsItsOwnRowStep()
        {
            using (frmMain main = new frmMain())
            {
                ShapeLayout layout = Globals.Project.ShapeLayout;
                var first = layout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                var second = layout.AddTubeArea(new Point3D(0, 20, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                // With UseSpecifiedValues on, the first ProcessShapes call places rows on the
                // given 50 unit step. The same object is reused for the second group.
                var align = new SDS.DetectionCorrection.MapAdjustments { UseSpecifiedValues = true, TubePattern = 90, TubePitch = 50, GridXSize = 50, GridYSize = 50 };
                align.ProcessShapes(first, 0, 1, Globals.Project.ImageScale, true, 2, 2, layout.radiusHorzToleranceFactor, layout.GetAverageShapeRadius(first));

                // With the flag off, the second call must measure the row step from its own shapes
                // (30) rather than keep the 50 used before.
                align.UseSpecifiedValues = false;
                align.ProcessShapes(second, 0, 1, Globals.Project.ImageScale, true, 2, 2, layout.radiusHorzToleranceFactor, layout.GetAverageShapeRadius(second));

                double[] rows = second.Select(s => System.Math.Round(s.Y, 6)).Distinct().OrderBy(y => y).ToArray();
                Assert.Equal(new[] { 30.0, 30.0 }, new[] { rows[1] - rows[0], rows[2] - rows[1] });
            }
        }

        // A delete marking that holds a block reference as well as a circle: both tubes go.
        [Fact]
        public void DeletingMarkedTubesRemovesBlockReferencesAndCircles()
        {
            using (frmMain main = Walk.mainWithGrid())
            {
                ShapeLayout layout = Globals.Project.ShapeLayout;
                // Shapes[0] is marked through a BlockReference at (X, -Y) whose EntityData is the
                // shape, and Shapes[1] through its own circle entity. Both kinds of entity must
                // lead back to their shapes.
                ShapeLayout.Shape block = layout.Shapes[0], circle = layout.Shapes[1];
                var marked = new devDept.Eyeshot.EntityList();
                marked.Add(new devDept.Eyeshot.Entities.BlockReference(block.X, -block.Y, 0, "tube", 0) { EntityData = block });
                marked.Add(circle.Entity);

                // After the deletion, ApplyShapeLayout rebuilds the layout, which must then hold
                // 10 tubes.
                layout.DeleteMarkedEntitiesFromShapes(marked);
                main.ApplyShapeLayout();

                Assert.DoesNotContain(block, layout.Shapes);
                Assert.DoesNotContain(circle, layout.Shapes);
                Assert.Equal(10, Globals.Project.Layout.TubeCount);
            }
        }

        [Fact]
        public void TubesDetectedInAnImageAreBuiltIntoTheLayout()
        {
            // The test image is black, 200 by 120 pixels, with two white discs of diameter 40
            // drawn from x 30 and x 120. Their centres are at x 50 and x 140, the X values
            // detection must report.
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".png");
            using (Bitmap bmp = new Bitmap(200, 120))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    g.FillEllipse(Brushes.White, 30, 30, 40, 40);
                    g.FillEllipse(Brushes.White, 120, 30, 40, 40);
                }
                bmp.Save(file);
            }
            using (frmMain main = new frmMain())
            {
                main.DetectShapes(file);

                Assert.Equal(2, Globals.Project.Layout.TubeCount);
                Assert.Equal(new[] { 50.0, 140.0 }, Globals.Project.ShapeLayout.Shapes.Select(s => System.Math.Round(s.X)).OrderBy(x => x).ToArray());
            }
            File.Delete(file);
        }
    }
}
