/*
 * Declares the fields of a DevExpress XtraForm, one part of a partial class, built around a data
 * grid and three public vertical grids. The fields are ribbon pages, groups and bar items, dock
 * panels, tool strips, tab controls, file dialogs and a printing system. Plain state fields sit
 * beside them for the current project, data source, chart, grid row, custom property and modifier
 * keys. The only method here is the parameterless constructor. It calls InitializeComponent, which
 * assigns the control fields, while the few fields with initializers are already set before that
 * call.
 */
namespace RENREDOR.Forms.Editors
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraPdfViewer;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraRichEdit.API.Native;
    using DevExpress.XtraSpellChecker;
    using DevExpress.XtraTab;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using DevExpress.XtraGrid.Views.Grid;
    using RENREDOR.Classes.Objects;
    using GUI;
    using RENREDOR.Classes;
    using System.Net;
    using DevExpress.XtraSpellChecker.Native;
    using static System.Net.WebRequestMethods;
    using DevExpress.XtraPrintingLinks;
    using static DevExpress.XtraEditors.Mask.MaskSettings;
    using Forms;
    using Image = System.Drawing.Image;

    public partial class frmDataSourceEditorMT : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// No initializer, so this is null until a project is assigned, and code reached before
        /// that must handle null.
        /// </summary>
        private TubeProUI.Project _project;
        /// <summary>
        /// A public field with no change notification, so outside code can flip it and this form
        /// only sees the new value the next time it reads it. Starts false.
        /// </summary>
        public  bool ShowingImagePreview = false; 
        /// <summary>
        /// Typed as a WinForms TabPage, so it can hold a page of tbMain but never one of xtcProp,
        /// whose pages are XtraTabPage. It is null until a page is assigned.
        /// </summary>
        private System.Windows.Forms.TabPage m_DraggedTab;
        /// <summary>
        /// As a repository item, its settings apply to every cell that uses it, not to a single
        /// open editor.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit cbxGDSGRid;
        /// <summary>
        /// Compile-time constants fixed at build time; the minimum height is half this minimum
        /// width (400 and 200).
        /// </summary>
        private const int GridMinWidth = 400;
        /// <summary>
        /// Both constants are private and fixed at build time, so no runtime setting changes them.
        /// A different minimum grid size means editing these lines and rebuilding.
        /// </summary>
        private const int GridMinHeight = 200;
        /// <summary>
        /// Typed as EditorRow, so category rows of the vertical grids can't be stored here. It is
        /// null until a row is assigned.
        /// </summary>
        private DevExpress.XtraVerticalGrid.Rows.EditorRow pr_currentRow;
        /// <summary>
        /// A repository item carries editor settings shared by every cell bound to it. Changes made
        /// through this reference therefore reach all of those cells, not only the one being
        /// edited.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox _activeCbx;
        /// <summary>
        /// These flags start false and hold only what was last written to them, not the live
        /// keyboard state. Control.ModifierKeys is how WinForms reads the live state.
        /// </summary>
        private bool ctrlDown;
        private bool shiftDown;
        /// <summary>
        /// The grid control and gridView1 are separate fields, and nothing in these declarations
        /// binds one to the other, so code that uses one must not assume the other is set.
        /// </summary>
        private DevExpress.XtraGrid.GridControl grdData;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Null until a data source is assigned; nothing in its declaration gives it a default.
        /// </summary>
        private RENREDOR.Classes.Objects.DataSource _dataSource;
        /// <summary>
        /// Null until assigned. Its type is GUI.CustomProperty, not a vertical grid row, so it
        /// tracks a property object apart from pr_currentRow.
        /// </summary>
        private GUI.CustomProperty activeCustomProperty;
        /// <summary>
        /// Declared as the base type GUI.BaseObject, so code reading it has to check the actual
        /// type before any chart-only use.
        /// </summary>
        private GUI.BaseObject selectedChart;
        /// <summary>
        /// The explicit false is also the default for bool, so the flag starts clear and becomes
        /// true only by assignment.
        /// </summary>
        private bool _cancelEvents = false;
        /// <summary>
        /// Starts at 0, which as a zero-based index is the first row. The initial value therefore
        /// can't be told apart from a real selection of that row.
        /// </summary>
        private int currentRowIndex = 0;
        /// <summary>
        /// An IContainer disposes each component added to it when it is itself disposed. The field
        /// stays null until assigned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// rcMain is the only RibbonControl field in the form. The RibbonPage and RibbonPageGroup
        /// fields below are the types a RibbonControl displays.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl rcMain;
        /// <summary>
        /// This is the first of eleven left-end buttons. The right-end set also has eleven, but it
        /// lists Diamond before Octagon and names its arrow-plus-line item btnDrawRightEndArrowLine
        /// rather than ArrowLineEnd, so match the two sets by shape, not by position or exact name.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndNone;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndLineEnd;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndArrowLineEnd;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndEllipse;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndOctagon;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndDiamond;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndRectangle;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndOpenArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndStealthArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawLeftEndCross;
        /// <summary>
        /// Each shape in this right-end set has a left-end field with the same shape name. The
        /// arrow-plus-line pair is the only exception to that naming.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndNone;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndLineEnd;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndArrowLine;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndEllipse;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndDiamond;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndOctagon;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndRectangle;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndOpenArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndStealthArrow;
        private DevExpress.XtraBars.BarButtonItem btnDrawRightEndCross;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceColumnInsert;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceColumnDelete;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceFieldFormula;
        /// <summary>
        /// Although named like a button, this is a BarSubItem, so it acts as a submenu holding
        /// linked items rather than running an action of its own.
        /// </summary>
        private DevExpress.XtraBars.BarSubItem btnDataSourceImportData;
        /// <summary>
        /// Declaring an item as a field does not place it in any menu. A BarSubItem shows only the
        /// items linked into it, so a new import item needs such a link as well as a field.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportFile;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportTable;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportXLS;
        /// <summary>
        /// Although named like a large button, this is typed as a plain BarButtonItem, so its name
        /// says nothing about its size.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barLargeButtonItem11;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceRowRemove;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceRowRemoveAll;
        /// <summary>
        /// Also a BarSubItem and so a submenu container, not a clickable button.
        /// </summary>
        private DevExpress.XtraBars.BarSubItem btnDataSourceImportAdd;
        /// <summary>
        /// These Add items parallel the File, Table and XLS import items above but are separate
        /// instances. Enabling, hiding or handling one set leaves the other untouched.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportAddFile;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportAddTable;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportAddXLS;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceCondFormat;
        /// <summary>
        /// rpDataSource is one of six RibbonPage fields; the others are ribbonPage1 to ribbonPage5.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPage rpDataSource;
        /// <summary>
        /// The groups are declared as 4, 2 and 3, then 5 to 12 further down, and there is no
        /// ribbonPageGroup1. Field order has no effect on where a group appears on its page.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        /// <summary>
        /// btnSave here and btnSaveProject further down are different items, so each needs its own
        /// click handling.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnNew;
        private DevExpress.XtraBars.BarButtonItem btnOpen;
        private DevExpress.XtraBars.BarButtonItem btnSave;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Public, so code outside the form can reach the printing system directly. Assigning a new
        /// instance here replaces it without the form being told.
        /// </summary>
        public DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        /// <summary>
        /// Both dialogs are fields, so one instance of each is reused. Properties such as FileName
        /// and InitialDirectory keep the values from the last ShowDialog call unless they are reset
        /// before the next one.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private System.Windows.Forms.SaveFileDialog cdlSave;
        /// <summary>
        /// There are four PopupMenu fields, for the Pie, WF, Bar and Line series. A PopupMenu
        /// appears only when it is shown explicitly, for example through ShowPopup; declaring it
        /// attaches it to no control.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu mnuDataSourcePieSeries;
        private DevExpress.XtraBars.PopupMenu mnuDataSourceWFSeries;
        private DevExpress.XtraBars.PopupMenu mnuDataSourceBarSeries;
        /// <summary>
        /// Despite the mnu prefix, mnuAddChartPieSeries and the other mnuAddChart fields are
        /// DevExpress BarButtonItems, while mnuNewBarChart and its siblings are WinForms
        /// ToolStripMenuItems. The prefix does not tell which framework a field belongs to.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnNewPieChart;
        private DevExpress.XtraBars.BarButtonItem mnuAddChartPieSeries;
        private DevExpress.XtraBars.BarButtonItem btnNewBarChart;
        private DevExpress.XtraBars.BarButtonItem mnuAddChartBarSeries;
        private DevExpress.XtraBars.BarButtonItem btnNewLineChart;
        private DevExpress.XtraBars.BarButtonItem mnuAddChartLineSeries;
        private DevExpress.XtraBars.BarButtonItem btnNewWFChart;
        private DevExpress.XtraBars.BarButtonItem mnuAddChartWFSeries;
        private DevExpress.XtraBars.PopupMenu mnuDataSourceLineSeries;
        /// <summary>
        /// Like cbxGDSGRid, each of these repository items holds editor settings shared by every
        /// cell or bar editor that uses it.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit3;
        /// <summary>
        /// DevExpress dock panels are owned by a DockManager. The DockPanel fields here are
        /// panelContainer1, dpChart, dpMacro, dpRow and dpPreview.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        /// <summary>
        /// Despite its name, this is typed as an ordinary DockPanel, like the others.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dpChart;
        /// <summary>
        /// A ControlContainer is a DockPanel's client area, where child controls are placed. There
        /// are four such fields (dockPanel1_Container, dockPanel2_Container, dockPanel3_Container
        /// and controlContainer1), and their names do not say which panel holds each one.
        /// </summary>
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dpMacro;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        /// <summary>
        /// A GalleryControlClient is the inner client area of a GalleryControl, so gcCharts and
        /// galleryControlClient1 together make up one visible control.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.GalleryControl gcCharts;
        private DevExpress.XtraBars.Ribbon.GalleryControlClient galleryControlClient1;
        /// <summary>
        /// The items of this strip are WinForms ToolStrip types, separate from the DevExpress bar
        /// items. Their click events and enabled state are therefore managed apart from the ribbon.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem mnuNewBarChart;
        private System.Windows.Forms.ToolStripMenuItem mnuNewPieChart;
        private System.Windows.Forms.ToolStripMenuItem mnuNewLineChart;
        private System.Windows.Forms.ToolStripButton btnEditChart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnDeleteChart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Both buttons have generic numbered names, so only the code that uses them tells them
        /// apart.
        /// </summary>
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripMenuItem newWaveformChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem addColumnAsBarSeriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addColumnAsPieSeriesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addLineSeriesToolStripMenuItem;
        /// <summary>
        /// barButtonItem1 to barButtonItem9 all keep generic names, so only the code that uses them
        /// tells them apart.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        /// <summary>
        /// The chart items declared after this come as B, P, Line and WF, and the series items as
        /// B, P, L and WF. Note Line for charts versus L for series when searching for them.
        /// </summary>
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem btnNewChartB;
        private DevExpress.XtraBars.BarButtonItem btnNewChartP;
        private DevExpress.XtraBars.BarButtonItem btnNewChartLine;
        private DevExpress.XtraBars.BarButtonItem btnNewChartWF;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem btnNewSeriesB;
        private DevExpress.XtraBars.BarButtonItem btnNewSeriesP;
        private DevExpress.XtraBars.BarButtonItem btnNewSeriesL;
        private DevExpress.XtraBars.BarButtonItem btnNewSeriesWF;
        /// <summary>
        /// Static items display text and take no action. Declaring 2 and 3 before 1 has no effect.
        /// </summary>
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarButtonItem btnEditSelected;
        /// <summary>
        /// BarHeaderItem fields are headings inside menus, not clickable commands.
        /// </summary>
        private DevExpress.XtraBars.BarHeaderItem barHeaderItem1;
        private DevExpress.XtraBars.BarHeaderItem barHeaderItem2;
        /// <summary>
        /// A BarCheckItem keeps its own Checked state and a BarToggleSwitchItem its own on/off
        /// state. Nothing in these declarations links barCheckItem1, barCheckItem2 and the toggle
        /// switches.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem barCheckItem1;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItem1;
        private DevExpress.XtraBars.BarCheckItem barCheckItem2;
        /// <summary>
        /// This is a check item rather than a button, so what it controls is a stored Checked value
        /// that is read when needed, not an action taken once per click.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem chkPageNumbers;
        /// <summary>
        /// btnPageSetup and btnPageSetupDialog further down are two different items.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnPageSetup;
        private DevExpress.XtraBars.Docking.DockPanel dpRow;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        /// <summary>
        /// These View items are plain buttons, not check items, so any shown or hidden state has to
        /// come from the panels themselves rather than from these items.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnViewCharts;
        private DevExpress.XtraBars.BarButtonItem btnViewSelected;
        private DevExpress.XtraBars.BarButtonItem btnViewMacros;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraBars.BarButtonItem btnCopy;
        private DevExpress.XtraBars.BarButtonItem btnPaste;
        private DevExpress.XtraBars.BarButtonItem btnDelete;
        /// <summary>
        /// btnDataSourceRowDuplicate and btnDataSourceDuplicateRow, declared further down, differ
        /// only in word order. Check which field a handler uses before editing either one.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDataSourceRowDuplicate;
        /// <summary>
        /// Public like vgrMain, vgrDoc and vgrDS, so other classes can read and change this control
        /// directly.
        /// </summary>
        public System.Windows.Forms.TreeView tvFields;
        /// <summary>
        /// By their names, the items declared with this strip are new counter, new macro, edit,
        /// delete and macro manager, plus buttons to open and save fields.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton3;
        private System.Windows.Forms.ToolStripMenuItem newCounterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newMacroToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbMacroEdit_Fields;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbMacroDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbShowMacroManager;
        private System.Windows.Forms.ToolStripButton tsbFieldsOpen;
        private System.Windows.Forms.ToolStripButton tsbFieldsSave;
        /// <summary>
        /// btnProperties, btnDSProperties, btnShowProp and btnProjectProperties are four separate
        /// BarButtonItems, each with its own click.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnProperties;
        /// <summary>
        /// tbMain is the only WinForms TabControl field, so it is the only control whose pages
        /// match the type of m_DraggedTab. tabPage1 is its only declared page field.
        /// </summary>
        private System.Windows.Forms.TabControl tbMain;
        private System.Windows.Forms.TabPage tabPage1;
        private DevExpress.XtraBars.BarButtonItem btnRemoveDS;
        private DevExpress.XtraBars.BarButtonItem btnClose;
        private DevExpress.XtraBars.BarButtonItem btnRename;
        private DevExpress.XtraBars.BarButtonItem btnDSProperties;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        /// <summary>
        /// A BarSubItem too, so it groups the update items instead of acting on a click.
        /// </summary>
        private DevExpress.XtraBars.BarSubItem btnDataSourceUpdateData;
        /// <summary>
        /// The Update items repeat the File, Table and XLS trio of the two import sets, giving
        /// three parallel groups of three. A change to one kind of source may need matching edits
        /// in all three groups.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDataSourceUpdateFile;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceUpdateTable;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceUpdateXLS;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup7;
        private DevExpress.XtraBars.BarSubItem barSubItem3;
        /// <summary>
        /// Landscape and portrait each appear twice, as buttons and as check items. Two check items
        /// become mutually exclusive only through a shared nonzero GroupIndex, not through their
        /// names.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnPageLandscape;
        private DevExpress.XtraBars.BarButtonItem btnPagePortait;
        private DevExpress.XtraBars.BarCheckItem chkPageLandscape;
        private DevExpress.XtraBars.BarCheckItem chkPagePortait;
        private DevExpress.XtraBars.BarToggleSwitchItem barToggleSwitchItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem btnPageSetupDialog;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceRowMoveUp;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceRowMoveDown;
        private System.Windows.Forms.ToolStripMenuItem newProjectPropertyToolStripMenuItem;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceDuplicateColumn;
        private DevExpress.XtraBars.BarButtonItem btnDuplicate;
        private DevExpress.XtraBars.BarButtonItem btnImportManager;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        /// <summary>
        /// Its page fields are xtraTabPage1, xtraTabPage2 and xtRow, all of type XtraTabPage. The
        /// vertical grids vgrMain, vgrDoc and vgrDS are separate fields, and these declarations
        /// don't fix which page hosts each grid.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl xtcProp;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        public DevExpress.XtraVerticalGrid.VGridControl vgrMain;
        /// <summary>
        /// The items declared after toolStrip5 and those after toolStrip3 match one for one: Text,
        /// Number, Image, Image with Comment, Video, Yes/No, category and other entries in an add
        /// drop-down, then Edit, Delete, Up and Down. One set is named for user properties and the
        /// other for document fields.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip5;
        private System.Windows.Forms.ToolStripDropDownButton tsbUserPropAdd;
        private System.Windows.Forms.ToolStripMenuItem textFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem numberFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imageFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imageWithCommentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem videoFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yesNoToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem categoryHeadingToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem otherTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbUserPropEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton tsbUserPropDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton tsbUserPropMoveUp;
        private System.Windows.Forms.ToolStripButton tsbUserPropMoveDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        public DevExpress.XtraVerticalGrid.VGridControl vgrDoc;
        public DevExpress.XtraVerticalGrid.VGridControl vgrDS;
        /// <summary>
        /// Each add menu is built from its own item fields, so a field type added to one menu does
        /// not appear in the other.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton4;
        private System.Windows.Forms.ToolStripMenuItem tsmAddDocFieldText;
        private System.Windows.Forms.ToolStripMenuItem tsmAddDocFieldNumber;
        private System.Windows.Forms.ToolStripMenuItem tsmAddDocFieldImage;
        private System.Windows.Forms.ToolStripMenuItem tsmAddDocFieldImageComment;
        private System.Windows.Forms.ToolStripMenuItem tsmAddDocFieldVideo;
        private System.Windows.Forms.ToolStripMenuItem tsmAddDocFieldYesNo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmAddDocFieldCat;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem tsmAddDocFieldOther;
        private System.Windows.Forms.ToolStripButton tsbDocPropEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbDocPropDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tsbDocPropUp;
        private System.Windows.Forms.ToolStripButton tsbDocPropDown;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private DevExpress.XtraTab.XtraTabPage xtRow;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonItem btnNewView;
        private DevExpress.XtraBars.BarButtonItem btnImageMultiInsert;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceDuplicateRow;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceColumnCopy;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceCopyRowClipBoard;
        private DevExpress.XtraBars.BarButtonItem btnFilterEditor;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup8;
        private DevExpress.XtraBars.BarButtonItem btnClearFilter;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        /// <summary>
        /// btnShowFind, btnColumnChooser, btnHideColumn, btnShowCustomization and
        /// btnHiddenColumnList are five separate BarButtonItems, each handled on its own.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnShowFind;
        private DevExpress.XtraBars.BarButtonItem btnColumnChooser;
        private DevExpress.XtraBars.BarButtonItem btnHideColumn;
        private DevExpress.XtraBars.BarButtonItem btnShowCustomization;
        private DevExpress.XtraBars.BarButtonItem btnHiddenColumnList;
        private DevExpress.XtraBars.BarButtonItem btnShowProp;
        private DevExpress.XtraBars.BarButtonItem btnProjectProperties;
        private DevExpress.XtraBars.BarButtonItem btnAddSummaryItem;
        private DevExpress.XtraBars.BarButtonItem btnSaveProject;
        private DevExpress.XtraBars.BarButtonItem btnJointDS;
        /// <summary>
        /// A BarEditItem shows an in-place editor defined by a repository item, and its current
        /// value is read from EditValue, not from a Checked property. repositoryItemCheckEdit1 is
        /// the check-edit repository item declared with it.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barEditItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraBars.BarButtonItem btnListDS;
        /// <summary>
        /// A PopupControlContainer is a panel shown as a drop-down. lstDS is a
        /// CheckedListBoxControl, whose items each carry a check state, and popCols with lstCols
        /// below repeats the same pair.
        /// </summary>
        private DevExpress.XtraBars.PopupControlContainer popDSList;
        private DevExpress.XtraEditors.CheckedListBoxControl lstDS;
        private DevExpress.XtraBars.BarButtonItem btnRemoveDuplicates;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup9;
        private DevExpress.XtraBars.BarButtonItem btnSearch;
        private DevExpress.XtraBars.BarButtonItem btnReplace;
        private DevExpress.XtraBars.BarButtonItem btnFindDuplicates;
        private DevExpress.XtraBars.PopupControlContainer popCols;
        private DevExpress.XtraEditors.CheckedListBoxControl lstCols;
        private DevExpress.XtraBars.BarButtonItem btnAddRowLarge;
        /// <summary>
        /// There are six remote import items here: REST, XML, JSONWS and XMLWS append, and SODAAPI
        /// import and append.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnDataSourceImportREST;
        private DevExpress.XtraBars.BarButtonItem btnImportXML;
        private DevExpress.XtraBars.BarButtonItem btnImportAndAppendJSONWS;
        private DevExpress.XtraBars.BarButtonItem btnImportAndAppendXMLWS;
        private DevExpress.XtraBars.BarButtonItem btnImportSODAAPI;
        private DevExpress.XtraBars.BarButtonItem btnImportSODAAPIAppend;
        private System.Windows.Forms.ToolStripMenuItem createNewPointChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAsPointSeriesToolStripMenuItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        /// <summary>
        /// btnMacroManager here and tsbShowMacroManager in toolStrip2 are separate items in two
        /// frameworks, so each has its own click handling.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnRelationManager;
        private DevExpress.XtraBars.BarButtonItem btnMacroManager;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraBars.BarButtonItem btnConfigCommon;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarSubItem barSubItem4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage4;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup11;
        private DevExpress.XtraBars.BarButtonItem btnRecalc;
        private System.Windows.Forms.ToolStripMenuItem dateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dateSourceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem createNewLegendToolStripMenuItem;
        private DevExpress.XtraBars.BarButtonItem btnFillColumns;
        /// <summary>
        /// btnShowPreview, the dpPreview panel and picPreview are separate fields. Nothing declared
        /// here ties the public ShowingImagePreview flag to the panel's visibility.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnShowPreview;
        private DevExpress.XtraBars.Docking.DockPanel dpPreview;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DevExpress.XtraEditors.PictureEdit picPreview;
        private DevExpress.XtraBars.BarButtonItem btnCustomReport;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage5;
        /// <summary>
        /// btnEditDMSInspectionTable, chkDmsTable, btnAddToDms and btnDMSConfigure share the DMS
        /// name. chkDmsTable is the only check item among them, so its state is a stored Checked
        /// value while the other three act per click.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btnEditDMSInspectionTable;
        private DevExpress.XtraBars.BarButtonItem btnDataSourceRefresh;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarCheckItem chkDmsTable;
        private DevExpress.XtraBars.BarButtonItem btnAddToDms;
        private DevExpress.XtraBars.BarButtonItem btnDMSConfigure;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup12;
        /// <summary>
        /// Initialized here, so the list is never null from construction on and starts empty. It is
        /// not readonly, so it can still be replaced by assignment.
        /// </summary>
        private System.Collections.Generic.List<DevExpress.XtraGrid.Columns.GridColumn> selColumns = new System.Collections.Generic.List<DevExpress.XtraGrid.Columns.GridColumn>();
        /// <summary>
        /// Created along with the form, so it exists before InitializeComponent runs; each form has
        /// its own instance.
        /// </summary>
        private GUI.IO IO = new GUI.IO();

        /// <summary>
        /// Field initializers such as those for selColumns, IO and ShowingImagePreview run before
        /// this constructor body, so they are already set when InitializeComponent starts and can
        /// be used from anything it triggers.
        /// </summary>
        public frmDataSourceEditorMT()
        {
            // The control fields declared above stay null until InitializeComponent assigns them,
            // so nothing may touch them before this call.
            InitializeComponent();
        }
    }
}
