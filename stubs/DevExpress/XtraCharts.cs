// Stand-in for DevExpress DevExpress.XtraCharts (chart series and points are kept; nothing is drawn).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    public enum FillMode { Empty, Solid, Gradient, Hatch }

    public enum ViewType { Bar, Line, Pie, Point, Area }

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

    public class SeriesViewBase
    {
        public Color Color { get; set; }
        public FillStyle FillStyle { get; } = new FillStyle();
    }

    public class FillStyle
    {
        public FillMode FillMode { get; set; }
    }

    public class SideBySideBarSeriesView : SeriesViewBase
    {
        public double BarWidth { get; set; } = 0.6;
    }

    public class Series
    {
        public Series()
        {
        }

        public Series(string _name, ViewType _viewType)
        {
            Name = _name;
        }

        public string Name { get; set; }
        public List<SeriesPoint> Points { get; } = new List<SeriesPoint>();
        public SeriesViewBase View { get; set; } = new SideBySideBarSeriesView();
    }

    public class Diagram
    {
    }

    public class XYDiagram : Diagram
    {
        public bool Rotated { get; set; }
    }

    public class ChartControl : Control
    {
        public List<Series> Series { get; } = new List<Series>();
        public Diagram Diagram { get; set; } = new XYDiagram();
    }
}
