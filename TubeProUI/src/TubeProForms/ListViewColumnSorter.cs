/*
 * Orders ListView rows by the text of one chosen column, compared without regard to case. The
 * caller sets SortColumn and Order before the list sorts, and an Order of None makes every pair
 * compare equal.
 */
using System.Windows.Forms;
using System.Collections;

namespace TubeProForms
{
    public class ListViewColumnSorter : IComparer
    {
        private int ColumnToSort;
        private SortOrder OrderOfSort;
        private CaseInsensitiveComparer ObjectCompare;

        public ListViewColumnSorter()
        {
            // Defaults to the first column, with no ordering until Order is set.
            ColumnToSort = 0;

            OrderOfSort = SortOrder.None;

            ObjectCompare = new CaseInsensitiveComparer();
        }

        public int Compare(object x, object y)
        {
            int compareResult;
            ListViewItem itemx, itemy;

            itemx = (ListViewItem)x;
            itemy = (ListViewItem)y;

            // Both objects must be ListViewItems with a subitem at the sort column index.
            compareResult = ObjectCompare.Compare(itemx.SubItems[ColumnToSort].Text, itemy.SubItems[ColumnToSort].Text);

            if (OrderOfSort == SortOrder.Ascending)
            {
                return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                // Negating the result reverses the order for descending sorts.
                return (-compareResult);
            }
            else
            {
                return 0;
            }
        }

        public int SortColumn
        {
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }

    }
}
