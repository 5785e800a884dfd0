/*
 * Project-level inspection record whose descriptive fields are custom properties and whose tube
 * counts and change flags are gathered from data sources in every layout section. Each section
 * keeps one data source per inspection, and every aggregate finds this inspection's entry by
 * passing InspectionName to Layout.InspectionIndex, so renaming the inspection changes which entry
 * is used. The properties are created in the constructor and persisted through BaseProperties.
 */
using System;
using System.IO;

namespace TubeProUI.DataSources
{
    public class Inspection : GUI.BaseObject
    {
        /// <summary>
        /// Owning project that supplies the layout and its sections; it is cleared on Dispose,
        /// after which the section-based members can no longer reach any section.
        /// </summary>
        private Project _project;

        private int numInspected;

        #region BaseObject members

        public override void Dispose()
        {
            _project = null;
            base.Dispose();
        }

        #endregion BaseObject members

        /// <summary>
        /// Asks each section's data source for this inspection to recompute its own count; the
        /// inspection-level totals below add up those per-section values.
        /// </summary>
        public void CalculateNumberInspected()
        {
            foreach (RENREDOR.TubePro.Classes.Section section in _project.Layout.Sections)
                section.DataSources[_project.Layout.InspectionIndex(InspectionName)].CalculateNumberInspected();
        }

        /// <summary>
        /// Write-only switch that is pushed to this inspection's data source in every section.
        /// </summary>
        public bool ReturnCalculatedNumberInspected
        {
            set
            {
                foreach (RENREDOR.TubePro.Classes.Section section in _project.Layout.Sections)
                    section.DataSources[_project.Layout.InspectionIndex(InspectionName)].ReturnCalculatedNumberInspected = value;
            }
        }

        /// <summary>
        /// Sum of inspected tubes over all sections, e.g. sections holding 10 and 5 give 15; any
        /// exception yields 0 rather than a partial sum.
        /// </summary>
        public int NumInspectedTubes
        {
            get
            {
                try
                {
                    int sum = 0;

                    foreach(var s in _project.Layout.Sections)
                    {
                        sum += s.DataSources[_project.Layout.InspectionIndex(InspectionName)].NumInspectedTubes;
                    }

                    return sum;
                }
                catch
                {
                    return 0;
                }

            }
        }

        /// <summary>
        /// The same summation for tubes with defects, with the same all-or-zero exception handling.
        /// </summary>
        public int NumInspectedTubesWithDefects
        {
            get
            {
                try
                {
                    int sum = 0;

                    foreach (var s in _project.Layout.Sections)
                    {
                        var x = s.DataSources[_project.Layout.InspectionIndex(InspectionName)].NumInspectedTubes;
                        sum += s.DataSources[_project.Layout.InspectionIndex(InspectionName)].NumInspectedTubesWithDefects;
                    }

                    return sum;
                }
                catch
                {
                    return 0;
                }

            }
        }

        #region constructors

        public Inspection(Project p) : base()
        {
            _project = p;

            initProperties();
        }

        #endregion constructors

        #region private functions

        /// <summary>
        /// Creates the reserved category and fields shown for an inspection; the two totals
        /// properties are hidden and use the dedicated inspection-total property types.
        /// </summary>
        private void initProperties()
        {
            BaseProperties.Owner = this;
            GUI.CustomProperty p = BaseProperties.AddCustomProperty("Inspection", GUI.CustomProperty.PropertyType.Category);
            p.Reserved = true;

            p = BaseProperties.AddCustomProperty("Name", GUI.CustomProperty.PropertyType.Text);
            p.Hidden = true;
            p.Reserved = true;


            p = BaseProperties.AddCustomProperty("Inspection Name", GUI.CustomProperty.PropertyType.Text);
            p.Reserved = true;

            p = BaseProperties.AddCustomProperty("Inspection Date", GUI.CustomProperty.PropertyType.Date);
            p.Reserved = true;
            // Defaults the date to today's long date string, formatted by the current culture.
            p.Value = DateTime.Today.ToLongDateString();

            p = BaseProperties.AddCustomProperty("Inspection Company", GUI.CustomProperty.PropertyType.Text);
            p = BaseProperties.AddCustomProperty("Reference Number", GUI.CustomProperty.PropertyType.Text);
            p = BaseProperties.AddCustomProperty("P.O Number", GUI.CustomProperty.PropertyType.Text);
            p = BaseProperties.AddCustomProperty("Project Filename", GUI.CustomProperty.PropertyType.Text);
            p = BaseProperties.AddCustomProperty("Total Inspected Length", GUI.CustomProperty.PropertyType.InspectionTubesInspectedLength);
            p.Visible = false;
            p = BaseProperties.AddCustomProperty("Total Tubes Tested", GUI.CustomProperty.PropertyType.InspectionTubesInspected);
            p.Visible = false;

        }

        #endregion private functions

        #region publicly accessable properties

        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Get or Set the inspection name
        /// </summary>
        public string InspectionName
        {
            get
            {
                // This property is also the key that every section-based member uses to find this
                // inspection's data sources.
                return BaseProperties.CustomProperty("Inspection Name", true).Value;
            }
            set
            {
                BaseProperties.CustomProperty("Inspection Name", true).Value = value;
            }
        }

        /// <summary>
        /// Set the data changed flag for all datasources in this inspection
        /// </summary>
        public bool DataChanged
        {
            // True as soon as any section's data source for this inspection reports a change;
            // false when there are no sections.
            get
            {
                foreach (RENREDOR.TubePro.Classes.Section section in _project.Layout.Sections)
                {
                    if (section.DataSources[_project.Layout.InspectionIndex(InspectionName)].DataChanged)
                    {
                        return true;
                    }
                }
                return false;
            }
            set
            {
                // The setter applies the same flag to every section's data source for this
                // inspection.
                foreach (RENREDOR.TubePro.Classes.Section section in _project.Layout.Sections)
                    section.DataSources[_project.Layout.InspectionIndex(InspectionName)].DataChanged = value;
            }
        }

        #endregion publicly accessable properties

        #region read\write functions

        /// <summary>
        /// After loading, adds either totals property that the loaded set lacks, so both are always
        /// present afterwards; any read error is swallowed, leaving whatever was loaded so far.
        /// </summary>
        public override void ReadFromFile(BinaryReader file)
        {
            try
            {
                BaseProperties.ReadFromFile(file);

                if (!BaseProperties.CustomPropertyExists("Total Tubes Tested"))
                {
                    var cp = BaseProperties.AddCustomProperty("Total Tubes Tested", GUI.CustomProperty.PropertyType.InspectionTubesInspected);
                    cp.Visible = false;
                }
                if (!BaseProperties.CustomPropertyExists("Total Inspected Length"))
                {
                    var cp = BaseProperties.AddCustomProperty("Total Inspected Length", GUI.CustomProperty.PropertyType.InspectionTubesInspectedLength);
                    cp.Visible = false;
                }
            }
            catch
            {

            }
        }

        public override void WriteToFile(BinaryWriter file)
        {
            // Writes with both flags false; WriteToReportFile below writes in exactly the same
            // way.
            BaseProperties.WriteToFile(file, false, false);
        }

        public void WriteToReportFile(BinaryWriter file)
        {
            BaseProperties.WriteToFile(file, false, false);
        }

        #endregion read\write functions
    }
}
