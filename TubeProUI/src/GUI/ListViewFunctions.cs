/*
 * Moves the selected rows of a ListView one place up or down as a block by removing them and
 * reinserting them beside the first selected row's old position.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace GUI
{
    public static class ListViewFunctions
    {
        public enum MoveDirection
        {
            Up = -1,
            Down = 1
        }

        /// <summary>
        /// Does nothing when nothing is selected, when moving up with the first selected row at
        /// index 0, or when moving down with the last selected row already last.
        /// </summary>
        public static void MoveItems(ListView sender, MoveDirection direction)
        {
            if (sender.SelectedItems.Count > 0 && ((direction == MoveDirection.Down && (sender.SelectedItems[sender.SelectedItems.Count - 1].Index < sender.Items.Count -1)) || (direction == MoveDirection.Up && sender.SelectedItems[0].Index > 0)))
            {
                bool setIndex = true;
                int startIndex = 0;
                var selectedItems = new List<ListViewItem>();
                // The selection is copied before removal because the items are reinserted from
                // this copy; startIndex is the first selected item's index.
                foreach (ListViewItem item in sender.SelectedItems)
                {
                    if (setIndex)
                    {
                        startIndex = item.Index;
                        setIndex = false;
                    }
                    selectedItems.Add(item);
                }
                // BeginUpdate and EndUpdate suppress redrawing while rows are removed and
                // reinserted.
                sender.BeginUpdate();
                {
                    foreach (var item in sender.SelectedItems)
                    {
                        ((ListViewItem)item).Remove();
                    }
                    // With rows 2 and 3 selected among five, Up inserts them at 1 and 2, and Down,
                    // with three rows left after removal, inserts them at 3 and 4. A selection of
                    // 1 and 3 moved Up lands at 0 and 1, adjacent.
                    if (direction == MoveDirection.Up)
                    {
                        int index = startIndex - 1;
                        foreach (ListViewItem item in selectedItems)
                        {
                            sender.Items.Insert(index, item);
                            index = index + 1;
                        }
                    }
                    else
                    {
                        int index = startIndex + 1;
                        foreach (ListViewItem item in selectedItems)
                        {
                            sender.Items.Insert(index, item);
                            index = index + 1;
                        }
                    }
                }
                sender.EndUpdate();
            }
        }
    }
}
