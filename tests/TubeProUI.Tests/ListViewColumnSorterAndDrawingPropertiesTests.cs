/*
 * Tests the list column sorter's comparison, and the properties control that keeps a drawn line's
 * ends aligned when one end is dragged sideways.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TubeProForms;
using Xunit;

namespace TubeProUI.Tests
{
    public class ListViewColumnSorterAndDrawingPropertiesTests
    {
        [Fact]
        public void ListViewColumnSorter_SortsByTheChosenColumnIgnoringCaseAndReversesWhenDescending()
        {
            using (ListView list = new ListView())
            {
                foreach (string[] row in new[] { new[] { "1", "beta" }, new[] { "2", "Alpha" }, new[] { "3", "gamma" } })
                {
                    list.Items.Add(new ListViewItem(row));
                }
                // SortColumn 1 compares the second sub-item: descending order of gamma, beta,
                // Alpha gives the items 3, 1, 2.
                ListViewColumnSorter sorter = new ListViewColumnSorter { SortColumn = 1, Order = SortOrder.Descending };
                List<ListViewItem> items = list.Items.Cast<ListViewItem>().ToList();

                // Compare is passed as a Comparison delegate, so the sort uses the sorter directly
                // without assigning it to the list.
                items.Sort(sorter.Compare);

                Assert.Equal(new[] { "3", "1", "2" }, items.Select(i => i.Text));
            }
        }

        [Fact]
        public void DrawingProperties_PullADraggedEndOfAVerticalLineBackInLine()
        {
            using (WELRONEX.MetaDraw.MetaDraw md = new WELRONEX.MetaDraw.MetaDraw())
            using (NordeNix.Control.LorleVoProperties properties = new NordeNix.Control.LorleVoProperties())
            {
                md.CreateControl();
                properties.MD = md;
                md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Line, 100, 100, 100, 300);
                md.set_ObjTags("linedirection", 1);
                properties.NotifyChange(new WELRONEX.MetaDraw.ChangeEventArgs(WELRONEX.MetaDraw.ChangeType.SelectionChanged));
                System.Drawing.Point[] pts = (System.Drawing.Point[])md.ObjGetParams(0, 2, WELRONEX.MetaDraw.CoordType.PaperCoord);
                // Moves the second end 500 units sideways, so the line stops being vertical until
                // ChangeBounds is handled.
                pts[1].X += 500;
                md.ObjSetParams(0, 2, pts, 0);

                properties.NotifyChange(new WELRONEX.MetaDraw.ChangeEventArgs(WELRONEX.MetaDraw.ChangeType.ChangeBounds));

                pts = (System.Drawing.Point[])md.ObjGetParams(0, 2, WELRONEX.MetaDraw.CoordType.PaperCoord);
                // After ChangeBounds both ends share an X again while their Y values still differ,
                // so the line was straightened rather than collapsed.
                Assert.Equal(pts[0].X, pts[1].X);
                Assert.NotEqual(pts[0].Y, pts[1].Y);
            }
        }
    }
}
