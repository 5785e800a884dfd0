/*
 * Maps numeric values to colors by splitting a value span into equal bands, each holding one
 * color. The colors come either from a linear blend between MinColor and MaxColor or from a fixed
 * list of ten colors, chosen by UseGradient. Building the colors replaces Ranges and leaves every
 * band's bounds at 0, so UpdateRanges must run before GetColor gives anything but Transparent.
 * UpdateRanges rebuilds the colors itself first, so after changing MinColor, MaxColor or
 * UseGradient a single UpdateRanges call is enough.
 */
namespace RENREDOR.Classes.Objects.DocumentObjects
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    public class ColorPalette
    {
        public double Min;
        public double Max;
        public double Increment;

        public bool UseGradient = true;


        public List<ColorRange> Ranges = new List<ColorRange>();

        public Color MinColor = Color.LightGreen;
        public Color MaxColor = Color.Red;

        /// <summary>
        /// Band count for the gradient, reused by UpdateRanges and UpdateColors; the parameterless
        /// constructor passes a literal 100 that matches this default.
        /// </summary>
        private int _steps = 100;
        /// <summary>
        /// With use256 false the palette switches to the ten fixed colors and clears UseGradient,
        /// so later rebuilds keep using that list; otherwise it builds the gradient.
        /// </summary>
        public ColorPalette(bool use256 = true)
        {
            if (!use256)
            {
                UseGradient = false;
                init10();
            }
            else
            {
                GetGradientColors(MinColor, MaxColor, 100, 0, 99);
            }
        }

        public ColorPalette(int steps)
        {
            _steps = steps;
            GetGradientColors(MinColor, MaxColor, steps, 0, steps - 1);
        }

        /// <summary>
        /// Replaces Ranges with ten bands whose colors are picked by index; their bounds stay 0
        /// until UpdateRanges sets them.
        /// </summary>
        private void init10()
        {
            Ranges = new List<ColorRange>();
            for (int i = 0; i < 10; i++)
            {
                ColorRange c = new ColorRange();
                switch (i)
                {
                    case 0:
                        c.color = Color.Red;
                        break;
                    case 2:
                        c.color = Color.Blue;
                        break;
                    case 8:
                        c.color = Color.LightBlue;
                        break;
                    case 4:
                        c.color = Color.Cyan;
                        break;
                    case 3:
                        c.color = Color.Green;
                        break;
                    case 7:
                        c.color = Color.YellowGreen;
                        break;
                    case 5:
                        c.color = Color.Yellow;
                        break;
                    case 9:
                        c.color = Color.PaleVioletRed;
                        break;
                    case 6:
                        c.color = Color.OrangeRed;
                        break;
                    case 1:
                        c.color = Color.LightBlue;
                        break;
                }
                AddRange(c);
            }
        }
        /// <summary>
        /// Steps each channel by (end - start) / steps and truncates toward zero. i runs from
        /// firstStep up to but not including lastStep, so (0, 99) yields 99 colors. Example from
        /// LightGreen (144,238,144) to Red (255,0,0) with 100 steps: at i = 50, R = 144 + (int)55.5
        /// = 199 and G = 238 + (int)(-119.0) = 119.
        /// </summary>
        public void GetGradientColors(Color start, Color end, int steps, int firstStep, int lastStep)
        {
            Ranges = new List<ColorRange>();
            double dA = (double)(end.A - start.A) / steps;
            double dR = (double)(end.R - start.R) / steps;
            double dG = (double)(end.G - start.G) / steps;
            double dB = (double)(end.B - start.B) / steps;

            for (int i = firstStep; i < lastStep; i++)
            {
                int A = start.A + (int)(dA * i);
                int R = start.R + (int)(dR * i);
                int G = start.G + (int)(dG * i);
                int B = start.B + (int)(dB * i);

                ColorRange c = new ColorRange();
                c.color = Color.FromArgb(A, R, G, B);


                AddRange(c);
            }
        }
        /// <summary>
        /// Divides [min, max] into Ranges.Count equal bands in list order. Example: min 0 and max
        /// 99 with 99 gradient bands gives inc 1, so band i covers [i, i+1]. Neighbouring bands
        /// share an edge, and GetColor picks the lower band there because it scans from the start.
        /// </summary>
        public void UpdateRanges(double min, double max)
        {
            if (UseGradient)
            {
                GetGradientColors(MinColor, MaxColor, _steps, 0, _steps - 1);
            }
            else
            {
                init10();
            }

            this.Min = min;
            this.Max = max;
            double inc = ((max - min) / Ranges.Count);
            for (int i = 0; i < Ranges.Count; i++)
            {
                Ranges[i].low = Min + inc * i;
                Ranges[i].high = Ranges[i].low + inc;
            }
        }

        /// <summary>
        /// Rebuilds the colors only; the new bands have bounds of 0, so UpdateRanges must follow
        /// before lookups work again.
        /// </summary>
        public void UpdateColors()
        {
            if (UseGradient)
            {
                GetGradientColors(MinColor, MaxColor, _steps, 0, _steps - 1);
            }
            else
            {
                init10();
            }
        }
        public void AddRange(ColorRange Range)
        {
            Ranges.Add(Range);
        }
        /// <summary>
        /// Returns the color of the first band whose closed interval holds the value. Exactly 0
        /// always gives Transparent, even when 0 lies inside a band, and values outside every band
        /// also give Transparent.
        /// </summary>
        public Color GetColor(double value)
        {
            if (value == 0)
            {
                return Color.Transparent;
            }
            foreach (ColorRange range in Ranges)
            {
                if (value >= range.low && value <= range.high)
                {
                    return range.color;
                }
            }
            return Color.Transparent;
        }


        /// <summary>
        /// One band: an inclusive low/high interval and its color.
        /// </summary>
        public class ColorRange
        {
            public double low;
            public double high;
            public Color color;
        }

    }

}
