// Stand-in for DevExpress DevExpress.XtraCharts (chart series, points and titles are kept and saved as XML; nothing is drawn: an exported image is a blank of the chart's size).
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace DevExpress.XtraCharts
{
    public enum FillMode { Empty, Solid, Gradient, Hatch }

    public enum ViewType { Bar, Line, Pie, Point, Area, Doughnut, Spline, StepLine, StepArea }

    public enum ChartTitleDockStyle { Top, Bottom, Left, Right }

    public class ChartTitle
    {
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
        public ChartTitleDockStyle Dock { get; set; }
        public StringAlignment Alignment { get; set; }
    }

    public class AxisTitle
    {
        public string Text { get; set; }
        public DevExpress.Utils.DefaultBoolean Visibility { get; set; }
    }

    public class SeriesPoint
    {
        public SeriesPoint(object _argument, params double[] _values)
        {
            Argument = _argument?.ToString();
            Values = _values;
        }

        public string Argument { get; set; }
        public double[] Values { get; set; }
        public Color Color { get; set; }
        public object Tag { get; set; }
    }

    public class FillStyle
    {
        public FillMode FillMode { get; set; }
    }

    public class BorderOptions
    {
        public Color Color { get; set; }
        public DevExpress.Utils.DefaultBoolean Visibility { get; set; }
    }
    public class SeriesViewBase : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public Color Color { get; set; }
        public FillStyle FillStyle { get; } = new FillStyle();
        public BorderOptions Border { get; } = new BorderOptions();
    }

    public class SideBySideBarSeriesView : SeriesViewBase
    {
    }
    public class Series : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public Series()
        {
        }

        public Series(string _name, ViewType _viewType)
        {
            Name = _name;
            ViewType = _viewType;
        }

        public string Name { get; set; }
        public ViewType ViewType { get; set; }
        public List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
        public DevExpress.Utils.DefaultBoolean LabelsVisibility { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public SeriesViewBase View { get; set; } = new SideBySideBarSeriesView();
    }

    public class VisualRange
    {
        public bool Auto { get; set; } = true;
    }

    public class Axis
    {
        public string VisibleInPanesSerializable { get; set; }
        public DevExpress.Utils.DefaultBoolean Visibility { get; set; }
        public AxisTitle Title { get; } = new AxisTitle();
        public VisualRange VisualRange { get; } = new VisualRange();
    }
    public class Diagram : ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

    }

    public class XYDiagram : Diagram
    {
        public bool Rotated { get; set; }
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class Diagram3D : Diagram
    {
        public int RotationAngleX { get; set; }
        public int RotationAngleY { get; set; }
        public int RotationAngleZ { get; set; }
    }

    public class SimpleDiagram3D : Diagram3D
    {
    }

    public class XYDiagram3D : Diagram3D
    {
    }

    public class ChartLegend
    {
        public string Name { get; set; }
        public DevExpress.Utils.DefaultBoolean Visibility { get; set; }
    }
    public class ChartControl : Control, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public ChartControl()
        {
            BackColor = Color.White;
        }

        public List<Series> Series { get; } = new List<Series>();
        public Diagram Diagram { get; set; } = new XYDiagram();
        public ChartLegend Legend { get; } = new ChartLegend();
        public List<ChartTitle> Titles { get; } = new List<ChartTitle>();
        public object DataSource { get; set; }

        public Series[] SeriesSerializable
        {
            get { return Series.ToArray(); }
            set
            {
                Series.Clear();
                Series.AddRange(value);
            }
        }

        /// <summary>Writes the series and their points as XML.</summary>
        public void SaveToStream(Stream _stream)
        {
            // Only series names and point arguments and values are written, as a small XML tree.
            // DevExpress layout saving also keeps titles, the diagram, the legend and series
            // views. Point colors and tags are lost here.
            var document = new XmlDocument();
            var root = document.AppendChild(document.CreateElement("Chart"));
            foreach (Series series in Series)
            {
                var element = (XmlElement)root.AppendChild(document.CreateElement("Series"));
                element.SetAttribute("Name", series.Name ?? "");
                foreach (SeriesPoint point in series.Points)
                {
                    var pointElement = (XmlElement)element.AppendChild(document.CreateElement("Point"));
                    pointElement.SetAttribute("Argument", point.Argument ?? "");
                    pointElement.SetAttribute("Values", string.Join(" ", Array.ConvertAll(point.Values ?? new double[0], v => v.ToString("R", CultureInfo.InvariantCulture))));
                }
            }
            document.Save(_stream);
        }

        /// <summary>
        /// Each series is rebuilt with only its name and points. Its view type and other settings
        /// stay at this stub's defaults. The previous series are cleared first, and an empty Values
        /// attribute gives a point with no values.
        /// </summary>
        public void LoadFromStream(Stream _stream)
        {
            var document = new XmlDocument();
            document.Load(_stream);
            Series.Clear();
            foreach (XmlElement element in document.DocumentElement.SelectNodes("Series"))
            {
                var series = new Series { Name = element.GetAttribute("Name") };
                foreach (XmlElement pointElement in element.SelectNodes("Point"))
                {
                    string values = pointElement.GetAttribute("Values");
                    series.Points.Add(new SeriesPoint(pointElement.GetAttribute("Argument"), values.Length == 0 ? new double[0] : Array.ConvertAll(values.Split(' '), v => double.Parse(v, CultureInfo.InvariantCulture))));
                }
                Series.Add(series);
            }
        }

        public void SaveToFile(string _path)
        {
            using (var stream = File.Create(_path))
                SaveToStream(stream);
        }

        public void LoadFromFile(string _path)
        {
            using (var stream = File.OpenRead(_path))
                LoadFromStream(stream);
        }

        /// <summary>
        /// Nothing is drawn: the image is a blank of the control's size (at least 1 by 1) filled
        /// with BackColor. DevExpress renders the chart itself.
        /// </summary>
        public void ExportToImage(Stream _stream, ImageFormat _format)
        {
            using (var bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(BackColor);
                bitmap.Save(_stream, _format);
            }
        }

        public void ExportToImage(string _path, ImageFormat _format)
        {
            using (var stream = File.Create(_path))
                ExportToImage(stream, _format);
        }
    }
}
