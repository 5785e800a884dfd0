/*
 * Event handlers for the data source editor form. They cover two vertical property grids (vgrMain
 * and vgrDoc), the data grid gridView1, and ribbon commands that import, join, search, copy and
 * attach data. Most handlers read the focused row's Tag as a GUI.CustomProperty and act on it or
 * on the form's current data source. They then rebind or refresh the grids so the change is shown.
 * The field pr_currentRow is shared: vgrDoc_Enter sets it, and the Enter-key, attachment and
 * ShowingEditor handlers read it, so it must be set before they fire. Most handlers wrap their
 * body in a try with an empty catch, so a failed cast or call just ends the handler and keeps any
 * steps already done.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.DataSources;
using RENREDOR.Forms.DataSources;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using TubeProUI;
using TubeProForms;

namespace RENREDOR.Forms.Editors
{
	public partial class frmDataSourceEditorMT : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Handles the editor button of a vgrMain row. The row's Tag must be a GUI.CustomProperty;
		/// a Text property opens a text dialog, a Hyperlink property is started as a process, and
		/// any other type does nothing.
		/// </summary>
		protected virtual void pr_MainEditButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			try
			{
				// The cast to EditorRow throws for other row kinds, and the empty catch then ends
				// the handler.
				DevExpress.XtraVerticalGrid.Rows.EditorRow currentRow = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vgrMain.FocusedRow;
				switch (((GUI.CustomProperty)currentRow.Tag).Type)
				{
				case GUI.CustomProperty.PropertyType.Text:
				{
					frmText frmText = new frmText();
					// Posting the editor first commits any in-progress typing, so the dialog
					// starts from what the user sees rather than the last saved value.
					vgrMain.PostEditor();
					if (currentRow.Properties.Value != null)
					{
						frmText.EditText = currentRow.Properties.Value.ToString();
					}
					// On OK the text goes into the sending editor, not straight into the row
					// value, so the grid commits it through its normal edit path.
					if (frmText.ShowDialog() == DialogResult.OK)
					{
						((TextEdit)sender).Text = frmText.EditText;
					}
					break;
				}
				case GUI.CustomProperty.PropertyType.Hyperlink:
					// The row value is passed unchanged to Process.Start. A null value throws on
					// ToString and is absorbed by the catch.
					Process.Start(currentRow.Properties.Value.ToString());
					break;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// '\r' is the Enter key; the textbox text is written to pr_currentRow, which vgrDoc_Enter
		/// sets, and the key is marked handled so it goes no further.
		/// </summary>
		protected virtual void pr_MainEditKeyPressed(object sender, KeyPressEventArgs e)
		{
			try
			{
				char keyChar = e.KeyChar;
				if (keyChar == '\r')
				{
					TextBox textBox = (TextBox)sender;
					pr_currentRow.Properties.Value = textBox.Text;
					e.Handled = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same commit-on-Enter as the key-press handler, but for a ButtonEdit, and it reloads the
		/// row afterwards through pr_MainLoadVRow so the display matches the stored value.
		/// </summary>
		private void pr_MainEditKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				Keys keyCode = e.KeyCode;
				if (keyCode == Keys.Return)
				{
					ButtonEdit buttonEdit = (ButtonEdit)sender;
					pr_currentRow.Properties.Value = buttonEdit.Text;
					pr_MainLoadVRow(pr_currentRow);
					e.Handled = true;
				}
			}
			catch
			{
			}
		}

		private void vgrMain_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				// Any mouse move with the left button held starts a copy drag whose payload is the
				// focused row's CustomProperty.
				if (e.Button == MouseButtons.Left)
				{
					DoDragDrop((GUI.CustomProperty)vgrMain.FocusedRow.Tag, DragDropEffects.Copy);
				}
			}
			catch
			{
			}
		}

		private void vgrMain_RowChanged(object sender, DevExpress.XtraVerticalGrid.Events.RowChangedEventArgs e)
		{
			try
			{
				// Only expand or collapse changes are copied back, into the property's Expanded
				// flag; every other change type is ignored.
				if (e.ChangeType == DevExpress.XtraVerticalGrid.RowChangeTypeEnum.Expanded)
				{
					((GUI.CustomProperty)e.Row.Tag).Expanded = e.Row.Expanded;
				}
			}
			catch
			{
			}
		}

		private void vgrMain_StartDragRow(object sender, DevExpress.XtraVerticalGrid.Events.StartDragRowEventArgs e)
		{
			try
			{
				// The dragged row's own Tag is the payload here, which can differ from the focused
				// row used by the mouse-move handler.
				GUI.CustomProperty customProperty = (GUI.CustomProperty)e.Row.Tag;
				DoDragDrop(customProperty, DragDropEffects.Copy);
			}
			catch
			{
			}
		}

		private void vgrDoc_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
		{
			try
			{
				// IO.CollectActiveScreen runs on every value change, before the switch on the row
				// name.
				IO.CollectActiveScreen(vgrDoc, 0);
				switch (e.Row.Name)
				{
				// The case labels are row names, so renaming a row in the grid setup silently
				// stops its branch from running.
				case "DMS Table":
					addDataSourceToDms();
					break;
				case "Name":
				{
					foreach (TabPage tabPage in tbMain.TabPages)
					{
						// Tabs are matched by reference: each tab whose Tag is the current data
						// source object gets the new name as its caption.
						if (tabPage.Tag == _dataSource)
						{
							tabPage.Text = _dataSource.Name;
						}
					}
					break;
				}
				case "Shared":
				{
					// The "Shared" property is created if missing; only the value "Yes" triggers
					// sharing, and turning it off does nothing here.
					if (DataSource.BaseProperties.CustomProperty("Shared", bAdd: true).Value == "Yes")
					{
						// If the shared store already has a table with this name and the user
						// answers No, the flag is put back to "No" and nothing is saved. In all
						// other cases, a new name or a Yes answer, the source is saved to shared
						// data and replaces any table already stored under that name.
						if (Globals.Project.SharedData.GetTableList().Contains(DataSource.dataTable.TableName) && MessageBox.Show("A Shared Data Source with the name: '" + DataSource.Name + "' Already Exists. Do you want to replace it?", "Replace Existing Data Source?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							DataSource.BaseProperties.CustomProperty("Shared", bAdd: true).Value = "No";
						}
						else
						{
							Globals.Project.SharedData.SaveDataSourceToSharedData(DataSource);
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

		private void vgrDoc_Enter(object sender, EventArgs e)
		{
			try
			{
				// Records the focused vgrDoc row in the shared pr_currentRow field that the key
				// and attachment handlers depend on.
				pr_currentRow = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vgrDoc.FocusedRow;
			}
			catch
			{
			}
		}

		private void vgrDoc_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e)
		{
			try
			{
				// The cast to EditorRow fails for category rows, so focusing one does not load
				// anything.
				DevExpress.XtraVerticalGrid.Rows.EditorRow row = (DevExpress.XtraVerticalGrid.Rows.EditorRow)e.Row;
				pr_ActiveLoadDocRow(row);
			}
			catch
			{
			}
		}

		private void vgrDoc_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				// Mirrors vgrMain_MouseMove for vgrDoc: a left-button move drags the focused row's
				// CustomProperty as a copy.
				if (e.Button == MouseButtons.Left)
				{
					DoDragDrop((GUI.CustomProperty)vgrDoc.FocusedRow.Tag, DragDropEffects.Copy);
				}
			}
			catch
			{
			}
		}

		private void vgrDoc_StartDragRow(object sender, DevExpress.XtraVerticalGrid.Events.StartDragRowEventArgs e)
		{
			try
			{
				GUI.CustomProperty customProperty = (GUI.CustomProperty)e.Row.Tag;
				DoDragDrop(customProperty, DragDropEffects.Copy);
			}
			catch
			{
			}
		}

		private void vgrDoc_RowChanged(object sender, DevExpress.XtraVerticalGrid.Events.RowChangedEventArgs e)
		{
		}

		private void btnNewView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnImageMultiInsert_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// The dialog allows any file and several at once; FileName is cleared so no
				// earlier choice is preselected.
				cdlOpen.Filter = "All files (*.*)|*.*";
				cdlOpen.FileName = "";
				cdlOpen.Title = "Select File";
				cdlOpen.Multiselect = true;
				if (cdlOpen.ShowDialog() == DialogResult.OK)
				{
					// All chosen paths are handed to the data source for the active record and the
					// focused column property. The grid row is then committed, the active record
					// reloaded and vgrDoc refreshed, in that order, so each view reads the updated
					// row.
					_dataSource.SetMultipleRowValues(_dataSource.ActiveRecordIndex, activeCustomProperty.Name, cdlOpen.FileNames);
					grdData.MainView.UpdateCurrentRow();
					SetActiveDSRecord(_dataSource);
					vgrDoc.RefreshDataSource();
				}
			}
			catch
			{
			}
		}

		private void btnDataSourceDuplicateRow_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// duplicateCurrent: true makes the new record a copy of the current one rather than an
			// empty row.
			AddNewRecord(DataSource, duplicateCurrent: true);
		}

		private void btnDataSourceColumnCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				frmCopyColumn frmCopyColumn = new frmCopyColumn();
				// The dialog is set up with the focused column property and the data source so the
				// user can pick a source column to copy from.
				frmCopyColumn.Initalize(activeCustomProperty.Name, DataSource);
				if (frmCopyColumn.ShowDialog() == DialogResult.OK)
				{
					// After the copy the grid is rebound to the data table. Column format is
					// loaded between SetHiddenColumnTags and RestoreHiddenColumnTags, the same
					// three-step order used after a join.
					DataSource.CopyColumnData(activeCustomProperty.Name, frmCopyColumn.SelectedColumn);
					grdData.MainView = gridView1;
					grdData.DataSource = DataSource.dataTable;
					_dataSource.SetHiddenColumnTags(gridView1);
					_dataSource.LoadColumnFormat(gridView1);
					_dataSource.RestoreHiddenColumnTags(gridView1);
					vgrDS.DataSource = _dataSource.dataTable;
				}
				else
				{
					DialogResult = DialogResult.None;
				}
			}
			catch
			{
			}
		}

		private void btnDataSourceCopyRowClipBoard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Posting the editor first makes the clipboard copy include a value still being
				// edited in the focused cell.
				gridView1.PostEditor();
				// The focused row handle is mapped to its underlying DataTable row.
				DataSource.CopyRowToClipboard(gridView1.GetDataRow(gridView1.FocusedRowHandle));
			}
			catch
			{
			}
		}

		private void btnFilterEditor_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// The filter editor opens on the focused column. DataChanged is then set whether
				// or not the filter was changed.
				gridView1.ShowFilterEditor(gridView1.FocusedColumn);
				_dataSource.DataChanged = true;
			}
			catch
			{
			}
		}

		private void btnShowFind_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				gridView1.ShowFindPanel();
			}
			catch
			{
			}
		}

		private void btnColumnChooser_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnShowCustomization_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void btnHideColumn_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Hides only the focused column; a null FocusedColumn throws and is caught.
				gridView1.FocusedColumn.Visible = false;
			}
			catch
			{
			}
		}

		private void btnShowProp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			dpRow.Show();
		}

		private void btnAddSummaryItem_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The footer, where summary items are shown, follows the toggle state of the button.
			gridView1.OptionsView.ShowFooter = btnAddSummaryItem.Down;
		}

		private void btnSaveProject_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void lstDS_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			try
			{
				((RENREDOR.Classes.Objects.DataSource)lstDS.Items[e.Index].Value).BaseProperties.CustomProperty("VisibleInList", bAdd: true).Value = ((e.State == CheckState.Checked) ? "Yes" : "No");
				InitializeDataSources(Globals.Project);
			}
			catch
			{
			}
		}

		private void btnDSAttachment_Click(object sender, EventArgs e)
		{
			try
			{
				// The cast assumes the event comes from a ButtonEdit; other event args throw and
				// are caught. Plus attaches a file, Delete clears it and Ellipsis opens it.
				DevExpress.XtraEditors.Controls.ButtonPressedEventArgs buttonPressedEventArgs = (DevExpress.XtraEditors.Controls.ButtonPressedEventArgs)e;
				if (buttonPressedEventArgs.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
				{
					cdlOpen.Filter = "All files (*.*)|*.*";
					cdlOpen.FileName = "";
					cdlOpen.Title = "Select File";
					if (cdlOpen.ShowDialog() == DialogResult.OK)
					{
						GUI.CustomProperty customProperty = activeCustomProperty;
						GUI.FileAttachment fileAttachment = new GUI.FileAttachment(null);
						fileAttachment.LoadOriginalFile(cdlOpen.FileName);
						// The chosen file is loaded into a FileAttachment and stored in the active
						// column as its serialized bytes.
						_dataSource.SetColumnValue(customProperty.Name, fileAttachment.WriteToByteArray());
						grdData.MainView.UpdateCurrentRow();
						SetActiveDSRecord(_dataSource);
						vgrDS.RefreshDataSource();
					}
				}
				else if (buttonPressedEventArgs.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
				{
					if (MessageBox.Show("Clear attachement?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						GUI.CustomProperty customProperty2 = activeCustomProperty;
						// Clearing writes null into the column after the user confirms.
						_dataSource.SetColumnValue(customProperty2.Name, null);
						grdData.MainView.UpdateCurrentRow();
						SetActiveDSRecord(_dataSource);
						vgrDS.RefreshDataSource();
					}
				}
				else if (buttonPressedEventArgs.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
				{
					GUI.CustomProperty customProperty3 = activeCustomProperty;
					// The record index is set to currentRowIndex before reading, so the bytes come
					// from the row the user is on.
					_dataSource.ActiveRecordIndex = currentRowIndex;
					GUI.FileAttachment fileAttachment2 = new GUI.FileAttachment(null);
					fileAttachment2.ReadFromByteArray(_dataSource.GetColumnValueB(customProperty3.Name));
					// After launching, the attachment is serialized again and written to both the
					// property's BinaryData and the column. The active editors are then refreshed
					// and reset so the cell and vgrDS show the stored bytes.
					TubeProUI.frmMain.self.LaunchFileAttachment(fileAttachment2, bSilentLaunch: true);
					customProperty3.BinaryData = fileAttachment2.WriteToByteArray();
					_dataSource.SetColumnValue(customProperty3.Name, customProperty3.BinaryData);
					grdData.MainView.ActiveEditor.Refresh();
					grdData.MainView.ActiveEditor.Reset();
					grdData.MainView.UpdateCurrentRow();
					SetActiveDSRecord(_dataSource);
					vgrDS.RefreshDataSource();
					vgrDS.ActiveEditor.Reset();
				}
			}
			catch
			{
			}
		}

		private void btnPRAttachment_Click(object sender, EventArgs e)
		{
			try
			{
				// Unlike the data source attachment handler, this works only on the property
				// behind pr_currentRow, keeping the file in its BinaryData and not in any table
				// column.
				GUI.CustomProperty customProperty = (GUI.CustomProperty)pr_currentRow.Tag;
				DevExpress.XtraEditors.Controls.ButtonPressedEventArgs buttonPressedEventArgs = (DevExpress.XtraEditors.Controls.ButtonPressedEventArgs)e;
				if (buttonPressedEventArgs.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
				{
					cdlOpen.Filter = "All files (*.*)|*.*";
					cdlOpen.FileName = "";
					cdlOpen.Title = "Select File";
					if (cdlOpen.ShowDialog() == DialogResult.OK)
					{
						GUI.FileAttachment fileAttachment = new GUI.FileAttachment(null);
						fileAttachment.LoadOriginalFile(cdlOpen.FileName);
						customProperty.BinaryData = fileAttachment.WriteToByteArray();
					}
				}
				else if (buttonPressedEventArgs.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
				{
					if (MessageBox.Show("Clear attachement?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						customProperty.BinaryData = null;
					}
				}
				else if (buttonPressedEventArgs.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
				{
					GUI.FileAttachment fileAttachment2 = new GUI.FileAttachment(null);
					fileAttachment2.ReadFromByteArray(customProperty.BinaryData);
					TubeProUI.frmMain.self.LaunchFileAttachment(fileAttachment2, bSilentLaunch: true);
					// The attachment is serialized again after launch, so BinaryData is replaced
					// by whatever the launched attachment now holds.
					customProperty.BinaryData = fileAttachment2.WriteToByteArray();
				}
			}
			catch
			{
			}
		}

		private void btnJointDS_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				frmDSJoin frmDSJoin = new frmDSJoin();
				if (frmDSJoin.ShowDialog() == DialogResult.OK)
				{
					// A join that fails gives null, and nothing is added to the project.
					Classes.Objects.DataSource dataSource = new Utility().MergeDataSources(frmDSJoin.NewName, frmDSJoin.Merge, frmDSJoin.PrimarySource, frmDSJoin.SecondarySource, frmDSJoin.SkipExact, frmDSJoin.SkipSimilar);
					if (dataSource == null) return;
					// The project's AddDataSource result replaces the local reference, and later
					// steps use the instance the project holds.
					dataSource = Globals.Project.AddDataSource(dataSource);
					// The name from the dialog is applied only when it is not empty; otherwise the
					// merged source keeps the name it was given.
					if (frmDSJoin.NewName != "")
					{
						dataSource.Name = frmDSJoin.NewName;
					}
					// Clearing the binding and the columns first makes the grid rebuild its
					// columns from the bound table instead of keeping the old ones.
					grdData.DataSource = null;
					gridView1.Columns.Clear();
					grdData.MainView = gridView1;
					grdData.DataSource = DataSource.dataTable;
					_dataSource.SetHiddenColumnTags(gridView1);
					_dataSource.LoadColumnFormat(gridView1);
					_dataSource.RestoreHiddenColumnTags(gridView1);
					// Focusing column 0 throws when the grid has no columns, which the catch
					// absorbs before the tree and list are reloaded.
					gridView1.FocusedColumn = gridView1.Columns[0];
					IO.pr_loadTreeNodes(tvFields, false, false);
					InitializeDataSources(Globals.Project);
					if (dataSource != null)
					{
						// Assigning DataSource switches the editor to the merged source; the
						// fallback picks the project's first data source.
						DataSource = dataSource;
					}
					else
					{
						DataSource = (RENREDOR.Classes.Objects.DataSource)Globals.Project.DataSources[0];
					}
				}
			}
			catch
			{
			}
		}

		private void vgrMain_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				GUI.CustomProperty customProperty = (GUI.CustomProperty)pr_currentRow.Tag;
				// Read-only bound properties cannot be edited, except a BoundDataSourceSelector,
				// which stays editable so its selection can still change.
				if (customProperty.BoundType == GUI.CustomProperty.BoundTypeConstants.ReadOnly && customProperty.Type != GUI.CustomProperty.PropertyType.BoundDataSourceSelector)
				{
					e.Cancel = true;
				}
			}
			catch
			{
			}
		}

		private void btnFindDuplicates_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				RENREDOR.Forms.Editors.DataSourceEdit.frmFindDuplicates frmFindDuplicates = new RENREDOR.Forms.Editors.DataSourceEdit.frmFindDuplicates();
				frmFindDuplicates.Initialize(DataSource);
				if (frmFindDuplicates.ShowDialog() == DialogResult.OK)
				{
					// The selection is cleared first so that only the rows found this time end up
					// selected.
					gridView1.ClearSelection();
					Utility utility = new Utility();
					// The dialog's ExactMatch is negated before it is passed on, so an unchecked
					// exact match asks for similar records. Each returned value is used as a grid
					// row handle.
					int[] duplicateRowHandles = utility.ListDuplicateRecords(DataSource, frmFindDuplicates.IncludedColumns, !frmFindDuplicates.ExactMatch).ToArray();
					foreach (int rowHandle in duplicateRowHandles)
					{
						gridView1.SelectRow(rowHandle);
					}
				}
			}
			catch
			{
			}
		}

		private void btnSearch_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				frmSearch frmSearch = new frmSearch();
				frmSearch.Initialize(DataSource);
				if (frmSearch.ShowDialog() == DialogResult.OK)
				{
					gridView1.ClearSelection();
					Utility utility = new Utility();
					// Search and replace share one call: DoReplace decides whether matches are
					// also replaced with ReplaceString, and found rows are selected the same way
					// as duplicates.
					int[] foundRowHandles = utility.ListSearchRecords(DataSource, frmSearch.SearchString, frmSearch.ReplaceString, frmSearch.IncludedColumns, !frmSearch.ExactMatch, frmSearch.DoReplace).ToArray();
					foreach (int rowHandle in foundRowHandles)
					{
						gridView1.SelectRow(rowHandle);
					}
				}
			}
			catch
			{
			}
		}

		private void loadColList()
		{
			try
			{
				lstCols.Items.Clear();
				foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridView1.Columns)
				{
					// Field names are upper-cased to find their property, and columns whose
					// property is Hidden never appear in the chooser list. A field with no
					// matching property throws, which ends the fill at that column.
					if (!DataSource.dataStructure.DataProperties.CustomProperties[column.FieldName.ToUpper()].Hidden)
					{
						// Each item is checked when its column is currently visible.
						lstCols.Items.Add(column.GetCaption(), column.Visible);
					}
				}
			}
			catch
			{
			}
		}

		private void lstCols_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
		{
			try
			{
				// _cancelEvents is raised while columns change and is reset on both the normal and
				// the failing path.
				_cancelEvents = true;
				// The caption with spaces removed is taken as the field name: caption "Part
				// Number" matches field "PartNumber". A caption that differs in other ways matches
				// no column.
				string fieldName = lstCols.Items[e.Index].Value.ToString().Replace(" ", "");
				foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridView1.Columns)
				{
					if (column.FieldName == fieldName)
					{
						column.Visible = e.State == CheckState.Checked;
						DataSource.dataStructure.DataProperties.CustomProperties[column.FieldName.ToUpper()].Visible = column.Visible;
						// A hidden column has VisibleIndex -1, so only a column being shown gets
						// its index stored and its table column moved to the same ordinal.
						if (column.VisibleIndex != -1)
						{
							DataSource.dataStructure.DataProperties.CustomProperties[column.FieldName.ToUpper()].Index = column.VisibleIndex;
							DataSource.dataTable.Columns[column.FieldName.ToUpper()].SetOrdinal(column.VisibleIndex);
						}
						// The report image is marked out of date after any visibility change.
						DataSource.ReportImageUpToDate = false;
						break;
					}
				}
				updateDSRowCaptions();
				_cancelEvents = false;
			}
			catch
			{
				_cancelEvents = false;
			}
		}

		private void barImportJSON_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Every import item except the REST one appends; otherwise the data is replaced.
				bool append = e.Item != btnDataSourceImportREST;
				// The prompt starts from the URL last stored on the source. A cancel or an empty
				// entry loads nothing.
				InputBoxResult inputBoxResult = InputBox.Show("Enter URL:", "Load JSON Web Service", DataSource.BaseProperties.CustomProperty("JSON Request URL", bAdd: true).Value);
				if (inputBoxResult.ReturnCode == DialogResult.OK && inputBoxResult.Text != "")
				{
					loadJSONData(inputBoxResult.Text, append);
				}
			}
			catch
			{
			}
		}

		private void loadJSONData(string url, bool append)
		{
			try
			{
				IO.CollectActiveScreen(vgrDoc, 0);
				ImportStructure importStructure = new ImportStructure();
				importStructure.BaseProperties.CustomProperty("Structure Type", bAdd: true).Value = "JSON";
				importStructure.DataFilename = url;
				// The URL is saved on the source before import, so the next prompt defaults to it
				// even if the import fails.
				DataSource.BaseProperties.CustomProperty("JSON Request URL", bAdd: true).Value = url;
				// The import action is Append or Replace, set by the append flag.
				DataSource.ImportAndMergeDataFile(importStructure, append ? RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Append : RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Replace);
				// Unbinding and clearing the columns before rebinding makes the grid pick up any
				// columns the import added.
				grdData.DataSource = null;
				gridView1.Columns.Clear();
				grdData.MainView = gridView1;
				grdData.DataSource = DataSource.dataTable;
				DataSource.LoadColumnFormat(gridView1);
			}
			catch
			{
			}
		}

		private void rcMain_Click(object sender, EventArgs e)
		{
		}

		private void addAsPointSeriesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			addPointSeries();
		}

		private void createNewPointChartToolStripMenuItem_Click(object sender, EventArgs e)
		{
			newPointChart();
		}

		private void popCols_Paint(object sender, PaintEventArgs e)
		{
		}

		private void btnRelationManager_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// The relations dialog is modal, and the grid is reloaded whatever the dialog
				// returns.
				new RENREDOR.Forms.DataSources.frmRelations().ShowDialog();
				reloadDataSource();
			}
			catch
			{
			}
		}

		private void reloadDataSource()
		{
			try
			{
				grdData.DataSource = null;
				gridView1.Columns.Clear();
				grdData.MainView = gridView1;
				grdData.DataSource = DataSource.dataTable;
				DataSource.LoadColumnFormat(gridView1);
			}
			catch
			{
			}
		}

		private void btnMacroManager_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				new frmMacroManager().ShowDialog();
				// The field tree is rebuilt after the macro manager closes so it lists the current
				// macros.
				IO.pr_loadTreeNodes(tvFields, false, false);
			}
			catch
			{
			}
		}

		private void btnConfigCommon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				RENREDOR.Forms.DataSources.SharedData.frmSharedSetFile frmSharedSetFile = new RENREDOR.Forms.DataSources.SharedData.frmSharedSetFile();
				if (frmSharedSetFile.ShowDialog() == DialogResult.OK)
				{
					// Only on OK is the project's shared data store replaced with one opened on
					// the chosen database file.
					Globals.Project.SharedData = new RENREDOR.Classes.Objects.DataSources.SerializedDataShare(frmSharedSetFile.DatabaseFile);
				}
			}
			catch
			{
			}
		}

		private void lstCols_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Snapshots each column's visibility keyed by field name, for restoreColumns to put back.
		/// Add throws if two columns share a field name.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, bool> setColumns(DevExpress.XtraGrid.Views.Grid.GridView gv)
		{
			System.Collections.Generic.Dictionary<string, bool> dictionary = new System.Collections.Generic.Dictionary<string, bool>();
			foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridView1.Columns)
			{
				dictionary.Add(column.FieldName, column.Visible);
			}
			return dictionary;
		}

		private void restoreColumns(DevExpress.XtraGrid.Views.Grid.GridView gv, System.Collections.Generic.Dictionary<string, bool> visCols)
		{
			// Each current column must have an entry in the snapshot; a column added since throws
			// KeyNotFoundException, which is not caught here.
			foreach (DevExpress.XtraGrid.Columns.GridColumn column in gridView1.Columns)
			{
				column.Visible = visCols[column.FieldName];
			}
		}

		private void vgrMain_CustomDrawRowValueCell(object sender, DevExpress.XtraVerticalGrid.Events.CustomDrawRowValueCellEventArgs e)
		{
			try
			{
				// Rows without a CustomProperty tag are drawn unchanged.
				GUI.CustomProperty customProperty = (GUI.CustomProperty)e.Row.Tag;
				if (customProperty != null)
				{
					switch (customProperty.Type)
					{
					case GUI.CustomProperty.PropertyType.Number:
						// Blank cells keep their text. A format ending in "%" appends a percent
						// sign to the raw value, so 12 shows "12%" and is not scaled. A format
						// starting with "$" prefixes it, so 5 shows "$5". Any other non-empty
						// format goes through string.Format, so 3.14159 with "0.00" shows "3.14".
						if (e.CellText.Trim() != "")
						{
							if (customProperty.NumberFormat.EndsWith("%"))
							{
								e.CellText = e.CellValue + "%";
							}
							else if (customProperty.NumberFormat.StartsWith("$"))
							{
								e.CellText = "$" + e.CellValue;
							}
							else if (customProperty.NumberFormat != "")
							{
								e.CellText = string.Format("{0:" + customProperty.NumberFormat + "}", e.CellValue);
							}
						}
						break;
					case GUI.CustomProperty.PropertyType.Date:
						if (e.CellText.Trim() != "")
						{
							// The cell text is parsed with the current culture; text that does not
							// parse throws and leaves the cell as drawn.
							DateTime dateTime3 = DateTime.Parse(e.CellText);
							if (customProperty.NumberFormat == null || customProperty.NumberFormat == "")
							{
								// For dates the formatted result is written into the row's value,
								// not only the drawn text; with no format the short date pattern
								// "d" is used.
								e.Row.Properties.Value = string.Format("{0:d}", dateTime3);
							}
							else
							{
								e.Row.Properties.Value = string.Format("{0:" + customProperty.NumberFormat + "}", dateTime3);
							}
						}
						break;
					case GUI.CustomProperty.PropertyType.DateTime:
						if (e.CellText != "")
						{
							DateTime dateTime = DateTime.Parse(e.CellText);
							if (customProperty.NumberFormat == null || customProperty.NumberFormat == "")
							{
								// Without a format, DateTime values use the general pattern "g",
								// short date plus short time.
								e.Row.Properties.Value = string.Format("{0:g}", dateTime);
							}
							else
							{
								e.Row.Properties.Value = string.Format("{0:" + customProperty.NumberFormat + "}", dateTime);
							}
						}
						break;
					case GUI.CustomProperty.PropertyType.Time:
						if (e.CellText != "")
						{
							DateTime dateTime2 = DateTime.Parse(e.CellText);
							if (customProperty.NumberFormat == null || customProperty.NumberFormat == "")
							{
								// Without a format, Time values use the short time pattern "t".
								e.Row.Properties.Value = string.Format("{0:t}", dateTime2);
							}
							else
							{
								e.Row.Properties.Value = string.Format("{0:" + customProperty.NumberFormat + "}", dateTime2);
							}
						}
						break;
					case GUI.CustomProperty.PropertyType.BoundDataSourceSelector:
						// The selector row always shows the property's selected caption in blue,
						// whatever value the row held.
						e.Row.Properties.Value = customProperty.BoundSelectedCaption;
						e.Row.Appearance.ForeColor = System.Drawing.Color.DodgerBlue;
						break;
					}
				}
			}
			catch
			{
			}
		}
	}
}
