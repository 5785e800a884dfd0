/*
 * Tests ListViewFunctions.MoveItems on a four-item list: MoveSelection builds A to D, selects the
 * given indexes, moves them and returns the resulting order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GUI;
using Xunit;

namespace TubeProUI.Tests
{
    public class GuiListViewTests
    {
        private static string[] MoveSelection(ListViewFunctions.MoveDirection direction, params int[] selected)
        {
            using (var list = new ListView { View = View.List, MultiSelect = true })
            {
                // The list keeps a selection only once its window handle exists.
                IntPtr handle = list.Handle;
                foreach (string name in new[] { "A", "B", "C", "D" }) list.Items.Add(name);
                foreach (int i in selected) list.Items[i].Selected = true;
                ListViewFunctions.MoveItems(list, direction);
                // The texts are read inside the using block, before the list is disposed.
                return list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
            }
        }

        [Fact]
        public void SelectedLegendItemsMoveAsOneBlock()
        {
            // B and C move up together past A, which ends up below them; moving down, D ends up
            // above them.
            Assert.Equal(new[] { "B", "C", "A", "D" }, MoveSelection(ListViewFunctions.MoveDirection.Up, 1, 2));
            Assert.Equal(new[] { "A", "D", "B", "C" }, MoveSelection(ListViewFunctions.MoveDirection.Down, 1, 2));
        }

        [Fact]
        public void BlockAtTheEdgeStaysWhereItIs()
        {
            // A block already at the top or the bottom stays unchanged.
            Assert.Equal(new[] { "A", "B", "C", "D" }, MoveSelection(ListViewFunctions.MoveDirection.Up, 0, 1));
            Assert.Equal(new[] { "A", "B", "C", "D" }, MoveSelection(ListViewFunctions.MoveDirection.Down, 3));
        }
    }
}
