/*
 * Dialog that filters a DataTable with an expression the user types. The caller sets DataTable
 * before showing the form. After an OK result, DataTable holds a new table with the same schema
 * and only the matching rows. Cancel leaves the table unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace TubeProUI.DataSources.Forms
{
	public class frmRunSql : DevExpress.XtraEditors.XtraForm
	{
		#region Properties
		public System.Data.DataTable DataTable { get; set; }
		#endregion

		#region Constructor
		public frmRunSql()
		{
			InitializeComponent();

		}
		#endregion

		#region Control Event Handlers
		/// <summary>
		/// Runs the statement, a row filter (the WHERE part of a select), on DataTable: DataTable
		/// then holds only the matching rows and the dialog closes with OK. A statement the table
		/// cannot run is shown and the dialog stays open.
		/// </summary>
		private void btnRun_Click(object sender, EventArgs e)
		{
			try
			{
				// Clone copies only the schema, so the source table is never changed. An empty
				// expression makes Select return every row. A null DataTable throws here, and the
				// catch below shows that error.
				System.Data.DataTable result = this.DataTable.Clone();
				foreach (System.Data.DataRow r in this.DataTable.Select(this.txtSql.Text))
					result.ImportRow(r);
				this.DataTable = result;
				// Setting DialogResult closes a modally shown form, which is why a failed
				// statement keeps the dialog open.
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void btnClose_Click(object sender, EventArgs e)
		{
			// DataTable is left as the caller set it.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}
		private void btnClear_Click(object sender, EventArgs e)
		{
			try
			{
				this.txtSql.Text = "";
			}
			catch
			{
			}
		}
		#endregion

		#region Initialization
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned in InitializeComponent, so it stays null unless set
			// elsewhere.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary> 
		private void InitializeComponent()
		{
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.txtSql = new DevExpress.XtraEditors.MemoEdit();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.btnRun = new DevExpress.XtraEditors.SimpleButton();
			this.btnClear = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSql.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.txtSql);
			this.groupControl1.Location = new System.Drawing.Point(12, 12);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(333, 226);
			this.groupControl1.TabIndex = 0;
			this.groupControl1.Text = "SQL Statement";
			// 
			// txtSql
			// 
			this.txtSql.Location = new System.Drawing.Point(6, 25);
			this.txtSql.Name = "txtSql";
			this.txtSql.Size = new System.Drawing.Size(322, 196);
			this.txtSql.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(270, 244);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnRun
			// 
			this.btnRun.Location = new System.Drawing.Point(12, 244);
			this.btnRun.Name = "btnRun";
			this.btnRun.Size = new System.Drawing.Size(75, 23);
			this.btnRun.TabIndex = 2;
			this.btnRun.Text = "Run";
			this.btnRun.ToolTip = "Run SQL statement on selected Result Table";
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(93, 244);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(75, 23);
			this.btnClear.TabIndex = 3;
			this.btnClear.Text = "Clear";
			this.btnClear.ToolTip = "Run SQL statement on selected Result Table";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// frmRunSql
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(357, 274);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnRun);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.groupControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmRunSql";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Run SQL Statement";
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtSql.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.MemoEdit txtSql;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraEditors.SimpleButton btnRun;
		private DevExpress.XtraEditors.SimpleButton btnClear;
		private System.ComponentModel.IContainer components;
	}
}
