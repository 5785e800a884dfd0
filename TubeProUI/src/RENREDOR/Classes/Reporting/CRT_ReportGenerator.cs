/*
 * Builds a DevExpress chart from a project chart's stored settings. CreateChart clears the
 * control, applies title, legend and background, and adds one series per data-property entry. Each
 * series gets its points from getSeriesPoints, which reads values and arguments from the project's
 * chart sources. It uses getItemName to split each "name - [kind]" entry into a name and a
 * SourceType. With grouping turned on, getGroupedValuesAsPoints turns the values into one point
 * per distinct value, counted. All settings are strings compared against exact texts such as
 * "Yes".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using RENREDOR.Classes.Objects.Static;
using TubeProUI;

namespace RENREDOR.Classes.Reporting
{
    public class CRT_ReportGenerator
    {
        /// <summary>
        /// Draws the chart into the chart control: its title, legend, background and axes from the
        /// chart's properties, then one series per entry of dataProperties, with the points read
        /// from the series' data sources.
        /// </summary>
        public void CreateChart(GUI.Chart chart, ChartControl renderControl)
        {
            // Any exception, such as a missing property or a text that Enum.Parse rejects, stops
            // the drawing unreported and leaves whatever was added so far.
            try
            {
                GUI.BaseProperties bp = chart.BaseProperties;
                // Clearing series and titles first makes a repeated call redraw the chart rather
                // than pile up series and titles.
                renderControl.Series.Clear();
                renderControl.Titles.Clear();
                if (bp.CustomProperty("Title Visible").Value == "Yes")
                {
                    ChartTitle title = new ChartTitle();
                    title.Text = bp.CustomProperty("Title Text").Value;
                    title.TextColor = bp.CustomProperty("Title Color").Color;
                    // The size text is converted by HelperFunctions.sdbl and then narrowed to
                    // float.
                    title.Font = new Font(bp.CustomProperty("Title Font").Value, (float)HelperFunctions.sdbl(bp.CustomProperty("Title Size").Value));
                    // Enum.Parse is case-sensitive and throws on a name outside the enum, which
                    // ends the drawing through the catch.
                    title.Dock = (ChartTitleDockStyle)Enum.Parse(typeof(ChartTitleDockStyle), bp.CustomProperty("Title Dock").Value);
                    title.Alignment = (StringAlignment)Enum.Parse(typeof(StringAlignment), bp.CustomProperty("Title Align").Value);
                    renderControl.Titles.Add(title);
                }
                renderControl.Legend.Visibility = yesNo(bp.CustomProperty("Legend Visible").Value);
                renderControl.BackColor = bp.CustomProperty("Backgroud Color").Color;

                // The loop index is passed to GetSeriesUsesSpecifiedValues, so it ties each entry
                // of dataProperties to its position in the list.
                for (int i = 0; i < chart.dataProperties.Count; i++)
                {
                    GUI.BaseProperties s = chart.dataProperties[i];
                    // A "Plot Type" that getViewType does not know gives a bar series.
                    Series series = new Series(s.CustomProperty("Name").Value, getViewType(s.CustomProperty("Plot Type").Value));
                    foreach (SeriesPoint pt in getSeriesPoints(s, chart.GetSeriesUsesSpecifiedValues(i)))
                    {
                        series.Points.Add(pt);
                    }
                    series.View.Color = s.CustomProperty("Color").Color;
                    series.LabelsVisibility = yesNo(s.CustomProperty("Point Labels Visible").Value);
                    // ShowInLegend is a plain bool, so the "Yes" test is done here instead of
                    // through yesNo.
                    series.ShowInLegend = s.CustomProperty("Show in Legend").Value == "Yes";
                    renderControl.Series.Add(series);
                }

                // Pie and doughnut charts have no axes.
                if (renderControl.Diagram is XYDiagram diagram)
                {
                    diagram.Rotated = bp.CustomProperty("Rotated").Value == "Yes";
                    diagram.AxisX.Visibility = yesNo(bp.CustomProperty("X-Axis Visible").Value);
                    diagram.AxisX.Title.Text = bp.CustomProperty("X-Axis Text").Value;
                    // The axis title is shown only when its text is neither null nor empty.
                    diagram.AxisX.Title.Visibility = yesNo(string.IsNullOrEmpty(diagram.AxisX.Title.Text) ? "No" : "Yes");
                    diagram.AxisY.Visibility = yesNo(bp.CustomProperty("Y-Axis Visible").Value);
                    diagram.AxisY.Title.Text = bp.CustomProperty("Y-Axis Text").Value;
                    diagram.AxisY.Title.Visibility = yesNo(string.IsNullOrEmpty(diagram.AxisY.Title.Text) ? "No" : "Yes");
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only the exact text "Yes" gives True; "yes", null and every other value give False,
        /// never Default.
        /// </summary>
        private static DefaultBoolean yesNo(string value)
        {
            return value == "Yes" ? DefaultBoolean.True : DefaultBoolean.False;
        }

        /// <summary>
        /// The chart view of a "Plot Type" value; Bar for anything else.
        /// </summary>
        private static ViewType getViewType(string plotType)
        {
            // The match is exact and case-sensitive, so "pie" falls through to Bar.
            switch (plotType)
            {
                case "Pie": return ViewType.Pie;
                case "Line": return ViewType.Line;
                case "Area": return ViewType.Area;
                case "Doughnut": return ViewType.Doughnut;
                case "Spline": return ViewType.Spline;
                case "Step": return ViewType.StepLine;
                case "Step Area": return ViewType.StepArea;
                case "Point": return ViewType.Point;
                default: return ViewType.Bar;
            }
        }

        /// <summary>
        /// The name in a "Get ... from" entry ("Depth - [column]" gives "Depth" and Column); null
        /// for an entry without a source suffix ("[index]", "[not set]").
        /// </summary>
        private static string getItemName(string entry, out SourceType type)
        {
            // The type defaults to Column, so a null return still reports Column; callers test the
            // name before the type.
            type = SourceType.Column;
            if (entry == null)
            {
                return null;
            }
            if (entry.EndsWith(" - [column]"))
            {
                return entry.Substring(0, entry.Length - " - [column]".Length);
            }
            // For example, "Count - [counter]" drops its 12-character suffix and gives "Count"
            // with Counter.
            if (entry.EndsWith(" - [counter]"))
            {
                type = SourceType.Counter;
                return entry.Substring(0, entry.Length - " - [counter]".Length);
            }
            if (entry.EndsWith(" - [macro]"))
            {
                type = SourceType.Macro;
                return entry.Substring(0, entry.Length - " - [macro]".Length);
            }
            return null;
        }

        /// <summary>
        /// The points of one series. Values come from the "Get Values from" entries ('|'
        /// separated): every row of a column, or the one value of a counter or macro. With "Group
        /// and Count Unique Values" each distinct value becomes one point with its count; else
        /// each value is paired with its argument: the row number for "[index]" or "[not set]",
        /// the counter or macro name for "[User Specified Values]", or the value of the argument
        /// column in the same row. A series with values entered by hand reads them from its user
        /// data source ("Y-Values" against "Categories").
        /// </summary>
        private List<SeriesPoint> getSeriesPoints(GUI.BaseProperties s, bool usesSpecifiedValues)
        {
            // The data source names are read before the hand-entered case, which replaces them
            // below.
            string valueSourceName = s.CustomProperty("Value Data Source").Value;
            string argumentSourceName = s.CustomProperty("Argument Data Source").Value;
            // Missing entries become "", so Split still works; "" splits into one empty entry,
            // which getItemName rejects.
            string valuesFrom = s.CustomProperty("Get Values from").Value ?? "";
            string argumentsFrom = s.CustomProperty("Get Arguments from").Value ?? "";
            if (usesSpecifiedValues)
            {
                // Hand-entered values use one source for both sides, with fixed column names.
                valueSourceName = argumentSourceName = s.CustomProperty("user data source").Value;
                valuesFrom = "Y-Values - [column]";
                argumentsFrom = "Categories - [column]";
            }

            GUI.ChartSource valueSource = Globals.Project.ChartSource(valueSourceName);
            List<string> values = new List<string>();
            List<string> names = new List<string>();
            // When no source has that name, values stays empty, and the result has no points, or
            // no groups.
            if (valueSource != null)
            {
                foreach (string entry in valuesFrom.Split('|'))
                {
                    SourceType type;
                    string name = getItemName(entry, out type);
                    if (name == null)
                    {
                        continue;
                    }
                    if (type == SourceType.Column)
                    {
                        // Every matching row is appended. The column name is added once per row so
                        // that names stays parallel to values, index for index. The legend
                        // colouring and "[User Specified Values]" depend on that.
                        foreach (string v in valueSource.GetColumnValues(name, s.CustomProperty("Values Filter").Value ?? ""))
                        {
                            values.Add(v);
                            names.Add(name);
                        }
                    }
                    else
                    {
                        // A counter or macro adds exactly one value, whatever the filter.
                        values.Add(type == SourceType.Counter ? valueSource.GetCounterValue(name) : valueSource.GetMacroValue(name));
                        names.Add(name);
                    }
                }
            }

            if (s.CustomProperty("Group and Count Unique Values").Value == "Yes")
            {
                // Grouping ignores the arguments and the per-bar colours.
                return getGroupedValuesAsPoints(values, 0);
            }

            List<string> arguments = new List<string>();
            if (argumentsFrom == "[User Specified Values]")
            {
                // Each point's argument is the column, counter or macro name its value came from.
                arguments = names;
            }
            else if (argumentsFrom != "[index]" && argumentsFrom != "[not set]" && argumentsFrom != "")
            {
                SourceType argumentType;
                // The suffix is stripped if it is one of the three known ones, and the name is
                // always read as a column of the argument source. An entry with no known suffix is
                // used unchanged as the column name.
                string column = getItemName(argumentsFrom, out argumentType) ?? argumentsFrom;
                GUI.ChartSource argumentSource = Globals.Project.ChartSource(argumentSourceName);
                if (argumentSource != null)
                {
                    // The arguments have their own filter, so their row count can differ from the
                    // values' count.
                    arguments = argumentSource.GetColumnValues(column, s.CustomProperty("Arguments Filter").Value ?? "");
                }
            }

            List<SeriesPoint> pts = new List<SeriesPoint>();
            bool colorEachBar = s.CustomProperty("Color Each Bar").Value == "Yes";
            for (int i = 0; i < values.Count; i++)
            {
                // Missing arguments fall back to the 1-based position. For example, with 5 values
                // and 3 arguments, points 4 and 5 get "4" and "5".
                string argument = i < arguments.Count ? arguments[i] : (i + 1).ToString();
                SeriesPoint pt = new SeriesPoint(argument, HelperFunctions.sdbl(values[i]));
                // Bars of a legend's items take the colors of the items' symbols.
                if (colorEachBar && valueSource is GUI.Legend legend)
                {
                    foreach (GUI.Legend.BaseItem item in legend.BaseItems)
                    {
                        // The first legend item whose name equals the point's source name sets the
                        // colour. A point with no match keeps the series view colour.
                        if (item.Item != null && item.Item.Name == names[i])
                        {
                            pt.Color = item.Item.Symbol.Color;
                            break;
                        }
                    }
                }
                pts.Add(pt);
            }
            return pts;
        }

        /// <summary>
        /// Counts each distinct text by rescanning the whole list. For example, ["A","B","A"] gives
        /// the point "A (2)" with value 2 and the point "B (1)" with value 1.
        /// </summary>
        private List<DevExpress.XtraCharts.SeriesPoint> getGroupedValuesAsPoints(List<string> values, double precision)
        {
            List<DevExpress.XtraCharts.SeriesPoint> pts = new List<DevExpress.XtraCharts.SeriesPoint>();
            try
            {
                string[] distinctValues = values.ToArray().Cast<String>().Distinct().ToArray();
                foreach (var ux in distinctValues)
                {
                    int o = 0;
                    foreach (string u in values)
                    {
                        if (ux == u)
                        {
                            o++;
                        }
                    }
                    DevExpress.XtraCharts.SeriesPoint pt = new DevExpress.XtraCharts.SeriesPoint(ux + " (" + o.ToString() + ")", o);
                    pts.Add(pt);

                }
                return pts;
            }
            catch
            {
                // If an exception occurs, the points built so far are returned.
                return pts;
            }

        }
        /// <summary>
        /// Which suffix getItemName matched.
        /// </summary>
        private enum SourceType
        {
            Macro = 0,
            Counter = 1,
            Column = 2
        }
    }

}
