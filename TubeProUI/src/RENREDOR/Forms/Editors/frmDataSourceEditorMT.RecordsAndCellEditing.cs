/*
 * Implements record and cell editing for the data source editor form: a column property dialog,
 * adding, duplicating and removing rows, keeping the data source's active record in step with grid
 * focus, choosing a cell editor from each column's property type, and starting bar or line charts
 * from the selected column. Column and row edits go to the data source first; then the grid and
 * the vertical grid are rebound to its table and column formats are reloaded. The form's
 * _cancelEvents flag is raised during rebuilds so that column and focus handlers do not write
 * changes back while the grid is rebuilt. activeCustomProperty and currentRowIndex are set when a
 * cell editor is chosen, and later handlers such as pr_SelectedIndexChanged read them.
 */
using RENREDOR.Classes.Objects;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using GUI;
using GUI.Elements;
using RENREDOR.Classes.Reporting;
using RENREDOR.Forms.DataSources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using TubeProUI;

namespace RENREDOR.Forms.Editors
{
	public partial class frmDataSourceEditorMT : XtraForm
	{
		/// <summary>
		/// Opens the column property dialog for the focused column and applies whatever changed
		/// when the user presses OK. The steps are: insert a file name column if requested, rename,
		/// rebind, change the type, recalculate, then rebuild both grids. When condFormat is true,
		/// the dialog opens on its second tab.
		/// </summary>
		private void EditDataColumn(bool condFormat = false)
		{
			try
			{
				string text = gridView1.FocusedColumn.FieldName;
				frmCustomProperty frmCustomProperty = new frmCustomProperty();
				// The property is looked up by the focused column's field name, so a grid with no
				// focused column throws here and the method ends without a dialog.
				GUI.CustomProperty customProperty = DataSource.dataStructure.DataProperties.CustomProperty(text);
				// Once the table holds rows, the dialog is given the current type so it can
				// restrict type changes on existing data.
				if (_dataSource.dataTable.Rows.Count > 0)
				{
					frmCustomProperty.LimitDataTypeChange(false, customProperty.Type);
				}
				frmCustomProperty.DataSource = DataSource;
				frmCustomProperty.DialogCaption = "Edit Column";
				// Name, bindings and type are copied before the dialog opens, so the values
				// returned after OK can be compared with them.
				string name = customProperty.Name;
				string boundColumnNames = customProperty.BoundColumnNames;
				string boundDataSourceName = customProperty.BoundDataSourceName;
				frmCustomProperty.ProjectMacro = customProperty.BoundColumnName;
				frmCustomProperty.ProjectProperty = customProperty.BoundColumnName;
				GUI.CustomProperty.PropertyType type = customProperty.Type;
				frmCustomProperty.CustomProperty = customProperty;
				if (condFormat)
				{
					frmCustomProperty.SetTabIndex(1);
				}
				// The position is saved before the dialog, because the grid is rebuilt afterwards.
				// It is used both to insert the file name column and to focus the same place
				// again.
				int visibleIndex = gridView1.FocusedColumn.VisibleIndex;
				if (frmCustomProperty.ShowDialog() == DialogResult.OK)
				{
					customProperty = frmCustomProperty.CustomProperty;
					if (frmCustomProperty.PropertyAddFileName)
					{
						// For a column named Photo, a Text column named PhotoFilename is inserted
						// at the saved position.
						DataSource.InsertColumn(customProperty.Name + "Filename", visibleIndex, GUI.CustomProperty.PropertyType.Text);
					}
					// The rename runs before the binding and type updates, which receive the
					// property that already carries the new name.
					if (name != customProperty.Name)
					{
						DataSource.RenameColumn(name, customProperty.Name);
					}
					if (boundColumnNames != customProperty.BoundColumnNames || boundDataSourceName != customProperty.BoundDataSourceName)
					{
						DataSource.UpdateBoundColumns(customProperty);
					}
					if (type != customProperty.Type)
					{
						DataSource.UpdateColumnType(type, customProperty);
					}
					DataSource.DataChanged = true;
					DataSource.Calculate();
					// Clearing the binding and the columns makes the grid regenerate its columns
					// from the table. A renamed or inserted column then appears with its new field
					// name.
					grdData.DataSource = null;
					gridView1.Columns.Clear();
					grdData.MainView = gridView1;
					grdData.DataSource = DataSource.dataTable;
					// The hidden column tags are saved before LoadColumnFormat and restored after
					// it, so hidden columns keep their tags through the format reload.
					DataSource.SetHiddenColumnTags(gridView1);
					DataSource.LoadColumnFormat(gridView1);
					DataSource.RestoreHiddenColumnTags(gridView1);
					// Raised so that the visibility and caption changes below do not trigger
					// gridView1_ColumnPositionChanged, which would write column order back into
					// the table.
					_cancelEvents = true;
					foreach (GridColumn column in gridView1.Columns)
					{
						// Custom properties are keyed by the upper-case field name. A column is
						// shown only when its property is visible and not hidden.
						GUI.CustomProperty customProperty2 = DataSource.dataStructure.DataProperties.CustomProperties[column.FieldName.ToUpper()];
						column.Visible = (customProperty2.Visible && !customProperty2.Hidden);
						column.Caption = customProperty2.Caption;
					}
					gridView1.FocusedColumn = gridView1.Columns[visibleIndex];
					SetActiveDSRecord(DataSource);
					// The vertical grid is rebuilt inside BeginUpdate/EndUpdate so it repaints
					// once, after its rows are regenerated from the table.
					vgrDS.BeginUpdate();
					vgrDS.Rows.Clear();
					vgrDS.DataSource = null;
					vgrDS.DataSource = _dataSource.dataTable;
					vgrDS.EndUpdate();
					updateDSRowCaptions();
					loadColList();
				}
			}
			catch
			{
			}
			finally
			{
				// Runs after OK, Cancel or an exception, so the flag never stays raised.
				_cancelEvents = false;
			}
		}

