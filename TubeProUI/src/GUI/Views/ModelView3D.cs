/*
 * Manages a 3D report view of the tubing component as a list of snapshots. Each snapshot holds a
 * camera, six clipping planes, per-shape render states, a legend and label toggles; the view also
 * keeps notes and named model states. GeneratePageImages prepares the main form's shared temp
 * viewport and builds tube blocks once. For every snapshot it then gets entities from
 * Render3DSnapshotView, applies them through RestoreRenderStates, rasterises the result and keeps
 * a 32bpp bitmap, which PageImages hands out by index. WriteToFile/ReadFromFile and
 * WriteSnapshots/ReadSnapshotsFromFile serialise everything in matching fixed orders, storing
 * render-state owners as string keys that are resolved back to live objects on reading.
 * Snapshots[0] acts as the main view for the view-level clip properties and for the camera and
 * render states written by WriteToFile.
 */
using System;
using System.Collections.Generic;
using RENREDOR.Classes.Static;
using RENREDOR.Plugins.TubePro.Classes.Geometry3D;
using static RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts;
using RENREDOR.TubePro;
using RENREDOR.TubePro.Classes;
using static RENREDOR.TubePro.Classes.TubingComponent;
using TubeProUI;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using RENREDOR.Plugins.Controls;
using RENREDOR.Plugins.TubePro.Classes.TubingComponent;
using GUI.Views;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;
using Environment = System.Environment;
using Entity = devDept.Eyeshot.Entities.Entity;
using RENREDOR.Classes;
using System.Drawing.Printing;
using devDept.Eyeshot.Translators;

namespace GUI.Views
{
    /// <summary>
    /// Snapshots[0] serves as the view's main snapshot. The view-level clip properties, the camera
    /// and render states in WriteToFile and ReadFromFile, and ReadTubesheetRenderStates all work on
    /// it; the constructor creates that first entry.
    /// </summary>
    public class ModelView3D : BaseObject
    {
        public bool ForceUpdate = false;
        /// <summary>
        /// Backing value for ReportImageUpToDate. Even when this is true, the getter reports false
        /// if the layout's image is stale or a project data source changed.
        /// </summary>
        private bool _ReportImageUpToDate = false;
        /// <summary>
        /// GeneratePageImages raises a zero value to 1 before adding its "#k" layers to the temp
        /// viewport.
        /// </summary>
        public int MaxLayerIndex = 0;
        /// <summary>
        /// Each note that has a location becomes one label in RenderNotes, and the note keeps a
        /// reference to that label so its Visible setter can reach it. Notes are written after the
        /// clip planes by WriteToFile.
        /// </summary>
        public List<Note> Notes = new List<Note>();
        private Project _project = null;
        /// <summary>
        /// Keys come from the model's Name in AddModelBase or from the stored key in ReadFromFile.
        /// Each value keeps its own visibility and colour, which survive the model being replaced
        /// under the same key.
        /// </summary>
        public Dictionary<String, ModelState> ModelStates = new Dictionary<string, ModelState>();
        public List<Entity> Entities = new List<Entity>();
        /// <summary>
        /// Rendered, saved and turned into page images in list order; a snapshot's position here is
        /// its PageImage index.
        /// </summary>
        public List<Snapshot> Snapshots = new List<Snapshot>();
        /// <summary>
        /// Kept apart from Snapshots, so the rendering, page-image and save loops over Snapshots do
        /// not include it.
        /// </summary>
        public Snapshot ModelViewSnapshot;
        
        /// <summary>
        /// Snapshots release their bitmaps, thumbnails and cameras, while model states only drop
        /// their model reference. The empty catch lets base.Dispose run even when one of them
        /// throws, though the remaining items of that loop are then skipped.
        /// </summary>
        public override void Dispose()
        {
            try
            {
                _project = null;
                foreach (Snapshot s in Snapshots) s.Dispose();
                foreach (KeyValuePair<string, ModelState> o in ModelStates) o.Value.Dispose();
            }
            catch
            {
            }
            base.Dispose();
        }
        
        /// <summary>
        /// The project must not be null: Snapshot's constructor reads its ClassifyingLegend, and
        /// AddSnapshot, rendering and reading all go through _project.
        /// </summary>
        public ModelView3D(Project p)
        {
            _project = p;
            BaseProperties.Owner = this;
            // TYPE is a hidden, reserved category whose value doubles as its caption, marking the
            // object's kind among its properties.
            CustomProperty ci = BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
            ci.Value = "3D Model View";
            ci.Caption = ci.Value;
            ci.Hidden = true;
            ci.Reserved = true;

            CustomProperty gn = BaseProperties.AddCustomProperty("General", CustomProperty.PropertyType.Category);
            gn.GroupIndex = 1;
            gn.Reserved = true;
            BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text).Hidden = true;
            BaseProperties.AddCustomProperty("View Name", CustomProperty.PropertyType.Text);
            CustomProperty vz = BaseProperties.AddCustomProperty("Zoom To Extents", CustomProperty.PropertyType.YesNo);
            vz.Hidden = true;
            vz.Visible = false;
            vz.Reserved = true;
            vz.Value = "Yes";
            CustomProperty lg = BaseProperties.AddCustomProperty("Legend Name", CustomProperty.PropertyType.Text);

            lg.Caption = "Result Table Name";
            lg.GroupIndex = 1;

            // This "Default" snapshot becomes Snapshots[0]; it is not named through AddSnapshot's
            // counter.
            Snapshot ss = new Snapshot(_project, this);
            ss.Name = "Default";
            Snapshots.Add(ss);
            // Starts at 1 to count the default snapshot, so the first AddSnapshot call produces
            // number 2.
            CustomProperty sc = BaseProperties.AddCustomProperty("snapshot_count", CustomProperty.PropertyType.Number);
            sc.Hidden = true;
            sc.Visible = false;
            sc.Reserved = true;
            sc.Value = "1";

            ModelViewSnapshot = new Snapshot(_project, this);
            ModelViewSnapshot.Name = "ModelView";
        }

