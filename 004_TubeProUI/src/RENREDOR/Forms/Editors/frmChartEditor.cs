using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using RENREDOR.Classes;
using RENREDOR.Classes.IO;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraRichEdit;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using RENREDOR.Forms.DataSource;
using DevExpress.XtraPdfViewer;
using DevExpress.Pdf;
using RENREDOR.Properties;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using RENREDOR.Drawing;
using RENREDOR.Forms.Tools;
using DevExpress.XtraCharts;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.Events;
using RENREDOR.GUI;
using RENREDOR.Classes.Reporting;
using WELRONEX.RTF;

namespace RENREDOR.Forms.Editors
{
  public partial class frmChartEditor : XtraForm
  {
    /// <summary>
    /// Set through the Chart property. Every handler here reads it without a null check, so it must
    /// be assigned before the form is shown.
    /// </summary>
    private GUI.Chart _chart = (GUI.Chart) null;
    /// <summary>
    /// While true, grid cell edits do not trigger a redraw. This lets code fill the grids without
    /// one updateChart call per row.
    /// </summary>
    private bool _cancelEvents = false;
    /// <summary>
    /// The editor row that the ellipsis button and the filter popup write back into. It must point
    /// at the focused row before either of them runs.
    /// </summary>
    private DevExpress.XtraVerticalGrid.Rows.EditorRow pr_currentRow = (DevExpress.XtraVerticalGrid.Rows.EditorRow) null;
    private GUI.IO IO = new GUI.IO();
    /// <summary>
    /// When false, updateChart forces one plot type across all series and applies the per-type
    /// defaults. When true, each series keeps its own settings.
    /// </summary>
    private bool _editAdvanced = false;
    public bool OpenedFromDataSourceEditor = false;
    private IContainer components = (IContainer) null;
    private BarButtonItem btnInsertTablesCaption;
    private BarButtonItem btnInsertTOF;
    private BarButtonItem btnInsertTOT;
    private BarButtonItem btnInsertTOE;
    private BarCheckItem btnFormatOriPortrait;
    private BarCheckItem btnFormatOriLandscape;
    private BarCheckItem btnFormatPageColumnsOne;
    private BarCheckItem btnFormatPageColumnsTwo;
    private BarCheckItem btnFormatPageColumnsThree;
    private BarCheckItem btnFormatPageColumnsMore;
    private BarButtonItem btnFormatNumbering;
    public BarCheckItem btnDrawSelect;
    private BarCheckItem btnDrawRotate;
    private BarButtonItem btnProjectViewFields;
    private BarButtonItem btnInsertEquationsCaption;
    private BarButtonItem btnProjectViewImages;
    private BarButtonItem btnViewShowFieldNames;
    private BarButtonItem btnProjectViewBrowser;
    private BarButtonItem btnTableSelectCell;
    private BarButtonItem btnTableSelectColumn;
    private BarButtonItem btnTableSelectRow;
    private BarButtonItem btnTableSelectTable;
    private BarButtonItem btnEditCut;
    private BarButtonItem btnEditPaste;
    private BarButtonItem btnEditDelete;
    private BarButtonItem btnEditZoomOut;
    private BarButtonItem btnEditZoomIn;
    private BarButtonItem btnUndo;
    private BarButtonItem btnEditZoomAll;
    private BarButtonItem btnViewShowFieldHighlight;
    private BarCheckItem btnDrawAddArrowLine;
    private BarButtonItem btnInsertFiguresCaption;
    private BarCheckItem btnDrawAddLine;
    private BarCheckItem btnDrawAddPolyline;
    private BarCheckItem btnDrawAddPolygon;
    private BarCheckItem btnDrawAddRect;
    private BarCheckItem btnDrawAddArc;
    private BarCheckItem btnDrawAddChord;
    private BarCheckItem btnDrawAddPie;
    private BarCheckItem btnDrawAddCircle;
    private BarCheckItem btnDrawAddEllipse;
    private BarSubItem btnDrawAddShape;
    private BarButtonItem btnDrawShapesTriangle;
    private BarButtonItem btnDrawShapesDiamond;
    private BarButtonItem btnDrawShapesPentagon;
    private BarButtonItem btnDrawShapesStar;
    private BarButtonItem btnDrawShapesHexagon;
    private BarButtonItem btnDrawShapesOctagon;
    private BarButtonItem btnDrawShapesBezier;
    private BarButtonItem btnDrawGridOptions;
    private BarButtonItem btnProjectViewProperties;
    private BarButtonItem btnInsertTOC;
    private BarButtonItem btnInsertUpdateTOC;
    private BarButtonItem btnInsertTextLevel_Not;
    private BarButtonItem btnInsertTextLevel1;
    private BarButtonItem btnInsertTextLevel2;
    private BarButtonItem btnInsertTextLevel3;
    private BarButtonItem btnInsertTextLevel4;
    private BarButtonItem btnInsertTextLevel5;
    private BarButtonItem btnInsertTextLevel6;
    private BarButtonItem btnInsertTextLevel7;
    private BarButtonItem btnInsertTextLevel8;
    private BarButtonItem btnDataSourceImportFile;
    private BarButtonItem btnInsertTextLevel9;
    private BarButtonItem btnDataSourceImportTable;
    private BarButtonItem btnProjectProperties;
    private SimpleButton btnCancel;
    private SimpleButton btnOK;
    private RibbonPageGroup ribbonPageGroup11;
    private RibbonPageGroup rpgFormatSearch;
    private RibbonPageGroup rpgFormatPage;
    private RibbonPageGroup rpgFormatParagraph;
    private RibbonPageGroup rpgFormatFont;
    private RibbonPage rpFormat;
    private PopupMenu mnuLineEndLeft;
    private BarButtonItem btnDrawLeftEndNone;
    private BarButtonItem btnDrawLeftEndLineEnd;
    private BarButtonItem btnDrawLeftEndArrow;
    private BarButtonItem btnDrawLeftEndArrowLineEnd;
    private BarButtonItem btnDrawLeftEndEllipse;
    private BarButtonItem btnDrawLeftEndDiamond;
    private BarButtonItem btnDrawLeftEndOctagon;
    private BarButtonItem btnDrawLeftEndRectangle;
    private BarButtonItem btnDrawLeftEndOpenArrow;
    private BarButtonItem btnDrawLeftEndStealthArrow;
    private BarButtonItem btnDrawLeftEndCross;
    private RibbonControl rcMain;
    private BackstageViewControl backstageViewControl2;
    private BackstageViewClientControl backstageViewClientControl2;
    private BackstageViewTabItem backstageViewTabItem2;
    private BarButtonItem btnProjectOpen;
    private BarButtonItem btnProjectSave;
    private BarButtonItem btnFormatFontBold;
    private BarButtonItem btnFormatFontItalic;
    private BarButtonItem btnFormatFontUnderline;
    private BarButtonItem btnFormatFontDoubleUnderline;
    private BarButtonItem btnFormatFontSizeUp;
    private BarButtonItem btnFormatFontSizeDown;
    private BarButtonItem btnFormatFontStrickethrough;
    private BarButtonItem btnFormatFontDoubleStrikethrough;
    private BarButtonItem btnFormatFontSuperscript;
    private BarButtonItem btnFormatFontSubscript;
    private BarButtonItem btnFormatFontColor;
    private BarButtonItem btnFormatFontHighlightColor;
    private BarButtonItem btnParagraphBullet;
    private BarButtonItem btnParagraphListNumber;
    private BarButtonItem btnParagraphListNumberIndent;
    private BarButtonItem btnParagraphIncreaseIndent;
    private BarButtonItem btnParagraphDecreaseIndent;
    private BarButtonItem btnParagraphWhiteSpace;
    private BarButtonItem btnParagraphAlignLeft;
    private BarButtonItem btnParagraphAlignRight;
    private BarButtonItem btnParagraphAlignCenter;
    private BarButtonItem btnParagraphAlignJustify;
    private BarButtonItem btnParagraphSpacing;
    private BarButtonItem btnParagraphShading;
    private BarButtonItem btnFilePDF;
    private BarButtonItem btnFilePrint;
    private BarButtonItem btnFilePrintPreview;
    private BarButtonItem btnInsertHeader;
    private BarButtonItem btnInsertFooter;
    private BarButtonItem btnInsertPageNumber;
    private BarButtonItem btnInsertPageCount;
    private BarButtonItem btnInsertCloseHeader;
    private BarButtonItem btnInsertToggleHeader;
    private BarButtonItem btnFormatLineEndLeft;
    private BarButtonItem btnDrawLineColor;
    private BarButtonItem btnDrawFillColor;
    private BarButtonItem btnDrawPattern;
    private PopupMenu mnuFillPatterns;
    private BarButtonItem btnDrawFillNone;
    private BarButtonItem btnDrawFillSolid;
    private BarButtonItem btnDrawFillHorizontal;
    private BarButtonItem btnDrawFillVertical;
    private BarButtonItem btnDrawFillForwardDiag;
    private BarButtonItem btnDrawFillBackwardDiag;
    private BarButtonItem btnDrawFillDiagCrossHatch;
    private BarButtonItem btnDrawFillCrossHatch;
    private BarSubItem btnDrawLineStyle;
    private BarButtonItem btnDrawLineStyleSolid;
    private BarButtonItem btnDrawLineStyleDash;
    private BarButtonItem btnDrawLineStyleDot;
    private BarButtonItem btnDrawLineStyleDashDot;
    private BarButtonItem btnDrawLineStyleDashDotDot;
    private BarButtonItem btnDrawLineStyleNone;
    private BarSubItem btnDrawLineWeight;
    private BarButtonItem btnLineWeight1;
    private BarButtonItem btnLineWeight2;
    private BarButtonItem btnLineWeight3;
    private BarButtonItem btnLineWeight4;
    private BarButtonItem btnLineWeight5;
    private BarButtonItem btnLineWeight6;
    private BarEditItem btnLineWeight;
    private BarButtonGroup barButtonGroup3;
    private BarSubItem btnDrawLineEndLeft;
    private BarButtonItem btnDrawLineEndLeftUp;
    private BarButtonItem btnDrawLineEndLeftDown;
    private BarSubItem btnDrawLineEndRight;
    private BarButtonItem btnDrawRightEndNone;
    private BarButtonItem btnDrawRightEndLineEnd;
    private BarButtonItem btnDrawRightEndArrow;
    private BarButtonItem btnDrawRightEndArrowLine;
    private BarButtonItem btnDrawRightEndEllipse;
    private BarButtonItem btnDrawRightEndDiamond;
    private BarButtonItem btnDrawRightEndOctagon;
    private BarButtonItem btnDrawRightEndRectangle;
    private BarButtonItem btnDrawRightEndOpenArrow;
    private BarButtonItem btnDrawRightEndStealthArrow;
    private BarButtonItem btnDrawRightEndCross;
    private BarButtonGroup barButtonGroup4;
    private BarButtonItem btnDrawLineEndRightUp;
    private BarButtonItem btnDrawLineEndRightDown;
    private BarButtonGroup barButtonGroup5;
    private BarButtonItem btnDrawArrangeRotateLeft;
    private BarButtonItem btnDrawArrangeRotateRight;
    private BarButtonGroup barButtonGroup6;
    private BarButtonItem btnDrawArrangeFlipVert;
    private BarButtonItem btnDrawArrangeFlipHorz;
    private BarButtonItem btnDrawArrangeAlign;
    private PopupMenu mnuDrawAlign;
    private BarButtonItem btnDrawAlignLeft;
    private BarButtonItem btnDrawAlignCenter;
    private BarButtonItem btnDrawAlignRight;
    private BarButtonItem btnDrawAlignTop;
    private BarButtonItem btnDrawAlignMiddle;
    private BarButtonItem btnDrawAlignBottoms;
    private BarButtonItem btnDrawAlignGrid;
    private BarButtonItem btnDrawArrangeSize;
    private PopupMenu mnuDrawSize;
    private BarButtonItem btnDrawSizeWidth;
    private BarButtonItem btnDrawSizeHeight;
    private BarButtonItem btnDrawSizeBoth;
    private BarButtonItem btnDrawArrangeTile;
    private PopupMenu mnuDrawTile;
    private BarButtonItem btnDrawTileLeft;
    private BarButtonItem btnDrawTileRight;
    private BarButtonItem btnDrawTileTop;
    private BarButtonItem btnDrawTileBottom;
    private BarButtonGroup barButtonGroup7;
    private BarButtonItem btnDrawArrangeGroup;
    private BarButtonItem btnDrawArrangeUngroup;
    private BarButtonGroup barButtonGroup8;
    private BarButtonItem btnDrawArrangeFront;
    private BarButtonItem btnDrawArrangeBack;
    private BarButtonItem btnDrawGrid;
    private BarButtonItem btnDrawSnapToGrid;
    private BarCheckItem btnDrawAddText;
    private BarButtonItem btnDataSourceImportXLS;
    private BarButtonItem btnDataSourceImportAddFile;
    private BarButtonItem btnDataSourceImportAddTable;
    private BarButtonItem btnDataSourceImportAddXLS;
    private BarButtonItem btnDrawInsertTable;
    private BarButtonItem btnDrawInsertChart;
    private BarButtonItem btnDrawAddImage;
    private BarButtonItem btnFileNewProject;
    private BarButtonItem btnFormatAlignTop;
    private BarButtonItem btnFormatAlignMiddle;
    private BarButtonItem btnFormatAlignBottom;
    private BarButtonItem barButtonItem4;
    private BarButtonItem btnFont;
    private BarButtonItem btnPageSetup;
    private BarButtonItem btnEditImage;
    private BarStaticItem barStaticItem1;
    private BarEditItem barEditItem1;
    private RepositoryItemTextEdit txtCaption;
    private BarEditItem barEditItem2;
    private RepositoryItemRichTextEdit repositoryItemRichTextEdit1;
    private BarEditItem barEditItem3;
    private RepositoryItemMemoExEdit txtDescription;
    private RibbonPage rpProject;
    private RibbonPageGroup rpgFile;
    private RibbonPageGroup ribbonPageGroup6;
    private RibbonPageGroup ribbonPageGroup1;
    private PopupMenu mnuLineEndRight;
    private SaveFileDialog cdlSave;
    private OpenFileDialog cdlOpen;
    private TableLayoutPanel tableLayoutPanel1;
    private BackstageViewControl backstageViewControl1;
    private BackstageViewClientControl backstageViewClientControl1;
    private BackstageViewTabItem backstageViewTabItem1;
    private SplitContainerControl splitContainerControl1;
    internal XtraTabControl tcMain;
    internal XtraTabPage tbActive;
    private ToolStrip toolStrip1;
    private ToolStripButton btnUpdateActive;
    private XtraTabPage tbSeries;
    private ToolStrip toolStrip6;
    private ToolStripButton btnUpdateChart;
    private ToolStripSeparator toolStripSeparator14;
    private ToolStripComboBox cmbChartSeries;
    private ToolStripButton tsbChartAdd;
    private ToolStripButton tsbChartDelete;
    public ChartControl ct;
    private BarButtonItem btnUpdate;
    private PopupContainerControl popCtrl;
    private FilterControl fcDataSource;
    private BarButtonGroup barButtonGroup1;
    private BarCheckItem chkAdv;
    private RibbonPageGroup ribbonPageGroup2;
    private TableLayoutPanel tableLayoutPanel2;
    private DevExpress.XtraVerticalGrid.VGridControl vgrSeries;
    private SimpleButton btnEditSeries;
    private TableLayoutPanel tableLayoutPanel3;
    private DevExpress.XtraVerticalGrid.VGridControl vgrActive;
    private BarButtonItem btnMacroManager;
    private BarButtonItem btnAddDataSource;
    private BarButtonItem btnDatasourceEditor;
    private FontDialog cdlFont;
    
