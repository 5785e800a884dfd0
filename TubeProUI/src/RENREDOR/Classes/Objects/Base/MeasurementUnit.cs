/*
 * Plain data holder that pairs a unit name and an integer category with a multiplier whose default
 * is 1.
 */
namespace RENREDOR.Classes.Objects.Base
{
    public class MeasurementUnit
    {
        public string Name;
        public int Category;
        public double Multipier = 1;
    }
}
