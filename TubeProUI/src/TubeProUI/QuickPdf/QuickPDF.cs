/*
 * Converts the circles drawn on one page of a PDF into a DXF file of CIRCLE entities. Main unpacks
 * a semicolon-separated argument, extracts the page's content stream, and passes it to
 * processDataACircles. That method first asks getTubeRadius for the most common circle size, then
 * finds each circle path ("m" followed by "c" curve lines), scales and centers the results and
 * applies orientation and flips. writeDXF then emits them. Numbers are parsed through sdbl so
 * either decimal separator works under any culture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
namespace TubeProUI.QuickPdf
{
    public static class QuickPdf
    {
        /// <summary>
        /// arg fields by position: 0 source PDF, 1 output DXF path, 2 page number, 3 target tube
        /// diameter, 4 orientation (0 or other), 5 vertical flip, 6 horizontal flip. Flags are true
        /// only when exactly "1".
        /// </summary>
        public static void Main(string arg)
        {
            try
            {
                string[] data = arg.Split(';');
                string key = "QUICKPDF_LICENSE_KEY_PLACEHOLDER";
                QuickPDFAX0716.PDFLibrary PDF = new QuickPDFAX0716.PDFLibrary();
                // The library is unlocked before any extraction call is made.
                PDF.UnlockKey(key);
                // The returned text is the page's drawing operators, which the parsers split into
                // lines.
                string fileData = PDF.ExtractFilePageContent(data[0], "", Convert.ToInt32(data[2]));
                // This value is passed on as the target tube diameter that all coordinates are
                // scaled to.
                float scale = sdbl(data[3]);

                List<tube> r = processDataACircles(fileData, Convert.ToInt16(data[4]), scale,
                    data[5] == "1" ? true : false, data[6] == "1" ? true : false);

                // The DXF file is created only when at least one circle was found.
                if (r.Count > 0)
                {
                    writeDXF(data[1], r);
                }
            }
            catch (Exception ex)
            {
                // Any failure is written to a text file under the user's Personal folder, holding
                // the full command line and the exception message.
                File.WriteAllText(
                    Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                        "SampleCo.T6\\Applications\\PDFError.txt"), Environment.CommandLine + " \r\n" + ex.Message);
            }
        }

        /// <summary>
        /// One output circle: center X, Y and radius, already scaled to drawing units.
        /// </summary>
        private class tube
        {
            public double X;
            public double Y;
            public double R;
        }
        /// <summary>
        /// Holds a curve endpoint; it is declared here as a class so the parsers can update a
        /// reused array of them in place.
        /// </summary>
        private class PointF
        {
            public float X;
            public float Y;
        }
        /// <summary>
        /// Writes a minimal DXF containing only an ENTITIES section. Each circle uses group codes 8
        /// (layer "0"), 10, 20 and 30 (center X, Y and a Z of 0.0) and 40 (radius).
        /// </summary>
        private static void writeDXF(string file, List<tube> tubes)
        {
            using (TextWriter tw = File.CreateText(file))
            {
                tw.WriteLine("0");
                tw.WriteLine("SECTION");
                tw.WriteLine("2");
                tw.WriteLine("ENTITIES");
                foreach (var tube in tubes)
                {
                    tw.WriteLine("0");
                    tw.WriteLine("CIRCLE");
                    tw.WriteLine("8");
                    tw.WriteLine("0");
                    tw.WriteLine("10");
                    // ToString follows the current culture, so a decimal comma is turned into the
                    // dot that DXF expects.
                    tw.WriteLine(
                        (tube.X)
                        .ToString().Replace(',', '.'));
                    tw.WriteLine("20");
                    tw.WriteLine(
                        (tube.Y)
                        .ToString().Replace(',', '.'));
                    tw.WriteLine("30");
                    tw.WriteLine("0.0");
                    tw.WriteLine("40");
                    tw.WriteLine((tube.R)
                        .ToString().Replace(',', '.'));
                }
                tw.WriteLine("0");
                tw.WriteLine("ENDSEC");
                tw.WriteLine("0");
                tw.WriteLine("EOF");
            }

        }

        /// <summary>
        /// Returns circles scaled so each tube's diameter becomes tOD, centered on the middle of
        /// the detected start points, or null when none are found.
        /// </summary>
        static List<tube> processDataACircles(string sData, int ori, double tOD, bool flipVert, bool flipHorz)
        {
            List<tube> ret = new List<tube>();

            PointF[] ps = new PointF[3];
            ps[0] = new PointF();
            ps[1] = new PointF();
            ps[2] = new PointF();
            double curX, curY;

            double tubeRadius = getTubeRadius(sData);
            // The expression reduces to tOD / (2 × tubeRadius). Example: tOD 1.0 and tubeRadius 10
            // give 0.05, so a radius of 10 units becomes 0.5, half the target diameter.
            double sclFctr = tOD / 2 / tubeRadius * 2 / 2;

            string[] parts, parts2;

            double Y1 = 0;

            bool getIt;
            double prevX = 0;
            double prevY = 0;

            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;


            parts = Regex.Split(sData, "\n");
            // A trailing '\r' on parts[0] marks CRLF content, which is then split on "\r\n". The
            // EndsWith checks below depend on each line ending directly in " c" or " m".
            if (parts[0].EndsWith("\r"))
            {
                parts = Regex.Split(sData, "\r\n");
            }

            // Starts at 1 because each line is checked together with the line before it.
            for (int i = 1; i < parts.Length; i++)
            {
                // A move-to line directly followed by a curve line marks the start of a circle
                // path.
                if (parts[i].EndsWith(" c") && parts[i - 1].EndsWith(" m"))
                {
                    parts2 = parts[i - 1].Split(' ');
                    // A move-to line with more than five tokens carries leading operands, so the
                    // point is taken from tokens 5 and 6; otherwise it is the first two tokens.
                    if (parts2.Length > 5)
                    {
                        curX = sdbl(parts2[5]);
                        curY = sdbl(parts2[6]);
                    }
                    else
                    {
                        curX = sdbl(parts2[0]);
                        curY = sdbl(parts2[1]);
                    }

                    getIt = false;
                    // A start point equal to the previous one, or at the origin, is not output and
                    // does not widen the bounding box.
                    if ((prevX == curX && prevY == curY) || (curX == 0 && curY == 0))
                    {
                        getIt = true;
                    }
                    else
                    {
                        // Reads the endpoints (tokens 4 and 5) of the next three curve lines; if
                        // any of them is not a curve, the circle is not output.
                        for (int j = 0; j < 3; j++)
                        {
                            if (parts[i + j].EndsWith(" c"))
                            {
                                parts2 = parts[i + j].Split(' ');
                                ps[j].X = sdbl(parts2[4]);
                                ps[j].Y = sdbl(parts2[5]);
                            }
                            else
                            {
                                getIt = true;
                            }
                        }

                        // The bounding box uses raw start points, before scaling, and its middle
                        // becomes the centering origin later.
                        if (curX < minX) { minX = curX; }
                        if (curX > maxX) { maxX = curX; }

                        if (curY < minY) { minY = curY; }
                        if (curY > maxY) { maxY = curY; }
                    }

                    if (!getIt)
                    {
                        // The vertical distance between the first two curve endpoints is the
                        // radius estimate; it is subtracted from the start X to shift the point
                        // left by that amount.
                        Y1 = Math.Abs(ps[1].Y - ps[0].Y);
                        if (Y1 != 0)
                        {
                            tube t = new tube();
                            t.R = tubeRadius * sclFctr;

                            // Orientation 0 keeps X and negates Y; any other value swaps the axes,
                            // putting the source Y on X.
                            if (ori == 0)
                            {
                                t.X = (curX - Y1) * sclFctr;
                                t.Y = -curY * sclFctr;

                            }
                            else
                            {
                                t.X = curY * sclFctr;
                                t.Y = (curX - Y1) * sclFctr;

                            }

                            ret.Add(t);
                        }
                    }
                    prevX = curX;
                    prevY = curY;
                }
            }

            // Middle of the start-point bounding box, in unscaled units; it is multiplied by
            // sclFctr where it is applied.
            double centerX = minX + (((maxX - minX) / 2));
            double centerY = minY + (((maxY - minY) / 2));

            // Second pass: each circle is shifted so the box middle becomes the origin, mirrored
            // when a flip flag is set, with the axes chosen to match the orientation.
            if (ret.Count > 0)
            {
                for (int j = 0; j < ret.Count; j++)
                {
                    if (ori == 0)
                    {
                        if (flipHorz)
                        {
                            ret[j].X = -ret[j].X + centerX * sclFctr;
                        }
                        else
                        {
                            ret[j].X = ret[j].X - centerX * sclFctr;
                        }

                        if (flipVert)
                        {
                            ret[j].Y = ret[j].Y + (centerY * sclFctr);
                        }
                        else
                        {
                            ret[j].Y = (-centerY * sclFctr) + Math.Abs(ret[j].Y);
                        }
                    }
                    else
                    {
                        if (flipHorz)
                        {
                            ret[j].X = -ret[j].X + centerY * sclFctr;
                        }
                        else
                        {
                            ret[j].X = ret[j].X - centerY * sclFctr;
                        }

                        if (flipVert)
                        {
                            ret[j].Y = (centerX * sclFctr) - ret[j].Y;
                        }
                        else
                        {
                            ret[j].Y = ret[j].Y - (centerX * sclFctr);
                        }
                    }
                }

                return ret;

            }
            else
            {
                // An empty result is returned as null, not as an empty list.
                return null;
            }

        }

        /// <summary>
        /// Estimates the dominant circle radius from the vertical spacing of the first two curve
        /// endpoints in each circle path. Any exception, such as running past the last line, makes
        /// it return 0.
        /// </summary>
        private static float getTubeRadius(string sData)
        {
            List<tube> ret = new List<tube>();

            PointF[] ps = new PointF[3];
            ps[0] = new PointF();
            ps[1] = new PointF();
            ps[2] = new PointF();
            float ret1 = 0;

            string[] parts, parts2;
            float r;
            List<RadiusCounter> np = new List<RadiusCounter>();
            int npCount = -1;

            try
            {
                parts = Regex.Split(sData, "\n");
                if (parts[0].EndsWith("\r"))
                {
                    parts = Regex.Split(sData, "\r\n");
                }

                // Steps four lines at a time, so only paths that fall on that stride are sampled.
                for (int i = 1; i < parts.Length; i = i + 4)
                {
                    if (parts[i].EndsWith(" c") && parts[i - 1].EndsWith(" m"))
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            if (parts[i + j].EndsWith(" c"))
                            {
                                parts2 = parts[i + j].Split(' ');
                                ps[j].X = sdbl(parts2[4]);
                                ps[j].Y = sdbl(parts2[5]);
                            }
                        }

                        // Each sample is grouped by mAddRadius; npCount tracks the index of the
                        // last group.
                        r = Math.Abs(ps[1].Y - ps[0].Y);
                        mAddRadius(ref np, npCount, r);
                        npCount = np.Count - 1;

                    }
                }

                // The group with the highest count wins; on a tie the earlier group is kept,
                // because the comparison is strictly greater.
                int lp = 0;
                for (int i = 0; i < np.Count; i++)
                {
                    if (np[i].count > lp)
                    {
                        lp = np[i].count;
                        ret1 = np[i].r;
                    }
                }
                return ret1;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts r into the first group whose radius R satisfies 0.9R ≤ r ≤ R, or starts a new
        /// group. Example: for a group at 10, a sample of 9.5 counts toward it, while 10.2 starts a
        /// new group at 10.2. When cnt is -1, the list is replaced with a single new group.
        /// </summary>
        static void mAddRadius(ref List<RadiusCounter> ra, int cnt, float r)
        {
            bool found = false;

            if (cnt == -1)
            {
                cnt = 0;
                ra = new List<RadiusCounter>();
                ra.Add(new RadiusCounter());
                ra[cnt].r = r;
                ra[cnt].count = 1;
            }
            else
            {
                for (int i = 0; i <= cnt; i++)
                {
                    if ((r >= (ra[i].r * 0.9)) && (r <= ra[i].r))
                    {
                        ra[i].count = ra[i].count + 1;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    cnt = cnt + 1;
                    ra.Add(new RadiusCounter());
                    ra[cnt].r = r;
                    ra[cnt].count = 1;
                }
            }
        }

        /// <summary>
        /// One radius group: the first radius seen for it and how many samples fell into it.
        /// </summary>
        private class RadiusCounter
        {
            public float r;
            public int count;
        }

        /// <summary>
        /// Parsing uses the current culture, matching the separator that sdbl inserts.
        /// </summary>
        static private bool IsNumeric(string value)
        {
            try
            {
                double d;
                return double.TryParse(value, out d);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// replace . , with , . in deci number based in culture info
        /// </summary>
        static private float sdbl(string value)
        {
            try
            {
                // Both separators become the culture's decimal separator. Example: under a culture
                // that uses a comma, "12.5" becomes "12,5" and is parsed as 12.5. Text that still
                // fails to parse returns 0.
                value = value.Replace(",", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                value = value.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                if (IsNumeric(value))
                {
                    return Convert.ToSingle(value);
                }
                else return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
