/*
 * Shows a project's contents as a single-column gallery, grouped by kind, and lets the user edit,
 * duplicate or remove the clicked item or open the data source editor. The constructor stores the
 * project and builds the gallery from its collections. A click stores the item in
 * selectedGalleryItem, and the button panel sends each button's Tag string to the matching
 * handler, which reads that stored item. Remove and duplicate change the project, then rebuild the
 * whole gallery. Edit and double-click close this form and pass the item's object to
 * frmMain.self.LaunchGalleryEditor. Apart from the single-click handler, each method runs inside a
 * try with an empty catch, so errors are not reported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid;
using System.Management;
using DevExpress.Data.Filtering;
using NordeNix.Control;
using RENREDOR.Classes.Objects;
using DevExpress.XtraTab;
using RENREDOR.TubePro.Classes;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace TubeProUI.Forms.Backstage.ProjectContents
{
    public partial class frmProjectContents : XtraForm
    {
        /// <summary>
        /// Helper used by loadProjectGalleryList to add a gallery section for each of the project's
        /// document collections, such as drawings, spreadsheets and legends.
        /// </summary>
        GUI.IO IO = new GUI.IO();
        /// <summary>
        /// Set by a click or a double click, so edit, duplicate and remove act on the last clicked
        /// item. Until then it is null: duplicate and remove tell the user, and edit ends in the
        /// empty catch without any message.
        /// </summary>
        GalleryItem selectedGalleryItem = null;

        /// <summary>
        /// The project this gallery shows. Remove and duplicate change it through its own methods
        /// and collections, then rebuild the gallery from it.
        /// </summary>
        private Project _project;

        public frmProjectContents(Project p)
        {
            // Must run first, because loadProjectGalleryList writes to gcElements, which only
            // exists after this call.
            InitializeComponent();


            // Set before the gallery is built, because the loader reads it. With a null project
            // the loader adds its first, empty group, and then reading _project.Layout throws into
            // the loader's empty catch.
            _project = p;

            loadProjectGalleryList();
        }

        /// <summary>
        /// Chooses the action by the string Tag that the designer gave each button. The handlers
        /// ignore sender and e, so they are called with nulls.
        /// </summary>
        private void wuiProjectContents_ButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e)
        {
            try
            {
                // A null Tag matches no case and reaches default, as does any tag not listed here.
                switch ((string)e.Button.Properties.Tag)
                {
                    case "insert":
                        {
                            break;
                        }
                    case "add":
                        {
                            System.Drawing.Point pt = this.wuiProjectContents.PointToScreen(new System.Drawing.Point(0, 0));
                            pt.Y += this.wuiProjectContents.Height;
                            break;
                        }
                    case "duplicate":
                        {
                            tsbDuplicateSelected_Click(null, null);
                            break;
                        }
                    case "edit":
                        {
                            tsbEditSelected_Click(null, null);
                            break;
                        }
                    case "delete":
                        {
                            tsbRemoveSelected_Click(null, null);
                            break;
                        }
                    case "dataeditor":
                        {
                            // Opens the data source editor through the main form's static
                            // instance, with the arguments given here, without reading the current
                            // selection.
                            frmMain.self.EditDataSource(null, true);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                };
            }
            catch
            {
            }
        }

        /// <summary>
        /// Every branch reads selectedGalleryItem.Tag, so with no item clicked, or one that is not
        /// a BaseObject, the user is told and nothing is removed. After a confirmed removal the
        /// whole gallery is rebuilt.
        /// </summary>
        private void tsbRemoveSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // The branches below all read the clicked item's Tag, so a missing selection or a
                // non-BaseObject tag stops here before anything is removed.
                if (selectedGalleryItem == null || !(selectedGalleryItem.Tag is GUI.BaseObject))
                {
                    MessageBox.Show("Click a project item that can be removed first.", "Remove Item", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // This one legend is identified by its exact Name, and string equality is
                // case-sensitive, so a legend with any other name or casing can be removed.
                if ((selectedGalleryItem.Tag is GUI.Legend) && ((GUI.Legend)selectedGalleryItem.Tag).Name == "T45ProjectVariableLegend")
                {
                    MessageBox.Show("This legend can not be removed!", "Remove Item", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // For the confirmation text, views are shown by ViewName and all other objects by
                // Name.
                string objName = ((GUI.BaseObject)selectedGalleryItem.Tag).Name;
                if ((GUI.BaseObject)selectedGalleryItem.Tag is GUI.Views.MultiView2D)
                {
                    objName = ((GUI.Views.MultiView2D)selectedGalleryItem.Tag).ViewName;
                }
                else if ((GUI.BaseObject)selectedGalleryItem.Tag is GUI.Views.View2D)
                {
                    objName = ((GUI.Views.View2D)selectedGalleryItem.Tag).ViewName;
                }

                if (MessageBox.Show("Are you sure you want to remove: [" + objName + "] from the project?", "Remove?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Counter and macro items wrap the real object, so the wrapped Counter or
                    // Macro is taken out of its list. A custom property is removed by name. The
                    // guard above already requires a BaseObject, so the last branch catches every
                    // remaining type, and the more specific checks must come before it.
                    if (selectedGalleryItem.Tag is RENREDOR.Classes.Objects.CounterItem)
                    {
                        RENREDOR.Classes.Objects.Counter counter = ((RENREDOR.Classes.Objects.CounterItem)selectedGalleryItem.Tag).counter;
                        _project.Counters.Remove(counter);
                    }
                    else if (selectedGalleryItem.Tag is RENREDOR.Classes.Objects.MacroItem)
                    {
                        RENREDOR.Classes.Objects.Macro macro = ((RENREDOR.Classes.Objects.MacroItem)selectedGalleryItem.Tag).macro;
                        _project.Macros.Remove(macro);
                    }
                    else if (selectedGalleryItem.Tag is GUI.CustomProperty)
                    {
                        GUI.CustomProperty cp = (GUI.CustomProperty)selectedGalleryItem.Tag;
                        _project.BaseProperties.RemoveCustomProperty(cp.Name);

                    }
                    else if (selectedGalleryItem.Tag is GUI.BaseObject)
                    {
                        _project.RemoveBaseObject((GUI.BaseObject)selectedGalleryItem.Tag);
                    }

                    // The project changed, so the gallery is rebuilt from scratch to drop the
                    // removed entry.
                    loadProjectGalleryList();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the gallery and rebuilds it from _project in a fixed order: multi-section views,
        /// single section views, a 3D snapshot entry, drawings, section data reports, then the
        /// remaining collections through IO. If any step throws, the gallery keeps only the groups
        /// added before the failure.
        /// </summary>
        private void loadProjectGalleryList()
        {
            try
            {
                this.gcElements.Gallery.ShowItemText = true;
                this.gcElements.Gallery.ItemAutoSizeMode = GalleryItemAutoSizeMode.None;
                this.gcElements.Gallery.ImageSize = new Size(32, 32);
                this.gcElements.Gallery.ItemImageLayout = DevExpress.Utils.Drawing.ImageLayoutMode.MiddleLeft;
                this.gcElements.Gallery.ItemImageLocation = Locations.Left;
                this.gcElements.Gallery.ShowScrollBar = ShowScrollBar.Hide;
                // Without this clear, each rebuild after a remove or duplicate would add a second
                // copy of every group.
                this.gcElements.Gallery.Groups.Clear();

                GalleryItemGroup gig = new GalleryItemGroup();

                GalleryItem gi2 = new GalleryItem();
                gig = new GalleryItemGroup();

                // MULTISECTION VIEWS
                gig.Caption = "2D Map - All Tube Section Views";
                this.gcElements.Gallery.Groups.Add(gig);
                // Hidden views are skipped. A view with page images shows a 32-pixel thumbnail of
                // its first page, otherwise the stock multisection icon.
                foreach (GUI.Views.MultiView2D mv in _project.Layout.MultiView2Ds)
                {
                    if (!mv.HideInProjectBrowser)
                    {
                        gi2 = new GalleryItem();
                        if (mv.PageImages.Count > 0)
                        {
                            gi2.Image = mv.PageImages[0].Thumbnail(32);
                        }
                        else
                        {
                            gi2.Image = Properties.Resources.multisection;
                        }
                        gi2.Description = mv.ViewName;
                        gi2.Hint = "Drag and drop to add to a drawing or document";
                        gi2.Tag = mv;
                        gig.Items.Add(gi2);
                    }
                }

                // SECTION VIEWS
                gig = new GalleryItemGroup();
                gig.Caption = "2D Map - Single Tube Section Views";
                this.gcElements.Gallery.Groups.Add(gig);
                foreach (RENREDOR.TubePro.Classes.Section s in _project.Layout.Sections)
                {
                    foreach (GUI.Views.View2D v in s.Views)
                    {
                        if (!v.HideInProjectBrowser)
                        {
                            // Views that have a MultiView set are left out of this group, so it
                            // lists only stand-alone section views.
                            if (v.MultiView == null)
                            {
                                gi2 = new GalleryItem();
                                if (v.PageImages.Count > 0)
                                {
                                    gi2.Image = v.PageImages[0].Thumbnail(32);
                                }
                                else
                                {
                                    gi2.Image = Properties.Resources.singlesection;
                                }
                                // For a section named S1 and a view named Top, the caption becomes
                                // S1-Top.
                                gi2.Description = s.Name + "-" + v.ViewName;
                                gi2.Hint = "Drag and drop to add to a drawing or document";
                                gi2.Tag = v;
                                gig.Items.Add(gi2);
                            }
                        }
                    }
                }

                // SNAPSHOT VIEWS
                if (_project.ModelView3Ds.Count > 0)
                {
                    // One entry stands for all snapshots. Its Tag is the enum value Snapshot3D,
                    // not an object, so edit and double-click do nothing with it, and remove and
                    // duplicate report that the item cannot be used.
                    gi2 = new GalleryItem();
                    gig = new GalleryItemGroup();
                    gig.Caption = "3D Model Snapshots";
                    this.gcElements.Gallery.Groups.Add(gig);
                    gi2.Image = Properties.Resources.modelview3d;
                    gi2.Description = "3D Model Snapshot";
                    gi2.Hint = "Drag and drop to add to a drawing or document";
                    gi2.Tag = LorleVoToolbox.ObjTypeEnum.Snapshot3D;
                    gig.Items.Add(gi2);
                }




                // IO adds the drawings where this call sits, so the groups appear in the order of
                // the calls.
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.Drawings, false, false);



                // Tube Section data reports...
                DevExpress.XtraGrid.Views.Grid.GridView slideGridView;
                gig = new GalleryItemGroup();
                gig.Caption = "Tube Section Data Reports";
                this.gcElements.Gallery.Groups.Add(gig);
                foreach (RENREDOR.TubePro.Classes.Section s in _project.Layout.Sections)
                {
                    // For each section, the first entry is grid view 1 of the active inspection's
                    // data source. The loops then add grid views from index 1 for every data
                    // source, so grid view 0 is never listed. For example, with two data sources
                    // and s.DataSource holding 3 grid views, the section gets 1 + 2×2 = 5 entries.
                    int activeInspIndex = _project.Layout.ActiveInspectionIndex;
                    slideGridView = s.DataSources[activeInspIndex].GridViews[1];
                    gi2 = new GalleryItem();
                    gi2.Image = Properties.Resources.btnInsertTOCGlyph;
                    gi2.Description = "Section: " + s.Name + " Report: " + slideGridView.Name + " - Inspection: " + _project.Layout.ActiveInspection.InspectionName + " [Active]";
                    gi2.Hint = "Drag and drop to add to a drawing or document";
                    gi2.Tag = slideGridView;
                    gig.Items.Add(gi2);
                    for (int k = 0; k < s.DataSources.Count; k++)
                    {
                        for (int i = 1; i < s.DataSource.GridViews.Count; i++)
                        {
                            slideGridView = s.DataSources[k].GridViews[i];
                            gi2 = new GalleryItem();
                            gi2.Image = Properties.Resources.btnInsertTOCGlyph;
                            // Inspections is read with the same index k as DataSources, so the two
                            // lists must line up by position. If Inspections is shorter, the index
                            // throws and the rest of the gallery is not built.
                            gi2.Description = "Section: " + s.Name + " Report: " + slideGridView.Name + " - Inspection: " + _project.Layout.Inspections[k].InspectionName;
                            gi2.Hint = "Drag and drop to add to a drawing or document";
                            gi2.Tag = slideGridView;
                            gig.Items.Add(gi2);
                        }
                    }
                }
                // The remaining collections follow in this order, each added by the same helper.
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.Spreadsheets, false, false);
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.PhotoGroups, false, false);
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.Legends, false, false);
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.ResultTables, false, false);
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.Charts, false, false);
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.HealthDiagrams, false, false);
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.DataSources, false, false);
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.CustomReports, false, false);
                this.IO.loadBaseDocumentMainList(this.gcElements, _project.Attachments, false, false);


            }
            catch
            {
            }
        }



        /// <summary>
        /// Does the same as a double-click, but on the stored selection. A Snapshot tag opens the
        /// editor for its Owner, not for the snapshot itself. Any other tag type leaves the form
        /// open and does nothing.
        /// </summary>
        private void tsbEditSelected_Click(object sender, EventArgs e)
        {
            try
            {
                if (selectedGalleryItem.Tag is GUI.BaseObject)
                {
                    // The form is closed before the editor starts, so the project browser is no
                    // longer open while the item is edited.
                    this.Close();
                    frmMain.self.LaunchGalleryEditor((GUI.BaseObject)selectedGalleryItem.Tag, false);
                }
                else if (selectedGalleryItem.Tag is GUI.Views.ModelView3D.Snapshot)
                {
                    this.Close();
                    frmMain.self.LaunchGalleryEditor(((GUI.Views.ModelView3D.Snapshot)selectedGalleryItem.Tag).Owner, false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// With no item clicked, or one that is not a BaseObject, the user is told and nothing is
        /// duplicated.
        /// </summary>
        private void tsbDuplicateSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // The as-cast gives null for a tag that is not a BaseObject, so an empty selection
                // and a wrong-type tag both get the same message.
                GUI.BaseObject baseObject = selectedGalleryItem == null ? null : selectedGalleryItem.Tag as GUI.BaseObject;
                if (baseObject == null)
                {
                    MessageBox.Show("Click a project item that can be duplicated first.", "Duplicate", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // 3D model views are not duplicated here. The message tells the user to add
                // snapshots by double-clicking instead.
                if (baseObject is GUI.Views.ModelView3D)
                {
                    MessageBox.Show("Double click on the view 3D list item to add 3D Snapshots.", "3D Model View");
                    return;
                }
                string objName = baseObject.Name;
                if (baseObject is GUI.Views.View2D)
                {
                    objName = ((GUI.Views.View2D)baseObject).ViewName;
                }
                else if (baseObject is GUI.Views.MultiView2D)
                {
                    objName = ((GUI.Views.MultiView2D)baseObject).ViewName;
                }
                if (MessageBox.Show("Do you want to create a duplicate of: [" + objName + "]", "Duplicate", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The project creates the copy. The gallery is then rebuilt so the new item
                    // appears in its group.
                    _project.Duplicate((GUI.BaseObject)selectedGalleryItem.Tag);
                    loadProjectGalleryList();
                }
            }
            catch
            {
            }
        }

        private void gcElements_Gallery_ItemDoubleClick(object sender, GalleryItemClickEventArgs e)
        {
            try
            {
                // The item is stored first, so if its tag is neither a BaseObject nor a Snapshot
                // the form stays open and the buttons act on this item.
                selectedGalleryItem = e.Item;

                if (selectedGalleryItem.Tag is GUI.BaseObject)
                {
                    this.Close();
                    frmMain.self.LaunchGalleryEditor((GUI.BaseObject)selectedGalleryItem.Tag, false);
                }
                else if (selectedGalleryItem.Tag is GUI.Views.ModelView3D.Snapshot)
                {
                    this.Close();
                    frmMain.self.LaunchGalleryEditor(((GUI.Views.ModelView3D.Snapshot)selectedGalleryItem.Tag).Owner, false);
                }

            }
            catch
            {
            }
        }

        private void gcIMG_Gallery_ItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // A single click only records the item. The buttons then act on it, and a new click
            // replaces it.
            selectedGalleryItem = e.Item;
        }


    }
}
