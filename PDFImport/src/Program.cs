/*
 * Converts circles drawn on one PDF page into a DXF file of CIRCLE entities. Main pulls the page's
 * raw content stream through the PDF library. processDataACircles scans that stream for a moveto
 * line followed by curveto lines, sizes every circle from the most common radius that
 * getTubeRadius and mAddRadius find, then recentres the centres and can flip them. writeDXF writes
 * the result, and sdbl reads each text field as a number whatever decimal separator the current
 * culture uses. Any exception ends the run by writing the command line and the message to an error
 * text file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace PDFImport
{
    class Program
    {
        /// <summary>
        /// One output circle: centre X, Y and radius R, already multiplied by the scale.
        /// </summary>
        private class tube
        {
            public double X;
            public double Y;
            public double R;
        }

        private class PointF
        {
            public float X;
            public float Y;
        }

        /// <summary>
        /// A radius bucket: r is the radius that opened it and count is how many radii fell into
        /// its band.
        /// </summary>
        private class RadiusCounter
        {
            public float r;
            public int count;
        }

        static void Main(string[] args)
            {
            try
                {
                string key = "YOUR_QUICKPDF_LICENSE_KEY";
                QuickPDFAX0716.PDFLibrary doc = new QuickPDFAX0716.PDFLibrary();
                doc.UnlockKey(key);

                // Arguments by position: 0 source PDF, 1 output DXF, 2 page number, 3 tube outer
                // diameter, 4 orientation, 5 vertical flip, 6 horizontal flip. Each flip is on
                // only when its argument is exactly "1".
                string page_no = args[2];
		        string sData = doc.ExtractFilePageContent(args[0], "", Convert.ToInt32(page_no));

                float tOD = sdbl(args[3]);
                // Zero keeps the page axes, and any other value makes processDataACircles swap X
                // and Y.
                int Ori = Convert.ToInt16(args[4]);

                List<tube> tubes = processDataACircles(sData, Ori, tOD, args[5] == "1", args[6] == "1");

                // processDataACircles returns null when it finds no circle, and then no DXF file
                // is created.
                if (tubes != null && tubes.Count > 0)
                    writeDXF(args[1], tubes);
                }
            catch(Exception ex) 
                {
                // The error file holds the full command line and the message, and each failure
                // overwrites it.
                File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MELREMEX.T5", "Applications", "PDFError.txt"), Environment.CommandLine + " \r\n" + ex.Message);
                } 
            }

        /// <summary>
        /// Writes a minimal DXF with only an ENTITIES section. Each circle gets group 8 with layer
        /// "0", 10 and 20 for the centre, 30 for a zero elevation and 40 for the radius, and every
        /// code and value goes on its own line.
        /// </summary>
        static void writeDXF(string file, List<tube> tubes)
            {
            using(TextWriter tw = File.CreateText(file))
                {
                tw.WriteLine("0");
                tw.WriteLine("SECTION");
                tw.WriteLine("2");
                tw.WriteLine("ENTITIES");


                foreach (tube t in tubes)
                    {
                    tw.WriteLine("0");
                    tw.WriteLine("CIRCLE");
                    tw.WriteLine("8");
                    tw.WriteLine("0");
                    tw.WriteLine("10");
                    // ToString follows the current culture, so a decimal comma is turned into the
                    // point that DXF readers expect.
                    tw.WriteLine(t.X.ToString().Replace(',', '.'));
                    tw.WriteLine("20");
                    tw.WriteLine(t.Y.ToString().Replace(',', '.'));
                    tw.WriteLine("30");
                    tw.WriteLine("0.0");
                    tw.WriteLine("40");
                    tw.WriteLine(t.R.ToString().Replace(',', '.'));
                    }

                tw.WriteLine("0");
                tw.WriteLine("ENDSEC");
                tw.WriteLine("0");
                tw.WriteLine("EOF");

                }
            }

        /// <summary>
        /// Finds each circle as a moveto line followed directly by curveto lines. The start point
        /// and the Y gap between the ends of the first two curves place the centre, while every
        /// radius is set to tOD / 2.
        /// </summary>
        static List<tube> processDataACircles(string sData, int ori, double tOD,bool flipVert,bool flipHorz)
            {
            List<tube> tubes = new List<tube>();
            PointF[] pt = new PointF[3];
            pt[0] = new PointF();
            pt[1] = new PointF();
            pt[2] = new PointF();
                

            double R;
            double minX = Double.MaxValue, maxX = Double.MinValue;
            double minY = Double.MaxValue, maxY = Double.MinValue;
            string[] spl, lines;
            double testX = 0, testY = 0;
            bool test;

            double prevX = 0, prevY = 0;

            var rr = getTubeRadius(sData);
            R = rr;
            // This equals tOD / (2 * rr): with tOD 20 and rr 5, 20 / 2 / 5 * 2 / 2 = 2, so each
            // radius rr * scale becomes 10, half the diameter.
            double scale = tOD / 2 / rr*2 / 2;

            lines = Regex.Split(sData, "\n");
            // Content with CRLF endings is split again on the pair, so no line keeps a trailing
            // carriage return.
            if (lines[0].EndsWith("\r"))
                lines = Regex.Split(sData, "\r\n");

            for (int i = 1; i < lines.Length; i++)
                {
                if (lines[i].EndsWith(" c") && lines[i - 1].EndsWith(" m"))
                    {
                    spl = lines[i - 1].Split(' ');

                    // A longer moveto line holds the point in fields 5 and 6, and a short one
                    // holds it in fields 0 and 1.
                    if (spl.Length > 5)
                        {
                        testX = sdbl(spl[5]);
                        testY = sdbl(spl[6]);
                        } else
                        {
                        testX = sdbl(spl[0]);
                        testY = sdbl(spl[1]);
                        }

                    test = false;
                    
                    // A start equal to the previous pair's start, or one at the origin, is skipped
                    // and kept out of the bounds.
                    if (prevX == testX && prevY == testY || (testX == 0 && testY == 0))
                        test = true;    // NEDĖT
                    else
                        {
                        // Circle
                        for (int j = 0; j < 3; j++)
                            {
                            if (lines[i + j].EndsWith(" c"))
                                {
                                spl = lines[i + j].Split(' ');
                                // Fields 4 and 5 of a curveto line are its end point.
                                pt[j].X = sdbl(spl[4]);
                                pt[j].Y = sdbl(spl[5]);
                                }
                            else
                                {
                                test = true;
                                } // Apskritimo taškai
                           }

                        // The bounds cover the start point of every pair that is not skipped, even
                        // one dropped later because a following line is not a curve.
                        if (testX < minX)
                            minX = testX;

                        if (testX > maxX)
                            maxX = testX;

                        if (testY < minY)
                            minY = testY;

                        if (testY > maxY)
                            maxY = testY;

                    }

                    if (!test)
                        {
                        // The start is taken to lie R to the right of the centre. For example,
                        // start (30, 40) with the first two curve ends at Y 45 and 40 gives R 5
                        // and a centre X of 25.
                        R = Math.Abs(pt[1].Y - pt[0].Y);
                        
                        if (R != 0)
                            {
                            var circle = new tube();

                            circle.R = rr * scale;
                            // Įdedam apskritimą
                            if (ori == 0)
                                {
                                circle.X = (testX - R) * scale;
                                // Y is negated here, and unless flipVert is set the recentring
                                // below uses its absolute value.
                                circle.Y = (-testY) * scale;
                                }
                            else
                                {
                                // With the axes swapped, page Y becomes output X and the
                                // R-corrected page X becomes output Y.
                                circle.X =  testY * scale;
                                circle.Y = (testX - R) * scale;
                                }

                            tubes.Add(circle);
                            }
                        }

                    // The previous start is updated for every moveto/curveto pair, skipped ones
                    // included, so only back-to-back repeats are caught.
                    prevX = testX;
                    prevY = testY;
                    }
                
                }

            // These are midpoints of the start-point bounds in page units, which is why they are
            // multiplied by scale below.
            double CXXX = minX + (maxX - minX) / 2;
            double CYYY = minY + (maxY - minY) / 2;



            if (tubes.Count > 0)
                {
                for (int i = 0; i < tubes.Count; i++)
                    {
                    if (ori == 0)
                        {
                        
                        if(flipHorz)
                            tubes[i].X = -tubes[i].X + (CXXX*scale);
                        else
                            tubes[i].X = tubes[i].X - (CXXX*scale);
                        
                        // With scale 1, testY 40 and CYYY 30, Y starts at -40. Unflipped it
                        // becomes -30 + 40 = 10, and flipped it becomes -40 + 30 = -10.
                        if (flipVert)
                            tubes[i].Y = tubes[i].Y + (CYYY*scale);
                        else
                            tubes[i].Y = -(CYYY*scale) + Math.Abs(tubes[i].Y);

                        }
                    else
                        {
                        // The axes are swapped, so X is centred on the Y midpoint and Y on the X
                        // midpoint.
                        if (flipHorz)
                            tubes[i].X = -tubes[i].X + (CYYY * scale);
                        else
                            tubes[i].X = tubes[i].X - (CYYY * scale);

                        if (flipVert)
                            tubes[i].Y = (CXXX*scale) - tubes[i].Y;
                        else
                            tubes[i].Y = tubes[i].Y - (CXXX * scale);
                        }

                    }

                return tubes;
                }

            return null;
            }



        /// <summary>
        /// Returns the most frequent circle radius in page units. It returns 0 when no radius is
        /// found or when any step throws.
        /// </summary>
        private static float getTubeRadius(string sData)       // Suranda vamzdzio (apskritimo) spinduli
            {
            PointF[] pt = new PointF[3];
            pt[0] = new PointF();
            pt[1] = new PointF();
            pt[2] = new PointF();

            float R=0;
            string[] spl;
            float rr;
            var counter = new List<RadiusCounter>();
            int counterInd = -1;

            try
                {
                spl = Regex.Split(sData, "\n");
                if (spl[0].EndsWith("\r"))
                    spl = Regex.Split(sData, "\r\n");

                for (int i = 1; i < spl.Length; i=i+4)
                    {
                        if (spl[i].EndsWith(" c") && spl[i - 1].EndsWith(" m"))
                        {
                            for (int j = 0; j < 3; j++)
                                {
                                // A line that is not a curve leaves that point as it was for the
                                // previous circle.
                                if (spl[i + j].EndsWith(" c"))
                                    {
                                    var line_spl = spl[i + j].Split(' ');
                                    pt[j].X = sdbl(line_spl[4]);
                                    pt[j].Y = sdbl(line_spl[5]);
                                    }
                                }

                            rr = Math.Abs(pt[1].Y - pt[0].Y);      // Tikrinami tik Y taškai 
                            mAddRadius(ref counter, ref counterInd,rr);

                            }
                    }

                int maxCount = 0;
                for(int i=0;i<counter.Count;i++)
                    {
                    // Strict greater-than keeps the earliest bucket on a tie, and with no buckets
                    // R stays 0.
                    if(counter[i].count > maxCount)
                        {
                        maxCount = counter[i].count;
                        R = counter[i].r;
                        }
                    }

       

                return R;
                }
            catch
                {
                return 0;
                }
            }


        /// <summary>
        /// Sorts radii into buckets. cnt is the index of the last bucket and is -1 before the first
        /// call, which also replaces the list passed in.
        /// </summary>
        private static void mAddRadius(ref List<RadiusCounter> ra,ref int cnt, float r)
            {
            bool f = false;

            if (cnt == -1)
                {
                cnt = 0;
                ra = new List<RadiusCounter>();
                ra.Add(new RadiusCounter());
                ra[cnt].r = r;
                ra[cnt].count = 1;
                return;
                }

            for (int i=0;i<=cnt;i++)
                {
                // A radius joins the first bucket whose r it lies between 90% of and r itself. A
                // bucket of 10 takes 9.5 and 10, but 10.2 opens a new bucket, and a bucket's r
                // never changes.
                if(r >= ra[i].r*0.9 && r<= ra[i].r)
                    {
                    ra[i].count = ra[i].count + 1;
                    f = true;
                    break;
                    }
                }

            if (!f)
                {
                cnt = cnt + 1;
                ra.Add(new RadiusCounter());
                ra[cnt].r = r;
                ra[cnt].count = 1;
                }
            }


        static bool IsNumeric(string value)
            {
            try
                {
                double v;
                // Parses with the current culture, whose separator sdbl has already put in place.
                return double.TryParse(value, out v);
                }
            catch
                {
                return false;
                }
            }

        static float sdbl(string value)
            {
            try
                {
                // Both comma and point become the culture's decimal separator, so "12.5" and
                // "12,5" both give 12.5. Text that still does not parse gives 0.
                value = value.Replace(",", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                value = value.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                if (IsNumeric(value))
                    return Convert.ToSingle(value);

                return 0;
                }
            catch
                {
                return 0;
                }
            }



        }
    }
