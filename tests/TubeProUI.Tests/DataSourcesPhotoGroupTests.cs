/*
 * Tests that photo groups keep one table row per added file, style their default card from the
 * group's own properties, and render pages through the main window's detail view. Each test makes
 * its group with Project.AddPhotoGroup and calls InitializeTable before anything touches the
 * group's table or view. The last two tests create a frmMain and work on Globals.Project and the
 * window's lvDetail view. Photos are small blank PNGs written to the temp folder by WritePhoto and
 * read back from the table as byte arrays, so their sizes show which file landed in which row.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using TubeProUI.DataSources;
using Xunit;

namespace TubeProUI.Tests
{
    public class DataSourcesPhotoGroupTests
    {
        private static string WritePhoto(int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
            // The using disposes the bitmap as soon as it is saved, so the group can then open the
            // file.
            using (var bmp = new Bitmap(width, height)) bmp.Save(file, ImageFormat.Png);
            return file;
        }

        [Fact]
        public void BatchAddedPhotosBecomeOneRowEachWithTheirFiles()
        {
            // As the photo manager does: a new group, its table, then the chosen files into the
            // Photo and Filename columns from the first row on.
            PhotoGroup group = new Project(true).AddPhotoGroup(null, true);
            // InitializeTable comes first because SetMultipleRowValues writes into
            // group.dataTable.
            group.InitializeTable();
            string[] files = { WritePhoto(4, 3), WritePhoto(2, 5) };

            // Both calls start at row 0, so the Filename call fills the rows the Photo call added
            // instead of appending more; the count of two rows, not four, rests on that.
            group.SetMultipleRowValues(0, "Photo", files);
            group.SetMultipleRowValues(0, "Filename", files);

            Assert.Equal(2, group.dataTable.Rows.Count);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(files[i], group.GetColumnValue("Filename", i));
                // The Photo column holds bytes, and ByteArrayToImage rebuilds an Image from them.
                // Row 0 must come back 4 by 3 and row 1 2 by 5, matching the order of files.
                using (Image photo = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage((byte[])group.GetColumnValueB("Photo", i)))
                {
                    Assert.Equal(new Size(i == 0 ? 4 : 2, i == 0 ? 3 : 5), photo.Size);
                }
            }
        }

        [Fact]
        public void DefaultCardTakesTheGroupsAlignmentAndCaptionFont()
        {
            PhotoGroup group = new Project(true).AddPhotoGroup(null, true);
            group.InitializeTable();
            // "Right" as the group's Photo Alignment is expected to become HorzAlignment.Far on
            // each of the three card columns.
            group.BaseProperties.CustomProperty("Photo Alignment", false).Value = "Right";
            var view = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            // CreateDefaultView is given the same view that the render control shows as its
            // MainView.
            group.RenderControl.MainView = view; // as the page render does

            group.CreateDefaultView(view);

            foreach (string column in new[] { "Caption", "Photo", "Description" })
            {
                Assert.Equal(DevExpress.Utils.HorzAlignment.Far, view.Columns[column].AppearanceCell.TextOptions.HAlignment);
            }
            // Assert.Same: the Caption column uses the very Font object of the Caption Font
            // property, not an equal copy.
            Assert.Same(group.BaseProperties.CustomProperty("Caption Font", false).Font, view.Columns["Caption"].AppearanceCell.Font);
        }

        [Fact]
        public void TwoGroupsRenderedOnTheSharedViewShowOneCardOfThreeFields()
        {
            using (frmMain main = new frmMain())
            {
                for (int i = 0; i < 2; i++)
                {
                    PhotoGroup group = Globals.Project.AddPhotoGroup(null, true);
                    group.InitializeTable();
                    // Both groups render on main.lvDetail, so after the second render the view
                    // must still have the three fields, each once, in this order.
                    group.GeneratePageImages();
                }

                Assert.Equal(new[] { "Caption", "Photo", "Description" }, main.lvDetail.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Select(c => c.FieldName));
            }
        }

        [Fact]
        public void PageRenderBuildsOnTheChosenCustomPaper()
        {
            using (frmMain main = new frmMain())
            {
                PhotoGroup group = Globals.Project.AddPhotoGroup(null, true);
                group.InitializeTable();
                // The paper kind is stored as the text of the enum's integer value.
                group.BaseProperties.CustomProperty("PaperKind", true).Value = ((int)System.Drawing.Printing.PaperKind.Custom).ToString();
                group.BaseProperties.CustomProperty("paperWidth", true).Value = "6";
                group.BaseProperties.CustomProperty("paperHeight", true).Value = "9";
                System.Drawing.Printing.PaperKind built = System.Drawing.Printing.PaperKind.Letter;
                Size size = Size.Empty;
                // The link the grid prints through, as it builds its document.
                main.lvDetail.PrintInitialize += (s, e) => { built = e.Link.PaperKind; size = e.Link.CustomPaperSize; };

                group.GeneratePageImages();

                Assert.Equal(System.Drawing.Printing.PaperKind.Custom, built);
                // Width 6 and height 9 are expected to arrive scaled by 100, as 600 by 900.
                Assert.Equal(new Size(600, 900), size);
            }
        }
    }
}
