/*
 * Collects the settings for importing tables through OLE DB; nothing is imported here. The List
 * tables button connects with the typed string and lists the base tables. Double-clicking a listed
 * table appends it to the import box. OK requires a connection string and at least some table
 * text, then copies the four trimmed texts into the public fields.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;

namespace RENREDOR.Forms.DataSources
{
    /// <summary>
    /// Asks for an OLE DB connection string, the tables to import (";" between names, or ticked
    /// from the listed tables), a row filter (the WHERE part of the select) and column aliases
    /// ("oldName=newName;..."). The fields are read after OK.
    /// </summary>
    public class frmDatabaseTableImport : Form
    {
        private TextBox txtConnection = new TextBox();
        private TextBox txtTables = new TextBox();
        private TextBox txtFilter = new TextBox();
        private TextBox txtAliases = new TextBox();
        private ListBox lstTables = new ListBox { Height = 110 };

        public string ConnectionString = "";
        public string tableName = "";
        public string selectString = "";
        public string aliasColumns = "";

        public frmDatabaseTableImport()
        {
            Text = "Import Database Table";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(460, 330);
            Button btnList = new Button { Text = "List tables" };
            btnList.Click += btnList_Click;
            lstTables.DoubleClick += lstTables_DoubleClick;
            Control[] fields = { txtConnection, btnList, lstTables, txtTables, txtFilter, txtAliases };
            string[] captions = { "Connection string", "", "Tables (double-click)", "Import tables", "Filter (WHERE)", "Column aliases" };
            TableLayoutPanel tbl = DialogLayout.FieldTable(110, fields, captions);
            Controls.Add(tbl);
            DialogLayout.AddOkCancel(this, btnOK_Click);
        }

        /// <summary>Starts from the table the data source was loaded from.</summary>
        public void InitStructure(DataSource dataSource)
        {
            // A null source or structure leaves the tables box as it was.
            if (dataSource != null && dataSource.dataStructure != null)
            {
                txtTables.Text = dataSource.dataStructure.Name;
            }
        }

        private void btnList_Click(object sender, EventArgs e)
        {
            try
            {
                // The list is cleared first, so a failed connection leaves an empty list rather
                // than names from an earlier connection.
                lstTables.Items.Clear();
                using (OleDbConnection connection = new OleDbConnection(txtConnection.Text))
                {
                    connection.Open();
                    // The "Tables" schema also returns rows for views and system tables; only rows
                    // typed "TABLE" are listed.
                    foreach (DataRow row in connection.GetSchema("Tables").Rows)
                    {
                        if (row["TABLE_TYPE"].ToString() == "TABLE")
                        {
                            lstTables.Items.Add(row["TABLE_NAME"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a bad connection string or an unreachable database, is
                // shown as a warning, and the dialog stays open.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void lstTables_DoubleClick(object sender, EventArgs e)
        {
            if (lstTables.SelectedItem != null)
            {
                // Choosing "Orders" and then "Customers" gives "Orders;Customers". Repeats are not
                // checked.
                txtTables.Text += (txtTables.Text == "" ? "" : ";") + lstTables.SelectedItem;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (txtConnection.Text.Trim() == "" || txtTables.Text.Trim() == "")
            {
                MessageBox.Show("Please enter the connection string and the tables to import.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The stored connection string is trimmed, while List tables uses the untrimmed text.
            ConnectionString = txtConnection.Text.Trim();
            tableName = txtTables.Text.Trim();
            // The filter and the aliases may be empty; only the connection string and the tables
            // are required.
            selectString = txtFilter.Text.Trim();
            aliasColumns = txtAliases.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
