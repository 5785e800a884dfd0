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
            foreach (DataSource ds in Globals.Project.DataSourcesSortedByViewIndex)
            {
                cboPrimary.Items.Add(ds);
                cboSecondary.Items.Add(ds);
            }
            TableLayoutPanel tbl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Control[] fields = { cboPrimary, cboSecondary, txtName, chkMerge, chkSkipExact, chkSkipSimilar };
            string[] captions = { "First source", "Second source", "New name", "", "", "" };
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].Dock = DockStyle.Fill;
                tbl.Controls.Add(new Label { Text = captions[i], AutoSize = true, Anchor = AnchorStyles.Left });
                tbl.Controls.Add(fields[i]);
            }
            Button btnOK = new Button { Text = "OK" };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnOK.Click += btnOK_Click;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(tbl);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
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
