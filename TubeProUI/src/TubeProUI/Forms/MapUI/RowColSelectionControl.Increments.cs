/*
 * Supplies the row and column increments for interval selection. Select raises ApplyClick, and the
 * listener then reads NumRows and NumCols, each parsed from its text box on every read.
 */
using System;

namespace TubeProUI.Forms.MapUI
{
    public partial class RowColSelectionControl
    {
        public event EventHandler ApplyClick;

        public RowColSelectionControl()
        {
            InitializeComponent();
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            if (ApplyClick != null)
            {
                ApplyClick(this, new System.EventArgs());
            }
        }

        public int NumCols
        {
            get
            {
                try
                {
                    // Text that is not a whole number, such as 2.5 or an empty box, returns 0, as
                    // it does for NumRows; SelectInterval selects nothing when either increment is
                    // below 1.
                    return Convert.ToInt32(this.txtCol.Text);
                }
                catch
                {
                    return (0);
                }
            }
        }

        public int NumRows
        {
            get
            {
                try
                {
                    return Convert.ToInt32(this.txtRow.Text);
                }
                catch
                {
                    return (0);
                }
            }
        }
    }
}
