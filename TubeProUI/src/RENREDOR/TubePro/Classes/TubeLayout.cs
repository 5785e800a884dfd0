/*
 * Models a tube layout as a list of sections, each holding rows, columns and tubes, along with the
 * inspections recorded against them and the multi-section 2D views that draw them. Populate turns
 * a shape layout into sections: it shifts and scales every visible shape into a tube, groups the
 * tubes into rows and columns, then prunes sections left empty and renumbers the rest. Each
 * inspection's position in Inspections is shared by every tube's per-inspection list and every
 * section's DataSources, so adding, removing and report writing all work by that index. Report
 * header and footer settings live as hidden properties on the layout and are copied to and from
 * section data sources. WriteToFile and ReadFromFile share one binary order: properties, base
 * members, sections, multi-views, then the component.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Drawing;
using DevExpress.XtraBars;
using GUI;
using GUI.Views;
using static GUI.SectionUtilities;
using RENREDOR.Classes.Objects;
using TubeProUI.DataSources;
using TubeProUI;
namespace RENREDOR.TubePro.Classes
{
    /// <summary>
    /// Root object of a layout, saved and loaded as one unit. Sections, Inspections and
    /// MultiView2Ds are public lists that are sometimes replaced outright, as Populate and
    /// ReadFromFile do, so any change to them must keep the inspection-position alignment.
    /// </summary>
    public class TubeLayout : GUI.BaseObject
    {

        #region  Properties

        /// <summary>
        /// English pairs with the "in." unit label and a length multiplier of 1; SI pairs with "mm"
        /// and 25.4.
        /// </summary>
        public enum UnitSetEnum { English, SI };
        /// <summary>
        /// Sections in list order. Sections[0] serves as the template whose extra data sources and
        /// view settings are copied into sections added later.
        /// </summary>
        public List<Section> Sections = new List<Section>();
        /// <summary>
        /// One entry per inspection. A tube's Inspections list and each section's DataSources are
        /// indexed by the same position, so all three must grow and shrink together.
        /// </summary>
        public List<Inspection> Inspections = new List<Inspection>();
        /// <summary>
        /// Typed as BaseObject, but most loops over it cast each entry to MultiView2D, so it should
        /// hold only multi-views.
        /// </summary>
        public List<GUI.BaseObject> MultiView2Ds = new List<GUI.BaseObject>();

        /// <summary>
        /// Counter behind Section.Index in AddSection. It is incremented before use, so the first
        /// section added gets 1; Populate later renumbers the indexes from 0.
        /// </summary>
        public int idxSections = 0;
        private Section _activeSection = null;
        /// <summary>
        /// Counter used for default multi-view names such as "View #3". It rises on every
        /// AddViewMulti2D call, whether or not the view already has a name.
        /// </summary>
        public int idxMultiView2D = 0;
        public double TubeOD = 0.75;

        public TubingComponent Component;

        private bool _geometryChanged = true;

        /// <summary>
        /// Set by the UnitSet setter: 1 for English and 25.4 for SI.
        /// </summary>
        public double lengthMult = 1;

        /// <summary>
        /// Name-to-section map that GetTubeFromShape searches. Populate and LoadSectionCache
        /// rebuild it; after sections change it stays stale until one of them runs.
        /// </summary>
        Dictionary<string, Section> _sectionCatch = new Dictionary<string, Section>();

        private TubeProUI.Project _project;
        public TubeProUI.Project Project
        {
            set { _project = value; }
            get { return _project; }
        }

        private UnitSetEnum _unitSet = UnitSetEnum.English;
        /// <summary>
        /// Changing the unit set converts every data source of every section, but only when the new
        /// value differs from the current one; assigning the same value again only refreshes
        /// lengthMult. The stored value changes after the conversion, and each data source is given
        /// the target unit.
        /// </summary>
        public UnitSetEnum UnitSet
        {
            set
            {
                if (value == UnitSetEnum.English)
                {
                    lengthMult = 1;
                }
                else
                {
                    lengthMult = 25.4;
                }

                if (this._unitSet != value)
                {
                    foreach (Section s in Sections)
                    {
                        foreach (DataSource ds in s.DataSources)
                        {
                            ds.ConvertUnits(value);
                        }
                    }
                }
                this._unitSet = value; ;
            }
            get { return _unitSet; }
        }

        /// <summary>
        /// Short unit label for the current unit set. The setter maps "mm" to SI and any other
        /// string, null included, to English, going through UnitSet so that data is converted.
        /// </summary>
        public string UnitSetName
        {
            get
            {
                if (_unitSet == UnitSetEnum.English)
                {
                    return "in.";
                }
                else
                {
                    return "mm";
                }
            }
            set
            {
                if (value == "mm")
                {
                    this.UnitSet = UnitSetEnum.SI;
                }
                else
                {
                    this.UnitSet = UnitSetEnum.English;
                }
            }
        }

        /// <summary>
        /// Reads true when any section has its geometry flag set, and otherwise returns the
        /// layout's own flag. The setter writes the same value to the layout and to every section,
        /// so assigning false clears all pending geometry changes.
        /// </summary>
        public bool GeometryChanged
        {
            get
            {
                foreach (Section ss in Sections)
                {
                    if (ss.GeometryWasUpdated)
                    {
                        return true;
                    }
                }
                return _geometryChanged;
            }

            set
            {
                _geometryChanged = value;
                foreach (Section ss in Sections)
                {
                    ss.GeometryWasUpdated = value;
                }
            }
        }

        #endregion Properties

        #region SETUP and FORM UPDATES

        /// <summary>
        /// Registers the layout's reserved properties (name, file, units, counts, saved counters
        /// and report header and footer defaults), then creates the tubing component and a first
        /// inspection named "Default". Property lookups elsewhere use the upper-cased name as the
        /// key, as the NAME lookup below shows. The default inspection takes key 1 because
        /// inspectionKey starts at 0.
        /// </summary>
        public TubeLayout(TubeProUI.Project project)
        {
            _project = project;
            BaseProperties.Owner = this;

            CustomProperty layoutProperty;
            layoutProperty = BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category); layoutProperty.Reserved = true; layoutProperty.Value = "Tube Layout"; layoutProperty.Caption = layoutProperty.Value;
            BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text).Reserved = true;
            BaseProperties.CustomProperties["NAME"].Value = "Tube Layout";
            BaseProperties.AddCustomProperty("Description", CustomProperty.PropertyType.Text).Reserved = true;
            layoutProperty = BaseProperties.AddCustomProperty("Filename", CustomProperty.PropertyType.Text); layoutProperty.Reserved = true; layoutProperty.Hidden = true;
            layoutProperty = BaseProperties.AddCustomProperty("_Folder", CustomProperty.PropertyType.Text); layoutProperty.Reserved = true; layoutProperty.Hidden = true;
            layoutProperty = BaseProperties.AddCustomProperty("SI Units", CustomProperty.PropertyType.YesNo); layoutProperty.Reserved = true; layoutProperty.Hidden = true;
            BaseProperties.AddCustomProperty("Properties", CustomProperty.PropertyType.Category).Reserved = true;
            // The counts start as "0" and are refreshed by Calculate.
            layoutProperty = BaseProperties.AddCustomProperty("Total Tubes", CustomProperty.PropertyType.VisibleInListOnly); layoutProperty.Reserved = true; layoutProperty.Value = "0";
            layoutProperty = BaseProperties.AddCustomProperty("Total Inspected", CustomProperty.PropertyType.VisibleInListOnly); layoutProperty.Reserved = true; layoutProperty.Value = "0";
            layoutProperty = BaseProperties.AddCustomProperty("Layout Name", CustomProperty.PropertyType.VisibleInListOnly); layoutProperty.Reserved = true; layoutProperty.Visible = false;
            // Hidden holders for the saved counters: WriteToFile fills them and ReadFromFile reads
            // them back.
            layoutProperty = BaseProperties.AddCustomProperty("idxSections", CustomProperty.PropertyType.VisibleInListOnly); layoutProperty.Reserved = true; layoutProperty.Visible = false;
            layoutProperty = BaseProperties.AddCustomProperty("idxMultiView2D", CustomProperty.PropertyType.VisibleInListOnly); layoutProperty.Reserved = true; layoutProperty.Visible = false;
            // Only the exact value "Yes" turns on header sharing in SyncSectionDataReportHeaders.
            layoutProperty = BaseProperties.AddCustomProperty("Same Headers For All Data Report", CustomProperty.PropertyType.YesNo); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Value = "No";
            layoutProperty = BaseProperties.AddCustomProperty("HeaderText", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true;
            layoutProperty = BaseProperties.AddCustomProperty("FooterText", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true;
            layoutProperty = BaseProperties.AddCustomProperty("FooterTextType", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Value = "Page of Pages";
            layoutProperty = BaseProperties.AddCustomProperty("FooterTextHAlign", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Value = "Right";
            layoutProperty = BaseProperties.AddCustomProperty("FooterTextVAlign", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Value = "Top";
            layoutProperty = BaseProperties.AddCustomProperty("FooterFont", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Value = "Microsoft Sans Serif|7,8|False|False";
            layoutProperty = BaseProperties.AddCustomProperty("HeaderFont", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Value = "Microsoft Sans Serif|7,8|False|False";
            layoutProperty = BaseProperties.AddCustomProperty("FooterColor", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Color = Color.Black;
            layoutProperty = BaseProperties.AddCustomProperty("HeaderColor", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Color = Color.Black;
            layoutProperty = BaseProperties.AddCustomProperty("HeaderTextType", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true; layoutProperty.Value = "None";
            layoutProperty = BaseProperties.AddCustomProperty("HeaderTextHAlign", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true;
            layoutProperty = BaseProperties.AddCustomProperty("HeaderTextVAlign", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true;
            layoutProperty = BaseProperties.AddCustomProperty("HeaderText", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true;
            layoutProperty = BaseProperties.AddCustomProperty("FooterText", CustomProperty.PropertyType.Text); layoutProperty.Hidden = true; layoutProperty.Reserved = true;

            Component = new TubingComponent(this);

            Inspection defaultInspection = new Inspection(project);
            inspectionKey++;
            defaultInspection.BaseProperties.Key = inspectionKey;
            defaultInspection.Name = "Default";
            defaultInspection.InspectionName = defaultInspection.Name;
            Inspections.Add(defaultInspection);
        }

        /// <summary>
        /// Releases the project reference and disposes every multi-view and then every section. An
        /// exception from any of them ends the disposal loop at that item, but it is swallowed so
        /// that the base disposal still runs.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                this._project = null;

                foreach (BaseObject m2d in this.MultiView2Ds)
                {
                    m2d.Dispose();
                }

                foreach (Section sec in Sections)
                {
                    sec.Dispose();
                }
            }
            catch { }
            base.Dispose();
        }

        /// <summary>
        /// Gives a data source the hidden header and footer properties, with the same defaults the
        /// layout uses. Only the presence of HeaderText decides: a data source that already has it
        /// is left untouched, even if other properties are missing. Errors are swallowed.
        /// </summary>
        public void AddSectionDataReportHeaders(RENREDOR.Classes.Objects.DataSource ds)
        {
            try
            {
                if (!ds.BaseProperties.CustomPropertyExists("HeaderText"))
                {
                    CustomProperty docProperty;
                    docProperty = ds.BaseProperties.AddCustomProperty("HeaderText", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true;
                    docProperty = ds.BaseProperties.AddCustomProperty("FooterText", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true;
                    docProperty = ds.BaseProperties.AddCustomProperty("FooterTextType", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true; docProperty.Value = "Page of Pages";
                    docProperty = ds.BaseProperties.AddCustomProperty("FooterTextHAlign", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true; docProperty.Value = "Right";
                    docProperty = ds.BaseProperties.AddCustomProperty("FooterTextVAlign", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true; docProperty.Value = "Top";
                    docProperty = ds.BaseProperties.AddCustomProperty("FooterFont", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true; docProperty.Value = "Microsoft Sans Serif|7,8|False|False";
                    docProperty = ds.BaseProperties.AddCustomProperty("HeaderFont", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true; docProperty.Value = "Microsoft Sans Serif|7,8|False|False";
                    docProperty = ds.BaseProperties.AddCustomProperty("FooterColor", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true; docProperty.Color = Color.Black;
                    docProperty = ds.BaseProperties.AddCustomProperty("HeaderColor", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true; docProperty.Color = Color.Black;
                    docProperty = ds.BaseProperties.AddCustomProperty("HeaderTextType", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true; docProperty.Value = "None";
                    docProperty = ds.BaseProperties.AddCustomProperty("HeaderTextHAlign", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true;
                    docProperty = ds.BaseProperties.AddCustomProperty("HeaderTextVAlign", CustomProperty.PropertyType.Text); docProperty.Hidden = true; docProperty.Reserved = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Prepares a section's primary data source and copies the layout's current header and
        /// footer text, types and alignments into it, so a newly filled section starts with the
        /// layout's settings. Fonts and colours are not copied. Errors are swallowed, leaving any
        /// partial copy in place.
        /// </summary>
        public void InitSectionDataReportHeaders(Section s)
        {
            try
            {
                AddSectionDataReportHeaders(s.DataSource);

                s.DataSource.BaseProperties.CustomProperty("HeaderText", true).Value = this.BaseProperties.CustomProperty("HeaderText", true).Value;
                s.DataSource.BaseProperties.CustomProperty("FooterText", true).Value = this.BaseProperties.CustomProperty("FooterText", true).Value;

                s.DataSource.BaseProperties.CustomProperty("HeaderText", true).Value = this.BaseProperties.CustomProperty("HeaderText", true).Value;
                s.DataSource.BaseProperties.CustomProperty("FooterText", true).Value = this.BaseProperties.CustomProperty("FooterText", true).Value;
                s.DataSource.BaseProperties.CustomProperty("FooterTextType", true).Value = this.BaseProperties.CustomProperty("FooterTextType", true).Value;
                s.DataSource.BaseProperties.CustomProperty("FooterTextHAlign", true).Value = this.BaseProperties.CustomProperty("FooterTextHAlign", true).Value;
                s.DataSource.BaseProperties.CustomProperty("FooterTextVAlign", true).Value = this.BaseProperties.CustomProperty("FooterTextVAlign", true).Value;
                s.DataSource.BaseProperties.CustomProperty("HeaderTextType", true).Value = this.BaseProperties.CustomProperty("HeaderTextType", true).Value;
                s.DataSource.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value = this.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value;
                s.DataSource.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value = this.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value;

            }
            catch { }
        }

        /// <summary>
        /// Copies header and footer text, types and alignments from a data source into the layout's
        /// own properties, the reverse of InitSectionDataReportHeaders. ReadFromFile calls it with
        /// the first section read, so the layout takes that section's settings. A null data source
        /// does nothing.
        /// </summary>
        public void UpdateHeaderProperties(RENREDOR.Classes.Objects.DataSource ds)
        {
            try
            {

                if (ds != null)
                {
                    string hdrtxt = ds.BaseProperties.CustomProperty("HeaderText", true).Value;
                    string footxt = ds.BaseProperties.CustomProperty("FooterText", true).Value;
                    string hdrtxtx = ds.BaseProperties.CustomProperty("HeaderText", true).Value;
                    string footxtx = ds.BaseProperties.CustomProperty("FooterText", true).Value;
                    string foottype = ds.BaseProperties.CustomProperty("FooterTextType", true).Value;
                    string footHA = ds.BaseProperties.CustomProperty("FooterTextHAlign", true).Value;
                    string footVA = ds.BaseProperties.CustomProperty("FooterTextVAlign", true).Value;
                    string hdrtype = ds.BaseProperties.CustomProperty("HeaderTextType", true).Value;
                    string hdrHA = ds.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value;
                    string hdrVA = ds.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value;

                    this.BaseProperties.CustomProperty("HeaderText", true).Value = hdrtxt;
                    this.BaseProperties.CustomProperty("FooterText", true).Value = footxt;
                    this.BaseProperties.CustomProperty("HeaderText", true).Value = hdrtxtx;
                    this.BaseProperties.CustomProperty("FooterText", true).Value = footxtx;
                    this.BaseProperties.CustomProperty("FooterTextType", true).Value = foottype;
                    this.BaseProperties.CustomProperty("FooterTextHAlign", true).Value = footHA;
                    this.BaseProperties.CustomProperty("FooterTextVAlign", true).Value = footVA;
                    this.BaseProperties.CustomProperty("HeaderTextType", true).Value = hdrtype;
                    this.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value = hdrHA;
                    this.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value = hdrVA;
                }
            }
            catch { }
        }

        /// <summary>
        /// When the layout's "Same Headers For All Data Report" property is exactly "Yes", copies
        /// one data source's header and footer settings to the layout and to the primary data
        /// source of every other section. Otherwise nothing changes, and a null argument, such as
        /// the one AddSection passes, also changes nothing.
        /// </summary>
        public void SyncSectionDataReportHeaders(RENREDOR.Classes.Objects.DataSource ds)
        {
            try
            {

                if (ds != null && this.BaseProperties.CustomProperty("Same Headers For All Data Report", true).Value == "Yes")
                {
                    string hdrtxt = ds.BaseProperties.CustomProperty("HeaderText", true).Value;
                    string footxt = ds.BaseProperties.CustomProperty("FooterText", true).Value;
                    string hdrtxtx = ds.BaseProperties.CustomProperty("HeaderText", true).Value;
                    string footxtx = ds.BaseProperties.CustomProperty("FooterText", true).Value;
                    string foottype = ds.BaseProperties.CustomProperty("FooterTextType", true).Value;
                    string footHA = ds.BaseProperties.CustomProperty("FooterTextHAlign", true).Value;
                    string footVA = ds.BaseProperties.CustomProperty("FooterTextVAlign", true).Value;
                    string hdrtype = ds.BaseProperties.CustomProperty("HeaderTextType", true).Value;
                    string hdrHA = ds.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value;
                    string hdrVA = ds.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value;

                    this.BaseProperties.CustomProperty("HeaderText", true).Value = hdrtxt;
                    this.BaseProperties.CustomProperty("FooterText", true).Value = footxt;
                    this.BaseProperties.CustomProperty("HeaderText", true).Value = hdrtxtx;
                    this.BaseProperties.CustomProperty("FooterText", true).Value = footxtx;
                    this.BaseProperties.CustomProperty("FooterTextType", true).Value = foottype;
                    this.BaseProperties.CustomProperty("FooterTextHAlign", true).Value = footHA;
                    this.BaseProperties.CustomProperty("FooterTextVAlign", true).Value = footVA;
                    this.BaseProperties.CustomProperty("HeaderTextType", true).Value = hdrtype;
                    this.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value = hdrHA;
                    this.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value = hdrVA;

                    // Only a section whose primary data source is the passed object is skipped. A
                    // secondary data source passed in therefore has its values written to every
                    // section's primary data source.
                    foreach (Section s in this.Sections)
                    {
                        if (s.DataSource != ds)
                        {
                            s.DataSource.BaseProperties.CustomProperty("HeaderText", true).Value = hdrtxt;
                            s.DataSource.BaseProperties.CustomProperty("FooterText", true).Value = footxt;
                            s.DataSource.BaseProperties.CustomProperty("HeaderText", true).Value = hdrtxtx;
                            s.DataSource.BaseProperties.CustomProperty("FooterText", true).Value = footxtx;
                            s.DataSource.BaseProperties.CustomProperty("FooterTextType", true).Value = foottype;
                            s.DataSource.BaseProperties.CustomProperty("FooterTextHAlign", true).Value = footHA;
                            s.DataSource.BaseProperties.CustomProperty("FooterTextVAlign", true).Value = footVA;
                            s.DataSource.BaseProperties.CustomProperty("HeaderTextType", true).Value = hdrtype;
                            s.DataSource.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value = hdrHA;
                            s.DataSource.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value = hdrVA;
                        }
                    }
                }
            }
            catch { }
        }

        #endregion  SETUP and FORM UPDATES

        #region Layout Funcitons

        /// <summary>
        /// The first section in list order whose IsAligned is true, or null when there is none.
        /// </summary>
        public Section GetFirstAlignedSection
        {
            get
            {
                foreach (Section s in Sections)
                {
                    if (s.IsAligned)
                    {
                        return s;

                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Finds a section by name, ignoring case. When the layout has no sections at all, it
        /// instead creates a section with that name, adds it through AddSection and returns it
        /// rather than null. Sections with a null or empty name never match. A null name on a
        /// non-empty layout throws inside the method and yields null.
        /// </summary>
        public Section Section(string name)
        {
            try
            {
                if (Sections.Count == 0)
                {
                    Section section = new Section(this);
                    section.Name = name;
                    this.AddSection(section);
                    return section;
                }
                else
                {
                    foreach (Section s in Sections)
                    {
                        if (!string.IsNullOrEmpty(s.Name) && s.Name.ToUpper() == name.ToUpper())
                        {
                            return s;
                        }
                    }
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds a multi-view by name, ignoring case, or returns null. Any exception, including a
        /// cast failure on an entry that is not a MultiView2D or a null name meeting a named view,
        /// also yields null.
        /// </summary>
        public MultiView2D MultiView2D(string name)
        {
            try
            {
                foreach (MultiView2D s in MultiView2Ds)
                {
                    if (!string.IsNullOrEmpty(s.Name) && s.Name.ToUpper() == name.ToUpper())
                    {
                        return s;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Drops every multi-view not marked CurrentInMainReport and clears the mark on those that
        /// stay. Callers must set the mark again before the next call, or that call removes the
        /// view. Removals are gathered first because a List cannot change while foreach walks it.
        /// </summary>
        public void CleanUpUnusedViews()
        {
            try
            {
                List<MultiView2D> removeableView = new List<MultiView2D>();

                foreach (MultiView2D s in MultiView2Ds)
                {
                    if (!s.CurrentInMainReport)
                    {
                        removeableView.Add(s);
                    }
                    s.CurrentInMainReport = false;
                }

                foreach (MultiView2D v in removeableView)
                {
                    MultiView2Ds.Remove(v);
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads true only when every section's image is current; multi-views and 3D views are not
        /// consulted here. Setting false marks the sections, the multi-views and the project's 3D
        /// views as stale; setting true does nothing.
        /// </summary>
        public override bool ReportImageUpToDate
        {
            get
            {
                bool upToDate = true;
                foreach (Section b in Sections)
                {

                    if (!b.ReportImageUpToDate)
                    {
                        upToDate = false;
                    }
                }

                return upToDate;
            }
            set
            {
                if (!value)
                {

                    foreach (Section b in Sections)
                    {

                        b.ReportImageUpToDate = value;
                    }
                    foreach (BaseObject s in MultiView2Ds)
                    {
                        ((MultiView2D)s).ReportImageUpToDate = value;
                    }
                    // Needs _project, which Dispose sets to null.
                    foreach (BaseObject mv3d in this._project.ModelView3Ds)
                    {
                        ((ModelView3D)mv3d).ReportImageUpToDate = value;
                    }
                }
            }
        }

        /// <summary>
        /// True when any section, multi-view or project 3D view reports an updated image, checked
        /// in that order with an early return; otherwise false. The setter only stores the value in
        /// the base class.
        /// </summary>
        public override bool ReportImageWasUpdated
        {
            get
            {
                bool upToDate = false;
                foreach (Section s in Sections)
                {
                    if (s.ReportImageWasUpdated)
                    {
                        return true;
                    }
                }
                foreach (BaseObject s in MultiView2Ds)
                {
                    if (((MultiView2D)s).ReportImageWasUpdated)
                    {
                        return true;
                    }
                }
                foreach (BaseObject mv3d in this._project.ModelView3Ds)
                {
                    if (((ModelView3D)mv3d).ReportImageWasUpdated)
                    {
                        return true;
                    }
                }

                return upToDate;
            }
            set
            {
                base.ReportImageWasUpdated = value;
            }
        }

        /// <summary>
        /// Appends a section and gives it the next idxSections value (1 for the first), this layout
        /// as owner and the component's tube length. Every data source of Sections[0] after its
        /// first is recreated by name in the new section, so each section carries one data source
        /// per inspection. The header sync call passes null and therefore changes nothing.
        /// </summary>
        public Section AddSection(Section sec)
        {

            idxSections++;
            sec.Index = this.idxSections;
            sec.Layout = this;

            SyncSectionDataReportHeaders(null);


            Sections.Add(sec);

            sec.TubeLength = this.Component.TubeLength;
            if (Sections[0].DataSources.Count > 1)
            {
                for (int x = 1; x < Sections[0].DataSources.Count; x++)
                {
                    sec.AddDataSource(Sections[0].DataSources[x].Name);
                }
            }
            return sec;
        }

        /// <summary>
        /// The first read while unset falls back to the first section; the result is null only when
        /// there are no sections. The setter does not check that the value is in Sections.
        /// </summary>
        public Section ActiveSection
        {
            get
            {
                if (_activeSection == null && Sections.Count > 0)
                {
                    _activeSection = Sections[0];
                }
                return _activeSection;
            }
            set
            {
                _activeSection = value;
            }
        }

        /// <summary>
        /// Replaces all page images with a single page, numbered 1, that shows the given image.
        /// </summary>
        public void SetPageImage(Image img)
        {
            this.DisposePageImages();
            PageImages.Add(new BaseObject.PageImage(1, this, img));
        }

        /// <summary>
        /// Marks report images stale ahead of regeneration. A section whose image is out of date
        /// flags the layout as updated. A view is marked stale, together with its legend (or the
        /// project's classifying legend when it has none), when its section's primary data changed
        /// or the layout geometry changed; multi-views react to data changes only. Errors are
        /// swallowed.
        /// </summary>
        public override void GeneratePageImages(bool skipGraphics = false)
        {
            try
            {
                foreach (Section s in Sections)
                {

                    if (!s.ReportImageUpToDate)
                    {
                        ReportImageWasUpdated = true;
                    }
                    foreach (GUI.Views.View2D v in s.Views)
                    {

                        // Either condition invalidates the view. When the view has no legend of
                        // its own, the shared classifying legend is invalidated only if the
                        // project has any legends.
                        if (s.DataSource.ReportImageWasUpdated || this.GeometryChanged)
                        {
                            if (v.Legend != null)
                            {
                                v.Legend.ReportImageUpToDate = false;
                            }
                            else if (this._project.Legends.Count > 0)
                            {
                                this._project.ClassifyingLegend.ReportImageUpToDate = false;
                            }
                            v.CurrentInMainReport = false;
                            v.ReportImageUpToDate = false;
                        }
                    }
                }

                foreach (MultiView2D v in MultiView2Ds)
                {
                    foreach (KeyValuePair<string, MultiView2D.ViewItem> ki in v.Views)
                    {
                        // Each view item of a multi-view is checked against its own section's data
                        // source, so one changed section invalidates the whole multi-view.
                        if (ki.Value.View.Section.DataSource.ReportImageWasUpdated)
                        {
                            if (v.Legend != null)
                            {
                                v.Legend.ReportImageUpToDate = false;
                            }
                            else if (this._project.Legends.Count > 0)
                            {
                                this._project.ClassifyingLegend.ReportImageUpToDate = false;
                            }
                            // A cleared CurrentInMainReport mark makes this multi-view removable
                            // by the next CleanUpUnusedViews unless it is set again first.
                            v.CurrentInMainReport = false;
                            v.ReportImageUpToDate = false;
                        }
                    }
                }

                ReportImageUpToDate = true;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Horizontal extent across all sections, from the smallest left-most tube X to the largest
        /// right-most tube X. Example: sections spanning X 0 to 2.5 and 3 to 6 give 6. With no
        /// sections the seed values are never replaced, and the subtraction yields negative
        /// infinity.
        /// </summary>
        public double Width
        {
            get
            {
                double minViewX = double.MaxValue;
                double maxViewX = double.MinValue;

                foreach (Section s in Sections)
                {
                    minViewX = Math.Min(minViewX, s.LeftMostTube.X);
                    maxViewX = Math.Max(maxViewX, s.RightMostTube.X);
                }
                return maxViewX - minViewX;

            }
        }

        /// <summary>
        /// Vertical extent, measured the same way from the top-most and bottom-most tube Y values,
        /// treating the smallest Y as the top.
        /// </summary>
        public double Height
        {
            get
            {
                double minViewY = double.MaxValue;
                double maxViewY = double.MinValue;

                foreach (Section s in Sections)
                {
                    minViewY = Math.Min(minViewY, s.TopMostTube.Y);
                    maxViewY = Math.Max(maxViewY, s.BottomMostTube.Y);
                }
                return maxViewY - minViewY;

            }
        }

        /// <summary>
        /// The smallest left-most tube X over all sections, or double.MaxValue when there are none.
        /// </summary>
        public double Left
        {
            get
            {
                double min = double.MaxValue;

                foreach (Section s in Sections)
                {
                    min = Math.Min(min, s.LeftMostTube.X);
                }
                return min;
            }
        }

        /// <summary>
        /// The smallest top-most tube Y over all sections, or double.MaxValue when there are none.
        /// </summary>
        public double Top
        {
            get
            {
                double min = double.MaxValue;

                foreach (Section s in Sections)
                {
                    min = Math.Min(min, s.TopMostTube.Y);
                }
                return min;
            }
        }

        /// <summary>
        /// Sum of the section tube counts; Calculate writes it to the "Total Tubes" property.
        /// </summary>
        public int TubeCount
        {
            get
            {
                int cnt = 0;
                foreach (Section s in Sections)
                {
                    cnt += s.TubeCount;
                }
                return cnt;
            }
        }

        /// <summary>
        /// Sum of each section's inspected-tube count; Calculate writes it to "Total Inspected".
        /// </summary>
        public int InspectedTubeCount
        {
            get
            {
                int cnt = 0;
                foreach (Section s in Sections)
                {
                    cnt += s.InspectedTubeCount;
                }
                return cnt;
            }
        }

        /// <summary>
        /// Rebuilds sections, rows, columns and tubes from a shape layout and returns the sections
        /// it created or reset. If anything throws midway it returns null and leaves the layout
        /// partly rebuilt. With no shapes, it collapses the layout to the first section and has
        /// that section rebuild its own rows. Existing sections matched by name keep their views
        /// and data sources but lose and regain all rows; row-level boiler data is carried across
        /// by row position.
        /// </summary>
        public List<Section> Populate(TubeProUI.ShapeLayout shapes)
        {
            try
            {
                List<Section> addedSections = new List<Section>();

                if (shapes.Shapes.Count > 0)
                {
                    // A shape layout without sections replaces everything with one unnamed
                    // section, a single default multi-view over it and, if the project has none, a
                    // 3D view. The shape-section loop below then has nothing to visit.
                    if (shapes.Sections.Count == 0)
                    {
                        this.Sections = new List<Section>();
                        Section section = new Section(this); AddSection(section);
                        section.AddView();
                        addedSections.Add(section);
                        this.MultiView2Ds = new List<BaseObject>();
                        this.AddViewMulti2D(true);

                        if (_project.ModelView3Ds.Count == 0)
                        {
                            _project.AddModelView3D();
                        }
                    }
                    else
                    {
                        // An existing first section with no tubes counts as newly added, and every
                        // multi-view is reset to show only a fresh view of it.
                        if (this.Sections.Count > 0 && this.Sections[0].Tubes.Count == 0)
                        {
                            addedSections.Add(this.Sections[0]);

                            try
                            {
                                foreach (MultiView2D m2d in this.MultiView2Ds)
                                {
                                    m2d.Views.Clear();
                                    m2d.AddView(this.Sections[0].AddView());
                                }
                            }
                            catch { }
                        }
                    }

                    // Negating the left-most and top-most shape coordinates moves the top-left
                    // shape to the origin before scaling. Example: a left-most X of 120, a shape
                    // at X 150 and an ImageScale of 0.01 give a tube X of (−120 + 150) × 0.01 =
                    // 0.3.
                    double left = -shapes.LeftMostShape(shapes.Shapes).X;
                    double top = -shapes.TopMostShape(shapes.Shapes).Y;

                    double imageScale = this._project.ImageScale;


                    List<Section> removalSections = new List<Section>();
                    foreach (Section s in Sections)
                    {
                        if (_project.ShapeLayout.Section(s.Name) == null)
                        {
                            removalSections.Add(s);
                        }
                    }

                    // Sections whose name repeats an earlier section's name are collected here and
                    // removed by name after the rebuild.
                    removalSections = new List<Section>();
                    List<string> secNames = new List<string>();
                    foreach (Section s in Sections)
                    {
                        if (!secNames.Contains(s.Name))
                        {
                            secNames.Add(s.Name);
                        }
                        else
                        {
                            removalSections.Add(s);
                        }
                    }

                    foreach (ShapeLayout.ShapeSection sec in shapes.Sections)
                    {
                        // On a layout with no sections, this lookup itself creates and adds the
                        // section. It then takes the existing-section path and is not listed as
                        // added.
                        Section section = this.Section(sec.Name);
                        if (section != null)
                        {
                            // A matched section with no tubes yet is wired into the multi-views,
                            // given the first section's view settings and given the layout's
                            // header settings.
                            if (section.TubeCount == 0)
                            {
                                AddSectionToMultiViews(section);
                                if (this.Sections.Count > 0)
                                {
                                    DuplicateViews(this.Sections[0], section);
                                }
                                
                                InitSectionDataReportHeaders(section);
                            }
                        }
                        else
                        {
                            section = new Section(this);
                            section.Name = sec.Name;
                            AddSection(section);
                            addedSections.Add(section);

                        }

                        // The section's direction and numbering orders come from its first shape,
                        // so a shape section must hold at least one shape. Shape directions with
                        // no section counterpart, such as Circular and Ordered, become Assigned.
                        ShapeLayout.RowDirectionEnum dir = sec.Shapes[0].RowDirection;

                        switch (dir)
                        {
                            case ShapeLayout.RowDirectionEnum.ByDirection:
                                section.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.ByDirection;
                                break;
                            case ShapeLayout.RowDirectionEnum.Horizontal:
                                section.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal;
                                break;
                            case ShapeLayout.RowDirectionEnum.Vertical:
                                section.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical;
                                break;
                            case ShapeLayout.RowDirectionEnum.Grid:
                                section.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Grid;
                                break;
                            default:
                                section.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned;
                                break;
                        }

                        if (sec.Shapes[0].RowNumberOrder == ShapeLayout.RowShapeOrderEnum.Normal)
                        {
                            section.RowNumberOrder = RENREDOR.TubePro.Classes.Section.RowNumberOrderEnum.TopToBottom;
                        }
                        else
                        {
                            section.RowNumberOrder = RENREDOR.TubePro.Classes.Section.RowNumberOrderEnum.BottomToTop;
                        }

                        if (sec.Shapes[0].ShapeNumberOrder == ShapeLayout.RowShapeOrderEnum.Normal)
                        {
                            section.TubeNumberOrder = RENREDOR.TubePro.Classes.Section.TubeNumberOrderEnum.LeftToRight;
                        }
                        else
                        {
                            section.TubeNumberOrder = RENREDOR.TubePro.Classes.Section.TubeNumberOrderEnum.RightToLeft;
                        }

                        // Boiler data from the old rows is copied into detached Row objects before
                        // the rows are discarded, then put back by position after the rebuild. New
                        // row 0 gets old row 0's data, whatever tubes it now holds.
                        List<Row> rowSource = new List<Row>();
                        foreach (Row r in section.Rows)
                        {
                            Row rr = new Row();
                            r.GetBoilerData(rr);
                            rowSource.Add(rr);
                        }
                        section.Rows = new List<Row>();
                        section.Columns = new List<Column>();

                        // Grid spacings are scaled by the same image scale as the tube positions.
                        section.GridXSpacing = (sec.OriginalGridXSize * this._project.ImageScale);
                        section.GridYSpacing = (sec.OriginalGridYSize * this._project.ImageScale);

                        List<ShapeLayout.ShapeRow> shapeRows = new List<ShapeLayout.ShapeRow>();

                        // Grid sections have their rows regrouped from the project's shape layout;
                        // other sections use the shape rows as given. In both cases the rows are
                        // then sorted by ascending RowIndex.
                        if (sec.Rows.Count > 0 && sec.Rows[0].Shapes[0].RowDirection == ShapeLayout.RowDirectionEnum.Grid)
                        {
                            shapeRows = this._project.ShapeLayout.GridRows(sec.Shapes);
                        }
                        else
                        {
                            shapeRows = sec.Rows;
                        }

                        CompareShapeRow csr = new CompareShapeRow();
                        csr.SortBy = CompareShapeRow.SortByEnum.RowIndex;
                        csr.SortOrder = CompareShapeRow.SortOrderEnum.Asc;
                        shapeRows.Sort(csr);


                        // Each shape row becomes a Row that takes its indices from its first
                        // shape. Only visible shapes become tubes, and a row left with no tubes is
                        // dropped.
                        foreach (ShapeLayout.ShapeRow sr in shapeRows)
                        {
                            if (sr.Shapes.Count > 0)
                            {
                                ShapeLayout.Shape shape = sr.Shapes[0];
                                Row row = new Row();
                                row.Section = section;
                                row.RowIndex = shape.RowIndex;
                                row.AssignedRowIndex = shape.AssignedRowIndex;

                                foreach (ShapeLayout.Shape shp in sr.Shapes)
                                {
                                    if (shp.Visible)
                                    {
                                        Tube tube = new Tube();
                                        tube.Row = row;
                                        tube.Selected = shp.Selected;
                                        // The shape keeps a reference to its new tube.
                                        shp.Tube = tube;
                                        dir = shp.RowDirection;
                                        // The assigned row and tube indices come from the
                                        // numbering scheme that matches the shape's own direction.
                                        // GetTubeFromShape relies on the same pairs, for example
                                        // CircRowIndex and CircShapeIndex for circular shapes.
                                        switch (dir)
                                        {
                                            case ShapeLayout.RowDirectionEnum.ByDirection:
                                                tube.AssignedRowIndex = shp.DirectedRowIndex;
                                                tube.AssignedTubeIndex = shp.DirectedTubeIndex;
                                                break;
                                            case ShapeLayout.RowDirectionEnum.Circular:
                                                tube.AssignedRowIndex = shp.CircRowIndex;
                                                tube.AssignedTubeIndex = shp.CircShapeIndex;
                                                break;
                                            case ShapeLayout.RowDirectionEnum.Ordered:
                                                tube.AssignedRowIndex = shp.OrderedRowIndex;
                                                tube.AssignedTubeIndex = shp.OrderedShapeIndex;
                                                break;
                                            default:
                                                tube.AssignedRowIndex = shp.AssignedRowIndex;
                                                tube.AssignedTubeIndex = shp.AssignedTubeIndex;
                                                break;
                                        }

                                        tube.RowDirection = shp.RowDirection;
                                        tube.RowIndex = shp.RowIndex;
                                        tube.TubeIndex = shp.RowTubeIndex;
                                        tube.ColRowIndex = shp.ColIndex;
                                        tube.ColTubeIndex = shp.ColTubeIndex;
                                        tube.Classification = shp.LegendCategory;
                                        tube.RowIndex = shp.RowIndex;
                                        // Position and outside diameter are shifted and scaled
                                        // into layout units, while wall thickness is copied
                                        // unscaled. Example: a radius of 25 at scale 0.01 gives an
                                        // OD of 0.5.
                                        tube.X = (left + shp.X) * imageScale;
                                        tube.Y = (top + shp.Y) * imageScale;
                                        tube.OD = shp.Radius * 2 * imageScale;

                                        tube.Thickness = shp.Thickness;

                                        tube.AlignedtoGrid = shp.AlignedtoGrid;

                                        row.Tubes.Add(tube);
                                        // The geometry flag moves from the shape to the tube and
                                        // is cleared on the shape, so the same change is reported
                                        // only once.
                                        tube.GeometryUpdatedFlag = shp.GeometryUpdatedFlag;
                                        shp.GeometryUpdatedFlag = false;
                                    }
                                }
                                if (row.Tubes.Count > 0)
                                {
                                    // A row's position is that of its first tube.
                                    row.Y = row.Tubes[0].Y;
                                    row.X = row.Tubes[0].X;
                                    section.Rows.Add(row);
                                }
                            }
                        }
                        // The name map is rebuilt for every shape section so that the column pass
                        // below can find the tubes just created. Dictionary.Add throws on a
                        // repeated or null section name, which ends Populate with null.
                        _sectionCatch = new Dictionary<string, Section>();
                        foreach (Section s in this.Sections)
                        {
                            _sectionCatch.Add(s.Name, s);
                        }
                        // Columns reuse the row tubes: each visible shape is matched to its tube
                        // through GetTubeFromShape, and that tube gets its column indices and
                        // column link. Shapes whose tube cannot be found are skipped, and every
                        // shape column must hold at least one shape.
                        foreach (ShapeLayout.ShapeRow sr in sec.Columns)
                        {
                            ShapeLayout.Shape shape = sr.Shapes[0];
                            Column column = new Column();
                            section.Columns.Add(column);
                            column.section = section;
                            column.ColumnIndex = shape.ColIndex;
                            column.AssignedColumnIndex = shape.ColTubeIndex;
                            foreach (ShapeLayout.Shape shp in sr.Shapes)
                            {
                                if (shp.Visible)
                                {
                                    Tube tube = GetTubeFromShape(shp);
                                    if (tube != null)
                                    {
                                        tube.ColTubeIndex = shp.ColTubeIndex;
                                        tube.ColRowIndex = column.ColumnIndex;
                                        tube.Column = column;
                                        column.Tubes.Add(tube);
                                    }
                                }
                            }
                        }

                        // Restores the saved boiler data by index. Extra new rows keep their
                        // defaults, and data from extra old rows is dropped.
                        for (int x = 0; x < section.Rows.Count; x++)
                        {
                            if (x < rowSource.Count && x < section.Rows.Count)
                            {
                                section.Rows[x].SetBoilerData(rowSource[x]);
                            }
                        }
                    }


                    // RemoveSection finds each target through the case-insensitive name lookup.
                    foreach (Section rem in removalSections)
                    {
                        RemoveSection(rem.Name);
                    }

                    // Sections left with no tubes, or with no counterpart in the shape layout, are
                    // removed. Surviving sections that have no view get one and are attached to
                    // the multi-views.
                    List<string> removalNames = new List<string>();
                    foreach (Section s in Sections)
                    {
                        if (s.TubeCount == 0 || shapes.Section(s.Name) == null)
                        {
                            removalNames.Add(s.Name);
                        }
                        else if (s.Views.Count == 0)
                        {
                            s.AddView();
                            AddSectionToMultiViews(s);
                        }
                    }

                    foreach (string n in removalNames)
                    {
                        RemoveSection(n);
                    }

                    // The surviving sections are renumbered 0, 1, 2 and so on in list order,
                    // replacing the 1-based numbers AddSection gave them, and each rebuilds its
                    // tube list.
                    int idx = 0;

                    foreach (Section s in Sections)
                    {
                        s.PopulateGetAllTubes();
                        s.Index = idx;
                        idx++;
                    }


                    // Every tube, old or new, gets one fresh inspection entry per layout
                    // inspection, appended to its list.
                    foreach (Tube t in GetAllTubes())
                    {
                        foreach (Inspection ins in Inspections)
                        {
                            t.Inspections.Add(new Tube.Inspection());
                        }
                    }


                    foreach(BaseObject mv3d in this._project.ModelView3Ds)
                    {
                        ((ModelView3D)mv3d).RestoreTubeRenderStates();
                    }
                }
                else
                {
                    try
                    {

                        // The loop runs Count − 1 times, each time removing the last section, so
                        // exactly the first one remains. With no sections, the Sections[0] access
                        // throws and the catch leaves the layout as it was.
                        for (int x = Sections.Count - 1; x >= 1; x--)
                        {
                            Sections.RemoveAt(Sections.Count - 1);
                        }
                        Sections[0].Rows = new List<Row>();
                        Sections[0].Columns = new List<Column>();

                        Sections[0].PopulateAllRows(true);

                    }
                    catch
                    {
                    }
                }
                return addedSections;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds the name-to-section map that GetTubeFromShape reads; call it after sections
        /// change outside Populate. A repeated or null section name makes Dictionary.Add throw
        /// here, and the exception is not caught.
        /// </summary>
        public void LoadSectionCache()
        {
            _sectionCatch = new Dictionary<string, Section>();
            foreach (Section s in this.Sections)
            {
                _sectionCatch.Add(s.Name, s);
            }
        }


        /// <summary>
        /// Runs the single-section calculation on each given section, in order.
        /// </summary>
        public void CalculateSectionPitchAndPattern(List<Section> sections)
        {
            foreach (Section s in sections)
            {
                CalculateSectionPitchAndPattern(s);
            }
        }

        /// <summary>
        /// Derives a section's tube pitch, long pitch and pattern angle from tube positions. It
        /// walks row pairs until the later row of a pair has two tubes, measures there, and stops
        /// at the first pair whose pattern snaps to 30, 45, 60 or 90. A pair that does not snap is
        /// followed by measuring the next pair. Sections with fewer than two rows are left
        /// untouched.
        /// </summary>
        public void CalculateSectionPitchAndPattern(Section s)
        {
            if (s.Rows.Count >=2 )
            {
                bool found = false;

                for (int r = 0; r < s.Rows.Count - 1; r++)
                {
                    if (s.Rows[r + 1].TubeCount >= 2)
                    {
                        double mult = 1.0;
                        if (s.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                        {
                            mult = 25.4;
                        }

                        // The initial pitch is the X gap between the first two tubes of row r+1,
                        // and the long pitch is the Y gap between the first tubes of rows r and
                        // r+1. Example: first tubes at X 0 and X 1 give a pitch of 1.
                        s.TubePitch = Math.Abs(s.Rows[r + 1].Tubes[1].X - s.Rows[r + 1].Tubes[0].X);
                        s.TubePitchLong = Math.Abs(s.Rows[r + 1].Tubes[0].Y - s.Rows[r].Tubes[0].Y);

                        // The first tube of row r is the reference point; only tubes of row r+1
                        // within one pitch of it horizontally are examined.
                        double x1 = s.Rows[r].Tubes[0].X;
                        double y1 = s.Rows[r].Tubes[0].Y;


                        for (int c = 0; c < s.Rows[r + 1].Tubes.Count; c++)
                        {

                            if (Math.Abs(s.Rows[r + 1].Tubes[c].X - x1) <= s.TubePitch)
                            {
                                // A tube within 20% of a pitch horizontally sits in line with the
                                // reference, giving a pattern of 90. Example: a pitch of 1, a
                                // reference at X 0 and a tube at X 0.1 (less than 0.2) give 90.
                                if (Math.Abs(x1 - s.Rows[r + 1].Tubes[c].X) < (s.TubePitch * 0.2))
                                {
                                    s.TubePattern = 90;
                                    found = true;
                                    break;
                                }
                                else
                                {
                                    double x2 = s.Rows[r + 1].Tubes[c].X;
                                    double y2 = s.Rows[r + 1].Tubes[c].Y;

                                    double dx = Math.Abs(x1 - x2);
                                    double dy = Math.Abs(y1 - y2);

                                    // The angle from the reference to the tube in whole degrees,
                                    // using 57.29577951308232 degrees per radian; it snaps to 30,
                                    // 45 or 60 when within 5 degrees of one. Example: dx 0.5 and
                                    // dy 0.866 give atan(1.732) ≈ 59.99, which rounds to 60. An
                                    // angle such as 52 matches none, and the scan goes on.
                                    s.TubePattern = System.Convert.ToInt32((Math.Atan(dy / dx) * 57.29577951308232));

                                    if (Math.Abs(s.TubePattern - 30) < 5)
                                    {
                                        s.TubePattern = 30;
                                        found = true;
                                    }
                                    else if (Math.Abs(s.TubePattern - 45) < 5)
                                    {
                                        s.TubePattern = 45;
                                        found = true;
                                    }
                                    else if (Math.Abs(s.TubePattern - 60) < 5)
                                    {
                                        s.TubePattern = 60;
                                        found = true;
                                    }
                                    else
                                    {
                                        found = false;
                                    }

                                    // If the following tube of row r+1 is in line with the
                                    // reference, the pattern is set to 90 and both pitches are
                                    // measured again from the first tubes.
                                    if (s.Rows[r + 1].Tubes.Count > c + 1 && Math.Abs(x1 - s.Rows[r + 1].Tubes[c + 1].X) < (s.TubePitch * 0.2))
                                    {

                                        s.TubePitch = Math.Abs(s.Rows[r + 1].Tubes[1].X - s.Rows[r + 1].Tubes[0].X);
                                        s.TubePitchLong = Math.Abs(s.Rows[r + 1].Tubes[0].Y - s.Rows[r].Tubes[0].Y);
                                        s.TubePattern = 90;
                                    }

                                    // In this branch TubePitch ends as the straight-line distance
                                    // from the reference to the examined tube. With the 60-degree
                                    // example above it is √(0.25 + 0.75) = 1.
                                    s.TubePitch = Math.Sqrt(Math.Pow((x1 - x2), 2) + Math.Pow((y1 - y2), 2));
                                    if (found)
                                    {
                                        break;
                                    }

                                }
                            }
                        }


                        // The unit factor applies to the values left by this row pair. A pair that
                        // did not snap is re-measured from coordinates on a later pass, so the
                        // 25.4 factor is never applied twice.
                        s.CalulatePitchAndPatternOnInit = false;
                        s.TubePitch = (s.TubePitch) * mult;
                        s.TubePitchLong = (s.TubePitchLong) * mult;  
                        
                        if (found)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the tube already built for a shape in the cached section named by the shape.
        /// Circular shapes match on the circular indices stored as assigned indices, vertical
        /// shapes on column indices, and other non-grid shapes on row index and tube-in-row index.
        /// When that finds nothing, and always for grid shapes, it falls back to the assigned row
        /// and tube indices. Returns null when nothing matches, when the section is not cached, or
        /// when an error occurs.
        /// </summary>
        public Tube GetTubeFromShape(ShapeLayout.Shape st)
        {
            try
            {
                if (st.RowDirection != ShapeLayout.RowDirectionEnum.Grid)
                {
                    if (st.RowDirection == ShapeLayout.RowDirectionEnum.Circular)
                    {
                        if (_sectionCatch.ContainsKey(st.SectionName))
                        {
                            foreach (Row m in _sectionCatch[st.SectionName].Rows)
                            {
                                foreach (Tube t in m.Tubes)
                                {
                                    if (t.AssignedTubeIndex == st.CircShapeIndex && t.AssignedRowIndex == st.CircRowIndex)
                                    {
                                        return t;
                                    }
                                }
                            }
                        }
                    }
                    else if (st.RowDirection == ShapeLayout.RowDirectionEnum.Vertical)
                    {

                        if (_sectionCatch.ContainsKey(st.SectionName))
                        {
                            foreach (Row m in _sectionCatch[st.SectionName].Rows)
                            {
                                foreach (Tube t in m.Tubes)
                                {
                                    if (t.ColTubeIndex == st.ColTubeIndex && t.ColRowIndex == st.ColIndex)
                                    {
                                        return t;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (_sectionCatch.ContainsKey(st.SectionName))
                        {
                            foreach (Row m in _sectionCatch[st.SectionName].Rows)
                            {
                                if (m.Tubes.Count > 0 && m.Tubes[0].RowIndex == st.RowIndex)
                                {
                                    foreach (Tube t in m.Tubes)
                                    {
                                        if (t.TubeIndex == st.RowTubeIndex)
                                        {
                                            return t;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (_sectionCatch.ContainsKey(st.SectionName))
                {
                    foreach (Row m in _sectionCatch[st.SectionName].Rows)
                    {
                        if (m.Tubes.Count > 0 && m.Tubes[0].AssignedRowIndex == st.AssignedRowIndex)
                        {
                            foreach (Tube t in m.Tubes)
                            {
                                if (t.AssignedTubeIndex == st.AssignedTubeIndex)
                                {
                                    return t;
                                }
                            }
                        }
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds one section's rows and columns from the project's shape layout, using the same
        /// offset and scale as Populate. Unlike Populate, it takes every shape, visible or not, and
        /// sets no selection, classification, grid alignment or geometry flag. The column tubes are
        /// new objects that carry only column indices; they are not the tubes placed in rows.
        /// Returns false on any error, for example when the shape layout has no section of that
        /// name.
        /// </summary>
        public bool Repopulate(Section s)
        {
            try
            {
                ShapeLayout shapes = _project.ShapeLayout;

                double left = -shapes.LeftMostShape(shapes.Shapes).X;
                double top = -shapes.TopMostShape(shapes.Shapes).Y;

                double imageScale = this._project.ImageScale;

                ShapeLayout.ShapeSection sec = shapes.Section(s.Name);
                s.Rows = new List<Row>();
                s.Columns = new List<Column>();

                // Rows keep the shape layout's order; no sorting or grid regrouping is done here.
                foreach (ShapeLayout.ShapeRow sr in sec.Rows)
                {
                    ShapeLayout.Shape shape = sr.Shapes[0];
                    Row row = new Row();

                    s.Rows.Add(row);
                    row.Section = s;
                    row.RowIndex = shape.RowIndex;
                    row.AssignedRowIndex = shape.AssignedRowIndex;

                    foreach (ShapeLayout.Shape shp in sr.Shapes)
                    {
                        {

                            Tube tube = new Tube();
                            tube.Row = row;

                            switch (shp.RowDirection)
                            {
                                case ShapeLayout.RowDirectionEnum.ByDirection:
                                    tube.AssignedRowIndex = shp.DirectedRowIndex;
                                    tube.AssignedTubeIndex = shp.DirectedTubeIndex;
                                    break;
                                case ShapeLayout.RowDirectionEnum.Circular:
                                    tube.AssignedRowIndex = shp.CircRowIndex;
                                    tube.AssignedTubeIndex = shp.CircShapeIndex;
                                    break;
                                case ShapeLayout.RowDirectionEnum.Ordered:
                                    tube.AssignedRowIndex = shp.OrderedRowIndex;
                                    tube.AssignedTubeIndex = shp.OrderedShapeIndex;
                                    break;
                                default:
                                    tube.AssignedRowIndex = shp.AssignedRowIndex;
                                    tube.AssignedTubeIndex = shp.AssignedTubeIndex;
                                    break;
                            }

                            tube.RowDirection = shp.RowDirection;
                            tube.RowIndex = shp.RowIndex;
                            tube.TubeIndex = shp.RowTubeIndex;
                            tube.ColRowIndex = shp.ColIndex;
                            tube.ColTubeIndex = shp.ColTubeIndex;
                            tube.RowIndex = shp.RowIndex;
                            tube.X = (left + shp.X) * imageScale;
                            tube.Y = (top + shp.Y) * imageScale;
                            tube.OD = shp.Radius * 2 * imageScale;
                            tube.Thickness = shp.Thickness;

                            row.Tubes.Add(tube);
                        }
                    }
                }

                foreach (ShapeLayout.ShapeRow sr in sec.Columns)
                {
                    Column column = new Column();
                    s.Columns.Add(column);
                    column.section = s;
                    foreach (ShapeLayout.Shape shp in sr.Shapes)
                    {
                        Tube tube = new Tube();
                        tube.ColTubeIndex = shp.ColTubeIndex;
                        tube.ColRowIndex = shp.ColIndex;
                        tube.Column = column;
                        column.Tubes.Add(tube);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Flags each section's primary data source as changed; secondary data sources are left
        /// alone.
        /// </summary>
        public void ResetSectionsDataSources()
        {
            foreach (Section s in Sections)
            {
                s.DataSource.DataChanged = true;
            }
        }

        /// <summary>
        /// Recalculates every data source of every section and applies the tubing component's
        /// properties when they have new values. It then writes tube totals to the layout, and
        /// per-section totals, diameter, length, pattern and pitch to each section's properties.
        /// Those section property keys must exist, or the dictionary lookup throws. Returns true
        /// whenever it completes.
        /// </summary>
        public bool Calculate()
        {

            foreach (Section s in Sections)
            {
                foreach (DataSource d in s.DataSources)
                {
                    d.Calculate();
                }
            }

            if (this.Component.BaseProperties.HasNewValue)
            {
                this.Component.ApplyProperties();
            }

            // Property keys are stored upper-cased, hence the ToUpper call on each name.
            BaseProperties.CustomProperties["Total Tubes".ToUpper()].Value = this.TubeCount.ToString();
            BaseProperties.CustomProperties["Total Inspected".ToUpper()].Value = this.InspectedTubeCount.ToString();

            foreach (Section s in Sections)
            {
                s.BaseProperties.CustomProperties["Total Tubes".ToUpper()].Value = s.TubeCount.ToString();
                s.BaseProperties.CustomProperties["Total Inspected".ToUpper()].Value = s.InspectedTubeCount.ToString();
                s.BaseProperties.CustomProperties["Tube Diameter (Section)".ToUpper()].Value = s.TubeOD.ToString();
                s.BaseProperties.CustomProperties["Tube Length (Section)".ToUpper()].Value = s.TubeLength.ToString();
                s.BaseProperties.CustomProperties["Tube Pattern (Section)".ToUpper()].Value = s.TubePattern.ToString();
                s.BaseProperties.CustomProperties["Tube Pitch (Section)".ToUpper()].Value = s.TubePitch.ToString();
            }

            return true;
        }

        /// <summary>
        /// Display name: the "Layout Name" property, or the NAME property when that is empty or
        /// null. The setter writes only "Layout Name".
        /// </summary>
        public string ComponentName
        {
            set
            {
                this.BaseProperties.CustomProperty("Layout Name", true).Value = value;
            }
            get
            {
                if (this.BaseProperties.CustomProperty("Layout Name", true).Value == "" || this.BaseProperties.CustomProperty("Layout Name", true).Value == null)
                {
                    return this.BaseProperties.CustomProperties["NAME"].Value;
                }
                else
                {
                    return this.BaseProperties.CustomProperty("Layout Name", true).Value;
                }
            }
        }

        /// <summary>
        /// A flat list of every section's tubes in section order, rebuilt on each read; it matches
        /// GetAllTubes.
        /// </summary>
        public List<Tube> Tubes
        {
            get
            {
                List<Tube> list = new List<Tube>();
                foreach (Section s in Sections)
                {
                    list.AddRange(s.GetAllTubes());
                }
                return list;
            }
        }

        /// <summary>
        /// Creates a multi-view bound to this layout and its project, then registers it through the
        /// other overload.
        /// </summary>
        public MultiView2D AddViewMulti2D(bool addDefaultViews = true)
        {
            return AddViewMulti2D(new MultiView2D(this,this._project), addDefaultViews);
        }

        /// <summary>
        /// Registers a multi-view. An unnamed one is named "View #n" from the incremented counter;
        /// the first multi-view gets the view name "Default" and later ones their generated name.
        /// Its Index is its list position. A section without any view first gets one whose legend
        /// property is set to show the result table on the drawing. With addDefaultViews, each
        /// section also gets a further view that is added to the multi-view.
        /// </summary>
        public MultiView2D AddViewMulti2D(MultiView2D v, bool addDefaultViews = true)
        {

            idxMultiView2D++;
            if (v.Name == "" || v.Name == null)
            {
                v.Name = "View #" + idxMultiView2D;

                if (MultiView2Ds.Count == 0)
                {
                    v.ViewName = "Default";
                }
                else
                {
                    v.ViewName = v.Name;
                }
            }
            v.Layout = this;
            MultiView2Ds.Add(v);
            v.Index = MultiView2Ds.Count - 1;
            foreach (Section s in Sections)
            {
                if (s.Views.Count == 0)
                {
                    s.AddView().BaseProperties.CustomProperty("Legend", true).Value = "Result Table on drawing";
                }
                if (addDefaultViews)
                {
                    v.AddView(s.AddView());
                }
            }
            // Label and line styles depend on the section count at this moment. A single section
            // shows row numbers, tube counts, tube numbers and full grids; several sections show
            // none of these and use the multi-section settings. Every view item in the multi-view
            // is reset, including ones it already held.
            foreach (KeyValuePair<string, MultiView2D.ViewItem> kv in v.Views)
            {
                kv.Value.View.RowLeftTextType = (Sections.Count == 1) ? GUI.Views.View2D.RowTextTypeEnum.Row : GUI.Views.View2D.RowTextTypeEnum.None;
                kv.Value.View.RowLineType = (Sections.Count == 1) ? GUI.Views.View2D.RowLineTypeEnum.FullGrid : GUI.Views.View2D.RowLineTypeEnum.None;
                kv.Value.View.RowRightTextType = (Sections.Count == 1) ? GUI.Views.View2D.RowTextTypeEnum.TubeCount : GUI.Views.View2D.RowTextTypeEnum.None;
                kv.Value.View.TubeTopTextType = (Sections.Count == 1) ? GUI.Views.View2D.TubeTextTypeEnum.Tube : GUI.Views.View2D.TubeTextTypeEnum.None;
                kv.Value.View.TubeTopLineType = (Sections.Count == 1) ? GUI.Views.View2D.TubeLineTypeEnum.Top : GUI.Views.View2D.TubeLineTypeEnum.None;
                kv.Value.View.TubeBottomTextType = (Sections.Count == 1) ? GUI.Views.View2D.TubeTextTypeEnum.Tube : GUI.Views.View2D.TubeTextTypeEnum.None;
                kv.Value.View.TubeBottomLineType = (Sections.Count == 1) ? GUI.Views.View2D.TubeLineTypeEnum.FullGrid : GUI.Views.View2D.TubeLineTypeEnum.None;

                if (Sections.Count > 1)
                {
                    kv.Value.View.InitMultiSectionProperties();
                }
            }

            return v;
        }

        /// <summary>
        /// Makes sure each multi-view shows the section. Views whose section has the same name are
        /// rebound to this section object, which reattaches views after sections are rebuilt. A
        /// multi-view without a view of the section gets a new one, and if the section had no view
        /// at all a standalone view is created first. Section views that belong to no multi-view
        /// are then added to every project 3D view. Errors are swallowed.
        /// </summary>
        public void AddSectionToMultiViews(Section s)
        {
            try
            {
                foreach (MultiView2D v in MultiView2Ds)
                {
                    bool found = false;
                    foreach (KeyValuePair<string, MultiView2D.ViewItem> kv in v.Views)
                    {
                        if (kv.Value.View.Section.Name == s.Name)
                        {
                            kv.Value.View.Section = s;
                        }
                        if (kv.Value.View.Section == s)
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        if (s.Views.Count == 0)
                        {
                            s.AddView();
                        }
                        v.AddView(s.AddView());
                    }
                }

                foreach (ModelView3D m3d in this._project.ModelView3Ds)
                {
                    foreach (GUI.Views.View2D v in s.Views)
                    {
                        if (v.MultiView == null)
                        {
                            m3d.AddModelBase(v);
                        }
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Names of sections that hold tubes, in list order; sections without tubes are left out.
        /// </summary>
        public List<string> SectionNames
        {
            get
            {
                try
                {
                    List<string> secNames = new List<string>();
                    foreach (Section s in Sections)
                    {
                        if (s.TubeCount > 0)
                        {
                            secNames.Add(s.Name);
                        }
                    }
                    return secNames;
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Detaches the named section's views from every multi-view and 3D view, then drops the
        /// section from Sections. An unknown name does nothing, because the failed lookup is
        /// swallowed. On an empty layout, the lookup creates the section and it is removed again at
        /// once.
        /// </summary>
        public void RemoveSection(string name)
        {
            try
            {
                Section sec = this.Section(name);

                foreach (GUI.Views.View2D v in sec.Views)
                {
                    RemoveView2DFromMultiViews(v);
                }

                Sections.Remove(sec);

            }
            catch { }
        }

        /// <summary>
        /// Sets the multi-view's Views to null, then removes the multi-view from the layout.
        /// </summary>
        public void RemoveMultiView2D(MultiView2D v)
        {
            try
            {
                v.Views = null;
                MultiView2Ds.Remove(v);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes a view from every multi-view and, by view name, from every project 3D view.
        /// </summary>
        public void RemoveView2DFromMultiViews(GUI.Views.View2D v)
        {
            try
            {
                foreach (MultiView2D m2d in this.MultiView2Ds)
                {
                    m2d.RemoveView(v);
                }

                foreach (BaseObject mv3d in this._project.ModelView3Ds)
                {
                    ((ModelView3D)mv3d).RemoveModelBase(v.Name);
                }
            }
            catch { }
        }


        /// <summary>
        /// Writes the inspection key counter, the inspection count and then each inspection, in the
        /// order ReadInspections reads them back.
        /// </summary>
        public void WriteInspections(BinaryWriter file)
        {
            file.Write(inspectionKey);
            file.Write(this.Inspections.Count);
            foreach (Inspection i in this.Inspections)
            {
                i.WriteToFile(file);
            }
        }

        /// <summary>
        /// The last key handed to an inspection. AddInspection increments it before use, so keys
        /// run 1, 2, 3 and so on, and internal names such as "Inspection#2" follow it.
        /// </summary>
        int inspectionKey = 0;

        /// <summary>
        /// Reads the counter and, when it is below 100000, replaces Inspections with the stored
        /// list. A counter of 100000 or more is treated as having no list: the counter becomes 1,
        /// nothing more is read and the current inspections stay.
        /// </summary>
        public void ReadInspections(BinaryReader file)
        {
            inspectionKey = file.ReadInt32();
            if (inspectionKey < 100000)
            {
                Inspections = new List<Inspection>();
                int inspectionsFound = file.ReadInt32();
                for (int x = 0; x < inspectionsFound; x++)
                {
                    Inspection v = new Inspection(_project);
                    v.ReadFromFile(file);
                    Inspections.Add(v);
                }
            }
            else
            {
                inspectionKey = 1;
            }
        }

        /// <summary>
        /// Looks up by internal Name, not by display name. "#ACTIVE", or a name that matches
        /// nothing, returns the active inspection.
        /// </summary>
        public Inspection Inspection(string name)
        {
            if (name == "#ACTIVE")
            {
                return Inspections[ActiveInspectionIndex];
            }
            foreach (Inspection i in Inspections)
            {
                if (i.Name == name)
                {
                    return i;
                }
            }
            return Inspections[ActiveInspectionIndex];
        }

        /// <summary>
        /// Stores the two counters in their properties so they travel with BaseProperties. It then
        /// writes the properties, the base members, the section count and sections, the multi-view
        /// count and multi-views, and the component. ReadFromFile reads them back in exactly this
        /// order.
        /// </summary>
        public override void WriteToFile(BinaryWriter file)
        {
            this.BaseProperties.CustomProperty("idxMultiView2D", true).Value = this.idxMultiView2D.ToString();
            this.BaseProperties.CustomProperty("idxSections", true).Value = this.idxSections.ToString();
            BaseProperties.WriteToFile(file, false);
            WriteBaseMembers(file);
            file.Write(Sections.Count);
            foreach (Section s in Sections)
            {
                s.WriteToFile(file);
            }
            file.Write(this.MultiView2Ds.Count);
            foreach (MultiView2D v in this.MultiView2Ds)
            {
                v.WriteToFile(file);
            }
            Component.WriteToFile(file);
        }

        /// <summary>
        /// A new list on each call, holding every section's tubes in section order.
        /// </summary>
        public List<Tube> GetAllTubes()
        {
            List<Tube> tubeList = new List<Tube>();
            foreach (Section s in Sections)
            {
                tubeList.AddRange(s.GetAllTubes());
            }
            return tubeList;
        }

        /// <summary>
        /// Writes the section count, then per section its row count, per row its tube count, and
        /// per tube its defect count followed by each defect. Errors are swallowed, which can leave
        /// a partly written stream.
        /// </summary>
        public void WriteTubeDefects(BinaryWriter f)
        {
            try
            {
                f.Write(this.Sections.Count);
                foreach (Section s in this.Sections)
                {
                    f.Write(s.Rows.Count);
                    foreach (Row r in s.Rows)
                    {
                        f.Write(r.Tubes.Count);
                        foreach (Tube t in r.Tubes)
                        {
                            f.Write(t.Defects.Count);
                            foreach (Tube.Defect d in t.Defects)
                            {
                                d.WriteToFile(f);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads what WriteToFile saved, in the same order. Sections are added through AddSection
        /// before being read, so idxSections, first reset to 0, ends equal to the number of
        /// sections read rather than the stored value. The first section's headers become the
        /// layout's. When readViewInto is set, the views and multi-views read here are handed to
        /// that layout instead.
        /// </summary>
        public void ReadFromFile(BinaryReader file, TubeLayout readViewInto = null)
        {
            Component = new TubingComponent(this);
            BaseProperties.ReadFromFile(file);
            this.idxMultiView2D = BaseProperties.CustomProperty("idxMultiView2D", true).IValue;
            this.idxSections = BaseProperties.CustomProperty("idxSections", true).IValue;
            BaseProperties.CustomProperty("idxMultiView2D", true).Visible = false;
            BaseProperties.CustomProperty("idxSections", true).Visible = false;
            BaseProperties.CustomProperty("Layout Name", true).Visible = false;
            BaseProperties.CustomProperty("SI Units", true).Visible = false;
            ReadBaseMembers(file);
            idxSections = 0;
            Sections = new List<Section>();
            int count = file.ReadInt32();
            for (int x = 0; x < count; x++)
            {
                Section object1 = AddSection(new Section(this));
                object1.ReadFromFile(file);

                if (x == 0)
                {
                    UpdateHeaderProperties(object1.DataSource);
                }

                // The section's direction is taken from the first tube of its first row, so a
                // section with rows needs a tube in its first row.
                if (object1.Rows.Count > 0)
                {
                    switch (object1.Rows[0].Tubes[0].RowDirection)
                    {
                        case ShapeLayout.RowDirectionEnum.ByDirection:
                            object1.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.ByDirection;
                            break;
                        case ShapeLayout.RowDirectionEnum.Horizontal:
                            object1.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal;
                            break;
                        case ShapeLayout.RowDirectionEnum.Vertical:
                            object1.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical;
                            break;
                        case ShapeLayout.RowDirectionEnum.Grid:
                            object1.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Grid;
                            break;
                        default:
                            object1.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned;
                            break;
                    }
                }
            }

            if (readViewInto != null)
            {
                // Views move by section position: the views of section y here are appended to
                // section y of the target and rebound to it. Positions beyond either list are
                // skipped.
                for (int y = 0; y < readViewInto.Sections.Count; y++)
                {
                    if (y < Sections.Count)
                    {
                        foreach (GUI.Views.View2D v in Sections[y].Views)
                        {
                            readViewInto.Sections[y].Views.Add(v);
                            readViewInto.Sections[y].Views.Last().Section = readViewInto.Sections[y];
                        }
                    }
                }

                // The target's multi-views are replaced by those read; on this path this layout's
                // own list is not touched.
                readViewInto.MultiView2Ds = new List<BaseObject>();
                count = file.ReadInt32();
                for (int f = 0; f < count; f++)
                {
                    readViewInto.AddViewMulti2D(false).ReadFromFile(file, false);
                }
            }
            else
            {
                MultiView2Ds = new List<BaseObject>();
                count = file.ReadInt32();
                for (int f = 0; f < count; f++)
                {
                    AddViewMulti2D(false).ReadFromFile(file, false);
                }
            }
            Component.ReadFromFile(file);

            // Only files reporting a version below 6 and using the SI unit set are rescaled. Both
            // pitches get the same 25.4 factor that CalculateSectionPitchAndPattern applies under
            // SI.
            if (_project.VersionOfFileBeingRead < 6 && UnitSet == UnitSetEnum.SI)
            {
                foreach (Section s in Sections)
                {
                    s.TubePitch = s.TubePitch * 25.4;
                    s.TubePitchLong = s.TubePitchLong * 25.4;
                }
            }
        }
        #endregion Layout Funcitons

        #region Inspection Managment Functions
        int activeInspectionIndex = 0;
        /// <summary>
        /// Setting the index also copies it into every tube, so each tube reads its own
        /// per-inspection entry at that position. No range check is made, and ActiveInspection then
        /// throws for an index outside Inspections.
        /// </summary>
        public int ActiveInspectionIndex
        {
            get
            {
                return activeInspectionIndex;
            }
            set
            {
                activeInspectionIndex = value;
                foreach (Tube t in GetAllTubes())
                {
                    t.InspectionIndex = value;
                }
            }
        }

        public Inspection ActiveInspection
        {
            get
            {
                return Inspections[ActiveInspectionIndex];
            }
        }

        /// <summary>
        /// Merges each section's unique diameter and thickness entries from the project's layout,
        /// keyed by entry name; the first section to supply a given name wins.
        /// </summary>
        public Dictionary<string, Section.TubeDiaThkName> UniqueTubeDiaThkNames(bool returnDataValues, bool returnNoSectionNames)
        {
            Dictionary<string, Section.TubeDiaThkName> names = new Dictionary<string, Section.TubeDiaThkName>();
            foreach (Section s in this._project.Layout.Sections)
            {
                foreach (KeyValuePair<string, Section.TubeDiaThkName> kv in s.UniqueTubeDiaThkNames( returnDataValues, returnNoSectionNames))
                {
                    if (!names.ContainsKey(kv.Value.Name))
                    {
                        names.Add(kv.Value.Name, kv.Value);
                    }
                }
            }
            return names;
        }

        /// <summary>
        /// Adds an inspection with the next key, the internal name "Inspection#&lt;key&gt;" and the
        /// given display name, and adds a data source with that internal name to every section of
        /// the project's layout. Unlike the other overload, tubes get no new per-inspection entry
        /// here. Finally, all inspection indexes are renumbered from 0.
        /// </summary>
        public void AddInspection(string inspectionName)
        {
            Inspection iv = new Inspection(this._project);
            inspectionKey++;
            iv.BaseProperties.Key = inspectionKey;

            iv.Name = "Inspection#" + iv.BaseProperties.Key;
            iv.InspectionName = inspectionName;
            iv.Index = Inspections.Count;
            Inspections.Add(iv);
            foreach (Section s in _project.Layout.Sections)
            {
                s.AddDataSource(iv.Name);
            }

            int idx = 0;
            foreach (Inspection ins in Inspections)
            {
                ins.Index = idx;
                idx++;
            }
        }

        /// <summary>
        /// Registers an existing inspection the same way, keeping its display name or defaulting it
        /// to the internal name. It also appends a per-inspection entry to every tube, so the tube
        /// lists stay aligned with Inspections.
        /// </summary>
        public void AddInspection(Inspection ins)
        {

            inspectionKey++;
            ins.BaseProperties.Key = inspectionKey;
            ins.Name = "Inspection#" + ins.BaseProperties.Key;
            if (string.IsNullOrEmpty(ins.InspectionName))
            {
                ins.InspectionName = ins.Name;
            }

            ins.Index = Inspections.Count;
            Inspections.Add(ins);

            foreach (Section s in _project.Layout.Sections)
            {
                s.AddDataSource(ins.Name);
            }
            foreach (Tube t in GetAllTubes())
            {
                t.Inspections.Add(new Tube.Inspection());
            }

            int idx = 0;
            foreach (Inspection iv in Inspections)
            {
                iv.Index = idx;
                idx++;
            }
        }

        /// <summary>
        /// Compares display names, case-sensitively.
        /// </summary>
        public bool InspectionNameExist(string inspectionName)
        {
            foreach (Inspection i in Inspections)
            {
                if (i.InspectionName == inspectionName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds an inspection's position by display name. Empty, null, "ACTIVE", "[ACTIVE]" or
        /// "#ACTIVE" in any case gives the active index, and an unknown name gives 0. Example: with
        /// "Default" and "Outage", the name "Outage" returns 1.
        /// </summary>
        public int InspectionIndex(string name)
        {
            int retVal = 0;

            if (string.IsNullOrEmpty(name))
            {
                retVal = ActiveInspectionIndex;
            }
            else if (name.ToUpper() == "ACTIVE" || name.ToUpper() == "[ACTIVE]" || name.ToUpper() == "#ACTIVE")
            {
                retVal = ActiveInspectionIndex;
            }
            else
            {
                foreach (Inspection iv in Inspections)
                {
                    if (iv.InspectionName == name)
                    {
                        return retVal;
                    }
                    retVal++;
                }
                retVal = 0;
            }
            return retVal;
        }

        /// <summary>
        /// Removes an inspection found by internal name, or the active one when none matches. Its
        /// position, found from its display name, is removed from every tube's list and every
        /// section's data sources, which requires all three lists to be aligned. Data source and
        /// inspection indexes are renumbered; ActiveInspectionIndex is left unchanged.
        /// </summary>
        public void RemoveInspection(string name)
        {
            Inspection iv = Inspection(name);

            int idx = InspectionIndex(iv.InspectionName);

            Inspections.Remove(iv);

            foreach (Tube t in GetAllTubes())
            {
                t.Inspections.RemoveAt(idx);
            }

            foreach (Section s in _project.Layout.Sections)
            {
                s.DataSources.RemoveAt(idx);
            }

            foreach (Section s in _project.Layout.Sections)
            {
                for (int x = 0; x < s.DataSources.Count; x++)
                {
                    s.DataSources[x].Index = x;
                }
            }

            idx = 0;
            foreach (Inspection ins in Inspections)
            {
                ins.Index = idx;
                idx++;
            }
        }

        /// <summary>
        /// Changes only the display name; the internal name used for data sources stays the same.
        /// </summary>
        public void RenameInspection(int index, string newName)
        {
            Inspections[index].InspectionName = newName;
        }

        /// <summary>
        /// For each inspection, writes the inspection and the section count, then per section its
        /// report data and the data table of its data source at the same position. The classifying
        /// legend is recalculated for that inspection's index before each section, so tube classes
        /// match the inspection being written.
        /// </summary>
        public void WriteToReportFile(BinaryWriter file)
        {
            file.Write(Inspections.Count);

            for (int x = 0; x < Inspections.Count; x++)
            {
                Inspections[x].WriteToReportFile(file);
                file.Write(Sections.Count);
                foreach (Section s in Sections)
                {
                    this._project.ClassifyingLegend.Calculate(s.GetAllTubes(),x);
                    s.WriteToReportFile(file);
                    s.DataSources[x].WriteDatatable(file);
                }
            }
        }
        #endregion Inspection Managment Functions

        #region Plugged Tube Functions
        /// <summary>
        /// Plugs or unplugs a tube by editing the rows of its section's primary data table that
        /// match the tube's row and tube number. Which index pair is used depends on the section
        /// direction. With "Match U-Tube Defects" set to "Yes", rows of the tube's bend partners
        /// are included too, and the bend-to tube's code and class are set or cleared. Errors are
        /// swallowed.
        /// </summary>
        public void SetPlugTubesFromMap(Tube t, bool setAsPlugged)
        {
            try
            {
                // Tube OD is written to the table in the section's units: 25.4 times the layout
                // value under SI.
                double mult = 1.0;
                if (t.Row.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                {
                    mult = 25.4;
                }

                List<System.Data.DataRow> drs = null;

                int tubeIndex = 0;
                int rowIndex = 0;

                bool plugExists;

                // Any direction value not listed leaves both indices at 0.
                switch (t.Row.Section.RowDirection)
                {
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal:
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.ByDirection:
                        rowIndex = t.RowIndex;
                        tubeIndex = t.TubeIndex;
                        break;
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical:
                        rowIndex = t.ColRowIndex;
                        tubeIndex = t.ColTubeIndex;
                        break;
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned:
                    case RENREDOR.TubePro.Classes.Section.DirectionEnum.Grid:
                        rowIndex = t.AssignedRowIndex;
                        tubeIndex = t.AssignedTubeIndex;
                        break;
                }

                // A DataTable.Select filter, for example "[Row]=3 AND [Tube]= 12" for row 3, tube
                // 12.
                drs = t.Row.Section.DataSource.dataTable.Select("[Row]=" + rowIndex + " AND [Tube]= " + tubeIndex).ToList();

                if (t.Row.Section.BaseProperties.CustomProperty("Match U-Tube Defects", true).Value == "Yes")
                {
                    if (t.BendFromTube != null)
                    {
                        // Partner indices are chosen by this tube's section direction, not the
                        // partner's, and the partner's rows come from the partner section's own
                        // table.
                        switch (t.Row.Section.RowDirection)
                        {
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal:
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.ByDirection:
                                rowIndex = t.BendFromTube.RowIndex;
                                tubeIndex = t.BendFromTube.TubeIndex;
                                break;
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical:
                                rowIndex = t.BendFromTube.ColRowIndex;
                                tubeIndex = t.BendFromTube.ColTubeIndex;
                                break;
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned:
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.Grid:
                                rowIndex = t.BendFromTube.AssignedRowIndex;
                                tubeIndex = t.BendFromTube.AssignedTubeIndex;
                                break;
                        }

                        drs.AddRange(t.BendFromTube.Row.Section.DataSource.dataTable.Select("[Row]=" + rowIndex + " AND [Tube]= " + tubeIndex).ToList());
                    }
                    if (t.BendToTube != null)
                    {
                        switch (t.Row.Section.RowDirection)
                        {
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.Horizontal:
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.ByDirection:
                                rowIndex = t.BendToTube.RowIndex;
                                tubeIndex = t.BendToTube.TubeIndex;
                                break;
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.Vertical:
                                rowIndex = t.BendToTube.ColRowIndex;
                                tubeIndex = t.BendToTube.ColTubeIndex;
                                break;
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned:
                            case RENREDOR.TubePro.Classes.Section.DirectionEnum.Grid:
                                rowIndex = t.BendToTube.AssignedRowIndex;
                                tubeIndex = t.BendToTube.AssignedTubeIndex;
                                break;
                        }
                        // Only the bend-to partner's code and class follow the plug state; the
                        // bend-from partner's rows are edited, but its tube fields are not.
                        if (setAsPlugged)
                        {
                            t.BendToTube.Code = "PLG";
                            t.BendToTube.Classification = t.Classification;
                        }
                        else
                        {
                            t.BendToTube.Code = "";
                            t.BendToTube.Classification =  -1;
                        }

                        drs.AddRange(t.BendToTube.Row.Section.DataSource.dataTable.Select("[Row]=" + rowIndex + " AND [Tube]= " + tubeIndex).ToList());
                    }
                }


                // The data source is marked as changed whether or not any row is then edited.
                t.Row.Section.DataSource.DataChanged = true;


                // A plug exists when any matched row, from this tube or a partner, has CODE "PLG".
                plugExists = false;
                foreach (DataRow dr in drs)
                {
                    if (!string.IsNullOrEmpty(dr["CODE"].ToString()) && dr["CODE"].ToString() == "PLG")
                    {
                        plugExists = true;
                        break;
                    }
                }


                // Plugging does nothing when a plug row already exists. With no matched rows, a
                // new row is added to this section's table using the last computed row and tube
                // index. Otherwise every matched row becomes PLG, with its measurements cleared
                // and the code comment, OD and nominal wall filled in.
                if (setAsPlugged)
                {
                    if (!plugExists)
                    {
                        if (drs.Count == 0)
                        { //new row                            
                            DataRow dr = t.Row.Section.DataSource.dataTable.NewRow();
                            dr["Row"] = rowIndex;
                            dr["Tube"] = tubeIndex;
                            dr["CODE"] = "PLG";
                            dr["Comment"] = this._project.GetCodeComment("PLG");
                            dr["Tube O.D."] = t.OD * mult;
                            dr["Nominal Wall"] = t.Thickness;
                            t.Row.Section.DataSource.dataTable.Rows.Add(dr);
                        }
                        else
                        { //existing rows
                            foreach (DataRow dr in drs)
                            {
                                dr["CODE"] = "PLG";
                                dr["Percent"] = DBNull.Value;
                                dr["Volts"] = DBNull.Value;
                                dr["Actual Wall Loss"] = DBNull.Value;
                                dr["Remaining Wall"] = DBNull.Value;
                                dr["Comment"] = this._project.GetCodeComment("PLG"); ;
                                dr["Tube O.D."] = t.OD * mult;
                                dr["Nominal Wall"] = t.Thickness;
                            }
                        }
                    }
                }
                else //unplug
                {
                    // Unplugging acts only when a plug exists, and then clears the code,
                    // measurements and comment on every matched row, not only the PLG ones.
                    if (plugExists)
                    {
                        foreach (DataRow dr in drs)
                        {
                            dr["CODE"] = DBNull.Value;
                            dr["Percent"] = DBNull.Value;
                            dr["Volts"] = DBNull.Value;
                            dr["Actual Wall Loss"] = DBNull.Value;
                            dr["Remaining Wall"] = DBNull.Value;
                            dr["Comment"] = DBNull.Value;
                        }
                    }
                }
            } catch
            {
            }
        }

        #endregion Plugged Tube Functions

        #region Other entity functions

        /// <summary>
        /// Copies view property values from one section's views to another's, pairing views by
        /// position; the name, view name, section name and data source are kept. Only properties
        /// that the target view already has are set. When the source has more views than the
        /// target, copying stops at the first missing target view, because the index error is
        /// swallowed.
        /// </summary>
        internal void DuplicateViews(Section secFrom, Section secNew)
        {
            try
            {
                int idx = 0;
                foreach (GUI.Views.View2D v in secFrom.Views)
                {
                    foreach (KeyValuePair<string, CustomProperty> kv in v.BaseProperties.CustomProperties)
                    {
                        string k = kv.Value.Name;

                        if (k != "Name" && k != "View Name" && k != "Section Name" && k != "Data Source")
                        {
                            // Existence is checked by name, while the dictionary is indexed by the
                            // upper-cased name, matching how its keys are stored.
                            if (secNew.Views[idx].BaseProperties.CustomPropertyExists(kv.Value.Name))
                            {
                                secNew.Views[idx].BaseProperties.CustomProperties[kv.Value.Name.ToUpper()].Value = kv.Value.Value;
                            }
                        }
                    }
                    idx++;
                }                
            }
            catch { }
        }

        /// <summary>
        /// Has every section rebuild its tube list.
        /// </summary>
        internal void PopulateGetAllTubes()
        {
            foreach (Section s in Sections)
            {
              s.PopulateGetAllTubes();
            }
        }

        /// <summary>
        /// Makes every other section match main's data columns. Missing columns are first inserted
        /// into the sections of the project's layout at main's column index. Then, for each other
        /// section of this layout with a bound grid, the grid is unbound, its columns are cleared,
        /// the table is bound again, and visibility, caption, width and order are copied from
        /// main's first grid. A property with no column in main's grid has its column removed from
        /// the other grid. Errors are swallowed.
        /// </summary>
        internal void SyncSectionDataColumns(Section main)
        {

            try
            {
                foreach (KeyValuePair<string, GUI.CustomProperty> kv in main.DataSource.dataStructure.DataProperties.CustomProperties)
                {
                    foreach (Section sync in _project.Layout.Sections)
                    {
                        if (sync != main)
                        {
                            if (!sync.DataSource.dataStructure.DataProperties.CustomProperties.ContainsKey(kv.Value.Name.ToUpper()))
                            {
                                sync.DataSource.InsertColumn(kv.Value, kv.Value.Index, true);
                            }
                        }
                    }
                }

                foreach (Section sync in Sections)
                {
                    if (sync != main)
                    {
                        if (sync.DataSource.GridViews[0].GridControl != null)
                        {
                            sync.DataSource.GridViews[0].GridControl.DataSource = null;
                            sync.DataSource.GridViews[0].Columns.Clear();
                            sync.DataSource.GridViews[0].GridControl.DataSource = sync.DataSource.dataTable;
                            foreach (KeyValuePair<string, GUI.CustomProperty> kv in main.DataSource.dataStructure.DataProperties.CustomProperties)
                            {
                                if (main.DataSource.GridViews[0].Columns[kv.Value.Name] != null)
                                {
                                    sync.DataSource.GridViews[0].Columns[kv.Value.Name].Visible = true;
                                    sync.DataSource.GridViews[0].Columns[kv.Value.Name].Caption = main.DataSource.GridViews[0].Columns[kv.Value.Name].Caption;
                                    sync.DataSource.GridViews[0].Columns[kv.Value.Name].Width = main.DataSource.GridViews[0].Columns[kv.Value.Name].Width;
                                    sync.DataSource.GridViews[0].Columns[kv.Value.Name].AbsoluteIndex = main.DataSource.GridViews[0].Columns[kv.Value.Name].AbsoluteIndex;
                                }
                                else
                                {
                                    sync.DataSource.GridViews[0].Columns.Remove(sync.DataSource.GridViews[0].Columns[kv.Value.Name]);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #endregion Other entity functions
    }
}
