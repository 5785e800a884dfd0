/*
 * Modal dialog that records how spreadsheet data feeds a project custom property: link to an
 * existing property or name a new one, pick the link type (text, list or field), and for list and
 * field links pick a selection property. When the form loads, both combo boxes are filled with the
 * names of the project's visible, non-hidden properties. The name setters only select names
 * already in those lists, so they take effect once the form has loaded. OK refuses to close while
 * LinkedProperty is empty.
 */
namespace TubeProUI.Forms.SpreadsheetEditor
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using GUI;

	using DevExpress.XtraEditors;

	/// <summary>
	/// Dialog for linking a property to spreadsheet data.
	/// </summary>
	public class frmXlsLinkProperty : DevExpress.XtraEditors.XtraForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton optLink;
		private System.Windows.Forms.RadioButton optCell;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cmbLinkProperty;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.RadioButton optNewProperty;
		private System.Windows.Forms.RadioButton optLinkToExisting;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbSelProp;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton optField;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.GroupControl gbPropType;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;

		public frmXlsLinkProperty()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		 
		
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Null means "link to existing" with nothing selected; an empty string means a blank
			// new-property name. Either case keeps the dialog open.
			if(LinkedProperty==null || LinkedProperty.Length==0)
			{
				MessageBox.Show("Enter a property name or select an existing property.","No Name Error");
				return;
			}
			DialogResult = DialogResult.OK;
		}

		public CustomProperty.PropertyType ListType
		{
			get
			{
				// Link Text is checked by default. Any state where neither Link List nor Link Text
				// is checked reads as Linked Field.
				if(optLink.Checked)
					return CustomProperty.PropertyType.XlsLinkedList;
				else if(optCell.Checked)
					return CustomProperty.PropertyType.XlsLinkedText;
				else
					return CustomProperty.PropertyType.XlsLinkedField;

			}
			set
			{
				// Each radio button is set from its own comparison, so a value other than these
				// three unchecks all of them, and the getter then reports XlsLinkedField.
				optLink.Checked=value==CustomProperty.PropertyType.XlsLinkedList;
				optCell.Checked=value==CustomProperty.PropertyType.XlsLinkedText;
				optField.Checked=value==CustomProperty.PropertyType.XlsLinkedField;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void frmXlsLinkProperty_Load(object sender, System.EventArgs e)
		{
			loadProperties();
		}

		void loadProperties()
		{
			try
			{
				cmbLinkProperty.Items.Clear();
				// Only properties that are Visible and not Hidden are offered. An exception stops
				// filling without any message, leaving the lists partly filled.
				foreach(System.Collections.Generic.KeyValuePair<string,CustomProperty> k in Globals.Project.BaseProperties.CustomProperties)
				{
					if(k.Value.Visible && !k.Value.Hidden)
					{
						cmbLinkProperty.Items.Add(k.Value.Name);
						cmbSelProp.Items.Add(k.Value.Name);
					}
				}			
			}
			catch{}
		}

		public string LinkedProperty
		{
			get
			{
				try
				{
					// With "link to existing" chosen, the combo text is used. Otherwise the
					// new-name box is returned unchanged, possibly empty.
					if(optLinkToExisting.Checked)
						if(cmbLinkProperty.Text.Length>0)
							return cmbLinkProperty.Text;
						else
							return null;
					else return txtName.Text;
				}
				catch{return null;}
			}
			set
			{
				try
				{
				int count=0; 
				// count tracks the item index. With duplicate names the last match stays selected.
				// No match leaves the current selection unchanged.
				foreach(string p in cmbLinkProperty.Items)
				{
					if(p==value)
						cmbLinkProperty.SelectedIndex=count;

					count++;
				}
				}
				catch{}
			}
		}

		private void optNewProperty_CheckedChanged(object sender, System.EventArgs e)
		{
			txtName.Enabled=true;
			cmbLinkProperty.Enabled=false;

			gbPropType.Enabled=true;
		}

		private void optLinkToExisting_CheckedChanged(object sender, System.EventArgs e)
		{
			txtName.Enabled=false;
			cmbLinkProperty.Enabled=true;
			gbPropType.Enabled=true;
		}

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void optCell_CheckedChanged(object sender, System.EventArgs e)
		{
			// A text link takes one cell's value, so it needs no selection property.
			cmbSelProp.Enabled=false;
		}

		private void optLink_CheckedChanged(object sender, System.EventArgs e)
		{
			cmbSelProp.Enabled=true;
		}

		private void optField_CheckedChanged(object sender, System.EventArgs e)
		{
			cmbSelProp.Enabled=true;		
		}
		public string SelectionProperty
		{
			get
			{
				try
				{
					// List and field links return the chosen selection property, or null if none
					// is chosen. A text link returns the new-name box text instead.
					if(optField.Checked || optLink.Checked)
						if(cmbSelProp.Text.Length>0)
							return cmbSelProp.Text;
						else
							return null;
					else
						return txtName.Text;
				}
				catch{return null;}
			}
			set
			{
				try
				{
					int count=0; 
					foreach(string p in cmbSelProp.Items)
					{
						if(p==value)
							cmbSelProp.SelectedIndex=count;

						count++;
					}
				}
				catch{}
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns toolTip1, so disposing it releases the tooltip.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbSelProp = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.optField = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.optLink = new System.Windows.Forms.RadioButton();
            this.optCell = new System.Windows.Forms.RadioButton();
            this.cmbLinkProperty = new System.Windows.Forms.ComboBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.optNewProperty = new System.Windows.Forms.RadioButton();
            this.optLinkToExisting = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.gbPropType = new DevExpress.XtraEditors.GroupControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbPropType)).BeginInit();
            this.gbPropType.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(40, 229);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Selection Property:";
            // 
            // cmbSelProp
            // 
            this.cmbSelProp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSelProp.Enabled = false;
            this.cmbSelProp.FormattingEnabled = true;
            this.cmbSelProp.Location = new System.Drawing.Point(140, 226);
            this.cmbSelProp.Margin = new System.Windows.Forms.Padding(2);
            this.cmbSelProp.Name = "cmbSelProp";
            this.cmbSelProp.Size = new System.Drawing.Size(211, 21);
            this.cmbSelProp.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(40, 168);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(272, 39);
            this.label3.TabIndex = 6;
            this.label3.Text = "Automatically populates a property with data from the\r\nselected column. The data" +
    " is from the same row as the \r\nSelection Property.";
            // 
            // optField
            // 
            this.optField.AutoSize = true;
            this.optField.Location = new System.Drawing.Point(22, 149);
            this.optField.Margin = new System.Windows.Forms.Padding(2);
            this.optField.Name = "optField";
            this.optField.Size = new System.Drawing.Size(80, 17);
            this.optField.TabIndex = 5;
            this.optField.Text = "Linked Field";
            this.optField.UseVisualStyleBackColor = true;
            this.optField.CheckedChanged += new System.EventHandler(this.optField_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(40, 54);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(188, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Get property value from selected cell.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 90);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(285, 52);
            this.label1.TabIndex = 2;
            this.label1.Text = "Get List of values from the selected column.\r\nStarting at the selected cell; All " +
    "values in the column will \r\nbe added as a list to the selected property until an" +
    " empty \r\ncell is found. ";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // optLink
            // 
            this.optLink.AutoSize = true;
            this.optLink.Location = new System.Drawing.Point(22, 70);
            this.optLink.Margin = new System.Windows.Forms.Padding(2);
            this.optLink.Name = "optLink";
            this.optLink.Size = new System.Drawing.Size(62, 17);
            this.optLink.TabIndex = 1;
            this.optLink.Text = "Link List";
            this.optLink.UseVisualStyleBackColor = true;
            this.optLink.CheckedChanged += new System.EventHandler(this.optLink_CheckedChanged);
            // 
            // optCell
            // 
            this.optCell.AutoSize = true;
            this.optCell.Checked = true;
            this.optCell.Location = new System.Drawing.Point(22, 34);
            this.optCell.Margin = new System.Windows.Forms.Padding(2);
            this.optCell.Name = "optCell";
            this.optCell.Size = new System.Drawing.Size(68, 17);
            this.optCell.TabIndex = 0;
            this.optCell.TabStop = true;
            this.optCell.Text = "Link Text";
            this.optCell.UseVisualStyleBackColor = true;
            this.optCell.CheckedChanged += new System.EventHandler(this.optCell_CheckedChanged);
            // 
            // cmbLinkProperty
            // 
            this.cmbLinkProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLinkProperty.FormattingEnabled = true;
            this.cmbLinkProperty.Location = new System.Drawing.Point(38, 57);
            this.cmbLinkProperty.Margin = new System.Windows.Forms.Padding(2);
            this.cmbLinkProperty.Name = "cmbLinkProperty";
            this.cmbLinkProperty.Size = new System.Drawing.Size(313, 21);
            this.cmbLinkProperty.TabIndex = 8;
            // 
            // txtName
            // 
            this.txtName.Enabled = false;
            this.txtName.Location = new System.Drawing.Point(38, 104);
            this.txtName.Margin = new System.Windows.Forms.Padding(2);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(313, 21);
            this.txtName.TabIndex = 12;
            this.toolTip1.SetToolTip(this.txtName, "New Property Name");
            // 
            // optNewProperty
            // 
            this.optNewProperty.AutoSize = true;
            this.optNewProperty.Location = new System.Drawing.Point(22, 82);
            this.optNewProperty.Margin = new System.Windows.Forms.Padding(2);
            this.optNewProperty.Name = "optNewProperty";
            this.optNewProperty.Size = new System.Drawing.Size(131, 17);
            this.optNewProperty.TabIndex = 10;
            this.optNewProperty.Text = "Create New Property:";
            this.optNewProperty.UseVisualStyleBackColor = true;
            this.optNewProperty.CheckedChanged += new System.EventHandler(this.optNewProperty_CheckedChanged);
            // 
            // optLinkToExisting
            // 
            this.optLinkToExisting.AutoSize = true;
            this.optLinkToExisting.Checked = true;
            this.optLinkToExisting.Location = new System.Drawing.Point(22, 35);
            this.optLinkToExisting.Margin = new System.Windows.Forms.Padding(2);
            this.optLinkToExisting.Name = "optLinkToExisting";
            this.optLinkToExisting.Size = new System.Drawing.Size(147, 17);
            this.optLinkToExisting.TabIndex = 9;
            this.optLinkToExisting.TabStop = true;
            this.optLinkToExisting.Text = "Link To Existing Property:";
            this.optLinkToExisting.UseVisualStyleBackColor = true;
            this.optLinkToExisting.CheckedChanged += new System.EventHandler(this.optLinkToExisting_CheckedChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.txtName);
            this.groupControl1.Controls.Add(this.optLinkToExisting);
            this.groupControl1.Controls.Add(this.optNewProperty);
            this.groupControl1.Controls.Add(this.cmbLinkProperty);
            this.groupControl1.Location = new System.Drawing.Point(3, 1);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(363, 138);
            this.groupControl1.TabIndex = 4;
            this.groupControl1.Text = "Property";
            // 
            // gbPropType
            // 
            this.gbPropType.Controls.Add(this.label4);
            this.gbPropType.Controls.Add(this.optCell);
            this.gbPropType.Controls.Add(this.cmbSelProp);
            this.gbPropType.Controls.Add(this.optLink);
            this.gbPropType.Controls.Add(this.label3);
            this.gbPropType.Controls.Add(this.label1);
            this.gbPropType.Controls.Add(this.optField);
            this.gbPropType.Controls.Add(this.label2);
            this.gbPropType.Location = new System.Drawing.Point(3, 145);
            this.gbPropType.Name = "gbPropType";
            this.gbPropType.Size = new System.Drawing.Size(363, 257);
            this.gbPropType.TabIndex = 5;
            this.gbPropType.Text = "Select Link Type";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(210, 408);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(291, 408);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmXlsLinkProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 436);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gbPropType);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmXlsLinkProperty";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Property To Cell";
            this.Load += new System.EventHandler(this.frmXlsLinkProperty_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbPropType)).EndInit();
            this.gbPropType.ResumeLayout(false);
            this.gbPropType.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

	}
}
