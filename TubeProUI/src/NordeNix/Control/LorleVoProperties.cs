/*
 * A properties pane for a MetaDraw drawing surface. It shows one of four style editors (line,
 * shape, text, image) or a hint label, depending on what is selected, and it runs align, size,
 * tile, rotate, mirror, order and group commands on the drawing. MD must be assigned first: its
 * setter links each editor back to this control, sets up the grid and resets the pane.
 * NotifyChange then takes MetaDraw change events. It reads the PaperUnits tag and picks the pane
 * content through UpdateSelectedObjectProperties. For lines tagged with a direction, it keeps them
 * straight using the points kept in lastLinePoints from the previous event. Most methods wrap
 * their work in an empty catch, so a failure stops them silently and leaves any steps already made
 * in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using WELRONEX.MetaDraw;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Drawing.Printing;
using System.Linq;

namespace NordeNix.Control
{
    /// <summary>
    /// All handlers share the single drawing reference md. Until MD is set, md is null and any
    /// method that uses it ends in its catch block with no effect.
    /// </summary>
    public class LorleVoProperties: UserControl
    {
        #region Enumerations & Consts

        /// <summary>
        /// Picks which editor, if any, is visible. None and OpenInEditor show the label instead.
        /// Page has no branch of its own in SelectedStyle, so it hides all four editors and the
        /// label.
        /// </summary>
        public enum StyleEnum { None = 0, Page, Line, Shape, Text, Image, OpenInEditor }
        /// <summary>
        /// The Tag strings of the align toolbar items map to these options. ALIGN_GRID snaps
        /// positions to the grid rather than lining them up against the selection box.
        /// </summary>
        private enum Align2DConstants {ALIGN_LEFT, ALIGN_RIGHT, ALIGN_TOP, ALIGN_BOTTOM, ALIGN_CENTER, ALIGN_MIDDLE, ALIGN_GRID}
        /// <summary>
        /// SIZE_BOTH copies both width and height from the reference object, and the other two copy
        /// one dimension each.
        /// </summary>
        private enum Size2DConstants{SIZE_BOTH, SIZE_HEIGHT, SIZE_WIDTH}
        /// <summary>
        /// Says which edge of the previous object the next object is placed against.
        /// </summary>
        private enum Tile2DConstants {TILE_LEFT, TILE_RIGHT, TILE_TOP, TILE_BOTTOM}
        /// <summary>
        /// The PaperUnits tag stores these as numbers: 0 for inch and 1 for mm, because the tag
        /// value is converted to int and cast to this enum.
        /// </summary>
        public enum paperUnitEnum { inch, mm }

        #endregion

        #region Variables

        /// <summary>
        /// A public field that callers can read or set directly. Its default is Letter.
        /// </summary>
        public  PaperKind PaperKind = PaperKind.Letter;
        /// <summary>
        /// The drawing control that every command and notification acts on. It is assigned only
        /// through MD.
        /// </summary>
        private WELRONEX.MetaDraw.MetaDraw md;
        /// <summary>
        /// The first two points, in paper coordinates, of the line or polyline that was current
        /// when the last NotifyChange ended. It stays null until such an object has been current.
        /// </summary>
        Point[] lastLinePoints;

        /// <summary>
        /// This container owns popLineWeight, and Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.PopupMenu popLineWeight;
        /// <summary>
        /// The four style editors share panel1 and SelectedStyle shows them one at a time. The one
        /// being shown receives md through InitAllProperties.
        /// </summary>
        private NordeNix.Control.Style.StyleLine styleLine1;
        private NordeNix.Control.Style.StyleShape styleShape1;
        private NordeNix.Control.Style.StyleText styleText1;
        private NordeNix.Control.Style.StyleImage styleImage1;
        /// <summary>
        /// Holds the editors and the hint label, and fills this control.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Shows the nothing-selected or double-click hint, and is hidden whenever an editor is
        /// shown.
        /// </summary>
        private System.Windows.Forms.Label lblNoSelection;
        #endregion

        /// <summary>
        /// Builds the child controls, then sets every editor to fill panel1, so whichever one is
        /// visible takes up the whole pane.
        /// </summary>
        public LorleVoProperties()
        {
            // This must run before the lines below, because the editor fields are null until it
            // creates them.
            InitializeComponent();
            // Top and Left have no effect once Dock is Fill. Only the Dock settings decide where
            // the editors sit.
            styleImage1.Top = 15;
            styleText1.Top = 15;
            styleShape1.Top = 15;
            styleLine1.Top = 15;
            styleImage1.Left = 15;
            styleText1.Left = 15;
            styleShape1.Left = 15;
            styleLine1.Left = 15;
            // All four editors fill the same panel and at most one is visible, so the visible
            // editor alone decides what the pane shows.
            styleImage1.Dock = DockStyle.Fill;
            styleText1.Dock = DockStyle.Fill;
            styleShape1.Dock = DockStyle.Fill;
            styleLine1.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The setter links the editors to this control before storing the new drawing, then sets
        /// the drawing up: whole-drawing current object, a visible dot grid and an empty pane.
        /// Assigning null only clears md and leaves the pane showing whatever it showed before.
        /// </summary>
        public WELRONEX.MetaDraw.MetaDraw MD
        {
            get { return md; }
            set 
            {
                // If a step throws, the steps after it are skipped. For example, md may already
                // hold the new drawing when a grid setting fails, and SelectedStyle then never
                // runs.
                try
                {
                    //reestablish the MD Object with all of the Styles
                    styleImage1.DrawingProperties = this;
                    styleLine1.DrawingProperties = this;
                    styleText1.DrawingProperties = this;
                    styleShape1.DrawingProperties = this;

                    // This is assigned after the editors are linked, so they point back to this
                    // control even when value is null.
                    md = value;
                    if (md != null)
                    {
                        // Adding Deleted to the modification flags means deletions are reported as
                        // change notifications as well.
                        md.Modifications |= ModificationFlags.Deleted;
                        // With the whole drawing as the current object, nothing in particular is
                        // selected when a drawing is first attached.
                        md.Current = ObjHandle.ObjAll;
                        md.GridShow = GridView.Visible;
                        // RGB 245,245,245 is a very light grey, so the grid dots stay faint.
                        md.GridColor = Color.FromArgb(245,245,245);
                        md.GridStyle = GridStyle.DotGrid;
                        // Reset the panel so the styles of an earlier drawing are not shown
                        // against this one.
                        SelectedStyle(StyleEnum.None);
                    }
                }
                catch{}
            }
        }
        /// <summary>
        /// sets the style control on the property control
        /// </summary>
        /// <param name="style">Enumeration object that allows the LorleVoProperties control to show different controls based on the object selected</param>
        public void SelectedStyle(StyleEnum style)
        {
            // Each editor's visibility comes from a direct comparison with style, so at most one
            // editor is visible after any call.
            try
            {
                styleImage1.Visible = (style == StyleEnum.Image);
                styleText1.Visible = (style == StyleEnum.Text);
                styleShape1.Visible =(style == StyleEnum.Shape);
                styleLine1.Visible = (style == StyleEnum.Line);
                // StyleEnum.None is the nothing-selected case.
                if (style == StyleEnum.None)
                {
                    lblNoSelection.Visible = true;
                    lblNoSelection.Text = "No Properties to Display - Nothing Selected.";
                }
                else if (style == StyleEnum.OpenInEditor)
                {
                    lblNoSelection.Visible = true;
                    lblNoSelection.Text = "Double-click selected element to edit.";
                }
                else
                {
                    // The label is also hidden for Page, which leaves the pane blank.
                    lblNoSelection.Visible = false;
                }
            }
            catch{}
        }

        /// <summary>
        /// Returns the unit multipler to set values to, based on which paper unit is currently selected.
        /// </summary>
        public double PaperUnitMultiplier
        {
            // 1440 is the number of twips per inch. The mm branch uses 57 per mm, which is a
            // rounded value of 1440 / 25.4 ≈ 56.69.
            get
            {
                // Any value other than inch uses the mm factor, including an out-of-range value
                // cast from the tag. Example: 2 inches give 2 × 1440 = 2880, and 50 mm give 50 ×
                // 57 = 2850.
                if (PaperUnits == paperUnitEnum.inch)
                    return 1440.0;
                else
                    return 57.00;
            }
        }

        /// <summary>
        /// Property to determine the passed in paper units of the report.
        /// </summary>
        public paperUnitEnum PaperUnits { get; set; }

        /// <summary>
        /// Accepts key events but does nothing with them.
        /// </summary>
        internal void NotifyKeyDown( KeyEventArgs e )
        {
        }

        /// <summary>
        /// Recieves a change notification from Metadraw and updates the properties pane accordingly
        /// </summary>
        /// <param name="e">MetaDraw Change Event Arguments</param>
        public void NotifyChange(ChangeEventArgs e) 
        {
            // The units tag is read again on every notification, so a units change stored in the
            // drawing takes effect at the next event.
            try
            {
                // assign the value of PaperUnits(PaperUnitEnum) from the report rdl value.
                if (md != null)
                {
                    // Tags are read with ObjAll current so the document-level PaperUnits tag is
                    // found. The user's selection is then restored.
                    ObjHandle temp = md.Current;
                    md.Current = ObjHandle.ObjAll;
                    int paperUnit = 0;
                    // The tag is fetched twice, once for the null test and once for the
                    // conversion. A value that Convert.ToInt32 cannot convert throws into the
                    // catch, and the switch below is then skipped for this event.
                    if (md.get_ObjTags("PaperUnits") != null)
                    {
                        paperUnit = Convert.ToInt32(md.get_ObjTags("PaperUnits"));
                    }
                    // The selection is restored before the switch, so
                    // UpdateSelectedObjectProperties works on the selected object rather than on
                    // ObjAll.
                    md.Current = temp;
                    // A missing tag leaves 0, which is inch. A stored value outside the enum still
                    // casts without error.
                    PaperUnits = (paperUnitEnum)paperUnit;
                }
                
                // Every type handled here refreshes the pane, and ChangeBounds also straightens
                // direction-tagged lines. Change types not listed leave the pane as it is.
                switch (e.Type)
                {
                    // Font, pen, text and general changes do nothing beyond refreshing the editor,
                    // so the values it shows match the object.
                    case ChangeType.Change:
                    case ChangeType.ChangeFont:
                    case ChangeType.ChangePen:
                    case ChangeType.ChangeText:
                        {
                            UpdateSelectedObjectProperties(); 
                            break;
                        }
                    case ChangeType.ChangeBounds:
                        {
                            UpdateSelectedObjectProperties();
                            // Only lines and polylines carry a direction constraint, and other
                            // objects get just the refresh. If md is null, this line throws into
                            // the catch.
                            if (md.ObjType == ObjectTypes.LineObject || md.ObjType == ObjectTypes.PolyLineObject)
                            {
                                // A tag value of 1 means vertical and 2 means horizontal. Any
                                // other value, or no tag, leaves the line free. The tag is unboxed
                                // straight to int, so it must be stored as an int.
                                if (md.get_ObjTags("linedirection") != null)
                                {
                                    //Vertical Dashed Line
                                    if ((int)md.get_ObjTags("linedirection") == 1)
                                    {
                                        // lastLinePoints comes from the previous notification. If
                                        // no line was selected before, it is null and the catch
                                        // below swallows the exception.
                                        Point[] pts = (Point[])md.ObjGetParams(0, 2, CoordType.PaperCoord);

                                        // Whichever end kept the old X is treated as the fixed
                                        // end, and the other end is pulled onto it so the vertical
                                        // line stays vertical after a drag or resize.
                                        if (pts[0].X == lastLinePoints[0].X)
                                        {
                                            // Example: the old points are (100,40) and (100,200),
                                            // and after a drag the new points are (100,40) and
                                            // (130,220). The first end kept X 100, so the second
                                            // end's X becomes 100 and its Y stays 220.
                                            pts[1].X = lastLinePoints[0].X;
                                        }
                                        else if (pts[1].X == lastLinePoints[0].X)
                                        {
                                            pts[0].X = lastLinePoints[0].X;
                                        }

                                        // The second check compares against the old second point,
                                        // so the line stays vertical when the moved end was the
                                        // first point.
                                        if (pts[0].X == lastLinePoints[1].X)
                                        {
                                            // Example: the old points are (100,40) and (100,200),
                                            // and the first end is dragged to (130,50). The first
                                            // pair of checks finds no match, but the second end
                                            // still has X 100 here, so the first end is pulled
                                            // back to X 100.
                                            pts[1].X = lastLinePoints[1].X;
                                        }
                                        else if (pts[1].X == lastLinePoints[1].X)
                                        {
                                            pts[0].X = lastLinePoints[1].X;
                                        }
                                        // The points are written back, which can raise another
                                        // change notification. By then both ends share the X, so a
                                        // second pass changes nothing.
                                        md.ObjSetParams(0, 2, pts, 0);
                                    }
                                    //Horrizontal Dashed Line
                                    else if ((int)md.get_ObjTags("linedirection") == 2)
                                    {
                                        // The points are read after the bounds change and compared
                                        // with those kept from the previous event. Two points are
                                        // requested, as when lastLinePoints is saved.
                                        Point[] pts = (Point[])md.ObjGetParams(0, 2, CoordType.PaperCoord);

                                        // This does the same as the vertical case but on Y: the
                                        // end that kept its old Y is the anchor and the other end
                                        // is snapped to it.
                                        if (pts[0].Y == lastLinePoints[0].Y )
                                        {
                                            pts[1].Y = lastLinePoints[0].Y;
                                        }
                                        else if (pts[1].Y == lastLinePoints[0].Y)
                                        {
                                            pts[0].Y = lastLinePoints[0].Y;
                                        }

                                        // As in the vertical case, this pair of checks compares
                                        // against the old second point's Y, so a move of the first
                                        // end is also corrected.
                                        if (pts[0].Y == lastLinePoints[1].Y)
                                        {
                                            pts[1].Y = lastLinePoints[1].Y;
                                        }
                                        else if (pts[1].Y == lastLinePoints[1].Y)
                                        {
                                            pts[0].Y = lastLinePoints[1].Y ;
                                        }
                                        // The two corrected points are written back with the same
                                        // count that was read.
                                        md.ObjSetParams(0, 2, pts, 0);
                                    }
                                }
                                
                                
                            }
                            break;
                        }
                    // Rotation only refreshes the editor, so this branch does no straightening for
                    // a direction-tagged line.
                    case ChangeType.ChangeRotate:
                        {
                            UpdateSelectedObjectProperties();
                            break;
                        }
                    // The pane is refreshed for the new selection. lastLinePoints is then updated
                    // below from the newly selected line, so its first ChangeBounds compares
                    // against its own points.
                    case ChangeType.SelectionChanged:
                        {
                            UpdateSelectedObjectProperties();
                            break;
                        }
                }
                // This runs after the switch so the next ChangeBounds compares against the points
                // as they stand now, including any correction made above.
                if (md.Current > ObjHandle.Null)
                {
                    // Only lines and polylines update lastLinePoints. Selecting any other kind of
                    // object keeps the last line's points.
                    if (md.ObjType == ObjectTypes.LineObject || md.ObjType == ObjectTypes.PolyLineObject)
                        lastLinePoints = (Point[])md.ObjGetParams(0, 2, CoordType.PaperCoord);
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets the drawing's edit flags from the locked tag, then picks the pane content. Objects
        /// with one of the embedded-item tags get a hint. Lines, text and images get their own
        /// editor, other typed objects get the shape editor, and ObjAll, ObjLights or an untyped
        /// object gets the nothing-selected hint. Each editor receives a flag that is true only for
        /// mm units, together with the drawing.
        /// </summary>
        internal void UpdateSelectedObjectProperties()
        {
            try
            {
                // ObjNone means nothing is selected, and the else branch at the end handles it.
                if (md.Current != ObjHandle.ObjNone )
                {
                    // if it is a locked then we don't want to let anything influence this table
                    if (md.get_ObjTags("locked") != null)
                    {
                        // A locked object gets LockAll but has NoBox, NoRotate and NoPoints taken
                        // away. This subtraction assumes all three bits are part of LockAll.
                        if ((bool)md.get_ObjTags("locked"))
                        {
                            // Reached only when the locked tag unboxes to true. A tag holding any
                            // type other than bool throws at that cast, and the catch leaves both
                            // the flags and the pane unchanged.
                            md.EditFlags = EditFlags.LockAll;
                            md.EditFlags -= EditFlags.NoBox;
                            md.EditFlags -= EditFlags.NoRotate;
                            md.EditFlags -= EditFlags.NoPoints;
                        }
                        else
                        {
                            md.EditFlags = EditFlags.LockAll;
                        }
                    }
                    else
                    {
                        // An object with no "locked" tag, or one tagged false, gets every edit
                        // flag: LockAll is the same value as All.
                        md.EditFlags = EditFlags.LockAll;
                    }
                    // The tag checks run before the type switch, so tagged embedded items never
                    // open a style editor even if their drawing type would match one.
                    if (md.get_ObjTags("TABLE") != null)
                    {
                        // TABLE, CHART, TSV, LEGEND, VM2, VM3 and SNP all lead to the double-click
                        // hint. Only whether the tag exists matters, not its value, and the first
                        // tag found wins.
                        SelectedStyle(StyleEnum.OpenInEditor);
                        return;
                    }
                    if (md.get_ObjTags("CHART") != null)
                    {
                        SelectedStyle(StyleEnum.OpenInEditor);
                        return;
                    }
                    if (md.get_ObjTags("TSV") != null)
                    {
                        SelectedStyle(StyleEnum.OpenInEditor);
                        return;
                    }
                    if (md.get_ObjTags("LEGEND") != null)
                    {
                        SelectedStyle(StyleEnum.OpenInEditor);
                        return;
                    }
                    // XLS items show the nothing-selected hint, unlike the other embedded tags,
                    // which show the double-click hint.
                    if (md.get_ObjTags("XLS") != null)
                    {
                        SelectedStyle(StyleEnum.None);
                        return;
                    }
                    if (md.get_ObjTags("VM2") != null)
                    {
                        SelectedStyle(StyleEnum.OpenInEditor);
                        return;
                    }
                    if (md.get_ObjTags("VM3") != null)
                    {
                        SelectedStyle(StyleEnum.OpenInEditor);
                        return;
                    }
                    if (md.get_ObjTags("SNP") != null)
                    {
                        SelectedStyle(StyleEnum.OpenInEditor);
                        return;
                    }
                    // Picks the editor from the drawing type of the current object.
                    switch (md.ObjType)
                    {
                        // Polylines use the same line editor as plain lines.
                        case ObjectTypes.LineObject:
                        case ObjectTypes.PolyLineObject:
                            {
                                SelectedStyle(StyleEnum.Line);
                                // SelectedStyle runs before InitAllProperties, so the editor is
                                // already visible when it loads the object's values. The same
                                // order holds in every branch.
                                styleLine1.InitAllProperties(PaperUnits == paperUnitEnum.mm, md);
                                break;
                            }
                        case ObjectTypes.TextObject:
                            {
                                SelectedStyle(StyleEnum.Text);
                                styleText1.InitAllProperties(PaperUnits == paperUnitEnum.mm, md);
                                break;
                            }
                        // All three image kinds use the one image editor.
                        case ObjectTypes.Bitmap:
                        case ObjectTypes.ExtendedBitmap:
                        case ObjectTypes.Metafile:
                            {
                                SelectedStyle(StyleEnum.Image);
                                styleImage1.InitAllProperties(PaperUnits == paperUnitEnum.mm, md);
                                break;
                            }
                        default:
                            {
                                // if they have selected all of the elements in the report we don't have anything to show in the properties
                                if (md.Current == ObjHandle.ObjAll || md.Current == ObjHandle.ObjNone || md.Current == ObjHandle.ObjLights)
                                {
                                    // ObjAll and ObjLights are special handles rather than a
                                    // single object, so there are no object properties to show.
                                    SelectedStyle(StyleEnum.None);
                                }
                                else if (md.ObjType == ObjectTypes.None)
                                {
                                    // A real handle whose object has no type also shows the hint.
                                    SelectedStyle(StyleEnum.None);
                                }
                                else
                                {
                                    // Every other object type falls to the shape editor.
                                    SelectedStyle(StyleEnum.Shape);
                                    styleShape1.InitAllProperties(PaperUnits == paperUnitEnum.mm, md);
                                }
                                break;
                            }
                    }
                }
                else
                {
                    // With nothing selected, Current is reset to ObjAll so later tag lookups act
                    // on the whole drawing.
                    md.Current = ObjHandle.ObjAll;
                    SelectedStyle(StyleEnum.None);
                }

            }
            catch { }
        }

        /// <summary>
        /// Empty handler, so clicking the label has no effect.
        /// </summary>
        private void labelControl1_Click(object sender, EventArgs e)
        {

        }


        private void btnDWGEndType_ItemClick(object sender, ItemClickEventArgs e)
        {
            
        }

        #region Begin Object Handling Events

        /// <summary>
        /// Each handler in this region sends one MetaDraw action to the drawing. If md is null or
        /// the action fails, the handler does nothing more.
        /// </summary>
        private void btnDrawRotateLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                md.Action(WELRONEX.MetaDraw.Actions.RotateLeft);
            }
            catch { }

        }

        private void btnDrawRotateRight_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                md.Action(WELRONEX.MetaDraw.Actions.RotateRight);
            }
            catch { }
        }

        private void btnDrawFlipHorz_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                md.Action(WELRONEX.MetaDraw.Actions.MirrorHorz);
            }
            catch { }
        }

        private void btnDrawFlipVert_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                md.Action(WELRONEX.MetaDraw.Actions.MirrorVert);
            }
            catch { }
        }

        private void btnDrawBringFront_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                md.Action(WELRONEX.MetaDraw.Actions.SendToFront);
            }
            catch { }
        }

        private void btnDrawSendBack_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                md.Action(WELRONEX.MetaDraw.Actions.SendToBack);
            }
            catch { }
        }

        private void btnDrawGroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                md.Action(WELRONEX.MetaDraw.Actions.Group);
            }
            catch { }
        }

        private void btnDrawUnGroup_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                md.Action(WELRONEX.MetaDraw.Actions.Ungroup);
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// One handler serves every align item, and the item's Tag string picks the option. A null
        /// Tag throws on ToString and nothing happens, and an unknown string is ignored.
        /// </summary>
        private void btnDWGToolsAlignTop_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                switch (e.Item.Tag.ToString())
                {
                    case "top":
                        AlignObjects(Align2DConstants.ALIGN_TOP);
                        break;
                    case "bottom":
                        AlignObjects(Align2DConstants.ALIGN_BOTTOM);
                        break;
                    case "middle":
                        AlignObjects(Align2DConstants.ALIGN_MIDDLE);
                        break;
                    case "left":
                        AlignObjects(Align2DConstants.ALIGN_LEFT);
                        break;
                    case "center":
                        AlignObjects(Align2DConstants.ALIGN_CENTER);
                        break;
                    case "right":
                        AlignObjects(Align2DConstants.ALIGN_RIGHT);
                        break;
                    case "grid":
                        AlignObjects(Align2DConstants.ALIGN_GRID);
                        break;
                    default:
                        break;
                }
            }
            catch { }
        }
        
        /// <summary>
        /// The Tag strings width, height and both pick the size option, and any other string does
        /// nothing.
        /// </summary>
        private void btnDWGToolsSizeWidth_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                switch (e.Item.Tag.ToString())
                {
                    case "width":
                        SizeObjects(Size2DConstants.SIZE_WIDTH);
                        break;
                    case "height":
                        SizeObjects(Size2DConstants.SIZE_HEIGHT);
                        break;
                    case "both":
                        SizeObjects(Size2DConstants.SIZE_BOTH);
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// The Tag strings left, right, top and bottom pick the tile direction, and any other
        /// string is ignored.
        /// </summary>
        private void btnDWGToolsTileLeft_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                switch (e.Item.Tag.ToString())
                {
                    case "left":
                        TileObjects(Tile2DConstants.TILE_LEFT);
                        break;
                    case "right":
                        TileObjects(Tile2DConstants.TILE_RIGHT);
                        break;
                    case "top":
                        TileObjects(Tile2DConstants.TILE_TOP);
                        break;
                    case "bottom":
                        TileObjects(Tile2DConstants.TILE_BOTTOM);
                        break;
                    default:
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads the reference box once, then walks the objects and moves each one against it,
        /// always keeping the object's own width and height. For grid alignment it first snaps the
        /// selection as a block, then snaps each object on its own.
        /// </summary>
        private void AlignObjects(Align2DConstants alignOption)
        {
            try
            {
                // lastObject is saved here but is never restored in this method, so the selection
                // ends as the iteration leaves it.
                ObjHandle lastObject = md.Current;

                md.Current = ObjHandle.ObjSel;
                int bleft;
                int btop;
                int bright;
                int bbottom;
                int bheight;
                int bwidth;
                int newwidth;
                int newheight;
                Rectangle mitem;

                // The bounds of the whole selection are the reference box. Each object is then
                // lined up against its edges or centre.
                mitem = md.ObjGetBounds(CoordType.PaperCoord);
                bleft = mitem.Left;
                btop = mitem.Top;
                bright = mitem.Right;
                bbottom = mitem.Bottom;
                // Width and height come from the edges so that the centre and middle cases can
                // halve them.
                bheight = bbottom - btop;
                bwidth = bright - bleft;

                if (alignOption == Align2DConstants.ALIGN_GRID)
                {
                    // This rounds to the nearest grid line. Example: left 130 with grid width 50
                    // gives 2.6, which rounds to 3, so left becomes 150. A grid width of 0 would
                    // give NaN.
                    bleft = (int)System.Math.Round((double)bleft / md.GridWidth) * md.GridWidth;
                    btop = (int)System.Math.Round((double)btop / md.GridHeight) * md.GridHeight;
                    // Only the snapped position changes, and the block keeps its width and height.
                    mitem = new Rectangle(bleft, btop, bwidth, bheight);
                    md.ObjSetBounds(mitem, CoordType.PaperCoord);
                }
                // Set again after the block move so the walk starts from the selection.
                md.Current = ObjHandle.ObjSel;
                // The walk starts with ObjMove(WhiteList) and moves on with ObjMove(Next) at the
                // bottom of the loop.
                md.ObjMove(ObjMove.WhiteList);
                // Handles at or below 10 are treated as pseudo-handles, so the walk ends when
                // ObjMove no longer yields a real object.
                while (md.Current > ObjHandle.Valid)
                {
                    mitem = md.ObjGetBounds(CoordType.PaperCoord);
                    int left = mitem.Left;
                    int top = mitem.Top;
                    int right = mitem.Right;
                    int bottom = mitem.Bottom;
                    newwidth = right - left;
                    newheight = bottom - top;

                    switch (alignOption)
                    {
                        case Align2DConstants.ALIGN_GRID:
                            {
                                // Each object is snapped on its own, so objects inside the block
                                // land on their own nearest grid lines.
                                left = (int)System.Math.Round((double)left / md.GridWidth) * md.GridWidth;
                                top = (int)System.Math.Round((double)top / md.GridHeight) * md.GridHeight;
                                mitem = new Rectangle(left, top, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                        case Align2DConstants.ALIGN_LEFT:
                            {
                                // Left flush: each object's left becomes the box's left and its
                                // top stays where it was.
                                mitem = new Rectangle(bleft, top, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }

                        case Align2DConstants.ALIGN_RIGHT:
                            {
                                // Right flush: a box right of 600 and an object width of 150 give
                                // a left of 450.
                                mitem = new Rectangle(bright - newwidth, top, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }

                        case Align2DConstants.ALIGN_TOP:
                            {
                                // Top flush: each object's top becomes the box's top and its left
                                // stays where it was.
                                mitem = new Rectangle(left, btop, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }

                        case Align2DConstants.ALIGN_BOTTOM:
                            {
                                // Bottom flush: a box bottom of 800 and an object height of 60
                                // give a top of 740.
                                mitem = new Rectangle(left, bbottom - newheight, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }

                        case Align2DConstants.ALIGN_CENTER:
                            {
                                // This centres on the reference box using integer halves. Example:
                                // box left 100, width 200, object width 51 gives 200 - 25 = 175.
                                mitem = new Rectangle((bleft + (bwidth / 2)) - (newwidth / 2), top, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }

                        case Align2DConstants.ALIGN_MIDDLE:
                            {
                                // This halves the height as the centre case halves the width.
                                // Example: a box top of 0 and height of 101 with an object height
                                // of 40 give 50 - 20 = 30.
                                mitem = new Rectangle(left, (btop + (bheight / 2)) - (newheight / 2), newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                    }

                    md.ObjMove(ObjMove.Next);
                }
                // The drawing is left in selecting mode after the moves.
                md.EditMode = EditMode.Selecting;
            }
            catch { }
        }

        /// <summary>
        /// Unlike AlignObjects, which walks from ObjSel, this method sets ObjAll as the current
        /// object before the walk starts. Only sizes change here, and every object keeps its own
        /// left and top.
        /// </summary>
        private void SizeObjects(Size2DConstants sizeOption)
        {
            try
            {
                ObjHandle lastObject = md.Current;


                // The first object in the list is the reference. Every later object takes its
                // width and/or height while keeping its own top-left corner.
                md.Current = ObjHandle.ObjAll;
                md.ObjMove(ObjMove.WhiteList);
                int left;
                int right;
                int bottom;
                int top;
                int width;
                int height;
                int newleft;
                int newtop;
                int newwidth;
                int newheight;
                Rectangle mitem;

                mitem = new Rectangle();
                mitem = md.ObjGetBounds(CoordType.PaperCoord);
                newleft = mitem.Left;
                newtop = mitem.Top;
                newwidth = mitem.Right - mitem.Left;
                newheight = mitem.Bottom - mitem.Top;
                // Moves past the reference object so it is not resized against itself.
                md.ObjMove(ObjMove.Next);
                // This loop stops at handle 0, which differs from the align loop's threshold of
                // 10.
                while (md.Current > ObjHandle.Null)
                {
                    mitem = md.ObjGetBounds(CoordType.PaperCoord);
                    left = mitem.Left;
                    right = mitem.Right;
                    bottom = mitem.Bottom;
                    top = mitem.Top;
                    width = mitem.Right - mitem.Left;
                    height = mitem.Bottom - mitem.Top;

                    switch (sizeOption)
                    {
                        case Size2DConstants.SIZE_BOTH:
                            {
                                // Example: the reference is 200 × 80. An object at (50,300) sized
                                // 120 × 40 becomes 200 × 80 and stays at (50,300).
                                mitem = new Rectangle(left, top, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                        case Size2DConstants.SIZE_HEIGHT:
                            {
                                // Only the height is copied, so the same object becomes 120 × 80.
                                mitem = new Rectangle(left, top, width, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                        case Size2DConstants.SIZE_WIDTH:
                            {
                                // Only the width is copied, so the same object becomes 200 × 40.
                                mitem = new Rectangle(left, top, newwidth, height);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                    }
                    md.ObjMove(ObjMove.Next);
                }
            }
            catch { }
        }

        /// <summary>
        /// Like SizeObjects, this sets ObjAll as the current object and uses the first object as
        /// the starting anchor. It changes only positions and keeps every object's width and
        /// height.
        /// </summary>
        private void TileObjects(Tile2DConstants tileOption)
        {
            try
            {
                int left;
                int right;
                int bottom;
                int top;
                int width;
                int height;
                int newleft;
                int newtop;
                ObjHandle lastObject = md.Current;

                // Objects are chained: each is placed against the edge of the one before it. Its
                // bounds are then re-read after the move and become the anchor for the next
                // object.
                md.Current = ObjHandle.ObjAll;
                md.ObjMove(ObjMove.WhiteList);
                Rectangle mitem;

                mitem = new Rectangle();
                // The first object's bounds set the left, right, top and bottom that the second
                // object is placed against.
                mitem = md.ObjGetBounds(CoordType.PaperCoord);
                left = mitem.Left;
                right = mitem.Right;
                bottom = mitem.Bottom;
                top = mitem.Top;
                width = mitem.Right - mitem.Left;
                height = mitem.Bottom - mitem.Top;
                md.ObjMove(ObjMove.Next);
                while (md.Current > ObjHandle.Null)
                {
                    mitem = md.ObjGetBounds(CoordType.PaperCoord);
                    newleft = mitem.Left;
                    int noright = mitem.Right;
                    int nobottom = mitem.Bottom;
                    newtop = mitem.Top;
                    int newwidth = mitem.Right - mitem.Left;
                    int newheight = mitem.Bottom - mitem.Top;

                    switch (tileOption)
                    {
                        case Tile2DConstants.TILE_LEFT:
                            {
                                // Tiling left places the object so its right edge meets the
                                // previous object's left edge. Example: previous left 500, width
                                // 120 gives new left 380.
                                mitem = new Rectangle(left - newwidth, newtop, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                        case Tile2DConstants.TILE_RIGHT:
                            {
                                // Right: the object's left edge goes on the previous object's
                                // right edge, so a previous right of 620 gives a left of 620.
                                mitem = new Rectangle(right, newtop, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                        case Tile2DConstants.TILE_TOP:
                            {
                                // Top: a previous top of 300 and an object height of 50 give a top
                                // of 250.
                                mitem = new Rectangle(newleft, top - newheight, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                        case Tile2DConstants.TILE_BOTTOM:
                            {
                                // Bottom: the object's top goes on the previous object's bottom
                                // edge, and its left stays where it was.
                                mitem = new Rectangle(newleft, bottom, newwidth, newheight);
                                md.ObjSetBounds(mitem, CoordType.PaperCoord);
                                break;
                            }
                    }
                    // Bounds are re-read rather than computed, so any adjustment MetaDraw makes on
                    // set carries into the next placement.
                    mitem = md.ObjGetBounds(CoordType.PaperCoord);
                    left = mitem.Left;
                    right = mitem.Right;
                    bottom = mitem.Bottom;
                    top = mitem.Top;
                    width = mitem.Right - mitem.Left;
                    height = mitem.Bottom - mitem.Top;
                    md.ObjMove(ObjMove.Next);
                }
                // The original current object is restored, which the align and size operations do
                // not do.
                md.Current = lastObject;
            }
            catch { }
        }

        /// <summary>
        /// Empty handler with no effect.
        /// </summary>
        private void colorPickEdit4_EditValueChanged(object sender, EventArgs e)
        {

        }
        private void fontEdit1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void labelControl14_Click(object sender, EventArgs e)
        {

        }

        private void ddLineWeight_Click(object sender, EventArgs e)
        {

        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the container that holds popLineWeight, then lets the base control dispose its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the panel, the label, the four editors and the popup menu, and sets their
        /// starting layout, which the constructor then overrides by filling the panel with each
        /// editor. Layout is suspended while the children are added, so it is worked out once when
        /// it resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblNoSelection = new System.Windows.Forms.Label();
            this.styleImage1 = new NordeNix.Control.Style.StyleImage();
            this.styleText1 = new NordeNix.Control.Style.StyleText();
            this.styleShape1 = new NordeNix.Control.Style.StyleShape();
            this.styleLine1 = new NordeNix.Control.Style.StyleLine();
            this.popLineWeight = new DevExpress.XtraBars.PopupMenu(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popLineWeight)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblNoSelection);
            this.panel1.Controls.Add(this.styleImage1);
            this.panel1.Controls.Add(this.styleText1);
            this.panel1.Controls.Add(this.styleShape1);
            this.panel1.Controls.Add(this.styleLine1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(629, 672);
            this.panel1.TabIndex = 1;
            // 
            // lblNoSelection
            // 
            this.lblNoSelection.AutoSize = true;
            this.lblNoSelection.Location = new System.Drawing.Point(12, 16);
            this.lblNoSelection.Name = "lblNoSelection";
            this.lblNoSelection.Size = new System.Drawing.Size(214, 13);
            this.lblNoSelection.TabIndex = 1;
            this.lblNoSelection.Text = "No Properties to Display - Nothing Selected.";
            // 
            // styleImage1
            // 
            this.styleImage1.AutoScroll = true;
            this.styleImage1.Location = new System.Drawing.Point(425, 250);
            this.styleImage1.md = null;
            this.styleImage1.Name = "styleImage1";
            this.styleImage1.Size = new System.Drawing.Size(201, 419);
            this.styleImage1.TabIndex = 0;
            // 
            // styleText1
            // 
            this.styleText1.AutoScroll = true;
            this.styleText1.Location = new System.Drawing.Point(351, 157);
            this.styleText1.md = null;
            this.styleText1.Name = "styleText1";
            this.styleText1.Padding = new System.Windows.Forms.Padding(3);
            this.styleText1.Size = new System.Drawing.Size(201, 419);
            this.styleText1.TabIndex = 0;
            // 
            // styleShape1
            // 
            this.styleShape1.Location = new System.Drawing.Point(221, 72);
            this.styleShape1.md = null;
            this.styleShape1.Name = "styleShape1";
            this.styleShape1.Size = new System.Drawing.Size(201, 419);
            this.styleShape1.TabIndex = 0;
            // 
            // styleLine1
            // 
            this.styleLine1.AutoScroll = true;
            this.styleLine1.LineDirection = NordeNix.Control.Style.StyleLine.LineDirectionEnum.Free;
            this.styleLine1.Location = new System.Drawing.Point(12, 13);
            this.styleLine1.md = null;
            this.styleLine1.Name = "styleLine1";
            this.styleLine1.Padding = new System.Windows.Forms.Padding(3);
            this.styleLine1.Size = new System.Drawing.Size(220, 465);
            this.styleLine1.TabIndex = 0;
            // 
            // popLineWeight
            // 
            this.popLineWeight.Name = "popLineWeight";
            // 
            // LorleVoProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "LorleVoProperties";
            this.Size = new System.Drawing.Size(629, 672);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popLineWeight)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
