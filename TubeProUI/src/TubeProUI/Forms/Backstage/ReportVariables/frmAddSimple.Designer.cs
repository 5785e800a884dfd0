using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace TubeProUI.Forms.Backstage.ReportVariables
{
    public partial class frmAddSimple : XtraForm
    {
        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is object)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            grpSettings = new GroupControl();
            labelControl3 = new LabelControl();
            txtList = new MemoEdit();
            lblList = new LabelControl();
            txtName = new TextEdit();
            labelControl1 = new LabelControl();
            ((System.ComponentModel.ISupportInitialize)grpSettings).BeginInit();
            grpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtList.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtName.Properties).BeginInit();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Location = new Point(298, 91);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 23);
            btnOK.TabIndex = 8;
            btnOK.Text = "OK";
            btnOK.Click += new System.EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(379, 91);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            // 
            // grpSettings
            // 
            grpSettings.Controls.Add(labelControl3);
            grpSettings.Controls.Add(txtList);
            grpSettings.Controls.Add(lblList);
            grpSettings.Controls.Add(txtName);
            grpSettings.Controls.Add(labelControl1);
            grpSettings.Location = new Point(12, 12);
            grpSettings.Name = "grpSettings";
            grpSettings.Size = new Size(442, 73);
            grpSettings.TabIndex = 7;
            grpSettings.Text = "Settings";
            // 
            // labelControl3
            // 
            labelControl3.Location = new Point(50, 243);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new Size(153, 13);
            labelControl3.TabIndex = 8;
            labelControl3.Text = "Add each item on its own line";
            // 
            // txtList
            // 
            txtList.Location = new Point(50, 142);
            txtList.Name = "txtList";
            txtList.Size = new Size(378, 95);
            txtList.TabIndex = 4;
            // 
            // lblList
            // 
            lblList.Location = new Point(12, 142);
            lblList.Name = "lblList";
            lblList.Size = new Size(30, 13);
            lblList.TabIndex = 6;
            lblList.Text = "Items:";
            // 
            // txtName
            // 
            txtName.Location = new Point(50, 32);
            txtName.Name = "txtName";
            txtName.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.False;
            txtName.Size = new Size(378, 20);
            txtName.TabIndex = 1;
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(12, 35);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new Size(32, 13);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "Name:";
            // 
            // frmAddSimple
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(466, 121);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(grpSettings);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmAddSimple";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Add Group";
            ((System.ComponentModel.ISupportInitialize)grpSettings).EndInit();
            grpSettings.ResumeLayout(false);
            grpSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtList.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtName.Properties).EndInit();
            ResumeLayout(false);
        }

        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private GroupControl grpSettings;
        private LabelControl labelControl3;
        private MemoEdit txtList;
        private LabelControl lblList;
        private TextEdit txtName;
        private LabelControl labelControl1;
    }
}