    /// <summary>
    /// The form is unusable until Chart is assigned, because the preview and grids are filled from
    /// it.
    /// </summary>
    public frmChartEditor()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Setting the chart resizes the form so the preview control ends up at the chart's stored
    /// render size.
    /// </summary>
    public GUI.Chart Chart
    {
      get => this._chart;
      set
      {
        this._chart = value;
        // Capture the stored size before initChartData runs, so the splitter panel can be set to
        // the original values afterwards.
        int width1 = this._chart.RenderControl.Width;
        int height1 = this._chart.RenderControl.Height;
        // These are the size differences between the stored chart and the current preview. For
        // example, a render width of 800 and a preview width of 600 make the form 200 pixels
        // wider.
        int num1 = this._chart.RenderControl.Width - this.ct.Width;
        int num2 = this._chart.RenderControl.Height - this.ct.Height;
        this.Width += num1;
        this.Height += num2;
        // Load the grids and preview after the form has grown and before the panel is sized, so
        // the panel size is the last one applied.
        this.initChartData(value);
        this.splitContainerControl1.Panel1.Width = width1;
        this.splitContainerControl1.Panel1.Height = height1;
      }
    }

    private void btnUpdate_ItemClick(object sender, ItemClickEventArgs e) => this.updateChart();

    /// <summary>
    /// Writes the grid values back into the chart settings, applies the plot-type rules and redraws
    /// the preview. Every change path in this form ends here.
    /// </summary>
    private void updateChart()
    {
      // Commit any cell still being edited. Without this, the value being typed would be missed by
      // the collection below and lost on redraw.
      this.vgrActive.PostEditor();
      this.vgrSeries.PostEditor();
      // Series values are collected before chart-wide values. When both grids set the same
      // property, the chart-wide value is written last and wins.
      this.IO.CollectActiveScreen(this.vgrSeries, 0);
      this.IO.CollectActiveScreen(this.vgrActive, 0);
      // In simple mode all series must share one plot type. Mixing types here could produce a
      // diagram the preview cannot draw.
      if (!this._editAdvanced)
      {
        // The active series decides the plot type. The value is first copied up to the chart, then
        // down to every series.
        this._chart.BaseProperties.CustomProperty("Plot Type", true).Value = this._chart.GetActiveSeries().CustomProperty("Plot Type", true).Value;
        foreach (GUI.BaseProperties dataProperty in this._chart.dataProperties)
          dataProperty.CustomProperty("Plot Type", true).Value = this._chart.BaseProperties.CustomProperty("Plot Type", true).Value;
        // Apply the settings each plot type needs. Only the types listed below are handled; any
        // other plot type keeps its current legend pattern and labels.
        switch (this._chart.BaseProperties.CustomProperty("Plot Type", true).Value)
        {
          case "Bar":
            // For category charts the legend shows the argument and value of each point.
            this._chart.BaseProperties.CustomProperty("Legend Text Pattern", true).Value = "{A}:{V}";
            // Label orientation and position follow the active series, so all series are labelled
            // the same way.
            foreach (GUI.BaseProperties current in this._chart.dataProperties)
            {
              current.CustomProperty("Point Labels Orientation", true).Value = this._chart.GetActiveSeries().CustomProperty("Point Labels Orientation", true).Value;
              current.CustomProperty("Point Labels Position", true).Value = this._chart.GetActiveSeries().CustomProperty("Point Labels Position", true).Value;
            }
            break;
          // Doughnut and Pie share the legend and label rules used for Bar.
          case "Doughnut":
          case "Pie":
            this._chart.BaseProperties.CustomProperty("Legend Text Pattern", true).Value = "{A}:{V}";
            foreach (GUI.BaseProperties current in this._chart.dataProperties)
            {
              current.CustomProperty("Point Labels Position", true).Value = this._chart.GetActiveSeries().CustomProperty("Point Labels Position", true).Value;
              current.CustomProperty("Point Labels Orientation", true).Value = this._chart.GetActiveSeries().CustomProperty("Point Labels Orientation", true).Value;
            }
            break;
          // For line-style charts the legend shows one entry per series, by series name, instead
          // of one per point.
          case "Line":
          case "Spline":
          case "Step":
          case "Step Area":
            // Series labels are left as they are for these types.
            this._chart.BaseProperties.CustomProperty("Legend Text Pattern", true).Value = "{S}";
            break;
          case "Point":
            this._chart.BaseProperties.CustomProperty("Legend Text Pattern", true).Value = "{S}";
            // Point charts always turn off per-point colouring. Otherwise the series colour would
            // no longer match the legend entry for that series.
            foreach (GUI.BaseProperties current in this._chart.dataProperties)
              current.CustomProperty("Color Each Bar", true).Value = "No";
            break;
        }
      }
      // Store the current preview size so the chart is rendered in the report at the size the user
      // sees here.
      this._chart.RenderControl.Width = this.ct.Width;
      this._chart.RenderControl.Height = this.ct.Height;
      // Only 3D diagrams carry rotation. Reading it back here keeps any rotation made with the
      // mouse in the preview. For 2D diagrams the stored rotation values are left unchanged.
      if (this.ct.Diagram is SimpleDiagram3D simpleDiagram)
      {
        this._chart.BaseProperties.CustomProperty("Rotation X", true).IValue = simpleDiagram.RotationAngleX;
        this._chart.BaseProperties.CustomProperty("Rotation Y", true).IValue = simpleDiagram.RotationAngleY;
        this._chart.BaseProperties.CustomProperty("Rotation Z", true).IValue = simpleDiagram.RotationAngleZ;
      }
      else if (this.ct.Diagram is XYDiagram3D xyDiagram)
      {
        this._chart.BaseProperties.CustomProperty("Rotation X", true).IValue = xyDiagram.RotationAngleX;
        this._chart.BaseProperties.CustomProperty("Rotation Y", true).IValue = xyDiagram.RotationAngleY;
        this._chart.BaseProperties.CustomProperty("Rotation Z", true).IValue = xyDiagram.RotationAngleZ;
      }
      // Rebuild the preview from the updated settings. This must come after all the writes above,
      // or the redraw shows the old values.
      new CRT_ReportGenerator().CreateChart(this._chart, this.ct);
    }

