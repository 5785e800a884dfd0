/*
 * Hosts the percentage-selection options and exposes them as read-only properties. Pressing Select
 * raises ApplyClick, and the listener then reads the checkboxes and Percentage from the control.
 */
using System;

namespace TubeProUI.Forms.MapUI
{
    public partial class PercentSelectionControl : System.Windows.Forms.UserControl
    {
        public event EventHandler ApplyClick;

        public PercentSelectionControl()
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

        public bool SelectOuter { get { return this.chkOuter.Checked; } }
        public bool SelectFirstLastColumn { get { return this.chkFirstLastTubeInColumn.Checked; } }
        public bool SelectFirstLastRow { get { return this.chkFirstLastTubeInRow.Checked; } }
        public bool ExcludePlugged { get { return this.chkExcludePlg.Checked; } }

        public double Percentage
        {
            get
            {
                try
                {
                    // Text is parsed with the current culture. Empty or non-numeric text returns 0
                    // instead of throwing, and values above 100 pass through unchanged.
                    return Convert.ToDouble(this.txtPercentage.Text);
                }
                catch
                {
                    return (0);
                }
            }
        }
        
    }
}
