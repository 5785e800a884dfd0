/*
 * Collects the choices for joining two of the project's data sources; the join itself is not done
 * here. Both lists are filled with the same DataSource objects, in view-index order. btnOK_Click
 * copies the choices into the public fields only after its check passes, so callers should read
 * them only after an OK result.
 */
using System;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using TubeProUI;

namespace RENREDOR.Forms.DataSources
{
    /// <summary>
    /// Picks two of the project's data sources to join into a new one, its name, whether the
    /// second source's rows go on top (Merge), and whether exact or similar duplicate rows are
    /// skipped. The choices are read after OK.
    /// </summary>
    public class frmDSJoin : Form
    {
        private ComboBox cboPrimary = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cboSecondary = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox txtName = new TextBox();
        private CheckBox chkMerge = new CheckBox { Text = "Add the second source's rows on top" };
        private CheckBox chkSkipExact = new CheckBox { Text = "Skip exact duplicate rows" };
        private CheckBox chkSkipSimilar = new CheckBox { Text = "Skip similar rows" };

        public DataSource PrimarySource;
        public DataSource SecondarySource;
        /// <summary>
        /// Stays "" when the name box is left blank; OK does not require a name.
        /// </summary>
        public string NewName = "";
        public bool Merge;
        public bool SkipExact;
        public bool SkipSimilar;

        public frmDSJoin()
        {
            Text = "Join Data Sources";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 240);
            // Both lists hold the same objects, which lets OK compare the two selections by
            // reference.
            foreach (DataSource ds in Globals.Project.DataSourcesSortedByViewIndex)
            {
                cboPrimary.Items.Add(ds);
                cboSecondary.Items.Add(ds);
            }
            Control[] fields = { cboPrimary, cboSecondary, txtName, chkMerge, chkSkipExact, chkSkipSimilar };
            string[] captions = { "First source", "Second source", "New name", "", "", "" };
            TableLayoutPanel tbl = DialogLayout.FieldTable(110, fields, captions);
            Controls.Add(tbl);
            DialogLayout.AddOkCancel(this, btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both sources must be chosen and different; picking the same source twice is refused
            // and the dialog stays open.
            if (cboPrimary.SelectedItem == null || cboSecondary.SelectedItem == null || cboPrimary.SelectedItem == cboSecondary.SelectedItem)
            {
                MessageBox.Show("Please pick two different data sources.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            PrimarySource = (DataSource)cboPrimary.SelectedItem;
            SecondarySource = (DataSource)cboSecondary.SelectedItem;
            NewName = txtName.Text.Trim();
            Merge = chkMerge.Checked;
            SkipExact = chkSkipExact.Checked;
            SkipSimilar = chkSkipSimilar.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
