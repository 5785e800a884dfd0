/*
 * Collects SQL Server connection details and one extra name in text boxes exposed as string
 * properties, which callers can set beforehand to prefill the dialog. BuildConnection turns the
 * fields into a fresh SqlConnectionStringBuilder. The virtual OK handler insists on a server and a
 * database, then builds and closes with OK. Derived dialogs add their own rows through AddField
 * and may override the OK handler, calling the base last.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace RENREDOR.Forms.DataSources
{
    /// <summary>
    /// Asks for an SQL Server connection (server, database, user, password) and the AIM server
    /// name. On OK, ConnectionStringBuilder holds the connection built from them; an empty user
    /// gives Windows authentication.
    /// </summary>
    public class frmMsSqlConnect : Form
    {
        private TextBox txtServer = new TextBox();
        private TextBox txtDatabase = new TextBox();
        private TextBox txtUser = new TextBox();
        private TextBox txtPassword = new TextBox { UseSystemPasswordChar = true };
        private TextBox txtAimName = new TextBox();
        /// <summary>
        /// Protected so derived forms can add rows; each row is a caption label and its control,
        /// placed after the five fields added here.
        /// </summary>
        protected TableLayoutPanel tblFields = DialogLayout.FieldTable(110);

        public SqlConnectionStringBuilder ConnectionStringBuilder = new SqlConnectionStringBuilder();

        public frmMsSqlConnect()
        {
            Text = "SQL Server Connection";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 210);
            // Lets rows added by derived forms scroll when they outgrow the fixed client size.
            tblFields.AutoScroll = true;
            AddField("Server", txtServer);
            AddField("Database", txtDatabase);
            AddField("User", txtUser);
            AddField("Password", txtPassword);
            AddField("AIM server name", txtAimName);

            // The fill-docked table goes in before the bottom-docked button bar, so it takes only
            // the space above the bar.
            Controls.Add(tblFields);
            DialogLayout.AddOkCancel(this, btnOK_Click);
        }

        protected void AddField(string caption, Control control)
        {
            DialogLayout.AddField(tblFields, caption, control);
        }

        public string Server { get { return txtServer.Text; } set { txtServer.Text = value; } }

        public string Database { get { return txtDatabase.Text; } set { txtDatabase.Text = value; } }

        public string User { get { return txtUser.Text; } set { txtUser.Text = value; } }

        public string Password { get { return txtPassword.Text; } set { txtPassword.Text = value; } }

        /// <summary>
        /// Not used in the connection string; callers read it separately.
        /// </summary>
        public string AimName { get { return txtAimName.Text; } set { txtAimName.Text = value; } }

        /// <summary>Builds ConnectionStringBuilder from the fields.</summary>
        protected void BuildConnection()
        {
            // A new builder each time, so no keys survive from an earlier call, e.g. a UserID
            // after switching to Windows authentication; anyone holding the old instance keeps its
            // old values.
            ConnectionStringBuilder = new SqlConnectionStringBuilder();
            ConnectionStringBuilder.DataSource = Server.Trim();
            ConnectionStringBuilder.InitialCatalog = Database.Trim();
            // A blank or whitespace-only user means integrated security, and the password is then
            // ignored.
            if (User.Trim() == "")
            {
                ConnectionStringBuilder.IntegratedSecurity = true;
            }
            else
            {
                ConnectionStringBuilder.UserID = User.Trim();
                // The password is kept exactly as typed, spaces included.
                ConnectionStringBuilder.Password = Password;
            }
        }

        protected virtual void btnOK_Click(object sender, EventArgs e)
        {
            // Whitespace-only entries count as missing.
            if (Server.Trim() == "" || Database.Trim() == "")
            {
                MessageBox.Show("Please enter the server and the database.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            BuildConnection();
            DialogResult = DialogResult.OK;
        }
    }
}
