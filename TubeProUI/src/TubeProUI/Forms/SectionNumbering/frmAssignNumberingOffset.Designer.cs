namespace TubeProUI.Forms.SectionNumbering
{
    partial class frmAssignNumberingOffset
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssignNumberingOffset));
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            this.tDirectionalTubeNumber = new DevExpress.XtraEditors.TextEdit();
            this.lDirectionalT = new System.Windows.Forms.Label();
            this.tDirectionalRowNumber = new DevExpress.XtraEditors.TextEdit();
            this.lDirectionalR = new System.Windows.Forms.Label();
            this.optDirectional = new System.Windows.Forms.RadioButton();
            this.chkIncrementRows = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncrementTubes = new DevExpress.XtraEditors.CheckEdit();
            this.tSelectedColStartNumber = new DevExpress.XtraEditors.TextEdit();
            this.tSelectedRowStartNumber = new DevExpress.XtraEditors.TextEdit();
            this.chkColumns = new DevExpress.XtraEditors.CheckEdit();
            this.lSelectedT = new System.Windows.Forms.Label();
            this.chkRows = new DevExpress.XtraEditors.CheckEdit();
            this.tSectionColStartNumber = new DevExpress.XtraEditors.TextEdit();
            this.tSectionRowStartNumber = new DevExpress.XtraEditors.TextEdit();
            this.lSelectedR = new System.Windows.Forms.Label();
            this.optSelected = new System.Windows.Forms.RadioButton();
            this.optSection = new System.Windows.Forms.RadioButton();
            this.lSectionR = new System.Windows.Forms.Label();
            this.lSectionT = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.rdoRowDir = new DevExpress.XtraEditors.RadioGroup();
            this.label1 = new System.Windows.Forms.Label();
            this.rdoTubes = new DevExpress.XtraEditors.RadioGroup();
            this.rdoRows = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.tDirectionalTubeNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tDirectionalRowNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncrementRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncrementTubes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSelectedColStartNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSelectedRowStartNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColumns.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSectionColStartNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSectionRowStartNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdoRowDir.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoTubes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tDirectionalTubeNumber
            // 
            this.tDirectionalTubeNumber.EditValue = "1";
            this.tDirectionalTubeNumber.Enabled = false;
            this.tDirectionalTubeNumber.Location = new System.Drawing.Point(165, 45);
            this.tDirectionalTubeNumber.Name = "tDirectionalTubeNumber";
            this.tDirectionalTubeNumber.Size = new System.Drawing.Size(55, 20);
            this.tDirectionalTubeNumber.TabIndex = 18;
            // 
            // lDirectionalT
            // 
            this.lDirectionalT.AutoSize = true;
            this.lDirectionalT.Location = new System.Drawing.Point(21, 48);
            this.lDirectionalT.Name = "lDirectionalT";
            this.lDirectionalT.Size = new System.Drawing.Size(105, 13);
            this.lDirectionalT.TabIndex = 19;
            this.lDirectionalT.Text = "First Tube Number:";
            // 
            // tDirectionalRowNumber
            // 
            this.tDirectionalRowNumber.EditValue = "1";
            this.tDirectionalRowNumber.Enabled = false;
            this.tDirectionalRowNumber.Location = new System.Drawing.Point(165, 22);
            this.tDirectionalRowNumber.Name = "tDirectionalRowNumber";
            this.tDirectionalRowNumber.Size = new System.Drawing.Size(55, 20);
            this.tDirectionalRowNumber.TabIndex = 16;
            // 
            // lDirectionalR
            // 
            this.lDirectionalR.AutoSize = true;
            this.lDirectionalR.Location = new System.Drawing.Point(21, 25);
            this.lDirectionalR.Name = "lDirectionalR";
            this.lDirectionalR.Size = new System.Drawing.Size(77, 13);
            this.lDirectionalR.TabIndex = 17;
            this.lDirectionalR.Text = "Row Number:";
            // 
            // optDirectional
            // 
            this.optDirectional.AutoSize = true;
            this.optDirectional.Location = new System.Drawing.Point(10, 383);
            this.optDirectional.Name = "optDirectional";
            this.optDirectional.Size = new System.Drawing.Size(246, 17);
            toolTipTitleItem1.Text = "Change for Directional Row";
            toolTipItem1.Text = resources.GetString("toolTipItem1.Text");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.toolTipController1.SetSuperTip(this.optDirectional, superToolTip1);
            this.optDirectional.TabIndex = 15;
            this.optDirectional.Text = "Apply to Selected Tubes in Directional Row";
            this.optDirectional.UseVisualStyleBackColor = true;
            this.optDirectional.CheckedChanged += new System.EventHandler(this.optSelected_CheckedChanged);
            // 
            // chkIncrementRows
            // 
            this.chkIncrementRows.EditValue = true;
            this.chkIncrementRows.Enabled = false;
            this.chkIncrementRows.Location = new System.Drawing.Point(226, 98);
            this.chkIncrementRows.Name = "chkIncrementRows";
            this.chkIncrementRows.Properties.Caption = "Increment numbers";
            this.chkIncrementRows.Size = new System.Drawing.Size(230, 19);
            this.chkIncrementRows.TabIndex = 6;
            // 
            // chkIncrementTubes
            // 
            this.chkIncrementTubes.EditValue = true;
            this.chkIncrementTubes.Enabled = false;
            this.chkIncrementTubes.Location = new System.Drawing.Point(226, 179);
            this.chkIncrementTubes.Name = "chkIncrementTubes";
            this.chkIncrementTubes.Properties.Caption = "Increment numbers";
            this.chkIncrementTubes.Size = new System.Drawing.Size(230, 19);
            this.chkIncrementTubes.TabIndex = 9;
            // 
            // tSelectedColStartNumber
            // 
            this.tSelectedColStartNumber.EditValue = "1";
            this.tSelectedColStartNumber.Enabled = false;
            this.tSelectedColStartNumber.Location = new System.Drawing.Point(165, 179);
            this.tSelectedColStartNumber.Name = "tSelectedColStartNumber";
            this.tSelectedColStartNumber.Size = new System.Drawing.Size(55, 20);
            this.tSelectedColStartNumber.TabIndex = 8;
            // 
            // tSelectedRowStartNumber
            // 
            this.tSelectedRowStartNumber.EditValue = "1";
            this.tSelectedRowStartNumber.Enabled = false;
            this.tSelectedRowStartNumber.Location = new System.Drawing.Point(165, 98);
            this.tSelectedRowStartNumber.Name = "tSelectedRowStartNumber";
            this.tSelectedRowStartNumber.Size = new System.Drawing.Size(55, 20);
            this.tSelectedRowStartNumber.TabIndex = 5;
            // 
            // chkColumns
            // 
            this.chkColumns.EditValue = true;
            this.chkColumns.Enabled = false;
            this.chkColumns.Location = new System.Drawing.Point(24, 153);
            this.chkColumns.Name = "chkColumns";
            this.chkColumns.Properties.Caption = "Change Tube Number";
            this.chkColumns.Size = new System.Drawing.Size(311, 19);
            this.chkColumns.TabIndex = 7;
            this.chkColumns.CheckedChanged += new System.EventHandler(this.chkColumns_CheckedChanged);
            // 
            // lSelectedT
            // 
            this.lSelectedT.AutoSize = true;
            this.lSelectedT.Location = new System.Drawing.Point(40, 182);
            this.lSelectedT.Name = "lSelectedT";
            this.lSelectedT.Size = new System.Drawing.Size(105, 13);
            this.lSelectedT.TabIndex = 14;
            this.lSelectedT.Text = "First Tube Number:";
            // 
            // chkRows
            // 
            this.chkRows.EditValue = true;
            this.chkRows.Enabled = false;
            this.chkRows.Location = new System.Drawing.Point(24, 74);
            this.chkRows.Name = "chkRows";
            this.chkRows.Properties.Caption = "Change Row Number";
            this.chkRows.Size = new System.Drawing.Size(311, 19);
            this.chkRows.TabIndex = 4;
            this.chkRows.CheckedChanged += new System.EventHandler(this.chkRows_CheckedChanged);
            // 
            // tSectionColStartNumber
            // 
            this.tSectionColStartNumber.EditValue = "1";
            this.tSectionColStartNumber.Location = new System.Drawing.Point(165, 46);
            this.tSectionColStartNumber.Name = "tSectionColStartNumber";
            this.tSectionColStartNumber.Size = new System.Drawing.Size(55, 20);
            this.tSectionColStartNumber.TabIndex = 2;
            // 
            // tSectionRowStartNumber
            // 
            this.tSectionRowStartNumber.EditValue = "1";
            this.tSectionRowStartNumber.Location = new System.Drawing.Point(165, 22);
            this.tSectionRowStartNumber.Name = "tSectionRowStartNumber";
            this.tSectionRowStartNumber.Size = new System.Drawing.Size(55, 20);
            this.tSectionRowStartNumber.TabIndex = 1;
            // 
            // lSelectedR
            // 
            this.lSelectedR.AutoSize = true;
            this.lSelectedR.Location = new System.Drawing.Point(40, 101);
            this.lSelectedR.Name = "lSelectedR";
            this.lSelectedR.Size = new System.Drawing.Size(102, 13);
            this.lSelectedR.TabIndex = 9;
            this.lSelectedR.Text = "First Row Number:";
            // 
            // optSelected
            // 
            this.optSelected.AutoSize = true;
            this.optSelected.Location = new System.Drawing.Point(10, 118);
            this.optSelected.Name = "optSelected";
            this.optSelected.Size = new System.Drawing.Size(176, 17);
            toolTipTitleItem2.Text = "Change for Selected Row(s) only";
            toolTipItem2.Text = resources.GetString("toolTipItem2.Text");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.toolTipController1.SetSuperTip(this.optSelected, superToolTip2);
            this.optSelected.TabIndex = 3;
            this.optSelected.Text = "Apply to Selected Row(s) only";
            this.optSelected.UseVisualStyleBackColor = true;
            this.optSelected.CheckedChanged += new System.EventHandler(this.optSelected_CheckedChanged);
            // 
            // optSection
            // 
            this.optSection.AutoSize = true;
            this.optSection.Checked = true;
            this.optSection.Location = new System.Drawing.Point(10, 20);
            this.optSection.Name = "optSection";
            this.optSection.Size = new System.Drawing.Size(142, 17);
            toolTipTitleItem3.Text = "Change for Entire Section";
            toolTipItem3.Text = "Change the tubes numbering across the whole section by specifying the row and colummn number of the first tube. This will be applied to all the tubes according to the chosen sequence.";
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.toolTipController1.SetSuperTip(this.optSection, superToolTip3);
            this.optSection.TabIndex = 0;
            this.optSection.TabStop = true;
            this.optSection.Text = "Apply to Entire Section";
            this.optSection.UseVisualStyleBackColor = true;
            this.optSection.CheckedChanged += new System.EventHandler(this.optSelected_CheckedChanged);
            // 
            // lSectionR
            // 
            this.lSectionR.AutoSize = true;
            this.lSectionR.Location = new System.Drawing.Point(21, 25);
            this.lSectionR.Name = "lSectionR";
            this.lSectionR.Size = new System.Drawing.Size(104, 13);
            this.lSectionR.TabIndex = 0;
            this.lSectionR.Text = "Row Start Number:";
            // 
            // lSectionT
            // 
            this.lSectionT.AutoSize = true;
            this.lSectionT.Location = new System.Drawing.Point(21, 49);
            this.lSectionT.Name = "lSectionT";
            this.lSectionT.Size = new System.Drawing.Size(121, 13);
            this.lSectionT.TabIndex = 1;
            this.lSectionT.Text = "Column Start Number:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(369, 493);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(288, 493);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 21;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.lSectionT);
            this.groupControl2.Controls.Add(this.lSectionR);
            this.groupControl2.Controls.Add(this.tSectionRowStartNumber);
            this.groupControl2.Controls.Add(this.tSectionColStartNumber);
            this.groupControl2.Location = new System.Drawing.Point(29, 33);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(406, 79);
            this.groupControl2.TabIndex = 17;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.rdoRowDir);
            this.groupControl3.Controls.Add(this.label1);
            this.groupControl3.Controls.Add(this.rdoTubes);
            this.groupControl3.Controls.Add(this.rdoRows);
            this.groupControl3.Controls.Add(this.lSelectedR);
            this.groupControl3.Controls.Add(this.chkRows);
            this.groupControl3.Controls.Add(this.lSelectedT);
            this.groupControl3.Controls.Add(this.chkColumns);
            this.groupControl3.Controls.Add(this.chkIncrementRows);
            this.groupControl3.Controls.Add(this.tSelectedRowStartNumber);
            this.groupControl3.Controls.Add(this.chkIncrementTubes);
            this.groupControl3.Controls.Add(this.tSelectedColStartNumber);
            this.groupControl3.Location = new System.Drawing.Point(29, 130);
            this.groupControl3.Name = "groupControl3";
            this.groupControl3.Size = new System.Drawing.Size(406, 241);
            this.groupControl3.TabIndex = 18;
            // 
            // rdoRowDir
            // 
            this.rdoRowDir.EditValue = 0;
            this.rdoRowDir.Location = new System.Drawing.Point(43, 44);
            this.rdoRowDir.Name = "rdoRowDir";
            this.rdoRowDir.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Horizontal"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Vertical")});
            this.rdoRowDir.Size = new System.Drawing.Size(352, 24);
            this.rdoRowDir.TabIndex = 18;
            this.rdoRowDir.SelectedIndexChanged += new System.EventHandler(this.rdoRowDir_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "Row Direction:";
            // 
            // rdoTubes
            // 
            this.rdoTubes.EditValue = 0;
            this.rdoTubes.Location = new System.Drawing.Point(43, 205);
            this.rdoTubes.Name = "rdoTubes";
            this.rdoTubes.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Left to Right"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Right to Left")});
            this.rdoTubes.Size = new System.Drawing.Size(352, 24);
            this.rdoTubes.TabIndex = 16;
            // 
            // rdoRows
            // 
            this.rdoRows.EditValue = 0;
            this.rdoRows.Location = new System.Drawing.Point(43, 124);
            this.rdoRows.Name = "rdoRows";
            this.rdoRows.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Top to Bottom"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Bottom to Top")});
            this.rdoRows.Size = new System.Drawing.Size(352, 24);
            this.rdoRows.TabIndex = 15;
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.tDirectionalTubeNumber);
            this.groupControl4.Controls.Add(this.lDirectionalT);
            this.groupControl4.Controls.Add(this.lDirectionalR);
            this.groupControl4.Controls.Add(this.tDirectionalRowNumber);
            this.groupControl4.Location = new System.Drawing.Point(29, 394);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(406, 79);
            this.groupControl4.TabIndex = 19;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.optSelected);
            this.groupControl1.Controls.Add(this.optDirectional);
            this.groupControl1.Controls.Add(this.optSection);
            this.groupControl1.Controls.Add(this.groupControl2);
            this.groupControl1.Controls.Add(this.groupControl4);
            this.groupControl1.Controls.Add(this.groupControl3);
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(441, 484);
            this.groupControl1.TabIndex = 20;
            this.groupControl1.Text = "Settings";
            // 
            // frmAssignNumberingOffset
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(447, 521);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAssignNumberingOffset";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Freeform Numbering";
            this.Load += new System.EventHandler(this.frmAssignNumberingOffset_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tDirectionalTubeNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tDirectionalRowNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncrementRows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncrementTubes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSelectedColStartNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSelectedRowStartNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkColumns.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkRows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSectionColStartNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tSectionRowStartNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.groupControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdoRowDir.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoTubes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rdoRows.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lSectionR;
        private System.Windows.Forms.Label lSectionT;
        private DevExpress.XtraEditors.CheckEdit chkColumns;
        private System.Windows.Forms.Label lSelectedT;
        private DevExpress.XtraEditors.CheckEdit chkRows;
        private DevExpress.XtraEditors.TextEdit tSectionColStartNumber;
        private DevExpress.XtraEditors.TextEdit tSectionRowStartNumber;
        private System.Windows.Forms.Label lSelectedR;
        private System.Windows.Forms.RadioButton optSelected;
        private System.Windows.Forms.RadioButton optSection;
        private DevExpress.XtraEditors.TextEdit tSelectedColStartNumber;
        private DevExpress.XtraEditors.TextEdit tSelectedRowStartNumber;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.CheckEdit chkIncrementTubes;
        private DevExpress.XtraEditors.CheckEdit chkIncrementRows;
        private DevExpress.XtraEditors.TextEdit tDirectionalTubeNumber;
        private System.Windows.Forms.Label lDirectionalT;
        private DevExpress.XtraEditors.TextEdit tDirectionalRowNumber;
        private System.Windows.Forms.Label lDirectionalR;
        private System.Windows.Forms.RadioButton optDirectional;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.RadioGroup rdoTubes;
        private DevExpress.XtraEditors.RadioGroup rdoRows;
        private DevExpress.XtraEditors.RadioGroup rdoRowDir;
        private System.Windows.Forms.Label label1;
    }
}
