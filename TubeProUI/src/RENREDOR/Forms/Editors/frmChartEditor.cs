/*
 * Hosts the editing form for a GUI.Chart and redraws its preview in the ct chart control.
 * Assigning Chart resizes the form by the gap between the chart's stored render size and ct, loads
 * the chart's data with initChartData, then sizes the left split panel to the stored size. Every
 * update path ends in updateChart. It posts and collects both property grids into the chart, then
 * (unless _editAdvanced is set) copies the active series' plot type and related settings to all
 * series. It then stores the preview size and 3D rotation before regenerating the chart into ct.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using RENREDOR.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraRichEdit;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid;
using RENREDOR.Forms.DataSources;
using DevExpress.XtraPdfViewer;
using TubeProUI.Properties;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraCharts;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.Events;
using GUI;
using RENREDOR.Classes.Reporting;

namespace RENREDOR.Forms.Editors
{
  public partial class frmChartEditor : XtraForm
  {
    /// <summary>
    /// The chart being edited; it is set only through the Chart property, and updateChart assumes
    /// it is not null.
    /// </summary>
    private GUI.Chart _chart = null;
    private bool _cancelEvents = false;
    private DevExpress.XtraVerticalGrid.Rows.EditorRow pr_currentRow = null;
    private GUI.IO IO = new GUI.IO();
    private bool _editAdvanced = false;
    public bool OpenedFromDataSourceEditor = false;
    public BarCheckItem btnDrawSelect;
    internal XtraTabControl tcMain;
    internal XtraTabPage tbActive;
    public ChartControl ct;
    
    public frmChartEditor()
    {
      this.InitializeComponent();
    }

    public GUI.Chart Chart
    {
      get => this._chart;
      set
      {
        this._chart = value;
        // The stored size is read before initChartData runs and is applied to the split panel
        // afterwards.
        int width1 = this._chart.RenderControl.Width;
        int height1 = this._chart.RenderControl.Height;
        // A render width of 800 against a ct width of 600 gives 200, so the form grows by 200
        // pixels to give the preview the stored size.
        int widthDifference = this._chart.RenderControl.Width - this.ct.Width;
        int heightDifference = this._chart.RenderControl.Height - this.ct.Height;
        this.Width += widthDifference;
        this.Height += heightDifference;
        this.initChartData(value);
        this.splitContainerControl1.Panel1.Width = width1;
        this.splitContainerControl1.Panel1.Height = height1;
      }
    }

    private void btnUpdate_ItemClick(object sender, ItemClickEventArgs e) => this.updateChart();

    private void updateChart()
    {
      // Each grid's open in-place edit is committed first; otherwise a value still being typed
      // would not be collected.
      this.vgrActive.PostEditor();
      this.vgrSeries.PostEditor();
      this.IO.CollectActiveScreen(this.vgrSeries, 0);
      this.IO.CollectActiveScreen(this.vgrActive, 0);
      if (!this._editAdvanced)
      {
        // The active series decides the plot type: it is copied into the base properties and then
        // into every data property, so all series share one type.
        this._chart.BaseProperties.CustomProperty("Plot Type", true).Value = this._chart.GetActiveSeries().CustomProperty("Plot Type", true).Value;
        foreach (GUI.BaseProperties dataProperty in this._chart.dataProperties)
          dataProperty.CustomProperty("Plot Type", true).Value = this._chart.BaseProperties.CustomProperty("Plot Type", true).Value;
        // Bar, Pie and Doughnut use the "{A}:{V}" legend pattern and copy label orientation and
        // position from the active series to every series. The Line family uses "{S}". Point also
        // sets "Color Each Bar" to "No" everywhere. Any other type leaves the legend pattern as it
        // was.
        switch (this._chart.BaseProperties.CustomProperty("Plot Type", true).Value)
        {
          case "Bar":
            this._chart.BaseProperties.CustomProperty("Legend Text Pattern", true).Value = "{A}:{V}";
            foreach (GUI.BaseProperties current in this._chart.dataProperties)
            {
              current.CustomProperty("Point Labels Orientation", true).Value = this._chart.GetActiveSeries().CustomProperty("Point Labels Orientation", true).Value;
              current.CustomProperty("Point Labels Position", true).Value = this._chart.GetActiveSeries().CustomProperty("Point Labels Position", true).Value;
            }
            break;
          case "Doughnut":
          case "Pie":
            this._chart.BaseProperties.CustomProperty("Legend Text Pattern", true).Value = "{A}:{V}";
            foreach (GUI.BaseProperties current in this._chart.dataProperties)
            {
              current.CustomProperty("Point Labels Position", true).Value = this._chart.GetActiveSeries().CustomProperty("Point Labels Position", true).Value;
              current.CustomProperty("Point Labels Orientation", true).Value = this._chart.GetActiveSeries().CustomProperty("Point Labels Orientation", true).Value;
            }
            break;
          case "Line":
          case "Spline":
          case "Step":
          case "Step Area":
            this._chart.BaseProperties.CustomProperty("Legend Text Pattern", true).Value = "{S}";
            break;
          case "Point":
            this._chart.BaseProperties.CustomProperty("Legend Text Pattern", true).Value = "{S}";
            foreach (GUI.BaseProperties current in this._chart.dataProperties)
              current.CustomProperty("Color Each Bar", true).Value = "No";
            break;
        }
      }
      // The render size is taken from the preview, so reopening this chart with an unchanged
      // preview size gives a zero size difference in the Chart setter.
      this._chart.RenderControl.Width = this.ct.Width;
      this._chart.RenderControl.Height = this.ct.Height;
      // Rotation done interactively in a 3D preview is saved here; with a 2D diagram the stored
      // rotation values stay as they were.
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
      // The chart is rebuilt into ct from the collected properties on every update.
      new CRT_ReportGenerator().CreateChart(this._chart, this.ct);
    }

    private void btnUpdateActive_Click(object sender, EventArgs e) => this.updateChart();

    private void btnUpdateChart_Click(object sender, EventArgs e) => this.updateChart();

    private void vgrActive_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      // Value changes are ignored while _cancelEvents is true.
      if (this._cancelEvents)
        return;
      this.updateChart();
    }

    private void vgrActive_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      try
      {
        // The cast throws for rows that are not editor rows, and the empty catch then ignores the
        // focus change.
        DevExpress.XtraVerticalGrid.Rows.EditorRow row = (DevExpress.XtraVerticalGrid.Rows.EditorRow) e.Row;
        this.pr_ActiveLoadVRow(row);
      }
      catch
      {
      }
    }

    private void pitm_QueryResultValue(object sender, QueryResultValueEventArgs e)
    {
      try
      {
        // The filter control's filter string becomes the value of the row last loaded; any failure
        // is swallowed.
        this.pr_currentRow.Properties.Value = this.fcDataSource.FilterString;
      }
      catch
      {
      }
    }

    private void btn_Click(object sender, EventArgs e)
    {
      try
      {
        // Only the ellipsis button of the row editor opens a dialog; other buttons return.
        if (((ButtonPressedEventArgs) e).Button.Kind != ButtonPredefines.Ellipsis)
          return;
        DevExpress.XtraVerticalGrid.Rows.EditorRow row = this.pr_currentRow;
        GUI.CustomProperty tag = (GUI.CustomProperty) row.Tag;
        // Only the "FontName" and "Title Font" properties are edited here.
        if (!(tag.Name == "FontName") && !(tag.Name == "Title Font"))
          return;
        this.cdlFont.Font = tag.Font;
        this.cdlFont.ShowColor = false;
        if (this.cdlFont.ShowDialog() != DialogResult.OK)
          return;
        tag.Font = this.cdlFont.Font;
        ((Control) sender).Text = (tag.Font.Name + ", " + tag.Font.Size);
        this.updateChart();
      }
      catch
      {
      }
    }
  }
}
