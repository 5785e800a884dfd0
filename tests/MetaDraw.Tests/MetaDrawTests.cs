/*
 * Tests the drawing control with four xUnit tests: adding, finding by tag, moving and removing
 * objects; keeping a line's points and its bounds in step; saving a drawing and loading it into a
 * control that already holds an object; and saving and reloading the control's properties. Each
 * test makes its own control in a using block, and the round-trip tests share a MemoryStream that
 * is rewound before the second control reads it.
 */
using System.Drawing;
using System.IO;
using WELRONEX.MetaDraw;
using Xunit;

namespace MetaDraw.Tests
{
    public class MetaDrawTests
    {
        [Fact]
        public void ObjectsAreAddedFoundMovedAndRemoved()
        {
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            {
                md.FillColor = Color.Red;
                var tube = md.AddObject(ObjectTypes.Ellipse, 100, 100, 300, 200);
                md.set_ObjTags("TSV", "R1");
                // This rectangle gets no TSV tag, so the Next search after the tube lands on the
                // second ellipse.
                md.AddObject(ObjectTypes.Rectangle, new Rectangle(0, 0, 50, 50));
                // Settings act on the Current object (the one just added) until Current is the
                // attribute set for new objects again.
                md.FillColor = Color.Green;
                md.Current = ObjHandle.CurrAttr;
                md.FillColor = Color.Blue;
                md.AddObject(ObjectTypes.Ellipse, 400, 400, 500, 500);
                md.set_ObjTags("TSV", "R2");

                // The first search starts at the top; Next continues after Current until Null.
                md.Current = ObjHandle.Null;
                md.FindObjectTags("TSV", "", FindTagsFlags.First);
                Assert.Equal(tube, md.Current);
                // The corners 100,100 and 300,200 given to AddObject come back as a width of 300 -
                // 100 = 200 and a height of 200 - 100 = 100.
                Assert.Equal(new Rectangle(100, 100, 200, 100), md.ObjGetBounds(CoordType.Logic));
                // The tube keeps the red it was made with; the later green went to the rectangle
                // and the blue to the attribute set.
                Assert.Equal(Color.Red.ToArgb(), md.FillColor.ToArgb());
                Assert.Equal(ObjectTypes.Ellipse, md.ObjType);
                md.FindObjectTags("TSV", "", FindTagsFlags.Next);
                Assert.Equal("R2", md.ObjTags["TSV"]);
                // The second ellipse took its blue from the attribute set, which was made Current
                // before it was added.
                Assert.Equal(Color.Blue.ToArgb(), md.FillColor.ToArgb());
                md.FindObjectTags("TSV", "", FindTagsFlags.Next);
                // No tagged object follows R2, so Next leaves Current at Null.
                Assert.Equal(ObjHandle.Null, md.Current);
                md.FindObjectTags("TSV", "R2", FindTagsFlags.Exact);
                Assert.Equal(400, md.ObjLeft);

                // Moving keeps the size; the attribute set for new objects is untouched.
                md.Current = tube;
                md.ObjSetBounds(new Rectangle(10, 20, 200, 100));
                // ObjGetBounds with no CoordType gives back the same values that were set.
                Assert.Equal(new Rectangle(10, 20, 200, 100), md.ObjGetBounds());
                md.Current = ObjHandle.CurrAttr;
                Assert.Equal(Color.Blue.ToArgb(), md.FillColor.ToArgb());

                md.RemoveObject(tube);
                // Three objects were added and one removed, leaving 2.
                Assert.Equal(2, md.ObjNumber);
                md.Current = ObjHandle.Null;
                md.FindObjectTags("TSV", "R1", FindTagsFlags.Exact);
                // The removed tube's R1 tag is gone with it, so the Exact search finds nothing.
                Assert.Equal(ObjHandle.Null, md.Current);
            }
        }

        [Fact]
        public void LinePointsFollowParamsAndBounds()
        {
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            {
                md.AddObject(ObjectTypes.Line, 0, 32, 32, 0);
                Assert.Equal(new[] { new Point(0, 32), new Point(32, 0) }, (Point[])md.ObjGetParams(0, 2, CoordType.Logic));
                // Point 1, (32,0), becomes (64,0), so the bounds span x 0 to 64 and y 0 to 32.
                md.ObjSetParams(1, 1, new[] { new Point(64, 0) }, SetParamsFlags.Logical);
                Assert.Equal(new Rectangle(0, 0, 64, 32), md.ObjGetBounds());
                md.ObjSetBounds(new Rectangle(0, 0, 32, 16));
                // Shrinking 64 by 32 to 32 by 16 halves both axes: (0,32) goes to (0,16) and
                // (64,0) to (32,0).
                Assert.Equal(new[] { new Point(0, 16), new Point(32, 0) }, (Point[])md.ObjGetParams(0, 2, CoordType.Logic));
            }
        }

        [Fact]
        public void SavedDrawingLoadsWithItsObjectsAndTags()
        {
            var stream = new MemoryStream();
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            {
                md.PicWidth = 2000;
                md.AddObject(ObjectTypes.Text, 10, 10, 110, 60);
                md.Text = "Row 1";
                md.set_ObjTags("VIEW_NAME", "Front");
                md.SavePicture(stream, PictureSource.Picture, PictureType.MetaDraw);
            }
            // Rewinding is needed because SavePicture left the position at the end of the stream.
            stream.Position = 0;
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            {
                md.AddObject(ObjectTypes.Rectangle, 0, 0, 5, 5);
                md.LoadPicture(stream, PictureSource.Picture);
                // Only the loaded text object remains, so loading replaces the rectangle added
                // before it.
                Assert.Equal(1, md.ObjNumber);
                Assert.Equal(2000, md.PicWidth);
                md.FindObjectTags("VIEW_NAME", "", FindTagsFlags.First);
                Assert.Equal("Front", md.ObjTags["VIEW_NAME"]);
                Assert.Equal("Row 1", md.Text);
                // The corners 10,10 and 110,60 give a width of 100 and a height of 50 after the
                // round trip.
                Assert.Equal(new Rectangle(10, 10, 100, 50), md.ObjGetBounds());
            }
        }

        [Fact]
        public void LoadDataAfterSaveDataGivesThePropertiesBack()
        {
            var stream = new MemoryStream();
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            {
                md.GridWidth = 180;
                md.GridColor = Color.Green;
                md.PicXSize = 1234;
                md.EditMode = EditMode.Select;
                md.BorderStyle = System.Windows.Forms.BorderStyle.None;
                md.SaveData(stream);
            }
            stream.Position = 0;
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            {
                // The second control starts with its own defaults; each assert below shows that a
                // property set before SaveData was restored.
                md.LoadData(stream);
                Assert.Equal(180, md.GridWidth);
                Assert.Equal(Color.Green.ToArgb(), md.GridColor.ToArgb());
                Assert.Equal(1234f, md.PicXSize);
                Assert.Equal(EditMode.Select, md.EditMode);
                Assert.Equal(System.Windows.Forms.BorderStyle.None, md.BorderStyle);
            }
        }
    }
}
