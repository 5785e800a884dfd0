/*
 * Helpers that turn drawing measurements into choices for the style editors. Dimensions sorts a
 * line width into an index from 0 to 5. PaperSizes maps a paper kind to its size, to the factor
 * that turns one displayed unit into twips, and to its unit as text or as an enum. Millimetre
 * kinds scale by 57 and inch kinds by 1440, and any kind a method does not list falls back to its
 * inch branch.
 */
using System;
using WELRONEX.MetaDraw;
using System.Drawing.Printing;

namespace NordeNix.Control.Style.SupportClasses
{
    public static class Dimensions
    {
        /// <summary>
        /// Each bound is an exclusive upper limit: 0.05 gives 0, 1.99 gives 1, 2 gives 2, 7.9 gives
        /// 4, and 8 or more gives 5. A NaN width fails every comparison and gives 5.
        /// </summary>
        public static int GetLineWidthIndex(double lw)
        {
            try
            {
                if (lw < .1) return 0;
                else if (lw < 2) return 1;
                else if (lw < 4) return 2;
                else if (lw < 6) return 3;
                else if (lw < 8) return 4;
                else return 5;
            }
            catch
            {
                return 0;
            }
        }
    }
    public class PaperSizes
    {
        /// <summary>
        /// With returnTwips false, A2, A3 and A4 come back in millimetres and the others in inches.
        /// With it true, millimetres are scaled by 57 (about 56.7 twips per mm, rounded) and inches
        /// by 1440, so A4 becomes 11970 by 16929. Width is always the shorter side.
        /// </summary>
        public Tuple<double, double> PaperSize(int paperKind, bool returnTwips)
        {
            double mult = 57;
            double mult2 = 1440;
            double width;
            double height;
            if (returnTwips == false)
            {
                mult = 1;
                mult2 = 1;
            }
            switch (paperKind)
            {
                case (int)PaperKind.A2:
                    width = 420 * mult;
                    height = 594 * mult;
                    return new Tuple<double, double>(width, height);
                case (int)PaperKind.A3:
                    width = 297 * mult;
                    height = 420 * mult;
                    return new Tuple<double, double>(width, height);
                case (int)PaperKind.A4:
                    width = 210 * mult;
                    height = 297 * mult;
                    return new Tuple<double, double>(width, height);
                case (int)PaperKind.Letter:
                    width = 8.5 * mult2;
                    height = 11 * mult2;
                    return new Tuple<double, double>(width, height);
                case (int)PaperKind.Legal:
                    width = 8.5 * mult2;
                    height = 14 * mult2;
                    return new Tuple<double, double>(width, height);
                case (int)PaperKind.CSheet:
                    width = 17 * mult2;
                    height = 22 * mult2;
                    return new Tuple<double, double>(width, height);
                // Any kind not listed, including A5 and 1024, gets Letter size.
                default:
                    width = 8.5 * mult2;
                    height = 11 * mult2;
                    return new Tuple<double, double>(width, height);
            }
        }

        /// <summary>
        /// Returns 57 for the millimetre kinds and 1440 for the rest, the same factors PaperSize
        /// uses; A5 sits with the inch kinds.
        /// </summary>
        public double PaperUnitMultiplier(PaperKind paperKind)
        {
            double mult = 57;
            double mult2 = 1440;
            switch (paperKind)
            {
                case PaperKind.A3:
                case PaperKind.A4:
                case PaperKind.A2:
                case (PaperKind)1024:
                    return mult;
                case PaperKind.Letter:
                case PaperKind.Legal:
                case PaperKind.CSheet:
                case PaperKind.A5:
                case (PaperKind)1025:
                    return mult2;
                default:
                    return mult2;
            }
        }

        /// <summary>
        /// The groups match UnitType and PaperUnitMultiplier, so every kind reported as "mm" is
        /// also one scaled by 57.
        /// </summary>
        public string UnitString(int paperKind)
        {
            switch (paperKind)
            {
                case (int)PaperKind.A4:
                case (int)PaperKind.A3:
                case (int)PaperKind.A2:
                case 1024:
                    return "mm";
                case (int)PaperKind.Letter:
                case (int)PaperKind.Legal:
                case (int)PaperKind.CSheet:
                case 1025:
                    return "in";
                default:
                    return "in";
            }
        }

        /// <summary>
        /// Declared inside PaperSizes, so callers refer to it as PaperSizes.UnitEnum.
        /// </summary>
        public enum UnitEnum
        {
            Inch,
            mm
        }

        public UnitEnum UnitType(int paperKind)
        {
            switch (paperKind)
            {
                case (int)PaperKind.A4:
                case (int)PaperKind.A3:
                case (int)PaperKind.A2:
                case 1024:
                    return UnitEnum.mm;
                case (int)PaperKind.Letter:
                case (int)PaperKind.Legal:
                case (int)PaperKind.CSheet:
                case 1025:
                    return UnitEnum.Inch;
                default:
                    return UnitEnum.Inch;
            }
        }
    }
}
