/*
 * Models one chart in a project. Chart-wide settings live in BaseProperties, and each series has
 * its own property set in dataProperties. GeneratePageImages has a report generator draw the chart
 * into RenderControl, then snapshots it as a page image. Series values come either from a chart
 * source or from a hidden data source made for values typed in by hand. GetSeriesEditTable and
 * SetPropertiesFromDataTable share structureTable, so edits must be written back for the same
 * series the table was built from. WriteToFile and ReadFromFile use one fixed field order, and
 * many methods swallow exceptions and return null, false or nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.DataSources;
using RENREDOR.Classes.Reporting;
using DevExpress.XtraCharts;
using Globals = TubeProUI.Globals;

namespace GUI
{
    public class Chart : BaseObject
    {
        /// <summary>
        /// One property set per series. The constructor always creates entry 0. The NAME of entry 0
        /// is also the chart source name that ReportImageUpToDate and InitializeDataSource use.
        /// </summary>
        public List<BaseProperties> dataProperties = new List<BaseProperties>();
        /// <summary>
        /// Selected series for GetActiveSeries. It is not range-checked here, so an index outside
        /// the list makes that method return null.
        /// </summary>
        public int idxSeries = 0;

        /// <summary>
        /// Drawing surface filled by the report generator. Its width and height are saved as
        /// CropWidth and CropHeight and restored from them on load.
        /// </summary>
        public ChartControl RenderControl = new ChartControl();

        /// <summary>
        /// Replaced on every GetSeriesEditTable call; SetPropertiesFromDataTable reads whatever
        /// table was built last.
        /// </summary>
        private DataTable structureTable = new DataTable();
        private string _filename = null;
        private TubeProUI.Project _project;

        public string Filename
        {
            get => _filename;
            set => _filename = value;
        }

        // -------------------------------------------------------------------------------------
        public Chart(TubeProUI.Project project)
        {
            // Default render size is 640 by 400 until a load restores a saved size.
            _project = project;
            RenderControl.Width = 640;
            RenderControl.Height = 400;

            //TYPE -----------------------------------------
            BaseProperties.Owner = this;
            // Hidden, reserved category whose value marks the object kind as "Chart".
            var p = BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
            p.Value = "Chart";
            p.Caption = p.Value;
            p.Hidden = true;
            p.Reserved = true;

            // The rotation settings exist in the set but are not shown.
            BaseProperties.AddCustomProperty("Rotation X", CustomProperty.PropertyType.Number).Visible = false;
            BaseProperties.AddCustomProperty("Rotation Y", CustomProperty.PropertyType.Number).Visible = false;
            BaseProperties.AddCustomProperty("Rotation Z", CustomProperty.PropertyType.Number).Visible = false;

            //GENERAL --------------------------------------
            var p2 = BaseProperties.AddCustomProperty("General", CustomProperty.PropertyType.Category);
            p2.GroupIndex = 1;
            p2.Reserved = true;

            var p3 = BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
            p3.Hidden = true;
            p3.GroupIndex = 1;

            var p4 = BaseProperties.AddCustomProperty("Description", CustomProperty.PropertyType.Text);
            p4.Reserved = true;
            p4.GroupIndex = 1;

            var p8 = BaseProperties.AddCustomProperty("Filename", CustomProperty.PropertyType.Text);
            p8.Reserved = true;
            p8.Hidden = true;

            var p9 = BaseProperties.AddCustomProperty("_Folder", CustomProperty.PropertyType.Text);
            p9.Reserved = true;
            p9.Hidden = true;

            //TITLE ------------------------------------------
            var p10 = BaseProperties.AddCustomProperty("Title", CustomProperty.PropertyType.Category);
            p10.GroupIndex = 1;

            var p11 = BaseProperties.AddCustomProperty("Title Visible", CustomProperty.PropertyType.YesNo);
            p11.Caption = "Visible";
            p11.Value = "No";
            p11.GroupIndex = 1;

            var p12 = BaseProperties.AddCustomProperty("Title Text", CustomProperty.PropertyType.Text);
            p12.Caption = "Text";
            p12.GroupIndex = 1;

            var p15 = BaseProperties.AddCustomProperty("Title Font", CustomProperty.PropertyType.Font);
            p15.Caption = "Font";
            p15.Value = "Arial";

            // The title font size starts at 12 but is kept out of view.
            var p16 = BaseProperties.AddCustomProperty("Title Size", CustomProperty.PropertyType.UpDown);
            p16.Caption = "Font Size";
            p16.Value = "12";
            p16.Visible = false;

            var p17 = BaseProperties.AddCustomProperty("Title Color", CustomProperty.PropertyType.Color);
            p17.Caption = "Color";
            p17.Color = Color.Black;

            var p18 = BaseProperties.AddCustomProperty("Title Dock", CustomProperty.PropertyType.List);
            p18.Caption = "Docking";
            p18.ListValues = "Top;Bottom;Left;Right";
            p18.Value = "Top";

            var p19 = BaseProperties.AddCustomProperty("Title Align", CustomProperty.PropertyType.List);
            p19.Caption = "Alignment";
            p19.ListValues = "Near;Center;Far";
            p19.Value = "Center";

            //APPEARENCE ------------------------------------------
            BaseProperties.AddCustomProperty("Appearence", CustomProperty.PropertyType.Category);

            var propAppearance1 = BaseProperties.AddCustomProperty("Backgroud Color", CustomProperty.PropertyType.Color);
            propAppearance1.Color = Color.White;

            var propAppearance2 = BaseProperties.AddCustomProperty("Rotated", CustomProperty.PropertyType.YesNo);
            propAppearance2.Value = "No";

            var propAppearance3 = BaseProperties.AddCustomProperty("X-Axis Visible", CustomProperty.PropertyType.YesNo);
            propAppearance3.Value = "Yes";
            var propAppearance4 = BaseProperties.AddCustomProperty("X-Axis Text", CustomProperty.PropertyType.Text);

            var propAppearance5 = BaseProperties.AddCustomProperty("Y-Axis Visible", CustomProperty.PropertyType.YesNo);
            propAppearance5.Value = "Yes";
            var propAppearance6 = BaseProperties.AddCustomProperty("Y-Axis Text", CustomProperty.PropertyType.Text);

            //LEGEND ------------------------------------------
            var p20 = BaseProperties.AddCustomProperty("Legend", CustomProperty.PropertyType.Category);
            p20.GroupIndex = 1;

            var p21 = BaseProperties.AddCustomProperty("Legend Visible", CustomProperty.PropertyType.YesNo);
            p21.Caption = "Visible";
            p21.Value = "Yes";
            p21.GroupIndex = 1;

            var p23 = BaseProperties.AddCustomProperty("Vertical Alignment", CustomProperty.PropertyType.List);
            p23.GroupIndex = 1;
            p23.ListValues = "Top Outside;Top;Center;Bottom;Bottom Outside";
            p23.Value = "Top";

            var p24 = BaseProperties.AddCustomProperty("Horizontal Alignment", CustomProperty.PropertyType.List);
            p24.GroupIndex = 1;
            p24.ListValues = "Left Outside;Left;Center;Right;Right Outside";
            p24.Value = "Left";

            var propLegend1 = BaseProperties.AddCustomProperty("Legend Color", CustomProperty.PropertyType.Color);
            propLegend1.Caption = "Background Color";
            propLegend1.Color = System.Drawing.Color.White;

            var propLegend2 = BaseProperties.AddCustomProperty("Legend Text Pattern", CustomProperty.PropertyType.Text);
            propLegend2.Value = "{A}: {V}";
            var p15b = BaseProperties.AddCustomProperty("Legend Text", CustomProperty.PropertyType.Text);
            p15b.Caption = "Legend Title";

            var p25 = BaseProperties.AddCustomProperty("Legend Text Visible", CustomProperty.PropertyType.YesNo);
            p25.Caption = "Title Visible";
            p25.Value = "Yes";

            var p26 = BaseProperties.AddCustomProperty("Legend Text Color", CustomProperty.PropertyType.Color);
            p26.Caption = "Text Color";
            p26.Color = Color.Black;

            var p27 = BaseProperties.AddCustomProperty("Legend Border Visible", CustomProperty.PropertyType.YesNo);
            p27.Caption = "Border Visible";
            p27.Value = "Yes";

            var p28 = BaseProperties.AddCustomProperty("Legend Border Color", CustomProperty.PropertyType.Color);
            p28.Caption = "Border Color";
            p28.Color = Color.Black;

            // Hidden chart-level entry; the plot type users choose is the per-series list added in
            // initSeriesStructure.
            var p29 = BaseProperties.AddCustomProperty("Plot Type", CustomProperty.PropertyType.Color);
            p29.Visible = false;
            p29.Hidden = true;

            // Adding the set to the list before initSeriesStructure makes Count 1 when it is
            // named, so the first series is "Series 1".
            var data = new BaseProperties(null);
            dataProperties.Add(data);
            initSeriesStructure(data);
        }

        /// <summary>
        /// An index that is negative or past the end throws inside the try and yields null rather
        /// than an exception.
        /// </summary>
        public BaseProperties GetActiveSeries()
        {
            try
            {
                return dataProperties[idxSeries];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds nothing while ReportImageUpToDate is true; that getter also checks the linked
        /// chart source, so an outdated source forces a rebuild.
        /// </summary>
        public override void GeneratePageImages(bool skipGraphics = false)
        {
            try
            {
                if (!ReportImageUpToDate)
                {
                    // The generator fills RenderControl first, because GetImage copies from that
                    // control.
                    var rg = new CRT_ReportGenerator();
                    rg.CreateChart(this, RenderControl);

                    // Old images are disposed before the single page-1 image, sized to the
                    // control, is added.
                    DisposePageImages();
                    PageImages.Add(new PageImage(1, this, GetImage(RenderControl.Width, RenderControl.Height)));
                    // The flags are set only after the image is added, so a failure before this
                    // point leaves the chart marked outdated and the next call tries again.
                    ReportImageUpToDate = true;
                    ReportImageWasUpdated = true;
                    CurrentInMainReport = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Appends a series named after the new count, for example "Series 3" when two exist.
        /// PopulateLastSeries then copies the previous series' settings into it.
        /// </summary>
        public BaseProperties AddSeries()
        {
            try
            {
                var data = new BaseProperties(null);
                // The set joins the list before it is filled, so if a later step throws, the
                // series is still in the list while null is returned.
                dataProperties.Add(data);
                initSeriesStructure(data);
                PopulateLastSeries();
                return data;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Exceptions while freeing the series, the edit table and the control are swallowed, so
        /// base.Dispose still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                foreach (var p in dataProperties)
                {
                    p.Dispose();
                }
                // Once this is null, the ReportImageUpToDate getter throws inside its try and
                // reports false.
                _project = null;
                structureTable.Dispose();
                RenderControl.Dispose();
            }
            catch { }
            base.Dispose();
        }

        /// <summary>
        /// Returns false when the chart source named by the first series is missing or outdated, or
        /// when looking it up throws. Otherwise it returns the base flag. With no series, only the
        /// base flag counts.
        /// </summary>
        public override bool ReportImageUpToDate
        {
            get
            {
                if (dataProperties.Count > 0)
                {
                    try
                    {
                        // The first series' NAME doubles as the key for the project's chart
                        // source; InitializeDataSource sets it to the source name.
                        var linkedDataList = _project.ChartSource(dataProperties[0].CustomProperties["NAME"].Value);

                        if (linkedDataList == null)
                        {
                            return false;
                        }

                        if (!linkedDataList.ReportImageUpToDate)
                            return false;
                    }
                    catch
                    {
                        return false;
                    }
                }
                return base.ReportImageUpToDate;
            }
            set => base.ReportImageUpToDate = value;
        }

        public override string Type => "Chart";

        /// <summary>
        /// Reads and writes the chart-level property stored under the key "NAME".
        /// </summary>
        public override string Name
        {
            get => this.BaseProperties.CustomProperties["NAME"].Value;
            set => this.BaseProperties.CustomProperties["NAME"].Value = value;
        }

        /// <summary>
        /// Builds one series' properties in a fixed order. PopulateLastSeries copies by position,
        /// so every series must be built here for that copy to line up. The caller must add b to
        /// dataProperties first, because the default name uses the list count.
        /// </summary>
        private void initSeriesStructure(BaseProperties b)
        {
            var p0 = b.AddCustomProperty("Series Plot Setup", CustomProperty.PropertyType.Category);
            p0.GroupIndex = 1;

            var p1 = b.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
            // With b already in the list, the count equals this series' 1-based number.
            p1.Value = "Series " + dataProperties.Count;
            p1.GroupIndex = 1;

            var p2 = b.AddCustomProperty("Plot Type", CustomProperty.PropertyType.List);
            p2.ListValues = "Bar;Pie;Line;Area;Doughnut;Spline;Step;Step Area;Point";
            p2.Value = "Bar";
            p2.GroupIndex = 1;

            // Hidden switch where "Yes" means values come from a data source.
            // GetSeriesUsesSpecifiedValues treats only "No" as hand-entered values.
            var linkToDataSourceProperty = b.AddCustomProperty("Use Data Source for Values?", CustomProperty.PropertyType.YesNo);
            linkToDataSourceProperty.Caption = "Link Values to Data Source?";
            linkToDataSourceProperty.Value = "Yes";
            linkToDataSourceProperty.GroupIndex = 1;
            linkToDataSourceProperty.Hidden = true;

            var p4 = b.AddCustomProperty("Color", CustomProperty.PropertyType.Color);
            p4.Value = Color.Blue.Name;
            p4.GroupIndex = 1;

            // Y-VALUES

            var yValue1 = b.AddCustomProperty("Y-Values", CustomProperty.PropertyType.Category);
            yValue1.GroupIndex = 1;
            yValue1.Caption = "Y-Values";

            // "[not set]" stays until a source is chosen; InitializeDataSource replaces this and
            // the value list below.
            var yValue2 = b.AddCustomProperty("Value Data Source", CustomProperty.PropertyType.List);
            yValue2.Caption = "Result Table Source";
            yValue2.ListValues = "[not set]";
            yValue2.Value = "[not set]";
            yValue2.GroupIndex = 1;

            var p5 = b.AddCustomProperty("Get Values from", CustomProperty.PropertyType.MultiSelectList);
            p5.Caption = "Get Y Values from";
            p5.ListValues = "[not set]";
            p5.Value = "[not set]";
            p5.GroupIndex = 1;

            b.AddCustomProperty("Values Filter", CustomProperty.PropertyType.Filter).Caption = "Filter";

            var pCountUnique = b.AddCustomProperty("Group and Count Unique Values", CustomProperty.PropertyType.YesNo);
            pCountUnique.Value = "Yes";
            pCountUnique.GroupIndex = 1;

            var pByLegend = b.AddCustomProperty("Color Each Bar", CustomProperty.PropertyType.YesNo);
            pByLegend.Caption = "Get Colors From Legend Items";
            pByLegend.Value = "No";
            pByLegend.GroupIndex = 1;

            // X-VALUES

            var xValue1 = b.AddCustomProperty("X-Values", CustomProperty.PropertyType.Category);
            xValue1.Caption = "X-Values";

            // "[index]" is the default argument source for both the table and the column choice.
            var xValue2 = b.AddCustomProperty("Argument Data Source", CustomProperty.PropertyType.List);
            xValue2.Caption = "Result Table Source";
            xValue2.ListValues = "[index]";
            xValue2.Value = "[index]";

            var p6 = b.AddCustomProperty("Get Arguments from", CustomProperty.PropertyType.MultiSelectList);
            p6.Caption = "Get X Values from";
            p6.ListValues = "[index]";
            p6.Value = "[index]";
            p6.GroupIndex = 1;

            b.AddCustomProperty("Arguments Filter", CustomProperty.PropertyType.Filter).Caption = "Filter";

            // APPEARANCE

            b.AddCustomProperty("Appearence", CustomProperty.PropertyType.Category);

            var p8 = b.AddCustomProperty("3D", CustomProperty.PropertyType.YesNo);
            p8.Value = "No";

            // Width defaults to "Auto" and is not shown.
            var p9 = b.AddCustomProperty("Width", CustomProperty.PropertyType.List);
            p9.Value = "Auto";
            p9.Visible = false;
            p9.Hidden = false;

            // LEGEND

            var p10 = b.AddCustomProperty("Legend", CustomProperty.PropertyType.Category);
            p10.GroupIndex = 1;

            var p102 = b.AddCustomProperty("Show in Legend", CustomProperty.PropertyType.YesNo);
            p102.Value = "Yes";
            p102.GroupIndex = 1;

            // POINT LABELS

            var p101 = b.AddCustomProperty("Point Labels", CustomProperty.PropertyType.Category);
            p101.GroupIndex = 1;
            p101.Caption = "Labels";

            var p103 = b.AddCustomProperty("Point Labels Visible", CustomProperty.PropertyType.YesNo);
            p103.GroupIndex = 1;
            p103.Caption = "Visible";
            p103.Value = "Yes";

            var p104 = b.AddCustomProperty("Point Labels Position", CustomProperty.PropertyType.List);
            p104.GroupIndex = 1;
            p104.Caption = "Position";
            p104.ListValues = "Outside;Inside;Radial;Tangent";
            p104.Value = "Outside";

            var p105 = b.AddCustomProperty("Point Labels Orientation", CustomProperty.PropertyType.List);
            p105.GroupIndex = 1;
            p105.Caption = "Orientation";
            p105.ListValues = "Horizontal;Top To Bottom;Bottom To Top";
            p105.Value = "Bottom To Top";

            // ReadFromFile adds this property to series loaded without it, so that code must
            // change along with this entry.
            var p106 = b.AddCustomProperty("Point Label Values as Percent", CustomProperty.PropertyType.YesNo);
            p106.GroupIndex = 1;
            p106.Caption = "Values as Percent (Pie/Doughnut)";
            p106.Value = "Yes";

            var p108 = b.AddCustomProperty("Point Labels Color", CustomProperty.PropertyType.Color);
            p108.Caption = "Color";
            p108.Visible = false;

            // SCALE

            var p10s = b.AddCustomProperty("Scale", CustomProperty.PropertyType.Category);
            p10s.Visible = false;

            var p11p = b.AddCustomProperty("Argument Scale Type", CustomProperty.PropertyType.List);
            p11p.ListValues = "Qualitative;Numerical;Date Time;Auto";
            p11p.Value = "Auto";
            p11p.Visible = false;

            var p12p = b.AddCustomProperty("Value Scale Type", CustomProperty.PropertyType.List);
            p12p.ListValues = "Numerical;Date Time";
            p12p.Value = "Numerical";
            p12p.Visible = false;

            // Holds the name of the hidden data source made by AddSpecifiedValuesDataSource; it
            // stays empty until then. PopulateLastSeries skips it so two series never share one
            // source.
            var p13 = b.AddCustomProperty("user data source", CustomProperty.PropertyType.Text);
            p13.Visible = false;
            p13.Hidden = true;
        }

        /// <summary>
        /// True only when the switch holds exactly "No"; a bad index or a missing property gives
        /// false.
        /// </summary>
        public bool GetSeriesUsesSpecifiedValues(int seriesIndex)
        {
            try
            {
                return dataProperties[seriesIndex].CustomProperty("Use Data Source for Values?").Value == "No";
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Passing false both flips the switch and makes sure a hand-entry source exists. Passing
        /// true only flips the switch and leaves any existing source named in the series.
        /// </summary>
        public void SetSeriesUsesSpecifiedValues(int seriesIndex, bool value)
        {
            try
            {
                var p = dataProperties[seriesIndex];

                if (value == false)
                {
                    p.CustomProperty("Use Data Source for Values?").Value = "No";
                    AddSpecifiedValuesDataSource(seriesIndex);
                }
                else
                {
                    p.CustomProperty("Use Data Source for Values?").Value = "Yes";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates a source only when "user data source" is empty, so repeated calls reuse the
        /// first one. It goes through Globals.Project, not the project given to the constructor.
        /// </summary>
        public void AddSpecifiedValuesDataSource(int seriesIndex)
        {
            try
            {
                var p = dataProperties[seriesIndex];

                if (string.IsNullOrEmpty(p.CustomProperty("user data source").Value))
                {
                    // The new source is set up and hidden before its name is stored in the series;
                    // InitChartStructure runs last.
                    var ds = Globals.Project.AddDataSource(null, true, true);
                    ds.SetupView();
                    ds.Hidden = true;
                    p.CustomProperty("user data source").Value = ds.Name;
                    p.CustomProperty("user data source").Hidden = true;
                    ds.InitChartStructure();
                }
            }
            catch
            {
            }
        }

        public void PopulateLastSeries()
        {
            // Copies each property value of the previous series into the newest one by position,
            // except "Name" and "user data source",
            // so it needs at least two series and assumes both were built by initSeriesStructure
            // with the same property order. With one series the index Count - 2 is -1 and the call
            // throws; AddSeries catches that and returns null.
            for (int i = 0; i < (dataProperties[dataProperties.Count - 2].CustomProperties.Count); i++)
            {
                // Both series are read with ElementAt at the same index, so the match is by
                // dictionary position.
                if (dataProperties[dataProperties.Count - 1].CustomProperties.ElementAt(i).Value.Name == "Name")
                {
                    // The renamed series takes the current count, so the third series becomes
                    // "Series 3" whatever the previous one was called.
                    dataProperties[dataProperties.Count - 1].CustomProperties.ElementAt(i).Value.Value = "Series " + dataProperties.Count;
                }
                else if (dataProperties[dataProperties.Count - 1].CustomProperties.ElementAt(i).Value.Name != "user data source")
                {
                    dataProperties[dataProperties.Count - 1].CustomProperties.ElementAt(i).Value.Value = dataProperties[dataProperties.Count - 2].CustomProperties.ElementAt(i).Value.Value;
                }
            }
            // A new series that takes values entered by hand gets a source of its own for them.
            if (GetSeriesUsesSpecifiedValues(dataProperties.Count - 1))
                AddSpecifiedValuesDataSource(dataProperties.Count - 1);
        }

        /// <summary>
        /// Builds a one-row table for editing a series. Columns follow
        /// CustomPropertiesSortedByIndex, each column is named after its property and captioned
        /// with the property's caption, and the row holds the current values. There is no try here,
        /// so a bad index throws to the caller, and two properties with the same name would make
        /// Columns.Add throw.
        /// </summary>
        public DataTable GetSeriesEditTable(int idxSeries)
        {
            // A fresh table replaces the shared field, so a table returned earlier is no longer
            // the one SetPropertiesFromDataTable reads.
            structureTable = new DataTable();
            foreach (var p in dataProperties[idxSeries].CustomPropertiesSortedByIndex())
            {
                structureTable.Columns.Add(p.Value.Name).Caption = p.Value.Caption;
            }

            var r = structureTable.Rows.Add();
            // Row values are filled by column name, so each value lands in the column of its own
            // property whatever the dictionary order.
            for (int i = 0; i < dataProperties[idxSeries].CustomProperties.Count; i++)
            {
                r[dataProperties[idxSeries].CustomProperties.ElementAt(i).Value.Name] = dataProperties[idxSeries].CustomProperties.ElementAt(i).Value.Value;
            }

            return structureTable;
        }

        /// <summary>
        /// Writes row 0 of the last edit table back into the given series by column name. It must
        /// get the same index that built the table, or values go to the matching names of another
        /// series. ToString turns DBNull into an empty string.
        /// </summary>
        public void SetPropertiesFromDataTable(int idxSeries)
        {
            try
            {
                var p = dataProperties[idxSeries];
                var r = structureTable.Rows[0];

                // Errors are swallowed mid-loop, so columns written before a failure keep their
                // new values.
                for (int i = 0; i < structureTable.Columns.Count; i++)
                {
                    p.CustomProperty(structureTable.Columns[i].ColumnName).Value = r[i].ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Renders a copy of RenderControl at the requested size. The layout is saved to temp.xml
        /// in the temp folder and loaded into a new control, so resizing never touches
        /// RenderControl. Returns null on any failure.
        /// </summary>
        public Image GetImage(int width, int height)
        {
            try
            {
                var originalChart = RenderControl;

                using (ChartControl chart = new ChartControl())
                {
                    // GetImageFile uses the same fixed file name, so two calls running at once
                    // would overwrite each other's layout.
                    string file1 = Path.Combine(Path.GetTempPath(), "temp.xml");
                    originalChart.SaveToFile(file1);
                    chart.LoadFromFile(file1);

                    chart.Width = width;
                    chart.Height = height;
                    chart.Refresh();

                    // An empty background value falls back to white; the key is spelled exactly as
                    // it was registered in the constructor.
                    if (!String.IsNullOrEmpty(this.BaseProperties.CustomProperty("Backgroud Color").Value))
                    {
                        chart.BackColor = this.BaseProperties.CustomProperty("Backgroud Color").Color;
                    }
                    else
                    {
                        chart.BackColor = Color.White;
                    }
                    // Only XY diagrams have axes; here the X axis range is set to fit the data
                    // after the resize.
                    if (chart.Diagram is XYDiagram diag)
                    {
                        diag.AxisX.VisualRange.Auto = true;
                    }

                    Image img = null;
                    // The image is decoded from a memory stream and copied into a new bitmap, so
                    // the returned Image does not depend on that stream when it is drawn later.
                    using (var stream = new MemoryStream())
                    {
                        chart.ExportToImage(stream, ImageFormat.Bmp);
                        using (var decoded = Image.FromStream(stream))
                        {
                            img = new Bitmap(decoded);
                        }
                    }
                    return img;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Does the same copy and resize as GetImage, then writes a PNG to a fixed temp.png. It
        /// applies no background or axis changes. Each call overwrites that file, so callers must
        /// use the returned path before the next call.
        /// </summary>
        public string GetImageFile(int width, int height)
        {
            try
            {
                var originalChart = RenderControl;

                using (ChartControl chart = new ChartControl())
                {
                    string file1 = Path.Combine(Path.GetTempPath(), "temp.xml");
                    originalChart.SaveToFile(file1);
                    chart.LoadFromFile(file1);

                    chart.Width = width;
                    chart.Height = height;
                    chart.Refresh();
                    file1 = Path.Combine(Path.GetTempPath(), "temp.png");
                    chart.ExportToImage(file1, ImageFormat.Png);
                    return file1;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Saves the layout through temp.dat and turns its bytes into a string. ReadDocFromString
        /// reverses this with the matching GetBytes call.
        /// </summary>
        private string WriteDocToString()
        {
            try
            {
                string temp = Path.Combine(Path.GetTempPath(), "temp.dat");
                RenderControl.SaveToFile(temp);

                return RENREDOR.Classes.Objects.DataSources.Utility.StringHandling.GetString(File.ReadAllBytes(temp));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The byte form WriteToFile stores, returned by the control's stream save, or null on
        /// failure.
        /// </summary>
        private byte[] WriteDocToBytes()
        {
            try
            {
                MemoryStream m = new MemoryStream();
                RenderControl.SaveToStream(m);
                return m.ToArray();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the bytes back to temp.dat before loading, because the control loads the layout
        /// from a file here.
        /// </summary>
        private void ReadDocFromString(string docString)
        {
            try
            {
                string temp = Path.Combine(Path.GetTempPath(), "temp.dat");
                using (BinaryWriter tempFile = new BinaryWriter(File.Open(temp, FileMode.Create)))
                {
                    tempFile.Write(RENREDOR.Classes.Objects.DataSources.Utility.StringHandling.GetBytes(docString));
                }
                RenderControl.LoadFromFile(temp);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Counterpart of WriteDocToBytes. On failure RenderControl keeps its previous layout.
        /// </summary>
        private void ReadDocFromBytes(byte[] data)
        {
            try
            {
                MemoryStream stream = new MemoryStream();
                stream.Write(data, 0, data.Length);
                // Write leaves the position at the end, so it is reset to 0 or LoadFromStream
                // would read nothing.
                stream.Position = 0;
                RenderControl.LoadFromStream(stream);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Writes the chart properties, the base members, the layout as an Int32 length plus its
        /// bytes, then the series count and each series. ReadFromFile must read in exactly this
        /// order.
        /// </summary>
        public override void WriteToFile(BinaryWriter file)
        {
            this.BaseProperties.WriteToFile(file);
            // The crop size is taken from the control before the base members are written, and
            // ReadFromFile restores the control size from it after ReadBaseMembers.
            CropWidth = RenderControl.Width;
            CropHeight = RenderControl.Height;
            WriteBaseMembers(file);

            byte[] b = WriteDocToBytes();
            file.Write(b.Length);
            file.Write(b, 0, b.Length);

            file.Write(dataProperties.Count);
            for (int i = 0; i < dataProperties.Count; i++)
            {
                dataProperties[i].WriteToFile(file);
            }
        }

        /// <summary>
        /// Mirrors WriteToFile field for field and replaces the series list with the loaded sets.
        /// </summary>
        public override void ReadFromFile(BinaryReader file)
        {
            this.BaseProperties.ReadFromFile(file);
            ReadBaseMembers(file);
            RenderControl.Width = CropWidth;
            RenderControl.Height = CropHeight;

            // The length prefix tells exactly how many layout bytes to read before the series
            // count.
            int length = file.ReadInt32();
            byte[] docBytes = file.ReadBytes(length);
            ReadDocFromBytes(docBytes);

            dataProperties = new List<BaseProperties>();
            var count = file.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var p = new BaseProperties(null);
                dataProperties.Add(p);
                p.ReadFromFile(file);
                // A loaded series without the percent-label setting gets it with default "Yes",
                // placed at the index that "Point Labels Orientation" holds.
                if (!p.CustomPropertyExists("Point Label Values as Percent"))
                {
                    // The key is upper-cased because the property dictionary is read with
                    // upper-case names here.
                    var p1 = p.CustomProperties["Point Labels Orientation".ToUpper()].Index;
                    var p2 = p.AddCustomProperty("Point Label Values as Percent", CustomProperty.PropertyType.YesNo);
                    p2.GroupIndex = 1;
                    p2.Caption = "Values as Percent";
                    p2.Value = "Yes";
                    p2.Index = p1;
                    // ReindexProperties is called after the new property takes the orientation's
                    // index.
                    p.ReindexProperties(p2);
                }
            }
        }

        /// <summary>
        /// Links the first series to chart source ds. It stores ds.Name as the series NAME, which
        /// ReportImageUpToDate uses, hides the chart legend, colors each bar, and takes arguments
        /// from ds. If ds.Name is empty, the value source is left as it was and the value list
        /// becomes empty. Errors are swallowed, so assignments made before a failure stay.
        /// </summary>
        public void InitializeDataSource(ChartSource ds)
        {
            try
            {
                var s1 = dataProperties[0];

                s1.CustomProperties["NAME"].Value = ds.Name;
                this.BaseProperties.CustomProperties["Legend Visible".ToUpper()].Value = "No";

                s1.CustomProperties["COLOR EACH BAR"].Value = "Yes";
                s1.CustomProperties["ARGUMENT DATA SOURCE"].Value = ds.Name;
                s1.CustomProperties["GET ARGUMENTS FROM"].Value = "[User Specified Values]";

                string _getValuesFrom = string.Empty;
                // Only a named source can supply a value table and a legend to list from.
                if (ds.Name != "" && ds.Name != null)
                {
                    s1.CustomProperties["VALUE DATA SOURCE"].Value = ds.Name;

                    var legend = Globals.Project.Legend(ds.Name);
                    foreach (Legend.BaseItem item in legend.BaseItems)
                    {
                        // Non-classifying items and three named totals are left out of the value
                        // list.
                        if ((!item.Item.NonClassifying) && (item.Item.Name != "LENGTH_INSPECTED") &&
                            (item.Item.Name != "TUBECOUNT") && (item.Item.Name != "NUMBERINSPECTED"))
                        {
                            // Counter items are tagged "[counter]" and all others "[macro]", each
                            // ending in "|". For counter A and non-counter B this builds "A -
                            // [counter]|B - [macro]|".
                            if (item.Item.BaseType == BaseVariable.BaseTypeEnum.Counter)
                                _getValuesFrom = _getValuesFrom + item.Item.Name + " - [counter]" + "|";
                            else
                                _getValuesFrom = _getValuesFrom + item.Item.Name + " - [macro]" + "|";
                        }
                    }
                }
                // Drops only the final separator; with no items the string stays empty.
                if (_getValuesFrom.EndsWith("|"))
                    _getValuesFrom = _getValuesFrom.Remove(_getValuesFrom.Length - 1);
                s1.CustomProperties["GET VALUES FROM"].Value = _getValuesFrom;
            }
            catch
            {
            }
        }
    }
}