        /// <summary>
        /// Each call increments snapshot_count and names the new snapshot after the view's Name.
        /// For example, a view named "Main" with a count of 1 yields "Main-Snapshot2" and stores 2.
        /// The count is never lowered in this class, so a number is not handed out twice by it.
        /// </summary>
        public Snapshot AddSnapshot()
        {
            try
            {
                Snapshot ss = new Snapshot(_project, this);
                #region snapshot count
                int i = BaseProperties.CustomProperty("snapshot_count").IValue + 1;
                BaseProperties.CustomProperty("snapshot_count").IValue = i;
                ss.Name = Name + "-Snapshot" + i;
                #endregion
                Snapshots.Add(ss);
                // The layout's shell is tinted white at alpha 55 of 255, and the new snapshot gets
                // a visible shell render state in the same colour, so every added snapshot starts
                // with a mostly transparent shell.
                RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts.Shell s = _project.Layout.Component.Shell;

                s.Color = System.Drawing.Color.FromArgb(55, 255, 255, 255);
                // GetRenderState adds the shell's state because the new snapshot has none yet.
                // DuplicateSnapshot relies on this entry existing before it copies states.
                RenderState r = GetRenderState(s, ss);
                r.Color = System.Drawing.Color.FromArgb(55, 255, 255, 255);
                r.Visible = true;
                return ss;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name. With duplicate names the earliest snapshot
        /// wins, and a miss returns null rather than throwing.
        /// </summary>
        public Snapshot GetSnapshot(string name)
        {
            try
            {
                foreach (Snapshot s in Snapshots)
                {
                    if (s.Name == name) return s;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Kept in the "Legend Name" property, shown with the caption "Result Table Name". The
        /// catch returns null if the lookup throws.
        /// </summary>
        public Legend Legend
        {
            get
            {
                try
                {
                    return _project.Legend(BaseProperties.CustomProperty("Legend Name").Value);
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
                    if (value != null)
                    {
                        BaseProperties.CustomProperty("Legend Name").Value = value.Name;
                    }
                    else
                    {
                        BaseProperties.CustomProperty("Legend Name").Value = null;
                    }
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// An empty or null View Name falls back to the hidden Name property, so assigning "" makes
        /// the getter show Name again. Null comes back only when the lookups throw.
        /// </summary>
        public string ViewName
        {
            get
            {
                try
                {
                    if ((BaseProperties.CustomProperty("View Name").Value != "") && (BaseProperties.CustomProperty("View Name").Value != null))
                        return BaseProperties.CustomProperty("View Name").Value;
                    return BaseProperties.CustomProperty("Name").Value;
                }
                catch
                {
                    return null;
                }
            }
            set { BaseProperties.CustomProperty("View Name").Value = value; }
        }

        /// <summary>
        /// The getter hands out the live plane object of Snapshots[0]. The setter copies clones of
        /// the normal and plane, plus the distance and active flag, into that existing object. This
        /// keeps the caller's plane independent and lets anything already holding the stored plane
        /// see the change. The other five view-level clip properties follow the same pattern.
        /// </summary>
        public ClippingPlane clipLeft
        {
            get => Snapshots[0]._clipLeft;
            set
            {
                Snapshots[0]._clipLeft.Normal = (Vector3D)value.Normal.Clone();
                Snapshots[0]._clipLeft.Plane = (Plane)value.Plane.Clone();
                Snapshots[0]._clipLeft.Distance = value.Distance;
                Snapshots[0]._clipLeft.Active = value.Active;
            }
        }

        public ClippingPlane clipFront
        {
            get => Snapshots[0]._clipFront;
            set
            {
                Snapshots[0]._clipFront.Normal = (Vector3D)value.Normal.Clone();
                Snapshots[0]._clipFront.Plane = (Plane)value.Plane.Clone();
                Snapshots[0]._clipFront.Distance = value.Distance;
                Snapshots[0]._clipFront.Active = value.Active;
            }
        }

        public ClippingPlane clipTop
        {
            get => Snapshots[0]._clipTop;
            set
            {
                Snapshots[0]._clipTop.Normal = (Vector3D)value.Normal.Clone();
                Snapshots[0]._clipTop.Plane = (Plane)value.Plane.Clone();
                Snapshots[0]._clipTop.Distance = value.Distance;
                Snapshots[0]._clipTop.Active = value.Active;
            }
        }

        public ClippingPlane clipRight
        {
            get => Snapshots[0]._clipRight;
            set
            {
                Snapshots[0]._clipRight.Normal = (Vector3D)value.Normal.Clone();
                Snapshots[0]._clipRight.Plane = (Plane)value.Plane.Clone();
                Snapshots[0]._clipRight.Distance = value.Distance;
                Snapshots[0]._clipRight.Active = value.Active;
            }
        }

        public ClippingPlane clipRear
        {
            get => Snapshots[0]._clipRear;
            set
            {
                Snapshots[0]._clipRear.Normal = (Vector3D)value.Normal.Clone();
                Snapshots[0]._clipRear.Plane = (Plane)value.Plane.Clone();
                Snapshots[0]._clipRear.Distance = value.Distance;
                Snapshots[0]._clipRear.Active = value.Active;
            }
        }

        public ClippingPlane clipBottom
        {
            get => Snapshots[0]._clipBottom;
            set
            {
                Snapshots[0]._clipBottom.Normal = (Vector3D)value.Normal.Clone();
                Snapshots[0]._clipBottom.Plane = (Plane)value.Plane.Clone();
                Snapshots[0]._clipBottom.Distance = value.Distance;
                Snapshots[0]._clipBottom.Active = value.Active;
            }
        }

        /// <summary>
        /// Pushes a snapshot's look onto the live entities. Every tube entity is first made visible
        /// so tubes without a state still show. Then each state is rebound to a current owner where
        /// needed, and its visibility and colour are applied to the owner's entities. States that
        /// cannot be rebound or have no owner are removed from the snapshot afterwards. When
        /// removeHiddenEntities is true, removedForPdf must be a list; hidden entities are
        /// collected into it.
        /// </summary>
        public void RestoreRenderStates(Snapshot s, bool removeHiddenEntities = false, List<Entity> removedForPdf = null)
        {
            try
            {
                foreach (Tube x in Globals.Project.Layout.GetAllTubes())
                {
                    foreach (Entity e in x.Entities)
                    {
                        e.Visible = true;
                    }
                }

                // Removals are deferred because s.RenderStates is being enumerated; removing
                // inside the loop would throw on the next iteration.
                List<RenderState> RemoveList = new List<RenderState>();
                foreach (RenderState r in s.RenderStates)
                {
                    if (r.Owner != null)
                    {
                        if (r.Owner is Tube)
                        {
                            Tube t = (Tube)r.Owner;
                            // A tube state is matched by position, not identity: the section index
                            // plus the 1-based RowIndex and TubeIndex pick the tube now at that
                            // spot. For example, RowIndex 3 and TubeIndex 5 map to
                            // Rows[2].Tubes[4].
                            if (t.Row.Section.Index < _project.Layout.Sections.Count)
                            {
                                try
                                {
                                    // Count > index - 1 is the bounds test for a 1-based index:
                                    // with 4 rows, RowIndex 4 passes (4 > 3) and RowIndex 5 fails.
                                    if (_project.Layout.Sections[t.Row.Section.Index].Rows.Count > t.RowIndex - 1)
                                    {
                                        if (_project.Layout.Sections[t.Row.Section.Index].Rows[t.RowIndex - 1].Tubes.Count > t.TubeIndex - 1)
                                        {
                                            r.Owner =
                                                _project.Layout.Sections[t.Row.Section.Index].Rows[t.RowIndex - 1].Tubes[t.TubeIndex - 1];
                                        }
                                        else
                                        {
                                            RemoveList.Add(r);
                                        }
                                    }
                                    else
                                    {
                                        RemoveList.Add(r);
                                    }
                                }
                                catch
                                {
                                    RemoveList.Add(r);
                                }
                            }
                            else RemoveList.Add(r);
                        }
                        // Legend items only get visibility, and the continue skips both the colour
                        // step and the hidden-entity collection for them.
                        if (r.Owner is Legend.BaseItem)
                        {
                            foreach (Entity e in r.Owner.Entities)
                            {
                                e.Visible = r.Visible;
                            }
                            continue;
                        }
                        foreach (Entity e in r.Owner.Entities)
                        {
                            // Hidden entities are recorded only when removal is requested;
                            // visibility is still applied to them either way.
                            if (removeHiddenEntities)
                            {
                                if (!r.Visible) removedForPdf.Add(e);
                            }
                            e.Visible = r.Visible;
                            // Silver means "no colour override" and is compared by ARGB value. A
                            // silver read back through Color.FromArgb therefore still counts as
                            // silver, even though it is not the named Color.Silver.
                            if (r.Color.ToArgb() != System.Drawing.Color.Silver.ToArgb())
                            {
                                e.Color = r.Color;
                            }
                        }
                    }
                    else RemoveList.Add(r);
                }

                foreach (RenderState r in RemoveList)
                    s.RenderStates.Remove(r);
            }
            catch
            {
                // Any exception, including a null removedForPdf when removal is requested,
                // discards every render state of the snapshot rather than leaving the list half
                // processed.
                s.RenderStates = new List<RenderState>();
            }
        }

        /// <summary>
        /// Returns the state whose Owner is o by reference, or creates and appends a default one on
        /// a miss (visible, white at alpha 55, type 0), so callers can set values on the result
        /// directly. As long as states are added through this lookup, a snapshot holds at most one
        /// state per owner. Null comes back only when the lookup throws, such as for a null
        /// snapshot.
        /// </summary>
        public RenderState GetRenderState(Shape3D o, Snapshot s)
        {
            try
            {
                foreach (RenderState r in s.RenderStates)
                {
                    if (r.Owner == o)
                        return r;
                }
                RenderState r1 = new RenderState();
                r1.Owner = o;
                s.RenderStates.Add(r1);
                return r1;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Registers a state the same way as GetRenderState but returns the shape's single Entity.
        /// A null shape returns null without registering anything.
        /// </summary>
        public Entity Entity(Shape3D o, Snapshot s)
        {
            try
            {
                if (o != null)
                {
                    foreach (RenderState r in s.RenderStates)
                    {
                        if (r.Owner == o)
                            return o.Entity;
                    }
                    RenderState r1 = new RenderState();
                    r1.Owner = o;
                    s.RenderStates.Add(r1);
                    return o.Entity;
                }
                else return null;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// As Entity, but returns the shape's whole entity list.
        /// </summary>
        public EntityList EntityGroup(Shape3D o, Snapshot s)
        {
            try
            {
                if (o != null)
                {
                    foreach (RenderState r in s.RenderStates)
                    {
                        if (r.Owner == o)
                            return o.Entities;
                    }
                    RenderState r1 = new RenderState();
                    r1.Owner = o;
                    s.RenderStates.Add(r1);
                    return o.Entities;
                }
                else return null;

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Name is the key, so adding a second model with the same name replaces the model in place
        /// while keeping that entry's Visible and Color. A null model throws on model.Name, and the
        /// catch ignores it.
        /// </summary>
        public void AddModelBase(Base3DModel model)
        {
            try
            {
                if (!ModelStates.ContainsKey(model.Name))
                {
                    ModelState ms = new ModelState();
                    ms.Name = model.Name;
                    ms.Model = model;
                    ModelStates.Add(ms.Name, ms);
                }
                else
                {
                    ModelStates[model.Name].Model = model;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removing an unknown name does nothing; Dictionary.Remove throws only for a null key,
        /// which the catch absorbs.
        /// </summary>
        public void RemoveModelBase(string name)
        {
            try
            {
                ModelStates.Remove(name);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Once ReportImageWasUpdated is set, the view reports up to date regardless of anything
        /// else. Otherwise the stored flag counts only while the layout's image is current and no
        /// project data source changed; a stored true with a stale layout image reads as false.
        /// </summary>
        public override bool ReportImageUpToDate
        {
            get
            {
                if (ReportImageWasUpdated) return true;

                bool returnValue = _ReportImageUpToDate;

                if (!_project.Layout.ReportImageUpToDate) returnValue = false;
                if (_project.AnyDataSourceWasChanged) returnValue = false;

                return returnValue;
            }
            // Storing true does not by itself make the getter return true; the layout and
            // data-source checks still apply.
            set => _ReportImageUpToDate = value;
        }

        /// <summary>
        /// Asks every registered model to rebuild its geometry. There is no try here, so an
        /// exception from one model, or a state with no model, stops the loop and reaches the
        /// caller; SaveViewData calls this inside its own try.
        /// </summary>
        public void UpdateGeometry()
        {
            foreach (KeyValuePair<String, ModelState> kvp in ModelStates)
            {
                kvp.Value.Model.UpdateGeometry();
            }
        }

        /// <summary>
        /// Assembles the entities for one snapshot in a fixed order: the snapshot's legend defect
        /// entities, the component's shell and tubes, then the numbering and section-name lines.
        /// RestoreRenderStates runs last so the snapshot's visibility and colours override the
        /// defaults the rebuild just set. Regen is then called on the combined list before it is
        /// returned.
        /// </summary>
        public EntityList Render3DSnapshotView(Snapshot s, bool excludeTubes = false, bool hideShell = false)
        {
            EntityList list = new EntityList();

            #region show everything in case something is turned off
            foreach (Entity ent in list)
            {
                ent.Visible = true;
            }
            #endregion

            #region Legends
            if (s.Legend != null)
            {
                // The legend's previous entities are disposed and replaced here, so entities from
                // an earlier render must not be kept in use elsewhere.
                foreach (Entity e in s.Legend.Entities) e.Dispose();
                s.Legend.Entities = new EntityList();
                s.Legend.DoNotResetBaseItems = false;
                // With no tubes the legend's entity list stays empty, so nothing from the legend
                // reaches the result.
                if (_project.Layout.TubeCount > 0)
                    foreach (Section sec in _project.Layout.Sections)
                    {
                        // For each section the legend is recalculated from that section's tubes at
                        // the snapshot's inspection index. DoNotResetBaseItems is false for the
                        // first section's Calculate and true for every later one, and it is
                        // cleared again after the loop.
                        s.Legend.ForceCalculations = true;
                        s.Legend.BypassEntityBaseProperties = true;
                        s.Legend.ReportImageUpToDate = false;
                        
                        s.Legend.Calculate(sec.GetAllTubes(), s.InspectionIndex);
                        s.Legend.BypassEntityBaseProperties = false;
                        
                        #region 3D Ends
                        // Tube-end and defect entities are built per section from the freshly
                        // calculated legend and appended to it, so after the loop the legend holds
                        // the entities of all sections.
                        s.Legend.Entities.AddRange(new TubingComponentModel().BuildDefectTubeEnds3D(sec, s.Legend, 0));
                        #endregion

                        #region 3D Defects
                        s.Legend.Entities.AddRange(new TubingComponentModel().BuildDefects3D(sec, s.Legend, 0));
                        #endregion
                        
                        s.Legend.DoNotResetBaseItems = true;
                        s.Legend.ForceCalculations = false;
                    }
                s.Legend.DoNotResetBaseItems = false;

                list.AddRange(s.Legend.Entities);
            }
            #endregion

            #region shell and tubes
            // excludeTubes and hideShell are passed through and the other flags are fixed to
            // false. The component's entity list is read right after, so Render3D must have
            // refreshed it first.
            _project.Layout.Component.Render3D(0, null, excludeTubes, false, false, false, hideShell);            
            #endregion

            list.AddRange(_project.Layout.Component.Entities);

            #region s.Show3DTubeNumbering
            // Boiler units get no numbering lines. Other unit types get one set per section, drawn
            // in black and gray using the snapshot's four label toggles.
            if (_project.Layout.Component.UnitType != TubingComponent.UnitTypeEnum.Boiler)
                foreach (Section sec in _project.Layout.Sections)
                    list.AddRange(new RowTubeLines().DrawShapeCoords(sec, System.Drawing.Color.Black, System.Drawing.Color.Gray,
                        s.Show3DTubeNumbering, s.Show3DColNumbering, s.Show3DRowNumbering, s.Show3DSectionNames));
            #endregion
            // Called with the default arguments, so no entities are collected for removal here.
            RestoreRenderStates(s);

            list.Regen();
            return list;
        }

        /// <summary>
        /// Fills a tree with the component's nodes and then, depending on the flags, per-section
        /// view nodes, the classifying legend's nodes and a Notes branch. The snapshot's render
        /// states drive the component and view check marks, and Notes check boxes are hidden when
        /// the snapshot has no render-state list. Any exception stops adding nodes and leaves the
        /// tree partly filled.
        /// </summary>
        public void AddTreeNodes(TreeView tv, TreeNodeCollection nodes, Snapshot snapshot, bool excludeCalcOnly = false, bool showLegendsOnly = false, 
            bool calledFromMainView = false, List<TreeNode> hideList = null)
        {
            try
            {
                _project.Layout.Component.AddTreeNodes(tv, nodes, snapshot.RenderStates, hideList);
                if (!showLegendsOnly)
                {
                    if (!calledFromMainView)
                    {
                        // In this path every section node is appended to hideList, so hideList
                        // must not be null here. A null list throws after the first section node
                        // and ends the method through the catch.
                        foreach (Section s in _project.Layout.Sections)
                        {
                            TreeNode n = nodes.Add("Views - Section:" + s.Name);
                            n.Checked = true;
                            n.ImageKey = "section";
                            n.SelectedImageKey = "section";
                            n.Tag = s;
                            foreach (View2D v in s.Views)
                            {
                                // Views that belong to a multi view are left out; only stand-alone
                                // 2D views get nodes.
                                if (v.MultiView == null)
                                    v.AddTreeNodes(tv, n.Nodes, snapshot.RenderStates, excludeCalcOnly);
                            }
                            hideList.Add(n);
                        }
                    }
                    else
                    {
                        // Calls from the main view show the project's classifying legend instead
                        // of section views.
                        _project.ClassifyingLegend.AddTreeNodes(tv, nodes, true);
                    }
                }

                if (!calledFromMainView)
                {
                    TreeNode n = nodes.Add("Notes");
                    n.Checked = true;
                    n.ImageKey = "note";
                    n.SelectedImageKey = "note";
                    if (snapshot.RenderStates == null) TreeViewHelper.hideCheck(tv, n);
                    // Each note becomes a child node tagged with the note, with its check mark
                    // mirroring the note's visibility.
                    foreach (Note e in Notes)
                    {
                        TreeNode n1 = n.Nodes.Add(e.Text.ToString());
                        n1.Tag = e;
                        n1.ImageKey = "note";
                        n1.SelectedImageKey = "note";
                        n1.Checked = e.Visible;
                        if (snapshot.RenderStates == null) TreeViewHelper.hideCheck(tv, n1);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the visibility of the first state owned by o. With no list, no matching state or
        /// an exception it reports true, so untracked objects count as shown.
        /// </summary>
        private bool isChecked(List<RenderState> renderStates, object o)
        {
            try
            {
                if (renderStates != null)
                {
                    foreach (RenderState r in renderStates)
                    {
                        if (r.Owner == o)
                            return r.Visible;
                    }
                }
                return true;

            }
            catch
            {
                return true;
            }
        }
        
        /// <summary>
        /// skipGraphics is ignored; the call is delegated with no legend, which lets the other
        /// overload fall back to the classifying legend.
        /// </summary>
        public override void GeneratePageImages(bool skipGraphics = false)
        {
            GeneratePageImages(null);
        }
        /// <summary>
        /// Renders every snapshot through the main form's shared temp viewport into a bitmap kept
        /// on the snapshot. This happens only when the view is not up to date or a snapshot has no
        /// bitmap. The viewport's entities, layers, labels and blocks are cleared before and its
        /// entities after, so its earlier contents do not survive. The outer catch swallows any
        /// failure; the up-to-date flags then stay unset and the next call tries again.
        /// </summary>
        public void GeneratePageImages(Legend legend)
        {
            try
            {
                foreach (Snapshot s in Snapshots)
                {
                    // A snapshot without a bitmap clears the stored flag before the up-to-date
                    // check below.
                    if (s.Bitmap == null) ReportImageUpToDate = false;
                }
                if (!ReportImageUpToDate)
                {
                    #region dispose images
                    // PageImages wraps the snapshots' own bitmaps, so disposing these images
                    // disposes the current snapshot bitmaps; each one is replaced further down.
                    foreach (PageImage i in PageImages)
                    {
                        try
                        {
                            if (i.Image != null) i.Image.Dispose();
                        }
                        catch
                        {
                        }
                    }
                    DisposePageImages();
                    #endregion
                    #region update current legend

                    // With no legend given, the classifying legend is used whenever the project
                    // has any legend at all.
                    if ((legend == null) && (_project.Legends.Count > 0)) legend = _project.ClassifyingLegend;
                    #endregion
                    TubeEditorViewport vpt = frmMain.self.vptTemp;
                    #region cache
                    int i2 = 0;
                    #endregion
                    // The legend is calculated once over all tubes of the layout before block
                    // references for its items are created.
                    if (legend != null) legend.Calculate(_project.Layout.GetAllTubes());

                    #region change layout of viewport just for rendering
                    vpt.Viewports[0].OriginSymbol.Visible = false;
                    vpt.Viewports[0].CoordinateSystemIcon.Visible = false;
                    vpt.DoDrawCursorOverlay = false;
                    vpt.Layers[0].Color = System.Drawing.Color.Silver;
                    #region add additional layers to vptTemp if necessary
                    // A zero MaxLayerIndex is raised to 1 and kept, so at least one "#k" layer is
                    // added.
                    if (MaxLayerIndex == 0) MaxLayerIndex = 1;
                    for (int k = 1; k <= MaxLayerIndex; k++)
                    {
                        i2 = vpt.Layers.Add("#" + k);
                        vpt.Layers[i2].Color = System.Drawing.Color.Silver;
                    }
                    #endregion
                    // After the clear, the viewport holds a single layer named after the layout.
                    vpt.Layers.Clear();
                    vpt.Entities.Clear();
                    vpt.Layers.Add(_project.Layout.Name);
                    vpt.Labels.Clear();
                    #endregion
                    // Blocks are cleared so AddComponentBlockReferences below builds every tube
                    // block afresh.
                    vpt.Blocks.Clear();

                    #region Base Component render only once for PDFs only
                    // Tube blocks are built once here for all snapshots, one set per unique
                    // diameter and thickness name of the layout.
                    AddComponentBlockReferences(vpt, _project.Layout.Component);
                    #endregion
                    #region legends
                    if (legend != null)
                    {
                        legend.CreateItemBlockReferences3D(vpt);
                    }
                    // Note labels are added once and are not cleared per snapshot, so every
                    // snapshot image shows the same notes.
                    vpt.Labels.AddRange(RenderNotes());
                    #endregion
                    _project.Layout.Component.Render3D(0);
                    // The "vtube" text style is added only when the viewport does not have one
                    // yet.
                    if (!vpt.TextStyles.Contains("vtube"))
                        vpt.TextStyles.Add("vtube", new TextStyle("vtube", System.Drawing.FontStyle.Regular, 1));
                    #region get each image in each snapshot
                    foreach (Snapshot s in Snapshots)
                    {
                        // A snapshot may name its own legend, whose item block references are
                        // added before its entities are rendered.
                        if (s.Legend != null)
                        {
                            s.Legend.CreateItemBlockReferences3D(vpt);
                        }
                        // Entities are replaced, not appended, so each image shows only its own
                        // snapshot.
                        vpt.Entities.Clear();
                        vpt.Entities.AddRange(Render3DSnapshotView(s, false));
                        #region restore view
                        // A snapshot with a stored camera restores it along with its six clip
                        // planes; slots ClippingPlane1 to 6 receive left, front, top, right, rear
                        // and bottom, in that order. Without a camera, the viewport's current
                        // camera and size are captured into the snapshot instead.
                        if (s.Camera != null)
                        {
                            // The Camera getter already returns a clone; this second clone keeps
                            // the viewport's camera apart from the one the snapshot handed out.
                            vpt.Camera = (Camera)(s.Camera.Clone());
                            vpt.ClippingPlane1 = s.clipLeft;
                            vpt.ClippingPlane2 = s.clipFront;
                            vpt.ClippingPlane3 = s.clipTop;
                            vpt.ClippingPlane4 = s.clipRight;
                            vpt.ClippingPlane5 = s.clipRear;
                            vpt.ClippingPlane6 = s.clipBottom;
                        }
                        else
                        {
                            SaveViewData(vpt, s);
                        }
                        #endregion

                        // The image's pixel size comes from the snapshot's plot area passed
                        // through SectionUtilities.Snap with 8, so a saved plot area decides the
                        // size of the image.
                        vpt.Height = (int)SectionUtilities.Snap(s.plotAreaHeight, 8);
                        vpt.Width = (int)SectionUtilities.Snap(s.plotAreaWidth, 8);
                        vpt.Invalidate();
                        // The raster is written to a temporary path with ".bmp" appended and then
                        // read back.
                        string fname1 = Path.GetTempFileName() + ".bmp";
                        vpt.WriteToFileRaster(1, 1, fname1, System.Drawing.Imaging.ImageFormat.Bmp, false, false);
                        #region create bitmaps from each snapshot so they can be saved
                        if (s.Bitmap != null) s.Bitmap.Dispose();
                        // The bitmap loaded from the file is converted into a new 32bpp RGB bitmap
                        // inside a using block. GDI+ keeps a source file locked while a bitmap
                        // loaded from it is alive, so only the converted copy is kept and the temp
                        // file can then be deleted.
                        using (Bitmap tempBitmap = new Bitmap(fname1))
                        {
                            // Clears the old thumbnail as well, so Thumbnail rebuilds from the new
                            // bitmap.
                            s.ResetThumbnailAndBitmap();
                            s.Bitmap = SectionUtilities.ConvertBitmapFormat(tempBitmap,
                                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                        }
                        try
                        {
                            // A failed delete is ignored; it does not affect the stored image.
                            File.Delete(fname1);
                        }
                        catch
                        {
                        }
                        #endregion
                    }
                    #endregion

                    // Setting both flags makes the getter report up to date, without consulting
                    // the layout, until ReportImageWasUpdated is cleared.
                    ReportImageUpToDate = true;
                    ReportImageWasUpdated = true;

                    #region Cache present images
                    // The viewport is emptied once all images are taken.
                    vpt.Entities.Clear();
                    vpt.Clear();
                    #endregion
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Registers up to three named blocks per unique tube diameter and thickness name: "!t"
        /// holds the tube body, "!c" a black circle outline and "!d" a light gray filled circular
        /// region, all at the tube's radius. A block whose name the viewport already has is skipped
        /// and then not listed on the component either, because TubeBlocks3D and
        /// TubeEndCircleBlock3D are replaced by empty lists on every call. GeneratePageImages
        /// clears the viewport's blocks first, so every block gets created and listed there.
        /// </summary>
        public void AddComponentBlockReferences(TubeEditorViewport vpt, TubingComponent b)
        {
            Surfaces s = new Surfaces();
            EntityList eList = new EntityList();
            #region checks for scaling
            // Tube length is divided by the layout's lengthMult; a TubeLength of 500 with
            // lengthMult 2 gives bodies 250 long.
            double scale = 1.0 / b.TubeLayout.lengthMult;
            int totalTubes = b.TubeLayout.TubeCount;
            #endregion
            var unique = b.TubeLayout.UniqueTubeDiaThkNames(false, false);
            b.TubeBlocks3D = new List<Block>();
            b.TubeEndCircleBlock3D = new List<Block>();
            #region add blocks
            foreach (KeyValuePair<string, Section.TubeDiaThkName> kvp in unique)
            {
                double radius = kvp.Value.Diameter / 2.0;
                // A zero diameter falls back to half of the layout's TubeOD.
                if (radius == 0)
                    radius = _project.Layout.TubeOD / 2.0;
                Block blk = new Block(kvp.Value.Name + "!t");
                if (!vpt.Blocks.Contains(blk.Name))
                {
                    Entity ent = null;
                    // Below 8000 tubes in total, each body is a cylinder. At 8000 or more it is a
                    // line of weight 3 running from the origin along Y for the scaled tube length,
                    // so 9000 tubes give lines.
                    if (totalTubes < 5000)
                    {
                        ent = s.cylinder(radius, b.TubeLength * scale);
                    }
                    else
                        if (totalTubes < 8000)
                    {
                        ent = s.cylinder(radius, b.TubeLength * scale);
                    }
                    else
                    {
                       ent = new Line(new Point3D(0, 0, 0), new Point3D(0, b.TubeLength * scale, 0));

                        ((Line)ent).LineWeight = 3;
                        ((Line)ent).LineWeightMethod = colorMethodType.byEntity;
                    }
                    // Colour is taken from the entity itself, so the block keeps light gray
                    // whatever its layer colour is.
                    ent.ColorMethod = colorMethodType.byEntity;
                    ent.Color = System.Drawing.Color.LightGray;
                    blk.Entities.Add(ent);
                    b.TubeBlocks3D.Add(blk);
                    vpt.Blocks.Add(blk);
                }
                Block circ = new Block(kvp.Value.Name + "!c");
                if (!vpt.Blocks.Contains(circ.Name))
                {
                    // Plane.ZX has its normal along Y, the axis the line body runs along.
                    Circle cir = new Circle(Plane.ZX, radius * 1.0);
                    cir.ColorMethod = colorMethodType.byEntity;
                    cir.Color = System.Drawing.Color.Black;
                    circ.Entities.Add(cir);
                    b.TubeEndCircleBlock3D.Add(circ);
                    vpt.Blocks.Add(circ);
                }
                Block reg = new Block(kvp.Value.Name + "!d");
                if (!vpt.Blocks.Contains(reg.Name))
                {
                    CircularRegion cir = new CircularRegion(Plane.ZX, radius * 1.0);
                    cir.ColorMethod = colorMethodType.byEntity;
                    cir.Color = System.Drawing.Color.LightGray;
                    reg.Entities.Add(cir);
                    b.TubeEndCircleBlock3D.Add(reg);
                    vpt.Blocks.Add(reg);
                }
            }
            #endregion
        }

        /// <summary>
        /// Builds a fresh list on each read, with one PageImage per snapshot in list order. Each
        /// page image gets its index and the snapshot's own bitmap object rather than a copy, so
        /// disposing a page image disposes that snapshot's bitmap. A snapshot without a bitmap
        /// yields a page image with a null image.
        /// </summary>
        public override List<PageImage> PageImages
        {
            get
            {
                try
                {
                    List<PageImage> l = new List<PageImage>();
                    int i = 0;
                    foreach (Snapshot s in Snapshots)
                    {
                        PageImage p = new PageImage(i, this);
                        p.Image = s.Bitmap;
                        l.Add(p);
                        i++;
                    }
                    return l;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Tube-sheet states are counted first because the count is written ahead of the records,
        /// telling the reader how many follow. Each record holds the sheet's name, whether it is
        /// the rear sheet, visibility, ARGB colour and rendering type. ReadTubesheetRenderStates
        /// reads the same fields and uses the rear flag to choose which lookup resolves the name.
        /// </summary>
        public void WriteTubesheetRenderStates(BinaryWriter file, List<RenderState> RenderStates)
        {
            int count = 0;
            foreach (RenderState r in RenderStates)
            {
                if (r.Owner is TubeSheet) count++;
            }
            file.Write(count);
            foreach (RenderState r in RenderStates)
            {
                if (r.Owner is TubeSheet)
                {
                    TubeSheet ts = (TubeSheet)r.Owner;
                    FileHandlingFunctions.WriteString(file, ts.Name);
                    file.Write(ts.IsRearTs);
                    file.Write(r.Visible);
                    file.Write(r.Color.ToArgb());
                    file.Write(r.RenderingType);
                }
            }
        }

        /// <summary>
        /// Set on every call of the two-argument WriteToFile and read by the one-argument overload.
        /// It keeps its value until the next two-argument call, so a direct one-argument call uses
        /// whatever was last set.
        /// </summary>
        private bool skipWritingRenderStates = false;
        public override void WriteToFile(BinaryWriter file, bool writeStructureOnly)
        {
            skipWritingRenderStates = writeStructureOnly;
            WriteToFile(file);
            writeStructureOnly = false;
        }
        /// <summary>
        /// Writes the view in the order ReadFromFile reads it: properties, base members, the camera
        /// of Snapshots[0], model states, that snapshot's render states, its clip planes, then the
        /// notes. The stream carries no field names, so any change here must be mirrored there. If
        /// Snapshots[0] has no camera yet, writeCameraProperties first captures one from the temp
        /// viewport.
        /// </summary>
        public override void WriteToFile(BinaryWriter file)
        {
            BaseProperties.WriteToFile(file, false);

            WriteBaseMembers(file);
            writeCameraProperties(file, Snapshots[0]);

            #region multiple model views within the view, such as inspection within the model
            // Each model state is stored under its dictionary key with its name, visibility, ARGB
            // colour and an owner-type string. The reader switches on that string with the same
            // "TSV" and "CMP" cases and then reads the type-specific names that follow.
            file.Write(ModelStates.Count);
            foreach (KeyValuePair<string, ModelState> kvp in ModelStates)
            {
                FileHandlingFunctions.WriteString(file, kvp.Key);
                FileHandlingFunctions.WriteString(file, kvp.Value.Name);
                file.Write(kvp.Value.Visible);
                file.Write(kvp.Value.Color.ToArgb());

                if (kvp.Value.Model != null)
                {
                    FileHandlingFunctions.WriteString(file, kvp.Value.Model.BaseProperties.OwnerType());
                    switch (kvp.Value.Model.Type)
                    {
                        case "TSV":
                            // A TSV model is found again by section name and then view name; the
                            // layout name is written but not used when reading.
                            View2D tsv = (View2D)kvp.Value.Model;
                            FileHandlingFunctions.WriteString(file, tsv.Name);
                            FileHandlingFunctions.WriteString(file, tsv.Section.Name);
                            FileHandlingFunctions.WriteString(file, tsv.Section.Layout.Name);
                            break;
                        case "CMP":
                            TubingComponent part = (TubingComponent)kvp.Value.Model;
                            FileHandlingFunctions.WriteString(file, part.TubeLayout.Name);
                            break;
                    }
                }
                else
                {
                    // An empty owner-type string matches no case on reading, so nothing more is
                    // read for that entry and it is not added.
                    FileHandlingFunctions.WriteString(file, "");
                }
            }

            #endregion

            #region render states
            // Structure-only writes store a count of zero, which the reader takes as an empty
            // render-state list.
            if (skipWritingRenderStates)
            {
                 file.Write(0);
            }
            else
            {
                // Each key starts with the owner's ToString(). Tubes add the layout, section,
                // 1-based row and tube index joined by '|', such as the Tube type name followed by
                // ":Layout1|S1|3|5". ReadFromFile splits on ':' and then '|', and uses the
                // section, row and tube fields.
                file.Write(Snapshots[0].RenderStates.Count);
                foreach (RenderState r in Snapshots[0].RenderStates)
                {
                    if (r.Owner != null)
                    {
                        switch (r.Owner.ToString())
                        {
                            case "RENREDOR.TubePro.Classes.Tube":
                                Tube t = (Tube)r.Owner;
                                FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" +
                                    t.Row.Section.Layout.Name + "|" +
                                    t.Row.Section.Name + "|" + t.RowIndex + "|" + t.TubeIndex);
                                break;
                            case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts.Support":
                                Support s = (Support)r.Owner;
                                // Support's ToString already ends in ":layout|name", so this case is
                                // not taken: the default below writes that key, and ReadFromFile
                                // splits its suffix on '|' and takes element [1] as the name.
                                FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" + s.Name);
                                break;
                            case "GUI.Legend+BaseItem":
                                Legend.BaseItem i = (Legend.BaseItem)r.Owner;
                                FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" + i.Legend.Name);
                                break;
                            default:
                                FileHandlingFunctions.WriteString(file, r.Owner.ToString());
                                break;
                        }
                    }
                    else
                    {
                        // A state without an owner writes an empty key; the reader still consumes
                        // its three values and then drops it.
                        FileHandlingFunctions.WriteString(file, "");
                    }

                    // Every entry ends with visibility, ARGB colour and rendering type, in the
                    // order both readers expect.
                    file.Write(r.Visible);
                    file.Write(r.Color.ToArgb());
                    file.Write(r.RenderingType);
                }
            }
            #endregion
            
            writeClipPlanes(file, Snapshots[0]);

            #region notes
            file.Write(Notes.Count);
            foreach(Note n in Notes)
            {
                n.WriteToFile(file);
            }
            #endregion
        }

        /// <summary>
        /// Writes one of three independent snapshot blocks chosen by version, each starting with
        /// the snapshot count; ReadSnapshotsFromFile reads the block with the same number. Block 0
        /// carries names, images, cameras, render states, clip planes and legend names, and it
        /// recreates the snapshots when read. Block 1 carries the four label toggles and block 2
        /// each snapshot's properties; both are read into existing snapshots by index, so block 0
        /// must be read first.
        /// </summary>
        public void WriteSnapshots(BinaryWriter file, int version)
        {
            switch (version)
            {
                case 0:
                    file.Write(Snapshots.Count);
                    foreach (Snapshot s in Snapshots)
                    {
                        FileHandlingFunctions.WriteString(file, s.Name);
                        // The image bytes are prefixed by their length so the reader can take
                        // exactly that many bytes; a snapshot with no picture writes none.
                        byte[] byteArray = FileHandlingFunctions.ImageToByteArray(s.Bitmap) ?? new byte[0];
                        file.Write(byteArray.Length);
                        file.Write(byteArray);
                        writeCameraProperties(file, s);
                        file.Write(s.RenderStates.Count);
                        foreach (RenderState r in s.RenderStates)
                        {
                            if (r.Owner != null)
                            {
                                switch (r.Owner.ToString())
                                {
                                    case "RENREDOR.TubePro.Classes.Tube":
                                        Tube t = (Tube)r.Owner;
                                        FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" +
                                            t.Row.Section.Layout.Name + "|" +
                                            t.Row.Section.Name + "|" + t.RowIndex + "|" + t.TubeIndex);
                                        break;
                                    case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts.Support":
                                        Support so = (Support)r.Owner;
                                        FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" + so.Name);
                                        break;
                                    case "GUI.Legend+BaseItem":
                                        Legend.BaseItem i = (Legend.BaseItem)r.Owner;
                                        FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" + i.Legend.Name);
                                        break;
                                    // Shell ends are keyed by EndType, which the reader compares
                                    // with "Front" and "Rear".
                                    case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+ShellEnd":
                                        ShellEnd se = (ShellEnd)r.Owner;
                                        FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" + se.EndType.ToString());
                                        break;
                                    case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+Nozzle":
                                        Nozzle nozzle = (Nozzle)r.Owner;
                                        FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" + nozzle.Name);
                                        break;
                                    // Tube sheets are keyed by Name; on reading, only a name of
                                    // exactly "Front" or "Rear" resolves to an owner.
                                    case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+TubeSheet":
                                        FileHandlingFunctions.WriteString(file, r.Owner.ToString() + ":" + ((TubeSheet)r.Owner).Name);
                                        break;
                                    default:
                                        FileHandlingFunctions.WriteString(file, r.Owner.ToString());
                                        break;
                                }
                            }
                            else
                            {
                                FileHandlingFunctions.WriteString(file, "");
                            }

                            file.Write(r.Visible);
                            file.Write(r.Color.ToArgb());
                            file.Write(r.RenderingType);
                        }

                        writeClipPlanes(file, s);

                        // The legend name is read back only when the file being read has a version
                        // of at least 1.105.
                        if (s.Legend != null)
                        {
                            FileHandlingFunctions.WriteString(file, s.Legend.Name);
                        }
                        else
                        {
                            FileHandlingFunctions.WriteString(file, "");
                        }

                    }
                    break;
                case 1:
                    file.Write(Snapshots.Count);
                    foreach(Snapshot s in Snapshots)
                    {
                        // The order is tube numbering, row, column, then section names; the reader
                        // assigns them in the same order.
                        file.Write(s.Show3DTubeNumbering);
                        file.Write(s.Show3DRowNumbering);
                        file.Write(s.Show3DColNumbering);
                        file.Write(s.Show3DSectionNames);
                    }
                    break;
                case 2:
                    file.Write(Snapshots.Count);
                    foreach (Snapshot s in Snapshots)
                    {
                        s.BaseProperties.WriteToFile(file, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads what WriteToFile produced, field for field, into this view and its first snapshot.
        /// Model states and render-state owners are resolved against the current project's layout,
        /// so that layout must be loaded first. Stored objects that cannot be found are skipped
        /// after their values are consumed, keeping the stream aligned.
        /// </summary>
        public override void ReadFromFile(BinaryReader file)
        {
            this.BaseProperties.ReadFromFile(file);
            
            ReadBaseMembers(file);
            ReadCameraProperties(file, Snapshots[0]);
            // When the loaded properties lack snapshot_count, it is recreated at 1 so AddSnapshot
            // can keep counting.
            if (!this.BaseProperties.CustomPropertyExists("snapshot_count"))
            {
                CustomProperty sc = BaseProperties.AddCustomProperty("snapshot_count", CustomProperty.PropertyType.Number);
                sc.Hidden = true;
                sc.Visible = false;
                sc.Reserved = true;
                sc.Value = "1";
            }            

            #region multiple model views within the view, such as inspection within the model

            int c = file.ReadInt32();
            for (int i = 0; i < c; i++)
            {
                ModelState ms = new ModelState();
                String key = FileHandlingFunctions.ReadString(file);
                // The stored model-state name is read only to advance the stream; ms.Name stays
                // empty.
                FileHandlingFunctions.ReadString(file);
                ms.Visible = file.ReadBoolean();
                ms.Color = System.Drawing.Color.FromArgb(file.ReadInt32());
                String owner = FileHandlingFunctions.ReadString(file);
                switch (owner)
                {
                    case "TSV":
                        String viewN = FileHandlingFunctions.ReadString(file);
                        String sectionN = FileHandlingFunctions.ReadString(file);
                        String layoutN = FileHandlingFunctions.ReadString(file);
                        // A lookup failure is ignored after all three names have been read, so the
                        // stream stays aligned. A view that belongs to a multi view is not taken,
                        // and an existing key keeps its model while receiving the stored
                        // visibility and colour.
                        try
                        {
                            View2D v = _project.Layout.Section(sectionN).View(viewN);
                            if ((v != null) && (v.MultiView == null))
                            {
                                ms.Model = v;

                                if (!ModelStates.ContainsKey(key))
                                {
                                    ModelStates.Add(key, ms);
                                }
                                else
                                {
                                    ModelStates[key].Visible = ms.Visible;
                                    ModelStates[key].Color = ms.Color;
                                }
                            }
                        }
                        catch
                        {
                        }
                        break;
                    case "CMP":
                        // The stored layout name is read, but the model is always the current
                        // layout's component.
                        String layoutN1 = FileHandlingFunctions.ReadString(file);
                        ms.Model = _project.Layout.Component;
                        if (!ModelStates.ContainsKey(key))
                        {
                            ModelStates.Add(key, ms);
                        }
                        else
                        {
                            ModelStates[key].Visible = ms.Visible;
                            ModelStates[key].Color = ms.Color;
                        }
                        break;
                }
            }

            #endregion
            #region render states
            c = file.ReadInt32();
            for (int i = 0; i < c; i++)
            {
                #region dont duplicate
                bool doNotAdd = false;
                #endregion
                // doNotAdd drops a tube state whose tube already has a state in Snapshots[0] or
                // whose position no longer exists.
                RenderState r = new RenderState();
                String key = FileHandlingFunctions.ReadString(file);
                try
                {
                    String[] arrkey = key.Split(':');
                    // Keys of any other type leave the owner null, and such entries are dropped
                    // after their values are read.
                    switch (arrkey[0])
                    {
                        case "RENREDOR.TubePro.Classes.Tube":
                            if (arrkey.Length > 1)
                            {
                                String[] tubeOwner = arrkey[1].Split('|');
                                try
                                {
                                    // The key suffix holds layout|section|row|tube with 1-based
                                    // row and tube, so "L|S1|3|5" resolves to Rows[2].Tubes[4] of
                                    // section S1.
                                    var tub = _project.Layout.Section(tubeOwner[1]).Rows[Convert.ToInt32(tubeOwner[2]) - 1].Tubes[Convert.ToInt32(tubeOwner[3]) - 1];
                                    foreach (RenderState rs in Snapshots[0].RenderStates)
                                    {
                                        if (rs.Owner == tub)
                                        {
                                            doNotAdd = true;
                                            break;
                                        }
                                    }
                                    r.Owner = tub;
                                }
                                catch
                                {
                                    doNotAdd = true;
                                }
                            }
                            break;
                        case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+Support":
                            if (arrkey.Length > 1)
                            {
                                String[] supportOwner = arrkey[1].Split('|');
                                TubeLayout l = _project.Layout;
                                // The support is looked up by the second '|' field of the key
                                // suffix.
                                r.Owner = l.Component.Shell.Support(supportOwner[1]);
                            }
                            break;
                        case "GUI.Legend+BaseItem":
                            if (arrkey.Length > 1)
                            {
                                String[] baseItem = arrkey[1].Split('|');
                                // Legend item keys carry the legend name and the item's index
                                // separated by '|'; an unknown legend leaves the owner null.
                                var leg = _project.Legend(baseItem[0]);
                                if (leg != null)
                                    r.Owner = leg.BaseItems[Convert.ToInt32(baseItem[1])];
                            }
                            break;
                    }


                }
                catch
                {

                }
                // These three values are read even when the key could not be resolved; skipping
                // them would misalign every later field.
                r.Visible = file.ReadBoolean();
                r.Color = Color.FromArgb(file.ReadInt32());
                r.RenderingType = file.ReadInt32();
                if ((!doNotAdd))
                {
                    if (r.Owner != null)
                    {
                        Snapshots[0].RenderStates.Add(r);
                    }
                }
            }
            #endregion
            #region clipping planes
            readClipPlanes(file, Snapshots[0]);
            #endregion
            #region notes
            // The note list is replaced, not merged.
            Notes = new List<Note>();
            int n = file.ReadInt32();
            for (int i = 0; i < n; i++)
            {

                try
                {
                    Note nt = new Note();
                    nt.ReadFromFile(file);
                    Notes.Add(nt);
                }
                catch
                {
                }
            }
            #endregion

            // Reading marks the stored image flag stale so the page images are regenerated.
            ReportImageUpToDate = false;
        }

        /// <summary>
        /// Reads one numbered snapshot block written by WriteSnapshots. Block 0 replaces the whole
        /// Snapshots list with new snapshots. Blocks 1 and 2 update Snapshots by index and throw
        /// when the stored count exceeds the list, so they must follow block 0.
        /// </summary>
        public void ReadSnapshotsFromFile(BinaryReader file, int version)
        {
            switch (version)
            {
                case 0:
                    {
                       int s = file.ReadInt32();
                        Snapshots = new List<Snapshot>();
                        for (int j = 0; j < s; j++ )
                        {
                            // Each snapshot joins the list before its contents are read, so a
                            // failure midway leaves a partly read snapshot in the list.
                            Snapshot snap = new Snapshot(_project, this);
                            this.Snapshots.Add(snap);
                            snap.Name = FileHandlingFunctions.ReadString(file);
                            // The length prefix tells how many bytes belong to the picture.
                            int length = file.ReadInt32();
                            byte[] imageBytes = file.ReadBytes(length);
                            snap.Bitmap = (Bitmap)FileHandlingFunctions.ByteArrayToImage(imageBytes);
                            ReadCameraProperties(file, snap);
                            int c = file.ReadInt32();
                            for (int i = 0; i < c; i++)
                            {
                                #region dont duplicate
                                bool doNotAdd = false;
                                #endregion
                                RenderState r = new RenderState();
                                String key = FileHandlingFunctions.ReadString(file);
                                try
                                {
                                    String[] arrkey = key.Split(':');
                                    switch (arrkey[0])
                                    {
                                        case "RENREDOR.TubePro.Classes.Tube":
                                            if (arrkey.Length > 1)
                                            {
                                                String[] tubeOwner = arrkey[1].Split('|');
                                                try
                                                {
                                                    // Starts as "do not add" so that any failed check or
                                                    // exception drops the state. It turns false only
                                                    // once the tube is found and no state of this
                                                    // snapshot owns it yet.
                                                    doNotAdd = true;
                                                    var l = _project.Layout;
                                                    if ((l.Section(tubeOwner[1]) != null) &&
                                                        (l.Section(tubeOwner[1]).Rows.Count >= Convert.ToInt32(tubeOwner[2]) - 1) &&
                                                        (l.Section(tubeOwner[1]).Rows[Convert.ToInt32(tubeOwner[2]) - 1].Tubes.Count >=
                                                        Convert.ToInt32(tubeOwner[3]) - 1))
                                                    {
                                                        var tub = l.Section(tubeOwner[1]).Rows[Convert.ToInt32(tubeOwner[2]) - 1].Tubes[Convert.ToInt32(tubeOwner[3]) - 1];
                                                        if (snap != null)
                                                        {
                                                            doNotAdd = false;
                                                            foreach (RenderState rs in snap.RenderStates)
                                                            {
                                                                if (rs.Owner == tub)
                                                                {
                                                                    doNotAdd = true;
                                                                    break;
                                                                }
                                                                else doNotAdd = false;
                                                            }
                                                            r.Owner = tub;
                                                        }
                                                    }
                                                    
                                                }
                                                catch
                                                {
                                                    doNotAdd = true;
                                                }
                                            }
                                            break;
                                        case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+Support":
                                            if (arrkey.Length > 1)
                                            {
                                                String[] supportOwner = arrkey[1].Split('|');
                                                TubeLayout l = _project.Layout;
                                                r.Owner = l.Component.Shell.Support(supportOwner[1]);
                                            }
                                            break;
                                        case "GUI.Legend+BaseItem":
                                            if (arrkey.Length > 1)
                                            {
                                                String[] baseItem = arrkey[1].Split('|');
                                                var leg = _project.Legend(baseItem[0]);
                                                if (leg != null)
                                                    r.Owner = leg.BaseItems[Convert.ToInt32(baseItem[1])];
                                            }
                                            break;
                                        // The key was already split on ':', so the nozzle name is
                                        // the text after the first ':'; a key ending in
                                        // "+Nozzle:N1" gives "N1".
                                        case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+Nozzle":
                                            String[] nozz = arrkey[1].Split(':');
                                            TubeLayout tl = _project.Layout;
                                            r.Owner = tl.Component.GetNozzle(nozz[0]);
                                            break;
                                        // The shell needs no suffix; a shell key binds to the
                                        // layout's one shell.
                                        case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+Shell":
                                            TubeLayout tlx = _project.Layout;
                                            r.Owner = tlx.Component.Shell;
                                            break;
                                        case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+ShellEnd":
                                            String[] cap = arrkey[1].Split(':');
                                            TubeLayout tlxx = _project.Layout;
                                            // Only "Front" and "Rear" resolve; any other end type
                                            // leaves the owner null, and the state is dropped.
                                            if (cap[0] == "Front") r.Owner = tlxx.Component.FrontEnd;
                                            else if (cap[0] == "Rear") r.Owner = tlxx.Component.RearEnd;
                                            break;
                                        case "RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts+TubeSheet":
                                            String[] ts = arrkey[1].Split(':');
                                            TubeLayout tl1 = _project.Layout;
                                            if (ts[0] == "Front")
                                            {
                                                r.Owner = tl1.Component.FrontTubeSheet;
                                            }
                                            else if (ts[0] == "Rear")
                                            {
                                                r.Owner = tl1.Component.RearTubeSheet;
                                            }
                                            break;
                                    }


                                }
                                catch
                                {

                                }
                                r.Visible = file.ReadBoolean();
                                r.Color = Color.FromArgb(file.ReadInt32());
                                r.RenderingType = file.ReadInt32();
                                if ((!doNotAdd))
                                {
                                    if (r.Owner != null)
                                    {
                                        snap.RenderStates.Add(r);
                                    }
                                }
                            }
                            readClipPlanes(file, snap);
                            #region updated legend here
                            // Files with a version below 1.105 carry no legend name here.
                            // Otherwise the name is read, and when it names a known legend it is
                            // stored in the snapshot's properties with the inspection set to index
                            // 0.
                            if (_project.VersionOfFileBeingRead >= 1.105)
                            {
                                String legendName = FileHandlingFunctions.ReadString(file);
                                snap.Legend = _project.Legend(legendName);
                                if (snap.Legend != null)
                                {
                                    snap.BaseProperties.CustomProperty("Legend").Value = snap.Legend.Name;
                                    snap.InspectionIndex = 0;
                                }
                            }
                            #endregion
                        }
                    }
                    break;
                case 1:
                    {
                        int s = file.ReadInt32();
                        for (int j = 0; j < s; j++)
                        {
                            Snapshot snap = Snapshots[j];
                            snap.Show3DTubeNumbering = file.ReadBoolean();
                            snap.Show3DRowNumbering = file.ReadBoolean();
                            snap.Show3DColNumbering = file.ReadBoolean();
                            snap.Show3DSectionNames = file.ReadBoolean();
                        }
                    }
                    break;
                case 2:
                    {
                        // Each snapshot's properties are replaced by the stored ones, and its
                        // legend and inspection index are then taken from their "Legend" and
                        // "Database" values.
                        int s = file.ReadInt32();
                        for (int j = 0; j < s; j++)
                        {
                            Snapshot snap = Snapshots[j];
                            snap.BaseProperties = new BaseProperties(null);
                            snap.BaseProperties.ReadFromFile(file);
                            // These two properties are added to the view's own BaseProperties, not
                            // to the snapshot's.
                            this.BaseProperties.AddCustomProperty("Legend", CustomProperty.PropertyType.Text);
                            this.BaseProperties.AddCustomProperty("Database", CustomProperty.PropertyType.Text).Caption = "Inspection Data";
                            snap.Legend = _project.Legend(snap.BaseProperties.CustomProperty("Legend").Value);
                            snap.InspectionIndex = _project.Layout.InspectionIndex(snap.BaseProperties.CustomProperty("Database").Value);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the records of WriteTubesheetRenderStates; the rear flag chooses whether the name
        /// is looked up among the front or rear tube sheets. Every record is appended to
        /// Snapshots[0] as read, without the duplicate and null-owner checks the other readers
        /// apply.
        /// </summary>
        public void ReadTubesheetRenderStates(BinaryReader file)
        {
           int c = file.ReadInt32();
           for (int i = 0; i < c; i++)
           {
                RenderState r = new RenderState();
               String key = FileHandlingFunctions.ReadString(file);
               bool rear = file.ReadBoolean();
               TubeLayout tl = _project.Layout;
               if(!rear)
                    r.Owner = tl.Component.GetFrontTubeSheet(key);
               else
                    r.Owner = tl.Component.GetRearTubeSheet(key);
               r.Visible = file.ReadBoolean();
               r.Color = Color.FromArgb(file.ReadInt32());
               r.RenderingType = file.ReadInt32();
               Snapshots[0].RenderStates.Add(r);
           }
        }
        #region read and write files of objects

        /// <summary>
        /// Per-model display settings, with visibility defaulting to true and colour to Silver.
        /// Dispose only drops the model reference and leaves the model itself alive.
        /// </summary>
        public class ModelState : IDisposable
        {
            public String Name = "";
            public Base3DModel Model;
            public bool Visible = true;
            public System.Drawing.Color Color = System.Drawing.Color.Silver;
            public void Dispose()
            {
                try
                {
                    Model = null;
                }
                catch { }
            }
        }

        /// <summary>
        /// Display override for one shape in one snapshot, with Owner matched by reference
        /// throughout this class. Color defaults to white at alpha 55 of 255, and
        /// RestoreRenderStates treats Silver as leaving the entity's colour alone. RenderingType is
        /// stored and saved but not interpreted here.
        /// </summary>
        public class RenderState
        {
            public Shape3D Owner;
            public bool Visible = true;
            public System.Drawing.Color Color = System.Drawing.Color.FromArgb(55, 255, 255, 255);
            public int RenderingType = 0;
        }

        /// <summary>
        /// One saved view of the model: a camera, six clip planes, plot-area size, per-shape render
        /// states, a legend, an inspection and label toggles, together with the rendered bitmap and
        /// a cached thumbnail.
        /// </summary>
        public class Snapshot : IDisposable
        {
            public BaseProperties BaseProperties = new BaseProperties(null);

            public bool Show3DTubeNumbering { get; internal set; }
            public bool Show3DRowNumbering { get; internal set; }
            public bool Show3DColNumbering { get; internal set; }
            public bool Show3DSectionNames { get; internal set; }

            /// <summary>
            /// Filled by SaveBackupRenderStates and consumed by RestoreBackupRenderStates.
            /// </summary>
            private List<RenderState> _backupRenderStates = new List<RenderState>();

            /// <summary>
            /// Copies this snapshot's states into s owner by owner, skipping any owner s already
            /// has, so s keeps its own settings where both have one. Copying A and B into a
            /// snapshot that already holds B adds only A. Copying into itself does nothing, and
            /// owners are shared rather than copied.
            /// </summary>
            public void CloneRenderStates(ref Snapshot s)
            {
                try
                {
                    if (s != this)
                    {
                        if (s.RenderStates == null) s.RenderStates = new List<RenderState>();
                        foreach (RenderState r in RenderStates)
                        {
                            RenderState rs = new RenderState();
                            rs.Color = r.Color;
                            rs.Owner = r.Owner;
                            rs.RenderingType = r.RenderingType;
                            rs.Visible = r.Visible;
                            bool add = true;
                            foreach (RenderState r1 in s.RenderStates)
                                if (r1.Owner == rs.Owner) { add = false; break; }
                            if (add) s.RenderStates.Add(rs);
                        }
                    }
                }
                catch
                {
                }
            }
            public List<RenderState> RenderStates = new List<RenderState>();
            public ModelView3D Owner;
            public Project _project = null;
            public Camera _camera;
            public String Name;
            public Bitmap Bitmap;
            /// <summary>
            /// All six planes start inactive with axis-aligned normals; only the rear plane has a
            /// non-zero distance, 100.
            /// </summary>
            public ClippingPlane _clipLeft = new ClippingPlane(new Vector3D(1, 0, 0), 0, false);
            public ClippingPlane _clipFront = new ClippingPlane(new Vector3D(0, -1, 0), 0, false);
            public ClippingPlane _clipTop = new ClippingPlane(new Vector3D(0, 0, 1), 0, false);
            public ClippingPlane _clipRight = new ClippingPlane(new Vector3D(-1, 0, 0), 0, false);
            public ClippingPlane _clipRear = new ClippingPlane(new Vector3D(0, 1, 0), 100, false);
            public ClippingPlane _clipBottom = new ClippingPlane(new Vector3D(0, 0, -1), 0, false);
            /// <summary>
            /// Default image size used by GeneratePageImages. SaveViewData and ReadCameraProperties
            /// replace it with the viewport's size or the stored values.
            /// </summary>
            public double plotAreaWidth = 768;
            public double plotAreaHeight = 576;
            public double plotAreaLeft = 1;
            public double plotAreaTop = 1;
            /// <summary>
            /// dscale, PlotTubeCompX and PlotTubeCompY are only carried through the camera block of
            /// the stream in this class.
            /// </summary>
            public double dscale = 1;
            public double PlotTubeCompX;
            public double PlotTubeCompY;

            /// <summary>
            /// The project must not be null, since the legend default reads its ClassifyingLegend.
            /// BaseProperties is then rebuilt with the General and View categories, the Legend and
            /// Database lists, and four Yes/No toggles that ApplyProperties turns into the Show3D
            /// flags.
            /// </summary>
            public Snapshot(Project p, ModelView3D o)
            {
                _project = p;
                Owner = o;
                Legend = _project.ClassifyingLegend;
                BaseProperties = new BaseProperties(null);
                BaseProperties.AddCustomProperty("General", CustomProperty.PropertyType.Category);
                BaseProperties.AddCustomProperty("Legend",
                    CustomProperty.PropertyType.List);
                BaseProperties.AddCustomProperty("Database",
                    CustomProperty.PropertyType.List).Caption = "Inspection Data";
                BaseProperties.AddCustomProperty("View", CustomProperty.PropertyType.Category);
                BaseProperties.AddCustomProperty("Show Row Lines",
                    CustomProperty.PropertyType.YesNo);
                BaseProperties.AddCustomProperty("Show Column Lines",
                    CustomProperty.PropertyType.YesNo);
                BaseProperties.AddCustomProperty("Show Tube Numbering",
                    CustomProperty.PropertyType.YesNo);
                BaseProperties.AddCustomProperty("Show Section Names",
                    CustomProperty.PropertyType.YesNo);
            }
            /// <summary>
            /// Only the exact value "Yes" sets a flag; anything else, including null, clears it.
            /// "Show Row Lines" and "Show Column Lines" drive the row and column numbering flags.
            /// </summary>
            public void ApplyProperties()
            {
                try
                {
                    Show3DTubeNumbering = BaseProperties.CustomProperty("Show Tube Numbering").Value == "Yes";
                    Show3DRowNumbering = BaseProperties.CustomProperty("Show Row Lines").Value == "Yes";
                    Show3DColNumbering = BaseProperties.CustomProperty("Show Column Lines").Value == "Yes";
                    Show3DSectionNames = BaseProperties.CustomProperty("Show Section Names").Value == "Yes";
                }
                catch
                {
                }
            }

            /// <summary>
            /// Stored as the inspection's name in the Database property. The getter maps that name
            /// back to an index through the layout; the setter takes the name at the given index
            /// and throws when the index is out of range.
            /// </summary>
            public int InspectionIndex
            {
                get { return _project.Layout.InspectionIndex(BaseProperties.CustomProperty("Database").Value); }
                set { BaseProperties.CustomProperty("Database").Value = _project.Layout.Inspections[value].Name; }
            }
            /// <summary>
            /// Stored by name in the Legend property and looked up in the project on every read;
            /// null is written as "".
            /// </summary>
            public Legend Legend
            {
                get { return _project.Legend(BaseProperties.CustomProperty("Legend").Value); }
                set
                {
                    try
                    {
                        if (value != null)
                        {
                            BaseProperties.CustomProperty("Legend").Value = value.Name;
                        }
                        else
                        {
                            BaseProperties.CustomProperty("Legend").Value = "";
                        }
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// Hands out a clone so callers cannot change the stored camera, and null when none is
            /// stored or cloning fails. The setter stores the given object without copying.
            /// </summary>
            public Camera Camera
            {
                get
                {
                    try
                    {
                        if (_camera != null)
                        {
                            return (Camera)_camera.Clone();
                        }
                        else return null;
                    }
                    catch
                    {
                        return null;
                    }
                }
                set { _camera = value; }
            }

            /// <summary>
            /// Same copy-in pattern as the view-level clip properties: the stored plane object is
            /// kept and its values are overwritten.
            /// </summary>
            public ClippingPlane clipLeft
            {
                get => _clipLeft;
                set
                {
                    _clipLeft.Normal = (Vector3D)value.Normal.Clone();
                    _clipLeft.Plane = (Plane)value.Plane.Clone();
                    _clipLeft.Distance = value.Distance;
                    _clipLeft.Active = value.Active;
                }
            }

            public ClippingPlane clipFront
            {
                get => _clipFront;
                set
                {
                    _clipFront.Normal = (Vector3D)value.Normal.Clone();
                    _clipFront.Plane = (Plane)value.Plane.Clone();
                    _clipFront.Distance = value.Distance;
                    _clipFront.Active = value.Active;
                }
            }

            public ClippingPlane clipTop
            {
                get => _clipTop;
                set
                {
                    _clipTop.Normal = (Vector3D)value.Normal.Clone();
                    _clipTop.Plane = (Plane)value.Plane.Clone();
                    _clipTop.Distance = value.Distance;
                    _clipTop.Active = value.Active;
                }
            }

            public ClippingPlane clipRight
            {
                get => _clipRight;
                set
                {
                    _clipRight.Normal = (Vector3D)value.Normal.Clone();
                    _clipRight.Plane = (Plane)value.Plane.Clone();
                    _clipRight.Distance = value.Distance;
                    _clipRight.Active = value.Active;
                }
            }

            public ClippingPlane clipRear
            {
                get => _clipRear;
                set
                {
                    _clipRear.Normal = (Vector3D)value.Normal.Clone();
                    _clipRear.Plane = (Plane)value.Plane.Clone();
                    _clipRear.Distance = value.Distance;
                    _clipRear.Active = value.Active;
                }
            }

            public ClippingPlane clipBottom
            {
                get => _clipBottom;
                set
                {
                    _clipBottom.Normal = (Vector3D)value.Normal.Clone();
                    _clipBottom.Plane = (Plane)value.Plane.Clone();
                    _clipBottom.Distance = value.Distance;
                    _clipBottom.Active = value.Active;
                }
            }

            /// <summary>
            /// Resets every tube to visible Silver, then applies this snapshot's states. Tube
            /// owners are rebound by section name and 1-based row and tube index; when that fails,
            /// the old owner is kept and nothing is removed. The colour test uses Color inequality,
            /// which also compares the known-colour name, so a silver built from ARGB counts as
            /// different and is applied as the same silver.
            /// </summary>
            public void RestoreRenderStates()
            {
                try
                {
                    foreach (Tube x in Globals.Project.Layout.GetAllTubes())
                    {
                        foreach (Entity e in x.Entities)
                        {
                            e.Visible = true;
                            e.Color = Color.Silver;
                        }
                    }

                    foreach (RenderState r in RenderStates)
                    {
                        if (r.Owner != null)
                        {
                            if (r.Owner is Tube)
                            {
                                try
                                {
                                    Tube t = (Tube)r.Owner;
                                    r.Owner =
                                        _project.Layout.Section(t.Row.Section.Name).Rows[t.RowIndex - 1].Tubes[t.TubeIndex - 1];
                                }
                                catch
                                {
                                }
                            }
                            foreach (Entity e in r.Owner.Entities)
                            {
                                e.Visible = r.Visible;
                                if (r.Color != Color.Silver)
                                {
                                    e.Color = r.Color;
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
            /// Same find-or-create lookup as ModelView3D.GetRenderState, on this snapshot's own
            /// list.
            /// </summary>
            public RenderState GetRenderState(Shape3D o)
            {
                try
                {
                    foreach (RenderState r in RenderStates)
                    {
                        if (r.Owner == o)
                            return r;
                    }
                    RenderState r1 = new RenderState();
                    r1.Owner = o;
                    RenderStates.Add(r1);
                    return r1;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Releases the bitmap, thumbnail and camera and then drops references. All steps share
            /// one try, so an exception, such as one from a missing camera, stops the steps after
            /// it.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (Bitmap != null) Bitmap.Dispose();
                    if (_thumbnail != null) _thumbnail.Dispose();
                    _project = null;
                    _camera.Dispose();
                    this.Legend = null;
                    this.Owner = null;
                }
                catch
                {
                }
            }

            private Image _thumbnail;

            /// <summary>
            /// The snapshot's bitmap scaled to fit a square of the given size, kept until the
            /// bitmap is reset, the size changes or regenerate is set; null without a bitmap.
            /// </summary>
            public Image Thumbnail(int size, bool regenerate)
            {
                if (Bitmap == null) return null;
                // The longer side of the cached thumbnail is compared with size, so a cached 128 ×
                // 96 image is reused for size 128 and rebuilt for size 64.
                if (regenerate || _thumbnail == null || Math.Max(_thumbnail.Width, _thumbnail.Height) != size)
                    _thumbnail = SectionUtilities.ResizeImage(Bitmap, new Size(size, size), true);
                return _thumbnail;
            }

            /// <summary>
            /// Each part has its own try, so a failure disposing the thumbnail still lets the
            /// bitmap be released; both fields end as null.
            /// </summary>
            internal void ResetThumbnailAndBitmap()
            {
                try {
                    if (_thumbnail != null) _thumbnail.Dispose();
                    _thumbnail = null;
                }
                catch {
                }
                try
                {
                    if (this.Bitmap != null) this.Bitmap.Dispose();
                    this.Bitmap = null;
                }
                catch {
                }
            }
            /// <summary>
            /// Replaces any earlier backup with field-by-field copies. Owners are shared, so only
            /// the settings are backed up.
            /// </summary>
            internal void SaveBackupRenderStates()
            {
                try
                {
                    _backupRenderStates = new List<RenderState>();
                    foreach (RenderState r in RenderStates)
                    {
                        RenderState rs = new RenderState();
                        rs.Color = r.Color;
                        rs.Owner = r.Owner;
                        rs.RenderingType = r.RenderingType;
                        rs.Visible = r.Visible;
                        _backupRenderStates.Add(rs);
                    }
                }
                catch { }
            }
            /// <summary>
            /// Restores only when a non-empty backup exists, rebuilding RenderStates from copies,
            /// then empties the backup so a second call without a new save does nothing.
            /// </summary>
            internal void RestoreBackupRenderStates()
            {
                try
                {
                    if (_backupRenderStates != null && _backupRenderStates.Count > 0)
                    {
                        RenderStates = new List<RenderState>();
                        foreach (RenderState r in _backupRenderStates)
                        {
                            RenderState rs = new RenderState();
                            rs.Color = r.Color;
                            rs.Owner = r.Owner;
                            rs.RenderingType = r.RenderingType;
                            rs.Visible = r.Visible;
                            RenderStates.Add(rs);
                        }
                        _backupRenderStates = new List<RenderState>();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Annotation anchored at a 3D point and turned into a label by RenderNotes, showing text
        /// or an image, with or without a leader offset by OffsetPoint. Label points to the label
        /// made last time so that Visible can update it.
        /// </summary>
        public class Note : IDisposable
        {
            public Vector2D OffsetPoint = new Vector2D(0, 0);
            public Point3D Location = new Point3D();
            public String Text = "";
            public Image Image = null;
            public bool IncludeDatum = false;
            public bool IncludeLeader = true;
            public bool IncludeImage = false;
            private bool _visible = true;
            public devDept.Eyeshot.Labels.Label Label = null;
            public System.Drawing.Color Color = System.Drawing.Color.Black;
            public System.Drawing.Font Font;

            public Note()
            {
                try
                {
                    // If creating the font throws, Font stays null.
                    Font = new System.Drawing.Font("MS Serif", 8.25f);
                }
                catch
                {
                }
            }
            /// <summary>
            /// The field is set before the label, so the note keeps its visibility even when no
            /// label exists yet and the label update throws.
            /// </summary>
            public bool Visible
            {
                get => _visible;
                set
                {
                    try
                    {
                        _visible = value;
                        Label.Visible = value;
                    }
                    catch
                    {
                    }
                }
            }
            /// <summary>
            /// Fields are written in the order ReadFromFile reads them. An empty property set goes
            /// at the end and is read back into a throwaway object, keeping that slot in the
            /// stream. Errors are swallowed, which can leave a partial record.
            /// </summary>
            public void WriteToFile(BinaryWriter t)
            {
                try
                {
                    t.Write(Visible);
                    t.Write(OffsetPoint.X);
                    t.Write(OffsetPoint.Y);
                    t.Write(Location.X);
                    t.Write(Location.Y);
                    t.Write(Location.Z);
                    FileHandlingFunctions.WriteString(t, Text);
                    FileHandlingFunctions.WriteFont(t, Font);
                    t.Write(Color.ToArgb());
                    t.Write(IncludeDatum);
                    t.Write(IncludeLeader);
                    t.Write(IncludeImage);
                    FileHandlingFunctions.WriteBytes(t, FileHandlingFunctions.ImageToByteArray(Image));

                    BaseProperties bp = new BaseProperties(null);
                    bp.WriteToFile(t, false);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Errors are swallowed, so a failure partway leaves the later fields at their defaults
            /// and the stream at whatever position the failure reached.
            /// </summary>
            public void ReadFromFile(BinaryReader t)
            {
                try
                {
                    // Assigned to the field directly rather than through Visible, because no label
                    // exists while reading.
                    _visible = t.ReadBoolean();
                    OffsetPoint.X = t.ReadDouble();
                    OffsetPoint.Y = t.ReadDouble();
                    Location = new Point3D();
                    Location.X = t.ReadDouble();
                    Location.Y = t.ReadDouble();
                    Location.Z = t.ReadDouble();
                    Text = FileHandlingFunctions.ReadString(t);
                    Font = FileHandlingFunctions.ReadFont(t);
                    Color = Color.FromArgb(t.ReadInt32());
                    IncludeDatum = t.ReadBoolean();
                    IncludeLeader = t.ReadBoolean();
                    IncludeImage = t.ReadBoolean();
                    Image = FileHandlingFunctions.ByteArrayToImage(FileHandlingFunctions.ReadBytes(t));

                    BaseProperties bp = new BaseProperties(null);
                    bp.ReadFromFile(t);
                }
                catch
                {
                }
            }

            public void Dispose()
            {
                try
                {
                    if (Image != null) Image.Dispose();
                    if (Label != null) Label.Dispose();
                }
                catch
                {
                }
            }
        }
        #endregion
        /// <summary>
        /// Reads in exactly the order writeCameraProperties writes. The camera settings, frame,
        /// location, both 16-value matrices, projection mode, rotation, target and zoom come first.
        /// Then follow the plot area, the two PlotTubeComp values and dscale, with the camera
        /// distance last. A new camera replaces any the snapshot had.
        /// </summary>
        public void ReadCameraProperties(BinaryReader f, Snapshot s)
        {
            s._camera = new Camera();
            s._camera.Anaglyph3D = f.ReadBoolean();
            s._camera.FocalLength = f.ReadDouble();
            s._camera.Frame = readSize2D(f);
            s._camera.Location = readPoint3D(f);
            s._camera.ModelViewMatrix = readMatrix(f);
            s._camera.ProjectionMatrix = readMatrix(f);
            s._camera.ProjectionMode = (projectionType)f.ReadInt32();
            s._camera.Rotation = readQuarternion(f);
            s._camera.Target = readPoint3D(f);
            s._camera.ZoomFactor = f.ReadDouble();
            s.plotAreaWidth = f.ReadDouble();
            s.plotAreaHeight = f.ReadDouble();
            s.plotAreaLeft = f.ReadDouble();
            s.plotAreaTop = f.ReadDouble();
            s.PlotTubeCompX = f.ReadDouble();
            s.PlotTubeCompY = f.ReadDouble();
            s.dscale = f.ReadDouble();
            s._camera.Distance = f.ReadDouble();
        }
        /// <summary>
        /// Writes the view through the one-argument WriteToFile, so the render-state skip flag
        /// keeps whatever value was last set.
        /// </summary>
        public void WriteModelFile(BinaryWriter f)
        {
            WriteToFile(f);
            foreach (Entity e in Entities)
            {
            }
        }

        /// <summary>
        /// Works on Snapshots[0] only: makes every tube visible and rebinds tube states to the tube
        /// now at the same section name, row and tube index. States whose tube can no longer be
        /// found are removed. Visibility and colour from the states are not applied here.
        /// </summary>
        public void RestoreTubeRenderStates()
        {
            try
            {
                foreach (Tube x in Globals.Project.Layout.GetAllTubes())
                {
                    foreach (Entity e in x.Entities)
                    {
                        e.Visible = true;
                    }
                }

                List<RenderState> RemoveList = new List<RenderState>();
                foreach (RenderState r in Snapshots[0].RenderStates)
                {
                    if (r.Owner is Tube)
                    {
                        try
                        {
                            Tube t = (Tube)r.Owner;
                            r.Owner =
                                _project.Layout.Section(t.Row.Section.Name).Rows[t.RowIndex - 1].Tubes[t.TubeIndex - 1];
                        }
                        catch
                        {
                            RemoveList.Add(r);
                        }
                    }
                }
                foreach (RenderState r in RemoveList)
                    Snapshots[0].RenderStates.Remove(r);
                RemoveList = null;
            }
            catch
            {
            }
        }
        /// <summary>
        /// AddSnapshot already gives the copy its own name and a shell state, so CloneRenderStates
        /// skips the original's shell state and the copy keeps the white alpha-55 shell. Camera and
        /// bitmap are cloned. There is no try here, so an original without a camera or bitmap
        /// throws to the caller.
        /// </summary>
        public Snapshot DuplicateSnapshot(Snapshot orig)
        {
            Snapshot result = AddSnapshot();
            result._camera = (Camera)orig.Camera.Clone();
            orig.CloneRenderStates(ref result);
            Bitmap b = (Bitmap)orig.Bitmap.Clone();
            result.Bitmap = b;
            return result;
        }

        /// <summary>
        /// Runs the geometry update first, then captures a clone of the viewport's camera and its
        /// pixel size into Snapshots[0] and marks the report image stale. Any error is swallowed.
        /// </summary>
        public void SaveViewData(ViewportLayout vpt)
        {
            try
            {
                UpdateGeometry();
                Snapshots[0]._camera = (Camera)vpt.Camera.Clone();
                Snapshots[0].plotAreaWidth = vpt.Width;
                Snapshots[0].plotAreaHeight = vpt.Height;
                ReportImageUpToDate = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same capture for a given snapshot, but the report flag is left alone; GeneratePageImages
        /// uses this for snapshots that have no camera.
        /// </summary>
        public void SaveViewData(ViewportLayout vpt, Snapshot s)
        {
            try
            {
                UpdateGeometry();
                s.Camera = (Camera)vpt.Camera.Clone();
                s.plotAreaWidth = vpt.Width;
                s.plotAreaHeight = vpt.Height;
            }
            catch
            {
            }
        }
        

        /// <summary>
        /// Applies a clone of the first snapshot's camera so that later viewport changes do not
        /// alter the stored one; does nothing when none is stored.
        /// </summary>
        public void RestoreViewData(ViewportLayout vpt)
        {
            try
            {
                if (Snapshots[0]._camera != null)
                {
                    vpt.Camera = (Camera)Snapshots[0]._camera.Clone();
                }
            }
            catch
            {
            }
        }

        #region io for camera
        /// <summary>
        /// Only the origin is stored for a plane; the rest stays at Plane's default, and the normal
        /// travels separately.
        /// </summary>
        private Plane readPlane(BinaryReader f)
        {
            Plane p = new Plane();
            p.Origin = readPoint3D(f);
            return p;
        }

        /// <summary>
        /// Reads four doubles: the first two go to the constructor, then X and Y, matching
        /// writeSize2D's Min, Max, X, Y order.
        /// </summary>
        private Size2D readSize2D(BinaryReader f)
        {
            Size2D p = new Size2D(f.ReadDouble(), f.ReadDouble());
            p.X = f.ReadDouble();
            p.Y = f.ReadDouble();
            return p;
        }

        private Point2D readPoint2D(BinaryReader f)
        {
            Point2D p = new Point2D();
            p.X = f.ReadDouble();
            p.Y = f.ReadDouble();
            return p;
        }

        private Point3D readPoint3D(BinaryReader f)
        {
            Point3D p = new Point3D();
            p.X = f.ReadDouble();
            p.Y = f.ReadDouble();
            p.Z = f.ReadDouble();
            return p;
        }

        /// <summary>
        /// A 4×4 matrix stored as 16 doubles in array order, the same order writeMatrix uses.
        /// </summary>
        private double[] readMatrix(BinaryReader f)
        {
            double[] p = new double[16];
            for (int i = 0; i < 16; i++)
                p[i] = f.ReadDouble();
            return p;
        }

        /// <summary>
        /// The doubles arrive in the order writeQuarternion wrote X, Y, Z and W, and they are
        /// passed to the constructor in that order.
        /// </summary>
        private Quaternion readQuarternion(BinaryReader f)
        {
            return new Quaternion(f.ReadDouble(), f.ReadDouble(), f.ReadDouble(), f.ReadDouble());
        }

        /// <summary>
        /// Length is read first, then X, Y and Z, as writeVector3D writes them.
        /// </summary>
        private Vector3D readVector3D(BinaryReader f)
        {
            Vector3D p = new Vector3D();
            p.Length = f.ReadDouble();
            p.X = f.ReadDouble();
            p.Y = f.ReadDouble();
            p.Z = f.ReadDouble();
            return p;
        }

        private void writePlane(BinaryWriter f, Plane p)
        {
            writePoint3D(f, p.Origin);
        }

        private void writeSize2D(BinaryWriter f, Size2D p)
        {
            f.Write(p.Min);
            f.Write(p.Max);
            f.Write(p.X);
            f.Write(p.Y);
        }

        private void writePoint2D(BinaryWriter f, Point2D p)
        {
            f.Write(p.X);
            f.Write(p.Y);
        }

        private void writePoint3D(BinaryWriter f, Point3D p)
        {
            f.Write(p.X);
            f.Write(p.Y);
            f.Write(p.Z);
        }

        private void writeMatrix(BinaryWriter f, double[] p)
        {
            for (int i = 0; i < 16; i++)
                f.Write(p[i]);
        }

        private void writeQuarternion(BinaryWriter f, Quaternion p)
        {
            f.Write(p.X);
            f.Write(p.Y);
            f.Write(p.Z);
            f.Write(p.W);
        }

        private void writeVector3D(BinaryWriter f, Vector3D p)
        {
            f.Write(p.Length);
            f.Write(p.X);
            f.Write(p.Y);
            f.Write(p.Z);
        }
        #endregion
        /// <summary>
        /// Writes one snapshot's view block, which ReadCameraProperties must read in the same
        /// order; the plot area, the PlotTubeComp values and dscale travel inside it.
        /// </summary>
        public void writeCameraProperties(BinaryWriter f, Snapshot s)
        {
            // With no camera captured yet, the temp viewport's camera is saved into the snapshot.
            if (s._camera == null) SaveViewData(frmMain.self.vptTemp, s);
            f.Write(s._camera.Anaglyph3D);
            f.Write(s._camera.FocalLength);
            writeSize2D(f, s._camera.Frame);
            writePoint3D(f, s._camera.Location);
            writeMatrix(f, s._camera.ModelViewMatrix);
            writeMatrix(f, s._camera.ProjectionMatrix);
            f.Write((int)s._camera.ProjectionMode);
            writeQuarternion(f, s._camera.Rotation);
            writePoint3D(f, s._camera.Target);
            f.Write(s._camera.ZoomFactor);
            f.Write(s.plotAreaWidth);
            f.Write(s.plotAreaHeight);
            f.Write(s.plotAreaLeft);
            f.Write(s.plotAreaTop);
            f.Write(s.PlotTubeCompX);
            f.Write(s.PlotTubeCompY);
            f.Write(s.dscale);
            f.Write(s._camera.Distance);
        }

        /// <summary>
        /// Writes six planes in the fixed order bottom, top, left, right, front, rear, each as
        /// origin, normal, distance and active flag. readClipPlanes reads the same order, which
        /// differs from the left, front, top order used when assigning viewport planes.
        /// </summary>
        public void writeClipPlanes(BinaryWriter f, Snapshot s)
        {
            #region bottom clipping plane
            writePlane(f, s._clipBottom.Plane);
            writeVector3D(f, s._clipBottom.Normal);
            f.Write(s._clipBottom.Distance);
            f.Write(s._clipBottom.Active);
            #endregion
            #region top clipping plane
            writePlane(f, s._clipTop.Plane);
            writeVector3D(f, s._clipTop.Normal);
            f.Write(s._clipTop.Distance);
            f.Write(s._clipTop.Active);
            #endregion
            #region left clipping plane
            writePlane(f, s._clipLeft.Plane);
            writeVector3D(f, s._clipLeft.Normal);
            f.Write(s._clipLeft.Distance);
            f.Write(s._clipLeft.Active);
            #endregion
            #region right clipping plane
            writePlane(f, s._clipRight.Plane);
            writeVector3D(f, s._clipRight.Normal);
            f.Write(s._clipRight.Distance);
            f.Write(s._clipRight.Active);
            #endregion
            #region front clipping plane
            writePlane(f, s._clipFront.Plane);
            writeVector3D(f, s._clipFront.Normal);
            f.Write(s._clipFront.Distance);
            f.Write(s._clipFront.Active);
            #endregion
            #region rear clipping plane
            writePlane(f, s._clipRear.Plane);
            writeVector3D(f, s._clipRear.Normal);
            f.Write(s._clipRear.Distance);
            f.Write(s._clipRear.Active);
            #endregion
        }

        /// <summary>
        /// The read values replace the fields of the snapshot's existing plane objects rather than
        /// the objects themselves, so references to those planes stay valid.
        /// </summary>
        public void readClipPlanes(BinaryReader f, Snapshot s)
        {
            #region bottom clipping plane
            s._clipBottom.Plane = readPlane(f);
            s._clipBottom.Normal = readVector3D(f);
            s._clipBottom.Distance = f.ReadDouble();
            s._clipBottom.Active = f.ReadBoolean();
            #endregion
            #region top clipping plane
            s._clipTop.Plane = readPlane(f);
            s._clipTop.Normal = readVector3D(f);
            s._clipTop.Distance = f.ReadDouble();
            s._clipTop.Active = f.ReadBoolean();
            #endregion
            #region left clipping plane
            s._clipLeft.Plane = readPlane(f);
            s._clipLeft.Normal = readVector3D(f);
            s._clipLeft.Distance = f.ReadDouble();
            s._clipLeft.Active = f.ReadBoolean();
            #endregion
            #region right clipping plane
            s._clipRight.Plane = readPlane(f);
            s._clipRight.Normal = readVector3D(f);
            s._clipRight.Distance = f.ReadDouble();
            s._clipRight.Active = f.ReadBoolean();
            #endregion
            #region front clipping plane
            s._clipFront.Plane = readPlane(f);
            s._clipFront.Normal = readVector3D(f);
            s._clipFront.Distance = f.ReadDouble();
            s._clipFront.Active = f.ReadBoolean();
            #endregion
            #region rear clipping plane
            s._clipRear.Plane = readPlane(f);
            s._clipRear.Normal = readVector3D(f);
            s._clipRear.Distance = f.ReadDouble();
            s._clipRear.Active = f.ReadBoolean();
            #endregion
        }

        /// <summary>
        /// Makes one label per note that has a location and links it back to the note, carrying the
        /// note's visibility. Image notes get an image label only when an image is present;
        /// otherwise they fall back to text like plain notes, so IncludeImage true, no image and
        /// IncludeLeader false give top-left aligned text. On error an empty list is returned and
        /// the labels made so far are dropped.
        /// </summary>
        public LabelList RenderNotes()
        {
            try
            {
                LabelList labs = new LabelList();
                foreach (Note n in Notes)
                {
                    if (n.Location != null)
                    {
                        if (n.IncludeImage == false)
                        {
                            if (n.IncludeLeader == true)
                            {
                        labs.Add(new LeaderAndText(n.Location, n.Text, n.Font, n.Color, n.OffsetPoint));
                            }
                            else
                            {
                                labs.Add(new TextOnly(n.Location, n.Text, n.Font, n.Color, System.Drawing.ContentAlignment.TopLeft));
                            }
                        }
                        else
                        {
                            if (n.Image != null)
                            {
                        if (n.IncludeLeader == true)
                        {
                            labs.Add(new LeaderAndImage(n.Location, (Bitmap)n.Image, n.Color, n.OffsetPoint));
                        }
                        else
                        {
                            labs.Add(new ImageOnly(n.Location, (Bitmap)n.Image));
                        }
                            }
                            else if (n.IncludeLeader == true)
                            {
                        labs.Add(new LeaderAndText(n.Location, n.Text, n.Font, n.Color, n.OffsetPoint));
                            }
                            else
                            {
                                labs.Add(new TextOnly(n.Location, n.Text, n.Font, n.Color, System.Drawing.ContentAlignment.TopLeft));
                            }
                        }
                        // The label just added is the last one in the list, so it is the one that
                        // belongs to this note.
                        n.Label = labs[labs.Count-1];
                        labs[labs.Count - 1].Visible = n.Visible;

                    }
                }
                return labs;
            }
            catch
            {
                return new LabelList();
            }
        }
    }
}
