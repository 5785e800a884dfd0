/*
 * Builds the editor for each property row of the chart editor's vertical grids, reacts to edits in
 * those editors, and runs the series list and the chart file commands. When a row is activated,
 * pr_ActiveLoadVRow first collects the grid's values. It then records the row in pr_currentRow,
 * which the key and selection handlers read later. The series commands always write the shown
 * series back with SetPropertiesFromDataTable before idxSeries changes, then call
 * setActiveChartSeries to reload vgrSeries and the series combo. The _cancelEvents flag stops row
 * activation and series selection from running again while a series switch reloads the controls.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraVerticalGrid.Rows;
using RENREDOR.Classes.Objects;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using TubeProUI.DataSources;
using TubeProUI;

namespace RENREDOR.Forms.Editors
{
	public partial class frmChartEditor : XtraForm
	{
		/// <summary>
		/// Chooses a repository editor for the activated row from the GUI.CustomProperty held in
		/// the row's Tag. It does nothing while _cancelEvents is set. Any exception, such as a Tag
		/// that is not a CustomProperty, goes to the empty catch, and the row keeps whatever editor
		/// it already had.
		/// </summary>
		private void pr_ActiveLoadVRow(EditorRow pr)
		{
			try
			{
				if (!this._cancelEvents)
				{
					// The grid's values are gathered before pr_currentRow and the row's editor
					// change, with 0 as the second argument.
					this.IO.CollectActiveScreen(pr.Grid, 0);
					this.pr_currentRow = pr;
					GUI.CustomProperty customProperty = (GUI.CustomProperty)pr.Tag;
					GUI.CustomProperty.PropertyType type = customProperty.Type;
					switch (type)
					{
					case GUI.CustomProperty.PropertyType.Text:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
						repositoryItemTextEdit.KeyPress += new KeyPressEventHandler(this.pr_ActiveEditKeyPressed);
						repositoryItemTextEdit.EditValueChanged += new EventHandler(this.pr_ActiveEditValueChanged);
						repositoryItemTextEdit.KeyDown += new KeyEventHandler(this.pr_ActiveEditKeyDown);
						// Text rows get an unmasked text editor, and the key handlers below decide
						// what Enter does.
						repositoryItemTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
						pr.Properties.RowEdit = repositoryItemTextEdit;
						break;
					}
					case GUI.CustomProperty.PropertyType.Number:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
						// Number rows use the RegEx mask type, and only KeyDown is hooked, with no
						// KeyPress or EditValueChanged handler.
						repositoryItemTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
						repositoryItemTextEdit.KeyDown += new KeyEventHandler(this.pr_ActiveEditKeyDown);
						pr.Properties.RowEdit = repositoryItemTextEdit;
						break;
					}
					// Boolean and YesNo rows take the combo returned by loadRowListItems and add
					// handlers, a pick-only text style and the property as Tag; no RowEdit is
					// assigned in this branch.
					case GUI.CustomProperty.PropertyType.Boolean:
					case GUI.CustomProperty.PropertyType.YesNo:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox = this.IO.loadRowListItems(customProperty, pr);
						repositoryItemComboBox.KeyDown += new KeyEventHandler(this.pr_ActiveEditKeyDown);
						repositoryItemComboBox.SelectedIndexChanged += new EventHandler(this.pr_SelectedIndexChanged);
						repositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
						repositoryItemComboBox.Tag = customProperty;
						break;
					}
					case GUI.CustomProperty.PropertyType.List:
					case GUI.CustomProperty.PropertyType.DataSourceColumnList:
					{
						string name = customProperty.Name;
						DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox;
						// The two database rows get a combo built here: "[Active]" first, then
						// each inspection name from the project layout in layout order. The three
						// data source rows use loadRowChartBaseListItems, whose third argument is
						// true only for "Argument Data Source", and every other list row uses
						// loadRowListItems.
						if (!(name == "Argument Database") && !(name == "Value Database"))
						{
							if (name == "Data Source" || name == "Value Data Source" || name == "Argument Data Source")
							{
								repositoryItemComboBox = this.IO.loadRowChartBaseListItems(customProperty, pr, customProperty.Name == "Argument Data Source", true);
							}
							else
							{
								repositoryItemComboBox = this.IO.loadRowListItems(customProperty, pr);
							}
						}
						else
						{
							repositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
							repositoryItemComboBox.Items.Add("[Active]");
							foreach (Inspection inspection in Globals.Project.Layout.Inspections)
							{
								repositoryItemComboBox.Items.Add(inspection.InspectionName);
							}
						}
						repositoryItemComboBox.KeyDown += new KeyEventHandler(this.pr_ActiveEditKeyDown);
						repositoryItemComboBox.SelectedIndexChanged += new EventHandler(this.pr_SelectedIndexChanged);
						// DisableTextEditor lets the user only pick from the list, never type a
						// value.
						repositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
						repositoryItemComboBox.Tag = customProperty;
						pr.Properties.RowEdit = repositoryItemComboBox;
						break;
					}
					// These types get no editor from this method, so the row keeps its current
					// RowEdit.
					case GUI.CustomProperty.PropertyType.Image:
					case GUI.CustomProperty.PropertyType.Category:
					case GUI.CustomProperty.PropertyType.Formula:
					case GUI.CustomProperty.PropertyType.UpDown:
					case GUI.CustomProperty.PropertyType.Script:
					case GUI.CustomProperty.PropertyType.UnboundColumn:
					case GUI.CustomProperty.PropertyType.DataSourceSelector:
					case GUI.CustomProperty.PropertyType.BoundDataSourceSelector:
					case GUI.CustomProperty.PropertyType.AutoIncNumber:
					case GUI.CustomProperty.PropertyType.Locator3D:
					case GUI.CustomProperty.PropertyType.tempImageAndComment:
					case GUI.CustomProperty.PropertyType.Attachment:
					case GUI.CustomProperty.PropertyType.Checkbox:
						break;
					case GUI.CustomProperty.PropertyType.Date:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
						// Date rows allow editing the time in the calendar, unlike DateTime rows
						// further down.
						repositoryItemDateEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
						repositoryItemDateEdit.Mask.UseMaskAsDisplayFormat = true;
						pr.Properties.RowEdit = repositoryItemDateEdit;
						break;
					}
					case GUI.CustomProperty.PropertyType.Color:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit repositoryItemColorPickEdit = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
						// The picker offers only web colors and shows the chosen value as HTML
						// color text.
						repositoryItemColorPickEdit.ShowWebColors = true;
						repositoryItemColorPickEdit.ShowCustomColors = false;
						repositoryItemColorPickEdit.ShowSystemColors = false;
						repositoryItemColorPickEdit.ColorText = DevExpress.XtraEditors.Controls.ColorText.Html;
						pr.Properties.RowEdit = repositoryItemColorPickEdit;
						break;
					}
					case GUI.CustomProperty.PropertyType.Hyperlink:
					case GUI.CustomProperty.PropertyType.Filename:
					case GUI.CustomProperty.PropertyType.ButtonEdit:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
						repositoryItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.pr_ActiveEditButtonClicked);
						repositoryItemButtonEdit.KeyPress += new KeyPressEventHandler(this.pr_ActiveEditKeyPressed);
						repositoryItemButtonEdit.EditValueChanged += new EventHandler(this.pr_ActiveEditValueChanged);
						repositoryItemButtonEdit.KeyDown += new KeyEventHandler(this.pr_ActiveEditKeyDown);
						repositoryItemButtonEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
						// The Tag holds the EditorRow itself, not the property;
						// pr_ActiveEditButtonClicked depends on this to reach the property through
						// the row's own Tag.
						repositoryItemButtonEdit.Tag = pr;
						pr.Properties.RowEdit = repositoryItemButtonEdit;
						break;
					}
					case GUI.CustomProperty.PropertyType.Font:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
						// Font rows can't be typed into; they change only through btn_Click.
						repositoryItemButtonEdit.ReadOnly = true;
						repositoryItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btn_Click);
						pr.Properties.RowEdit = repositoryItemButtonEdit;
						break;
					}
					case GUI.CustomProperty.PropertyType.MultiSelectList:
					{
						string name = customProperty.Name;
						if (name != null)
						{
							// Only the three "Get ... from" rows get a column combo, and no
							// RowEdit is assigned here. In vgrSeries, the current series is first
							// refreshed from its data table, so the data source name read next is
							// current. "Get Arguments from" uses Argument Data Source, while both
							// "Get Values from" and "Get Weights from" use Value Data Source. In
							// any other grid the base Data Source is used.
							if (name == "Get Arguments from" || name == "Get Values from" || name == "Get Weights from")
							{
								string dataSourceName = "";
								if (pr.Grid.Name == "vgrSeries")
								{
									this._chart.SetPropertiesFromDataTable(this._chart.idxSeries);
									if (customProperty.Name == "Get Arguments from")
									{
										dataSourceName = this._chart.dataProperties[this._chart.idxSeries].CustomProperty("Argument Data Source", true).Value;
									}
									else
									{
										dataSourceName = this._chart.dataProperties[this._chart.idxSeries].CustomProperty("Value Data Source", true).Value;
									}
								}
								else
								{
									dataSourceName = this._chart.BaseProperties.CustomProperty("Data Source", true).Value;
								}
								DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox = this.IO.loadRowMacroColumnListItems(dataSourceName, pr, customProperty.Name == "Get Arguments from", true);
								repositoryItemComboBox.Tag = customProperty;
							}
						}
						break;
					}
					case GUI.CustomProperty.PropertyType.Filter:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
						// The popup editor is assigned before the name check, so every Filter row
						// gets it; only the three named filters go on to load the filter control.
						repositoryItemPopupContainerEdit.PopupControl = this.popCtrl;
						repositoryItemPopupContainerEdit.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.pitm_QueryResultValue);
						pr.Properties.RowEdit = repositoryItemPopupContainerEdit;
						string name2 = customProperty.Name;
						if (name2 != null)
						{
							if (!(name2 == "Arguments Filter") && !(name2 == "Values Filter") && !(name2 == "Data Source Filter"))
							{
								// Other filter names leave here, while a null name falls through
								// to break; both skip the filter setup.
								return;
							}
							this._chart.SetPropertiesFromDataTable(this._chart.idxSeries);
							string dataSourceName;
							// "Arguments Filter" reads Argument Data Source and "Data Source
							// Filter" reads the base Data Source; "Values Filter" takes the last
							// branch and reads Value Data Source.
							if (customProperty.Name == "Arguments Filter")
							{
								dataSourceName = this._chart.dataProperties[this._chart.idxSeries].CustomProperty("Argument Data Source", true).Value;
							}
							else if (customProperty.Name == "Data Source Filter")
							{
								dataSourceName = this._chart.BaseProperties.CustomProperty("Data Source", true).Value;
							}
							else
							{
								dataSourceName = this._chart.dataProperties[this._chart.idxSeries].CustomProperty("Value Data Source", true).Value;
							}
							// If no "DAS" document has that name, the filter control keeps its
							// previous source and filter string. A null row value makes ToString
							// throw into the catch.
							DataSource dataSource = (DataSource)Globals.Project.BaseDocument(dataSourceName, "DAS");
							if (dataSource != null)
							{
								DataTable dataSourceStructureTable = dataSource.dataStructure.GetDataSourceStructureTable(false);
								this.fcDataSource.SourceControl = dataSourceStructureTable;
								this.fcDataSource.FilterString = pr.Properties.Value.ToString();
							}
						}
						break;
					}
					case GUI.CustomProperty.PropertyType.Calculator:
					{
						DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit repositoryItemCalcEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
						// Calculator rows use a calc editor with the RegEx mask type.
						repositoryItemCalcEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
						pr.Properties.RowEdit = repositoryItemCalcEdit;
						break;
					}
					case GUI.CustomProperty.PropertyType.Time:
					{
						bool? readOnly = pr.Properties.ReadOnly;
						// The editor is set unless ReadOnly is true. For example, null gives
						// GetValueOrDefault false, so the test holds and the editor is set. True
						// fails both parts, so the row keeps its editor.
						if (readOnly.GetValueOrDefault() != true || !readOnly.HasValue)
						{
							DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit repositoryItemTimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
							repositoryItemTimeEdit.Mask.UseMaskAsDisplayFormat = true;
							pr.Properties.RowEdit = repositoryItemTimeEdit;
						}
						break;
					}
					default:
						// DateTime is handled in default with the same read-only test but with
						// calendar time editing off; any other type gets no editor.
						if (type == GUI.CustomProperty.PropertyType.DateTime)
						{
							bool? readOnly = pr.Properties.ReadOnly;
							if (readOnly.GetValueOrDefault() != true || !readOnly.HasValue)
							{
								DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
								repositoryItemDateEdit.Mask.UseMaskAsDisplayFormat = true;
								repositoryItemDateEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.False;
								pr.Properties.RowEdit = repositoryItemDateEdit;
							}
						}
						break;
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads the property from pr_currentRow, not from the sender's Tag, so it relies on
		/// pr_ActiveLoadVRow having run for the row being edited. Only "Use Data Source for
		/// Values?" has extra work. updateChart redraws after every selection change, and errors
		/// are ignored.
		/// </summary>
		private void pr_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				GUI.CustomProperty customProperty = (GUI.CustomProperty)this.pr_currentRow.Tag;
				ComboBoxEdit comboBoxEdit = (ComboBoxEdit)sender;
				string text = customProperty.Name;
				if (text == "Use Data Source for Values?")
				{
					// PostEditor commits the combo's value to vgrSeries first. "No" then adds a
					// specified values data source to the current series, and the series grid is
					// reloaded so the change shows.
					this.vgrSeries.PostEditor();
					if (comboBoxEdit.Text == "No")
					{
						this._chart.AddSpecifiedValuesDataSource(this._chart.idxSeries);
					}
					this.setActiveChartSeries();
				}
				this.updateChart();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Turns the six data source rows of the current series on or off by their upper-case keys
		/// and sets btnEditSeries to the opposite state. A missing key throws, so the rows after it
		/// and the button stay as they were. setActiveChartSeries calls it with true, which
		/// disables btnEditSeries.
		/// </summary>
		private void enableDSFields(bool enable)
		{
			try
			{
				this._chart.dataProperties[this._chart.idxSeries].CustomProperties["VALUE DATA SOURCE"].Enabled = enable;
				this._chart.dataProperties[this._chart.idxSeries].CustomProperties["GET VALUES FROM"].Enabled = enable;
				this._chart.dataProperties[this._chart.idxSeries].CustomProperties["VALUES FILTER"].Enabled = enable;
				this._chart.dataProperties[this._chart.idxSeries].CustomProperties["ARGUMENT DATA SOURCE"].Enabled = enable;
				this._chart.dataProperties[this._chart.idxSeries].CustomProperties["GET ARGUMENTS FROM"].Enabled = enable;
				this._chart.dataProperties[this._chart.idxSeries].CustomProperties["ARGUMENTS FILTER"].Enabled = enable;
				this.btnEditSeries.Enabled = !enable;
			}
			catch
			{
			}
		}

		/// <summary>
		/// On Enter, copies the sender's text into the current row and rebuilds the row's editor
		/// through pr_ActiveLoadVRow, which collects the grid again. A sender that isn't a
		/// ButtonEdit throws into the catch, leaving the key unhandled.
		/// </summary>
		private void pr_ActiveEditKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				Keys keyCode = e.KeyCode;
				if (keyCode == Keys.Return)
				{
					ButtonEdit buttonEdit = (ButtonEdit)sender;
					this.pr_currentRow.Properties.Value = buttonEdit.Text;
					this.pr_ActiveLoadVRow(this.pr_currentRow);
					e.Handled = true;
				}
			}
			catch
			{
			}
		}

		protected virtual void pr_ActiveEditButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			try
			{
				// The sender's Properties are the repository item, and that item's Tag holds the
				// EditorRow set when the editor was built. This chain is how the clicked button
				// finds its property. Hyperlinks are opened by the shell, and Filename rows set up
				// the open dialog from the current value and the filter string kept in ExtraTag.
				DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit = ((ButtonEdit)sender).Properties;
				EditorRow editorRow = (EditorRow)repositoryItemButtonEdit.Tag;
				GUI.CustomProperty customProperty = (GUI.CustomProperty)editorRow.Tag;
				switch (customProperty.Type)
				{
				case GUI.CustomProperty.PropertyType.Hyperlink:
					Process.Start(editorRow.Properties.Value.ToString());
					break;
				case GUI.CustomProperty.PropertyType.Filename:
					this.cdlOpen.FileName = editorRow.Properties.Value.ToString();
					this.cdlOpen.Filter = customProperty.ExtraTag.ToString();
					break;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// On Enter, copies the sender's text into the current row and marks the key handled. A
		/// sender that isn't a TextBox throws into the catch and the key stays unhandled.
		/// </summary>
		protected virtual void pr_ActiveEditKeyPressed(object sender, KeyPressEventArgs e)
		{
			try
			{
				char keyChar = e.KeyChar;
				if (keyChar == '\r')
				{
					TextBox textBox = (TextBox)sender;
					this.pr_currentRow.Properties.Value = textBox.Text;
					e.Handled = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// _cancelEvents stays set for the whole switch, so the SelectedIndex change made by
		/// loadSeriesList and the grid reload don't re-enter here or in pr_ActiveLoadVRow. The old
		/// series is written back before idxSeries changes; in the other order, the grid's values
		/// would land in the newly chosen series.
		/// </summary>
		private void cmbChartSeries_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this._cancelEvents)
			{
				this._cancelEvents = true;
				this.vgrSeries.PostEditor();
				this._chart.SetPropertiesFromDataTable(this._chart.idxSeries);
				this._chart.idxSeries = this.cmbChartSeries.SelectedIndex;
				this.setActiveChartSeries();
				this._cancelEvents = false;
			}
		}

		/// <summary>
		/// Saves the shown series, adds a series and selects the last entry, at index Count - 1.
		/// </summary>
		private void tsbChartAdd_Click(object sender, EventArgs e)
		{
			try
			{
				this._chart.SetPropertiesFromDataTable(this._chart.idxSeries);
				this._chart.AddSeries();
				this._chart.idxSeries = this._chart.dataProperties.Count - 1;
				this.setActiveChartSeries();
			}
			catch
			{
			}
		}

		private void tsbChartDelete_Click(object sender, EventArgs e)
		{
			try
			{
				// At least one series always stays; with a single series the button does nothing.
				// The removed series is not written back first. The last series is selected
				// afterwards, not a neighbour: for example, deleting index 1 of 4 leaves 3 and
				// selects index 2.
				if (this._chart.dataProperties.Count > 1)
				{
					this._chart.dataProperties.RemoveAt(this._chart.idxSeries);
					this._chart.idxSeries = this._chart.dataProperties.Count - 1;
					this.setActiveChartSeries();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Re-enables the data source rows before loading, then loads the active series into
		/// vgrSeries, passing 0 in advanced mode and 1 in basic mode, and rebuilds the series
		/// combo.
		/// </summary>
		private void setActiveChartSeries()
		{
			this.enableDSFields(true);
			this.IO.LoadActiveScreen(this._chart.GetActiveSeries(), this.vgrSeries, this._editAdvanced ? 0 : 1, false);
			this.loadSeriesList();
		}

		private void loadSeriesList()
		{
			try
			{
				// The combo is rebuilt from each series' NAME, and SelectedIndex is set last. When
				// _cancelEvents is false, as after add or delete, that assignment can fire
				// cmbChartSeries_SelectedIndexChanged, which reloads the same series once more.
				this.cmbChartSeries.Items.Clear();
				foreach (GUI.BaseProperties current in this._chart.dataProperties)
				{
					this.cmbChartSeries.Items.Add(current.CustomProperties["NAME"].Value);
				}
				this.cmbChartSeries.SelectedIndex = this._chart.idxSeries;
			}
			catch { }
		}

		private void pr_ActiveEditValueChanged(object sender, EventArgs e)
		{
		}

		private void btnFileNewProject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Yes collects the base grid into the current chart before it is replaced, and No
			// discards its pending edits. Cancel leaves everything as it was.
			DialogResult dialogResult = MessageBox.Show("Do you want to save the changes to the current chart before creating a new one?", "New Chart", MessageBoxButtons.YesNoCancel);
			if (dialogResult == DialogResult.Yes)
			{
				this.IO.CollectActiveScreen(this.vgrActive, 0);
			}
			else if (dialogResult == DialogResult.Cancel)
			{
				return;
			}
			// The new chart is set up with the project's ClassifyingLegend as its data source
			// before it is shown.
			this._chart = new GUI.Chart(Globals.Project);
			this._chart.InitializeDataSource(Globals.Project.ClassifyingLegend);
			this.initChartData(this._chart);
		}

		/// <summary>
		/// Loads the base grid, then the series grid and combo, then redraws, using the same
		/// advanced or basic mode number as the other loads.
		/// </summary>
		private void initChartData(GUI.Chart ch)
		{
			this._chart = ch;
			this.IO.LoadActiveScreen(this._chart.BaseProperties, this.vgrActive, this._editAdvanced ? 0 : 1, false);
			this.setActiveChartSeries();
			this.updateChart();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The preview control's current size is copied into the chart's render control before
			// the dialog closes with OK.
			this._chart.RenderControl.Width = this.ct.Width;
			this._chart.RenderControl.Height = this.ct.Height;
			base.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void chkAdv_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Both grids are reloaded, since the mode number decides which rows they show, and the
			// title names the mode.
			this._editAdvanced = this.chkAdv.Checked;
			this.IO.LoadActiveScreen(this._chart.BaseProperties, this.vgrActive, this._editAdvanced ? 0 : 1, false);
			this.setActiveChartSeries();
			base.Text = (this._editAdvanced ? "Chart Editor - Advanced" : "Chart Editor - Basic");
		}

		private void btnEditSeries_Click(object sender, EventArgs e)
		{
			try
			{
				// Opens the project data source named by the current series' USER DATA SOURCE
				// value; any failure is ignored.
				this.editDataSource(Globals.Project.DataSource(this._chart.dataProperties[this._chart.idxSeries].CustomProperties["USER DATA SOURCE"].Value));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets up the data source's render form for the given source and the chart name. When this
		/// editor was opened from the data source editor, it closes itself with OK instead of
		/// opening another modal editor. Otherwise, after the modal editor closes, all reports are
		/// updated and the chart is redrawn.
		/// </summary>
		private void editDataSource(DataSource ds)
		{
			try
			{
				frmDataSourceEditorMT frmDataSourceEditorMT = (frmDataSourceEditorMT)ds.RenderForm;
				frmDataSourceEditorMT.InitializeDataSources(Globals.Project);
				frmDataSourceEditorMT.DataSource = ds;
				frmDataSourceEditorMT.Text = "Edit Chart Values - " + this._chart.Name;
				if (!this.OpenedFromDataSourceEditor)
				{
					frmDataSourceEditorMT.ShowDialog(this);
					Globals.Project.UpdateAllReports(false);
					this.updateChart();
				}
				else
				{
					base.DialogResult = DialogResult.OK;
				}
			}
			catch
			{
			}
		}

		private void cmbChartSeries_Click(object sender, EventArgs e)
		{
		}

		private void btnMacroManager_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				new frmMacroManager().ShowDialog(this);
			}
			catch
			{
			}
		}

		private void btnAddDataSource_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnDatasourceEditor_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnPageSetup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnFilePrintPreview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnFilePrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnFilePDF_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnProjectSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				this.cdlSave.Filter = "iBaseOne Chart Files (*.RMSCRT)|*.RMSCRT";
				if (this.cdlSave.ShowDialog(this) == DialogResult.OK)
				{
					// Only after a file is chosen is the base grid collected; a cancelled dialog
					// saves nothing, and errors are shown with their message.
					this.IO.CollectActiveScreen(this.vgrActive, 0);
					this._chart.WriteToFile(this.cdlSave.FileName);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("The chart could not be saved: " + ex.Message, "Save Chart", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnProjectOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Yes collects the base grid into the current chart before the open dialog
				// appears.
				if (MessageBox.Show("Do you want to save the changes to the current chart before opening a new one?", "Open Chart", MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
				{
					this.IO.CollectActiveScreen(this.vgrActive, 0);
				}
				this.cdlOpen.Filter = "iBaseOne Chart Files (*.RMSCRT)|*.RMSCRT";
				if (this.cdlOpen.ShowDialog(this) == DialogResult.OK)
				{
					// The file is loaded into a new chart added to the project, and the editor
					// then switches to that chart; a file that can't be read takes its chart out
					// of the project again. Answering No or Cancel to the save question still
					// goes on to the open dialog.
					GUI.Chart chart = Globals.Project.AddChart(null);
					try
					{
						chart.ReadFromFile(this.cdlOpen.FileName);
					}
					catch
					{
						// The failed chart is removed and the exception rethrown, so the outer
						// catch reports it while the editor keeps the current chart.
						Globals.Project.Charts.Remove(chart);
						throw;
					}
					this.initChartData(chart);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("The chart could not be opened: " + ex.Message, "Open Chart", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Disposes the designer's component container when disposing, then lets the base form
		/// dispose itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
