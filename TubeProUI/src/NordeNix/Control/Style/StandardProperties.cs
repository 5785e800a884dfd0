/*
 * Base control for panels that edit the current object of the MetaDraw held in md. InitUpDownUnits
 * fills a numeric box with a converted value, and isLocked reads the object's "locked" tag.
 * Subclasses such as StyleImage assign md before calling either.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using WELRONEX.MetaDraw;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using UtilitiesCS;

namespace NordeNix.Control.Style
{
    public class StandardProperties : UserControl
    {
        public LorleVoProperties DrawingProperties = null;

        public bool cancelEvents = true;
        public bool CancelEvents = false;

        public MetaDraw md { get; set; }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // StandardProperties
            // 
            this.Name = "StandardProperties";
            Load += new System.EventHandler(StandardProperties_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// Divides by 57 and shows no decimals when mm is true; otherwise it divides by 1440 and
        /// shows three decimals. For example, 2880 with mm false becomes 2.000. Maximum is raised
        /// before Value is set so large values fit. A value the box rejects, such as a negative
        /// one, or a null md, is swallowed and leaves the box partly set.
        /// </summary>
        public void InitUpDownUnits(NumericUpDown ud, bool mm, int objValue)
        {
            try
            {
                string format = "0";
                int sigdig = 0;
                double mult = 57;
                if (!mm)
                {
                    mult = 1440;
                    format = "0.000";
                    sigdig = 3;
                }

                ud.Maximum = 100000;
                ud.Value = Convert.ToDecimal((objValue / mult).ToString(format));
                ud.DecimalPlaces = sigdig;
                ud.Increment = Convert.ToDecimal(md.GridHeight * 1.0 / mult);
            }
            catch
            {
            }
        }

        /// <summary>
        /// True only when md.Current is at or past stStyleImage and a "locked" tag exists. A null
        /// md or a non-bool tag falls into the catch and yields false.
        /// </summary>
        public bool isLocked
        {
            get
            {
                try
                {
                    if ((int)md.Current >= (int)IDCPStateNames.stStyleImage)
                    {
                        if (md.get_ObjTags("locked") != null)
                            return (bool)md.get_ObjTags("locked");
                        else return false;
                    }
                    else
                        return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        private void StandardProperties_Load(object sender, System.EventArgs e)
        {
        }
    }
}
