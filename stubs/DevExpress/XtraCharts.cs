// Stand-in for DevExpress DevExpress.XtraCharts (chart series and points are kept and saved as XML; drawn plainly as bars or lines with their titles).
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

        public void ExportToImage(Stream _stream, ImageFormat _format)
        {
            using (var bitmap = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    Draw(graphics, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                bitmap.Save(_stream, _format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        /// <summary>A plain drawing: the titles, then each series' first values as bars (lines for line kinds) on a shared scale.</summary>
        private void Draw(Graphics _graphics, Rectangle _bounds)
        {
            _graphics.Clear(BackColor.IsEmpty ? Color.White : BackColor);
            int top = _bounds.Top + 4;
            foreach (ChartTitle title in Titles)
            {
                var font = title.Font ?? Font;
                using (var brush = new SolidBrush(title.TextColor.IsEmpty ? Color.Black : title.TextColor))
                    _graphics.DrawString(title.Text ?? "", font, brush, new RectangleF(_bounds.Left, top, _bounds.Width, font.Height + 2), new StringFormat { Alignment = title.Alignment });
                top += font.Height + 4;
            }
            var area = Rectangle.FromLTRB(_bounds.Left + 30, top + 4, _bounds.Right - 10, _bounds.Bottom - 20);
            double max = 0;
            int count = 0;
            foreach (Series series in Series)
            {
                count = Math.Max(count, series.Points.Count);
                foreach (SeriesPoint point in series.Points)
                    if (point.Values != null && point.Values.Length > 0)
                        max = Math.Max(max, Math.Abs(point.Values[0]));
            }
            if (count == 0 || max <= 0 || area.Width <= 0 || area.Height <= 0)
                return;
            _graphics.DrawLine(Pens.Gray, area.Left, area.Bottom, area.Right, area.Bottom);
            float slot = (float)area.Width / count;
            for (int s = 0; s < Series.Count; s++)
            {
                var series = Series[s];
                var color = series.View?.Color.IsEmpty == false ? series.View.Color : Color.SteelBlue;
                bool line = series.ViewType == ViewType.Line || series.ViewType == ViewType.Spline || series.ViewType == ViewType.StepLine;
                PointF? previous = null;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    var point = series.Points[i];
                    if (point.Values == null || point.Values.Length == 0)
                        continue;
                    float height = (float)(Math.Abs(point.Values[0]) / max * area.Height);
                    if (line)
                    {
                        var here = new PointF(area.Left + slot * (i + 0.5f), area.Bottom - height);
                        using (var pen = new Pen(color, 2))
                            if (previous.HasValue)
                                _graphics.DrawLine(pen, previous.Value, here);
                        previous = here;
                    }
                    else
                    {
                        float width = slot * 0.8f / Series.Count;
                        using (var brush = new SolidBrush(point.Color.IsEmpty ? color : point.Color))
                            _graphics.FillRectangle(brush, area.Left + slot * i + slot * 0.1f + width * s, area.Bottom - height, width, height);
                    }
                    if (s == 0)
                        _graphics.DrawString(point.Argument ?? "", Font, Brushes.Black, area.Left + slot * i, area.Bottom + 2);
                }
            }
        }

        public void ExportToImage(string _path, ImageFormat _format)
        {
            using (var stream = File.Create(_path))
                ExportToImage(stream, _format);
        }
    }
}
