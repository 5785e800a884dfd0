namespace TubeProUI.Forms.Backstage.ReportVariables
{
	public class frmDataGroup : DevExpress.XtraEditors.XtraForm
	{
		public RENREDOR.Classes.Objects.DataSource DataSource;

		Project _project;
		string _dataSourceName;
		string _dataColumnName;

		private System.ComponentModel.IContainer components = null;

		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.TextEdit txtName;
		private DevExpress.XtraEditors.GroupControl grpFilter;
		private DevExpress.XtraEditors.ComboBoxEdit cmbColumns;
		private DevExpress.XtraEditors.ComboBoxEdit cmbDataSources;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private System.Windows.Forms.RadioButton optDataGroup;
		private System.Windows.Forms.RadioButton optHeader;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.SvgImageBox svgImageBox2;
		private DevExpress.XtraEditors.SvgImageBox svgImageBox1;

		public frmDataGroup()
		{
			InitializeComponent();
		}


		public GUI.BaseProperties BaseProperties { get; set; }

		private void wuiVariables_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
		{
		}

		public string DataSourceName
		{
			get
			{
				if (string.IsNullOrEmpty(cmbDataSources.Text) || cmbDataSources.Text.ToUpper() == "[NONE]")
					return null;

				return cmbDataSources.Text;
			}
			set
			{
				_dataSourceName = value;
				try
				{
					for (int i = 0; i < cmbDataSources.Properties.Items.Count; i++)
					{
						if (cmbDataSources.Properties.Items[i].ToString() == value)
						{
							cmbDataSources.SelectedItem = cmbDataSources.Properties.Items[i];
							break;
						}
					}
				}

				catch { }
			}
		}
		public string DataColumnName
		{
			get
			{
				return cmbColumns.Text;
			}
			set
			{
				_dataColumnName = value;
				try
				{
					for (int i = 0; i < cmbColumns.Properties.Items.Count; i++)
					{
						if (cmbColumns.Properties.Items[i].ToString() == value)
						{
							cmbColumns.SelectedItem = cmbColumns.Properties.Items[i];
							break;
						}
					}
				}

				catch { }
			}
		}


		private void loadDataSourceList()
		{
			try
			{
				cmbDataSources.Clear();
				cmbDataSources.Properties.Items.Clear();
				cmbDataSources.Properties.Items.Add("[None]");
				foreach (RENREDOR.Classes.Objects.DataSource ds in Globals.Project.DataSources)
					if (ds != DataSource)
						cmbDataSources.Properties.Items.Add(ds.Name);

				cmbColumns.SelectedIndex = 0;
			}
			catch
			{
			}
		}

		private void loadDataSourceColumnList()
		{
			try
			{
				cmbColumns.Clear();
				cmbColumns.Properties.Items.Clear();

				if (cmbDataSources.Properties.Items.Count > 0)
				{
					var ds = Globals.Project.DataSource(cmbDataSources.SelectedItem.ToString());
					if (ds != null)
					{
						foreach (var cp in ds.dataStructure.DataProperties.CustomPropertiesSortedByIndex())
						{
							cmbColumns.Properties.Items.Add(cp.Value.Caption);
						}
					}
				}

				foreach (string s in cmbColumns.Properties.Items)
				{
					if (s == cmbDataSources.SelectedItem.ToString())
					{
						cmbColumns.SelectedItem = s;
						break;
					}
				}


			}
			catch
			{
			}
		}

		public string PropertyName
		{
			get
			{
				return txtName.Text;
			}
			set
			{
				txtName.Text = value;

			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!string.IsNullOrEmpty(txtName.Text))
				{
					if (validDsName(txtName.Text))
					{
						DialogResult = System.Windows.Forms.DialogResult.OK;
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("The name is not valid. Please select another name", "Invalid Group Name", System.Windows.Forms.MessageBoxButtons.OK);
					}
					RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue(base.Name + "groupType", optDataGroup.Checked ? "Data" : "Category");
				}
			}
			catch
			{
			}

		}

		private bool validDsName(string name)
		{
			foreach (GUI.BaseObject bo in Globals.Project.DataSources)
				if (string.Compare(((RENREDOR.Classes.Objects.DataSource)bo).Name, name, true) == 0)
					return false;

			if (this.BaseProperties.CustomPropertyExists(name))
				return false;

			return true;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void cmbBlocks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			loadDataSourceColumnList();
		}

		private void txtName_EditValueChanged(object sender, System.EventArgs e)
		{
		}

		private void frmDataGroup_Load(object sender, System.EventArgs e)
		{
			try
			{
				loadDataSourceList();
				if (_dataSourceName != null)
					DataSourceName = _dataSourceName;
				if (_dataColumnName != null)
					DataColumnName = _dataColumnName;
				txtName.Focus();
				var gt = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue(Name + "groupType");
				if (!string.IsNullOrEmpty(gt))
				{
					optHeader.Checked = gt == "Category";
				}
			}
			catch { }
		}

		private void optHeader_CheckedChanged(object sender, System.EventArgs e)
		{
			grpFilter.Enabled = false;
		}

		private void optDataGroup_CheckedChanged(object sender, System.EventArgs e)
		{
			grpFilter.Enabled = true;
		}

		public GUI.CustomProperty.PropertyType PropertyType
		{
			get
			{
				if (optHeader.Checked)
					return GUI.CustomProperty.PropertyType.Category;
				else
					return GUI.CustomProperty.PropertyType.DataGroup;
			}
		}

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
            System.ComponentModel.ComponentResourceManager resources = new(typeof(frmDataGroup));
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
			btnOK = new DevExpress.XtraEditors.SimpleButton();
			groupControl1 = new DevExpress.XtraEditors.GroupControl();
			optDataGroup = new System.Windows.Forms.RadioButton();
			optHeader = new System.Windows.Forms.RadioButton();
			labelControl1 = new DevExpress.XtraEditors.LabelControl();
			txtName = new DevExpress.XtraEditors.TextEdit();
			grpFilter = new DevExpress.XtraEditors.GroupControl();
			labelControl4 = new DevExpress.XtraEditors.LabelControl();
			cmbColumns = new DevExpress.XtraEditors.ComboBoxEdit();
			cmbDataSources = new DevExpress.XtraEditors.ComboBoxEdit();
			svgImageBox1 = new DevExpress.XtraEditors.SvgImageBox();
			svgImageBox2 = new DevExpress.XtraEditors.SvgImageBox();
			((System.ComponentModel.ISupportInitialize)(groupControl1)).BeginInit();
			groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(txtName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(grpFilter)).BeginInit();
			grpFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(cmbColumns.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cmbDataSources.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(svgImageBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(svgImageBox2)).BeginInit();
			SuspendLayout();
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(379, 301);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 23);
			btnCancel.TabIndex = 6;
			btnCancel.Text = "Cancel";
			btnCancel.Click += btnCancel_Click;
			// 
			// btnOK
			// 
			btnOK.Location = new System.Drawing.Point(298, 301);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(75, 23);
			btnOK.TabIndex = 5;
			btnOK.Text = "OK";
			btnOK.Click += btnOK_Click;
			// 
			// groupControl1
			// 
			groupControl1.Controls.Add(svgImageBox2);
			groupControl1.Controls.Add(svgImageBox1);
			groupControl1.Controls.Add(optDataGroup);
			groupControl1.Controls.Add(optHeader);
			groupControl1.Controls.Add(labelControl1);
			groupControl1.Controls.Add(txtName);
			groupControl1.Location = new System.Drawing.Point(12, 12);
			groupControl1.Name = "groupControl1";
			groupControl1.Size = new System.Drawing.Size(442, 125);
			groupControl1.TabIndex = 0;
			groupControl1.Text = "Block Settings";
			// 
			// optDataGroup
			// 
			optDataGroup.AutoSize = true;
			optDataGroup.Checked = true;
			optDataGroup.Location = new System.Drawing.Point(42, 98);
			optDataGroup.Name = "optDataGroup";
			optDataGroup.Size = new System.Drawing.Size(85, 17);
			optDataGroup.TabIndex = 5;
			optDataGroup.TabStop = true;
			optDataGroup.Text = "Data Group";
			optDataGroup.UseVisualStyleBackColor = true;
			optDataGroup.CheckedChanged += optDataGroup_CheckedChanged;
			// 
			// optHeader
			// 
			optHeader.AutoSize = true;
			optHeader.Location = new System.Drawing.Point(174, 98);
			optHeader.Name = "optHeader";
			optHeader.Size = new System.Drawing.Size(99, 17);
			optHeader.TabIndex = 4;
			optHeader.Text = "Simple Header";
			optHeader.UseVisualStyleBackColor = true;
			optHeader.CheckedChanged += optHeader_CheckedChanged;
			// 
			// labelControl1
			// 
			labelControl1.Location = new System.Drawing.Point(12, 72);
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new System.Drawing.Size(27, 13);
			labelControl1.TabIndex = 3;
			labelControl1.Text = "Type:";
			// 
			// txtName
			// 
			txtName.Location = new System.Drawing.Point(12, 25);
			txtName.Name = "txtName";
			txtName.Properties.AdvancedModeOptions.Label = "Block Name:";
			txtName.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
			txtName.Size = new System.Drawing.Size(419, 34);
			txtName.TabIndex = 1;
			txtName.EditValueChanged += txtName_EditValueChanged;
			// 
			// grpFilter
			// 
			grpFilter.Controls.Add(labelControl4);
			grpFilter.Controls.Add(cmbColumns);
			grpFilter.Controls.Add(cmbDataSources);
			grpFilter.Location = new System.Drawing.Point(12, 143);
			grpFilter.Name = "grpFilter";
			grpFilter.Size = new System.Drawing.Size(442, 146);
			grpFilter.TabIndex = 2;
			grpFilter.Text = "Contents Filtering (optional)";
			// 
			// labelControl4
			// 
			labelControl4.Appearance.Options.UseTextOptions = true;
			labelControl4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			labelControl4.Location = new System.Drawing.Point(12, 110);
			labelControl4.Name = "labelControl4";
			labelControl4.Size = new System.Drawing.Size(390, 31);
			labelControl4.TabIndex = 7;
			labelControl4.Text = "Only items matching the value in the filter block/variable will be displayed in the block selection list.";
			// 
			// cmbColumns
			// 
			cmbColumns.Location = new System.Drawing.Point(12, 75);
			cmbColumns.Name = "cmbColumns";
			cmbColumns.Properties.AdvancedModeOptions.Label = "Filter Variable:";
			cmbColumns.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			cmbColumns.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cmbColumns.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
			cmbColumns.Size = new System.Drawing.Size(419, 34);
			cmbColumns.TabIndex = 4;
			// 
			// cmbDataSources
			// 
			cmbDataSources.Location = new System.Drawing.Point(12, 30);
			cmbDataSources.Name = "cmbDataSources";
			cmbDataSources.Properties.AdvancedModeOptions.Label = "Filter Block:";
			cmbDataSources.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			cmbDataSources.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cmbDataSources.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
			cmbDataSources.Size = new System.Drawing.Size(419, 34);
			cmbDataSources.TabIndex = 3;
			cmbDataSources.SelectedIndexChanged += cmbBlocks_SelectedIndexChanged;
			// 
			// svgImageBox1
			// 
			svgImageBox1.Location = new System.Drawing.Point(12, 91);
			svgImageBox1.Name = "svgImageBox1";
			svgImageBox1.Size = new System.Drawing.Size(24, 24);
			svgImageBox1.SizeMode = DevExpress.XtraEditors.SvgImageSizeMode.Squeeze;
			svgImageBox1.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("svgImageBox1.SvgImage");
			svgImageBox1.TabIndex = 6;
			svgImageBox1.Text = "svgImageBox1";
			// 
			// svgImageBox2
			// 
			svgImageBox2.Location = new System.Drawing.Point(144, 92);
			svgImageBox2.Name = "svgImageBox2";
			svgImageBox2.Size = new System.Drawing.Size(24, 24);
			svgImageBox2.SizeMode = DevExpress.XtraEditors.SvgImageSizeMode.Squeeze;
			svgImageBox2.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("svgImageBox2.SvgImage");
			svgImageBox2.TabIndex = 7;
			svgImageBox2.Text = "svgImageBox2";
			// 
			// frmDataGroup
			// 
			AcceptButton = btnOK;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(466, 329);
			Controls.Add(grpFilter);
			Controls.Add(groupControl1);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmDataGroup";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Add Variable Block";
			Load += frmDataGroup_Load;
			((System.ComponentModel.ISupportInitialize)(groupControl1)).EndInit();
			groupControl1.ResumeLayout(false);
			groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(txtName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(grpFilter)).EndInit();
			grpFilter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(cmbColumns.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cmbDataSources.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(svgImageBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(svgImageBox2)).EndInit();
			ResumeLayout(false);
		}
	}
}