    private void btnUpdateActive_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The series tab button redraws on demand. This is needed when edits are made while
    /// _cancelEvents is set.
    /// </summary>
    private void btnUpdateChart_Click(object sender, EventArgs e) => this.updateChart();

    /// <summary>
    /// Every committed cell change redraws at once, unless the grids are being filled from code.
    /// </summary>
    private void vgrActive_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      if (this._cancelEvents)
        return;
      this.updateChart();
    }

    /// <summary>
    /// Loads the newly focused row's editor. Rows that are not editor rows make the cast throw; the
    /// exception is discarded and nothing is loaded for them.
    /// </summary>
    private void vgrActive_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      try
      {
        DevExpress.XtraVerticalGrid.Rows.EditorRow row = (DevExpress.XtraVerticalGrid.Rows.EditorRow) e.Row;
        this.pr_ActiveLoadVRow(row);
      }
      catch
      {
      }
    }

    /// <summary>
    /// Copies the filter built in the popup into the row that opened it, as a filter string. It
    /// relies on pr_currentRow having been set when that row was focused.
    /// </summary>
    private void pitm_QueryResultValue(object sender, QueryResultValueEventArgs e)
    {
      try
      {
        this.pr_currentRow.Properties.Value = (object) this.fcDataSource.FilterString;
      }
      catch
      {
      }
    }

    /// <summary>
    /// Handles the row editor's buttons. Only the ellipsis button of a font property opens the font
    /// dialog; all other buttons and properties return without doing anything.
    /// </summary>
    private void btn_Click(object sender, EventArgs e)
    {
      try
      {
        if (((ButtonPressedEventArgs) e).Button.Kind != ButtonPredefines.Ellipsis)
          return;
        DevExpress.XtraVerticalGrid.Rows.EditorRow row = this.pr_currentRow;
        GUI.CustomProperty tag = (GUI.CustomProperty) row.Tag;
        // Only these two property names hold a Font in the row's tag.
        if (!(tag.Name == "FontName") && !(tag.Name == "Title Font"))
          return;
        // Start the dialog from the current font so that cancelling leaves the font unchanged.
        this.cdlFont.Font = tag.Font;
        // Colour is edited through a separate property, so the font dialog offers only typeface,
        // size and style.
        this.cdlFont.ShowColor = false;
        if (this.cdlFont.ShowDialog() != DialogResult.OK)
          return;
        tag.Font = this.cdlFont.Font;
        ((Control) sender).Text = (tag.Font.Name + ", " + tag.Font.Size);
        // The font is changed on the tag directly rather than through a cell edit, so
        // CellValueChanged does not fire and the preview has to be redrawn here.
        this.updateChart();
      }
      catch
      {
      }
    }
  }
}
