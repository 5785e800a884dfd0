/*
 * Keeps a set of section 2D views keyed by view name and treats them as one plot, with a
 * visibility flag for each view. The views' tube extents give the bounds, and those bounds fix the
 * scale factors that map the layout onto the plot area. The page image is drawn by handing this
 * object and a legend to a metafile exporter; the up-to-date flags are kept in step with each
 * member view. The object writes itself to a binary record and reads it back. On reading, it
 * re-links the stored view names to the project's sections, adopting, creating or skipping views
 * as each case needs.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Windows.Forms;
using RENREDOR.Classes.Static;
using RENREDOR.Plugins.Controls;
using RENREDOR.TubePro.Classes;
using System.Linq;

namespace GUI.Views
{
    public class MultiView2D : BaseObject
    {
        /// <summary>
        /// Project used to look up legends, data sources and the layout's sections; it is cleared
        /// in Dispose, so lookups after disposal fail and fall to the catch blocks.
        /// </summary>
        private TubeProUI.Project _project;
        public TubeLayout Layout;

        /// <summary>
        /// Member views keyed by View2D.Name, so two views sharing a name cannot both be members;
        /// every lookup, removal and visibility change goes through this key.
        /// </summary>
        public Dictionary<string, ViewItem> Views = new Dictionary<string, ViewItem>();

        /// <summary>
        /// Backing flag for ReportImageUpToDate; the getter can still report false when this is
        /// true, if there are no page images or some member view is stale.
        /// </summary>
        private bool _ReportImageUpToDate;
        /// <summary>
        /// Plot area size: the width is passed to MakeMetafileMD, and both values are the
        /// numerators in CalculateDScale; ReadFromFile reads the stored values without assigning
        /// them, so these defaults remain.
        /// </summary>
        public double plotAreaWidth = 11520;
        public double plotAreaHeight = 8640;
        public double plotAreaLeft = 1;
        public double plotAreaTop = 1;
        public double PlotTubeCompX;
        public double PlotTubeCompY;

        /// <summary>
        /// Scale factors set by CalculateDScale; only dscale is written to and read from the file,
        /// while dscaleX and dscaleY are recomputed.
        /// </summary>
        public double dscale = 1;
        public double dscaleX = 1;
        public double dscaleY = 1;

        internal string TempFileName;

        public override void Dispose()
        {
            // The view objects are disposed, but the dictionary keeps its entries, so Views still
            // holds the disposed views afterwards.
            _project = null;
            foreach (KeyValuePair<string, ViewItem> kvp in Views)
                kvp.Value.View.Dispose();

            Layout = null;
            base.Dispose();
        }

        public MultiView2D(TubeLayout layout, TubeProUI.Project project)
        {
            _project = project;
            Layout = layout;

            // The property set is tied to this object before any custom property is registered
            // below.
            BaseProperties.Owner = this;

            CustomProperty item;
            CustomProperty name;

            // Registers the fixed property set in order; Name, Component, Data Source and Legend
            // are hidden, and the two YesNo flags start at "No".
            item = BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
            item.Reserved = true;
            item.Value = "Multi View 2D";
            item.Hidden = true;
            BaseProperties.AddCustomProperty("Properties", CustomProperty.PropertyType.Category).Reserved = true;
            name = BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
            name.Reserved = true;
            name.Hidden = true;
            BaseProperties.AddCustomProperty("View Name", CustomProperty.PropertyType.Text).Reserved = true;
            CustomProperty comp;
            comp = BaseProperties.AddCustomProperty("Component", CustomProperty.PropertyType.List);
            comp.Reserved = true;
            comp.Hidden = true;
            CustomProperty ds;
            ds = BaseProperties.AddCustomProperty("Data Source", CustomProperty.PropertyType.List);
            ds.Reserved = true;
            ds.Hidden = true;

            CustomProperty matchDefectsSections;
            matchDefectsSections = BaseProperties.AddCustomProperty("Match Defects/Section Names", CustomProperty.PropertyType.YesNo);
            matchDefectsSections.Reserved = true;
            matchDefectsSections.Value = "No";

            BaseProperties.AddCustomProperty("Section Column Name", CustomProperty.PropertyType.Text).Reserved = true;

            CustomProperty leg;
            leg = BaseProperties.AddCustomProperty("Legend", CustomProperty.PropertyType.List);
            leg.Reserved = true;
            leg.Hidden = true;

            BaseProperties.AddCustomProperty("Highlight Selected Tubes", CustomProperty.PropertyType.YesNo).Value = "No";

        }

        /// <summary>
        /// The display name: "View Name" when it is non-empty, otherwise the hidden "Name"
        /// property, and null if either lookup throws.
        /// </summary>
        public string ViewName
        {
            get
            {
                try
                {
                    if (BaseProperties.CustomProperty("View Name").Value != "" && BaseProperties.CustomProperty("View Name").Value != null)
                        return BaseProperties.CustomProperty("View Name").Value;

                    return BaseProperties.CustomProperty("Name").Value;
                }
                catch
                {
                    return null;
                }
            }
            set => BaseProperties.CustomProperty("View Name").Value = value;
        }

        public override void GeneratePageImages(bool skipGraphics = false)
        {
            // Nothing is redrawn while the image is current; unlike the two-flag overload, this
            // path marks the layout geometry as changed before the legend is recalculated.
            if (ReportImageUpToDate) return;
            if ((Legend != null && Legend.ReportImageUpToDate == false))
            {
                _project.Layout.GeometryChanged = true;
                Legend.Calculate();
            }

            var mfe = new MetaFileExport();
            // SetPageImage runs before the flag is set, because it marks every member view as
            // current, which lets the ReportImageUpToDate getter return the stored true.
            SetPageImage(mfe.MakeMetafileMD(this, plotAreaWidth, null));
            ReportImageUpToDate = true;
            ReportImageWasUpdated = true;
        }

        /// <summary>
        /// Same as the override, but it passes the hit-spot and classification flags through to the
        /// exporter and does not touch the layout's GeometryChanged.
        /// </summary>
        public void GeneratePageImages(bool generateHitSpots = false, bool bypassTubeClassification = false)
        {
            if (ReportImageUpToDate) return;
            if ((Legend != null && Legend.ReportImageUpToDate == false))
                 Legend.Calculate();

            MetaFileExport mfe = new MetaFileExport();
            SetPageImage(mfe.MakeMetafileMD(this, plotAreaWidth, null, generateHitSpots, bypassTubeClassification));
            ReportImageUpToDate = true;
            ReportImageWasUpdated = true;
        }

        /// <summary>
        /// Recalculates the given legend against this object's data source before rendering; any
        /// exception is swallowed, so a failure leaves the old image and flags unchanged.
        /// </summary>
        public void GeneratePageImages(Legend legend)
        {
            try
            {
                if (!ReportImageUpToDate)
                {
                    if (legend != null)
                        legend.Calculate("", BaseProperties.CustomProperty("Data Source").Value);

                    var mfe = new MetaFileExport();
                    SetPageImage(mfe.MakeMetafileMD(this, plotAreaWidth, legend));
                    ReportImageUpToDate = true;
                    ReportImageWasUpdated = true;
                }
            }
            catch
            {
                //
            }
        }

        /// <summary>
        /// In order to allow one to update the defect plot with datasource filtering, we need to be able to force generating the images.  This is
        /// called from the Defect plot because we need a connection in order to use the filter.
        /// </summary>
        /// <param name="legend"></param>
        public void ForceGeneratePageImages(Legend legend)
        {
            // No up-to-date check here, so the legend is recalculated and the image replaced on
            // every call.
            if (legend != null)
                legend.Calculate("", BaseProperties.CustomProperty("Data Source").Value);

            var mfe = new MetaFileExport();
            SetPageImage(mfe.MakeMetafileMD(this, plotAreaWidth, legend));
            ReportImageUpToDate = true;
            ReportImageWasUpdated = true;
        }

        /// <summary>
        /// The legend is recalculated and passed to MakeMetafileMD here, so the rendered
        /// page uses the legend argument.
        /// </summary>
        public void GeneratePageImages(Legend legend, bool generateHitSpots = false, bool bypassTubeClassification = false)
        {
            // Returns early when the image is current, so the legend passed in is not recalculated
            // in that case.
            if (ReportImageUpToDate) return;

            if (legend != null)
                legend.Calculate("", BaseProperties.CustomProperty("Data Source").Value);

            var mfe = new MetaFileExport();
            SetPageImage(mfe.MakeMetafileMD(this, plotAreaWidth, legend, generateHitSpots, bypassTubeClassification));
            ReportImageUpToDate = true;
            ReportImageWasUpdated = true;
        }

        public void ResetViews()
        {
            // Replaces the dictionary rather than clearing it, and leaves the removed views'
            // MultiView back-references as they were.
            Views = new Dictionary<string, ViewItem>();
        }

        public List<View2D> ViewList
        {
            get
            {
                // Builds a new list on each get, so changes to the returned list do not affect
                // Views.
                List<View2D> _vl = new List<View2D>();
                foreach (ViewItem vi in Views.Values)
                    _vl.Add(vi.View);

                return _vl;
            }
            set
            {
                // The setter replaces the membership outright; each view is added as visible, and
                // duplicate names keep only the first.
                ResetViews();
                foreach (View2D vi in value)
                    AddView(vi);
            }
        }

        /// <summary>
        /// Creates a view for a Section..  If Multiple Views were already created for a Multiview,
        /// this will only add a single view of the section.
        /// </summary>
        public void Initialize()
        {
            try
            {
                // Rebuilds membership from the first view of each section that has one; because
                // the catch is empty, an exception partway leaves only the sections processed so
                // far.
                Views = new Dictionary<string, ViewItem>();
                foreach (Section s in _project.Layout.Sections)
                    if (s.Views.Count > 0)
                        AddView(s.Views[0]);
            }
            catch
            {
                //
            }
        }

        public class ViewItem
        {
            public View2D View;
            public bool Visible;

            /// <summary>
            /// Shows the owning section's name, for example "Section: A"; falls back to the type
            /// name when View is null or the lookup throws.
            /// </summary>
            public override string ToString()
            {
                try
                {
                    if (View != null)
                        return "Section: " + View.Section.Name;

                    return base.ToString();
                }
                catch
                {
                    return base.ToString();
                }
            }
        }

        /// <summary>
        /// Adds a newly created view of a section and return it
        /// </summary>
        public ViewItem AddView(Section s)
        {
            // Reuses an existing member whose view belongs to this section, so calling twice with
            // the same section creates only one new view.
            foreach (var vi in Views)
            {
                if (vi.Value.View.Section == s)
                    return vi.Value;
            }

            // Otherwise the section makes a new view, which is then added as visible through the
            // View2D overload.
            return AddView(s.AddView());
        }

        public ViewItem AddView(View2D v)
        {
            return AddView(v, true);
        }

        /// <summary>
        /// Adds the view under its name and links it back to this object, or returns the existing
        /// item unchanged (its Visible is not updated); any exception, such as a null view, yields
        /// null.
        /// </summary>
        public ViewItem AddView(View2D v, bool visible)
        {
            try
            {
                if (!Views.ContainsKey(v.Name))
                {
                    ViewItem vi = new ViewItem();
                    vi.View = v;
                    vi.Visible = visible;
                    vi.View.Section = v.Section;
                    vi.View.MultiView = this;

                    //set default values for the view based on the row type
                    if (!_project.ProjectFileReadInProgress)
                    {
                        if (vi.View.Section.Rows.Count > 0)
                        {
                            // The row type comes from the first tube of the first row: Circular
                            // and Grid get their own defaults, and Vertical or an enum value of 0
                            // gets the vertical/horizontal defaults; a first row with no tubes
                            // throws, and the catch returns null.
                            if (vi.View.Section.Rows[0].Tubes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Circular)
                                vi.View.SetDefaultCircularValues();
                            else if (vi.View.Section.Rows[0].Tubes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Grid)
                                vi.View.SetDefaultGridValues();
                            else if ((vi.View.Section.Rows[0].Tubes[0].RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Vertical) || vi.View.Section.Rows[0].Tubes[0].RowDirection == 0)
                                vi.View.SetDefaultVertHorzValues();
                        }
                    }

                    Views.Add(vi.View.Name, vi);
                    return vi;
                }

                return Views[v.Name];
            }
            catch
            {
                return null;
            }
        }

        public void RemoveView(View2D v)
        {
            try
            {
                // Removes by name; the removed view keeps its MultiView reference.
                Views.Remove(v.Name);
            }
            catch
            {
                //
            }
        }

        public void SetViewVisible(View2D v, bool visible)
        {
            try
            {
                // An unknown view throws KeyNotFoundException, which is swallowed, so the call
                // does nothing.
                Views[v.Name].Visible = visible;
            }
            catch
            {
                //
            }
        }

        public bool GetViewVisible(View2D v)
        {
            try
            {
                // Views that are not members report false rather than throwing.
                return Views[v.Name].Visible;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Horizontal extent of every member, visible or not, in layout coordinates: each section's
        /// offset plus its outermost tube centres widened by half the OD. For example XOffset 10
        /// with the leftmost tube at X 5 and OD 2 gives a left edge of 14. With no views the two
        /// seeds stay put and the result is positive infinity.
        /// </summary>
        public double Width
        {
            get
            {
                double minX = double.MaxValue;
                double maxX = double.MinValue;

                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {
                    double imgHeight = 0;

                    minX = Math.Min(minX, kvp.Value.View.Section.XOffset + kvp.Value.View.Section.LeftMostTube.X - kvp.Value.View.Section.LeftMostTube.OD / 2 - imgHeight);
                    maxX = Math.Max(maxX, kvp.Value.View.Section.XOffset + kvp.Value.View.Section.RightMostTube.X + kvp.Value.View.Section.RightMostTube.OD / 2 + imgHeight);
                }

                return Math.Abs(maxX - minX);
            }
        }

        /// <summary>
        /// Like Width, but it counts only visible views, so hidden sections affect the width and
        /// not the height.
        /// </summary>
        public double Height
        {
            get
            {
                double minY = double.MaxValue;
                double maxY = double.MinValue;

                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {
                    double imgHeight = 0;

                    if (kvp.Value.Visible)
                    {
                        minY = Math.Min(minY, kvp.Value.View.Section.YOffset + kvp.Value.View.Section.TopMostTube.Y - kvp.Value.View.Section.TopMostTube.OD / 2 - imgHeight);
                        maxY = Math.Max(maxY, kvp.Value.View.Section.YOffset + kvp.Value.View.Section.BottomMostTube.Y + kvp.Value.View.Section.BottomMostTube.OD / 2 + imgHeight);
                    }
                }

                return Math.Abs(maxY - minY);
            }
        }

        public Legend Legend
        {
            get
            {
                try
                {

                    // Resolves the legend by the name stored in the "Legend" property; when the
                    // project has no such legend, the first member view's legend is used, and with
                    // no members ElementAt throws and null is returned.
                    if (_project.Legend(BaseProperties.CustomProperty("Legend").Value) == null)
                    {
                        var firstLegend = Views.ElementAt(0);
                        return firstLegend.Value.View.Legend;
                    }


                    return _project.Legend(BaseProperties.CustomProperty("Legend").Value);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    // Only the name is stored, so the getter looks the legend up again in the
                    // project each time.
                    if (value != null)
                        BaseProperties.CustomProperty("Legend").Value = value.Name;
                    else
                        BaseProperties.CustomProperty("Legend").Value = null;
                }
                catch
                {
                    //
                }
            }
        }

        public RENREDOR.Classes.Objects.DataSource DataSource
        {
            get
            {
                try
                {
                    // Resolved by name through the project each time; a null value in the setter
                    // throws inside the try, so the stored name is left unchanged.
                    return _project.DataSource(BaseProperties.CustomProperty("Data Source").Value);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    BaseProperties.CustomProperty("Data Source").Value = value.Name;
                }
                catch
                {
                    //
                }
            }
        }

        public override bool ReportImageUpToDate
        {
            get
            {
                // With no page image the stored flag is reset to false, so an image is generated
                // even if the flag was set earlier.
                if (PageImages.Count == 0)
                    _ReportImageUpToDate = false;

                //must check on each view too..
                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {
                    // Any stale member view makes the whole multi-view stale, which forces the
                    // GeneratePageImages paths to render again.
                    if (!kvp.Value.View.ReportImageUpToDate)
                    {
                        return false;
                    }
                }

                return _ReportImageUpToDate;
            }
            set => _ReportImageUpToDate = value;
        }

        /// <summary>
        /// Tube with the smallest X over all members, hidden or not; section offsets are not added,
        /// unlike Width. Ties keep the first view found, and with no views the result is null.
        /// </summary>
        public Tube LeftMostTube
        {
            get
            {
                try
                {
                    double min = double.MaxValue;
                    Tube l;
                    Tube leftm = null;

                    foreach (KeyValuePair<string, ViewItem> kvp in Views)
                    {
                        l = kvp.Value.View.Section.LeftMostTube;
                        if (l.X < min)
                        {
                            min = l.X;
                            leftm = l;
                        }
                    }

                    return leftm;
                }
                catch
                {
                    return null;
                }
            }
        }

        public Tube RightMostTube
        {
            get
            {
                try
                {
                    double max = double.MinValue;
                    Tube r;
                    Tube rightm = null;

                    foreach (KeyValuePair<string, ViewItem> kvp in Views)
                    {
                        r = kvp.Value.View.Section.RightMostTube;
                        if (r.X > max)
                        {
                            max = r.X;
                            rightm = r;
                        }
                    }

                    return rightm;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Smallest Y counts as top, matching Height, where the top tube's Y minus half its OD is
        /// the minimum.
        /// </summary>
        public Tube TopMostTube
        {
            get
            {
                try
                {
                    double min = double.MaxValue;
                    Tube t;
                    Tube topm = null;

                    foreach (KeyValuePair<string, ViewItem> kvp in Views)
                    {
                        t = kvp.Value.View.Section.TopMostTube;
                        if (t.Y < min)
                        {
                            min = t.Y;
                            topm = t;
                        }
                    }

                    return topm;
                }
                catch
                {
                    return null;
                }
            }
        }

        public Tube BottomMostTube
        {
            get
            {
                try
                {
                    double max = double.MinValue;
                    Tube b;
                    Tube bottomm = null;

                    foreach (KeyValuePair<string, ViewItem> kvp in Views)
                    {
                        b = kvp.Value.View.Section.BottomMostTube;
                        if (b.Y > max)
                        {
                            max = b.Y;
                            bottomm = b;
                        }
                    }

                    return bottomm;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Marks every member view as current and not updated, then replaces the page list with a
        /// single page numbered 1 that holds the image.
        /// </summary>
        public void SetPageImage(System.Drawing.Image img)
        {

            foreach (KeyValuePair<string, ViewItem> kvp in Views)
            {
                kvp.Value.View.ReportImageUpToDate = true;
                kvp.Value.View.ReportImageWasUpdated = false;
            }

            PageImages = new List<PageImage>();
            PageImages.Add(new PageImage(1, this, img));
        }

        public override void WriteToFile(BinaryWriter file)
        {
            // Record layout: base properties, base members, seven doubles, legend name (empty when
            // none), view count, then section name, view name and visible flag for each view;
            // ReadFromFile must consume fields in exactly this order.
            base.BaseProperties.WriteToFile(file, false, false);
            base.WriteBaseMembers(file);

            file.Write(plotAreaWidth);
            file.Write(plotAreaHeight);
            file.Write(plotAreaLeft);
            file.Write(plotAreaTop);
            file.Write(PlotTubeCompX);
            file.Write(PlotTubeCompY);
            // dscaleX and dscaleY are not stored; CalculateDScale recomputes them.
            file.Write(dscale);

            if (Legend != null) FileHandlingFunctions.WriteString(file, Legend.Name);
            else FileHandlingFunctions.WriteString(file, "");

            // Both branches write the count, so the reader always finds an Int32 here, even with
            // no views.
            if (Views.Count > 0)
            {
                file.Write(Views.Count);
                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {
                    FileHandlingFunctions.WriteString(file, kvp.Value.View.Section.Name);
                    FileHandlingFunctions.WriteString(file, kvp.Value.View.Name);
                    file.Write(kvp.Value.Visible);
                }
            }
            else
            {
                file.Write(0);
            }
        }

        public override void ReadFromFile(BinaryReader file)
        {
            ReadFromFile(file, false, false);
        }

        public void ReadFromFile(BinaryReader file, bool skipAddingViews = false, bool calledFromDwg = false)
        {
            try
            {
                // The version returned from the base properties decides, further down, whether
                // each view entry has a visible flag.
                double ver = base.BaseProperties.ReadFromFile(file);
                base.ReadBaseMembers(file);

                // Records that have no "Highlight Selected Tubes" property get it added with the
                // constructor's default of "No".
                if (!BaseProperties.CustomPropertyExists("Highlight Selected Tubes"))
                    BaseProperties.AddCustomProperty("Highlight Selected Tubes", CustomProperty.PropertyType.YesNo).Value = "No";

                // Width and height are read only to advance the stream; the current plot area size
                // is kept.
                file.ReadDouble(); //plotAreaWidth;
                file.ReadDouble(); //plotAreaHeight;
                plotAreaLeft = file.ReadDouble();
                plotAreaTop = file.ReadDouble();
                PlotTubeCompX = file.ReadDouble();
                PlotTubeCompY = file.ReadDouble();
                dscale = file.ReadDouble();

                string legName = FileHandlingFunctions.ReadString(file);

                // An empty name leaves the Legend property as it was; a name the project does not
                // know stores null.
                if (legName != "")
                    Legend = _project.Legend(legName);

                int viewCount = file.ReadInt32();

                // With either flag set, the existing membership is kept and the loop below only
                // consumes the entries, so the stream stays aligned for the reader that follows.
                if (!skipAddingViews && !calledFromDwg)
                    Views = new Dictionary<string, ViewItem>();

                for (int i = 0; i < viewCount; i++)
                {
                    string sName = FileHandlingFunctions.ReadString(file);
                    string vName = FileHandlingFunctions.ReadString(file);
                    bool visible = true;
                    // Records older than version 1.27 have no visible flag, so their views load as
                    // visible.
                    if (ver >= 1.27)
                        visible = file.ReadBoolean();


                    if (!skipAddingViews && !calledFromDwg && sName != "")
                    {
                        // An unknown section name falls back to the project's first section, so
                        // the view entry is attached there rather than dropped.
                        Section s = _project.Layout.Section(sName);

                        if (s == null) //section may have been deleted or changed
                            if (_project.Layout.Sections.Count > 0)
                                s = _project.Layout.Sections[0];

                        if ((s != null) && (vName != ""))
                        {
                            //two options, multiview exists, or not
                            if (s.View(vName) != null)
                            {
                                // Found view has no owner: it is adopted, and the stored
                                // visibility is applied.
                                if (s.View(vName).MultiView == null)
                                {

                                    ViewItem vi = this.AddView(s.View(vName));
                                    vi.View.MultiView = this;
                                    vi.Visible = visible;
                                }
                                else
                                {
                                    // Found view already belongs to another multi-view: a new view
                                    // is created on the section for this one, so the two
                                    // multi-views do not share a View2D.
                                    if (s.View(vName).MultiView != this)
                                    {
                                        ViewItem vi = this.AddView(s.AddView());
                                        vi.View.MultiView = this;
                                        vi.Visible = visible;
                                    }
                                    else
                                    {
                                        //move view to this multiview
                                        if (!Views.ContainsKey(vName))
                                        {
                                            ViewItem vi = this.AddView(s.View(vName));
                                            vi.View.MultiView = this;
                                            vi.Visible = visible;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //could not find the view for the section - possible the singe 2D view
                                if (s.Views.Count > 1)
                                {
                                    // Stored view missing and the section has several views: the
                                    // existing member is returned if the second view is already
                                    // here; otherwise the first view is added only when this
                                    // multi-view is still empty. The stored visibility is not
                                    // applied in this branch.
                                    if (Views.ContainsKey(s.Views[1].Name))
                                        AddView(s.Views[1]);
                                    else
                                        if (Views.Count == 0)
                                        AddView(s.Views[0]);
                                }
                                else
                                {

                                    // A section with no views first gets one view, and a second
                                    // new view is then added here, so that section ends with two
                                    // views and the newer one belongs to this object.
                                    if (s.Views.Count == 0)
                                        s.AddView();
                                    ViewItem vi = this.AddView(s.AddView());
                                    vi.View.MultiView = this;
                                    vi.Visible = visible;
                                }
                            }
                        }
                    }
                }

                // The catch below rethrows, so any read error goes to the caller after the stream
                // has been partly read.
                ApplyProperties();
            }
            catch
            {
                // A record that cannot be read fails the read of the file it is in.
                throw;
            }
        }

        public void ApplyProperties()
        {
        }

        /// <summary>
        /// Unlike Width, this counts only visible views and uses tube centres without OD or section
        /// offset; for example centres at X 3 and 9 give 6. With nothing visible the result is
        /// negative infinity.
        /// </summary>
        public double VisibleWidth
        {
            get
            {
                double minX = double.MaxValue;
                double maxX = double.MinValue;

                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {
                    if (kvp.Value.Visible)
                    {
                        minX = Math.Min(minX, kvp.Value.View.Section.LeftMostTube.X);
                        maxX = Math.Max(maxX, kvp.Value.View.Section.RightMostTube.X);
                    }
                }

                return maxX - minX;
            }
        }

        public double VisibleHeight
        {
            get
            {
                double minY = double.MaxValue;
                double maxY = double.MinValue;

                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {
                    if (kvp.Value.Visible)
                    {
                        minY = Math.Min(minY, kvp.Value.View.Section.TopMostTube.Y);
                        maxY = Math.Max(maxY, kvp.Value.View.Section.BottomMostTube.Y);
                    }
                }

                return maxY - minY;
            }
        }

        /// <summary>
        /// Smallest centre X among visible views; it stays double.MaxValue when none are visible.
        /// </summary>
        public double VisibleLeft
        {
            get
            {
                double minX = double.MaxValue;

                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {
                    if (kvp.Value.Visible)
                    {
                        minX = Math.Min(minX, kvp.Value.View.Section.LeftMostTube.X);
                    }
                }

                return minX;
            }
        }

        public double VisibleTop
        {
            get
            {
                double minY = double.MaxValue;

                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {

                    if (kvp.Value.Visible)
                    {
                        minY = Math.Min(minY, kvp.Value.View.Section.TopMostTube.Y);
                    }
                }

                return minY;
            }
        }


        public bool HideInProjectBrowser
        {
            get
            {
                // The property is created on first access, in the getter as well as the setter, so
                // older records without it read as the Boolean's default.
                if (!this.BaseProperties.CustomPropertyExists("HideInProjectBrowser"))
                    BaseProperties.AddCustomProperty("HideInProjectBrowser", CustomProperty.PropertyType.Boolean);

                return this.BaseProperties.CustomProperty("HideInProjectBrowser").BoolValue;
            }
            set
            {
                if (!this.BaseProperties.CustomPropertyExists("HideInProjectBrowser"))
                    BaseProperties.AddCustomProperty("HideInProjectBrowser", CustomProperty.PropertyType.Boolean);

                this.BaseProperties.CustomProperty("HideInProjectBrowser").BoolValue = value;
            }
        }

        public void CalculateDScale()
        {
            try
            {
                var _units = _project.Layout.UnitSet;

                // dscale fits the larger dimension; for example Width 200 and Height 100 give
                // 11520 / 200 = 57.6. dscaleX and dscaleY use the visible extents independently,
                // so the aspect ratio may not be kept.
                if (Width > Height)
                    dscale = plotAreaWidth / Width;
                else
                    dscale = plotAreaHeight / Height;

                // Double division by zero yields infinity rather than throwing, so the empty catch
                // only covers failures such as a cleared project or a throwing tube lookup.
                dscaleX = plotAreaWidth / VisibleWidth;
                dscaleY = plotAreaHeight / VisibleHeight;
            }
            catch { }
        }

        public void AddTreeNodes(TreeView tv, TreeNodeCollection nodes)
        {
            try
            {
                // The multi-view node goes into the given collection, while the "2D Views" node is
                // added at the root of the tree, not under it.
                TreeNode tn = nodes.Add("Component Map View: " + Name);
                tn.ImageKey = "multimap";
                tn.SelectedImageKey = "multimap";
                tn.Tag = this;

                TreeNode tn3 = tv.Nodes.Add("2D Views");
                tn3.ImageKey = "map";
                tn3.SelectedImageKey = "map";

                foreach (KeyValuePair<string, ViewItem> kvp in Views)
                {
                    // Each view node is keyed by view name, tagged with its ViewItem rather than
                    // the View2D, and checked from its visibility; the view then adds its own
                    // child nodes.
                    TreeNode tn2 = tn3.Nodes.Add(kvp.Value.View.Name, "Section: " + kvp.Value.View.Section.Name + "-" + kvp.Value.View.Name);
                    tn2.ImageKey = "section";
                    tn2.SelectedImageKey = "section";
                    tn2.Tag = kvp.Value;
                    tn2.Checked = kvp.Value.Visible;

                    kvp.Value.View.AddTreeNodes(tv, tn2.Nodes);
                }
                // Check boxes are hidden on the two group nodes only; the view nodes keep theirs
                // to toggle visibility.
                TreeViewHelper.hideCheck(tv, tn3);
                TreeViewHelper.hideCheck(tv, tn);
            }
            catch
            {
                //object refrences...
            }
        }
    }
}
