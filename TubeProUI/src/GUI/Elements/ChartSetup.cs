/*
 * Fills in a chart's string-keyed custom properties so that it plots one column of a data source
 * as a bar, point, pie or line series. The New* methods overwrite the chart's own name, data
 * source and title and then configure the first series in dataProperties[0]. The Add* methods
 * configure an extra series obtained from AddSeries and leave the chart-level properties alone. In
 * every series, values come from "columnY - [column]", and arguments come from "[index]", from a
 * named argument column, or from "[not set]" for pie series. The series NAME is always "columnY -
 * ds.Name", so two series over the same column and source carry the same name.
 */
using WELRONEX.MetaDraw;
using RENREDOR.Classes.Objects;
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Media;
using System.Windows.Forms;

namespace GUI.Elements
{
    /// <summary>
    /// Holds no state, so one instance can configure any number of charts; each call only writes
    /// property values and never reads them back.
    /// </summary>
    public class ChartSetup
    {
        /// <summary>
        /// Configures a bar chart whose arguments are row positions. For example, ds.Name "Sales"
        /// and columnY "Total" give chart NAME "Sales - Total - Bar", title "Total - Sales", series
        /// NAME "Total - Sales" and values from "Total - [column]".
        /// </summary>
        public void NewBarChart(Chart c, DataSource ds, string columnY)
        {
            c.BaseProperties.CustomProperties["NAME"].Value = ds.Name + " - " + columnY + " - Bar";
            c.BaseProperties.CustomProperty("Data Source", true).Value = ds.Name;
            c.BaseProperties.CustomProperty("Title Text", true).Value = columnY + " - " + ds.Name;
            c.BaseProperties.CustomProperty("Title Visible", true).Value = "Yes";


            // dataProperties must already contain a first series, because index 0 is written
            // without a check; nothing here adds one.
            c.dataProperties[0].CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            c.dataProperties[0].CustomProperty("Plot Type", true).Value = "Bar";
            c.dataProperties[0].CustomProperty("Value Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            c.dataProperties[0].CustomProperty("Argument Data Source", true).Value = ds.Name;
            // "[index]" puts the row position on the argument axis instead of the values of
            // another column.
            c.dataProperties[0].CustomProperty("Get Arguments from", true).Value = "[index]";
        }
        /// <summary>
        /// Same as the single-column bar overload, except that arguments come from columnX, which
        /// is stored exactly as passed without the " - [column]" suffix that is added to columnY.
        /// </summary>
        public void NewBarChart(Chart c, DataSource ds, string columnY, string columnX)
        {
            c.BaseProperties.CustomProperties["NAME"].Value = ds.Name + " - " + columnY + " - Bar";
            c.BaseProperties.CustomProperty("Data Source", true).Value = ds.Name;
            c.BaseProperties.CustomProperty("Title Text", true).Value = columnY + " - " + ds.Name;
            c.BaseProperties.CustomProperty("Title Visible", true).Value = "Yes";

            c.dataProperties[0].CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            c.dataProperties[0].CustomProperty("Plot Type", true).Value = "Bar";
            c.dataProperties[0].CustomProperty("Value Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            c.dataProperties[0].CustomProperty("Argument Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Arguments from", true).Value = columnX;
        }
        /// <summary>
        /// Sets the same chart-level values as the bar version and configures the first series with
        /// plot type "Point", using row positions as arguments.
        /// </summary>
        public void NewPointChart(Chart c, DataSource ds, string columnY)
        {
            c.BaseProperties.CustomProperties["NAME"].Value = ds.Name + " - " + columnY + " - Bar";
            c.BaseProperties.CustomProperty("Data Source", true).Value = ds.Name;
            c.BaseProperties.CustomProperty("Title Text", true).Value = columnY + " - " + ds.Name;
            c.BaseProperties.CustomProperty("Title Visible", true).Value = "Yes";

            c.dataProperties[0].CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            c.dataProperties[0].CustomProperty("Plot Type", true).Value = "Point";
            c.dataProperties[0].CustomProperty("Value Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            c.dataProperties[0].CustomProperty("Argument Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Arguments from", true).Value = "[index]";
        }
        /// <summary>
        /// Point chart with arguments taken from columnX, which is written as given without a
        /// suffix.
        /// </summary>
        public void NewPointChart(Chart c, DataSource ds, string columnY, string columnX)
        {
            c.BaseProperties.CustomProperties["NAME"].Value = ds.Name + " - " + columnY + " - Bar";
            c.BaseProperties.CustomProperty("Data Source", true).Value = ds.Name;
            c.BaseProperties.CustomProperty("Title Text", true).Value = columnY + " - " + ds.Name;
            c.BaseProperties.CustomProperty("Title Visible", true).Value = "Yes";

            c.dataProperties[0].CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            c.dataProperties[0].CustomProperty("Plot Type", true).Value = "Point";
            c.dataProperties[0].CustomProperty("Value Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            c.dataProperties[0].CustomProperty("Argument Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Arguments from", true).Value = columnX;
        }

        /// <summary>
        /// Pie setup differs from the others only in the plot type, the chart NAME suffix " - Pie",
        /// and an argument source of "[not set]" in place of a row index or a column.
        /// </summary>
        public void NewPieChart(Chart c, DataSource ds, string columnY)
        {
            c.BaseProperties.CustomProperties["NAME"].Value = ds.Name + " - " + columnY + " - Pie";
            c.BaseProperties.CustomProperty("Data Source", true).Value = ds.Name;
            c.BaseProperties.CustomProperty("Title Text", true).Value = columnY + " - " + ds.Name;
            c.BaseProperties.CustomProperty("Title Visible", true).Value = "Yes";

            c.dataProperties[0].CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            c.dataProperties[0].CustomProperty("Plot Type", true).Value = "Pie";
            c.dataProperties[0].CustomProperty("Value Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            c.dataProperties[0].CustomProperty("Argument Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Arguments from", true).Value = "[not set]";
        }

        /// <summary>
        /// Line chart over row positions; apart from the plot type and the " - Line" NAME suffix,
        /// it writes the same keys as NewBarChart.
        /// </summary>
        public void NewLineChart(Chart c, DataSource ds, string columnY)
        {
            c.BaseProperties.CustomProperties["NAME"].Value = ds.Name + " - " + columnY + " - Line";
            c.BaseProperties.CustomProperty("Data Source", true).Value = ds.Name;
            c.BaseProperties.CustomProperty("Title Text", true).Value = columnY + " - " + ds.Name;
            c.BaseProperties.CustomProperty("Title Visible", true).Value = "Yes";

            c.dataProperties[0].CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            c.dataProperties[0].CustomProperty("Plot Type", true).Value = "Line";
            c.dataProperties[0].CustomProperty("Value Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            c.dataProperties[0].CustomProperty("Argument Data Source", true).Value = ds.Name;
            c.dataProperties[0].CustomProperty("Get Arguments from", true).Value = "[index]";
        }

        /// <summary>
        /// Appends a series with c.AddSeries and configures it, leaving the chart's name, title and
        /// earlier series as a New* call or earlier Add* calls set them.
        /// </summary>
        public void AddLineSeries(Chart c, DataSource ds, string columnY)
        {
            var s = c.AddSeries();
            s.CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            s.CustomProperty("Plot Type", true).Value = "Line";
            s.CustomProperty("Value Data Source", true).Value = ds.Name;
            s.CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            s.CustomProperty("Argument Data Source", true).Value = ds.Name;
            s.CustomProperty("Get Arguments from", true).Value = "[index]";
        }

        /// <summary>
        /// Extra pie series; its arguments are "[not set]", the same as in NewPieChart.
        /// </summary>
        public void AddPieSeries(Chart c, DataSource ds, string columnY)
        {
            var s = c.AddSeries();
            s.CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            s.CustomProperty("Plot Type", true).Value = "Pie";
            s.CustomProperty("Value Data Source", true).Value = ds.Name;
            s.CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            s.CustomProperty("Argument Data Source", true).Value = ds.Name;
            s.CustomProperty("Get Arguments from", true).Value = "[not set]";
        }

        /// <summary>
        /// Extra bar series over row positions.
        /// </summary>
        public void AddBarSeries(Chart c, DataSource ds, string columnY)
        {
            var s = c.AddSeries();
            s.CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            s.CustomProperty("Plot Type", true).Value = "Bar";
            s.CustomProperty("Value Data Source", true).Value = ds.Name;
            s.CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            s.CustomProperty("Argument Data Source", true).Value = ds.Name;
            s.CustomProperty("Get Arguments from", true).Value = "[index]";
        }

        /// <summary>
        /// Extra point series over row positions; it writes the same keys as the other Add*
        /// methods, with only the plot type changed.
        /// </summary>
        public void AddPointSeries(Chart c, DataSource ds, string columnY)
        {
            var s = c.AddSeries();
            s.CustomProperties["NAME"].Value = columnY + " - " + ds.Name;
            s.CustomProperty("Plot Type", true).Value = "Point";
            s.CustomProperty("Value Data Source", true).Value = ds.Name;
            s.CustomProperty("Get Values from", true).Value = columnY + " - [column]";
            s.CustomProperty("Argument Data Source", true).Value = ds.Name;
            s.CustomProperty("Get Arguments from", true).Value = "[index]";
        }
    }
}
