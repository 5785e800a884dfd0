/*
 * A modal dialog collects a section name, either typed into txtName or picked from lstSections.
 * Picking a list entry copies its text into txtName, so SectionName reads back the text box in
 * both cases. A caller fills the list with LoadSectionNames and may preset SectionName before
 * showing the form. The Apply button sets DialogResult to OK, which closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TubeProUI {
	public class frmAddToSection : DevExpress.XtraEditors.XtraForm {
		private List<ShapeLayout.Shape> shapes;
		private System.ComponentModel.IContainer components;
		private ToolTip toolTip1;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.TextEdit txtName;
		private ListBox lstSections;
		private DevExpress.XtraEditors.GroupControl groupControl1;

		public void SetSelectedShapes(List<ShapeLayout.Shape> s) {
			shapes = s;
		}

		public string SectionName {
			get {
				try {
					return txtName.Text;
				} catch {
					return "";
				}
			}

			set {
				txtName.Text = value;
				// A matching list entry becomes selected, and SelectedIndexChanged then copies its
				// text back into txtName.
				lstSections.Text = value;
			}
		}

		public void LoadSectionNames(List<string> names) {
			try {
				int selIndex = 0;

				// SelectedIndex is -1 when nothing is selected, and assigning -1 back below clears
				// the selection rather than throwing.
				if (lstSections.Items.Count > 0)
					selIndex = lstSections.SelectedIndex;

				lstSections.Items.Clear();

				foreach (string s in names)
					lstSections.Items.Add(s);
				// Restores the earlier selection position, which also copies that entry into
				// txtName; an index past the end of the new list throws and is swallowed.
				lstSections.SelectedIndex = selIndex;
			} catch {

            }
		}

		public frmAddToSection() {
			InitializeComponent();
		}

		private void frmAddToSection_Load(object sender, EventArgs e) {
			try {
				// Highlighting any preset name lets the first keystroke replace it.
				txtName.SelectAll();
				txtName.Focus();
			} catch { }
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reading lstSections.Text with no selection yields an empty string, which clears txtName.
		/// </summary>
		private void lstSections_SelectedIndexChanged(object sender, EventArgs e) {
			try {
				txtName.Text = lstSections.Text;
			} catch { }
		}

		private void tName_KeyDown(object sender, KeyEventArgs e) {
			try {
				if (e.KeyCode == Keys.Return) {
					DialogResult = DialogResult.OK;
				}
			} catch { }
		}

		private void btnOK_Click(object sender, EventArgs e) {
			try {
				// Apply closes the dialog while a list entry is selected or a name has been typed.
				if (lstSections.SelectedItem != null || !string.IsNullOrEmpty(txtName.Text)) {
					DialogResult = DialogResult.OK;
				}
			} catch { }
		}

		/// <summary>
		/// AcceptButton makes Enter click Apply, whose handler may refuse to close. Cancel closes
		/// with Cancel on a click or on Escape through CancelButton.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			toolTip1 = new ToolTip(components);
			btnCancel = new DevExpress.XtraEditors.SimpleButton();
			btnOK = new DevExpress.XtraEditors.SimpleButton();
			labelControl1 = new DevExpress.XtraEditors.LabelControl();
			txtName = new DevExpress.XtraEditors.TextEdit();
			lstSections = new ListBox();
			groupControl1 = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)txtName.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
			groupControl1.SuspendLayout();
			SuspendLayout();

			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(304, 217);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";

			btnOK.Location = new Point(223, 217);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(75, 23);
			btnOK.TabIndex = 2;
			btnOK.Text = "&Apply";
			btnOK.Click += new EventHandler(btnOK_Click);

			labelControl1.Location = new Point(12, 12);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new Size(192, 13);
			labelControl1.TabIndex = 21;
			labelControl1.Text = "New section name for selected tubes:";

			txtName.Location = new Point(210, 9);
			txtName.Name = "txtName";
			txtName.Size = new Size(169, 20);
			txtName.TabIndex = 0;

			lstSections.BorderStyle = BorderStyle.FixedSingle;
			lstSections.FormattingEnabled = true;
			lstSections.Location = new Point(8, 24);
			lstSections.Name = "lstSections";
			lstSections.Size = new Size(354, 145);
			lstSections.TabIndex = 1;
			lstSections.SelectedIndexChanged += new EventHandler(lstSections_SelectedIndexChanged);

			groupControl1.Controls.Add(lstSections);
			groupControl1.Location = new Point(12, 35);
			groupControl1.Name = "groupControl1";
			groupControl1.Size = new Size(367, 174);
			groupControl1.TabIndex = 24;
			groupControl1.Text = "Assign selected tubes to exisiting section:";

			AcceptButton = btnOK;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(391, 246);
			Controls.Add(groupControl1);
			Controls.Add(txtName);
			Controls.Add(labelControl1);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Name = "frmAddToSection";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Assign Section Name";
			Load += new EventHandler(frmAddToSection_Load);
			((System.ComponentModel.ISupportInitialize)txtName.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
			groupControl1.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
