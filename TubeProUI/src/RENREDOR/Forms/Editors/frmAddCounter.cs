/*
 * A data source, when given, only seeds the return column choices and the new counter's structure
 * name. The Counter setter copies a counter's values into the fields. OK writes the fields back
 * into that same object, so the caller's counter changes only when the dialog ends with OK; Cancel
 * leaves it untouched.
 */
using System;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;

namespace RENREDOR.Forms.Editors
{
    /// <summary>
    /// Edits a counter: its name, caption, the row conditions it counts and what it returns. With
    /// a data source given, the return column is picked from that source's columns and a new
    /// counter counts that source's structure. Counter holds the counter shown (a new one when none
    /// was set) and gets the edits on OK.
    /// </summary>
    public class frmAddCounter : Form
    {
        private Counter _counter;
        private TextBox txtName = new TextBox();
        private TextBox txtCaption = new TextBox();
        private TextBox txtConditions = new TextBox();
        private ComboBox cboReturnType = new ComboBox();
        private ComboBox cboReturnColumn = new ComboBox();

        /// <summary>
        /// Without a data source the return column list is empty, though a column name can still be
        /// typed.
        /// </summary>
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

            // Only the enum's own names can be picked, so the value parsed on OK is always one of
            // them.
            cboReturnType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboReturnType.Items.AddRange(Enum.GetNames(typeof(Counter.ReturnTypeConstants)));
            if (dataSource != null)
            {
                // This combo keeps its default editable style, so a column missing from the list
                // can still be typed.
                cboReturnColumn.Items.AddRange(dataSource.GetColumnList().ToArray());
            }
            txtConditions.Multiline = true;
            txtConditions.Height = 60;

            TableLayoutPanel tbl = DialogLayout.FieldTable(110);
            DialogLayout.AddField(tbl, "Name", txtName);
            DialogLayout.AddField(tbl, "Caption", txtCaption);
            DialogLayout.AddField(tbl, "Conditions", txtConditions);
            DialogLayout.AddField(tbl, "Returns", cboReturnType);
            DialogLayout.AddField(tbl, "Return column", cboReturnColumn);

            Controls.Add(tbl);
            DialogLayout.AddOkCancel(this, btnOK_Click);

            // Goes through the setter so the fields show the new counter's values. The structure
            // name is set afterwards so the fresh counter keeps it; a counter assigned later keeps
            // its own structure name instead.
            Counter = new Counter();
            if (dataSource != null)
            {
                _counter.dataStructureName = dataSource.dataStructure.Name;
            }
        }

        public Counter Counter
        {
            get { return _counter; }
            set
            {
                // A null assignment yields a fresh counter instead of failing.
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
            // Only the name is trimmed; caption, conditions and return column are stored as typed.
            _counter.Name = txtName.Text.Trim();
            _counter.Caption = txtCaption.Text;
            _counter.Conditions = txtConditions.Text;
            _counter.ReturnType = (Counter.ReturnTypeConstants)Enum.Parse(typeof(Counter.ReturnTypeConstants), (string)cboReturnType.SelectedItem);
            _counter.ReturnColumnName = cboReturnColumn.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
