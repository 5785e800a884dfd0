using System;
using System.Drawing;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Tube openings found on a picture of the tube sheet: blob shape checks and the Hough circles.
    /// </summary>
    public class ImageDetectionTests
    {
        // Two openings of radius 20, centred at (50, 50) and (140, 60).
        private static Bitmap TwoOpenings()
        {
            Bitmap bmp = new Bitmap(200, 120);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                g.FillEllipse(Brushes.White, 30, 30, 40, 40);
                g.FillEllipse(Brushes.White, 120, 40, 40, 40);
            }
            return bmp;
        }

        [Fact]
        public void CircleOpeningsAreMarkedWithTheirCentresAndRadius()
        {
            PictureModificator pm = new PictureModificator(new Project(true));
            pm.currentImage = TwoOpenings();

            Assert.True(pm.markKnownForms(GUI.Elements.Symbol.SymbolShape.Circle));

            Assert.Equal(2, pm.Circles.Count);
            Assert.Contains(pm.Circles, c => Math.Abs(c.X - 50) < 2 && Math.Abs(c.Y - 50) < 2 && Math.Abs(c.R - 20) < 2);
            Assert.Contains(pm.Circles, c => Math.Abs(c.X - 140) < 2 && Math.Abs(c.Y - 60) < 2);
        }

        [Fact]
        public void HoughCirclesOfTheGivenRadiusAreFound()
        {
            PictureModificator pm = new PictureModificator(TwoOpenings());

            var circles = pm.CheckForHoughCircles(20);

            Assert.Equal(2, circles.Length);
            Assert.Contains(circles, c => Math.Abs(c.X - 50) <= 1 && Math.Abs(c.Y - 50) <= 1);
            Assert.Contains(circles, c => Math.Abs(c.X - 140) <= 1 && Math.Abs(c.Y - 60) <= 1);
        }
    }
}