		private void btnDataSourceFieldFormula_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Two buttons share this handler; only the conditional format button opens the dialog
			// on its formatting tab.
			EditDataColumn(e.Item == btnDataSourceCondFormat);
		}

		private void btnDataSourceRowAdd_ItemClick(object sender, ItemClickEventArgs e)
		{
			AddNewRecord(DataSource);
		}

		/// <summary>
		/// Adds a record in one of three ways. With duplicateCurrent, it copies the focused row.
		/// When a data row has focus, it inserts a blank row after it. Otherwise it appends through
		/// the grid's new row.
		/// </summary>
		private void AddNewRecord(DataSource DS, bool duplicateCurrent = false)
		{
			try
			{
				// Commits any cell still being edited, so that value is in the row before rows are
				// added or copied.
				gridView1.PostEditor();
				if (duplicateCurrent)
				{
					// The duplicate path works on DataSource, not on the DS argument, and passes
					// the row's ID so the copy can be related to its source.
					DataRow dataRow = gridView1.GetDataRow(gridView1.FocusedRowHandle);
					DataSource.AddAndDuplicateRow(dataRow, DataSource.RowID(dataRow));
					grdData.DataSource = DataSource.dataTable;
				}
				else if (gridView1.FocusedRowHandle >= 0)
				{
					DataRow row = DS.dataTable.NewRow();
					// The new row goes one position after the focused row's visible index; if the
					// focused row has visible index 3, the blank row is inserted at position 4.
					DS.dataTable.Rows.InsertAt(row, gridView1.GetVisibleIndex(gridView1.FocusedRowHandle) + 1);
					gridView1.ClearSelection();
				}
				else
				{
					// A negative handle means no data row has focus. Rows.Count is the index the
					// appended row will take: with 5 rows, the active index becomes 5.
					DS.ActiveRecordIndex = DS.dataTable.Rows.Count;
					gridView1.AddNewRow();
					gridView1.ClearSelection();
					// After AddNewRow, the last row is focused and selected, so that further
					// editing lands on the appended record.
					gridView1.FocusedRowHandle = gridView1.RowCount - 1;
					gridView1.SelectRow(gridView1.RowCount - 1);
				}
				if (_project != null)
				{
					_project.UpdateDataSourceConnection(_dataSource);
				}
				SetActiveDSRecord(_dataSource);
			}
			catch
			{
			}
		}

