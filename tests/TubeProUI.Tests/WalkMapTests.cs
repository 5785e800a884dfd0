using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using devDept.Geometry;
using TubeProUI.Forms.SectionNumbering;
using Xunit;
using static TubeProUI.Tests.Walk;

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
            using (frmMain main = mainWithGrid())
            {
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
    
        // Map > Add Circular Section: the layout's section has a row per ring (the centre tube,
        // five at radius 20, five at radius 40), not one row of every tube.
        [Fact]
        public void CircularSectionsLayoutHasARowPerRing()
        {
            using (frmMain main = new frmMain())
            {
                var rings = new List<ShapeLayout.CircularRow> { new ShapeLayout.CircularRow { NumTubes = 1 }, new ShapeLayout.CircularRow { NumTubes = 5, Diameter = 40 }, new ShapeLayout.CircularRow { NumTubes = 5, Diameter = 80 } };
                Globals.Project.ShapeLayout.AddCircularTubeArea(new Point3D(100, 100, 0), "Ring", 1.0, 0.1, rings, false, false, new GUI.Elements.Symbol(), 1, 1.0);
                main.ApplyShapeLayout();

                Assert.Equal(new[] { 1, 5, 5 }, Globals.Project.Layout.Section("Ring").Rows.Select(r => r.Tubes.Count));
            }
        }

        // Map > Numbering Offset on the selected top row, the one that holds the section's first
        // tube: those tubes get 7-3 ... 7-6 straight away, without Build Tube Layout, and only
        // they are numbered as assigned.
        [Fact]
        public void NumberingOffsetNumbersTheLayoutsTubes()
        {
            using (frmMain main = mainWithGrid())
            {
                foreach (ShapeLayout.Shape s in Globals.Project.ShapeLayout.Shapes) s.Selected = s.Y == 0;
                using (frmAssignNumberingOffset f = new frmAssignNumberingOffset { AssignToSelectionAsRows = true, ChangeRowNumbers = true, ChangeTubeNumbers = true, IncrementTubes = true, SelectedRowNumber = 7, SelectedColStartNumber = 3 })
                    main.AssignNumberingOffset(f);

                Assert.Equal(new[] { "7-3", "7-4", "7-5", "7-6" }, Globals.Project.Layout.Sections[0].GetAllTubes()
                    .Where(t => t.RowDirection == ShapeLayout.RowDirectionEnum.Assigned).Select(t => t.AssignedRowIndex + "-" + t.AssignedTubeIndex).OrderBy(n => n));
            }
        }

        // Apply to Selected Tubes in Directional Row: the first three tubes of the top row (the
        // section's first tube among them) become row 7 from tube 3, left to right.
        [Fact]
        public void DirectionalRowNumbersTheSelectedTubes()
        {
            using (frmMain main = mainWithGrid())
            {
                ShapeLayout layout = Globals.Project.ShapeLayout;
                var row = layout.Shapes.Where(s => s.Y == 0 && s.X < 90).OrderBy(s => s.X).ToList();
                foreach (ShapeLayout.Shape s in row) s.Selected = true;
                using (frmAssignNumberingOffset f = new frmAssignNumberingOffset { AssignToDirectionalRow = true, DirectionalRowNumber = 7, DirectionalTubeNumber = 3 })
                    main.AssignNumberingOffset(f);

                Assert.All(row, s => Assert.Equal(ShapeLayout.RowDirectionEnum.ByDirection, s.RowDirection));
                Assert.Equal(new[] { "7:3", "7:4", "7:5" }, row.Select(s => s.Tube.AssignedRowIndex + ":" + s.Tube.AssignedTubeIndex));
            }
        }

        // Map > Radial Alignment: the layout's tubes are numbered in rings around the clicked
        // centre tube straight away.
        [Fact]
        public void RadialAlignmentNumbersTheLayoutsTubes()
        {
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                main.AlignRadial(new Point2D(30, 30));

                Assert.Equal(new[] { "1-1", "2-1", "2-2", "2-3", "2-4", "3-1", "3-2", "3-3", "3-4" },
                    Globals.Project.Layout.Sections[0].GetAllTubes().Select(t => t.AssignedRowIndex + "-" + t.AssignedTubeIndex).OrderBy(n => n));
            }
        }

        // Select Multi Tube adds each clicked tube to the selection.
        [Fact]
        public void SelectMultiTubeAddsEachClickedTube()
        {
            using (frmMain main = mainWithGrid())
            {
                TubeEditorViewport v = main.vptMap;
                v.Size = new Size(400, 300);
                v.Camera.ZoomFactor = 2;
                v.Camera.Target = new Point3D(45, -30, 0);
                v.ActiveSection = Globals.Project.ShapeLayout.ActiveSection;
                v.EditMode = TubeEditorViewport.EditModeEnum.SelectMultiTube;

                ShapeLayout.Shape[] clicked = Globals.Project.ShapeLayout.Shapes.Where(s => s.X == 30 || s.Y == 60).Take(2).ToArray();
                foreach (ShapeLayout.Shape s in clicked)
                {
                    // A move, press and release over the tube (the drawing's Y is the shape's -Y).
                    Point3D p = v.WorldToScreen(new Point3D(s.X, -s.Y, 0));
                    MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, (int)System.Math.Round(p.X), v.Height - (int)System.Math.Round(p.Y), 0);
                    foreach (string handler in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(v, new object[] { e });
                }

                Assert.Equal(clicked, Globals.Project.ShapeLayout.GetSelectedShapes(Globals.Project.ShapeLayout.Shapes).ToArray());
            }
        }
    
        // Edit > Drawings > Edit: a press on a drawing's object selects it, the properties panel
        // shows its style, and a drag moves it.
        [Fact]
        public void DrawingEditorPicksAndMovesTheClickedObject()
        {
            using (frmMain main = new frmMain())
            {
                WELRONEX.MetaDraw.MetaDraw md = ((GUI.DWG)Globals.Project.Drawings[0]).RenderControl;
                md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Rectangle, 1000, 1000, 4000, 3000);
                using (NordeNix.Control.frmDrawingEditor editor = new NordeNix.Control.frmDrawingEditor(md, true))
                {
                    editor.Show();
                    Application.DoEvents();
                    int x = md.LogicToClientX(2000), y = md.LogicToClientY(2000);
                    mouse(md, "OnMouseDown", x, y);
                    mouse(md, "OnMouseMove", x + 20, y + 10);
                    mouse(md, "OnMouseUp", x + 20, y + 10);

                    object properties = typeof(NordeNix.Control.frmDrawingEditor).GetField("properties", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
                    Assert.True(((Control)properties.GetType().GetField("styleShape1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(properties)).Visible);
                    md.Current = WELRONEX.MetaDraw.ObjHandle.Selected;
                    Assert.Equal(1000 + md.ClientToLogicX(x + 20) - md.ClientToLogicX(x), md.ObjGetBounds(WELRONEX.MetaDraw.CoordType.Logical).Left);
                }
            }
        }

        private static void mouse(Control c, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }
    }
}
