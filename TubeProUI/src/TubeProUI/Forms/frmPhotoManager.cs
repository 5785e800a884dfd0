using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraLayout;
using RENREDOR.Classes;
using RENREDOR.Classes.Static;
using RENREDOR.Forms.Editors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TubeProUI.DataSources;
using TubeProForms;

namespace TubeProUI.Forms
{
	public class frmPhotoManager : DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// The group being edited, set through DataSource and cleared only when the last group is
		/// removed. Nearly every handler reads it without a null check, so a group must be assigned
		/// before the form is used.
		/// </summary>
		private PhotoGroup _dataSource;

		/// <summary>
		/// Helper that fills the item lists of the list and multi-select editors created in
		/// gridView1_CustomRowCellEditForEditing.
		/// </summary>
		private GUI.IO IO = new GUI.IO();

		/// <summary>
		/// After assignment this refers to the group's own RenderControl rather than a designer
		/// control, and its MainView commits column writes through UpdateCurrentRow.
		/// </summary>
		private DevExpress.XtraGrid.GridControl grdData;

		/// <summary>
		/// The group's first grid view. Its focus drives ActiveRecordIndex, and Remove and
		/// Duplicate act on its rows.
		/// </summary>
		private GridView gridView1;

		/// <summary>
		/// Column property of the cell whose editor was last created. The editor button handlers
		/// and loadImage read it later, so they write to that column and not to a fixed one.
		/// </summary>
		private GUI.CustomProperty activeCustomProperty;

		/// <summary>
		/// Raised while a row change or an edit is being applied, so that the caption, description
		/// and image change handlers can tell these changes from user input.
		/// </summary>
		private bool _cancelEvents;

		/// <summary>
		/// Row handle of the cell whose editor was last created. It is used to restore
		/// ActiveRecordIndex before image and attachment edits.
		/// </summary>
		private int currentRowIndex;

		private DevExpress.XtraEditors.VScrollBar vScrollBar1;

		/// <summary>
		/// Card view layout info cached by SetViewInfo. PanCardAreaCore pans through it, so it
		/// holds whatever the last UpdateScrollBar fetched after the form was shown.
		/// </summary>
		private LayoutViewInfo viewInfo;

		/// <summary>
		/// This is the number of pixels the card area moves per scroll-bar unit. UpdateScrollBar
		/// divides the overflow by it and PanCardAreaCore multiplies by it, so both must use the
		/// same value. For example, an overflow of 300 px with a 17 px scroll bar gives 300 + 17 +
		/// 4 = 321, and ceil(321 / 3) + 2 = 109, so Maximum is 109.
		/// </summary>
		private int step = 3;

		/// <summary>
		/// Set in OnShown. Until then UpdateScrollBar does nothing.
		/// </summary>
		private bool wasShown;

		/// <summary>
		/// Designer container for components such as the dock manager and binding source, which are
		/// disposed with the form.
		/// </summary>
		private IContainer components;

		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;

		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;

		private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;

		private DevExpress.XtraBars.BarButtonItem btnNew;

		private DevExpress.XtraBars.BarButtonItem btnOpen;

		private DevExpress.XtraBars.BarButtonItem btnSave;

		private DevExpress.XtraBars.BarButtonItem btnRename;

		private DevExpress.XtraBars.BarButtonItem btnDeleteGroup;

		private DevExpress.XtraBars.BarButtonItem btnExport;

		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;

		private DevExpress.XtraBars.BarButtonItem btnAddPhoto;

		private DevExpress.XtraBars.BarButtonItem btnExportPhoto;

		private DevExpress.XtraBars.BarButtonItem btnDeletePhoto;

		private DevExpress.XtraBars.BarButtonItem btnEditPhoto;

		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;

		private Panel panel1;

		private DevExpress.XtraEditors.SimpleButton btnCancel;

		private TabControl tbMain;

		private TabPage tpgDetail;

		private TabPage tpgList;

		private TableLayoutPanel tableLayoutPanel1;

		private DevExpress.XtraBars.BarButtonItem btnBatchAdd;

		private DevExpress.XtraBars.BarButtonItem btnEditReportTemplate;

		private DevExpress.XtraBars.BarButtonItem btnPreviewReport;

		private DevExpress.XtraBars.BarButtonItem btnDuplicate;

		/// <summary>
		/// Open dialog shared by all load actions. Each handler sets the filter, title and options
		/// it needs, and any option it leaves alone keeps the value from the previous use.
		/// </summary>
		private OpenFileDialog cdlOpen;

		/// <summary>
		/// Save dialog shared by group save, photo export and layout template save. Each of these
		/// handlers sets it up afresh in the same way.
		/// </summary>
		private SaveFileDialog cdlSave;

		private DevExpress.XtraBars.BarButtonItem btnImageProperties;

		private BindingSource photoGroupBindingSource;

		private DevExpress.XtraBars.BarButtonItem btnImageNext;

		private DevExpress.XtraBars.BarButtonItem btnImagePrev;

		private DevExpress.XtraBars.BarButtonItem btnImageUp;

		private DevExpress.XtraBars.BarButtonItem btnImageDown;

		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;

		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;

		private DevExpress.XtraBars.BarButtonItem btnImagePreview;

		private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage3;

		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;

		private DevExpress.XtraBars.Docking.DockManager dockManager1;

		/// <summary>
		/// Floating dock panel that starts hidden and is shown by Photo Preview. picPreview inside
		/// it shows the active row's photo.
		/// </summary>
		private DevExpress.XtraBars.Docking.DockPanel dpPreview;

		private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;

		private PictureBox picPreview;

		private DevExpress.XtraEditors.SimpleButton btnOK;

		private DevExpress.XtraBars.BarButtonItem btnReportCustomize;

		/// <summary>
		/// Detail grid whose card view lvDetail is bound to the same data table as the list, so
		/// edits made in either appear in both.
		/// </summary>
		private DevExpress.XtraGrid.GridControl grdDetail;

		private LayoutView lvDetail;

		private LayoutViewColumn colPhotoIndex;

		private LayoutViewColumn colPhotoCaption;

		private LayoutViewColumn colPhotoDescription;

		private LayoutViewColumn colPhotoFileName;

		private LayoutViewColumn colPhotoImage;

		private RepositoryItemMemoEdit repositoryItemMemoEdit1;

		private RepositoryItemImageEdit repositoryItemImageEdit1;

		private RepositoryItemPictureEdit repositoryItemPictureEdit1;

		private RepositoryItemImageEdit repositoryItemImageEdit2;

		private RepositoryItemMemoEdit repositoryItemMemoEdit2;

		private DevExpress.XtraBars.BarButtonItem btnCustomize;

		private DevExpress.XtraBars.BarButtonGroup barButtonGroup1;

		private DevExpress.XtraBars.BarCheckItem chkAlignLeft;

		private DevExpress.XtraBars.BarCheckItem chkAlignCenter;

		private DevExpress.XtraBars.BarCheckItem chkAlignRight;

		private DevExpress.XtraBars.BarButtonItem btnAlignCenter;

		private DevExpress.XtraBars.BarButtonItem btnFont;

		/// <summary>
		/// Font dialog shared by the caption and description font buttons.
		/// </summary>
		private FontDialog cdlFont;

		private DevExpress.XtraBars.BarCheckItem chkAlignPhotoLeft;

		private DevExpress.XtraBars.BarCheckItem chkAlignPhotoCenter;

		private DevExpress.XtraBars.BarCheckItem chkAlignPhotoRight;

		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup7;

		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup8;

		private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup9;

		private DevExpress.XtraBars.BarButtonItem btnFontDesc;

		private DevExpress.XtraBars.BarButtonItem btnAlignLeftDesc;

		private DevExpress.XtraBars.BarButtonItem btnAlignCenterDesc;

		private DevExpress.XtraBars.BarButtonItem btnAlignRightDesc;

		private DevExpress.XtraBars.BarButtonItem btnLayoutLoad;

		private DevExpress.XtraBars.BarButtonItem btnLayoutSave;

		private DevExpress.XtraBars.BarButtonItem btnShowBorder;

		/// <summary>
		/// Border check item, loaded from and written to the group's "SHOW GROUP BORDER" property.
		/// </summary>
		private DevExpress.XtraBars.BarCheckItem chkBorder;

		private LayoutViewField layoutViewField_colPhotoIndex;

		private LayoutViewField layoutViewField_colPhotoCaption;

		private LayoutViewField layoutViewField_colPhotoDescription;

		private LayoutViewField layoutViewField_colPhotoFileName;

		private LayoutViewField layoutViewField_colPhotoImage;

		private LayoutViewCard layoutViewCard1;

		/// <summary>
		/// Builds the designer controls first, because InitVScrollBar sets properties on a scroll
		/// bar that InitializeComponent creates.
		/// </summary>
		public frmPhotoManager()
		{
			InitializeComponent();
			// The custom scroll bar starts hidden and takes the system width. UpdateScrollBar sets
			// its range and shows it once the form has been shown.
			InitVScrollBar();
		}

		/// <summary>
		/// The scroll bar's range begins at 0, and pan offsets are measured from that position.
		/// </summary>
		private void InitVScrollBar()
		{
			vScrollBar1.Visible = false;
			vScrollBar1.Minimum = 0;
			// UpdateScrollBar uses this width to place the bar against the right edge of the
			// detail grid.
			vScrollBar1.Width = SystemInformation.VerticalScrollBarWidth;
		}

		/// <summary>
		/// Assigning a group rebinds the list grid, the detail card view and the border check to
		/// it. The same group may be assigned again, as happens after Open, and that re-applies the
		/// stored layout.
		/// </summary>
		public PhotoGroup DataSource
		{
			get
			{
				return _dataSource;
			}
			set
			{
				// The field is stored first, so even if a later step throws, the getter and the
				// handlers already see the new group.
				try
				{
					_dataSource = value;
					// The group's grid is bound to its table and given the view named "Editor" as
					// its main view. The same two assignments are repeated after the grid is
					// docked.
					_dataSource.RenderControl.DataSource = _dataSource.dataTable;
					_dataSource.RenderControl.MainView = _dataSource.GridView("Editor");
					// From here on, grdData and gridView1 refer to objects owned by the group.
					// They change with every assignment, and handlers attached to an earlier
					// group's view stay on that view.
					grdData = _dataSource.RenderControl;
					gridView1 = _dataSource.GridViews[0];
					gridView1.OptionsView.ColumnAutoWidth = true;
					// Grid handlers are attached once per group. The flag lives on the group, not
					// the form, so re-assigning the same group does not attach duplicate handlers,
					// while a new group gets its own.
					if (!_dataSource.InitializedEvents)
					{
						gridView1.CellValueChanged += gridView1_CellValueChanged;
						gridView1.CustomDrawCell += gridView1_CustomDrawCell;
						gridView1.CustomRowCellEditForEditing += gridView1_CustomRowCellEditForEditing;
						gridView1.FocusedColumnChanged += gridView1_FocusedColumnChanged;
						gridView1.FocusedRowChanged += gridView1_FocusedRowChanged;
						gridView1.KeyDown += gridView1_KeyDown;
						gridView1.OptionsView.ShowGroupPanel = false;
						gridView1.OptionsView.ShowFooter = false;
						// Multi-selection lets Remove delete every selected row in one step
						// through DeleteSelectedRows.
						gridView1.OptionsSelection.MultiSelect = true;
						_dataSource.InitializedEvents = true;
					}
					// The list grid control belongs to the group and is moved into the Photos tab
					// each time a group is assigned.
					tpgList.Controls.Add(_dataSource.RenderControl);
					_dataSource.RenderControl.Dock = DockStyle.Fill;
					_dataSource.RenderControl.DataSource = _dataSource.dataTable;
					_dataSource.RenderControl.MainView = _dataSource.GridView("Editor");
					lvDetail.OptionsBehavior.AutoPopulateColumns = true;
					// The card view binds to the same DataTable instance as the list, so both show
					// the same rows and a column write is visible in each.
					grdDetail.DataSource = _dataSource.dataTable;
					grdDetail.MainView = lvDetail;
					// The card layout is stored as XML text in the group's "XMLLayout" property,
					// which saveLayout writes. If the property is empty, the designer layout is
					// kept.
					string layoutXml = _dataSource.BaseProperties.CustomProperty("XMLLayout", true).Value;
					if (!string.IsNullOrEmpty(layoutXml))
					{
						// The text is written into a memory stream because RestoreLayoutFromStream
						// takes a stream, not a string.
						using (MemoryStream memoryStream = new MemoryStream())
						{
							StreamWriter streamWriter = new StreamWriter(memoryStream);
							try
							{
								streamWriter.Write(layoutXml);
								// The writer must be flushed and the stream rewound before
								// restoring, otherwise the restore reads an empty or partial
								// stream.
								streamWriter.Flush();
								memoryStream.Position = 0L;
								// Restoring with FullLayout replaces the designer card template,
								// so the fields, sizes and appearance come from the stored XML.
								lvDetail.RestoreLayoutFromStream(memoryStream, OptionsLayoutBase.FullLayout);
							}
							finally
							{
								((IDisposable)streamWriter).Dispose();
							}
						}
					}
					// The property key is looked up in upper case. chkBorder_CheckedChanged writes
					// the same key, so both must use the same casing.
					chkBorder.Checked = _dataSource.BaseProperties.CustomProperties["Show Group Border".ToUpper()].BoolValue;
					setActiveDSRecord();
				}
				catch
				{
				}
			}
		}

