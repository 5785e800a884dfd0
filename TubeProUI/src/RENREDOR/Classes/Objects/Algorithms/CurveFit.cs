namespace RENREDOR.Classes.Objects.Algorithms
{
    /// <summary>
    /// Fits values between known points.
    /// </summary>
    public class CurveFit
    {
        /// <summary>
        /// The y at x on the straight line through (x1, y1) and (x2, y2); y1 when both points
        /// share their x.
        /// </summary>
        public double Linear(double x, double x1, double x2, double y1, double y2)
        {
            if (x2 == x1)
            {
                return y1;
            }
            return y1 + (x - x1) * (y2 - y1) / (x2 - x1);
        }
    }
}
