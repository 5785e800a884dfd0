namespace TubeProUI.Forms.MapUI
{
    partial class PercentSelectionControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkExcludePlg = new DevExpress.XtraEditors.CheckEdit();
            this.chkFirstLastTubeInRow = new DevExpress.XtraEditors.CheckEdit();
            this.chkFirstLastTubeInColumn = new DevExpress.XtraEditors.CheckEdit();
            this.chkOuter = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtPercentage = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnApply = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkExcludePlg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFirstLastTubeInRow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFirstLastTubeInColumn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOuter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPercentage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkExcludePlg);
            this.groupBox1.Controls.Add(this.chkFirstLastTubeInRow);
            this.groupBox1.Controls.Add(this.chkFirstLastTubeInColumn);
            this.groupBox1.Controls.Add(this.chkOuter);
            this.groupBox1.Controls.Add(this.labelControl2);
            this.groupBox1.Controls.Add(this.labelControl3);
            this.groupBox1.Controls.Add(this.txtPercentage);
            this.groupBox1.Controls.Add(this.labelControl1);
            this.groupBox1.Location = new System.Drawing.Point(4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(335, 183);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Select Minimum Percentage Tubes";
            // 
            // chkExcludePlg
            // 
            this.chkExcludePlg.Location = new System.Drawing.Point(29, 147);
            this.chkExcludePlg.Name = "chkExcludePlg";
            this.chkExcludePlg.Properties.Caption = "Exclude PLG Tubes";
            this.chkExcludePlg.Size = new System.Drawing.Size(300, 19);
            this.chkExcludePlg.TabIndex = 9;
            // 
            // chkFirstLastTubeInRow
            // 
            this.chkFirstLastTubeInRow.Location = new System.Drawing.Point(29, 122);
            this.chkFirstLastTubeInRow.Name = "chkFirstLastTubeInRow";
            this.chkFirstLastTubeInRow.Properties.Caption = "Include First/Last Tube in Each Row";
            this.chkFirstLastTubeInRow.Size = new System.Drawing.Size(300, 19);
            this.chkFirstLastTubeInRow.TabIndex = 8;
            // 
            // chkFirstLastTubeInColumn
            // 
            this.chkFirstLastTubeInColumn.Location = new System.Drawing.Point(29, 97);
            this.chkFirstLastTubeInColumn.Name = "chkFirstLastTubeInColumn";
            this.chkFirstLastTubeInColumn.Properties.Caption = "Include First/Last Tube in Each Column";
            this.chkFirstLastTubeInColumn.Size = new System.Drawing.Size(300, 19);
            this.chkFirstLastTubeInColumn.TabIndex = 7;
            // 
            // chkOuter
            // 
            this.chkOuter.Location = new System.Drawing.Point(29, 72);
            this.chkOuter.Name = "chkOuter";
            this.chkOuter.Properties.Caption = "Include All Outer Tubes";
            this.chkOuter.Size = new System.Drawing.Size(222, 19);
            this.chkOuter.TabIndex = 6;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 53);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(45, 13);
            this.labelControl2.TabIndex = 5;
            this.labelControl2.Text = "Options:";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(257, 25);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(9, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "%";
            // 
            // txtPercentage
            // 
            this.txtPercentage.EditValue = "50";
            this.txtPercentage.Location = new System.Drawing.Point(132, 22);
            this.txtPercentage.Name = "txtPercentage";
            this.txtPercentage.Size = new System.Drawing.Size(119, 20);
            this.txtPercentage.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 25);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(111, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Minimum Percentage:";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(264, 193);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Select";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // PercentSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnApply);
            this.Name = "PercentSelectionControl";
            this.Size = new System.Drawing.Size(347, 223);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkExcludePlg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFirstLastTubeInRow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFirstLastTubeInColumn.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkOuter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPercentage.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private DevExpress.XtraEditors.TextEdit txtPercentage;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnApply;
        private DevExpress.XtraEditors.CheckEdit chkExcludePlg;
        private DevExpress.XtraEditors.CheckEdit chkFirstLastTubeInRow;
        private DevExpress.XtraEditors.CheckEdit chkFirstLastTubeInColumn;
        private DevExpress.XtraEditors.CheckEdit chkOuter;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
    }
}