		private void frmImageReportManager_Load(object sender, EventArgs e)
		{
		}

		private void btnBatchAdd_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				cdlOpen.Filter = "Image files|*.jpg;*.png;*.wmf;*.emf;*.bmp;*.jpeg";
				cdlOpen.FileName = "";
				cdlOpen.Title = "Select File";
				cdlOpen.Multiselect = true;
				if (cdlOpen.ShowDialog() == DialogResult.OK)
				{
					// New photos are appended after the existing rows. When the table is empty
					// they start at row 0, so the two branches differ only in that starting index.
					// The same file list fills both the Photo and Filename columns, so row n gets
					// file n in each.
					if (_dataSource.dataTable.Rows.Count > 0)
					{
						// Example: with 3 rows and 2 files chosen, rowIndex is 3 and the files go
						// to rows 3 and 4 in both columns.
						int rowIndex = _dataSource.dataTable.Rows.Count;
						_dataSource.SetMultipleRowValues(rowIndex, "Photo", cdlOpen.FileNames);
						_dataSource.SetMultipleRowValues(rowIndex, "Filename", cdlOpen.FileNames);
					}
					else
					{
						_dataSource.SetMultipleRowValues(0, "Photo", cdlOpen.FileNames);
						_dataSource.SetMultipleRowValues(0, "Filename", cdlOpen.FileNames);
					}
					// UpdateCurrentRow on the list view ends the focused row's edit, so the new
					// values are shown.
					grdData.MainView.UpdateCurrentRow();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds one photo as a new row, storing a resized copy and the path of its source file.
		/// </summary>
		private void btnAddPhoto_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				cdlOpen.Filter = "Image files|*.jpg;*.png;*.wmf;*.emf;*.bmp;*.jpeg";
				cdlOpen.FileName = "";
				cdlOpen.Multiselect = false;
				cdlOpen.Title = "Select File";
				if (cdlOpen.ShowDialog() == DialogResult.OK)
				{
					// Each photo is resized to 800 before it is stored. The source bitmap is
					// disposed straight away so that the file on disk is not kept locked.
					Bitmap original = new Bitmap(cdlOpen.FileName);
					Image image = new RENREDOR.Classes.Static.ImageHandling().ResizeImage(original, 800);
					original.Dispose();
					// The file path is passed so the new row's Filename column records where the
					// photo came from. Export later uses it to suggest a name and extension.
					AddNewRecord(image, false, cdlOpen.FileName);
					// AddNewRecord stores the image as a byte array, so the Image itself can be
					// disposed once it returns.
					image.Dispose();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Appends a row in one of two ways. When duplicateCurrent is true it adds a copy of the
		/// focused row. Otherwise it adds a blank grid row, which then receives the image and file
		/// name if an image is given.
		/// </summary>
		private void AddNewRecord(Image image, bool duplicateCurrent = false, string filename = "")
		{
			try
			{
				// Any value still in an open cell editor is posted first, so it is saved to the
				// row being left rather than lost when focus moves.
				gridView1.PostEditor();
				if (duplicateCurrent)
				{
					// The focused row is the source of the copy. AddAndDuplicateRow receives that
					// row and its RowID, and the group makes the copy.
					DataRow dataRow = gridView1.GetDataRow(gridView1.FocusedRowHandle);
					// ActiveRecordIndex is set to the index the new row will get, which is the
					// current row count, before the row is added. Column writes that follow then
					// land on the new row.
					_dataSource.ActiveRecordIndex = _dataSource.dataTable.Rows.Count;
					_dataSource.AddAndDuplicateRow(dataRow, _dataSource.RowID(dataRow));
					// Rebinding the list grid to the table makes it pick up the row that the group
					// added outside the grid.
					grdData.DataSource = _dataSource.dataTable;
				}
				else
				{
					// Example: with 4 rows the index becomes 4, the position the appended row
					// takes, so the Photo and Filename writes below go to that row.
					_dataSource.ActiveRecordIndex = _dataSource.dataTable.Rows.Count;
					// The new row is added through the grid. Focus and selection are then moved to
					// the last row, and the old selection is cleared.
					gridView1.AddNewRow();
					gridView1.ClearSelection();
					gridView1.FocusedRowHandle = gridView1.RowCount - 1;
					gridView1.SelectRow(gridView1.RowCount - 1);
					// Without an image, the new row keeps only what AddNewRow gave it.
					if (image != null)
					{
						// The image is stored as bytes, and ByteArrayToImage turns them back into
						// an Image for edit, export and preview.
						_dataSource.SetColumnValue("Photo", RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(image));
						_dataSource.SetColumnValue("Filename", filename);
					}
				}
				setActiveDSRecord();
			}
			catch
			{
			}
		}

		private void setActiveDSRecord()
		{
		}

		private void postActiveDSRecord()
		{
		}

		/// <summary>
		/// After any cell change, commits the edit, marks the group's report image as out of date
		/// and refreshes the list.
		/// </summary>
		private void gridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// _cancelEvents is raised while the edit is committed and refreshed, so that the
			// caption, description and image change handlers ignore the changes this causes. It
			// also marks the report image as stale.
			_cancelEvents = true;
			gridView1.PostEditor();
			setActiveDSRecord();
			_dataSource.ReportImageUpToDate = false;
			gridView1.RefreshData();
			_cancelEvents = false;
		}

		private void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
		}

