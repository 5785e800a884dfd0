/*
 * Modal dialog that collects an inspection name and a project folder for a Magnifi project. On
 * load it fills the folder box from RegistryFunctions using the form's Name. The browse button
 * picks a folder. OK requires both fields, saves the folder under the same Name and closes with
 * DialogResult.OK. Callers read the entered values through InspectionName and ProjectFolder after
 * ShowDialog returns.
 */
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TubeProUI.Integration.Forms
{
    public class frmMagnifiSetup : XtraForm
    {
        public frmMagnifiSetup()
        {
            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// Reads and writes the name text box directly, so the value is whatever the box shows at
        /// the moment of the call.
        /// </summary>
        public string InspectionName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }
        /// <summary>
        /// A value assigned here before the form is shown is replaced in the Load handler whenever
        /// the registry lookup returns without throwing.
        /// </summary>
        public string ProjectFolder
        {
            get { return txtFolder.Text; }
            set { txtFolder.Text = value; }
        }
        #endregion

        #region Events
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Any exception, including one from the registry write, is swallowed and DialogResult
            // is not set, so the dialog stays open.
            try
            {
                //Validate
                if (txtFolder.Text == "")
                {
                    // The folder is checked before the name, so when both are empty only the
                    // folder warning appears and focus goes to the folder box.
                    MessageBox.Show("Specify a Project Folder", "Magnifi Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtFolder.Focus();
                    return;
                }
                if (txtName.Text == "")
                {
                    MessageBox.Show("Specify a Project Name", "Magnifi Setup", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtName.Focus();
                    return;
                }
                // Runs only after both checks pass, and only the folder is stored; the inspection
                // name is not kept between sessions.
                RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue(this.Name, txtFolder.Text);

                // Setting DialogResult on a form shown with ShowDialog closes it and returns this
                // value to the caller.
                this.DialogResult = DialogResult.OK;
            }
            catch
            {

            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel also has DialogResult Cancel set in the designer and is the form's
            // CancelButton, so Escape closes the dialog the same way.
            this.DialogResult = DialogResult.Cancel;
        }

        private void frmMagnifiSetup_Load(object sender, EventArgs e)
        {
            try
            {
                // Reads the value stored under the form's Name, the same key btnOK_Click writes;
                // if the lookup throws, the box keeps its current text.
                txtFolder.Text = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue(this.Name);
            }
            catch
            {

            }
        }
        private void btnBrowseFolder_Click(object sender, EventArgs e)
        {
            try
            {
                cdlFolder.Description = "Select Magnifi Project Folder";
                // The browser starts at the typed folder only when the box is not empty; otherwise
                // it opens at its default location.
                if (txtFolder.Text != "")
                {
                    cdlFolder.SelectedPath = txtFolder.Text;
                }
                if (cdlFolder.ShowDialog() == DialogResult.OK)
                {
                    // The box changes only when the user confirms a folder, so cancelling the
                    // browser leaves the typed path as it was.
                    txtFolder.Text = cdlFolder.SelectedPath;
                }
            }
            catch
            {

            }
        }
        #endregion

        #region Code created by Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnBrowseFolder;
        private DevExpress.XtraEditors.TextEdit txtFolder;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private FolderBrowserDialog cdlFolder;
        private OpenFileDialog cdlOpen;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMagnifiSetup));
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            txtName = new DevExpress.XtraEditors.TextEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            btnBrowseFolder = new DevExpress.XtraEditors.SimpleButton();
            txtFolder = new DevExpress.XtraEditors.TextEdit();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            cdlFolder = new FolderBrowserDialog();
            cdlOpen = new OpenFileDialog();
            ((ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((ISupportInitialize)txtName.Properties).BeginInit();
            ((ISupportInitialize)txtFolder.Properties).BeginInit();
            SuspendLayout();
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(txtName);
            groupControl1.Controls.Add(labelControl2);
            groupControl1.Controls.Add(btnBrowseFolder);
            groupControl1.Controls.Add(txtFolder);
            groupControl1.Controls.Add(labelControl1);
            groupControl1.Location = new System.Drawing.Point(2, 2);
            groupControl1.Margin = new Padding(3, 2, 3, 2);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(441, 158);
            groupControl1.TabIndex = 0;
            groupControl1.Text = "Project Setup";
            // 
            // txtName
            // 
            txtName.EditValue = "";
            txtName.Location = new System.Drawing.Point(13, 41);
            txtName.Margin = new Padding(3, 2, 3, 2);
            txtName.Name = "txtName";
            txtName.Size = new System.Drawing.Size(416, 20);
            txtName.TabIndex = 0;
            txtName.ToolTip = "A folder with the Inspection Name will be created in the Project Folder. \r\nAll inspection files will stored here.";
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(13, 24);
            labelControl2.Margin = new Padding(3, 2, 3, 2);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(84, 13);
            labelControl2.TabIndex = 3;
            labelControl2.Text = "Inspection Name:";
            // 
            // btnBrowseFolder
            // 
            btnBrowseFolder.Location = new System.Drawing.Point(395, 82);
            btnBrowseFolder.Margin = new Padding(3, 2, 3, 2);
            btnBrowseFolder.Name = "btnBrowseFolder";
            btnBrowseFolder.Size = new System.Drawing.Size(34, 19);
            btnBrowseFolder.TabIndex = 2;
            btnBrowseFolder.Text = "...";
            btnBrowseFolder.ToolTip = "Browse for folder";
            btnBrowseFolder.Click += btnBrowseFolder_Click;
            // 
            // txtFolder
            // 
            txtFolder.EditValue = "";
            txtFolder.Location = new System.Drawing.Point(13, 82);
            txtFolder.Margin = new Padding(3, 2, 3, 2);
            txtFolder.Name = "txtFolder";
            txtFolder.Size = new System.Drawing.Size(376, 20);
            txtFolder.TabIndex = 1;
            txtFolder.ToolTip = "A project folder with this name will be created if it does not already exist.\r\nA sub-folder with the InspectionName will be created in the project folder \r\nto store all the inspection files.";
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(13, 64);
            labelControl1.Margin = new Padding(3, 2, 3, 2);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(71, 13);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Project Folder:";
            // 
            // btnOK
            // 
            btnOK.Location = new System.Drawing.Point(287, 164);
            btnOK.Margin = new Padding(3, 2, 3, 2);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 3;
            btnOK.Text = "OK";
            btnOK.ToolTip = "Create a new Magnifi Inspection project";
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(368, 164);
            btnCancel.Margin = new Padding(3, 2, 3, 2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            btnCancel.Click += btnCancel_Click;
            // 
            // frmMagnifiSetup
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(446, 189);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            Controls.Add(groupControl1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new Padding(3, 2, 3, 2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMagnifiSetup";
            ShowInTaskbar = false;
            Text = "Setup Magnifi Project";
            Load += frmMagnifiSetup_Load;
            ((ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            groupControl1.PerformLayout();
            ((ISupportInitialize)txtName.Properties).EndInit();
            ((ISupportInitialize)txtFolder.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #endregion


    }
}
