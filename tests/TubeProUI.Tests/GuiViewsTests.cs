using System;
using System.Drawing.Imaging;
using System.Linq;
using devDept.Eyeshot;
using devDept.Geometry;
using GUI.Views;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The page images of the layout views as report generation and the view editors make them,
    /// on a layout the main window builds from its tube map.
    /// </summary>
    public class GuiViewsTests
    {
        private static void addTubeArea(string section, double x, int rows)
        {
            Globals.Project.ShapeLayout.AddTubeArea(new Point3D(x, 0, 0), rows, 4, 1.0, 0.1, section, 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
        }

        // The section picture is the section's size at the view's scale; the tubes, moved to the
        // picture's origin while they are drawn, go back to where they were.
        [Fact]
        public void SectionViewPictureHasTheSectionsProportions()
        {
            using (frmMain main = new frmMain())
            {
                addTubeArea("Section 1", 0, 3);
                addTubeArea("Section 2", 10, 2);
                main.ApplyShapeLayout();
                var section = Globals.Project.Layout.Sections[1];
                Assert.True(section.LeftMostTube.X >= 1);
                double[] xs = section.GetAllTubes().Select(t => t.X).ToArray();
                View2D view = section.Views[0];

                view.GeneratePageImages(false);

                var picture = Assert.IsType<Metafile>(Assert.Single(view.PageImages).Image);
                Assert.Equal(section.TotalWidth / section.TotalHeight, (double)picture.Width / picture.Height, 1);
                Assert.Equal(view.plotAreaWidth / view.plotAreaHeight, (double)picture.Width / picture.Height, 1);
                Assert.Equal(xs, section.GetAllTubes().Select(t => t.X).ToArray());
            }
        }

        // The multi-view picture spans the tubes of its visible views only.
        [Fact]
        public void MultiViewPictureSpansItsVisibleSections()
        {
            using (frmMain main = new frmMain())
            {
                addTubeArea("Section 1", 0, 3);
                addTubeArea("Section 2", 10, 3);
                main.ApplyShapeLayout();
                var multiView = (MultiView2D)Globals.Project.Layout.MultiView2Ds[0];
                Assert.Equal(2, multiView.Views.Count);

                multiView.ReportImageUpToDate = false;
                multiView.GeneratePageImages(false);
                var both = Assert.IsType<Metafile>(Assert.Single(multiView.PageImages).Image);
                Assert.Equal(multiView.VisibleWidth / multiView.VisibleHeight, (double)both.Width / both.Height, 1);

                multiView.Views.Values.Last().Visible = false;
                multiView.ReportImageUpToDate = false;
                multiView.GeneratePageImages(false);
                var first = Assert.IsType<Metafile>(Assert.Single(multiView.PageImages).Image);
                Assert.Equal(4.5 / 3.0, (double)first.Width / first.Height, 1);
                Assert.True(first.Width < both.Width / 2, first.Width + " " + both.Width);
            }
        }

        // A multi-view record cut short in the file is not taken as loaded: the reader that reads
        // it (the project's open) is told, as it is of any other broken record.
        [Fact]
        public void MultiViewRecordCutShortFailsItsRead()
        {
            using (frmMain main = new frmMain())
            {
                addTubeArea("Section 1", 0, 3);
                addTubeArea("Section 2", 10, 3);
                main.ApplyShapeLayout();
                var stream = new System.IO.MemoryStream();
                ((MultiView2D)Globals.Project.Layout.MultiView2Ds[0]).WriteToFile(new System.IO.BinaryWriter(stream));
                stream.SetLength(stream.Length - 1);
                stream.Position = 0;

                MultiView2D read = Globals.Project.Layout.AddViewMulti2D(false);
                Assert.Throws<System.IO.EndOfStreamException>(() => read.ReadFromFile(new System.IO.BinaryReader(stream), false));
            }
        }

        // A new section view offers the column type as a list of its two choices, as a view
        // read from a file does.
        [Fact]
        public void NewSectionViewOffersTheColumnTypeList()
        {
            using (frmMain main = new frmMain())
            {
                addTubeArea("Section 1", 0, 3);
                main.ApplyShapeLayout();
                View2D view = Globals.Project.Layout.Sections[0].AddView();

                view.SetDefaultGridValues();

                GUI.CustomProperty column = view.BaseProperties.CustomProperty("Column Type", false);
                Assert.Equal(GUI.CustomProperty.PropertyType.List, column.Type);
                Assert.Equal("None;Channel", column.ListValues);
                Assert.Equal("None", column.Value);
            }
        }

        // The 3D viewport stand-in draws nothing, so the pictures are blank: each snapshot still
        // gives one page, at its saved size snapped to 8 pixels.
        [Fact]
        public void ModelViewGivesOnePagePerSnapshotAtItsSavedSize()
        {
            using (frmMain main = new frmMain())
            {
                addTubeArea("Section 1", 0, 3);
                main.ApplyShapeLayout();
                var model = (ModelView3D)Globals.Project.ModelView3Ds[0];
                model.Snapshots[0].Camera = new Camera();
                model.Snapshots[0].plotAreaWidth = 800;
                model.Snapshots[0].plotAreaHeight = 600;
                ModelView3D.Snapshot second = model.AddSnapshot();
                second.Camera = new Camera();
                second.plotAreaWidth = 203;
                second.plotAreaHeight = 101;
                // As the main report's pass leaves it: the map on screen was drawn before.
                model.ReportImageWasUpdated = false;

                model.GeneratePageImages(false);

                Assert.Equal(new[] { "800x600", "200x104" }, model.PageImages.Select(p => p.Image.Width + "x" + p.Image.Height).ToArray());
            }
        }
    }
}