		/// <summary>
		/// Handles the button of the Text editors built in gridView1_CustomRowCellEditForEditing,
		/// choosing the action from activeCustomProperty's type. The sender is the editor itself,
		/// cast to TextEdit so its text can be read and written.
		/// </summary>
		protected virtual void pr_ActiveEditButtonClicked(object sender, ButtonPressedEventArgs e)
		{
			try
			{
				GUI.CustomProperty customProperty = activeCustomProperty;
				switch (customProperty.Type)
				{
				case GUI.CustomProperty.PropertyType.Hyperlink:
					// A hyperlink cell's text is handed to Process.Start, which opens it with the
					// program the shell chooses.
					Process.Start(((TextEdit)sender).Text.ToString());
					break;
				case GUI.CustomProperty.PropertyType.Text:
				{
					// Text cells open the text dialog in multi-line mode without a font picker.
					// The cell changes only when the dialog returns OK.
					frmText frmText2 = new frmText();
					TextEdit textEdit2 = (TextEdit)sender;
					frmText2.MultiLine = true;
					frmText2.EditText = textEdit2.Text;
					frmText2.ShowFont = false;
					if (frmText2.ShowDialog() == DialogResult.OK)
					{
						textEdit2.Text = frmText2.EditText;
					}
					break;
				}
				case GUI.CustomProperty.PropertyType.Filename:
				{
					TextEdit textEdit = (TextEdit)sender;
					// A file name cell seeds the open dialog with its current text and uses the
					// property's ExtraTag as the filter string, so ExtraTag must hold a valid
					// dialog filter.
					cdlOpen.FileName = textEdit.Text;
					cdlOpen.Filter = customProperty.ExtraTag.ToString();
					if (cdlOpen.ShowDialog() == DialogResult.OK)
					{
						textEdit.Text = cdlOpen.FileName;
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
		/// Creates a fresh editor for each cell as it opens for editing. It also records which
		/// column and row are being edited, so the editor's buttons can act on them later.
		/// </summary>
		private void gridView1_CustomRowCellEditForEditing(object sender, CustomRowCellEditEventArgs e)
		{
			try
			{
				// The editor for each cell is chosen from the column's custom property type. The
				// row handle is kept so that the later button handlers act on the row being
				// edited, even if ActiveRecordIndex has moved.
				activeCustomProperty = DataSource.dataStructure.DataProperties.CustomProperty(e.Column.FieldName, true);
				currentRowIndex = e.RowHandle;
				_dataSource.ActiveRecordIndex = currentRowIndex;
				switch (activeCustomProperty.Type)
				{
				// Attachment cells get a button editor whose default first button loads a file,
				// plus a Delete button that clears it and a Glyph "Open" button.
				// btnDSAttachment_Click tells the three apart by kind.
				case GUI.CustomProperty.PropertyType.Attachment:
				{
					RepositoryItemButtonEdit repositoryItemButtonEdit4 = new RepositoryItemButtonEdit();
					repositoryItemButtonEdit4.ButtonClick += btnDSAttachment_Click;
					repositoryItemButtonEdit4.Buttons[0].ToolTip = "Load Attachment";
					EditorButton button = new EditorButton(ButtonPredefines.Delete);
					button.ToolTip = "Clear Attachment";
					repositoryItemButtonEdit4.Buttons.Add(button);
					button = new EditorButton(ButtonPredefines.Glyph);
					button.Caption = "Open";
					button.ToolTip = "Open Attachment";
					repositoryItemButtonEdit4.Buttons.Add(button);
					e.RepositoryItem = repositoryItemButtonEdit4;
					break;
				}
				// Image cells get an image editor with two extra buttons that share one
				// ButtonClick event. btn_Click acts on the Ellipsis browse button and
				// btnImgEdit_Click on the Glyph edit button, and each ignores the other's kind.
				case GUI.CustomProperty.PropertyType.Image:
				{
					RepositoryItemImageEdit repositoryItemImageEdit6 = new RepositoryItemImageEdit();
					EditorButton editorButton134 = new EditorButton(ButtonPredefines.Ellipsis);
					editorButton134.Caption = "...";
					editorButton134.ToolTip = "Browse for image";
					repositoryItemImageEdit6.Buttons.Add(editorButton134);
					repositoryItemImageEdit6.ButtonClick += btn_Click;
					repositoryItemImageEdit6.PopupSizeable = true;
					repositoryItemImageEdit6.AutoHeight = true;
					// Squeeze shows a small image at its own size and shrinks a large one to fit
					// the cell.
					repositoryItemImageEdit6.SizeMode = PictureSizeMode.Squeeze;
					EditorButton editorButton135 = new EditorButton(ButtonPredefines.Glyph);
					editorButton135.Caption = "Edit";
					editorButton135.ToolTip = "Edit image";
					repositoryItemImageEdit6.Buttons.Add(editorButton135);
					repositoryItemImageEdit6.ButtonClick += btnImgEdit_Click;
					e.RepositoryItem = repositoryItemImageEdit6;
					break;
				}
				case GUI.CustomProperty.PropertyType.Calculator:
				{
					RepositoryItemCalcEdit repositoryItemCalcEdit2 = new RepositoryItemCalcEdit();
					repositoryItemCalcEdit2.Mask.MaskType = MaskType.Numeric;
					// The mouse wheel is turned off so that scrolling over an open editor does not
					// change the value.
					repositoryItemCalcEdit2.AllowMouseWheel = false;
					e.RepositoryItem = repositoryItemCalcEdit2;
					break;
				}
				// Number and Formula cells share a plain text editor with a numeric mask.
				case GUI.CustomProperty.PropertyType.Number:
				case GUI.CustomProperty.PropertyType.Formula:
				{
					RepositoryItemTextEdit repositoryItemTextEdit4 = new RepositoryItemTextEdit();
					repositoryItemTextEdit4.Mask.MaskType = MaskType.Numeric;
					repositoryItemTextEdit4.AllowMouseWheel = false;
					e.RepositoryItem = repositoryItemTextEdit4;
					break;
				}
				case GUI.CustomProperty.PropertyType.Text:
				{
					// Text cells use a button editor whose button runs pr_ActiveEditButtonClicked.
					// The mask is turned off so any text can be typed.
					RepositoryItemButtonEdit repositoryItemButtonEdit3 = new RepositoryItemButtonEdit();
					repositoryItemButtonEdit3.ButtonClick += pr_ActiveEditButtonClicked;
					repositoryItemButtonEdit3.Mask.MaskType = MaskType.None;
					e.RepositoryItem = repositoryItemButtonEdit3;
					// RTF text is not shown raw. The text box is hidden, leaving only the button
					// that opens the text editor dialog.
					if (e.CellValue.ToString().Contains("{\\rtf"))
					{
						repositoryItemButtonEdit3.TextEditStyle = TextEditStyles.HideTextEditor;
					}
					break;
				}
				// List and YesNo cells get a combo box whose items IO.loadRowListItems fills from
				// the property.
				case GUI.CustomProperty.PropertyType.List:
				case GUI.CustomProperty.PropertyType.YesNo:
				{
					RepositoryItemComboBox item = new RepositoryItemComboBox();
					IO.loadRowListItems(activeCustomProperty, item);
					e.RepositoryItem = item;
					break;
				}
				// Multi-select lists get a checked combo box, filled the same way.
				case GUI.CustomProperty.PropertyType.MultiSelectList:
				{
					RepositoryItemCheckedComboBoxEdit repositoryItemCheckedComboBoxEdit2 = new RepositoryItemCheckedComboBoxEdit();
					IO.loadRowListItems(activeCustomProperty, repositoryItemCheckedComboBoxEdit2);
					e.RepositoryItem = repositoryItemCheckedComboBoxEdit2;
					break;
				}
				case GUI.CustomProperty.PropertyType.Date:
				{
					RepositoryItemDateEdit repositoryItemDateEdit2 = new RepositoryItemDateEdit();
					// The "d", "g" and "t" masks are the short date, general date-time and short
					// time patterns of the current culture. They are used for both display and
					// editing so that the two match.
					string mask = (repositoryItemDateEdit2.EditMask = "d");
					repositoryItemDateEdit2.Mask.UseMaskAsDisplayFormat = true;
					repositoryItemDateEdit2.EditFormat.FormatString = mask;
					repositoryItemDateEdit2.DisplayFormat.FormatString = mask;
					// The column's own display format is set too, so the cell shows the same
					// pattern when its editor is closed.
					e.Column.DisplayFormat.FormatString = repositoryItemDateEdit2.EditMask;
					e.RepositoryItem = repositoryItemDateEdit2;
					break;
				}
				case GUI.CustomProperty.PropertyType.DateTime:
				{
					RepositoryItemDateEdit repositoryItemDateEdit3 = new RepositoryItemDateEdit();
					string mask = (repositoryItemDateEdit3.EditMask = "g");
					repositoryItemDateEdit3.Mask.UseMaskAsDisplayFormat = true;
					repositoryItemDateEdit3.DisplayFormat.FormatString = mask;
					repositoryItemDateEdit3.EditFormat.FormatString = mask;
					// Time editing is turned on in the calendar dropdown, so both the date and the
					// time can be picked there.
					repositoryItemDateEdit3.CalendarTimeEditing = DefaultBoolean.True;
					repositoryItemDateEdit3.CalendarDateEditing = true;
					e.Column.DisplayFormat.FormatString = repositoryItemDateEdit3.EditMask;
					e.RepositoryItem = repositoryItemDateEdit3;
					break;
				}
				case GUI.CustomProperty.PropertyType.Time:
				{
					RepositoryItemTimeEdit repositoryItemTimeEdit2 = new RepositoryItemTimeEdit();
					// Time cells use a time editor, with the short time pattern set the same way
					// as in the date cases.
					string mask = (repositoryItemTimeEdit2.EditMask = "t");
					repositoryItemTimeEdit2.Mask.UseMaskAsDisplayFormat = true;
					repositoryItemTimeEdit2.DisplayFormat.FormatString = mask;
					repositoryItemTimeEdit2.EditFormat.FormatString = mask;
					e.Column.DisplayFormat.FormatString = repositoryItemTimeEdit2.EditMask;
					e.RepositoryItem = repositoryItemTimeEdit2;
					break;
				}
				}
				// This runs for every property type, and it relies on one of the cases above
				// having set a RepositoryItem. For a type with no case, e.RepositoryItem is
				// whatever the grid supplied.
				e.RepositoryItem.ReadOnly = !activeCustomProperty.Enabled;
			}
			catch
			{
			}
		}

		private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			try
			{
				// Negative row handles, such as the new-item or group rows, are ignored, and so is
				// re-focusing the row that is already active. This keeps ActiveRecordIndex a valid
				// data-row index.
				if (DataSource.ActiveRecordIndex != gridView1.FocusedRowHandle && gridView1.FocusedRowHandle >= 0)
				{
					DataSource.ActiveRecordIndex = gridView1.FocusedRowHandle;
					_cancelEvents = true;
					setActiveDSRecord();
					setPreviewImage();
					_cancelEvents = false;
				}
			}
			catch
			{
				// The suppression flag is reset on failure too, so that a failed preview does not
				// leave change events muted.
				_cancelEvents = false;
			}
		}

		private void gridView1_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void gridView1_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
		}

		/// <summary>
		/// Replaces the edited cell's image with the result of frmMain.self.EditImage.
		/// </summary>
		private void btnImgEdit_Click(object sender, EventArgs e)
		{
			try
			{
				// Image editor buttons share the ButtonClick event. This handler reacts only to
				// the Glyph ("Edit") button, and btn_Click handles the Ellipsis (browse) button.
				if (((ButtonPressedEventArgs)(object)e).Button.Kind == ButtonPredefines.Glyph)
				{
					GUI.CustomProperty customProperty = activeCustomProperty;
					// ActiveRecordIndex is reset to the edited row before both the read and the
					// write, because the image editor dialog can change focus in between.
					_dataSource.ActiveRecordIndex = currentRowIndex;
					// The stored bytes are turned back into an Image and cast to Bitmap for
					// EditImage. Whatever it returns is stored as bytes in the same column.
					Image image = RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage(_dataSource.GetColumnValueB(customProperty.Name));
					_dataSource.ActiveRecordIndex = currentRowIndex;
					_dataSource.SetColumnValue(customProperty.Name, RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(frmMain.self.EditImage((Bitmap)(object)image)));
					// The open editor is refreshed and reset so it drops its cached value and
					// shows the new image. UpdateCurrentRow then commits the row.
					grdData.MainView.ActiveEditor.Refresh();
					grdData.MainView.ActiveEditor.Reset();
					grdData.MainView.UpdateCurrentRow();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Handles all the buttons of the attachment editor built in
		/// gridView1_CustomRowCellEditForEditing.
		/// </summary>
		private void btnDSAttachment_Click(object sender, EventArgs e)
		{
			try
			{
				ButtonPressedEventArgs buttonPressedEventArgs = (ButtonPressedEventArgs)(object)e;
				// Each button kind of the attachment editor maps to one action: Ellipsis loads,
				// Delete clears, and Glyph opens. The order of the buttons added in
				// CustomRowCellEditForEditing does not matter.
				if (buttonPressedEventArgs.Button.Kind == ButtonPredefines.Ellipsis)
				{
					cdlOpen.Filter = "All files (*.*)|*.*";
					cdlOpen.FileName = "";
					cdlOpen.Title = "Select File";
					if (cdlOpen.ShowDialog() == DialogResult.OK)
					{
						GUI.CustomProperty customProperty2 = activeCustomProperty;
						// The chosen file is read into a new FileAttachment and stored in its
						// serialised byte form, not as the raw file bytes.
						GUI.FileAttachment fileAttachment = new GUI.FileAttachment(null);
						fileAttachment.LoadOriginalFile(cdlOpen.FileName);
						_dataSource.SetColumnValue(customProperty2.Name, fileAttachment.WriteToByteArray());
						grdData.MainView.UpdateCurrentRow();
					}
				}
				else if (buttonPressedEventArgs.Button.Kind == ButtonPredefines.Delete)
				{
					// Clearing asks first and then writes null to the column.
					if (MessageBox.Show("Clear attachement?", "Clear", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
					{
						GUI.CustomProperty customProperty3 = activeCustomProperty;
						_dataSource.SetColumnValue(customProperty3.Name, null);
						grdData.MainView.UpdateCurrentRow();
					}
				}
				else if (buttonPressedEventArgs.Button.Kind == ButtonPredefines.Glyph)
				{
					GUI.CustomProperty customProperty = activeCustomProperty;
					_dataSource.ActiveRecordIndex = currentRowIndex;
					// The stored bytes are read back into a FileAttachment before it is launched,
					// from the row held in currentRowIndex.
					GUI.FileAttachment fileAttachment2 = new GUI.FileAttachment(null);
					fileAttachment2.ReadFromByteArray(_dataSource.GetColumnValueB(customProperty.Name));
					frmMain.self.LaunchFileAttachment(fileAttachment2, true);
					// The attachment is written back after it is launched, so that changes made to
					// it while open are stored in the cell.
					customProperty.BinaryData = fileAttachment2.WriteToByteArray();
					_dataSource.SetColumnValue(customProperty.Name, customProperty.BinaryData);
					grdData.MainView.ActiveEditor.Refresh();
					grdData.MainView.ActiveEditor.Reset();
					grdData.MainView.UpdateCurrentRow();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reacts only to the Ellipsis button of an image editor, which opens the file dialog
		/// through loadImage.
		/// </summary>
		private void btn_Click(object sender, EventArgs e)
		{
			try
			{
				if (((ButtonPressedEventArgs)(object)e).Button.Kind == ButtonPredefines.Ellipsis)
				{
					loadImage();
				}
			}
			catch
			{
			}
		}

		private void btnBrowseFile_Click(object sender, EventArgs e)
		{
			loadImage();
		}

		/// <summary>
		/// Stores a chosen image file in the column of activeCustomProperty, at ActiveRecordIndex,
		/// which is the row recorded when the editor opened.
		/// </summary>
		private void loadImage()
		{
			cdlOpen.Filter = "All files|*.jpg;*.png;*.wmf;*.emf;*.bmp;*.jpeg";
			cdlOpen.FileName = "";
			cdlOpen.Multiselect = false;
			cdlOpen.Title = "Select File";
			if (cdlOpen.ShowDialog() == DialogResult.OK)
			{
				GUI.CustomProperty customProperty = activeCustomProperty;
				// Unlike Add New, a browsed image is stored as the raw file bytes without
				// resizing. The Filename column is updated as well.
				_dataSource.SetColumnValue(customProperty.Name, File.ReadAllBytes(cdlOpen.FileName));
				// Filename is written even when the edited column is not Photo.
				_dataSource.SetColumnValue("Filename", cdlOpen.FileName);
				grdData.MainView.UpdateCurrentRow();
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
		}

		private void btnEditPhoto_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			editImage();
		}

		/// <summary>
		/// Edits the Photo column of the ActiveRecordIndex row through frmMain.self.EditImage,
		/// whichever column is focused.
		/// </summary>
		private void editImage()
		{
			try
			{
				Image image = FileHandlingFunctions.ByteArrayToImage(_dataSource.GetColumnValueB("Photo"));
				_dataSource.SetColumnValue("Photo", FileHandlingFunctions.ImageToByteArray(frmMain.self.EditImage((Bitmap)(object)image)));
				// As in btnImgEdit_Click, the open editor is refreshed and reset before the row is
				// committed.
				grdData.MainView.ActiveEditor.Refresh();
				grdData.MainView.ActiveEditor.Reset();
				grdData.MainView.UpdateCurrentRow();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Duplicates the focused row. No image is passed, because the copy brings its own.
		/// </summary>
		private void btnDuplicate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			AddNewRecord(null, true);
		}

		private void tCaption_EditValueChanged(object sender, EventArgs e)
		{
			try
			{
				_ = _cancelEvents;
			}
			catch
			{
			}
		}

		private void tDesc_EditValueChanged(object sender, EventArgs e)
		{
			try
			{
				_ = _cancelEvents;
			}
			catch
			{
			}
		}

		private void pImage_EditValueChanged(object sender, EventArgs e)
		{
			try
			{
				_ = _cancelEvents;
			}
			catch
			{
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Setting DialogResult on a modal form closes it, and Cancel tells the caller that the
		/// manager was closed without OK.
		/// </summary>
		private void simpleButton1_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Removes every selected row of the list after confirmation.
		/// </summary>
		private void btnDeletePhoto_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (MessageBox.Show("Are you sure you want to remove the SELECTED photo from the group?", "Remove Selected Photo?", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					gridView1.DeleteSelectedRows();
					// AcceptChanges removes the deleted rows from the table completely, so the row
					// count and indexes used by navigation match the visible rows.
					_dataSource.dataTable.AcceptChanges();
					// The report image is marked out of date because the set of photos has
					// changed.
					_dataSource.ReportImageUpToDate = false;
				}
			}
			catch
			{
			}
		}

		private void btnExportPhoto_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// The save dialog offers the original file's name and extension when one is
				// recorded. Otherwise it offers the generic image filter.
				if (!string.IsNullOrEmpty(_dataSource.GetColumnValue("Filename")))
				{
					cdlSave.FileName = Path.GetFileName(_dataSource.GetColumnValue("Filename"));
					// Example: for "photo.JPG" the extension is "JPG" and the filter becomes
					// "*.JPG|*.JPG".
					string extension = Path.GetExtension(_dataSource.GetColumnValue("Filename")).TrimStart('.');
					cdlSave.Filter = "*." + extension + "|*." + extension;
				}
				else
				{
					cdlSave.FileName = "";
					cdlSave.Filter = "Image files|*.jpg;*.png;*.wmf;*.emf;*.bmp;*.jpeg";
				}
				if (cdlSave.ShowDialog() == DialogResult.OK)
				{
					// The photo is read from the ActiveRecordIndex row.
					Image image = FileHandlingFunctions.ByteArrayToImage(_dataSource.GetColumnValueB("Photo"));
					// Image.Save with no format argument writes the image in its own raw format,
					// whatever the chosen extension.
					image.Save(cdlSave.FileName);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Loads a saved group file into the group being edited.
		/// </summary>
		private void btnOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				cdlOpen.Filter = "RMS Data Source File (*.RMSDS)|*.RMSDS";
				// The suggested name is the group's name plus ".RMSDS". DefaultExt also adds that
				// extension to a name typed without one.
				cdlOpen.FileName = DataSource.Name + ".RMSDS";
				cdlOpen.Title = "Load Data Source File";
				cdlOpen.DefaultExt = "RMSDS";
				if (cdlOpen.ShowDialog() == DialogResult.OK)
				{
					// The file is read into the existing group object, which is then re-assigned
					// so that the grids and layout pick up the new contents.
					DataSource.ReadFromFile(cdlOpen.FileName);
					DataSource = _dataSource;
				}
				else
				{
					// Resetting DialogResult on cancel keeps the modal form open.
					base.DialogResult = DialogResult.None;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Renames the group through an input box seeded with its current name.
		/// </summary>
		private void btnRename_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				InputBoxResult inputBoxResult = InputBox.Show("Enter new name for [" + _dataSource.Name + "]: ", "Rename Photo Group", _dataSource.Name);
				// Pressing OK with an empty name is treated like Cancel, so the group is never
				// given an empty name.
				if (inputBoxResult.ReturnCode == DialogResult.OK && inputBoxResult.Text != "")
				{
					_dataSource.Name = inputBoxResult.Text;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Saves the group either as an RMSDS file or as an Access database that holds only its
		/// table.
		/// </summary>
		private void btnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				cdlSave.Filter = "RMS Data Source File (*.RMSDS)|*.RMSDS|Access (Single Table) (*.MDB)|*.MDB";
				cdlSave.FileName = DataSource.Name + ".RMSDS";
				cdlSave.Title = "Save Data Source File";
				cdlSave.DefaultExt = "RMSDS";
				if (cdlSave.ShowDialog() == DialogResult.OK)
				{
					// FilterIndex is 1-based: 1 is the RMSDS file and 2 is the Access MDB export
					// of the table alone.
					if (cdlSave.FilterIndex == 1)
					{
						DataSource.WriteToFile(cdlSave.FileName);
					}
					else if (cdlSave.FilterIndex == 2)
					{
						// WriteDatatableToMDB reports failure through its return value, which is
						// turned into a message here. An exception from either writer reaches the
						// catch below, which shows its text.
						if (!DataSource.WriteDatatableToMDB(cdlSave.FileName))
						{
							MessageBox.Show("The photo group could not be saved to " + cdlSave.FileName + ".", cdlSave.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				else
				{
					// Cancelling sets DialogResult to None, so the manager form stays open.
					base.DialogResult = DialogResult.None;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, cdlSave.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		/// <summary>
		/// Moves to the previous photo. At index 0 nothing happens.
		/// </summary>
		private void btnImagePrev_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Navigation stops at the first and last rows and moves grid focus.
				// FocusedRowChanged then keeps ActiveRecordIndex and the preview in step.
				if (_dataSource.ActiveRecordIndex > 0)
				{
					_dataSource.ActiveRecordIndex--;
					gridView1.FocusedRowHandle = _dataSource.ActiveRecordIndex;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Moves to the next photo. Example: with 5 rows the index stops at 4, since 4 is not less
		/// than 5 - 1.
		/// </summary>
		private void btnImageNext_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (_dataSource.ActiveRecordIndex < _dataSource.dataTable.Rows.Count - 1)
				{
					_dataSource.ActiveRecordIndex++;
					gridView1.FocusedRowHandle = _dataSource.ActiveRecordIndex;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows the floating preview panel with the active photo.
		/// </summary>
		private void btnImagePreview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Showing the panel alone would leave a stale picture, so the preview is refreshed
				// at once.
				dpPreview.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
				setPreviewImage();
			}
			catch
			{
			}
		}

		/// <summary>
		/// The preview shows the active record's Photo column. Failures, such as a row with no
		/// image, leave the previous picture in place.
		/// </summary>
		private void setPreviewImage()
		{
			try
			{
				Image image = FileHandlingFunctions.ByteArrayToImage(_dataSource.GetColumnValueB("Photo"));
				picPreview.Image = image;
			}
			catch
			{
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// The card layout is written into the group before the dialog closes with OK.
				// Closing with Close does not save it.
				saveLayout();
				base.DialogResult = DialogResult.OK;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Moves the active photo one place down in the table order, and the last row cannot move
		/// down. ActiveRecordIndex is not changed, so afterwards it points at whichever row now
		/// sits at the old index.
		/// </summary>
		private void btnImageDown_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (_dataSource.ActiveRecordIndex < _dataSource.dataTable.Rows.Count - 1)
				{
					// The row is moved in the underlying table; its copy goes in before the target
					// index and the original is then removed, so one row down is two on. RefreshData
					// is needed because the grid does not re-sort on its own.
					_dataSource.DataTableMoveRow(_dataSource.dataTable, _dataSource.ActiveRecordIndex, _dataSource.ActiveRecordIndex + 2);
					gridView1.RefreshData();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Moves the active photo one place up, and the first row cannot move up. Example: from
		/// index 3 the target passed is 2. ActiveRecordIndex is left as it is, as with Move Down.
		/// </summary>
		private void btnImageUp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (_dataSource.ActiveRecordIndex > 0)
				{
					_dataSource.DataTableMoveRow(_dataSource.dataTable, _dataSource.ActiveRecordIndex, _dataSource.ActiveRecordIndex - 1);
					gridView1.RefreshData();
				}
			}
			catch
			{
			}
		}

		private void btnPreviewReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// The Detail tab is selected first so that the card view has been laid out before
				// the print preview is built.
				tbMain.SelectedTab = tpgDetail;
				// The preview is built from the card view as it is laid out. Card captions are off
				// both on screen and in print, as the designer sets.
				lvDetail.ShowPrintPreview();
			}
			catch
			{
			}
		}

		private void btnReportCustomize_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void tpgDetail_Click(object sender, EventArgs e)
		{
		}

		private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
		{
		}

		private void btnImageProperties_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
		}

		private void grdDetail_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Caption alignment handlers do not read the item's Checked state, so they apply their
		/// alignment each time the event fires. Left, Center and Right map to Near, Center and Far.
		/// </summary>
		private void chkAlignLeft_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Each alignment button stores the choice in the group's properties and applies it to
			// the card view at the same time, so the saved setting and the display stay in
			// agreement.
			_dataSource.BaseProperties.CustomProperties["Caption Alignment".ToUpper()].Value = "Left";
			colPhotoCaption.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
		}

		private void chkAlignCenter_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_dataSource.BaseProperties.CustomProperties["Caption Alignment".ToUpper()].Value = "Center";
			colPhotoCaption.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
		}

		private void chkAlignRight_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_dataSource.BaseProperties.CustomProperties["Caption Alignment".ToUpper()].Value = "Right";
			colPhotoCaption.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
		}

		/// <summary>
		/// Sets the caption font of the card view. Cancelling the dialog changes nothing.
		/// </summary>
		private void btnFont_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (cdlFont.ShowDialog() == DialogResult.OK)
				{
					// The chosen font is both stored in the group and applied to the caption
					// cells. The font dialog is shared with the description font, so it opens with
					// the last font chosen.
					_dataSource.BaseProperties.CustomProperties["Caption Font".ToUpper()].Font = cdlFont.Font;
					colPhotoCaption.AppearanceCell.Font = cdlFont.Font;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sets the description font in the same way, under the "DESCRIPTION FONT" property.
		/// </summary>
		private void btnFontDesc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (cdlFont.ShowDialog() == DialogResult.OK)
				{
					_dataSource.BaseProperties.CustomProperties["Description Font".ToUpper()].Font = cdlFont.Font;
					colPhotoDescription.AppearanceCell.Font = cdlFont.Font;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Description alignment also sets repositoryItemMemoEdit2, the description column's
		/// editor, so the text lines up the same way while it is being edited.
		/// </summary>
		private void btnAlignLeftDesc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_dataSource.BaseProperties.CustomProperties["Description Alignment".ToUpper()].Value = "Left";
			colPhotoDescription.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
			repositoryItemMemoEdit2.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
		}

		private void btnAlignCenterDesc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_dataSource.BaseProperties.CustomProperties["Description Alignment".ToUpper()].Value = "Center";
			colPhotoDescription.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			repositoryItemMemoEdit2.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
		}

		private void btnAlignRightDesc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The description's right alignment is stored as "Far", while the caption and photo
			// handlers store "Right", so code that reads the property sees that value.
			_dataSource.BaseProperties.CustomProperties["Description Alignment".ToUpper()].Value = "Far";
			colPhotoDescription.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
			repositoryItemMemoEdit2.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
		}

		private void chkAlignPhotoLeft_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// For photos, the column alignment alone does not move the picture, so the picture
			// editor's PictureAlignment is set as well, anchored to the top.
			_dataSource.BaseProperties.CustomProperties["Photo Alignment".ToUpper()].Value = "Left";
			colPhotoImage.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
			repositoryItemPictureEdit1.PictureAlignment = ContentAlignment.TopLeft;
		}

		private void chkAlignPhotoCenter_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_dataSource.BaseProperties.CustomProperties["Photo Alignment".ToUpper()].Value = "Center";
			colPhotoImage.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
			repositoryItemPictureEdit1.PictureAlignment = ContentAlignment.TopCenter;
		}

		private void chkAlignPhotoRight_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			_dataSource.BaseProperties.CustomProperties["Photo Alignment".ToUpper()].Value = "Right";
			colPhotoImage.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
			repositoryItemPictureEdit1.PictureAlignment = ContentAlignment.TopRight;
		}

		/// <summary>
		/// Opens the card view's customization form, where fields can be moved and hidden. The
		/// result is kept in the group only once saveLayout runs.
		/// </summary>
		private void btnCustomize_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				lvDetail.ShowCustomizationForm();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Loads a card layout from an XML template file into the view. The group's XMLLayout
		/// changes only when OK or New later calls saveLayout.
		/// </summary>
		private void btnLayoutLoad_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				cdlOpen.Title = "Load Layout Template";
				cdlOpen.Filter = "XML Layout Files (*.XML)|*.XML";
				cdlOpen.FileName = "";
				if (cdlOpen.ShowDialog() == DialogResult.OK)
				{
					lvDetail.RestoreLayoutFromXml(cdlOpen.FileName, OptionsLayoutBase.FullLayout);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Writes the current card layout to an XML template file, separate from the group's own
		/// stored layout.
		/// </summary>
		private void btnLayoutSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				cdlSave.Title = "Save Layout Template";
				cdlSave.Filter = "XML Layout Files (*.XML)|*.XML";
				cdlSave.FileName = "";
				if (cdlSave.ShowDialog() == DialogResult.OK)
				{
					lvDetail.SaveLayoutToXml(cdlSave.FileName, OptionsLayoutBase.FullLayout);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Creates a new group and switches the manager to it, first offering to store the current
		/// card layout in the old group.
		/// </summary>
		private void btnNew_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				// Answering No skips saving, and the old group keeps the layout it last stored.
				if (MessageBox.Show("Save the current layout?", "Save Current", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					saveLayout();
				}
				// A new group is added to the project and shown at once. Saving the old layout
				// first keeps its card layout, because assigning the new group restores a
				// different one.
				PhotoGroup photoGroup7 = Globals.Project.AddPhotoGroup(null, true);
				// The table is set up before assignment because the DataSource setter binds both
				// grids to dataTable.
				photoGroup7.InitializeTable();
				DataSource = photoGroup7;
			}
			catch
			{
			}
		}

		private void btnDeleteGroup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// This removes the group from the project and does not delete any file.
			if (MessageBox.Show("Remove the current Photo Group from the project?", "Remove Photo Group", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The group is taken out of the project, and PhotoGroups is checked afterwards to
				// decide what to show next.
				Globals.Project.RemoveBaseObject(DataSource);
				// When the last group is removed the form closes and leaves no data source.
				// Otherwise the first remaining group is shown.
				if (Globals.Project.PhotoGroups.Count == 0)
				{
					// The field is cleared directly because the DataSource setter expects a group
					// to bind.
					_dataSource = null;
					Close();
					return;
				}
				// The first remaining group in the project is shown next.
				DataSource = (PhotoGroup)Globals.Project.PhotoGroups[0];
			}
		}

		/// <summary>
		/// Stores the card view's full layout as XML text in the group's XMLLayout property. With
		/// no group it does nothing.
		/// </summary>
		private void saveLayout()
		{
			try
			{
				if (_dataSource != null)
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						lvDetail.SaveLayoutToStream(memoryStream, OptionsLayoutBase.FullLayout);
						// The stream is rewound after saving so the reader reads the whole XML
						// from the start. The result is the text that the DataSource setter
						// restores.
						memoryStream.Position = 0L;
						StreamReader streamReader = new StreamReader(memoryStream);
						try
						{
							_dataSource.BaseProperties.CustomProperty("XMLLayout", true).Value = streamReader.ReadToEnd();
						}
						finally
						{
							((IDisposable)streamReader)?.Dispose();
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Stores the check state under the same upper-case key that the DataSource setter reads.
		/// </summary>
		private void chkBorder_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				_dataSource.BaseProperties.CustomProperties["Show Group Border".ToUpper()].BoolValue = chkBorder.Checked;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Re-sizes the scroll bar after every layout pass of the card view.
		/// </summary>
		private void lvDetail_Layout(object sender, EventArgs e)
		{
			UpdateScrollBar();
		}

		private void lvDetail_VisibleRecordIndexChanged(object sender, LayoutViewVisibleRecordIndexChangedEventArgs e)
		{
			// The pan is posted with BeginInvoke so it runs after the layout view has finished
			// re-arranging for the new visible record. Panning inside the event would be
			// overwritten by that arrangement.
			try
			{
				grdDetail.BeginInvoke(new MethodInvoker(PanCardArea));
			}
			catch
			{
			}
		}

		/// <summary>
		/// A resize of the form changes the card area, so the scroll range is recomputed.
		/// </summary>
		private void frmPhotoManager_SizeChanged(object sender, EventArgs e)
		{
			UpdateScrollBar();
		}

		private void SetViewInfo()
		{
			// The view info is fetched again each time because the layout view can replace it
			// after a re-layout.
			viewInfo = lvDetail.GetViewInfo() as LayoutViewInfo;
		}

		/// <summary>
		/// Shows, hides and sizes the custom scroll bar from the card view's current arrangement.
		/// </summary>
		private void UpdateScrollBar()
		{
			// The view info and arrange cache are only meaningful once the form has been shown.
			// Layout and SizeChanged events that fire during construction are ignored until
			// OnShown sets wasShown.
			if (wasShown)
			{
				SetViewInfo();
				// The card layout does not expose whether it can pan or how far, so the view's
				// non-public layoutManager field and its ArrangeCache are read by reflection. A
				// renamed field in another DevExpress build makes GetField return null, and the
				// call throws here.
				object viewLayoutManager = viewInfo.GetType().GetField("layoutManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(viewInfo);
				object arrangeCache = viewLayoutManager.GetType().GetField("ArrangeCache", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(viewLayoutManager);
				// The custom scroll bar is shown only when the layout reports that vertical
				// panning is possible. Otherwise it is hidden so it does not cover the cards.
				if (((DevExpress.XtraGrid.Views.Layout.Modes.CardArrangeCache)arrangeCache).CanPanVert)
				{
					vScrollBar1.BeginUpdate();
					// The bar is reset to the top each time, so after any layout or resize its
					// position is measured again from 0.
					vScrollBar1.Value = 0;
					// A negative EmptySpace.Height means the cards are taller than the visible
					// area, and its size is the overflow in pixels. The horizontal scroll bar
					// height and 4 pixels of slack are added so the last card can be scrolled
					// fully into view.
					double overflowHeight = -((DevExpress.XtraGrid.Views.Layout.Modes.CardArrangeCache)arrangeCache).EmptySpace.Height + (double)SystemInformation.HorizontalScrollBarHeight + 4.0;
					vScrollBar1.Maximum = (int)Math.Ceiling(overflowHeight / step) + 2;
					// The bar goes 1 pixel inside the right edge of the detail grid and keeps its
					// vertical position. It then spans the height of the cards area.
					vScrollBar1.Location = new Point(grdDetail.Size.Width - vScrollBar1.Width - 1, vScrollBar1.Location.Y);
					vScrollBar1.Height = viewInfo.ViewRects.CardsRect.Height;
					vScrollBar1.EndUpdate();
					vScrollBar1.Visible = true;
				}
				else
				{
					vScrollBar1.Visible = false;
				}
			}
		}

		/// <summary>
		/// Example: moving the thumb from 10 to 13 gives 10 - 13 = -3, and PanCardAreaCore pans by
		/// -3 * 3 = -9 pixels.
		/// </summary>
		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
		{
			// The scroll bar reports absolute positions, but PanCardArea takes a relative offset.
			// Only the change is passed on, negated so that moving the thumb down pans the cards
			// up, and zero changes are skipped.
			if (e.OldValue - e.NewValue != 0)
			{
				PanCardAreaCore(e.OldValue - e.NewValue);
			}
		}

		/// <summary>
		/// Example: with the bar at 20, the call pans by -20 * 3 = -60 pixels.
		/// </summary>
		private void PanCardArea()
		{
			// After the visible record changes, the card area is re-panned to the scroll bar's
			// current position, which is negated for the same reason as in vScrollBar1_Scroll.
			PanCardAreaCore(-vScrollBar1.Value);
		}

		/// <summary>
		/// Pans through viewInfo, so it needs the view info cached by the last UpdateScrollBar.
		/// </summary>
		private void PanCardAreaCore(int val)
		{
			// Only vertical panning is done, and the value is in pixels, so scroll units are
			// scaled by step.
			viewInfo.PanCardArea(0, val * step);
			InvalidateLayoutView();
		}

		/// <summary>
		/// Repaints the card view after a pan. Derived forms can override it to repaint
		/// differently.
		/// </summary>
		protected virtual void InvalidateLayoutView()
		{
			lvDetail.Invalidate();
		}

		/// <summary>
		/// Sizes the scroll bar for the first time once the form is on screen and its card layout
		/// exists.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// This flag must be set before UpdateScrollBar runs, or the first sizing of the scroll
			// bar is skipped.
			wasShown = true;
			UpdateScrollBar();
		}

		/// <summary>
		/// Disposes the designer container, which holds the components registered with it, and then
		/// the form itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup. It builds the Photo, Group and Layout ribbon pages, the Photos and
		/// Detail tabs, the hidden floating preview panel and the card template, and it attaches
		/// the handlers of the ribbon items, buttons, tabs and card view. The card template holds
		/// the Caption, Photo and Description fields, and Index and Filename are hidden items.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TubeProUI.Forms.frmPhotoManager));
			this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.btnNew = new DevExpress.XtraBars.BarButtonItem();
			this.btnOpen = new DevExpress.XtraBars.BarButtonItem();
			this.btnSave = new DevExpress.XtraBars.BarButtonItem();
			this.btnRename = new DevExpress.XtraBars.BarButtonItem();
			this.btnDeleteGroup = new DevExpress.XtraBars.BarButtonItem();
			this.btnExport = new DevExpress.XtraBars.BarButtonItem();
			this.btnPreviewReport = new DevExpress.XtraBars.BarButtonItem();
			this.btnReportCustomize = new DevExpress.XtraBars.BarButtonItem();
			this.btnEditReportTemplate = new DevExpress.XtraBars.BarButtonItem();
			this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
			this.btnAddPhoto = new DevExpress.XtraBars.BarButtonItem();
			this.btnExportPhoto = new DevExpress.XtraBars.BarButtonItem();
			this.btnDeletePhoto = new DevExpress.XtraBars.BarButtonItem();
			this.btnEditPhoto = new DevExpress.XtraBars.BarButtonItem();
			this.btnBatchAdd = new DevExpress.XtraBars.BarButtonItem();
			this.btnDuplicate = new DevExpress.XtraBars.BarButtonItem();
			this.btnImageProperties = new DevExpress.XtraBars.BarButtonItem();
			this.btnImageNext = new DevExpress.XtraBars.BarButtonItem();
			this.btnImagePrev = new DevExpress.XtraBars.BarButtonItem();
			this.btnImageUp = new DevExpress.XtraBars.BarButtonItem();
			this.btnImageDown = new DevExpress.XtraBars.BarButtonItem();
			this.btnImagePreview = new DevExpress.XtraBars.BarButtonItem();
			this.btnCustomize = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
			this.chkAlignLeft = new DevExpress.XtraBars.BarCheckItem();
			this.btnAlignCenter = new DevExpress.XtraBars.BarButtonItem();
			this.chkAlignCenter = new DevExpress.XtraBars.BarCheckItem();
			this.chkAlignRight = new DevExpress.XtraBars.BarCheckItem();
			this.btnFont = new DevExpress.XtraBars.BarButtonItem();
			this.chkAlignPhotoLeft = new DevExpress.XtraBars.BarCheckItem();
			this.chkAlignPhotoCenter = new DevExpress.XtraBars.BarCheckItem();
			this.chkAlignPhotoRight = new DevExpress.XtraBars.BarCheckItem();
			this.btnFontDesc = new DevExpress.XtraBars.BarButtonItem();
			this.btnAlignLeftDesc = new DevExpress.XtraBars.BarButtonItem();
			this.btnAlignCenterDesc = new DevExpress.XtraBars.BarButtonItem();
			this.btnAlignRightDesc = new DevExpress.XtraBars.BarButtonItem();
			this.btnLayoutLoad = new DevExpress.XtraBars.BarButtonItem();
			this.btnLayoutSave = new DevExpress.XtraBars.BarButtonItem();
			this.btnShowBorder = new DevExpress.XtraBars.BarButtonItem();
			this.chkBorder = new DevExpress.XtraBars.BarCheckItem();
			this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPage3 = new DevExpress.XtraBars.Ribbon.RibbonPage();
			this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup7 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup8 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.ribbonPageGroup9 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.tbMain = new System.Windows.Forms.TabControl();
			this.tpgList = new System.Windows.Forms.TabPage();
			this.tpgDetail = new System.Windows.Forms.TabPage();
			this.vScrollBar1 = new DevExpress.XtraEditors.VScrollBar();
			this.grdDetail = new DevExpress.XtraGrid.GridControl();
			this.lvDetail = new DevExpress.XtraGrid.Views.Layout.LayoutView();
			this.colPhotoIndex = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.layoutViewField_colPhotoIndex = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.colPhotoCaption = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.layoutViewField_colPhotoCaption = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.colPhotoDescription = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.layoutViewField_colPhotoDescription = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.colPhotoFileName = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.layoutViewField_colPhotoFileName = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.colPhotoImage = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
			this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.layoutViewField_colPhotoImage = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
			this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
			this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.repositoryItemImageEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			this.photoGroupBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
			this.cdlSave = new System.Windows.Forms.SaveFileDialog();
			this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
			this.dpPreview = new DevExpress.XtraBars.Docking.DockPanel();
			this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
			this.picPreview = new System.Windows.Forms.PictureBox();
			this.cdlFont = new System.Windows.Forms.FontDialog();
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
			this.panel1.SuspendLayout();
			this.tbMain.SuspendLayout();
			this.tpgDetail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDetail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lvDetail)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoIndex)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoDescription)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoFileName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.photoGroupBindingSource)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
			this.dpPreview.SuspendLayout();
			this.dockPanel1_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).BeginInit();
			this.SuspendLayout();
			this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { this.ribbonPageGroup1 });
			this.ribbonPage1.Name = "ribbonPage1";
			this.ribbonPage1.Text = "Group";
			this.ribbonPageGroup1.ItemLinks.Add(this.btnNew);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnOpen);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnSave);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnRename);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnDeleteGroup);
			this.ribbonPageGroup1.ItemLinks.Add(this.btnExport);
			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
			this.ribbonPageGroup1.Text = "Group";
			this.btnNew.Caption = "New";
			this.btnNew.Id = 1;
			this.btnNew.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnNew.ImageOptions.Image");
			this.btnNew.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnNew.ImageOptions.LargeImage");
			this.btnNew.Name = "btnNew";
			this.btnNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnNew_ItemClick);
			this.btnOpen.Caption = "Open";
			this.btnOpen.Id = 2;
			this.btnOpen.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnOpen.ImageOptions.Image");
			this.btnOpen.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnOpen.ImageOptions.LargeImage");
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnOpen_ItemClick);
			this.btnSave.Caption = "Save";
			this.btnSave.Id = 3;
			this.btnSave.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnSave.ImageOptions.Image");
			this.btnSave.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnSave.ImageOptions.LargeImage");
			this.btnSave.Name = "btnSave";
			this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnSave_ItemClick);
			this.btnRename.Caption = "Rename";
			this.btnRename.Id = 4;
			this.btnRename.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnRename.ImageOptions.Image");
			this.btnRename.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnRename.ImageOptions.LargeImage");
			this.btnRename.Name = "btnRename";
			this.btnRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnRename_ItemClick);
			this.btnDeleteGroup.Caption = "Delete";
			this.btnDeleteGroup.Id = 5;
			this.btnDeleteGroup.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnDeleteGroup.ImageOptions.Image");
			this.btnDeleteGroup.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnDeleteGroup.ImageOptions.LargeImage");
			this.btnDeleteGroup.Name = "btnDeleteGroup";
			this.btnDeleteGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDeleteGroup_ItemClick);
			this.btnExport.Caption = "Export";
			this.btnExport.Id = 6;
			this.btnExport.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnExport.ImageOptions.Image");
			this.btnExport.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnExport.ImageOptions.LargeImage");
			this.btnExport.Name = "btnExport";
			this.btnPreviewReport.Caption = "Preview";
			this.btnPreviewReport.Id = 14;
			this.btnPreviewReport.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnPreviewReport.ImageOptions.Image");
			this.btnPreviewReport.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnPreviewReport.ImageOptions.LargeImage");
			this.btnPreviewReport.Name = "btnPreviewReport";
			this.btnPreviewReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnPreviewReport_ItemClick);
			this.btnReportCustomize.Caption = "Customize Layout";
			this.btnReportCustomize.Id = 21;
			this.btnReportCustomize.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnReportCustomize.ImageOptions.Image");
			this.btnReportCustomize.Name = "btnReportCustomize";
			this.btnReportCustomize.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnReportCustomize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnReportCustomize_ItemClick);
			this.btnEditReportTemplate.Caption = "Edit Template";
			this.btnEditReportTemplate.Hint = "Edit the template that is used for the photo group report";
			this.btnEditReportTemplate.Id = 13;
			this.btnEditReportTemplate.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnEditReportTemplate.ImageOptions.Image");
			this.btnEditReportTemplate.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnEditReportTemplate.ImageOptions.LargeImage");
			this.btnEditReportTemplate.Name = "btnEditReportTemplate";
			this.ribbonControl1.EmptyAreaImageOptions.ImagePadding = new System.Windows.Forms.Padding(26, 24, 26, 24);
			this.ribbonControl1.ExpandCollapseItem.Id = 0;
			this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { this.ribbonControl1.ExpandCollapseItem, this.btnNew, this.btnOpen, this.btnSave, this.btnRename, this.btnDeleteGroup, this.btnExport, this.btnAddPhoto, this.btnExportPhoto, this.btnDeletePhoto, this.btnEditPhoto, this.btnBatchAdd, this.btnDuplicate, this.btnEditReportTemplate, this.btnPreviewReport, this.btnImageProperties, this.btnImageNext, this.btnImagePrev, this.btnImageUp, this.btnImageDown, this.btnImagePreview, this.btnReportCustomize, this.btnCustomize, this.barButtonGroup1, this.chkAlignLeft, this.btnAlignCenter, this.chkAlignCenter, this.chkAlignRight, this.btnFont, this.chkAlignPhotoLeft, this.chkAlignPhotoCenter, this.chkAlignPhotoRight, this.btnFontDesc, this.btnAlignLeftDesc, this.btnAlignCenterDesc, this.btnAlignRightDesc, this.btnLayoutLoad, this.btnLayoutSave, this.btnShowBorder, this.chkBorder, this.ribbonControl1.SearchEditItem });
			this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
			this.ribbonControl1.MaxItemId = 40;
			this.ribbonControl1.Name = "ribbonControl1";
			this.ribbonControl1.OptionsMenuMinWidth = 283;
			this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { this.ribbonPage2, this.ribbonPage1, this.ribbonPage3 });
			this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
			this.ribbonControl1.Size = new System.Drawing.Size(989, 147);
			this.btnAddPhoto.Caption = "Add New";
			this.btnAddPhoto.Id = 7;
			this.btnAddPhoto.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnAddPhoto.ImageOptions.Image");
			this.btnAddPhoto.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnAddPhoto.ImageOptions.LargeImage");
			this.btnAddPhoto.Name = "btnAddPhoto";
			this.btnAddPhoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnAddPhoto_ItemClick);
			this.btnExportPhoto.Caption = "Export";
			this.btnExportPhoto.Id = 8;
			this.btnExportPhoto.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnExportPhoto.ImageOptions.Image");
			this.btnExportPhoto.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnExportPhoto.ImageOptions.LargeImage");
			this.btnExportPhoto.Name = "btnExportPhoto";
			this.btnExportPhoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnExportPhoto_ItemClick);
			this.btnDeletePhoto.Caption = "Remove";
			this.btnDeletePhoto.Id = 9;
			this.btnDeletePhoto.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnDeletePhoto.ImageOptions.Image");
			this.btnDeletePhoto.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnDeletePhoto.ImageOptions.LargeImage");
			this.btnDeletePhoto.Name = "btnDeletePhoto";
			this.btnDeletePhoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDeletePhoto_ItemClick);
			this.btnEditPhoto.Caption = "Edit";
			this.btnEditPhoto.Id = 10;
			this.btnEditPhoto.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnEditPhoto.ImageOptions.Image");
			this.btnEditPhoto.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnEditPhoto.ImageOptions.LargeImage");
			this.btnEditPhoto.Name = "btnEditPhoto";
			this.btnEditPhoto.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnEditPhoto_ItemClick);
			this.btnBatchAdd.Caption = "Add Multiple";
			this.btnBatchAdd.Hint = "Select multiple photos to add to the group";
			this.btnBatchAdd.Id = 11;
			this.btnBatchAdd.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnBatchAdd.ImageOptions.Image");
			this.btnBatchAdd.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnBatchAdd.ImageOptions.LargeImage");
			this.btnBatchAdd.Name = "btnBatchAdd";
			this.btnBatchAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnBatchAdd_ItemClick);
			this.btnDuplicate.Caption = "Duplicate";
			this.btnDuplicate.Hint = "Duplicate and add the current photo";
			this.btnDuplicate.Id = 12;
			this.btnDuplicate.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnDuplicate.ImageOptions.Image");
			this.btnDuplicate.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnDuplicate.ImageOptions.LargeImage");
			this.btnDuplicate.Name = "btnDuplicate";
			this.btnDuplicate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnDuplicate_ItemClick);
			this.btnImageProperties.Caption = "Image Properties";
			this.btnImageProperties.Hint = "Set the physical (stored) width and height of the photo";
			this.btnImageProperties.Id = 15;
			this.btnImageProperties.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnImageProperties.ImageOptions.Image");
			this.btnImageProperties.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("btnImageProperties.ImageOptions.LargeImage");
			this.btnImageProperties.Name = "btnImageProperties";
			this.btnImageProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnImageProperties_ItemClick);
			this.btnImageNext.Caption = "Next";
			this.btnImageNext.Id = 16;
			this.btnImageNext.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnImageNext.ImageOptions.Image");
			this.btnImageNext.Name = "btnImageNext";
			this.btnImageNext.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnImageNext.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnImageNext_ItemClick);
			this.btnImagePrev.Caption = "Previous";
			this.btnImagePrev.Id = 17;
			this.btnImagePrev.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnImagePrev.ImageOptions.Image");
			this.btnImagePrev.Name = "btnImagePrev";
			this.btnImagePrev.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnImagePrev.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnImagePrev_ItemClick);
			this.btnImageUp.Caption = "Move Up";
			this.btnImageUp.Hint = "Move the photo up in list order";
			this.btnImageUp.Id = 18;
			this.btnImageUp.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnImageUp.ImageOptions.Image");
			this.btnImageUp.Name = "btnImageUp";
			this.btnImageUp.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnImageUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnImageUp_ItemClick);
			this.btnImageDown.Caption = "Move Down";
			this.btnImageDown.Hint = "Move the photo down in list order";
			this.btnImageDown.Id = 19;
			this.btnImageDown.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnImageDown.ImageOptions.Image");
			this.btnImageDown.Name = "btnImageDown";
			this.btnImageDown.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnImageDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnImageDown_ItemClick);
			this.btnImagePreview.Caption = "Photo Preview";
			this.btnImagePreview.Hint = "Show photo preview window";
			this.btnImagePreview.Id = 20;
			this.btnImagePreview.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnImagePreview.ImageOptions.Image");
			this.btnImagePreview.Name = "btnImagePreview";
			this.btnImagePreview.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnImagePreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnImagePreview_ItemClick);
			this.btnCustomize.Caption = "Customize Layout";
			this.btnCustomize.Id = 22;
			this.btnCustomize.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnCustomize.ImageOptions.Image");
			this.btnCustomize.Name = "btnCustomize";
			this.btnCustomize.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnCustomize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnCustomize_ItemClick);
			this.barButtonGroup1.Caption = "Alignment";
			this.barButtonGroup1.Id = 23;
			this.barButtonGroup1.Name = "barButtonGroup1";
			this.chkAlignLeft.Caption = "Left";
			this.chkAlignLeft.GroupIndex = 1;
			this.chkAlignLeft.Hint = "Align Left";
			this.chkAlignLeft.Id = 24;
			this.chkAlignLeft.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("chkAlignLeft.ImageOptions.Image");
			this.chkAlignLeft.Name = "chkAlignLeft";
			this.chkAlignLeft.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(chkAlignLeft_CheckedChanged);
			this.btnAlignCenter.Caption = "Align Center";
			this.btnAlignCenter.Id = 25;
			this.btnAlignCenter.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnAlignCenter.ImageOptions.Image");
			this.btnAlignCenter.Name = "btnAlignCenter";
			this.chkAlignCenter.Caption = "Center";
			this.chkAlignCenter.GroupIndex = 1;
			this.chkAlignCenter.Id = 26;
			this.chkAlignCenter.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("chkAlignCenter.ImageOptions.Image");
			this.chkAlignCenter.Name = "chkAlignCenter";
			this.chkAlignCenter.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(chkAlignCenter_CheckedChanged);
			this.chkAlignRight.Caption = "Right";
			this.chkAlignRight.GroupIndex = 1;
			this.chkAlignRight.Id = 27;
			this.chkAlignRight.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("chkAlignRight.ImageOptions.Image");
			this.chkAlignRight.Name = "chkAlignRight";
			this.chkAlignRight.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(chkAlignRight_CheckedChanged);
			this.btnFont.Caption = "Font";
			this.btnFont.Id = 28;
			this.btnFont.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnFont.ImageOptions.Image");
			this.btnFont.Name = "btnFont";
			this.btnFont.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnFont.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnFont_ItemClick);
			this.chkAlignPhotoLeft.Caption = "Left";
			this.chkAlignPhotoLeft.GroupIndex = 2;
			this.chkAlignPhotoLeft.Id = 29;
			this.chkAlignPhotoLeft.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("chkAlignPhotoLeft.ImageOptions.Image");
			this.chkAlignPhotoLeft.Name = "chkAlignPhotoLeft";
			this.chkAlignPhotoLeft.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.chkAlignPhotoLeft.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(chkAlignPhotoLeft_CheckedChanged);
			this.chkAlignPhotoCenter.Caption = "Center";
			this.chkAlignPhotoCenter.GroupIndex = 2;
			this.chkAlignPhotoCenter.Id = 30;
			this.chkAlignPhotoCenter.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("chkAlignPhotoCenter.ImageOptions.Image");
			this.chkAlignPhotoCenter.Name = "chkAlignPhotoCenter";
			this.chkAlignPhotoCenter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.chkAlignPhotoCenter.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(chkAlignPhotoCenter_CheckedChanged);
			this.chkAlignPhotoRight.Caption = "Right";
			this.chkAlignPhotoRight.GroupIndex = 2;
			this.chkAlignPhotoRight.Id = 31;
			this.chkAlignPhotoRight.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("chkAlignPhotoRight.ImageOptions.Image");
			this.chkAlignPhotoRight.Name = "chkAlignPhotoRight";
			this.chkAlignPhotoRight.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.chkAlignPhotoRight.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(chkAlignPhotoRight_CheckedChanged);
			this.btnFontDesc.Caption = "Font";
			this.btnFontDesc.Id = 32;
			this.btnFontDesc.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnFontDesc.ImageOptions.Image");
			this.btnFontDesc.Name = "btnFontDesc";
			this.btnFontDesc.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnFontDesc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnFontDesc_ItemClick);
			this.btnAlignLeftDesc.Caption = "Left";
			this.btnAlignLeftDesc.Id = 33;
			this.btnAlignLeftDesc.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnAlignLeftDesc.ImageOptions.Image");
			this.btnAlignLeftDesc.Name = "btnAlignLeftDesc";
			this.btnAlignLeftDesc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnAlignLeftDesc_ItemClick);
			this.btnAlignCenterDesc.Caption = "Center";
			this.btnAlignCenterDesc.Id = 34;
			this.btnAlignCenterDesc.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnAlignCenterDesc.ImageOptions.Image");
			this.btnAlignCenterDesc.Name = "btnAlignCenterDesc";
			this.btnAlignCenterDesc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnAlignCenterDesc_ItemClick);
			this.btnAlignRightDesc.Caption = "Right";
			this.btnAlignRightDesc.Id = 35;
			this.btnAlignRightDesc.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnAlignRightDesc.ImageOptions.Image");
			this.btnAlignRightDesc.Name = "btnAlignRightDesc";
			this.btnAlignRightDesc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnAlignRightDesc_ItemClick);
			this.btnLayoutLoad.Caption = "Load";
			this.btnLayoutLoad.Id = 36;
			this.btnLayoutLoad.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnLayoutLoad.ImageOptions.Image");
			this.btnLayoutLoad.Name = "btnLayoutLoad";
			this.btnLayoutLoad.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnLayoutLoad.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnLayoutLoad_ItemClick);
			this.btnLayoutSave.Caption = "Save";
			this.btnLayoutSave.Id = 37;
			this.btnLayoutSave.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnLayoutSave.ImageOptions.Image");
			this.btnLayoutSave.Name = "btnLayoutSave";
			this.btnLayoutSave.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.btnLayoutSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnLayoutSave_ItemClick);
			this.btnShowBorder.Caption = "Border";
			this.btnShowBorder.Id = 38;
			this.btnShowBorder.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("btnShowBorder.ImageOptions.Image");
			this.btnShowBorder.Name = "btnShowBorder";
			this.chkBorder.BindableChecked = true;
			this.chkBorder.Caption = "Show Border";
			this.chkBorder.Checked = true;
			this.chkBorder.Id = 39;
			this.chkBorder.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("chkBorder.ImageOptions.Image");
			this.chkBorder.Name = "chkBorder";
			this.chkBorder.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			this.chkBorder.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(chkBorder_CheckedChanged);
			this.ribbonPage2.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { this.ribbonPageGroup2, this.ribbonPageGroup4, this.ribbonPageGroup5 });
			this.ribbonPage2.Name = "ribbonPage2";
			this.ribbonPage2.Text = "Photo";
			this.ribbonPageGroup2.ItemLinks.Add(this.btnAddPhoto);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnBatchAdd);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnDuplicate, true);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnEditPhoto, true);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnDeletePhoto, true);
			this.ribbonPageGroup2.ItemLinks.Add(this.btnExportPhoto, true);
			this.ribbonPageGroup2.Name = "ribbonPageGroup2";
			this.ribbonPageGroup2.Text = "Photo";
			this.ribbonPageGroup4.ItemLinks.Add(this.btnImagePrev);
			this.ribbonPageGroup4.ItemLinks.Add(this.btnImageNext);
			this.ribbonPageGroup4.Name = "ribbonPageGroup4";
			this.ribbonPageGroup4.Text = "Navigate";
			this.ribbonPageGroup5.ItemLinks.Add(this.btnImageUp);
			this.ribbonPageGroup5.ItemLinks.Add(this.btnImageDown);
			this.ribbonPageGroup5.Name = "ribbonPageGroup5";
			this.ribbonPageGroup5.Text = "List Order";
			this.ribbonPage3.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { this.ribbonPageGroup6, this.ribbonPageGroup7, this.ribbonPageGroup8, this.ribbonPageGroup9 });
			this.ribbonPage3.Name = "ribbonPage3";
			this.ribbonPage3.Text = "Layout";
			this.ribbonPageGroup6.ItemLinks.Add(this.btnLayoutLoad);
			this.ribbonPageGroup6.ItemLinks.Add(this.btnLayoutSave);
			this.ribbonPageGroup6.ItemLinks.Add(this.btnPreviewReport, true);
			this.ribbonPageGroup6.ItemLinks.Add(this.chkBorder, true);
			this.ribbonPageGroup6.Name = "ribbonPageGroup6";
			this.ribbonPageGroup6.Text = "View";
			this.ribbonPageGroup7.ItemLinks.Add(this.btnFont);
			this.ribbonPageGroup7.ItemLinks.Add(this.chkAlignLeft, true);
			this.ribbonPageGroup7.ItemLinks.Add(this.chkAlignCenter);
			this.ribbonPageGroup7.ItemLinks.Add(this.chkAlignRight);
			this.ribbonPageGroup7.Name = "ribbonPageGroup7";
			this.ribbonPageGroup7.Text = "Caption";
			this.ribbonPageGroup8.ItemLinks.Add(this.chkAlignPhotoLeft);
			this.ribbonPageGroup8.ItemLinks.Add(this.chkAlignPhotoCenter);
			this.ribbonPageGroup8.ItemLinks.Add(this.chkAlignPhotoRight);
			this.ribbonPageGroup8.Name = "ribbonPageGroup8";
			this.ribbonPageGroup8.Text = "Photo";
			this.ribbonPageGroup9.ItemLinks.Add(this.btnFontDesc);
			this.ribbonPageGroup9.ItemLinks.Add(this.btnAlignLeftDesc, true);
			this.ribbonPageGroup9.ItemLinks.Add(this.btnAlignCenterDesc);
			this.ribbonPageGroup9.ItemLinks.Add(this.btnAlignRightDesc);
			this.ribbonPageGroup9.Name = "ribbonPageGroup9";
			this.ribbonPageGroup9.Text = "Description";
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(786, 590);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 23);
			this.panel1.TabIndex = 2;
			this.btnOK.Location = new System.Drawing.Point(44, 0);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(btnOK_Click);
			this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnCancel.Location = new System.Drawing.Point(125, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Close";
			this.btnCancel.ToolTip = "Close Manager";
			this.btnCancel.Click += new System.EventHandler(simpleButton1_Click);
			this.tbMain.Controls.Add(this.tpgList);
			this.tbMain.Controls.Add(this.tpgDetail);
			this.tbMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbMain.Location = new System.Drawing.Point(3, 3);
			this.tbMain.Name = "tbMain";
			this.tbMain.SelectedIndex = 0;
			this.tbMain.Size = new System.Drawing.Size(983, 581);
			this.tbMain.TabIndex = 1;
			this.tbMain.SelectedIndexChanged += new System.EventHandler(tabControl1_SelectedIndexChanged);
			this.tpgList.Location = new System.Drawing.Point(4, 22);
			this.tpgList.Name = "tpgList";
			this.tpgList.Padding = new System.Windows.Forms.Padding(3);
			this.tpgList.Size = new System.Drawing.Size(975, 555);
			this.tpgList.TabIndex = 1;
			this.tpgList.Text = "Photos";
			this.tpgList.UseVisualStyleBackColor = true;
			this.tpgDetail.Controls.Add(this.vScrollBar1);
			this.tpgDetail.Controls.Add(this.grdDetail);
			this.tpgDetail.Location = new System.Drawing.Point(4, 22);
			this.tpgDetail.Name = "tpgDetail";
			this.tpgDetail.Padding = new System.Windows.Forms.Padding(3);
			this.tpgDetail.Size = new System.Drawing.Size(976, 549);
			this.tpgDetail.TabIndex = 0;
			this.tpgDetail.Text = "Detail";
			this.tpgDetail.UseVisualStyleBackColor = true;
			this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
			this.vScrollBar1.Location = new System.Drawing.Point(956, 3);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(17, 543);
			this.vScrollBar1.TabIndex = 1;
			this.vScrollBar1.Visible = false;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(vScrollBar1_Scroll);
			this.grdDetail.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdDetail.Location = new System.Drawing.Point(3, 3);
			this.grdDetail.MainView = this.lvDetail;
			this.grdDetail.MenuManager = this.ribbonControl1;
			this.grdDetail.Name = "grdDetail";
			this.grdDetail.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemImageEdit1, this.repositoryItemMemoEdit1, this.repositoryItemImageEdit2, this.repositoryItemPictureEdit1, this.repositoryItemMemoEdit2 });
			this.grdDetail.Size = new System.Drawing.Size(970, 543);
			this.grdDetail.TabIndex = 0;
			this.grdDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.lvDetail });
			this.grdDetail.Click += new System.EventHandler(grdDetail_Click);
			this.lvDetail.CardMinSize = new System.Drawing.Size(753, 424);
			this.lvDetail.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] { this.colPhotoIndex, this.colPhotoCaption, this.colPhotoDescription, this.colPhotoFileName, this.colPhotoImage });
			this.lvDetail.DetailHeight = 284;
			this.lvDetail.GridControl = this.grdDetail;
			this.lvDetail.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutViewField_colPhotoIndex, this.layoutViewField_colPhotoFileName });
			this.lvDetail.Name = "lvDetail";
			this.lvDetail.OptionsPrint.PrintCardCaption = false;
			this.lvDetail.OptionsView.ShowCardCaption = false;
			this.lvDetail.OptionsView.ShowCardLines = false;
			this.lvDetail.TemplateCard = this.layoutViewCard1;
			this.lvDetail.VisibleRecordIndexChanged += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewVisibleRecordIndexChangedEventHandler(lvDetail_VisibleRecordIndexChanged);
			this.lvDetail.Layout += new System.EventHandler(lvDetail_Layout);
			this.colPhotoIndex.CustomizationCaption = "Index";
			this.colPhotoIndex.FieldName = "Index";
			this.colPhotoIndex.LayoutViewField = this.layoutViewField_colPhotoIndex;
			this.colPhotoIndex.MinWidth = 17;
			this.colPhotoIndex.Name = "colPhotoIndex";
			this.colPhotoIndex.Width = 64;
			this.layoutViewField_colPhotoIndex.EditorPreferredWidth = 20;
			this.layoutViewField_colPhotoIndex.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colPhotoIndex.Name = "layoutViewField_colPhotoIndex";
			this.layoutViewField_colPhotoIndex.Size = new System.Drawing.Size(845, 382);
			this.layoutViewField_colPhotoIndex.TextSize = new System.Drawing.Size(88, 13);
			this.colPhotoCaption.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 12f, System.Drawing.FontStyle.Bold);
			this.colPhotoCaption.AppearanceCell.Options.UseFont = true;
			this.colPhotoCaption.AppearanceCell.Options.UseTextOptions = true;
			this.colPhotoCaption.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colPhotoCaption.CustomizationCaption = "Caption";
			this.colPhotoCaption.FieldName = "Caption";
			this.colPhotoCaption.LayoutViewField = this.layoutViewField_colPhotoCaption;
			this.colPhotoCaption.MinWidth = 17;
			this.colPhotoCaption.Name = "colPhotoCaption";
			this.colPhotoCaption.Width = 64;
			this.layoutViewField_colPhotoCaption.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI", 12f);
			this.layoutViewField_colPhotoCaption.AppearanceItemCaption.Options.UseFont = true;
			this.layoutViewField_colPhotoCaption.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutViewField_colPhotoCaption.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.layoutViewField_colPhotoCaption.EditorPreferredWidth = 729;
			this.layoutViewField_colPhotoCaption.Location = new System.Drawing.Point(0, 0);
			this.layoutViewField_colPhotoCaption.Name = "layoutViewField_colPhotoCaption";
			this.layoutViewField_colPhotoCaption.Size = new System.Drawing.Size(733, 24);
			this.layoutViewField_colPhotoCaption.TextSize = new System.Drawing.Size(0, 0);
			this.layoutViewField_colPhotoCaption.TextVisible = false;
			this.colPhotoDescription.AppearanceCell.Options.UseTextOptions = true;
			this.colPhotoDescription.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colPhotoDescription.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.colPhotoDescription.ColumnEdit = this.repositoryItemMemoEdit2;
			this.colPhotoDescription.CustomizationCaption = "Description";
			this.colPhotoDescription.FieldName = "Description";
			this.colPhotoDescription.LayoutViewField = this.layoutViewField_colPhotoDescription;
			this.colPhotoDescription.MinWidth = 17;
			this.colPhotoDescription.Name = "colPhotoDescription";
			this.colPhotoDescription.Width = 64;
			this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
			this.layoutViewField_colPhotoDescription.EditorPreferredWidth = 729;
			this.layoutViewField_colPhotoDescription.Location = new System.Drawing.Point(0, 234);
			this.layoutViewField_colPhotoDescription.Name = "layoutViewField_colPhotoDescription";
			this.layoutViewField_colPhotoDescription.Size = new System.Drawing.Size(733, 170);
			this.layoutViewField_colPhotoDescription.TextSize = new System.Drawing.Size(0, 0);
			this.layoutViewField_colPhotoDescription.TextVisible = false;
			this.colPhotoFileName.FieldName = "Filename";
			this.colPhotoFileName.LayoutViewField = this.layoutViewField_colPhotoFileName;
			this.colPhotoFileName.MinWidth = 17;
			this.colPhotoFileName.Name = "colPhotoFileName";
			this.colPhotoFileName.OptionsColumn.AllowShowHide = false;
			this.colPhotoFileName.Width = 64;
			this.layoutViewField_colPhotoFileName.EditorPreferredWidth = 691;
			this.layoutViewField_colPhotoFileName.Location = new System.Drawing.Point(0, 80);
			this.layoutViewField_colPhotoFileName.Name = "layoutViewField_colPhotoFileName";
			this.layoutViewField_colPhotoFileName.Size = new System.Drawing.Size(753, 26);
			this.layoutViewField_colPhotoFileName.TextSize = new System.Drawing.Size(57, 20);
			this.colPhotoImage.AppearanceCell.Options.UseTextOptions = true;
			this.colPhotoImage.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colPhotoImage.ColumnEdit = this.repositoryItemPictureEdit1;
			this.colPhotoImage.CustomizationCaption = "Photo";
			this.colPhotoImage.FieldName = "Photo";
			this.colPhotoImage.LayoutViewField = this.layoutViewField_colPhotoImage;
			this.colPhotoImage.MinWidth = 17;
			this.colPhotoImage.Name = "colPhotoImage";
			this.colPhotoImage.Width = 64;
			this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
			this.repositoryItemPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.repositoryItemPictureEdit1.ZoomingOperationMode = DevExpress.XtraEditors.Repository.ZoomingOperationMode.MouseWheel;
			this.layoutViewField_colPhotoImage.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutViewField_colPhotoImage.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.layoutViewField_colPhotoImage.EditorPreferredWidth = 729;
			this.layoutViewField_colPhotoImage.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
			this.layoutViewField_colPhotoImage.Location = new System.Drawing.Point(0, 24);
			this.layoutViewField_colPhotoImage.Name = "layoutViewField_colPhotoImage";
			this.layoutViewField_colPhotoImage.Size = new System.Drawing.Size(733, 210);
			this.layoutViewField_colPhotoImage.StartNewLine = true;
			this.layoutViewField_colPhotoImage.TextSize = new System.Drawing.Size(0, 0);
			this.layoutViewField_colPhotoImage.TextVisible = false;
			this.layoutViewCard1.CaptionImageOptions.Visible = false;
			this.layoutViewCard1.CustomizationFormText = "TemplateCard";
			this.layoutViewCard1.GroupBordersVisible = false;
			this.layoutViewCard1.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
			this.layoutViewCard1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutViewField_colPhotoCaption, this.layoutViewField_colPhotoDescription, this.layoutViewField_colPhotoImage });
			this.layoutViewCard1.Name = "layoutViewCard1";
			this.layoutViewCard1.OptionsItemText.TextToControlDistance = 5;
			this.layoutViewCard1.Text = "TemplateCard";
			this.repositoryItemImageEdit1.AutoHeight = false;
			this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
			this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
			this.repositoryItemImageEdit2.AutoHeight = false;
			this.repositoryItemImageEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			this.repositoryItemImageEdit2.Name = "repositoryItemImageEdit2";
			this.photoGroupBindingSource.DataSource = typeof(TubeProUI.DataSources.PhotoGroup);
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
			this.tableLayoutPanel1.Controls.Add(this.tbMain, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 147);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 86.03352f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(989, 616);
			this.tableLayoutPanel1.TabIndex = 3;
			this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(tableLayoutPanel1_Paint);
			this.dockManager1.Form = this;
			this.dockManager1.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] { this.dpPreview });
			this.dockManager1.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.StatusBar", "System.Windows.Forms.MenuStrip", "System.Windows.Forms.StatusStrip", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl", "DevExpress.XtraBars.Navigation.OfficeNavigationBar", "DevExpress.XtraBars.Navigation.TileNavPane", "DevExpress.XtraBars.TabFormControl" });
			this.dpPreview.Controls.Add(this.dockPanel1_Container);
			this.dpPreview.Dock = DevExpress.XtraBars.Docking.DockingStyle.Float;
			this.dpPreview.FloatLocation = new System.Drawing.Point(710, 378);
			this.dpPreview.FloatSize = new System.Drawing.Size(324, 310);
			this.dpPreview.ID = new System.Guid("685e3036-11ba-4c68-8757-8d9ab4029a87");
			this.dpPreview.Location = new System.Drawing.Point(-28087, -26624);
			this.dpPreview.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.dpPreview.Name = "dpPreview";
			this.dpPreview.OriginalSize = new System.Drawing.Size(200, 200);
			this.dpPreview.SavedIndex = 0;
			this.dpPreview.Size = new System.Drawing.Size(278, 252);
			this.dpPreview.Text = "Photo";
			this.dpPreview.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
			this.dockPanel1_Container.Controls.Add(this.picPreview);
			this.dockPanel1_Container.Location = new System.Drawing.Point(3, 31);
			this.dockPanel1_Container.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.dockPanel1_Container.Name = "dockPanel1_Container";
			this.dockPanel1_Container.Size = new System.Drawing.Size(271, 218);
			this.dockPanel1_Container.TabIndex = 0;
			this.picPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picPreview.Location = new System.Drawing.Point(0, 0);
			this.picPreview.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.picPreview.Name = "picPreview";
			this.picPreview.Size = new System.Drawing.Size(271, 218);
			this.picPreview.TabIndex = 0;
			this.picPreview.TabStop = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(989, 763);
			base.Controls.Add(this.tableLayoutPanel1);
			base.Controls.Add(this.ribbonControl1);
			base.IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("frmPhotoManager.IconOptions.Icon");
			base.Name = "frmPhotoManager";
			base.Ribbon = this.ribbonControl1;
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Photo Manager";
			this.Load += new System.EventHandler(frmImageReportManager_Load);
			this.SizeChanged += new System.EventHandler(frmPhotoManager_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.tbMain.ResumeLayout(false);
			this.tpgDetail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdDetail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lvDetail)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoIndex)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoDescription)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoFileName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewField_colPhotoImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.photoGroupBindingSource)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
			this.dpPreview.ResumeLayout(false);
			this.dockPanel1_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picPreview)).EndInit();
			this.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
