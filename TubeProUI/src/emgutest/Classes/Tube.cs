/*
 * A tube's centre, radius and source shape, plus links to the row and column it was grouped into.
 * Flagged marks tubes that a grouping pass has already taken.
 */
using static TubeProUI.ShapeLayout;

namespace emgutest.Classes
{
    public class Tube
    {
        public double X;
        public double Y;
        public double Radius;

        public int IndexHorizontal;

        internal Row Row;
        internal Column Column;

        public Tube TL;
        public Tube TR;
        public Tube TA;
        public Tube TB;

        public double MinDistTL = double.MaxValue;
        public double MinDistTR = double.MaxValue;
        public double MinDistTA = double.MaxValue;
        public double MinDistTB = double.MaxValue;

        public bool Flagged;
        internal int IndexVertical;

        internal Shape Shape;
    }
}
