/*
 * Shows the share of plugged tubes in a project's layout as a coloured indicator image for
 * reports. The constructor keeps the owning project and registers reserved properties, two of them
 * hidden. GeneratePageImages reads the layout's tube count and the classifying legend's "Plugged"
 * counter. It scales their ratio and picks one of five bitmap resources. The project reference
 * must stay set until Dispose clears it.
 */
using System;

using TubeProUI;
using GUI.Reporting;
using RENREDOR.Classes.Objects.Static;

namespace GUI
{
    public class HealthDiagram : BaseObject 
    {
        /// <summary>
        /// Source of both counts. Once Dispose has cleared it, GeneratePageImages throws inside its
        /// try before releasing anything, so the existing images stay as they were.
        /// </summary>
        private Project _project;

        public override string Type
        {
            get
            {
                return "Plugged Tube Ratio Diagram";
            }
        }
        
        public override void Dispose()
        {
            try
            {
                _project = null;
            }
            catch { }

            base.Dispose();
        }
        
        public HealthDiagram(Project owner) 
        {
            _project = owner;
            this.BaseProperties.Owner = this;

            CustomProperty c1 = this.BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
            c1.Reserved = true;
            c1.Value = "Plugged Tube Ratio Diagram";
            c1.Caption = c1.Value;            

            this.BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text).Reserved = true;
            this.BaseProperties.AddCustomProperty("Description", CustomProperty.PropertyType.Text).Reserved = true;
            // Filename and _Folder are marked hidden as well as reserved, unlike Name and
            // Description.
            CustomProperty p1 = this.BaseProperties.AddCustomProperty("Filename", CustomProperty.PropertyType.Text);
            p1.Reserved = true;
            p1.Hidden = true;
            CustomProperty p2 = this.BaseProperties.AddCustomProperty("_Folder", CustomProperty.PropertyType.Text);
            p2.Reserved = true;
            p2.Hidden = true;
        }
        
        /// <summary>
        /// Generate a copy of this Diagrams current visual state and store 
        /// it in the PageImages property so it can be put into a report.
        /// </summary>
        public override void GeneratePageImages(bool skipGraphics = false)
        {
            try
            {
                if (!ReportImageUpToDate)
                {
                    int tubeCount = this._project.Layout.TubeCount;
                    // Floating-point division keeps the fraction, so a tube count of 25 gives 2.5
                    // and only a count of 0 gives 0.
                    double temp = tubeCount / 10.0;
                    // Dividing by a tenth of the tube count gives ten times the plugged share.
                    // With 100 tubes and 6 plugged, temp is 10 and ratio is 0.6, so the thresholds
                    // 0.5, 0.7 and 0.9 below fall at 5 %, 7 % and 9 % plugged.
                    double ratio = Convert.ToInt32(this._project.ClassifyingLegend.GetCounterValue("Plugged", false)) / temp;
                    
                    // Old images are released only after both counts have been read, so a failed
                    // read keeps the previous image.
                    DisposePageImages();
                    // The zero check comes before any ratio test. With no tubes, temp is 0 and the
                    // double division yields infinity or NaN rather than an exception, so the
                    // blank image is chosen instead.
                    if (tubeCount == 0)
                    {
                        PageImages.Add(new PageImage(1, this, TubeProUI.Properties.Resources.htlblank));
                    }
                    else if (ratio < 0.5)
                    {
                        PageImages.Add(new PageImage(1, this, TubeProUI.Properties.Resources.htlgreen));
                    }
                    else if (ratio < 0.7)
                    {
                        PageImages.Add(new PageImage(1, this, TubeProUI.Properties.Resources.htlyellow));
                    }
                    else if (ratio < 0.9)
                    {
                        PageImages.Add(new PageImage(1, this, TubeProUI.Properties.Resources.htlorange));
                    }
                    else
                    {
                        // Ratios of 0.9 and above, that is 9 % plugged or more, get the red image.
                        PageImages.Add(new PageImage(1, this, TubeProUI.Properties.Resources.htlred));
                    }
                    ReportImageWasUpdated = true;
                    ReportImageUpToDate = true;
                }
            }
            catch { }
        }
        #region Properties

        public override bool ReportImageUpToDate
        {
            get
            {
                try
                {
                    // Every read reports stale, so the check in GeneratePageImages always passes
                    // and the image is rebuilt on each call. The setter still forwards the value
                    // to the base class.
                    return false;
                }
                catch { return false;}
            }
            set { base.ReportImageUpToDate = value; }
        }
        #endregion
    }
}
