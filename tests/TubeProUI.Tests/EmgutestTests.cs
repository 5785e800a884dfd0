using emgutest.Classes;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Pitch and pattern detection of the tube map on rows of detected tubes. Square rows go
    /// through the main window's Align (CoreMapEditorTests); staggered rows are tested here.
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
    }
}
