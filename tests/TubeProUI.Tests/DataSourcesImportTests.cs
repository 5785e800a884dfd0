/*
 * Tests the two layout importers on files written during the test: DXF text files with a unit
 * header and circle entities, and binary MAP files built field by field by MapWriter. DXF reads go
 * through ReadDxf, which first makes sure the shared main window exists and gives the reader a
 * fresh project layout and shape list. The MAP tests check which tubes are kept, how their
 * coordinates are scaled and offset, and that truncated or missing files give an empty list.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using devDept.Geometry;
using TubeProUI.DataSources.FileImport;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The layout importers (DXF circles, MAP tube files) read files the tests write.
    /// </summary>
    public class DataSourcesImportTests
    {
        /// <summary>
        /// Keeps the null check and the construction under one lock, so two tests running at once
        /// can't both find the window missing and each build one.
        /// </summary>
        private static readonly object mainLock = new object();

        /// <summary>The DXF reader draws into the main window's scratch viewport.</summary>
        private static void EnsureMainWindow()
        {
            lock (mainLock)
            {
                if (frmMain.self == null) new frmMain();
            }
        }

        /// <summary>
        /// Arguments come in triples of centre x, centre y and radius; a length that isn't a
        /// multiple of three throws IndexOutOfRangeException on the last triple. Numbers are
        /// written with the invariant culture so the decimal separator is a point on any machine.
        /// </summary>
        private static string WriteDxf(int insUnits, params double[] circles)
        {
            var sb = new StringBuilder("0\nSECTION\n2\nHEADER\n9\n$INSUNITS\n70\n" + insUnits + "\n0\nENDSEC\n0\nSECTION\n2\nENTITIES\n");
            for (int i = 0; i < circles.Length; i += 3)
            {
                sb.Append(string.Format(CultureInfo.InvariantCulture, "0\nCIRCLE\n8\n0\n10\n{0}\n20\n{1}\n30\n0\n40\n{2}\n", circles[i], circles[i + 1], circles[i + 2]));
            }
            sb.Append("0\nENDSEC\n0\nEOF\n");
            string file = Path.GetTempFileName();
            File.WriteAllText(file, sb.ToString());
            return file;
        }

        /// <summary>
        /// tubeOD is both input and output: the asserts show a 0 is replaced by the first circle's
        /// converted diameter, while a non-zero value is kept.
        /// </summary>
        private static List<ShapeLayout.Shape> ReadDxf(string file, double scale, double xOffset, double yOffset, ref double tubeOD, bool flip, out linearUnitsType units)
        {
            EnsureMainWindow();
            var shapes = new List<ShapeLayout.Shape>();
            units = new DXF().Read(file, new Project(true).ShapeLayout, scale, xOffset, yOffset, ref shapes, ref tubeOD, flip);
            return shapes;
        }

        [Fact]
        public void DxfCirclesInMillimetresBecomeScaledShapesInInches()
        {
            double tubeOD = 0;
            linearUnitsType units;
            var shapes = ReadDxf(WriteDxf(4, 25.4, 50.8, 12.7, 50.8, 0, 6.35), 2, 1, 3, ref tubeOD, false, out units);

            Assert.Equal(linearUnitsType.Millimeters, units);
            Assert.Equal(1.0, tubeOD, 6); // the first circle's diameter, converted but not scaled
            Assert.Equal(2, shapes.Count);
            // First circle: 25.4, 50.8 and 12.7 mm are 1, 2 and 0.5 in; the expected values fit X
            // = (1 + 1) × 2 = 4, Y = (2 − 3) × 2 = −2 and radius 0.5 × 2 = 1.
            Assert.Equal(new[] { 4.0, -2.0, 1.0 }, new[] { shapes[0].X, shapes[0].Y, shapes[0].Radius }.Select(v => System.Math.Round(v, 6)));
            // Second circle: 2, 0 and 0.25 in give X = (2 + 1) × 2 = 6, Y = (0 − 3) × 2 = −6 and
            // radius 0.5.
            Assert.Equal(new[] { 6.0, -6.0, 0.5 }, new[] { shapes[1].X, shapes[1].Y, shapes[1].Radius }.Select(v => System.Math.Round(v, 6)));
        }

        [Fact]
        public void DxfInMetresOrInchesUsesItsOwnFactor_FlipMirrorsAndAGivenDiameterStays()
        {
            double tubeOD = 0.75;
            linearUnitsType units;
            var metres = ReadDxf(WriteDxf(6, 0.0254, 0.0508, 0.0127), 1, 1, 0, ref tubeOD, true, out units);
            Assert.Equal(linearUnitsType.Meters, units);
            // 0.0254, 0.0508 and 0.0127 m are 1, 2 and 0.5 in; X = 1 + 1 = 2, and with flip set Y
            // comes out as −2 instead of 2.
            Assert.Equal(new[] { 2.0, -2.0, 0.5 }, new[] { metres[0].X, metres[0].Y, metres[0].Radius }.Select(v => System.Math.Round(v, 6)));

            var inches = ReadDxf(WriteDxf(1, 3, 4, 0.5), 1, 0, 0, ref tubeOD, false, out units);
            Assert.Equal(linearUnitsType.Inches, units);
            Assert.Equal(new[] { 3.0, 4.0, 0.5 }, new[] { inches[0].X, inches[0].Y, inches[0].Radius });
            // Both reads were given 0.75, so neither replaced it with a circle's diameter.
            Assert.Equal(0.75, tubeOD);
        }

        /// <summary>Writes a MAP file in the layout MAPTubes reads: a header, then rows of tubes.</summary>
        private class MapWriter
        {
            public readonly MemoryStream Stream = new MemoryStream();
            private readonly BinaryWriter bw;

            public MapWriter() { bw = new BinaryWriter(Stream); }

            public void F(params float[] values) { foreach (float v in values) bw.Write(v); }
            public void I(params int[] values) { foreach (int v in values) bw.Write(v); }
            public void H(short v) { bw.Write(v); }
            public void S() { bw.Write(Encoding.ASCII.GetBytes(new string(' ', 256))); }

            /// <summary>
            /// Field order and sizes must match the reader byte for byte; one missing or extra
            /// field shifts every later value.
            /// </summary>
            public void Header(float pattern, float pitch, float stagger, int rows)
            {
                F(1); S(); F(0); S();
                I(0); F(0, 0, 0, 0, 0, 0, 0); I(0); F(0, 0, 0);
                F(pattern, pitch, stagger); // the pattern is read from the margin's place
                I(0, 0, 0); H(0);
                for (int i = 0; i < 15; i++) I(0);
                H(0); H(0); I(0); F(0, 0); I(0); S(); F(0); H(0); H(0); I(0); H(0);
                I(rows);
            }

            public void Row(int tubes)
            {
                F(0); I(0, 0, 0, 0); F(0, 0, 0, 0); I(0); I(tubes);
            }

            public void Tube(int row, int col, float x, float y, bool marked, float diameter, float thickness)
            {
                F(0); I(0, 0, row, col, 0); F(x, y); I(0); H((short)(marked ? 1 : 0));
                F(diameter); I(0); S(); S(); S();
                F(0, thickness, 0, 0); I(0, 0, 0, 0); H(0);
                I(0);
                for (int i = 0; i < 10; i++) I(0);
            }

            public string Save(int cut = 0)
            {
                bw.Flush();
                string file = Path.GetTempFileName();
                byte[] bytes = Stream.ToArray();
                // cut drops that many bytes from the end, which gives a truncated file.
                File.WriteAllBytes(file, bytes.Take(bytes.Length - cut).ToArray());
                return file;
            }
        }

        [Fact]
        public void MapFileGivesTheMarkedTubesAtTheProjectScale()
        {
            var w = new MapWriter();
            w.Header(45, 1.25f, 1.5f, 1);
            w.Row(2);
            w.Tube(3, 7, 100, 40, true, 19.05f, 0.065f);
            w.Tube(3, 8, 200, 40, false, 19.05f, 0.065f);
            ShapeLayout layout = new Project(true).ShapeLayout;

            List<ShapeLayout.Shape> shapes = new MAPTubes().Read(w.Save(), layout, 10, -5);

            var s = Assert.Single(shapes);
            Assert.Same(s, Assert.Single(layout.Shapes));
            // ImageScale 0.05: a file unit is 20 layout units, offsets are added after scaling.
            Assert.Equal(new[] { 2010.0, 795.0, 190.5 }, new[] { s.X, s.Y, s.Radius }.Select(v => System.Math.Round(v, 3)));
            // Row 3 and column 7 from the file fill both the row/column pair and the assigned
            // row/tube pair.
            Assert.Equal(new[] { 3, 7, 3, 7 }, new[] { s.RowIndex, s.ColIndex, s.AssignedRowIndex, s.AssignedTubeIndex });
            Assert.Equal(0.065, s.Thickness, 5);
            Assert.Equal(45, layout.TubePattern);
            Assert.Equal(new[] { 1.25, 1.5 }, new[] { layout.TubePitch, layout.HorzPitch });
        }

        [Fact]
        public void MapFileCutShortOrMissingGivesNoShapes()
        {
            var w = new MapWriter();
            w.Header(30, 1, 1, 1);
            w.Row(2);
            w.Tube(1, 1, 10, 10, true, 1, 0);
            w.Tube(1, 2, 20, 10, true, 1, 0);
            ShapeLayout layout = new Project(true).ShapeLayout;

            // A tube record is 892 bytes, so cutting 40 removes only the last ten ints of the
            // second tube; even the complete, marked first tube is then not returned.
            Assert.Empty(new MAPTubes().Read(w.Save(cut: 40), layout, 0, 0));
            Assert.Empty(new MAPTubes().Read(Path.Combine(Path.GetTempPath(), "no such file.map"), layout, 0, 0));
        }
    }
}
