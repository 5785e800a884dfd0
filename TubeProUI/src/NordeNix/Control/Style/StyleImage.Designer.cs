using WELRONEX.MetaDraw;
using System;

namespace NordeNix.Control.Style
{
    partial class StyleImage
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
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.udRotation = new System.Windows.Forms.NumericUpDown();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkLocked = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl55 = new DevExpress.XtraEditors.LabelControl();
            this.udWidth = new System.Windows.Forms.NumericUpDown();
            this.labelControl54 = new DevExpress.XtraEditors.LabelControl();
            this.udLeft = new System.Windows.Forms.NumericUpDown();
            this.udHeight = new System.Windows.Forms.NumericUpDown();
            this.udTop = new System.Windows.Forms.NumericUpDown();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnLoadImage = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.udRotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTop)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cdlOpen
            // 
            this.cdlOpen.Filter = "Images (*.JPG,*.BMP,*.PNG,*.WMF)|*.JPG;*.JPEG;*.BMP;*.PNG;*.WMF";
            // 
            // udRotation
            // 
            this.udRotation.Location = new System.Drawing.Point(120, 133);
            this.udRotation.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.udRotation.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.udRotation.Name = "udRotation";
            this.udRotation.Size = new System.Drawing.Size(101, 20);
            this.udRotation.TabIndex = 111;
            this.udRotation.Visible = false;
            this.udRotation.ValueChanged += new System.EventHandler(this.udRotation_ValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.Location = new System.Drawing.Point(8, 136);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 110;
            this.labelControl1.Text = "Rotation:";
            this.labelControl1.Visible = false;
            // 
            // chkLocked
            // 
            this.chkLocked.Location = new System.Drawing.Point(120, 158);
            this.chkLocked.Name = "chkLocked";
            this.chkLocked.Properties.Caption = "Lock Position";
            this.chkLocked.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkLocked.Size = new System.Drawing.Size(251, 19);
            this.chkLocked.TabIndex = 67;
            this.chkLocked.Visible = false;
            this.chkLocked.CheckedChanged += new System.EventHandler(this.chkLocked_CheckedChanged);
            // 
            // labelControl55
            // 
            this.labelControl55.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl55.Appearance.Options.UseTextOptions = true;
            this.labelControl55.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl55.Location = new System.Drawing.Point(8, 86);
            this.labelControl55.Name = "labelControl55";
            this.labelControl55.Size = new System.Drawing.Size(38, 13);
            this.labelControl55.TabIndex = 60;
            this.labelControl55.Text = "Height:";
            this.labelControl55.Visible = false;
            // 
            // udWidth
            // 
            this.udWidth.Location = new System.Drawing.Point(120, 108);
            this.udWidth.Name = "udWidth";
            this.udWidth.Size = new System.Drawing.Size(101, 20);
            this.udWidth.TabIndex = 62;
            this.udWidth.Visible = false;
            this.udWidth.ValueChanged += new System.EventHandler(this.upWidth_ValueChanged);
            // 
            // labelControl54
            // 
            this.labelControl54.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl54.Appearance.Options.UseTextOptions = true;
            this.labelControl54.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl54.Location = new System.Drawing.Point(8, 111);
            this.labelControl54.Name = "labelControl54";
            this.labelControl54.Size = new System.Drawing.Size(35, 13);
            this.labelControl54.TabIndex = 59;
            this.labelControl54.Text = "Width:";
            this.labelControl54.Visible = false;
            // 
            // udLeft
            // 
            this.udLeft.Location = new System.Drawing.Point(120, 33);
            this.udLeft.Name = "udLeft";
            this.udLeft.Size = new System.Drawing.Size(101, 20);
            this.udLeft.TabIndex = 61;
            this.udLeft.Visible = false;
            this.udLeft.ValueChanged += new System.EventHandler(this.udLeft_ValueChanged);
            // 
            // udHeight
            // 
            this.udHeight.Location = new System.Drawing.Point(120, 83);
            this.udHeight.Name = "udHeight";
            this.udHeight.Size = new System.Drawing.Size(101, 20);
            this.udHeight.TabIndex = 57;
            this.udHeight.Visible = false;
            this.udHeight.ValueChanged += new System.EventHandler(this.udHeight_ValueChanged);
            // 
            // udTop
            // 
            this.udTop.Location = new System.Drawing.Point(120, 58);
            this.udTop.Name = "udTop";
            this.udTop.Size = new System.Drawing.Size(101, 20);
            this.udTop.TabIndex = 58;
            this.udTop.Visible = false;
            this.udTop.ValueChanged += new System.EventHandler(this.udTop_ValueChanged);
            // 
            // labelControl10
            // 
            this.labelControl10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl10.Location = new System.Drawing.Point(8, 61);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(23, 13);
            this.labelControl10.TabIndex = 56;
            this.labelControl10.Text = "Top:";
            this.labelControl10.Visible = false;
            // 
            // labelControl11
            // 
            this.labelControl11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl11.Location = new System.Drawing.Point(8, 36);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(22, 13);
            this.labelControl11.TabIndex = 55;
            this.labelControl11.Text = "Left:";
            this.labelControl11.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.chkLocked, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.udRotation, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.labelControl1, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.udWidth, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelControl2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl55, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelControl54, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.udHeight, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.udLeft, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.udTop, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelControl11, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelControl10, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnLoadImage, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(449, 289);
            this.tableLayoutPanel1.TabIndex = 112;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.Location = new System.Drawing.Point(8, 11);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(34, 13);
            this.labelControl2.TabIndex = 66;
            this.labelControl2.Text = "Image:";
            // 
            // btnLoadImage
            // 
            this.btnLoadImage.Location = new System.Drawing.Point(120, 8);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new System.Drawing.Size(101, 19);
            this.btnLoadImage.TabIndex = 112;
            this.btnLoadImage.Text = "Load Image";
            this.btnLoadImage.Click += new System.EventHandler(this.btnLoadImage_Click);
            // 
            // StyleImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "StyleImage";
            this.Size = new System.Drawing.Size(449, 392);
            ((System.ComponentModel.ISupportInitialize)(this.udRotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTop)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private System.Windows.Forms.NumericUpDown udRotation;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit chkLocked;
        private DevExpress.XtraEditors.LabelControl labelControl55;
        private System.Windows.Forms.NumericUpDown udWidth;
        private DevExpress.XtraEditors.LabelControl labelControl54;
        private System.Windows.Forms.NumericUpDown udLeft;
        private System.Windows.Forms.NumericUpDown udHeight;
        private System.Windows.Forms.NumericUpDown udTop;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnLoadImage;
    }
}
