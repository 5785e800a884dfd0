using System.Collections.Generic;
using System.Linq;
using emgutest.Classes;
using TubeProUI.SDS.DetectionCorrection;
using Xunit;
using static TubeProUI.ShapeLayout;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Pitch and pattern detection of the tube map on rows of detected tubes.
    /// </summary>
    public class EmgutestTests
    {
        private static Row MakeRow(double y, params double[] xs)
        {
            Row row = new Row { Y = y };
            foreach (double x in xs)
            {
                row.Tubes.Add(new Tube { X = x, Y = y, Radius = 3 });
            }
            return row;
        }

        [Fact]
        public void CalculateSectionPitchAndPattern_StaggeredRows_Give60DegreesAndTheDiagonalPitch()
        {
            TubeMap map = new TubeMap();
            map.Rows.Add(MakeRow(0, 0, 10, 20, 30));
            map.Rows.Add(MakeRow(8.66, 5, 15, 25));

            map.CalculateSectionPitchAndPattern();

            Assert.Equal(60, map.TubePattern);
            Assert.Equal(10, map.TubePitch, 2);
            Assert.Equal(8.66, map.TubePitchLong, 2);
        }

        [Fact]
        public void CalculateSectionPitchAndPattern_AlignedRows_GiveASquarePattern()
        {
            TubeMap map = new TubeMap();
            map.Rows.Add(MakeRow(0, 0, 10, 20));
            map.Rows.Add(MakeRow(10, 0, 10, 20));

            map.CalculateSectionPitchAndPattern();

            Assert.Equal(90, map.TubePattern);
            Assert.Equal(10, map.TubePitch, 2);
        }
    

        [Fact]
        public void ProcessShapes_SnapsJitteredTubesOntoOneSquareGrid()
        {
            List<Shape> shapes = new List<Shape>();
            double[] jitter = { 0.3, -0.2, 0.1, -0.3, 0.2, 0.0 };
            for (int r = 0; r < 3; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    shapes.Add(new Shape { X = 100 + c * 10 + jitter[(r + c) % 6], Y = 50 + r * 10 + jitter[(r * 4 + c + 1) % 6], Radius = 3 });
                }
            }

            new MapAdjustments().ProcessShapes(shapes, 0, 1, 1, true, 2, 2, 0.5, 3);

            Assert.True(shapes.All(s => s.AlignedtoGrid));
            double[] xs = shapes.Select(s => System.Math.Round(s.X, 6)).Distinct().OrderBy(x => x).ToArray();
            double[] ys = shapes.Select(s => System.Math.Round(s.Y, 6)).Distinct().OrderBy(y => y).ToArray();
            Assert.Equal(4, xs.Length);
            Assert.Equal(3, ys.Length);
            // one measured pitch for every gap, close to the drawn 10
            Assert.All(xs.Skip(1).Select((x, i) => x - xs[i]), gap => Assert.Equal(xs[1] - xs[0], gap, 6));
            Assert.All(ys.Skip(1).Select((y, i) => y - ys[i]), gap => Assert.Equal(ys[1] - ys[0], gap, 6));
            Assert.InRange(xs[1] - xs[0], 9.5, 10.5);
        }
    }
}
