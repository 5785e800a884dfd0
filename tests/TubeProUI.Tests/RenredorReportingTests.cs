/*
 * Exercises the report pipeline on in-memory projects. A small tube data source feeds the charts.
 * XLS_ReportGenerator renders spreadsheet templates, data-source grids are exported to PDF, and
 * CRT_ReportGenerator builds chart series. Rendering and chart building run with Globals.Project
 * pointing at the test's project, and each such test clears it in a finally block, so a failing
 * render cannot leave one test's project in place for the next. Assertions read back cells,
 * pictures, print links and series points; only the PDF export tests check a written file.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Spreadsheet;
using GUI;
using GUI.Elements;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Reporting;
using Xunit;

namespace TubeProUI.Tests
{
    public class RenredorReportingTests
    {
        /// <summary>
        /// Builds the shared fixture: a data source named "Tubes" with three rows, of which rows 1
        /// and 3 carry the code PLG with depths 40 and 55. The counter and filter tests below rely
        /// on exactly those two matching rows.
        /// </summary>
        private static DataSource tubeData(Project project)
        {
            DataSource ds = project.AddDataSource();
            ds.BaseProperties.CustomProperties["NAME"].Value = "Tubes";
            // Row and Depth are doubles so charts can plot them as numbers; Code is the text
            // column that the filters, the counter and the bar chart use.
            ds.dataTable.Columns.Add("Row", typeof(double));
            ds.dataTable.Columns.Add("Depth", typeof(double));
            ds.dataTable.Columns.Add("Code", typeof(string));
            ds.dataTable.Rows.Add(1.0, 40.0, "PLG");
            ds.dataTable.Rows.Add(2.0, 10.0, "OK");
            ds.dataTable.Rows.Add(3.0, 55.0, "PLG");
            return ds;
        }

        // A project spreadsheet as the reports render it: PRLX cells take the project's values (an
        // unknown one gives empty text) and a picture named "CRT,...!Chart_Name" is replaced by
        // that chart's image in its place.
        [Fact]
        public void SpreadsheetReportFillsPropertyCellsAndSwapsChartPictures()
        {
            var project = new Project(false, true);
            // Client is the property the A1 formula reads; Nothing is never added, so A2 exercises
            // the unknown-property case.
            project.BaseProperties.AddCustomProperty("Client", CustomProperty.PropertyType.Text).Value = "ACME Power";
            Chart chart = project.AddChart();
            new ChartSetup().NewBarChart(chart, tubeData(project), "Code");
            chart.BaseProperties.CustomProperties["NAME"].Value = "Tube Chart";
            XLS xls = project.AddXLS();
            Worksheet ws = xls.RenderControl.Document.Worksheets[0];
            ws.Cells["A1"].Formula = "=PRLX(\"PRJ,Project!Client\")";
            ws.Cells["A2"].Formula = "=PRLX(\"PRJ,Project!Nothing\")";
            // The 4x4 bitmap is only a placeholder. Its name ties it to the chart whose NAME is
            // "Tube Chart", with the space written as an underscore. Left and Width are set so the
            // test can see that the replacement keeps them.
            Picture placeholder = ws.Pictures.AddPicture(new Bitmap(4, 4), ws.Cells["B2"]);
            placeholder.Name = "CRT,x!Tube_Chart";
            placeholder.Left = 20;
            placeholder.Width = 300;

            // Render runs with Globals.Project set to this project, and the finally block resets
            // it even if Render throws.
            Globals.Project = project;
            try
            {
                new XLS_ReportGenerator().Render(xls, project, 0);
            }
            finally
            {
                Globals.Project = null;
            }

            Assert.Equal("ACME Power", ws.Cells["A1"].Value.ToString());
            Assert.Equal("", ws.Cells["A2"].Value.TextValue);
            // Exactly one picture afterwards means the placeholder was removed rather than kept
            // beside the chart image.
            Picture picture = Assert.Single(ws.Pictures);
            Assert.Equal("CRT,x!Tube_Chart", picture.Name);
            Assert.Equal(new[] { 20f, 300f }, new[] { picture.Left, picture.Width });
            // The swapped picture carries the chart's first page image at its native size.
            Assert.Equal(chart.PageImages[0].Image.Size, picture.Image.NativeImage.Size);
        }

        // A data report page (the main report's assembly writes each one so) that cannot be
        // written, its folder gone, fails to its caller instead of passing for exported; one that
        // can is written.
        [Fact]
        public void DataReportPageThatCannotBeWrittenFails()
        {
            var project = new Project(true);
            project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 2, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            DataSource ds = project.Layout.Sections[0].DataSource;
            // The GUID folder is never created, so this path points into a directory that does not
            // exist.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString(), "report.pdf");

            Assert.ThrowsAny<System.Exception>(() => ds.ExportToPdf(ds.GridViews[1], file, 1, 0));
            // GetTempFileName creates an empty file, so a length above zero afterwards shows that
            // the export wrote into it.
            file = System.IO.Path.GetTempFileName();
            // The export runs while a frmMain instance is alive; the form is disposed once the
            // export returns.
            using (new frmMain())
            {
                ds.ExportToPdf(ds.GridViews[1], file, 1, 0);
            }
            Assert.True(new System.IO.FileInfo(file).Length > 0);
            System.IO.File.Delete(file);
        }

        // A data report on custom paper: the link the view prints through ends up on that paper.
        [Fact]
        public void DataReportPrintsOnTheChosenCustomPaper()
        {
            var project = new Project(true);
            project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 2, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            DataSource ds = project.Layout.Sections[0].DataSource;
            // PaperKind is stored as the enum's integer written as text, with paperWidth and
            // paperHeight stored alongside it.
            ds.BaseProperties.CustomProperty("PaperKind", true).Value = ((int)System.Drawing.Printing.PaperKind.Custom).ToString();
            ds.BaseProperties.CustomProperty("paperWidth", true).Value = "6";
            ds.BaseProperties.CustomProperty("paperHeight", true).Value = "9";
            DevExpress.XtraPrinting.LinkBase link = null;
            // Captures the print link that the grid view initializes during export, so its paper
            // settings can be checked after the form is gone.
            ds.GridViews[1].PrintInitialize += (s, e) => link = e.Link;
            string file = System.IO.Path.GetTempFileName();
            using (new frmMain())
            {
                ds.ExportToPdf(ds.GridViews[1], file, 1, 0);
            }
            System.IO.File.Delete(file);

            Assert.Equal(System.Drawing.Printing.PaperKind.Custom, link.PaperKind);
            // Width 6 and height 9 come out as 600 by 900 on the link, each scaled by 100.
            Assert.Equal(new Size(600, 900), link.CustomPaperSize);
        }

        // A series added after one with hand-entered values gets a source of its own for them.
        [Fact]
        public void AddedSeriesGetsItsOwnSourceForHandEnteredValues()
        {
            Globals.Project = new Project(false, true);
            try
            {
                Chart chart = Globals.Project.AddChart();
                // The first series is switched with SetSeriesUsesSpecifiedValues before a second
                // series is added; each series stores a data source name under "user data source".
                chart.SetSeriesUsesSpecifiedValues(0, false);
                chart.AddSeries();

                string first = chart.dataProperties[0].CustomProperty("user data source").Value;
                string second = chart.dataProperties[1].CustomProperty("user data source").Value;
                // The second name must resolve to a data source in the project and differ from the
                // first, so the two series do not share one.
                Assert.NotNull(Globals.Project.DataSource(second));
                Assert.NotEqual(first, second);
            }
            finally
            {
                Globals.Project = null;
            }
        }

        // A picture naming a chart the project no longer has stays as it is; the chart picture
        // before it is still swapped, and its placeholder goes.
        [Fact]
        public void PictureOfAMissingChartLeavesTheOthersSwappedOnce()
        {
            var project = new Project(false, true);
            Chart chart = project.AddChart();
            new ChartSetup().NewBarChart(chart, tubeData(project), "Code");
            chart.BaseProperties.CustomProperties["NAME"].Value = "Tube Chart";
            XLS xls = project.AddXLS();
            Worksheet ws = xls.RenderControl.Document.Worksheets[0];
            ws.Pictures.AddPicture(new Bitmap(4, 4), ws.Cells["B2"]).Name = "CRT,x!Tube_Chart";
            // Old_Chart names no chart in the project, so this picture has no image to swap in.
            ws.Pictures.AddPicture(new Bitmap(4, 4), ws.Cells["B9"]).Name = "CRT,x!Old_Chart";

            Globals.Project = project;
            try
            {
                new XLS_ReportGenerator().Render(xls, project, 0);
            }
            finally
            {
                Globals.Project = null;
            }

            // Names are sorted before comparing, so the assertion does not depend on picture
            // order. Exactly two names means neither picture was duplicated and the Tube_Chart
            // placeholder was not left beside its replacement.
            Assert.Equal(new[] { "CRT,x!Old_Chart", "CRT,x!Tube_Chart" }, ws.Pictures.Select(p => p.Name).OrderBy(n => n).ToArray());
            Assert.Equal(chart.PageImages[0].Image.Size, ws.Pictures.Single(p => p.Name == "CRT,x!Tube_Chart").Image.NativeImage.Size);
        }

        // A series not grouped takes each filtered value with the argument column's value of the
        // same row; a counter series with user specified arguments is one point named by the counter.
        [Fact]
        public void ChartPairsFilteredValuesWithTheirArgumentsAndShowsCounters()
        {
            var project = new Project(false, true);
            DataSource ds = tubeData(project);
            // The counter's condition matches rows 1 and 3 of the fixture, so PLUGGED calculates
            // to 2.
            new Counter { Name = "PLUGGED", Conditions = "Code = 'PLG'" }.Calculate(ds);
            Chart chart = project.AddChart();
            // Plots Depth against Row. With the PLG filters on values and arguments, rows 1 and 3
            // give the pairs 1|40 and 3|55.
            new ChartSetup().NewPointChart(chart, ds, "Depth", "Row - [column]");
            BaseProperties s = chart.dataProperties[0];
            s.CustomProperty("Group and Count Unique Values").Value = "No";
            s.CustomProperty("Values Filter").Value = "Code = 'PLG'";
            s.CustomProperty("Arguments Filter").Value = "Code = 'PLG'";
            new ChartSetup().AddBarSeries(chart, ds, "x");
            BaseProperties counters = chart.dataProperties[1];
            counters.CustomProperty("Group and Count Unique Values").Value = "No";
            // The counter series takes its value from PLUGGED. With user specified arguments, its
            // single point is named PLUGGED and carries 2.
            counters.CustomProperty("Get Values from").Value = "PLUGGED - [counter]";
            counters.CustomProperty("Get Arguments from").Value = "[User Specified Values]";

            Globals.Project = project;
            try
            {
                new CRT_ReportGenerator().CreateChart(chart, chart.RenderControl);
            }
            finally
            {
                Globals.Project = null;
            }

            var series = chart.RenderControl.Series.Cast<DevExpress.XtraCharts.Series>().ToArray();
            // Each point is printed as argument|first value; the doubles 1.0 and 40.0 print
            // without decimals.
            Assert.Equal(new[] { "1|40", "3|55" }, series[0].Points.Cast<DevExpress.XtraCharts.SeriesPoint>().Select(p => p.Argument + "|" + p.Values[0]).ToArray());
            Assert.Equal(new[] { "PLUGGED|2" }, series[1].Points.Cast<DevExpress.XtraCharts.SeriesPoint>().Select(p => p.Argument + "|" + p.Values[0]).ToArray());
        }
    }
}
