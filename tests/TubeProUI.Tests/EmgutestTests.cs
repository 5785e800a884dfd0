using System.Collections.Generic;
using System.Linq;
using emgutest.Classes;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Row collection, pitch and pattern detection of the tube map on detected tubes. Square rows go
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

        // Align Tubes to Grid: rows 8 apart with gaps of two and three pitches get their one and
        // two missing rows, at the pitch.
        [Fact]
        public void CollectRowsLineIntersect_GapsOfTwoAndThreePitches_GetTheirMissingRowsAtThePitch()
        {
            TubeMap map = new TubeMap { Radius = 3 };
            foreach (double y in new double[] { 0, 8, 24, 48 })
            {
                map.Tubes.AddRange(MakeRow(y, 0, 8, 16).Tubes);
            }

            new MapAlignmentRaw().CollectRowsLineIntersect(map, 3, 0);

            Assert.Equal(new double[] { 0, 8, 16, 24, 32, 40, 48 }, map.Rows.Select(r => r.Y).ToArray());
        }

        // A map whose tubes were detected twice has each row and column twice: they still sort.
        [Fact]
        public void CompareRowAndColumn_RowsAndColumnsSharingTheirPlace_Sort()
        {
            List<Row> rows = new List<Row>();
            List<Column> columns = new List<Column>();
            for (int i = 0; i < 20; i++)
            {
                rows.Add(new Row { Y = i % 10 * 10 });
                columns.Add(new Column { X = i % 10 * 10 });
            }

            rows.Sort(new CompareRow());
            columns.Sort(new CompareColumn());

            double[] sorted = Enumerable.Range(0, 20).Select(i => i / 2 * 10.0).ToArray();
            Assert.Equal(sorted, rows.Select(r => r.Y).ToArray());
            Assert.Equal(sorted, columns.Select(c => c.X).ToArray());
        }
    }
}
