/*
 * Draws an ellipse and a rectangle, writes them to a byte block with MetaDrawFileCompression,
 * reads that block into a new drawing control, then checks the object count and that an exact tag
 * search lands on the ellipse.
 */
using RENREDOR.Classes.Objects.Static;
using WELRONEX.MetaDraw;
using Xunit;

namespace TubeProUI.Tests
{
    public class RenredorClassesDrawingTests
    {
        // A drawing document is stored as the block MetaDrawFileCompression writes and is read
        // back into the document's drawing control.
        [Fact]
        public void DrawingBlockLoadsWithItsObjectsAndTags()
        {
            byte[] block;
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            {
                md.AddObject(ObjectTypes.Ellipse, 100, 100, 300, 200);
                // These tags go on the ellipse just added; the rectangle stays untagged, so the
                // final search can reach only the ellipse.
                md.set_ObjTags("TSV", "R1");
                md.AddObject(ObjectTypes.Rectangle, 0, 0, 50, 50);
                block = new MetaDrawFileCompression().Write(md);
            }

            Assert.NotNull(block);
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            {
                new MetaDrawFileCompression().Read(md, block);
                Assert.Equal(2, md.ObjNumber);
                // With no current object, ObjType afterwards reflects only what the tag search
                // selected.
                md.Current = ObjHandle.Null;
                md.FindObjectTags("TSV", "R1", FindTagsFlags.Exact);
                Assert.Equal(ObjectTypes.Ellipse, md.ObjType);
            }
        }
    }
}
