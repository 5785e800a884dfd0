/*
 * A ribbon dialog lets the user reshape a data source's report grid on a private copy and then
 * push that layout into the project. Assigning rptDataSource or rptGridView binds the data
 * source's dataTable to gcRptData, copies the report view's full layout into gridViewRpt through a
 * memory stream, adds hidden helper columns, and resyncs column visibility and the ribbon check
 * items. Ribbon commands then change the filter, columns, captions, fonts and alignment on
 * gridViewRpt. rptApplyChanges, run from OK, Apply, Preview, or New when the user agrees, writes
 * that layout into the report view and into GridViews[1] of every data source in every section,
 * then refreshes the headers. Page setup, renames and the header sync flag write straight to the
 * data objects instead, and exports go to files either from the editor grid or through the data
 * source. One of the two properties must be set before the dialog is used, because nearly every
 * handler reads the data source field.
 */
namespace TubeProUI.DataSources.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;
    using TubeProUI.DataSources.Forms.DataReportEditor;

    using DevExpress.XtraEditors;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraRichEdit;
    using DevExpress.XtraRichEdit.Commands;
    using RENREDOR.Classes.Objects;
    using RENREDOR.Classes.Objects.Static;
    using RENREDOR.TubePro.Classes;

    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using TubeProForms;

    /// <summary>
    /// This is a dialog that edits one data source's report view through a private copy in
    /// gridViewRpt. Edits reach the real views only when they are applied with OK, Apply or
    /// Preview.
    /// </summary>
    public class frmDataReportViewEditor : XtraForm
    {
        /// <summary>
        /// The data source being edited, set by either public property setter. Page setup, the
        /// filter check items, apply, export and preview all read it. Until it is set, those
        /// handlers throw a null reference, and most of them end in an empty catch, so the command
        /// silently does nothing.
        /// </summary>
        private DataSource _rptDataSource;
        /// <summary>
        /// The real report view, normally GridViews[1] of the data source. rptApplyChanges writes
        /// the edited layout into it, and the editor grid is a separate object, so edits stay off
        /// this view until an apply runs.
        /// </summary>
        private GridView _rptGridView;
        private IContainer components;
        private RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarButtonItem btnFileNew;
        private DevExpress.XtraBars.BarButtonItem btnOpen;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private DevExpress.XtraBars.BarButtonItem btnExport;
        private DevExpress.XtraBars.BarButtonItem btnPreview;
        private DevExpress.XtraBars.BarButtonItem btnPrint;
        private DevExpress.XtraBars.BarButtonItem btnPageSetup;
        private DevExpress.XtraBars.BarButtonItem btnFilter;
        private DevExpress.XtraBars.BarButtonItem btnHideColumn;
        private DevExpress.XtraBars.BarCheckItem chkShowAllDefects;
        private DevExpress.XtraBars.BarCheckItem chkMaxOnly;
        private DevExpress.XtraBars.BarCheckItem chkShowAllRows;
        /// <summary>
        /// This toggle is driven from rptGridView1_FocusedColumnChanged so that it shows whether
        /// the focused column is excluded from printing.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem rptChkHideColumn;
        private DevExpress.XtraBars.BarButtonItem btnClose;
        private DevExpress.XtraBars.BarButtonItem btnColumnChooser;
        private DevExpress.XtraBars.BarButtonItem btnHideInReport;
        private DevExpress.XtraBars.BarButtonItem btnRenameColumn;
        private DevExpress.XtraBars.BarButtonItem btnRename;
        /// <summary>
        /// The header text box. Both setters fill it from the report view's ViewCaption, and
        /// rptApplyChanges reads it back into the caption of the editor grid and the report view.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem beHeader;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarButtonItem btnFont;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItem1;
        private DevExpress.XtraBars.BarSubItem mnuAlignment;
        private DevExpress.XtraBars.BarButtonItem btnAlignLeft;
        private DevExpress.XtraBars.BarButtonItem btnAlignCenter;
        private DevExpress.XtraBars.BarButtonItem btnAlignRight;
        /// <summary>
        /// One font dialog is shared by the cell font and header font commands, and neither sets
        /// its Font before showing it. It therefore opens with whatever font was last picked in
        /// either command.
        /// </summary>
        private System.Windows.Forms.FontDialog cdlFont;
        private DevExpress.XtraBars.BarButtonItem btnHeaderFont;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem btnHeaderAlignLeft;
        private DevExpress.XtraBars.BarButtonItem btnHeaderAlignCenter;
        private DevExpress.XtraBars.BarButtonItem btnHeaderAlignRight;
        private DevExpress.XtraBars.BarButtonItem btnHeaderSetup;
        private DevExpress.XtraBars.BarButtonItem btnPreviewReport;
        private DevExpress.XtraBars.BarButtonItem btnSavePdf;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        /// <summary>
        /// The Apply button, wired to rptBtnApply_Click. It applies the edits without closing the
        /// dialog.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        /// <summary>
        /// The editor's grid control. The setters bind it to the data source's dataTable, so the
        /// editor shows the live rows while the layout being edited is only a copy.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcRptData;
        /// <summary>
        /// The private grid view that all ribbon commands edit. It starts with the designer's
        /// columns, sort and max-defect filter, and a full layout restore in either setter replaces
        /// them with the report view's layout.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewRpt;
        private GridColumn colEntry;
        private GridColumn colSection;
        private GridColumn colRow;
        private GridColumn colTube;
        private GridColumn colPercent;
        private GridColumn colCode;
        private GridColumn gridColumn1;
        private GridColumn colNominalWall;
        private GridColumn colActualWallLoss;
        private GridColumn colRemainingWall;
        private GridColumn colSide;
        private GridColumn colVolts;
        private GridColumn colDeg;
        private GridColumn colChannel;
        private GridColumn colLandmark;
        private GridColumn colLocation;
        private GridColumn colExtent;
        private GridColumn colComment;
        private GridColumn colFilename;
        private OpenFileDialog cdlOpen;
        /// <summary>
        /// One save dialog is shared by template save, export and Save PDF. Each sets its own
        /// Filter and Title, but template save leaves FileName and DefaultExt as the last export or
        /// PDF save set them.
        /// </summary>
        private SaveFileDialog cdlSave;
        private GridColumn colRowAA;
        private GridColumn colTubeAA;
        /// <summary>
        /// Mirrors the layout-wide "Same Headers For All Data Report" flag. rptSetCheckedStatus
        /// reads the flag into it, and its CheckedChanged handler writes the flag back.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem baSyncDataReports;

        /// <summary>
        /// Only the controls are built here. Nothing is bound to data until rptDataSource or
        /// rptGridView is assigned.
        /// </summary>
        public frmDataReportViewEditor()
        {
            this.InitializeComponent();
        }

        private void chkHideColumn_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        private void btnPageSetup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Page setup writes its results straight into the data sources' properties, so it
            // takes effect even if the dialog is later closed with Cancel.
            rptShowDataPageSetupDialog();
        }

        /// <summary>
        /// This opens the RichEdit paper setup dialog on a scratch document that is primed with the
        /// stored page settings. The result is then saved back to every data source as string
        /// properties.
        /// </summary>
        public void rptShowDataPageSetupDialog()
        {
            try { 
                // This RichEdit control exists only to host the paper setup dialog. It is never
                // added to the form, and its first section holds the page values loaded below and
                // read back after the dialog.
                DevExpress.XtraRichEdit.RichEditControl _formattedText = new DevExpress.XtraRichEdit.RichEditControl();

                // With the unit set to inches, every margin, width and height read and written
                // below is in inches. For example, a 1 inch left margin is stored as the text "1".
                _formattedText.Document.Unit = DevExpress.Office.DocumentUnit.Inch;
                _formattedText.Document.Sections[0].Margins.Left = 0f;
                _formattedText.Document.Sections[0].Margins.Top = 0f;
                _formattedText.Document.Sections[0].Margins.Right = 0f;
                _formattedText.Document.Sections[0].Margins.Bottom = 0f;
                // Zero margins and portrait are set before loading, so a data source with none of
                // the keys opens the dialog with these values instead of the control's own
                // defaults.
                _formattedText.Document.Sections[0].Page.Landscape = false;

                // Page settings are kept as string custom properties on the data source. Any key
                // that is absent leaves the zero margins and portrait defaults set above.
                if (_rptDataSource.BaseProperties.CustomProperty("mgl", true).Value != null)
                {
                    _formattedText.Document.Sections[0].Margins.Left = (float)HelperFunctions.sdbl(_rptDataSource.BaseProperties.CustomProperty("mgl", true).Value);
                }

                if (_rptDataSource.BaseProperties.CustomProperty("mgr", true) != null)
                {
                    _formattedText.Document.Sections[0].Margins.Right = (float)HelperFunctions.sdbl(_rptDataSource.BaseProperties.CustomProperty("mgr", true).Value);
                }

                if (_rptDataSource.BaseProperties.CustomProperty("mgt", true) != null)
                {
                    _formattedText.Document.Sections[0].Margins.Top = (float)HelperFunctions.sdbl(_rptDataSource.BaseProperties.CustomProperty("mgt", true).Value);
                }

                if (_rptDataSource.BaseProperties.CustomProperty("mgb", true) != null)
                {
                    _formattedText.Document.Sections[0].Margins.Bottom = (float)HelperFunctions.sdbl(_rptDataSource.BaseProperties.CustomProperty("mgb", true).Value);
                }

                if (_rptDataSource.BaseProperties.CustomProperty("PaperKind", true) != null)
                {
                    // The paper kind is stored as the integer value of the PaperKind enum. Unlike
                    // width and height, this read has no inner try, so text that is not a number
                    // throws into the outer catch and the dialog never opens.
                    _formattedText.Document.Sections[0].Page.PaperKind = (PaperKind)Convert.ToInt32(_rptDataSource.BaseProperties.CustomProperty("PaperKind", true).Value);
                }

                // Each dimension is applied only when it parses to a positive number. A value that
                // cannot be converted is swallowed here so that the other settings still load.
                try { 
                    if (_rptDataSource.BaseProperties.CustomProperty("paperWidth", true) != null)
                    {
                        if (Convert.ToSingle(_rptDataSource.BaseProperties.CustomProperty("paperWidth", true).Value) > 0)
                        {
                            _formattedText.Document.Sections[0].Page.Width = Convert.ToSingle(_rptDataSource.BaseProperties.CustomProperty("paperWidth", true).Value);
                        }
                    }
                }
                catch
                {
                }

                try
                { 
                    if (_rptDataSource.BaseProperties.CustomProperty("paperHeight", true) != null)
                    {
                        if (Convert.ToSingle(_rptDataSource.BaseProperties.CustomProperty("paperHeight", true).Value) > 0)
                        {
                            _formattedText.Document.Sections[0].Page.Height = Convert.ToSingle(_rptDataSource.BaseProperties.CustomProperty("paperHeight", true).Value);

                        }
                    }
                }
                catch
                {
                }

                try
                { 
                    // Landscape is turned on only by the exact text "Yes". Any other value keeps
                    // the page in portrait.
                    if (_rptDataSource.BaseProperties.CustomProperty("Page Landscape", true) != null)
                    {
                        if (_rptDataSource.BaseProperties.CustomProperty("Page Landscape", true).Value == "Yes")
                        {
                            _formattedText.Document.Sections[0].Page.Landscape = true;
                        }
                    }
                }
                catch
                {
                }

                // The paper setup dialog edits the document section in place. The values read
                // below are whatever the user left in the dialog, or the loaded values if it was
                // cancelled.
                new ShowPagePaperSetupFormCommand(_formattedText).Execute();

                PaperKind _paperKind = _formattedText.Document.Sections[0].Page.PaperKind;
                bool _landscape = _formattedText.Document.Sections[0].Page.Landscape;
                float _paperWidth = 0;
                float _paperHeight = 0;

                // Marking the report image as out of date makes the next preview or export rebuild
                // it with the new page settings.
                _rptDataSource.ReportImageUpToDate = false;
                // Width and height are taken crosswise here and stored crosswise again below. In
                // portrait, paperWidth ends up as Page.Width and paperHeight as Page.Height. In
                // landscape, paperWidth ends up as Page.Height and paperHeight as Page.Width. For
                // example, a landscape page with Width 11 and Height 8.5 is stored as paperWidth
                // 8.5 and paperHeight 11.
                if (_landscape == true)
                {
                    _paperHeight = _formattedText.Document.Sections[0].Page.Height;
                    _paperWidth = _formattedText.Document.Sections[0].Page.Width;
                }
                else
                {
                    _paperWidth = _formattedText.Document.Sections[0].Page.Height;
                    _paperHeight = _formattedText.Document.Sections[0].Page.Width;
                }

                // The margins are read after the dialog closes, so they hold the user's values, or
                // the loaded ones if the dialog was cancelled.
                float _margin_left = _formattedText.Document.Sections[0].Margins.Left;
                float _margin_top = _formattedText.Document.Sections[0].Margins.Top;
                float _margin_right = _formattedText.Document.Sections[0].Margins.Right;
                float _margin_bottom = _formattedText.Document.Sections[0].Margins.Bottom;

                //Do for all datasource
                foreach (Section sec in Globals.Project.Layout.Sections)
                {
                    // The same page settings go to every data source in every section, including
                    // the one being edited, so one page setup changes every data report. Only the
                    // edited data source had its report image marked out of date above.
                    foreach (DataSource ds in sec.DataSources)
                    {
                        // The values are stored as text using the current culture's number format.
                        // They are parsed back with HelperFunctions.sdbl and Convert.ToSingle when
                        // the dialog is next opened.
                        ds.BaseProperties.CustomProperty("mgl", true).Value = _margin_left.ToString();
                        ds.BaseProperties.CustomProperty("mgr", true).Value = _margin_right.ToString();
                        ds.BaseProperties.CustomProperty("mgt", true).Value = _margin_top.ToString();
                        ds.BaseProperties.CustomProperty("mgb", true).Value = _margin_bottom.ToString();
                        // The enum is written as its integer text, which is the form the load step
                        // above reads back with Convert.ToInt32.
                        ds.BaseProperties.CustomProperty("PaperKind", true).Value = Convert.ToInt32(_paperKind).ToString();
                        // paperWidth receives _paperHeight and paperHeight receives _paperWidth.
                        // Together with the branch above, this gives the mapping traced there.
                        ds.BaseProperties.CustomProperty("paperWidth", true).Value = _paperHeight.ToString();
                        ds.BaseProperties.CustomProperty("paperHeight", true).Value = _paperWidth.ToString();
                        if (_landscape == true)
                        {
                            // Only the exact text "Yes" is treated as landscape, both by the load
                            // step above and by gridView1Rpt_PrintInitialize.
                            ds.BaseProperties.CustomProperty("Page Landscape", true).Value = "Yes";
                        }
                        else
                        {
                            ds.BaseProperties.CustomProperty("Page Landscape", true).Value = "No";
                        }
                    }
                }
            }
            catch (Exception exc)
            {

            }
        }
        /// <summary>
        /// Brings the ribbon check items in line with the editor grid's current filter and the
        /// layout flag. Both setters call it at the end, and so does template load. For example, a
        /// restored filter "[IsMaxDefect] = 'Yes'" checks Max Only and clears Show All Rows,
        /// because the string is not empty.
        /// </summary>
        private void rptSetCheckedStatus()
        {
            try
            {
                // The check boxes are set by matching text inside the active filter string. They
                // only show as checked when the filter text contains exactly these substrings, so
                // any change to the filter strings set elsewhere must keep the same wording.
                chkMaxOnly.Checked = (gridViewRpt.ActiveFilterString.Contains("[IsMaxDefect] = 'Yes'"));
                chkShowAllDefects.Checked = (gridViewRpt.ActiveFilterString.Contains("Not IsNullOrEmpty([Code]) Or [Percent] Is Not Null)"));
                // An empty or null filter string means no filter is applied, so every row is
                // shown.
                chkShowAllRows.Checked = String.IsNullOrEmpty(gridViewRpt.ActiveFilterString);
                // This runs last and needs _rptDataSource.Section. If Section is null it throws
                // here, but the three filter items above have already been set.
                baSyncDataReports.Checked = (_rptDataSource.Section.Layout.BaseProperties.CustomProperty("Same Headers For All Data Report", true).Value == "Yes");
            }
            catch
            {
            }
        }
        private void rptChkMaxOnly_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The three filter items share GroupIndex 1. Checking one unchecks the others, and
                // each of them raises CheckedChanged, so this early return lets only the newly
                // checked item act.
                if (!chkMaxOnly.Checked)
                {
                    return;
                }
                // The data is recalculated before the filter changes, and DataChanged marks the
                // data source for refresh by its owner.
                _rptDataSource.Calculate();
                gridViewRpt.ActiveFilterString = "[IsMaxDefect]='Yes'";
                _rptDataSource.DataChanged = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// This follows the same steps as the max-only handler: recalculate, set the filter, then
        /// flag the data source as changed.
        /// </summary>
        private void rptChkShowAllDefects_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (!chkShowAllDefects.Checked)
                {
                    return;
                }
                _rptDataSource.Calculate();
                // This keeps rows with a non-empty code or a percent value, which drops rows that
                // have no defect.
                gridViewRpt.ActiveFilterString = "Not IsNullOrEmpty([Code]) Or [Percent] Is Not Null";
                _rptDataSource.DataChanged = true;
            }
            catch
            {
            }
        }
        /// <summary>
        /// This clears the filter instead of setting one, after the same recalculation.
        /// </summary>
        private void rptChkShowAllRows_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (!chkShowAllRows.Checked)
                {
                    return;
                }
                _rptDataSource.Calculate();
                // An empty filter string shows every row, including empty ones.
                gridViewRpt.ActiveFilterString = "";
                _rptDataSource.DataChanged = true;
            }
            catch 
            {
            }
        }
        /// <summary>
        /// This pushes the editor grid's layout and header caption into the report view and every
        /// data report in the project. It then refreshes the header properties and, when the layout
        /// says all sections share headers, syncs them.
        /// </summary>
        private void rptApplyChanges()
        {
            try
            {
                // This is the reverse of rptFormatColumns. What is visible in the editor becomes
                // exactly what prints, and this must happen before the layout is saved so that the
                // copies carry it.
                foreach (GridColumn col in gridViewRpt.Columns)
                {
                    if (col.Visible)
                    {
                        col.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.True;
                    }
                    else
                    {
                        col.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                    }
                } 

                // One stream holds the serialized layout. It is read once for the edited view and
                // then once more for each data source in the loops below.
                using (MemoryStream ms = new MemoryStream())
                {
                    // The report view's name is captured before any restore. A full-layout restore
                    // can carry over the editor view's name, so the original name is written back
                    // once the restore is done.
                    string _oldName = this._rptGridView.Name;

                    // beHeader must hold a value. A null EditValue throws on ToString, and the
                    // catch then ends the apply before any layout is written, although the
                    // Printable flags set above have already changed.
                    gridViewRpt.ViewCaption = beHeader.EditValue.ToString();
                    // After this loop every column's Printable is True or False and none is left
                    // at Default. The saved layout therefore fixes exactly which columns print.
                    gridViewRpt.SaveLayoutToStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                    ms.Flush();
                    // SaveLayoutToStream leaves the position at the end of what it wrote, so the
                    // stream is rewound before the first restore reads it.
                    ms.Seek(0, System.IO.SeekOrigin.Begin);

                    // When no report view was assigned, GridViews[1] of the data source receives
                    // the layout instead.
                    if (_rptGridView != null)
                    {
                        _rptGridView.RestoreLayoutFromStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                        _rptGridView.Name = _oldName;
                        // Putting the data source back into Tag lets the rptGridView setter find
                        // the owning DataSource from this view later.
                        _rptGridView.Tag = _rptDataSource;
                        _rptGridView.ViewCaption = beHeader.EditValue.ToString(); 
                    }
                    else
                    {
                        _rptDataSource.GridViews[1].RestoreLayoutFromStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                        _rptDataSource.GridViews[1].Name = _oldName;
                        _rptDataSource.GridViews[1].Tag = _rptDataSource;
                    }
                    // The edited layout is copied into GridViews[1] of every data source in every
                    // section of the project, so one edit changes all data reports. Each copy
                    // keeps its own name and gets its own data source as Tag.
                    foreach (Section section in Globals.Project.Layout.Sections)
                    {
                        // If _rptGridView is GridViews[1] of a data source in the project, it is
                        // restored a second time here from the same stream and keeps its name.
                        foreach (DataSource ds in section.DataSources)
                        {
                            // The stream is rewound for every data source because each restore
                            // reads it to the end. Without this, every data source after the first
                            // would be given an empty layout.
                            ms.Position = 0;
                            string _reportName = ds.GridViews[1].Name;
                            ds.GridViews[1].RestoreLayoutFromStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                            ds.GridViews[1].Name = _reportName;
                            ds.GridViews[1].Tag = ds;

                        }
                    }
                }
                // The header properties are refreshed after all layouts are in place, whether or
                // not the sync below runs.
                _rptDataSource.Section.Layout.UpdateHeaderProperties(_rptDataSource);
                // Headers are synced across sections only when the layout-wide flag is exactly
                // "Yes".
                if (_rptDataSource.Section.Layout.BaseProperties.CustomProperty("Same Headers For All Data Report", true).Value == "Yes")
                {
                    _rptDataSource.Section.Layout.SyncSectionDataReportHeaders(_rptDataSource);
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Assigning the data source binds its data table to the editor grid and loads GridViews[1]
        /// as the report being edited. Any failure while loading is swallowed, which leaves the
        /// form partly set up.
        /// </summary>
        public DataSource rptDataSource
        {
            get
            {
                return _rptDataSource;

            }
            set
            {
                try
                {
                    // The field is assigned first, so even if a later step throws, the getter
                    // returns the new data source while the grid still shows the old layout.
                    _rptDataSource = value;
                    // A null value throws on Name here, which leaves the field null and the grid
                    // and title unchanged.
                    this.Text = "Defect Report Editor - " + _rptDataSource.Name;
                    // The grid control finishes its initialization before its data source is bound
                    // and a layout is restored into gridViewRpt.
                    gcRptData.ForceInitialize();
                    this.gcRptData.DataSource = _rptDataSource.dataTable;
                    this.gcRptData.MainView = this.gridViewRpt;
                    // GridViews[1] is taken as the report view. GridViews[0] is a different view
                    // that only column renames touch in this form.
                    _rptGridView = _rptDataSource.GridViews[1];
                    beHeader.EditValue = _rptGridView.ViewCaption;
                    // The report named "Default" cannot be renamed.
                    btnRename.Enabled = _rptGridView.Name != "Default";

                    using (System.IO.MemoryStream _ms = new System.IO.MemoryStream())
                    {
                        // The view's Tag is cleared while its layout is saved and put back
                        // straight after. The saved layout is therefore taken with no Tag set, and
                        // the rptGridView setter can still find the owning DataSource through Tag
                        // afterwards.
                        _rptGridView.Tag = null;
                        _rptGridView.SaveLayoutToStream(_ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                        _rptGridView.Tag = _rptDataSource;
                        _ms.Flush();
                        _ms.Seek(0, System.IO.SeekOrigin.Begin);
                        // The report view's full layout replaces the editor grid's, including its
                        // filter and sort. The designer's starting filter lasts only until this
                        // point.
                        gridViewRpt.RestoreLayoutFromStream(_ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                        _ms.Close();
                    }
                    // These columns are added when a restored layout lacks them, so the fields
                    // stay reachable in the grid. They are hidden and non-printable, so they never
                    // appear in the printed report unless the user shows them.
                    if (gridViewRpt.Columns["Offset Y pos"] == null)
                    {
                        // Columns.Add creates an unbound column, and its FieldName, set next,
                        // links it to the data-table field of the same name.
                        GridColumn _gridColumn = gridViewRpt.Columns.Add();
                        _gridColumn.FieldName = "Offset Y pos";
                        _gridColumn.Caption = "Offset Y pos";
                        _gridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                        _gridColumn.Visible = false;
                    }

                    // Two added columns can share the caption "Row" while keeping different field
                    // names. FieldName, not Caption, decides which data-table column each one
                    // binds to.
                    if (gridViewRpt.Columns["Row AA"] == null)
                    {
                        GridColumn _gridColumn = gridViewRpt.Columns.Add();
                        _gridColumn.FieldName = "Row AA";
                        _gridColumn.Caption = "Row";
                        _gridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                        _gridColumn.Visible = false;
                    }
                    if (gridViewRpt.Columns["Tube AA"] == null)
                    {
                        GridColumn _gridColumn = gridViewRpt.Columns.Add();
                        _gridColumn.FieldName = "Tube AA";
                        _gridColumn.Caption = "Tube";
                        _gridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                        _gridColumn.Visible = false;
                    }
                    if (gridViewRpt.Columns["U-Tube Row"] == null)
                    {
                        GridColumn _gridColumn = gridViewRpt.Columns.Add();
                        _gridColumn.FieldName = "U-Tube Row";
                        _gridColumn.Caption = "Row";
                        _gridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                        _gridColumn.Visible = false;
                    }

                    // The rows are re-read after the helper columns are added, so the new columns
                    // and the restored filter take effect before the visibility pass.
                    gridViewRpt.RefreshData();
                    // Restoring a layout can leave visibility out of step with Printable.
                    // rptFormatColumns makes Printable the source of truth for what is shown.
                    rptFormatColumns();
                    rptSetCheckedStatus();
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Assigning a view takes its data source from the view's Tag, so the Tag must already hold
        /// a DataSource. The layout is then copied into the editor grid the same way the
        /// rptDataSource setter does it.
        /// </summary>
        public GridView rptGridView
        {
            get
            {
                return _rptGridView;
            }
            set
            {
                try
                {
                    _rptGridView = value;
                    beHeader.EditValue = _rptGridView.ViewCaption;

                    // A Tag that is not a DataSource makes this cast throw. A null Tag makes
                    // _ds.Section throw on the next line. In both cases the catch leaves
                    // _rptGridView and beHeader already switched while the grid keeps its previous
                    // layout.
                    var _ds = (RENREDOR.Classes.Objects.DataSource)_rptGridView.Tag;
                    // A data source with no section has no inspection to name, so the title shows
                    // only the report name.
                    if (_ds.Section == null)
                    {
                        this.Text = "Defect Report Editor - Report: " + _rptGridView.Name;
                    }
                    else
                    {
                        // The data source's Index selects the inspection, so it must be a valid
                        // position in Inspections.
                        this.Text = "Defect Report Editor - Report: " + _rptGridView.Name + " - Inspection:" + _ds.Section.Layout.Inspections[_ds.Index].InspectionName;
                    }
                    btnRename.Enabled = _rptGridView.Name != "Default";
                    // This is the same object as _ds. The field is set only now, so a failure
                    // while building the title leaves the previous data source in place.
                    _rptDataSource = (RENREDOR.Classes.Objects.DataSource)_rptGridView.Tag;
                    gcRptData.ForceInitialize();
                    this.gcRptData.DataSource = _rptDataSource.dataTable;
                    this.gcRptData.MainView = this.gridViewRpt;

                    using (System.IO.MemoryStream _ms = new System.IO.MemoryStream())
                    {
                        _rptGridView.Tag = null;
                        _rptGridView.SaveLayoutToStream(_ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                        _rptGridView.Tag = _rptDataSource;
                        _ms.Flush();
                        _ms.Seek(0, System.IO.SeekOrigin.Begin);
                        gridViewRpt.RestoreLayoutFromStream(_ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                        _ms.Close();
                    }
                    // Unlike the rptDataSource setter, this setter adds no "Offset Y pos" column.
                    // A view loaded this way shows that field only if its own layout contains it.
                    if (this.gridViewRpt.Columns["Row AA"] == null)
                    {
                        GridColumn _gridColumn = this.gridViewRpt.Columns.Add();
                        _gridColumn.FieldName = "Row AA";
                        _gridColumn.Caption = "Row";
                        _gridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                        _gridColumn.Visible = false;
                    }
                    if (this.gridViewRpt.Columns["Tube AA"] == null)
                    {
                        GridColumn _gridColumn = this.gridViewRpt.Columns.Add();
                        _gridColumn.FieldName = "Tube AA";
                        _gridColumn.Caption = "Tube";
                        _gridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                        _gridColumn.Visible = false;
                    }
                    if (this.gridViewRpt.Columns["U-Tube Row"] == null)
                    {
                        GridColumn _gridColumn = this.gridViewRpt.Columns.Add();
                        _gridColumn.FieldName = "U-Tube Row";
                        _gridColumn.Caption = "Row";
                        _gridColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                        _gridColumn.Visible = false;
                    }

                    gridViewRpt.RefreshData();
                    rptFormatColumns();
                    rptSetCheckedStatus();
                    // This setting is applied to the report view itself, not to the editor grid.
                    _rptGridView.OptionsFilter.ShowInHeaderSearchResults = ShowInHeaderSearchResultsMode.HideUntilFilterMenuClick;
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// The changes are applied before closing with OK. The shown code sets no OK result on the
        /// button itself, so this handler is what closes the dialog.
        /// </summary>
        private void rptBtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // rptApplyChanges catches its own exceptions, so a failed apply still closes the
                // dialog with OK.
                rptApplyChanges();
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
            }
        }
        private void rptBtnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only skips rptApplyChanges. Page setup, report and column renames, header
            // setup and the sync toggle have already written to the data objects, and they stay
            // changed.
            this.DialogResult = DialogResult.Cancel;
        }
        private void rptBtnPreview_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // This previews the editor grid itself, so it shows unapplied edits.
            // gridView1Rpt_PrintInitialize sets the orientation for it. The Preview button in
            // Report Page instead applies the edits and renders through the data source.
            gcRptData.ShowRibbonPrintPreview();
        }
        private void rptBtnFileNew_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Cancel aborts the whole action. No adds the new report without applying the
                // pending edits.
                DialogResult _result = MessageBox.Show("Do you want to apply the changes before adding a new report", "Apply Changes?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (_result == DialogResult.Yes)
                {
                    rptApplyChanges();
                }
                else if (_result == DialogResult.Cancel)
                {
                    return;
                }
        
                // The add-report dialog is given the whole project, and only its ViewName is read
                // back after OK.
                TubeProUI.Forms.DB.frmAddNewTubeReport _form = new TubeProUI.Forms.DB.frmAddNewTubeReport();
                _form.Initialize(Globals.Project);
                if (_form.ShowDialog() == DialogResult.OK)
                {
                    // The new view is named and made the active sub-report, and its page images
                    // are generated before the editor switches to it. The switch happens through
                    // the rptGridView setter, which loads the view's layout into the grid.
                    GridView _gridViewSpeed = _rptDataSource.AddGridView();
                    _gridViewSpeed.Name = _form.ViewName;
                    _rptDataSource.ActiveSubReport = _gridViewSpeed.Name;
                    _rptDataSource.GeneratePageImages(false);
                    rptGridView = _gridViewSpeed;   
                }
            }
            catch
            {
            }
        }
        private void rptBtnPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Printing goes through the editor grid, not through the data source's PDF path.
                // The orientation comes from gridView1Rpt_PrintInitialize.
                gcRptData.PrintDialog();
            }
            catch
            {
            }
        }
        private void rptBtnOpen_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                cdlOpen.Title = "Load Layout";
                cdlOpen.Filter = "Layout Files (*.T5IRT)|*.T5IRT";
                // A loaded template changes only the editor grid. It reaches the report views only
                // when the edits are applied.
                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    // Loading a template replaces the whole grid layout, so the filter check boxes
                    // are recomputed from the new filter.
                    gridViewRpt.RestoreLayoutFromXml(cdlOpen.FileName, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                    rptSetCheckedStatus();
                }
            }
            catch
            {
            }
        }
        private void rptBtnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            rptSaveTemplateFile();
        }
        /// <summary>
        /// The template holds only the editor grid's layout (columns, filter, appearance), not the
        /// data. Load reads the same file format back.
        /// </summary>
        private void rptSaveTemplateFile()
        {
            try
            {
                cdlSave.Title = "Save Layout";
                cdlSave.Filter = "Layout Files (*.T5IRT)|*.T5IRT";
                if (cdlSave.ShowDialog() == DialogResult.OK)
                {
                    // The saved file holds the editor grid as it is now, including edits that have
                    // not been applied.
                    gridViewRpt.SaveLayoutToXml(cdlSave.FileName, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                }
            }
            catch
            {
            }
        }
        private void rptBtnExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The FilterIndex tests below are 1-based and follow the order of this filter
                // list. Reordering the entries changes which writer each choice runs.
                cdlSave.Filter = "RMS Data Source File (*.RMSDS)|*.RMSDS" +
                                 "|RMS Data Source Template (*.RMSDT)|*.RMSDT" + "|Access (Single Table) (*.MDB)|*.MDB" +
                                 "|Microsoft Excel File (*.XLS)|*.XLS" +
                                 "|PDF File (*.PDF)|*.PDF" +
                                 "|CSV File (*.CSV)|*.CSV" + "|Rich Text File (*.RTF)|*.RTF";
                // The default file name comes from the section name with the extension of the
                // first filter entry.
                cdlSave.FileName = rptDataSource.Section.Name + ".RMSDS";
                cdlSave.Title = "Save Data Source File";
                cdlSave.DefaultExt = "RMSDS";
                if (cdlSave.ShowDialog() == DialogResult.OK)
                {
                    // Choices 1 and 2 both call WriteToFile and differ only in its second
                    // argument.
                    if (cdlSave.FilterIndex == 1)
                    {
                        _rptDataSource.WriteToFile(cdlSave.FileName, false);
                    }
                    else if (cdlSave.FilterIndex == 2)
                    {
                        _rptDataSource.WriteToFile(cdlSave.FileName, true);
                    }
                    else if (cdlSave.FilterIndex == 3)
                    {
                        // The MDB choice writes the data source's data table, not the grid, so the
                        // grid's filter and hidden columns do not shape its contents.
                        _rptDataSource.WriteDatatableToMDB(cdlSave.FileName);
                    }
                    else if (cdlSave.FilterIndex == 4)
                    {
                        // XLS, CSV and RTF are exported from the editor grid, so they follow its
                        // current and possibly unapplied columns and filter.
                        gridViewRpt.ExportToXls(cdlSave.FileName);
                    }
                    else if (cdlSave.FilterIndex == 5)
                    {
                        // The global PDF flag is set around the export, and the report image is
                        // marked out of date both before and after. The export then renders fresh,
                        // and later displays do not reuse the export's rendering.
                        Globals.EXPORTING_TO_PDF = true;
                        _rptDataSource.ReportImageUpToDate = false;
                        // The PDF is rendered from GridViews[1], the applied report view, so edits
                        // made in the editor but not applied do not appear in it.
                        _rptDataSource.ExportToPdf(this._rptDataSource.GridViews[1], cdlSave.FileName, 0, 0, false);
                        _rptDataSource.ReportImageUpToDate = false;
                        Globals.EXPORTING_TO_PDF = false;
                    }
                    else if (cdlSave.FilterIndex == 6)
                    {
                        gridViewRpt.ExportToCsv(cdlSave.FileName);
                    }
                    else if (cdlSave.FilterIndex == 7)
                    {
                        gridViewRpt.ExportToRtf(cdlSave.FileName);
                    }
                }
                else
                {
                    // Setting DialogResult to None keeps the editor open when the save dialog is
                    // cancelled.
                    this.DialogResult = DialogResult.None;
                }
                return;
            }
            catch (Exception ex)
            {
                // An exception from ExportToPdf skips the reset inside the try, so the PDF flag is
                // cleared here before the message is shown.
                Globals.EXPORTING_TO_PDF = false;
                MessageBox.Show("The report could not be exported: " + ex.Message, "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void rptBtnFilter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The filter editor opens on the focused column and edits the editor grid's
                // filter. The result reaches the report views only on apply.
                this.gridViewRpt.ShowFilterEditor(this.gridViewRpt.FocusedColumn);
                // DataChanged is set whether or not the user changed anything in the filter
                // editor.
                this._rptDataSource.DataChanged = true;
            }
            catch
            {
            }
        }
        private void rptGridView1_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            try
            {
                // The hide toggle reflects whether the newly focused column is excluded from
                // printing.
                rptChkHideColumn.Checked = (e.FocusedColumn.OptionsColumn.Printable == DevExpress.Utils.DefaultBoolean.False);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Every column's visibility is forced to match its Printable setting, and cell backgrounds
        /// are reset to white.
        /// </summary>
        private void rptFormatColumns()
        {
            try
            {
                foreach (GridColumn _col in this.gridViewRpt.Columns)
                {
                    // This white background replaces any cell back color that came with the
                    // restored layout.
                    _col.AppearanceCell.BackColor = Color.White;
                    // Only an explicit False hides a column, and Default counts as printable. For
                    // example, a restored column whose Printable is Default is made visible even
                    // if the layout had it hidden.
                    if (_col.OptionsColumn.Printable == DevExpress.Utils.DefaultBoolean.False)
                    {
                        _col.Visible = false;
                    }
                    else
                    {
                        _col.Visible = true;
                    }
                }
            }
            catch
            {
            }
        }
        private void rptBtnHideInReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                _rptDataSource.dataStructure.DataProperties.CustomProperty(this.gridViewRpt.FocusedColumn.FieldName, true);
                // Hiding a column means it is both non-printable and invisible. Column List can
                // show it again, but it still will not print until Printable is reset.
                this.gridViewRpt.FocusedColumn.OptionsColumn.Printable = DevExpress.Utils.DefaultBoolean.False;
                this.gridViewRpt.FocusedColumn.Visible = false;
                // The report image is marked out of date so that the hidden column disappears from
                // the next preview.
                _rptDataSource.ReportImageUpToDate = false;
            }
            catch
            {
            }
        }
        private void rptBtnColumnChooser_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // A column shown again from this list stays non-printable only until the next
                // apply, which sets Printable from Visible.
                this.gridViewRpt.ShowCustomization();
            }
            catch
            {
            }

        }
        private void rptBtnRenameColumn_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The caption is stored on the column's data property as well as on the grid
                // column, so it lives in the data structure too.
                var _colPro = _rptDataSource.dataStructure.DataProperties.CustomProperty(this.gridViewRpt.FocusedColumn.FieldName, true);
                InputBoxResult _new_name = InputBox.Show("Enter new caption for [" + _colPro.Caption + "]", "Rename Column");
                if (_new_name.ReturnCode == DialogResult.OK)
                {
                    // The data property's caption is changed first and then copied to the grid
                    // columns, so the data structure holds the caption even if a later line fails.
                    _colPro.Caption = _new_name.Text;
                    this.gridViewRpt.FocusedColumn.Caption = _colPro.Caption;
                    // The new caption is also given to the column of the same name in
                    // GridViews[0], so both views show it.
                    this._rptDataSource.GridViews[0].Columns[_colPro.Name].Caption = _colPro.Caption;
                }
            }
            catch
            {
            }

        }
        private void rptBtnRename_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The user is asked again until the name is unique among this data source's views
                // or the input box is cancelled. Names are compared exactly, including case.
                while (true)
                {
                    var _new_name = InputBox.Show("Enter name for report:", "Rename Report");
                    if (_new_name.ReturnCode != DialogResult.OK)
                    {
                        break;
                    }

                    bool _exists = false;
                    // The loop includes the view being renamed, so entering its current name is
                    // also reported as taken.
                    foreach (GridView col in _rptDataSource.GridViews)
                    {
                        if (col.Name == _new_name.Text)
                        {
                            MessageBox.Show("A report with that name exists. Use another name", "Reprot Exists", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            _exists = true;
                            break;
                        }
                    }
                    if (_exists)
                    {
                        continue;
                    }

                    // Only the view's name changes. The window title is rebuilt without the
                    // inspection part that the rptGridView setter adds.
                    this._rptGridView.Name = _new_name.Text;
                    this.Text = "Defect Report Editor - " + this._rptGridView.Name;
                    break;
                }
            }
            catch
            {
            }
        }

        private void rptBtnFont_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // If no column is focused, reading its font throws before the font dialog opens,
                // and the catch ends the command.
                var _f = gridViewRpt.FocusedColumn.AppearanceCell.Font;
                DialogResult _result = cdlFont.ShowDialog();
                if (_result == DialogResult.OK)
                {
                    // Print styles are turned on so that the per-column font also applies when
                    // printing.
                    this.gridViewRpt.OptionsPrint.UsePrintStyles = true;
                    // Only the focused column's cell font changes. Header fonts are set through
                    // the separate Header Font command.
                    this.gridViewRpt.FocusedColumn.AppearanceCell.Font = cdlFont.Font;
                }
            }
            catch
            {
            }
        }
        private void rptBtnHeaderFont_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // This reads the focused column, so with no column focused the header font cannot
                // be changed even though the change would apply to all headers.
                var _f = gridViewRpt.FocusedColumn.AppearanceHeader.Font;
                DialogResult _result = cdlFont.ShowDialog();
                if (_result == DialogResult.OK)
                {
                    // The header font is set for both the screen and the print appearances so that
                    // preview and grid match. It applies to all headers, not just the focused
                    // column.
                    this.gridViewRpt.Appearance.HeaderPanel.Font = cdlFont.Font;
                    this.gridViewRpt.AppearancePrint.HeaderPanel.Font = cdlFont.Font;
                }
            }
            catch
            {
            }
        }
        private void rptBarAlignLeft_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Near is left-aligned, Center is centred and Far is right-aligned. Only the
                // focused column's cell text changes, and an unfocused grid throws into the catch.
                this.gridViewRpt.FocusedColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            }
            catch
            {
            }
        }
        private void rptBtnAlignCenter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                this.gridViewRpt.FocusedColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            }
            catch
            {
            }
        }
        private void rptBtnAlignRight_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                this.gridViewRpt.FocusedColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            }
            catch
            {
            }
        }
        private void rptBtnHeaderAlignLeft_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Header alignment is set on both the screen and print appearances for all
                // columns.
                this.gridViewRpt.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                this.gridViewRpt.AppearancePrint.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            }
            catch
            {
            }
        }
        private void rptBtnHeaderAlignCenter_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                this.gridViewRpt.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                this.gridViewRpt.AppearancePrint.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

            }
            catch
            {
            }
        }
        private void rptBtnHeaderAlignRight_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                this.gridViewRpt.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                this.gridViewRpt.AppearancePrint.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            }
            catch
            {
            }
        }

        private void gridView1Rpt_PrintInitialize(object sender, DevExpress.XtraGrid.Views.Base.PrintInitializeEventArgs e)
        {
            try
            {
                // These are the page settings of the print job that the editor grid is starting,
                // raised for both print preview and print.
                var _obj = e.PrintingSystem;
                // Print orientation follows the stored "Page Landscape" property. Anything other
                // than "Yes" prints in portrait.
                if (_rptDataSource.BaseProperties.CustomProperty("Page Landscape", true).Value == "Yes")
                {
                    // Only the orientation is taken from the stored page settings here. Margins
                    // and paper size are not applied in this handler.
                    _obj.PageSettings.Landscape = true;


                }
                else
                {
                    _obj.PageSettings.Landscape = false;

                }


            }
            catch
            {
            }
        }

        private void rptBtnApply_Click(object sender, EventArgs e)
        {
            // This runs the same apply as OK but leaves the dialog open, so further edits can
            // follow and be applied again.
            rptApplyChanges();
        }

        private void rptBtnHeaderSetup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The header editor works directly on this data source, and its dialog result is
                // not read here. Its changes do not pass through the layout copy, so Cancel does
                // not undo them.
                frmHeaderEditor _form = new frmHeaderEditor();
                _form.DataSource = this.rptDataSource;
                _form.ShowDialog();

            }
            catch
            {
            }
        }

        private void rptBtnPreviewReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Changes are applied first so that the preview shows the current edits rather
                // than the last saved layout.
                rptApplyChanges();
                DataSources.Forms.DataReportEditor.frmHeaderPreview _frm = new DataSources.Forms.DataReportEditor.frmHeaderPreview();
                // As in the PDF export, the report image is marked out of date and the global PDF
                // flag is set around the rendering, so the preview is drawn fresh from the
                // just-applied layout.
                _rptDataSource.ReportImageUpToDate = false;
                Globals.EXPORTING_TO_PDF = true;
                // GetTempFileName creates an empty file, so ".png" is added to get a separate path
                // for the rendered image. Passing true appears to make ExportToPdf write the image
                // used by the preview form.
                string _path = System.IO.Path.GetTempFileName() + ".png";
                _rptDataSource.ExportToPdf(this._rptDataSource.GridViews[1], _path, 0, 0, true);
                Globals.EXPORTING_TO_PDF = false;

                // The preview form is given the path of the rendered image and shown modally. The
                // temporary files stay on disk after it closes.
                _frm.SetImage(_path);

                _frm.ShowDialog();

            }
            catch (Exception ex)
            {
                // The PDF flag is cleared here because an exception from ExportToPdf skips the
                // reset in the try block.
                Globals.EXPORTING_TO_PDF = false;
                MessageBox.Show("The report preview could not be made: " + ex.Message, "Preview", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void rptBtnSavePdf_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                cdlSave.Filter = "PDF File (*.PDF)|*.PDF";
                // The default file name uses the section's name. A data source without a section
                // throws here, and the catch shows the error message.
                cdlSave.FileName = rptDataSource.Section.Name + ".PDF";
                cdlSave.Title = "Export PDF Report";
                cdlSave.DefaultExt = "PDF";
                if (cdlSave.ShowDialog() == DialogResult.OK)
                {
                    Globals.EXPORTING_TO_PDF = true;
                    _rptDataSource.ReportImageUpToDate = false;
                    // This is the same rendering as export choice 5. It uses the applied view
                    // GridViews[1], not the editor grid.
                    _rptDataSource.ExportToPdf(this._rptDataSource.GridViews[1], cdlSave.FileName, 0, 0, false);
                    _rptDataSource.ReportImageUpToDate = false;
                    Globals.EXPORTING_TO_PDF = false;
                }
                else
                {
                    this.DialogResult = DialogResult.None;
                }

            }
            catch (Exception ex)
            {
                Globals.EXPORTING_TO_PDF = false;
                MessageBox.Show("The report could not be exported: " + ex.Message, "Save PDF", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void rptBaSyncDataReports_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // The checked state is stored as "Yes" or "No" on the layout, so it affects every
                // section, not just this data source.
                if (((DevExpress.XtraBars.BarCheckItem)e.Item).Checked)
                {
                    _rptDataSource.Section.Layout.BaseProperties.CustomProperty("Same Headers For All Data Report",true).Value = "Yes";
                }
                else
                {
                    _rptDataSource.Section.Layout.BaseProperties.CustomProperty("Same Headers For All Data Report", true).Value = "No";
                }
            }
            catch { }
        }

        /// <summary>
        /// The designer's component container is disposed here, and the base Form disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup. The grid starts with a max-defect filter and is sorted by
        /// Entry. The three filter check items share GroupIndex 1, so only one can be checked at a
        /// time.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDataReportViewEditor));
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.btnFileNew = new DevExpress.XtraBars.BarButtonItem();
            this.btnOpen = new DevExpress.XtraBars.BarButtonItem();
            this.btnSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnExport = new DevExpress.XtraBars.BarButtonItem();
            this.btnPreview = new DevExpress.XtraBars.BarButtonItem();
            this.btnPrint = new DevExpress.XtraBars.BarButtonItem();
            this.btnPageSetup = new DevExpress.XtraBars.BarButtonItem();
            this.btnFilter = new DevExpress.XtraBars.BarButtonItem();
            this.btnHideColumn = new DevExpress.XtraBars.BarButtonItem();
            this.chkShowAllDefects = new DevExpress.XtraBars.BarCheckItem();
            this.chkMaxOnly = new DevExpress.XtraBars.BarCheckItem();
            this.chkShowAllRows = new DevExpress.XtraBars.BarCheckItem();
            this.rptChkHideColumn = new DevExpress.XtraBars.BarCheckItem();
            this.btnClose = new DevExpress.XtraBars.BarButtonItem();
            this.btnColumnChooser = new DevExpress.XtraBars.BarButtonItem();
            this.btnHideInReport = new DevExpress.XtraBars.BarButtonItem();
            this.btnRenameColumn = new DevExpress.XtraBars.BarButtonItem();
            this.btnRename = new DevExpress.XtraBars.BarButtonItem();
            this.beHeader = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.btnFont = new DevExpress.XtraBars.BarButtonItem();
            this.barToggleSwitchItem1 = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.mnuAlignment = new DevExpress.XtraBars.BarSubItem();
            this.btnAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlignCenter = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlignRight = new DevExpress.XtraBars.BarButtonItem();
            this.btnHeaderFont = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.btnHeaderAlignLeft = new DevExpress.XtraBars.BarButtonItem();
            this.btnHeaderAlignCenter = new DevExpress.XtraBars.BarButtonItem();
            this.btnHeaderAlignRight = new DevExpress.XtraBars.BarButtonItem();
            this.btnHeaderSetup = new DevExpress.XtraBars.BarButtonItem();
            this.btnPreviewReport = new DevExpress.XtraBars.BarButtonItem();
            this.btnSavePdf = new DevExpress.XtraBars.BarButtonItem();
            this.baSyncDataReports = new DevExpress.XtraBars.BarCheckItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.gcRptData = new DevExpress.XtraGrid.GridControl();
            this.gridViewRpt = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colEntry = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTube = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRowAA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTubeAA = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPercent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNominalWall = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colActualWallLoss = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRemainingWall = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSide = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colVolts = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDeg = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colChannel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLandmark = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colExtent = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFilename = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.cdlSave = new System.Windows.Forms.SaveFileDialog();
            this.cdlFont = new System.Windows.Forms.FontDialog();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcRptData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRpt)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.ribbonControl1.SearchEditItem,
            this.btnFileNew,
            this.btnOpen,
            this.btnSave,
            this.btnExport,
            this.btnPreview,
            this.btnPrint,
            this.btnPageSetup,
            this.btnFilter,
            this.btnHideColumn,
            this.chkShowAllDefects,
            this.chkMaxOnly,
            this.chkShowAllRows,
            this.rptChkHideColumn,
            this.btnClose,
            this.btnColumnChooser,
            this.btnHideInReport,
            this.btnRenameColumn,
            this.btnRename,
            this.beHeader,
            this.btnFont,
            this.barToggleSwitchItem1,
            this.mnuAlignment,
            this.btnAlignLeft,
            this.btnAlignCenter,
            this.btnAlignRight,
            this.btnHeaderFont,
            this.barSubItem1,
            this.btnHeaderAlignLeft,
            this.btnHeaderAlignCenter,
            this.btnHeaderAlignRight,
            this.btnHeaderSetup,
            this.btnPreviewReport,
            this.btnSavePdf,
            this.baSyncDataReports});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.Margin = new System.Windows.Forms.Padding(2);
            this.ribbonControl1.MaxItemId = 36;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1,
            this.ribbonPage2});
            this.ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.ribbonControl1.Size = new System.Drawing.Size(938, 140);
            // 
            // btnFileNew
            // 
            this.btnFileNew.Caption = "New";
            this.btnFileNew.Hint = "Create and add a new report.";
            this.btnFileNew.Id = 1;
            this.btnFileNew.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFileNew.ImageOptions.Image")));
            this.btnFileNew.Name = "btnFileNew";
            this.btnFileNew.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnFileNew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnFileNew_ItemClick);
            // 
            // btnOpen
            // 
            this.btnOpen.Caption = "Load";
            this.btnOpen.Hint = "Load a template file (T5IRT)";
            this.btnOpen.Id = 2;
            this.btnOpen.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.ImageOptions.Image")));
            this.btnOpen.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnOpen.ImageOptions.LargeImage")));
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnOpen_ItemClick);
            // 
            // btnSave
            // 
            this.btnSave.Caption = "Save";
            this.btnSave.Hint = "Save template file";
            this.btnSave.Id = 3;
            this.btnSave.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.ImageOptions.Image")));
            this.btnSave.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnSave.ImageOptions.LargeImage")));
            this.btnSave.Name = "btnSave";
            this.btnSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnSave_ItemClick);
            // 
            // btnExport
            // 
            this.btnExport.Caption = "Export";
            this.btnExport.Id = 4;
            this.btnExport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.ImageOptions.Image")));
            this.btnExport.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("btnExport.ImageOptions.LargeImage")));
            this.btnExport.Name = "btnExport";
            this.btnExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnExport_ItemClick);
            // 
            // btnPreview
            // 
            this.btnPreview.Caption = "Print Preview";
            this.btnPreview.Id = 5;
            this.btnPreview.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPreview.ImageOptions.Image")));
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnPreview_ItemClick);
            // 
            // btnPrint
            // 
            this.btnPrint.Caption = "Print";
            this.btnPrint.Id = 6;
            this.btnPrint.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.ImageOptions.Image")));
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnPrint_ItemClick);
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Caption = "Page Setup";
            this.btnPageSetup.Id = 7;
            this.btnPageSetup.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPageSetup.ImageOptions.Image")));
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnPageSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPageSetup_ItemClick);
            // 
            // btnFilter
            // 
            this.btnFilter.Caption = "Add Report Filter";
            this.btnFilter.Hint = "add a filter to only show specific rows";
            this.btnFilter.Id = 8;
            this.btnFilter.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFilter.ImageOptions.Image")));
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnFilter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnFilter_ItemClick);
            // 
            // btnHideColumn
            // 
            this.btnHideColumn.Caption = "Hide Column";
            this.btnHideColumn.Id = 9;
            this.btnHideColumn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnHideColumn.ImageOptions.Image")));
            this.btnHideColumn.Name = "btnHideColumn";
            // 
            // chkShowAllDefects
            // 
            this.chkShowAllDefects.Caption = "Show All Defects";
            this.chkShowAllDefects.GroupIndex = 1;
            this.chkShowAllDefects.Hint = "Show all defects for all tubes in the report";
            this.chkShowAllDefects.Id = 10;
            this.chkShowAllDefects.Name = "chkShowAllDefects";
            this.chkShowAllDefects.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.rptChkShowAllDefects_CheckedChanged);
            // 
            // chkMaxOnly
            // 
            this.chkMaxOnly.Caption = "Show Max Defects Only";
            this.chkMaxOnly.GroupIndex = 1;
            this.chkMaxOnly.Hint = "Show only the maximum defects for each tube.";
            this.chkMaxOnly.Id = 11;
            this.chkMaxOnly.Name = "chkMaxOnly";
            this.chkMaxOnly.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.rptChkMaxOnly_CheckedChanged);
            // 
            // chkShowAllRows
            // 
            this.chkShowAllRows.BindableChecked = true;
            this.chkShowAllRows.Caption = "Show All Rows";
            this.chkShowAllRows.Checked = true;
            this.chkShowAllRows.GroupIndex = 1;
            this.chkShowAllRows.Hint = "Show all rows, including empty ones.";
            this.chkShowAllRows.Id = 12;
            this.chkShowAllRows.Name = "chkShowAllRows";
            this.chkShowAllRows.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.rptChkShowAllRows_CheckedChanged);
            // 
            // rptChkHideColumn
            // 
            this.rptChkHideColumn.Caption = "Hide Column in Report";
            this.rptChkHideColumn.Hint = "Hide the selected column from the created report.";
            this.rptChkHideColumn.Id = 13;
            this.rptChkHideColumn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("rptChkHideColumn.ImageOptions.Image")));
            this.rptChkHideColumn.Name = "rptChkHideColumn";
            this.rptChkHideColumn.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.rptChkHideColumn.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.chkHideColumn_CheckedChanged);
            // 
            // btnClose
            // 
            this.btnClose.Caption = "barButtonItem1";
            this.btnClose.Id = 14;
            this.btnClose.Name = "btnClose";
            // 
            // btnColumnChooser
            // 
            this.btnColumnChooser.Caption = "Column List";
            this.btnColumnChooser.Id = 15;
            this.btnColumnChooser.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnColumnChooser.ImageOptions.Image")));
            this.btnColumnChooser.Name = "btnColumnChooser";
            this.btnColumnChooser.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnColumnChooser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnColumnChooser_ItemClick);
            // 
            // btnHideInReport
            // 
            this.btnHideInReport.Caption = "Hide Column";
            this.btnHideInReport.Hint = "HIde the selected column. Show all column by selecting 'Column List'.";
            this.btnHideInReport.Id = 16;
            this.btnHideInReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnHideInReport.ImageOptions.Image")));
            this.btnHideInReport.Name = "btnHideInReport";
            this.btnHideInReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnHideInReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnHideInReport_ItemClick);
            // 
            // btnRenameColumn
            // 
            this.btnRenameColumn.Caption = "Rename Column";
            this.btnRenameColumn.Hint = "Change the caption for the selected column";
            this.btnRenameColumn.Id = 17;
            this.btnRenameColumn.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRenameColumn.ImageOptions.Image")));
            this.btnRenameColumn.Name = "btnRenameColumn";
            this.btnRenameColumn.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnRenameColumn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnRenameColumn_ItemClick);
            // 
            // btnRename
            // 
            this.btnRename.Caption = "Rename Report";
            this.btnRename.Id = 18;
            this.btnRename.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRename.ImageOptions.Image")));
            this.btnRename.Name = "btnRename";
            this.btnRename.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnRename.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnRename_ItemClick);
            // 
            // beHeader
            // 
            this.beHeader.Caption = "Text: ";
            this.beHeader.Edit = this.repositoryItemTextEdit1;
            this.beHeader.EditWidth = 200;
            this.beHeader.Id = 19;
            this.beHeader.Name = "beHeader";
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.NullText = "[none]";
            // 
            // btnFont
            // 
            this.btnFont.Caption = "Cell Font";
            this.btnFont.Id = 20;
            this.btnFont.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnFont.ImageOptions.Image")));
            this.btnFont.Name = "btnFont";
            this.btnFont.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnFont_ItemClick);
            // 
            // barToggleSwitchItem1
            // 
            this.barToggleSwitchItem1.Caption = "barToggleSwitchItem1";
            this.barToggleSwitchItem1.Id = 21;
            this.barToggleSwitchItem1.Name = "barToggleSwitchItem1";
            // 
            // mnuAlignment
            // 
            this.mnuAlignment.Caption = "Alignment";
            this.mnuAlignment.Id = 22;
            this.mnuAlignment.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignLeft),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignCenter),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlignRight)});
            this.mnuAlignment.Name = "mnuAlignment";
            // 
            // btnAlignLeft
            // 
            this.btnAlignLeft.Caption = "Left";
            this.btnAlignLeft.Id = 23;
            this.btnAlignLeft.Name = "btnAlignLeft";
            this.btnAlignLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBarAlignLeft_ItemClick);
            // 
            // btnAlignCenter
            // 
            this.btnAlignCenter.Caption = "Center";
            this.btnAlignCenter.Id = 24;
            this.btnAlignCenter.Name = "btnAlignCenter";
            this.btnAlignCenter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnAlignCenter_ItemClick);
            // 
            // btnAlignRight
            // 
            this.btnAlignRight.Caption = "Right";
            this.btnAlignRight.Id = 25;
            this.btnAlignRight.Name = "btnAlignRight";
            this.btnAlignRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnAlignRight_ItemClick);
            // 
            // btnHeaderFont
            // 
            this.btnHeaderFont.Caption = "Header Font";
            this.btnHeaderFont.Id = 26;
            this.btnHeaderFont.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnHeaderFont.ImageOptions.Image")));
            this.btnHeaderFont.Name = "btnHeaderFont";
            this.btnHeaderFont.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.btnHeaderFont.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnHeaderFont_ItemClick);
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Alignment";
            this.barSubItem1.Id = 27;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHeaderAlignLeft),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHeaderAlignCenter),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHeaderAlignRight)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // btnHeaderAlignLeft
            // 
            this.btnHeaderAlignLeft.Caption = "Left";
            this.btnHeaderAlignLeft.Id = 28;
            this.btnHeaderAlignLeft.Name = "btnHeaderAlignLeft";
            this.btnHeaderAlignLeft.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnHeaderAlignLeft_ItemClick);
            // 
            // btnHeaderAlignCenter
            // 
            this.btnHeaderAlignCenter.Caption = "Center";
            this.btnHeaderAlignCenter.Id = 29;
            this.btnHeaderAlignCenter.Name = "btnHeaderAlignCenter";
            this.btnHeaderAlignCenter.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnHeaderAlignCenter_ItemClick);
            // 
            // btnHeaderAlignRight
            // 
            this.btnHeaderAlignRight.Caption = "Right";
            this.btnHeaderAlignRight.Id = 30;
            this.btnHeaderAlignRight.Name = "btnHeaderAlignRight";
            this.btnHeaderAlignRight.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnHeaderAlignRight_ItemClick);
            // 
            // btnHeaderSetup
            // 
            this.btnHeaderSetup.Caption = "Header Setup";
            this.btnHeaderSetup.Id = 31;
            this.btnHeaderSetup.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnHeaderSetup.ImageOptions.Image")));
            this.btnHeaderSetup.Name = "btnHeaderSetup";
            this.btnHeaderSetup.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnHeaderSetup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnHeaderSetup_ItemClick);
            // 
            // btnPreviewReport
            // 
            this.btnPreviewReport.Caption = "Preview";
            this.btnPreviewReport.Id = 32;
            this.btnPreviewReport.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnPreviewReport.ImageOptions.Image")));
            this.btnPreviewReport.Name = "btnPreviewReport";
            this.btnPreviewReport.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnPreviewReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnPreviewReport_ItemClick);
            // 
            // btnSavePdf
            // 
            this.btnSavePdf.Caption = "Save PDF";
            this.btnSavePdf.Id = 33;
            this.btnSavePdf.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSavePdf.ImageOptions.Image")));
            this.btnSavePdf.Name = "btnSavePdf";
            this.btnSavePdf.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.btnSavePdf.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBtnSavePdf_ItemClick);
            // 
            // baSyncDataReports
            // 
            this.baSyncDataReports.Caption = "All Sections Use Same Header";
            this.baSyncDataReports.Id = 35;
            this.baSyncDataReports.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("baSyncDataReports.ImageOptions.Image")));
            this.baSyncDataReports.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("baSyncDataReports.ImageOptions.LargeImage")));
            this.baSyncDataReports.Name = "baSyncDataReports";
            this.baSyncDataReports.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            this.baSyncDataReports.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.rptBaSyncDataReports_CheckedChanged);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2,
            this.ribbonPageGroup5,
            this.ribbonPageGroup6});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "FILE";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.btnFileNew);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnOpen);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnSave);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnExport, true);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnSavePdf);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnPrint);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnRename, true);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "File";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.btnPageSetup);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnHeaderSetup);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnPreviewReport);
            this.ribbonPageGroup2.ItemLinks.Add(this.baSyncDataReports);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Report Page";
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.ItemLinks.Add(this.btnFont);
            this.ribbonPageGroup5.ItemLinks.Add(this.mnuAlignment);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            this.ribbonPageGroup5.Text = "Cell Text";
            // 
            // ribbonPageGroup6
            // 
            this.ribbonPageGroup6.ItemLinks.Add(this.btnHeaderFont);
            this.ribbonPageGroup6.ItemLinks.Add(this.barSubItem1);
            this.ribbonPageGroup6.Name = "ribbonPageGroup6";
            this.ribbonPageGroup6.Text = "Header Text";
            // 
            // ribbonPage2
            // 
            this.ribbonPage2.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup3});
            this.ribbonPage2.Name = "ribbonPage2";
            this.ribbonPage2.Text = "COLUMNS";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.btnFilter);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnHideInReport);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnColumnChooser);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnRenameColumn);
            this.ribbonPageGroup3.ItemLinks.Add(this.chkShowAllDefects, true);
            this.ribbonPageGroup3.ItemLinks.Add(this.chkMaxOnly);
            this.ribbonPageGroup3.ItemLinks.Add(this.chkShowAllRows);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Options";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.panelControl2);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 552);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(2);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(938, 32);
            this.panelControl1.TabIndex = 1;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.btnOK);
            this.panelControl2.Controls.Add(this.btnCancel);
            this.panelControl2.Controls.Add(this.simpleButton3);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelControl2.Location = new System.Drawing.Point(674, 2);
            this.panelControl2.Margin = new System.Windows.Forms.Padding(2);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(262, 28);
            this.panelControl2.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(5, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.rptBtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(85, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.rptBtnCancel_Click);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Location = new System.Drawing.Point(182, 3);
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(75, 23);
            this.simpleButton3.TabIndex = 3;
            this.simpleButton3.Text = "Apply";
            this.simpleButton3.Click += new System.EventHandler(this.rptBtnApply_Click);
            // 
            // gcRptData
            // 
            this.gcRptData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcRptData.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(2);
            this.gcRptData.Location = new System.Drawing.Point(0, 140);
            this.gcRptData.MainView = this.gridViewRpt;
            this.gcRptData.Margin = new System.Windows.Forms.Padding(2);
            this.gcRptData.MenuManager = this.ribbonControl1;
            this.gcRptData.Name = "gcRptData";
            this.gcRptData.Size = new System.Drawing.Size(938, 412);
            this.gcRptData.TabIndex = 2;
            this.gcRptData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewRpt});
            // 
            // gridViewRpt
            // 
            this.gridViewRpt.ActiveFilterString = "[IsMaxDefect] = 'Yes'";
            this.gridViewRpt.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.gridViewRpt.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewRpt.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.gridViewRpt.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewRpt.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colEntry,
            this.colSection,
            this.colRow,
            this.colTube,
            this.colRowAA,
            this.colTubeAA,
            this.colPercent,
            this.colCode,
            this.gridColumn1,
            this.colNominalWall,
            this.colActualWallLoss,
            this.colRemainingWall,
            this.colSide,
            this.colVolts,
            this.colDeg,
            this.colChannel,
            this.colLandmark,
            this.colLocation,
            this.colExtent,
            this.colComment,
            this.colFilename});
            this.gridViewRpt.CustomizationFormBounds = new System.Drawing.Rectangle(719, 493, 266, 243);
            this.gridViewRpt.GridControl = this.gcRptData;
            this.gridViewRpt.Name = "gridViewRpt";
            this.gridViewRpt.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colEntry, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridViewRpt.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this.rptGridView1_FocusedColumnChanged);
            this.gridViewRpt.PrintInitialize += new DevExpress.XtraGrid.Views.Base.PrintInitializeEventHandler(this.gridView1Rpt_PrintInitialize);
            // 
            // colEntry
            // 
            this.colEntry.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colEntry.AppearanceCell.Options.UseBackColor = true;
            this.colEntry.FieldName = "Entry";
            this.colEntry.Name = "colEntry";
            // 
            // colSection
            // 
            this.colSection.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colSection.AppearanceCell.Options.UseBackColor = true;
            this.colSection.FieldName = "Section";
            this.colSection.Name = "colSection";
            // 
            // colRow
            // 
            this.colRow.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colRow.AppearanceCell.Options.UseBackColor = true;
            this.colRow.FieldName = "Row";
            this.colRow.Name = "colRow";
            this.colRow.Visible = true;
            this.colRow.VisibleIndex = 0;
            this.colRow.Width = 71;
            // 
            // colTube
            // 
            this.colTube.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colTube.AppearanceCell.Options.UseBackColor = true;
            this.colTube.FieldName = "Tube";
            this.colTube.Name = "colTube";
            this.colTube.Visible = true;
            this.colTube.VisibleIndex = 1;
            this.colTube.Width = 87;
            // 
            // colRowAA
            // 
            this.colRowAA.Caption = "Row";
            this.colRowAA.FieldName = "Row AA";
            this.colRowAA.Name = "colRowAA";
            // 
            // colTubeAA
            // 
            this.colTubeAA.Caption = "Tube";
            this.colTubeAA.FieldName = "Tube AA";
            this.colTubeAA.Name = "colTubeAA";
            // 
            // colPercent
            // 
            this.colPercent.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colPercent.AppearanceCell.Options.UseBackColor = true;
            this.colPercent.FieldName = "Percent";
            this.colPercent.Name = "colPercent";
            this.colPercent.Visible = true;
            this.colPercent.VisibleIndex = 2;
            this.colPercent.Width = 109;
            // 
            // colCode
            // 
            this.colCode.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colCode.AppearanceCell.Options.UseBackColor = true;
            this.colCode.FieldName = "Code";
            this.colCode.Name = "colCode";
            this.colCode.Visible = true;
            this.colCode.VisibleIndex = 3;
            this.colCode.Width = 81;
            // 
            // gridColumn1
            // 
            this.gridColumn1.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.gridColumn1.AppearanceCell.Options.UseBackColor = true;
            this.gridColumn1.FieldName = "Tube O.D.";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // colNominalWall
            // 
            this.colNominalWall.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colNominalWall.AppearanceCell.Options.UseBackColor = true;
            this.colNominalWall.FieldName = "Nominal Wall";
            this.colNominalWall.Name = "colNominalWall";
            this.colNominalWall.Visible = true;
            this.colNominalWall.VisibleIndex = 4;
            this.colNominalWall.Width = 207;
            // 
            // colActualWallLoss
            // 
            this.colActualWallLoss.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colActualWallLoss.AppearanceCell.Options.UseBackColor = true;
            this.colActualWallLoss.FieldName = "Actual Wall Loss";
            this.colActualWallLoss.Name = "colActualWallLoss";
            this.colActualWallLoss.Visible = true;
            this.colActualWallLoss.VisibleIndex = 5;
            this.colActualWallLoss.Width = 267;
            // 
            // colRemainingWall
            // 
            this.colRemainingWall.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colRemainingWall.AppearanceCell.Options.UseBackColor = true;
            this.colRemainingWall.FieldName = "Remaining Wall";
            this.colRemainingWall.Name = "colRemainingWall";
            this.colRemainingWall.Visible = true;
            this.colRemainingWall.VisibleIndex = 6;
            this.colRemainingWall.Width = 261;
            // 
            // colSide
            // 
            this.colSide.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colSide.AppearanceCell.Options.UseBackColor = true;
            this.colSide.FieldName = "Side";
            this.colSide.Name = "colSide";
            // 
            // colVolts
            // 
            this.colVolts.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colVolts.AppearanceCell.Options.UseBackColor = true;
            this.colVolts.FieldName = "Volts";
            this.colVolts.Name = "colVolts";
            // 
            // colDeg
            // 
            this.colDeg.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colDeg.AppearanceCell.Options.UseBackColor = true;
            this.colDeg.FieldName = "Deg";
            this.colDeg.Name = "colDeg";
            // 
            // colChannel
            // 
            this.colChannel.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colChannel.AppearanceCell.Options.UseBackColor = true;
            this.colChannel.FieldName = "Channel";
            this.colChannel.Name = "colChannel";
            // 
            // colLandmark
            // 
            this.colLandmark.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colLandmark.AppearanceCell.Options.UseBackColor = true;
            this.colLandmark.FieldName = "Landmark";
            this.colLandmark.Name = "colLandmark";
            // 
            // colLocation
            // 
            this.colLocation.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colLocation.AppearanceCell.Options.UseBackColor = true;
            this.colLocation.FieldName = "Location";
            this.colLocation.Name = "colLocation";
            // 
            // colExtent
            // 
            this.colExtent.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colExtent.AppearanceCell.Options.UseBackColor = true;
            this.colExtent.FieldName = "Extent";
            this.colExtent.Name = "colExtent";
            // 
            // colComment
            // 
            this.colComment.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colComment.AppearanceCell.Options.UseBackColor = true;
            this.colComment.FieldName = "Comment";
            this.colComment.Name = "colComment";
            this.colComment.Visible = true;
            this.colComment.VisibleIndex = 7;
            this.colComment.Width = 410;
            // 
            // colFilename
            // 
            this.colFilename.AppearanceCell.BackColor = System.Drawing.Color.White;
            this.colFilename.AppearanceCell.Options.UseBackColor = true;
            this.colFilename.FieldName = "Filename";
            this.colFilename.Name = "colFilename";
            // 
            // frmDataReportViewEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(938, 584);
            this.Controls.Add(this.gcRptData);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.ribbonControl1);
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "frmDataReportViewEditor";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report View Editor";
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcRptData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewRpt)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
