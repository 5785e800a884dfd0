/*
 * Extends the SQL Server connection dialog with a table picker. Its button and checked list go
 * below the base form's five fields, in the same field table. List tables builds the connection
 * from whatever the fields hold, opens it and fills the list from the server's table schema. OK
 * first requires at least one ticked table, then hands over to the base check, which validates
 * server and database and rebuilds the connection, so ConnectionStringBuilder matches the fields
 * as they stand at OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace RENREDOR.Forms.DataSources
{
    /// <summary>
    /// Connects to the DMS database and lets the user tick the tables to load. On OK,
    /// ConnectionStringBuilder holds the connection and TableNames the ticked tables.
    /// </summary>
    public class frmLoadDMSTable : frmMsSqlConnect
    {
        private CheckedListBox lstTables = new CheckedListBox { Height = 120, CheckOnClick = true };

        /// <summary>
        /// Replaced, not appended to, on each OK attempt; it stays empty if the dialog is
        /// cancelled.
        /// </summary>
        public List<string> TableNames = new List<string>();

        public frmLoadDMSTable()
        {
            Text = "Load DMS Table";
            ClientSize = new System.Drawing.Size(400, 380);
            Button btnList = new Button { Text = "List tables" };
            btnList.Click += btnList_Click;
            AddField("", btnList);
            AddField("Tables", lstTables);
        }

        private void btnList_Click(object sender, EventArgs e)
        {
            try
            {
                BuildConnection();
                // Cleared before connecting, so a failed connection leaves the list empty rather
                // than still showing the tables of an earlier server.
                lstTables.Items.Clear();
                using (SqlConnection connection = new SqlConnection(ConnectionStringBuilder.ConnectionString))
                {
                    connection.Open();
                    foreach (DataRow row in connection.GetSchema("Tables").Rows)
                    {
                        lstTables.Items.Add(row["TABLE_NAME"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from building the connection to reading the schema, is only shown;
                // the dialog stays open.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void btnOK_Click(object sender, EventArgs e)
        {
            TableNames = new List<string>();
            foreach (object item in lstTables.CheckedItems)
            {
                TableNames.Add(item.ToString());
            }
            // Checked before the base validation runs, so with nothing ticked the server and
            // database fields are not checked yet.
            if (TableNames.Count == 0)
            {
                MessageBox.Show("Please list the tables and tick those to load.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            base.btnOK_Click(sender, e);
        }
    }
}
