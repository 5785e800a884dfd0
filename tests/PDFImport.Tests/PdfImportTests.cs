/*
 * Tests that run the PDF import in-process on generated one-page PDFs of stroked circles, then
 * read the CIRCLE entities back from the DXF it writes. MakePdf writes layout.pdf into a per-test
 * temporary folder, RunPdfImport passes it with the output path and options to the program's Main,
 * and ReadCircles parses the result. The checks cover scaling to the requested OD, axis swap and
 * flips, centring, picking the scale from the most common radius, and the error file written for a
 * missing source.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using QuickPDFAX0716;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Graphics.Operations;
using UglyToad.PdfPig.Graphics.Operations.PathConstruction;
using UglyToad.PdfPig.Graphics.Operations.PathPainting;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace PDFImport.Tests
{
    public class PdfImportTests : IDisposable
    {
        /// <summary>
        /// The folder name comes from a fresh Guid, so every test instance gets its own folder and
        /// can reuse the fixed names layout.pdf and layout.dxf without clashing.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "PDFImport.Tests." + Guid.NewGuid().ToString("N"));

        public PdfImportTests()
        {
            Directory.CreateDirectory(dir);
            // The library starts locked; only this process's tests unlock it.
            PDFLibrary.UnlockedForTests = true;
        }

        public void Dispose()
        {
            // The delete is recursive, so it removes every file a test wrote; xUnit calls Dispose
            // after each test, including a failed one.
            Directory.Delete(dir, true);
        }

        // PDFImport.exe's Main, run in this process so that the unlocked library is the one it uses.
        private static void RunPdfImport(params string[] args)
        {
            // Passing true makes GetType throw if the assembly or type cannot be loaded, so the
            // test fails there instead of on a null.
            Type program = Type.GetType("PDFImport.Program, PDFImport", true);
            // The args array is wrapped in an object array so that it reaches Main as its single
            // string[] parameter rather than being spread across parameters.
            program.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        // One PDF page with circles of radius r (the last one of radius lastR), each drawn from its
        // rightmost point counter-clockwise in four Bezier quarters.
        private string MakePdf(double r, PdfPoint[] centres, double lastR = 0)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfPageBuilder page = builder.AddPage(595, 842);
            List<IGraphicsStateOperation> ops = page.CurrentStream.Operations;
            foreach (PdfPoint c in centres)
            {
                // The last centre is visited last, so with distinct centres only that final circle
                // is drawn with lastR.
                if (lastR > 0 && c.Equals(centres[centres.Length - 1]))
                    r = lastR;
                // Each quarter's control points sit k from its end points; with r = 5, k = 2.7615.
                double k = r * 0.5523;
                // Each curve ends where the next one starts (top, left, bottom, then back at the
                // start point), so the four curves form one closed loop.
                ops.Add(new BeginNewSubpath(c.X + r, c.Y));
                ops.Add(new AppendDualControlPointBezierCurve(c.X + r, c.Y + k, c.X + k, c.Y + r, c.X, c.Y + r));
                ops.Add(new AppendDualControlPointBezierCurve(c.X - k, c.Y + r, c.X - r, c.Y + k, c.X - r, c.Y));
                ops.Add(new AppendDualControlPointBezierCurve(c.X - r, c.Y - k, c.X - k, c.Y - r, c.X, c.Y - r));
                ops.Add(new AppendDualControlPointBezierCurve(c.X + k, c.Y - r, c.X + r, c.Y - k, c.X + r, c.Y));
                // Each circle is stroked as a path of its own.
                ops.Add(StrokePath.Value);
            }
            string file = Path.Combine(dir, "layout.pdf");
            File.WriteAllBytes(file, builder.Build());
            return file;
        }

        // The CIRCLE entities of a DXF as (x, y, r).
        private static List<double[]> ReadCircles(string file)
        {
            // DXF alternates group-code lines with value lines, so the loop reads pairs and steps
            // by two; a lone trailing line is skipped.
            string[] lines = File.ReadAllLines(file);
            List<double[]> circles = new List<double[]>();
            for (int i = 0; i < lines.Length - 1; i += 2)
            {
                // Codes are compared as exact strings; 10, 20 and 40 fill x, y and r of the most
                // recent CIRCLE, and values seen before the first CIRCLE are ignored.
                if (lines[i] == "0" && lines[i + 1] == "CIRCLE")
                    circles.Add(new double[3]);
                else if (circles.Count > 0 && (lines[i] == "10" || lines[i] == "20" || lines[i] == "40"))
                    circles[circles.Count - 1][lines[i] == "10" ? 0 : lines[i] == "20" ? 1 : 2] = double.Parse(lines[i + 1], CultureInfo.InvariantCulture);
            }
            return circles;
        }

        [Theory]
        [InlineData("0", "1", "0")]
        [InlineData("0", "0", "1")]
        [InlineData("1", "0", "0")]
        [InlineData("1", "1", "1")]
        public void PageCirclesBecomeDxfCirclesOfTheTubeOd(string orientation, string flipV, string flipH)
        {
            // The second centre is 30 units right of the first and the third is 30 units above it.
            PdfPoint[] centres = { new PdfPoint(100, 50), new PdfPoint(130, 50), new PdfPoint(100, 80) };
            string pdf = MakePdf(5, centres);
            string dxf = Path.Combine(dir, "layout.dxf");

            RunPdfImport(pdf, dxf, "1", "25", orientation, flipV, flipH);

            // Radius 5 drawn, OD 25 wanted: everything scales by 2.5 and each circle's radius is 12.5.
            List<double[]> circles = ReadCircles(dxf);
            Assert.Equal(centres.Length, circles.Count);
            for (int i = 0; i < circles.Count; i++)
            {
                Assert.Equal(12.5, circles[i][2], 3);
                // The checks use offsets from the first circle, so they hold wherever the layout
                // is placed. Example: the second circle has dx = 30 * 2.5 = 75 and dy = 0;
                // orientation "1" swaps these to 0 and 75, and flipV "1" then expects -75 on y.
                double dx = (centres[i].X - centres[0].X) * 2.5, dy = (centres[i].Y - centres[0].Y) * 2.5;
                if (orientation == "1")
                {
                    double t = dx;
                    dx = dy;
                    dy = t;
                }
                // The flips are applied after the swap, and the DXF circles are expected in the
                // order they were drawn.
                Assert.Equal(flipH == "1" ? -dx : dx, circles[i][0] - circles[0][0], 3);
                Assert.Equal(flipV == "1" ? -dy : dy, circles[i][1] - circles[0][1], 3);
            }
        }

        [Theory]
        [InlineData("0", "0", "1")]
        [InlineData("1", "0", "0")]
        public void TheLayoutIsCentredOnTheOrigin(string orientation, string flipV, string flipH)
        {
            string dxf = Path.Combine(dir, "layout.dxf");

            RunPdfImport(MakePdf(5, new[] { new PdfPoint(100, 50), new PdfPoint(130, 50), new PdfPoint(100, 80) }), dxf, "1", "25", orientation, flipV, flipH);

            // The centre is taken from the circles' start points, a radius (12.5) off their centres.
            List<double[]> circles = ReadCircles(dxf);
            for (int axis = 0; axis < 2; axis++)
            {
                double min = double.MaxValue, max = double.MinValue;
                foreach (double[] c in circles)
                {
                    min = Math.Min(min, c[axis]);
                    max = Math.Max(max, c[axis]);
                }
                // The extra 0.001 allows for floating-point rounding beyond the 12.5 offset.
                Assert.InRange((min + max) / 2, -12.501, 12.501);
            }
        }

        [Fact]
        public void TheMostCommonRadiusSetsTheScale()
        {
            // Every other circle is sampled for the radius: three of radius 5, then one of radius 3.
            PdfPoint[] centres = new PdfPoint[7];
            // Seven circles in a row, 30 apart; only the seventh is drawn with radius 3.
            for (int i = 0; i < centres.Length; i++)
                centres[i] = new PdfPoint(100 + 30 * i, 50);
            string dxf = Path.Combine(dir, "layout.dxf");

            RunPdfImport(MakePdf(5, centres, 3), dxf, "1", "25", "0", "0", "0");

            List<double[]> circles = ReadCircles(dxf);
            // A scale taken from radius 3 would be 25 / 6, putting the circles 125 apart instead
            // of 30 * 2.5 = 75.
            Assert.Equal(30 * 2.5, circles[1][0] - circles[0][0], 3);
        }

        [Fact]
        public void MissingSourceWritesPdfErrorAndNoDxf()
        {
            string appDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MELREMEX.T5");
            string errorFile = Path.Combine(appDir, "Applications", "PDFError.txt");
            // This records whether the application folder was missing before the test, so that the
            // finally block deletes only a folder the test created.
            bool made = !Directory.Exists(appDir);
            // The folder is created first because File.Delete throws when the directory does not
            // exist, although it does not throw for a missing file.
            Directory.CreateDirectory(Path.GetDirectoryName(errorFile));
            // Any earlier error file is removed so that the assertion reads only this run's
            // message.
            File.Delete(errorFile);
            string dxf = Path.Combine(dir, "layout.dxf");
            try
            {
                RunPdfImport(Path.Combine(dir, "missing.pdf"), dxf, "1", "25", "0", "0", "0");

                Assert.False(File.Exists(dxf));
                Assert.Contains("missing.pdf", File.ReadAllText(errorFile));
            }
            finally
            {
                File.Delete(errorFile);
                if (made)
                    Directory.Delete(appDir, true);
            }
        }
    }
}
