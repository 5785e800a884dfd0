/*
 * A dialog whose results live in two public fields that only a successful OK sets. Initialize must
 * be called before showing it, to fill the column list. OK copies the ticked columns, refuses an
 * empty choice and then records the match mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;

namespace RENREDOR.Forms.Editors.DataSourceEdit
{
    /// <summary>
    /// Picks the columns whose values make two records duplicates, and whether values must match
    /// exactly or may only sound alike. The choices are read after OK.
    /// </summary>
    public class frmFindDuplicates : Form
    {
        private CheckedListBox lstColumns = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private CheckBox chkExact = new CheckBox { Text = "Exact match", Checked = true, Dock = DockStyle.Bottom };

        public List<string> IncludedColumns = new List<string>();
        /// <summary>
        /// Keeps its default until OK succeeds, so after Cancel it does not reflect the check box.
        /// </summary>
        public bool ExactMatch = true;

        public frmFindDuplicates()
        {
            Text = "Find Duplicates";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(300, 340);
            Controls.Add(lstColumns);
            // Added after the fill-docked list and before the button bar, so it sits between them.
            Controls.Add(chkExact);
            DialogLayout.AddOkCancel(this, btnOK_Click);
        }

        /// <summary>Lists the data source's columns, all ticked.</summary>
        public void Initialize(DataSource dataSource)
        {
            lstColumns.Items.Clear();
            foreach (string column in dataSource.GetColumnList())
            {
                // Every column starts ticked, so pressing OK at once compares records on all
                // columns.
                lstColumns.Items.Add(column, true);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            IncludedColumns = new List<string>();
            foreach (object item in lstColumns.CheckedItems)
            {
                IncludedColumns.Add(item.ToString());
            }
            if (IncludedColumns.Count == 0)
            {
                MessageBox.Show("Please tick at least one column.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ExactMatch = chkExact.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