		private void btnDataSourceRowRemove_ItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				// Removes every row selected in the grid, not only the focused one, and only after
				// the user confirms.
				if (MessageBox.Show("Are you sure you want to remove the SELECTED row from the table?", "Remove Selected Row?", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					gridView1.DeleteSelectedRows();
					// Marks the report image as stale so it is produced again from the reduced
					// table.
					_dataSource.ReportImageUpToDate = false;
					if (_project != null)
					{
						_project.UpdateDataSourceConnection(_dataSource);
					}
				}
			}
			catch
			{
			}
		}

		private void btnDataSourceRowRemoveAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				if (MessageBox.Show("Are you sure you want to remove ALL rows in the table?", "Remove ALL Rows?", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// The flag stays raised while the table is emptied and both grids are rebound,
					// and is lowered on success or in the catch block.
					_cancelEvents = true;
					_dataSource.dataTable.Rows.Clear();
					// After the rows are cleared, AcceptChanges resets the table's change tracking
					// so no pending row states are left.
					_dataSource.dataTable.AcceptChanges();
					_dataSource.DataChanged = true;
					_dataSource.ReportImageUpToDate = false;
					_dataSource.ResetAutoIncFields();
					grdData.MainView = gridView1;
					grdData.DataSource = DataSource.dataTable;
					// The hidden column tags are kept around the format reload, as in
					// EditDataColumn, so the rebound grid keeps its column settings.
					_dataSource.SetHiddenColumnTags(gridView1);
					_dataSource.LoadColumnFormat(gridView1);
					_dataSource.RestoreHiddenColumnTags(gridView1);
					vgrDS.DataSource = _dataSource.dataTable;
					if (_project != null)
					{
						_project.UpdateDataSourceConnection(_dataSource);
					}
					_cancelEvents = false;
				}
			}
			catch
			{
				_cancelEvents = false;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Returns the grid's focused row handle, or -1 if reading it throws. Non-data rows such as
		/// the new item row also have negative handles.
		/// </summary>
		public int ActiveRecordHandle()
		{
			try
			{
				return gridView1.FocusedRowHandle;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Gives the field name of the first selected column. When nothing is selected, the index
		/// access throws and an empty string is returned.
		/// </summary>
		public string ActiveColumnName()
		{
			try
			{
				return selColumns[0].FieldName;
			}
			catch
			{
			}
			return "";
		}

		private void btnDataSourceWaveForm_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		/// <summary>
		/// Adds a chart in the main form, sets it up as a bar chart of the selected column, renders
		/// it, then opens the chart editor. Cancelling the editor removes the new chart again.
		/// </summary>
		private void btnDataSourceBarColumn_ItemClick(object sender, ItemClickEventArgs e)
		{
			DataSource dataSource = DataSource;
			string fieldName = ActiveColumnName();
			Chart chart = frmMain.self.AddNewChart();
			new ChartSetup().NewBarChart(chart, dataSource, fieldName);
			new CRT_ReportGenerator().CreateChart(chart, chart.RenderControl);
			editChart(chart, deleteIfCancel: true);
		}

		private void btnDataSourcePie_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		/// <summary>
		/// Same flow as the bar chart handler, but the new chart is set up as a line chart.
		/// </summary>
		private void btnDataSourceLine_ItemClick(object sender, ItemClickEventArgs e)
		{
			DataSource dataSource = DataSource;
			string fieldName = ActiveColumnName();
			Chart chart = frmMain.self.AddNewChart();
			new ChartSetup().NewLineChart(chart, dataSource, fieldName);
			new CRT_ReportGenerator().CreateChart(chart, chart.RenderControl);
			editChart(chart, deleteIfCancel: true);
		}

		private void mnuAddChartSeries_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		/// <summary>
		/// Opens the main form's legend editor, then refreshes the chart list whatever the user
		/// chose.
		/// </summary>
		private void editLegend(Legend legend, bool deleteIfCancel)
		{
			try
			{
				frmMain.self.EditLegend(legend);
				updateChartList();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Opens the chart editor flagged as started from this form. On any result other than OK
		/// with deleteIfCancel set, the chart is removed from the project's charts; the chart list
		/// is refreshed in both cases.
		/// </summary>
		private void editChart(Chart chart, bool deleteIfCancel)
		{
			try
			{
				frmChartEditor frmChartEditor = new frmChartEditor();
				frmChartEditor.OpenedFromDataSourceEditor = true;
				frmChartEditor.Chart = chart;
				if (frmChartEditor.ShowDialog() != DialogResult.OK && deleteIfCancel)
				{
					Globals.Project.Charts.Remove(chart);
				}
				updateChartList();
			}
			catch
			{
			}
		}

		private void btnDataSourcePie_ItemClick_1(object sender, ItemClickEventArgs e)
		{
		}

		/// <summary>
		/// Only real data rows (handle 0 or more) whose handle differs from the active index are
		/// copied into DataSource.ActiveRecordIndex. The flag is raised around SetActiveDSRecord
		/// and lowered again in the catch block.
		/// </summary>
		private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			try
			{
				if (DataSource.ActiveRecordIndex != gridView1.FocusedRowHandle && gridView1.FocusedRowHandle >= 0)
				{
					DataSource.ActiveRecordIndex = gridView1.FocusedRowHandle;
					_cancelEvents = true;
					SetActiveDSRecord(DataSource);
					_cancelEvents = false;
				}
			}
			catch
			{
				_cancelEvents = false;
			}
		}

		/// <summary>
		/// After the grid commits a row, the active record follows the focused row, but only for
		/// data row handles.
		/// </summary>
		private void gridView1_RowUpdated(object sender, RowObjectEventArgs e)
		{
			if (gridView1.FocusedRowHandle >= 0)
			{
				DataSource.ActiveRecordIndex = gridView1.FocusedRowHandle;
				SetActiveDSRecord(DataSource);
			}
		}

		/// <summary>
		/// Handles a committed cell edit. It returns early while the data source's own CancelEvents
		/// is set; otherwise it marks the data as changed, the report image as stale and the data
		/// as not current in the main report, then recalculates the active row from the edited
		/// column.
		/// </summary>
		private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			try
			{
				if (_dataSource.CancelEvents)
				{
					return;
				}
				_dataSource.DataChanged = true;
				_dataSource.ReportImageUpToDate = false;
				_dataSource.CurrentInMainReport = false;
				// Posts the editor before recalculating, so CalculateActiveRow sees the value just
				// typed.
				gridView1.PostEditor();
				_dataSource.CalculateActiveRow(gridView1.FocusedColumn.FieldName);
				// Writes go to SQL only when the project is not using its local DMS connection and
				// the data source's DMS Table property is exactly "Yes". The focused row is then
				// updated by its ID column, and the connection is closed afterwards.
				if (!_project.UsingLocalDMSConnection)
				{
					SqlConnection dmsConnection = _project.GetDmsConnection;
					if (_dataSource.BaseProperties.CustomProperty("DMS Table").Value == "Yes")
					{
						DataRow dataRow = gridView1.GetDataRow(gridView1.FocusedRowHandle);
						_dataSource.UpdateSQLRecordConnection(dmsConnection, dataRow, " WHERE ID=" + dataRow["ID"]);
						dmsConnection.Close();
					}
				}
				// Redraws the grid so values recalculated in other columns of the row become
				// visible.
				gridView1.RefreshData();
			}
			catch
			{
			}
		}

		/// <summary>
		/// When a column is dragged, each visible column's position is copied into its property
		/// Index and into the DataTable column's ordinal. Moving column B to the front gives it
		/// visible index 0 and ordinal 0. Columns with a visible index of -1 are skipped.
		/// </summary>
		private void gridView1_ColumnPositionChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (!_cancelEvents)
				{
					foreach (GridColumn column in gridView1.Columns)
					{
						if (column.VisibleIndex > -1)
						{
							DataSource.dataStructure.DataProperties.CustomProperties[column.FieldName.ToUpper()].Index = column.VisibleIndex;
							DataSource.dataTable.Columns[column.FieldName].SetOrdinal(column.VisibleIndex);
						}
					}
				}
				// The change flags are set even while events are suppressed, since the column
				// layout may have changed during the rebuild.
				_dataSource.ReportImageUpToDate = false;
				_dataSource.DataChanged = true;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Picks a new editor for each cell from its column's property type. The chosen property
		/// and row handle are stored for the editor's button, key and selection handlers. Types
		/// with no case keep the grid's default editor.
		/// </summary>
		private void gridView1_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
		{
			try
			{
				activeCustomProperty = DataSource.dataStructure.DataProperties.CustomProperty(e.Column.FieldName);
				currentRowIndex = e.RowHandle;
				_dataSource.ActiveRecordIndex = currentRowIndex;
				// Multi-image insert is enabled only while an Image cell is being edited.
				btnImageMultiInsert.Enabled = (activeCustomProperty.Type == GUI.CustomProperty.PropertyType.Image);
				switch (activeCustomProperty.Type)
				{
				case GUI.CustomProperty.PropertyType.Attachment:
				{
					RepositoryItemButtonEdit repositoryItemButtonEdit2 = new RepositoryItemButtonEdit();
					// All three buttons (load, clear, open) raise the same ButtonClick handler,
					// which must tell them apart by the button clicked.
					repositoryItemButtonEdit2.ButtonClick += btnDSAttachment_Click;
					repositoryItemButtonEdit2.Buttons[0].ToolTip = "Load Attachment";
					EditorButton editorButton = new EditorButton(ButtonPredefines.Delete);
					editorButton.ToolTip = "Clear Attachment";
					repositoryItemButtonEdit2.Buttons.Add(editorButton);
					editorButton = new EditorButton(ButtonPredefines.Glyph);
					editorButton.Caption = "Open";
					editorButton.ToolTip = "Open Attachment";
					repositoryItemButtonEdit2.Buttons.Add(editorButton);
					e.RepositoryItem = repositoryItemButtonEdit2;
					repositoryItemButtonEdit2.CustomDisplayText += ed_CustomDisplayText;
					break;
				}
				case GUI.CustomProperty.PropertyType.Image:
				{
					RepositoryItemImageEdit repositoryItemImageEdit = new RepositoryItemImageEdit();
					EditorButton editorButton = new EditorButton(ButtonPredefines.Ellipsis);
					editorButton.Caption = "...";
					editorButton.ToolTip = "Browse for image";
					repositoryItemImageEdit.Buttons.Add(editorButton);
					// Both handlers are attached to the same ButtonClick event, so each runs for
					// every button click on the image editor.
					repositoryItemImageEdit.ButtonClick += btn_Click;
					repositoryItemImageEdit.PopupSizeable = true;
					repositoryItemImageEdit.AutoHeight = true;
					repositoryItemImageEdit.SizeMode = PictureSizeMode.Squeeze;
					editorButton = new EditorButton(ButtonPredefines.Glyph);
					editorButton.Caption = "Edit";
					editorButton.ToolTip = "Edit image";
					repositoryItemImageEdit.Buttons.Add(editorButton);
					repositoryItemImageEdit.ButtonClick += btnImgEdit_Click;
					e.RepositoryItem = repositoryItemImageEdit;
					// Refreshes the image preview for the cell that is now being edited.
					setPreviewImage();
					break;
				}
				case GUI.CustomProperty.PropertyType.Calculator:
				{
					RepositoryItemCalcEdit repositoryItemCalcEdit = new RepositoryItemCalcEdit();
					repositoryItemCalcEdit.Mask.MaskType = MaskType.Numeric;
					// Turning off the mouse wheel keeps scrolling over the cell from changing the
					// number.
					repositoryItemCalcEdit.AllowMouseWheel = false;
					e.RepositoryItem = repositoryItemCalcEdit;
					break;
				}
				case GUI.CustomProperty.PropertyType.Number:
				case GUI.CustomProperty.PropertyType.Formula:
				{
					RepositoryItemTextEdit repositoryItemTextEdit = new RepositoryItemTextEdit();
					// Number and Formula cells share this numeric text editor; pressing Enter
					// commits the value through pr_ActiveEditKeyDown.
					repositoryItemTextEdit.KeyDown += pr_ActiveEditKeyDown;
					repositoryItemTextEdit.Mask.MaskType = MaskType.Numeric;
					repositoryItemTextEdit.AllowMouseWheel = false;
					e.RepositoryItem = repositoryItemTextEdit;
					break;
				}
				case GUI.CustomProperty.PropertyType.Text:
				{
					RepositoryItemButtonEdit repositoryItemButtonEdit = new RepositoryItemButtonEdit();
					repositoryItemButtonEdit.ButtonClick += pr_ActiveEditButtonClicked;
					repositoryItemButtonEdit.KeyDown += pr_ActiveEditKeyDown;
					repositoryItemButtonEdit.Mask.MaskType = MaskType.None;
					e.RepositoryItem = repositoryItemButtonEdit;
					// Cells whose text contains an RTF header hide the inline text box, so raw RTF
					// markup is not edited directly; the button stays available.
					if (e.CellValue.ToString().Contains("{\\rtf"))
					{
						repositoryItemButtonEdit.TextEditStyle = TextEditStyles.HideTextEditor;
					}
					break;
				}
				case GUI.CustomProperty.PropertyType.Hyperlink:
				{
					RepositoryItemButtonEdit repositoryItemButtonEdit = new RepositoryItemButtonEdit();
					repositoryItemButtonEdit.ButtonClick += pr_ActiveEditButtonClicked;
					repositoryItemButtonEdit.Mask.MaskType = MaskType.None;
					repositoryItemButtonEdit.Buttons[0].ToolTip = "Click to open.";
					e.RepositoryItem = repositoryItemButtonEdit;
					break;
				}
				case GUI.CustomProperty.PropertyType.List:
				case GUI.CustomProperty.PropertyType.YesNo:
				{
					RepositoryItemComboBox repositoryItemComboBox = new RepositoryItemComboBox();
					IO.loadRowListItems(activeCustomProperty, repositoryItemComboBox);
					e.RepositoryItem = repositoryItemComboBox;
					break;
				}
				case GUI.CustomProperty.PropertyType.AutoList:
				{
					RepositoryItemComboBox repositoryItemComboBox = new RepositoryItemComboBox();
					repositoryItemComboBox.KeyDown += pr_ActiveEditKeyDown;
					List<string> list = new List<string>();
					// Offers the column's existing values once each: values A, B, A give the items
					// A, B.
					foreach (string item in DataSource.GetColumnValues(activeCustomProperty.Name, false))
					{
						if (!list.Contains(item))
						{
							list.Add(item);
						}
					}
					repositoryItemComboBox.Items.AddRange(list);
					e.RepositoryItem = repositoryItemComboBox;
					break;
				}
				case GUI.CustomProperty.PropertyType.MultiSelectList:
				{
					RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit = new RepositoryItemCheckedComboBoxEdit();
					IO.loadRowListItems(activeCustomProperty, repositoryItemCheckedComboBoxEdit);
					e.RepositoryItem = repositoryItemCheckedComboBoxEdit;
					break;
				}
				case GUI.CustomProperty.PropertyType.Date:
				{
					RepositoryItemDateEdit repositoryItemDateEdit2 = new RepositoryItemDateEdit();
					// "d" is the short date format, used for the editor mask and also for the
					// column's display, so the cell shows the same text it accepts.
					string editMask2 = "d";
					repositoryItemDateEdit2.EditMask = editMask2;
					repositoryItemDateEdit2.Mask.UseMaskAsDisplayFormat = true;
					repositoryItemDateEdit2.EditFormat.FormatString = editMask2;
					repositoryItemDateEdit2.DisplayFormat.FormatString = editMask2;
					repositoryItemDateEdit2.Validating += Dte_Validating;
					e.Column.DisplayFormat.FormatString = repositoryItemDateEdit2.EditMask;
					e.Column.DisplayFormat.FormatType = FormatType.DateTime;
					e.RepositoryItem = repositoryItemDateEdit2;
					break;
				}
				case GUI.CustomProperty.PropertyType.DateTime:
				{
					RepositoryItemDateEdit repositoryItemDateEdit = new RepositoryItemDateEdit();
					// "g" is the general date with short time; calendar date and time editing are
					// both enabled.
					string editMask = "g";
					repositoryItemDateEdit.EditMask = editMask;
					repositoryItemDateEdit.Mask.UseMaskAsDisplayFormat = true;
					repositoryItemDateEdit.DisplayFormat.FormatString = editMask;
					repositoryItemDateEdit.EditFormat.FormatString = editMask;
					repositoryItemDateEdit.CalendarTimeEditing = DefaultBoolean.True;
					repositoryItemDateEdit.CalendarDateEditing = true;
					repositoryItemDateEdit.Validating += Dte_Validating;
					e.Column.DisplayFormat.FormatString = repositoryItemDateEdit.EditMask;
					e.Column.DisplayFormat.FormatType = FormatType.DateTime;
					e.RepositoryItem = repositoryItemDateEdit;
					break;
				}
				case GUI.CustomProperty.PropertyType.Time:
				{
					RepositoryItemTimeEdit repositoryItemTimeEdit = new RepositoryItemTimeEdit();
					// "t" is the short time format, applied to the editor and to the column
					// display.
					string editMask = "t";
					repositoryItemTimeEdit.EditMask = editMask;
					repositoryItemTimeEdit.Mask.UseMaskAsDisplayFormat = true;
					repositoryItemTimeEdit.DisplayFormat.FormatString = editMask;
					repositoryItemTimeEdit.EditFormat.FormatString = editMask;
					e.Column.DisplayFormat.FormatType = FormatType.DateTime;
					e.Column.DisplayFormat.FormatString = repositoryItemTimeEdit.EditMask;
					e.RepositoryItem = repositoryItemTimeEdit;
					break;
				}
				case GUI.CustomProperty.PropertyType.DataSourceColumnList:
				{
					RepositoryItemComboBox repositoryItemComboBox = new RepositoryItemComboBox();
					IO.loadRowListItems(activeCustomProperty, repositoryItemComboBox);
					e.RepositoryItem = repositoryItemComboBox;
					break;
				}
				case GUI.CustomProperty.PropertyType.BoundDataSourceSelector:
					// The search lookup is set up only when the bound data source exists in the
					// project; otherwise no editor is chosen in this case.
					if (Globals.Project.DataSource(activeCustomProperty.BoundDataSourceName) != null)
					{
						RepositoryItemSearchLookUpEdit repositoryItemSearchLookUpEdit = IO.loadSearchGridRowListItems(activeCustomProperty, "");
						repositoryItemSearchLookUpEdit.View.RowClick += View_RowClickDS;
						repositoryItemSearchLookUpEdit.ParseEditValue += repositoryItemComboBox_ParseEditValue;
						e.RepositoryItem = repositoryItemSearchLookUpEdit;
					}
					break;
				}
				// Whichever editor was chosen becomes read-only when its column property is
				// disabled.
				e.RepositoryItem.ReadOnly = !activeCustomProperty.Enabled;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Copies the typed text into EditValue on validation, so a date typed without using the
		/// calendar is parsed as the value.
		/// </summary>
		private void Dte_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				((DateEdit)sender).EditValue = ((DateEdit)sender).Text;
			}
			catch
			{
			}
		}

		private void gridView1_DoubleClick(object sender, System.EventArgs e)
		{
		}

		public void SetActiveDSRecord(DataSource o)
		{
		}

		/// <summary>
		/// Only bound data source selectors react. The chosen index becomes the bound record index
		/// for the focused row, and the fields bound to that record are loaded into the grid row.
		/// </summary>
		private void pr_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ComboBoxEdit comboBoxEdit = (ComboBoxEdit)sender;
				GUI.CustomProperty.PropertyType type = activeCustomProperty.Type;
				if (type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector)
				{
					activeCustomProperty.BoundRecordIndex = comboBoxEdit.SelectedIndex;
					DataSource.SetBoundRecordIndex(activeCustomProperty, gridView1.FocusedRowHandle, activeCustomProperty.BoundRecordIndex);
					IO.LoadBoundFields(DataSource, activeCustomProperty, gridView1.FocusedRowHandle, gridView1);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Enter commits the editor value and then the whole row, which raises the grid's row
		/// update handling.
		/// </summary>
		private void pr_ActiveEditKeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Return)
				{
					gridView1.PostEditor();
					gridView1.UpdateCurrentRow();
				}
			}
			catch
			{
			}
		}

		private void btnChartList_ItemClick(object sender, ItemClickEventArgs e)
		{
		}
	}
}
