using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Map > Detect Tubes in Image with the project's detection symbol.
    /// </summary>
    public class WalkDetectionTests
    {
        // Tools > Detection Symbol set to a rectangle: each bright square of the image becomes a
        // tube at its centre.
        [Fact]
        public void RectangleSymbolDetectsTheSquaresAsTubes()
        {
            string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".png");
            using (Bitmap bmp = new Bitmap(300, 210))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Black);
                    for (int i = 0; i < 6; i++) g.FillRectangle(Brushes.White, 30 + i % 3 * 90, 30 + i / 3 * 90, 41, 41);
                }
                bmp.Save(file);
            }
            using (frmMain main = new frmMain())
            {
                Globals.Project.SelectedSymbol.Shape = GUI.Elements.Symbol.SymbolShape.Rectangle;

                main.DetectShapes(file);

                Assert.Equal(6, Globals.Project.Layout.TubeCount);
                Assert.Equal(new[] { 50.0, 140.0, 230.0 }, Globals.Project.ShapeLayout.Shapes.Select(s => s.X).Distinct().OrderBy(x => x).ToArray());
                Assert.Equal(new[] { 50.0, 140.0 }, Globals.Project.ShapeLayout.Shapes.Select(s => s.Y).Distinct().OrderBy(y => y).ToArray());
            }
            File.Delete(file);
        }
    }
}
