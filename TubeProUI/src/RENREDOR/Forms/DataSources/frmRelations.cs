/*
 * Edits the relations of the project's shared data set in place. The combos offer the set's
 * tables, and picking a table fills its column combo. Add builds a relation from the four picks,
 * and Remove deletes the selected one. Every change goes straight into Globals.Project.dataSet and
 * is followed by a rebuild of the list, which keeps list positions equal to positions in the
 * relation collection. Close only dismisses the form; nothing is undone.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TubeProUI;

namespace RENREDOR.Forms.DataSources
{
    /// <summary>
    /// Lists the relations between the project's data tables and adds or removes them: a relation
    /// links one column of a parent table to one column of a child table.
    /// </summary>
    public class frmRelations : Form
    {
        private ListBox lstRelations = new ListBox { Dock = DockStyle.Fill };
        private TextBox txtName = new TextBox();
        private ComboBox cboParent = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cboParentColumn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cboChild = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cboChildColumn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public frmRelations()
        {
            Text = "Relations";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(460, 380);
            // Table names are read once here; tables added to the set later appear only when the
            // form is opened again.
            foreach (DataTable table in Globals.Project.dataSet.Tables)
            {
                cboParent.Items.Add(table.TableName);
                cboChild.Items.Add(table.TableName);
            }
            // Refilling the column combo drops any column picked for the previously chosen table.
            cboParent.SelectedIndexChanged += (s, e) => listColumns(cboParent, cboParentColumn);
            cboChild.SelectedIndexChanged += (s, e) => listColumns(cboChild, cboChildColumn);

            Control[] fields = { txtName, cboParent, cboParentColumn, cboChild, cboChildColumn };
            string[] captions = { "Name", "Parent table", "Parent column", "Child table", "Child column" };
            // Captions pair with fields by index, so the two arrays must keep the same length and
            // order.
            TableLayoutPanel tbl = DialogLayout.FieldTable(110, fields, captions);
            tbl.Dock = DockStyle.Bottom;
            tbl.Height = 170;
            Button btnAdd = new Button { Text = "Add" };
            Button btnRemove = new Button { Text = "Remove" };
            // Returns OK because there is nothing left to apply; Escape presses this button too.
            Button btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK };
            btnAdd.Click += btnAdd_Click;
            btnRemove.Click += btnRemove_Click;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnRemove);
            buttons.Controls.Add(btnAdd);
            // The list is added first, then the bottom-docked fields and button bar. This puts the
            // buttons at the very bottom, the fields above them and the list in the remaining
            // space.
            Controls.Add(lstRelations);
            Controls.Add(tbl);
            Controls.Add(buttons);
            CancelButton = btnClose;
            listRelations();
        }

        private void listColumns(ComboBox table, ComboBox columns)
        {
            columns.Items.Clear();
            foreach (DataColumn c in Globals.Project.dataSet.Tables[(string)table.SelectedItem].Columns)
            {
                columns.Items.Add(c.ColumnName);
            }
        }

        private void listRelations()
        {
            lstRelations.Items.Clear();
            foreach (DataRelation r in Globals.Project.dataSet.Relations)
            {
                // Shows only the first column pair of each relation, e.g. "Orders_Lines: Orders.Id
                // -> Lines.OrderId".
                lstRelations.Items.Add(r.RelationName + ": " + r.ParentTable.TableName + "." + r.ParentColumns[0].ColumnName + " -> " + r.ChildTable.TableName + "." + r.ChildColumns[0].ColumnName);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet set = Globals.Project.dataSet;
                DataColumn parent = set.Tables[(string)cboParent.SelectedItem].Columns[(string)cboParentColumn.SelectedItem];
                DataColumn child = set.Tables[(string)cboChild.SelectedItem].Columns[(string)cboChildColumn.SelectedItem];
                // With no name given, the default joins the parent and child table names with an
                // underscore, e.g. "Orders_Lines". A second unnamed relation between the same
                // tables gets the same name, and the data set rejects it.
                string name = txtName.Text.Trim() == "" ? parent.Table.TableName + "_" + child.Table.TableName : txtName.Text.Trim();
                // No constraints are made, so rows already in the tables need not match.
                set.Relations.Add(new DataRelation(name, parent, child, false));
                listRelations();
            }
            catch (Exception ex)
            {
                // Any exception while picking the columns or adding the relation, such as a
                // duplicate name, ends here as a warning, and nothing is added.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstRelations.SelectedIndex >= 0)
            {
                // Relies on the list order matching the collection order, which listRelations
                // keeps by rebuilding after every change.
                Globals.Project.dataSet.Relations.RemoveAt(lstRelations.SelectedIndex);
                listRelations();
            }
        }
    }
}
