using System;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;

namespace RENREDOR.Forms.Editors
{
    /// <summary>
    /// Edits a counter: its name, caption, the row conditions it counts and what it returns. With
    /// a data source given, the return column is picked from that source's columns. Counter holds
    /// the counter shown (a new one when none was set) and gets the edits on OK.
    /// </summary>
    public class frmAddCounter : Form
    {
        private Counter _counter;
        private TextBox txtName = new TextBox();
        private TextBox txtCaption = new TextBox();
        private TextBox txtConditions = new TextBox();
        private ComboBox cboReturnType = new ComboBox();
        private ComboBox cboReturnColumn = new ComboBox();

        public frmAddCounter() : this(null)
        {
        }

        public frmAddCounter(DataSource dataSource)
        {
            Text = "Counter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(420, 230);

            cboReturnType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboReturnType.Items.AddRange(Enum.GetNames(typeof(Counter.ReturnTypeConstants)));
            if (dataSource != null)
            {
                cboReturnColumn.Items.AddRange(dataSource.GetColumnList().ToArray());
            }
            txtConditions.Multiline = true;
            txtConditions.Height = 60;

            TableLayoutPanel tbl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110));
            tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            addRow(tbl, "Name", txtName);
            addRow(tbl, "Caption", txtCaption);
            addRow(tbl, "Conditions", txtConditions);
            addRow(tbl, "Returns", cboReturnType);
            addRow(tbl, "Return column", cboReturnColumn);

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

            Counter = new Counter();
        }

        private static void addRow(TableLayoutPanel tbl, string caption, Control control)
        {
            control.Dock = DockStyle.Fill;
            tbl.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            tbl.Controls.Add(control);
        }

        public Counter Counter
        {
            get { return _counter; }
            set
            {
                _counter = value ?? new Counter();
                txtName.Text = _counter.Name;
                txtCaption.Text = _counter._caption;
                txtConditions.Text = _counter.Conditions;
                cboReturnType.SelectedItem = _counter.ReturnType.ToString();
                cboReturnColumn.Text = _counter.ReturnColumnName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtName.Text.Trim() == "")
            {
                MessageBox.Show("Please enter a name for the counter.", "Counter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            _counter.Name = txtName.Text.Trim();
            _counter.Caption = txtCaption.Text;
            _counter.Conditions = txtConditions.Text;
            _counter.ReturnType = (Counter.ReturnTypeConstants)Enum.Parse(typeof(Counter.ReturnTypeConstants), (string)cboReturnType.SelectedItem);
            _counter.ReturnColumnName = cboReturnColumn.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
