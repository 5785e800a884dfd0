/*
 * A thin ruler control that paints tick lines and unit labels across its width in inches,
 * centimetres or millimetres. All drawing happens in the Paint handler. It reads the public
 * UnitType field and the paper's left and right bounds in twips, and maps twip positions to
 * pixels, starting OffsetLeft pixels from the left edge. InitializeComponent hooks up that handler
 * and sets the default size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace TubeProUI.DataSources.Forms.Controls
{
    public class HorizontalGridRuler : UserControl
    {
        public enum Units : int { IN = 0, CM = 1, MM = 2 };
        public Units UnitType = Units.IN;

        /// <summary>
        /// Twip positions of the paper edges; their difference is the span mapped onto paperRightX
        /// pixels when painting.
        /// </summary>
        double paperLeftTwipsReportValue = 0;
        double paperRightTwipsReportValue = 0;
        int paperLeftX = 0;
        int paperRightX = 0;

        int mouseX = 0;

        public bool DrawSelected = false;
        int selX1 = 0;
        int selX2 = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pixel position of the first tick; every tick and label is shifted right by this amount.
        /// </summary>
        private double OffsetLeft = 100;

        public HorizontalGridRuler()
        {
            InitializeComponent();
        }

        private void HorizontalGridRuler_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                double f = 1.0; //Conversion Factor

                int g = 1;       //Grand Increments
                int h = 1;       //Increments
                string sFormat = "0.00";

                // Each unit sets g, the twip step of the loop, and h, the twip step between
                // labels, with tick lines at multiples of h / 2. For inches g = 1440 / 8 = 180, so
                // lines fall every 720 twips and labels every 1440, where f * 1440 formats as "1".
                if (this.UnitType == Units.CM)
                {
                    h = 570;
                    f = 0.0017543859779834747d;
                    g = h / 10;
                    sFormat = "0.00";
                }
                else if (this.UnitType == Units.MM)
                {
                    f = 0.017543859779834747d;
                    g = 57;
                    h = 570;
                    sFormat = "0";
                }
                else if (this.UnitType == Units.IN)
                {
                    f = 0.0006944488185074889d;
                    h = 1440;
                    g = h / 8;
                    sFormat = "0";
                }

                int na = 6;         //Maximum increment bar height, the rest are scaled to this
                // The reference line lies 6 pixels above the control's bottom edge.
                int nb = this.Height - na;    //Y coordinate of reference line;  

                double ntwips = paperRightTwipsReportValue - paperLeftTwipsReportValue;
                double width = paperRightX;

                // For example, 1440 twips over 96 pixels with g = 180 gives 1/15 pixel per twip,
                // sp = 12 pixels per step and nS = 8 steps.
                double ratePixelsPerTwip = width / ntwips;
                double sp = g * ratePixelsPerTwip;
                int nS = (int)(width / sp);

                double nOS = OffsetLeft;

                // By using a using statement, we ensure that any resources are disposed correctly
                using (Font DrawFont = new Font("Segoe UI", 8))
                {
                    //Draw incremental line
                    double number = 0;

                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;

                    for (int i = 0; i <= nS; i++)
                    {
                        number = paperLeftTwipsReportValue + (g * i);
                        // Rounding snaps the value to a multiple of g, so the modulo tests below
                        // can reach exactly zero.
                        number = Math.Round(number / g) * g;
                        int posX = (int)(i * sp) + (int)nOS;

                        if (number % (h) == 0)
                        {
                            e.Graphics.DrawString((f * number).ToString(sFormat), DrawFont, Brushes.DodgerBlue, new Point(posX, 0), stringFormat);
                        }

                        //Draw mini lines
                        if (number % (h / 2) == 0)
                        {
                            // Each tick runs up one third of the reference line's height; with a
                            // 20-pixel control, nb = 14 and the line spans y 14 to 10.
                            e.Graphics.DrawLine(Pens.DarkGray, new Point(posX, nb), new Point(posX, nb - nb / 3));
                        }
                    }

                    number = Math.Round(paperLeftTwipsReportValue / g) * g;
                    number = Math.Round(paperRightTwipsReportValue / g) * g;
                }
            }
            catch (Exception)
            { }
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "HorizontalGridRuler";
            this.Size = new System.Drawing.Size(1018, 20);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.HorizontalGridRuler_Paint);
            this.ResumeLayout(false);
        }
    }//end of Class
}
