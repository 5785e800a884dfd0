/*
 * Turns the viewport's edit mode and raw mouse and keyboard input into edits of the project's
 * shape layout, and draws the cursor crosshair and hover marks. Setting EditMode resets the
 * in-progress clicks and picks one drawing flag (line, rectangle, polygon, circle, move or rotate)
 * that the drawing code reads. OnMouseDown then records each left click into points and
 * pointsUnSnapped, and OnMouseUp asks shapeIsComplete whether the mode's shape is finished before
 * applyEditMode acts on the tubes the preview marked. Every change to the shapes first pushes a
 * binary snapshot with SaveUndo so Undo can restore it, then rebuilds the tube layout through
 * frmMain.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Threading;
using GUI.Views;
using devDept.Eyeshot.Entities;
using Point = System.Drawing.Point;
using TubeProUI.Forms;
using System.Windows.Forms;
using TubeProLicensing;
using Timer = System.Threading.Timer;
using System.Collections.Concurrent;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;

namespace TubeProUI
{
    /// <summary>
    /// This class handles all the updating of a ModelView3D object, resizing/scaling, overlaying,
    /// mouse clicking, mouse dragging, zooming,
    /// </summary>
    public partial class TubeEditorViewport : ViewportLayout
    {
        #region EditMode handling
        /// <summary>
        /// Write-only variant of EditMode that only switches the drawing flags. It keeps the
        /// recorded clicks, marked entities, action mode, grid options, zoom speed and line colour
        /// as they are, and passes BypassPointReset to the grid instead of false.
        /// </summary>
        public EditModeEnum EditModeNoAction
        {
            set
            {
                // Every drawing flag is cleared first, so at most one of them is set after the
                // switch below; a flag left over from the last mode would make the drawing code
                // treat clicks as the wrong shape.
                _EditMode = value;
                settingReferencePoint = false;
                drawingLine = false;
                drawingRect = false;
                drawingCircle = false;
                drawingPolyLine = false;
                drawingCurve = false;
                drawingEllipticalArc = false;
                settingProcessArea = false;
                doingMove = false;
                doingRotate = false;
                drawingCenterRect = false;
                drawingCenterCircle = false;

                // Modes not listed, and Select, SelectMultiTube and SelectRow, leave every flag
                // false. Unlike the EditMode setter, the delete and add rectangle modes share one
                // branch here and the polygon modes do not touch GridIsUsed.
                switch (_EditMode)
                {
                    case EditModeEnum.AddTextLabel:
                    case EditModeEnum.AddLeaderLabel:
                    case EditModeEnum.AddTextOnlyLabel:
                    case EditModeEnum.AddImageLabel:
                        ClearSelection();
                        drawingLine = true; break;
                    case EditModeEnum.AddShapeCircle:
                        drawingCenterCircle = true; break;
                    case EditModeEnum.SetReferencePoint:
                    case EditModeEnum.RadialAlignment:
                        settingReferencePoint = true; break;
                    case EditModeEnum.SetDetectionRegion:
                        drawingCenterRect = true; break;
                    case EditModeEnum.SelectLine:
                    case EditModeEnum.RowNumberDirection:
                        drawingLine = true; break;
                    case EditModeEnum.AddDetectionRegion:
                        drawingCenterRect = true; break;
                    case EditModeEnum.SelectInsideRect:
                    case EditModeEnum.CropImage:
                        drawingRect = true; break;
                    case EditModeEnum.SelectInsidePoly: drawingPolyLine = true; break;
                    case EditModeEnum.DeleteTube:
                        ClearSelection(); break;
                    case EditModeEnum.DeleteLine:
                    case EditModeEnum.AddLine:
                    case EditModeEnum.AssignNumbering:
                    case EditModeEnum.MeasureDatum:
                        ClearSelection();
                        drawingLine = true; break;
                    case EditModeEnum.ProcessArea:
                        settingProcessArea = true;
                        ClearSelection();
                        drawingRect = true; break;
                    case EditModeEnum.DeleteInsideRect:
                    case EditModeEnum.DeleteOutsideRect:
                    case EditModeEnum.AddArea:
                    case EditModeEnum.AddInsideRect:
                        ClearSelection(true);
                        drawingRect = true; break;
                    case EditModeEnum.DeleteMultiPoly:
                    case EditModeEnum.DeleteInsidePoly:
                    case EditModeEnum.DeleteOutsidePoly:
                    case EditModeEnum.AddInsidePoly:
                    case EditModeEnum.PolyLineProcess:
                        ClearSelection();
                        drawingPolyLine = true;
                        break;
                    case EditModeEnum.DeleteInsideCircle:
                    case EditModeEnum.DeleteOutsideCircle:
                    case EditModeEnum.AddInsideCircle:
                        ClearSelection();
                        drawingCircle = true; break;
                    case EditModeEnum.MoveSelection:
                    case EditModeEnum.MoveImage:
                    case EditModeEnum.MoveInsertTubes:
                        doingMove = true; break;
                    case EditModeEnum.RotateSelection:
                    case EditModeEnum.RotateImage:
                    case EditModeEnum.SetSkew:
                        doingRotate = true; break;
                    case EditModeEnum.Select: break;
                    case EditModeEnum.SelectMultiTube: break;
                    case EditModeEnum.SelectRow: break;
                }

                // The grid keeps its own copy of the mode, so it is told only while the grid is in
                // use.
                if (GridIsUsed)
                {
                    grid_EditMode(_EditMode, BypassPointReset);
                }
            }}
        /// <summary>
        /// Setting this property, even to the current value, starts the mode afresh: clicks, marked
        /// tubes and grid drawing options are dropped, so assigning EditMode = _EditMode is how
        /// finished shapes and Undo begin the next shape. Any exception in the setter is swallowed,
        /// which can leave the mode half set.
        /// </summary>
        public EditModeEnum EditMode
        {
            get { return _EditMode; }
            set
            {
                try
                {
                    // Both grid drawing options default to off; only the modes that need them set
                    // them again in the switch below.
                    DrawGridNoSnap = false;
                    ForceDrawGrid = false;
                    ActionMode = actionType.None;
                    // mousePoints and MarkedEntities get new lists rather than being cleared, so a
                    // list handed out earlier keeps its contents.
                    mousePoints = new List<Point>();
                    MarkedEntities = new EntityList();
                    // SelectMultiTube keeps the 3D clicks already made, so switching into it does
                    // not lose points gathered before the switch.
                    if (value != EditModeEnum.SelectMultiTube)
                    {
                        points = new List<Point3D>();
                    }
                    _EditMode = value;
                    settingReferencePoint = false;
                    drawingLine = false;
                    drawingRect = false;
                    drawingCircle = false;
                    drawingPolyLine = false;
                    drawingCurve = false;
                    drawingEllipticalArc = false;
                    settingProcessArea = false;
                    doingMove = false;
                    doingRotate = false;
                    drawingCenterRect = false;
                    drawingCenterCircle = false;

                    // Undoes the grid suspension of the polygon modes below: when a polygon mode
                    // turned the grid off, resetGridIsUsed was set, and the next mode change,
                    // whatever mode it is, turns the grid back on once and clears the marker.
                    if (resetGridIsUsed) { GridIsUsed = true; }
                    resetGridIsUsed = false;
                    // Zoom speed is restored to 1 on every change because the polygon modes set it
                    // to 0 while they are active.
                    Zoom.Speed = 1;
                    switch (_EditMode)
                    {
                        case EditModeEnum.AddTextLabel:
                        case EditModeEnum.AddLeaderLabel:
                        case EditModeEnum.AddTextOnlyLabel:
                        case EditModeEnum.AddImageLabel:
                            ClearSelection();
                            drawingLine = true; break;
                        case EditModeEnum.AddShapeCircle:
                            drawingCenterCircle = true; break;
                        case EditModeEnum.SetReferencePoint:
                        case EditModeEnum.RadialAlignment:
                            settingReferencePoint = true; break;
                        case EditModeEnum.Select:
                        case EditModeEnum.View:
                            // Select and View end any edit tool, so the main form's edit buttons
                            // are reset to match.
                            frmMain.self.ResetAllEditButtons(); break;
                        case EditModeEnum.SetDetectionRegion:
                            drawingCenterRect = true; break;
                        case EditModeEnum.SelectLine:
                        case EditModeEnum.RowNumberDirection:
                            drawingLine = true;
                            // Line modes show the grid while drawing only when the grid is already
                            // in use, so ForceDrawGrid copies GridIsUsed rather than turning it
                            // on.
                            ForceDrawGrid = GridIsUsed;
                            break;
                        case EditModeEnum.AddDetectionRegion:
                            drawingCenterRect = true; break;
                        case EditModeEnum.SelectInsideRect:
                        case EditModeEnum.CropImage:
                            drawingRect = true;
                            // Rectangle selection and cropping draw the grid without snapping, so
                            // the corners follow the mouse exactly.
                            DrawGridNoSnap = true; break;
                        case EditModeEnum.SelectInsidePoly: drawingPolyLine = true;
                            DrawGridNoSnap = true; break;
                        case EditModeEnum.AddPlug:
                            DrawGridNoSnap = true;
                            ClearSelection(); break;
                        case EditModeEnum.DeleteTube:
                            DrawGridNoSnap = true;
                            ClearSelection(); break;
                        case EditModeEnum.DeleteLine:
                        case EditModeEnum.AddLine:
                        case EditModeEnum.AssignNumbering:
                        case EditModeEnum.MeasureDatum:
                            ClearSelection();
                            drawingLine = true;
                            ForceDrawGrid = GridIsUsed;
                            break;
                        case EditModeEnum.ProcessArea:
                            settingProcessArea = true;
                            ClearSelection();
                            drawingRect = true; break;
                        case EditModeEnum.AddArea:
                        case EditModeEnum.AddInsideRect:
                            ClearSelection(true);
                            drawingRect = true; break;
                        case EditModeEnum.DeleteInsideRect:
                        case EditModeEnum.DeleteOutsideRect:
                            DrawGridNoSnap = true;
                            ClearSelection(true);
                            drawingRect = true; break;
                        case EditModeEnum.AddInsidePoly:
                            // Polygon modes freeze zooming and turn the grid off while the outline
                            // is drawn. If the grid was on, resetGridIsUsed brings it back at the
                            // next mode change. AddInsidePoly also sets ForceDrawGrid even when
                            // the grid was off.
                            Zoom.Speed = 0;
                            ClearSelection();
                            drawingPolyLine = true;
                            if (GridIsUsed)
                            {
                                resetGridIsUsed = true;
                                ForceDrawGrid = true;
                            }
                            GridIsUsed = false;
                            ForceDrawGrid = true;
                            break;
                        case EditModeEnum.DeleteMultiPoly:
                        case EditModeEnum.DeleteInsidePoly:
                        case EditModeEnum.DeleteOutsidePoly:
                            // Same as AddInsidePoly, except ForceDrawGrid is set only when the
                            // grid was in use, so a grid that was already off stays hidden.
                            Zoom.Speed = 0;
                            ClearSelection();
                            drawingPolyLine = true;
                            if (GridIsUsed)
                            {
                                resetGridIsUsed = true;
                                ForceDrawGrid = true;
                            }
                            GridIsUsed = false;
                            break;
                        case EditModeEnum.PolyLineProcess:
                            ClearSelection();
                            drawingPolyLine = true; break;
                        case EditModeEnum.DeleteInsideCircle:
                        case EditModeEnum.DeleteOutsideCircle:
                        case EditModeEnum.AddInsideCircle:
                            ClearSelection();
                            drawingCircle = true; break;
                        case EditModeEnum.MoveSelection:
                        case EditModeEnum.MoveImage:
                        case EditModeEnum.MoveInsertTubes:
                            doingMove = true;
                            break;
                        case EditModeEnum.RotateSelection:
                        case EditModeEnum.RotateImage:
                        case EditModeEnum.SetSkew:
                            doingRotate = true;
                            break;
                        case EditModeEnum.AddTube:
                            ClearSelection();
                            break;
                        case EditModeEnum.DeleteHorzLine:
                        case EditModeEnum.DeleteVertLine:
                        case EditModeEnum.SelectVertLine:
                        case EditModeEnum.SelectHorzLine:
                            // Row and column modes always show the grid, because their band is
                            // drawn along it.
                            ForceDrawGrid = true; break;
                    }

                    // The colour is set after the flags; modes the colour switch does not list
                    // keep the previous LineColor.
                    setEditModeColors(_EditMode);

                    if (GridIsUsed)
                    {
                        // false here makes the grid reset its points, unlike EditModeNoAction,
                        // which passes BypassPointReset.
                        grid_EditMode(_EditMode, false);
                    }
                    // Repaints so the new colour, grid and cleared shapes show at once.
                    Invalidate();
                }
                catch { }
            }
        }

        /// <summary>
        /// Delete modes draw in RemoveColor, add modes in a fixed cyan, and view, row, column and
        /// area modes in SelectColor. DeleteOutsideRect, DeleteMultiPoly and all selection-shape
        /// modes are not listed, so they keep whatever colour was set before.
        /// </summary>
        private void setEditModeColors(EditModeEnum mode)
        {
            switch (mode)
            {
                case EditModeEnum.DeleteTube:
                case EditModeEnum.DeleteLine:
                case EditModeEnum.DeleteInsidePoly:
                case EditModeEnum.DeleteOutsidePoly:
                case EditModeEnum.DeleteInsideRect:
                case EditModeEnum.DeleteHorzLine:
                case EditModeEnum.DeleteVertLine:
                    this.LineColor = RemoveColor;
                    break;
                case EditModeEnum.AddTube:
                case EditModeEnum.AddLine:
                case EditModeEnum.AddInsideRect:
                case EditModeEnum.AddInsidePoly:
                case EditModeEnum.AddShapeCircle:
                    this.LineColor = Color.FromArgb(0,200,226);
                    break;
                case EditModeEnum.View:
                case EditModeEnum.SelectVertLine:
                case EditModeEnum.SelectHorzLine:
                case EditModeEnum.AddArea:
                case EditModeEnum.ProcessArea:
                case EditModeEnum.PolyLineProcess:
                    this.LineColor = SelectColor;
                    break;

            }
        }
        #endregion

        #region label handling
        /// <summary>
        /// Needs at least two mouse clicks: the first anchors the note and the second sets how far
        /// the text sits from it. The type argument is not read, so all four label modes build the
        /// same kind of note and the dialog's options decide what it shows.
        /// </summary>
        private void addNoteLabel(EditModeEnum type)
        {
            try
            {
                GUI.Views.ModelView3D.Note note = new GUI.Views.ModelView3D.Note();
                // Screen Y grows downward, so Y is subtracted the other way round to get an upward
                // world offset. Example: clicks at (100,200) then (130,150) give an offset of
                // (30,50).
                note.OffsetPoint = new devDept.Geometry.Vector2D(mousePoints[1].X - mousePoints[0].X, mousePoints[0].Y - mousePoints[1].Y);
                if (editNote(ref note))
                {
                    // If the anchor click is on an entity, the note is pinned to the picked world
                    // point on that entity; otherwise the click is projected onto lastPlane.
                    if (GetEntityUnderMouseCursor(mousePoints[0],true) != -1)
                    {
                        current = ScreenToWorld(mousePoints[0]);
                    }
                    else
                    {
                        ScreenToPlane(mousePoints[0], lastPlane, out current);
                    }
                    note.Location = current;
                    this.ActiveView.Notes.Add(note);
                    this.ActiveView.ReportImageUpToDate = false;
                    // The label list is rebuilt from all notes of the view rather than just adding
                    // one, so it stays in step with ActiveView.Notes.
                    Labels.Clear();
                    Labels.AddRange(ActiveView.RenderNotes());
                    this.Invalidate();
                    // Raised only when the user accepts the dialog; a cancelled dialog adds no
                    // note and raises nothing.
                    NoteChanged.Invoke(this, EventArgs.Empty);
                }
            }
            catch { }
        }

        /// <summary>
        /// Fills the note dialog from the note's current values and copies them back only when the
        /// dialog closes with OK. Returns true only then; a cancelled dialog or any exception
        /// returns false and leaves the note unchanged.
        /// </summary>
        private bool editNote(ref GUI.Views.ModelView3D.Note note)
        {
            try
            {
                using (TubeProUI.Forms.frm3DNote f = new Forms.frm3DNote())
                {
                    f.TextFont = note.Font;
                    f.Color = note.Color;
                    f.Image = note.Image;
                    f.IncludeDatum = note.IncludeDatum;
                    f.IncludeLeader = note.IncludeLeader;
                    f.IncludeImage = note.IncludeImage;
                    f.NoteText = note.Text;
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        note.Font = f.TextFont;
                        note.Color = f.Color;
                        note.Image = f.Image;
                        note.IncludeDatum = f.IncludeDatum;
                        note.IncludeLeader = f.IncludeLeader;
                        note.IncludeImage = f.IncludeImage;
                        note.Text = f.NoteText;
                        return true;
                    }
                    else return false;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region mouse handling

        #region displayRatio
        /// <summary>
        /// Get the current display ration for the project
        /// </summary>
        private double dp
        {
            // Read straight from _project, so it throws when no project is loaded.
            get { return _project.displayRatio; }
        }
        #endregion

        /// <summary>
        /// Records every button press in mousePoints, but only a left press with no camera action
        /// running (ActionMode None) adds a point to the shape being drawn. OnMouseUp runs after
        /// this, so the click just made already counts when it checks whether the shape is
        /// complete.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            try
            {
                // The grid handles the press first, so any state it updates from the click is in
                // place before the points below are recorded.
                if (GridIsUsed)
                {
                    grid_OnMouseDown(e);
                }
                // mousePoints holds raw screen positions of all presses since the last reset;
                // addNoteLabel reads the first two.
                mousePoints.Add(e.Location);
                MouseLocation = e.Location;
                if (this.ActionMode == actionType.None && e.Button == MouseButtons.Left)
                {
                    switch (_EditMode)
                    {
                        case EditModeEnum.AddTextLabel:
                        case EditModeEnum.AddLeaderLabel:
                        case EditModeEnum.AddTextOnlyLabel:
                        case EditModeEnum.AddImageLabel:
                            // The second left click places the label. Switching to Select
                            // afterwards clears mousePoints, so the next click starts a new label
                            // rather than adding a third point.
                            if (mousePoints.Count == 2) { addNoteLabel(_EditMode); EditMode = EditModeEnum.Select; }
                            break;
                        case EditModeEnum.MoveSelection:
                            // The selected tubes are captured as circles when the move starts, so
                            // the move has their positions as they were before the drag.
                            SelectedEntitiesAsCircles = GetAllSelectEntitiesAsCircles("");
                            break;
                        case EditModeEnum.SetReferencePoint:
                        case EditModeEnum.RadialAlignment:
                        case EditModeEnum.CropImage:
                        case EditModeEnum.MeasureDatum:
                        case EditModeEnum.SetDetectionRegion:
                        case EditModeEnum.AddDetectionRegion:
                        case EditModeEnum.AddShapeCircle:
                            // These modes need exact positions (reference points, crop and
                            // measurement corners, region and circle centres), so their clicks are
                            // never snapped to the grid.
                            break;

                        default:
                            // All other modes snap the click to the grid when snapping is on;
                            // SnapToGrid changes current in place, so the snapped value is the one
                            // stored below.
                            if (gridSnapEnabled)
                            {
                                SnapToGrid(ref current);
                            }
                            break;
                    }//end switch
                    
                    // points gets the snapped position; pointsUnSnapped keeps a parallel,
                    // unsnapped list of the same clicks.
                    points.Add(current);
                    // Without the grid the unsnapped point is currentUnSnapped. With the grid,
                    // holding Shift stores the raw 3D mouse position and otherwise the grid's own
                    // 3D mouse position is stored.
                    if (!this.GridIsUsed)
                    {
                        pointsUnSnapped.Add(currentUnSnapped);
                    }
                    else if(ModifierKeys.HasFlag(Keys.Shift))
                    {
                        pointsUnSnapped.Add(mouseCurrentRaw3D);
                    }
                    else
                    {
                        pointsUnSnapped.Add(MouseCurrent3D);
                    }
                }// end drawing
                base.OnMouseDown(e);
            }//end try
            catch { }
        }
        
        /// <summary>
        /// Ends the current shape: the clicks made so far move to currentPoints and
        /// currentPointsUnSnapped for whoever reads the finished shape, and the click lists and
        /// lastPlane start empty for the next shape.
        /// </summary>
        public void ResetPoints()
        {
            try
            {
                SelectedEntitiesAsCircles = new List<Circle>();
                NumClicks = 0;
                PointsDownRaw2D = new List<Point3D>();
                PointsDown2D = new List<Point3D>();
                PointsDown3D = new List<Point3D>();
                PointsDownRaw3D = new List<Point3D>();
                mousePoints = new List<Point>();
                lastPlane = null;
                currentPoints = new List<Point3D>();
                currentPointsUnSnapped = new List<Point3D>();
                // The finished clicks are copied into the new lists before points and
                // pointsUnSnapped are replaced, so this order keeps them from being lost.
                currentPoints.AddRange(points);
                currentPointsUnSnapped.AddRange(pointsUnSnapped);
                points = new List<Point3D>();
                pointsUnSnapped = new List<Point3D>();
            }
            catch { }
        }

        /// <summary>
        /// Clears the viewport's own entity selection and its private list; the layout's shape
        /// selection is left for ClearSelection.
        /// </summary>
        public void ResetSelection()
        {
            try
            {
                Entities.ClearSelection();
                selEntities = new List<Entity>();
            }
            catch { }
        }

        /// <summary>
        /// Clears the selection on screen and in the layout; keepSectionSelected keeps the
        /// selected section marked.
        /// </summary>
        internal void ClearSelection(bool keepSectionSelected = false)
        {
            ResetSelection();
            if (_project != null) _project.ShapeLayout.ClearSelection(keepSectionSelected);
        }

        /// <summary>
        /// The click that completes the mode's line, rectangle, polygon or move applies the mode
        /// to the tubes its preview marked; a tube, row or column mode applies on every click.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            try
            {
                if (ActionMode == actionType.None && e.Button == MouseButtons.Left && _project != null && shapeIsComplete())
                {
                    applyEditMode();
                }
                base.OnMouseUp(e);
            }
            catch { }
        }

        /// <summary>
        /// A polygon is closed by a click back on its first corner, within polyCloseRange pixels.
        /// </summary>
        private bool shapeIsComplete()
        {
            // With the grid in use the grid's 3D clicks are counted; otherwise the points list
            // filled by OnMouseDown is.
            List<Point3D> clicks = GridIsUsed ? PointsDown3D : points;
            switch (_EditMode)
            {
                case EditModeEnum.Select:
                case EditModeEnum.SelectMultiTube:
                case EditModeEnum.DeleteTube:
                case EditModeEnum.AddTube:
                case EditModeEnum.SelectHorzLine:
                case EditModeEnum.SelectVertLine:
                case EditModeEnum.DeleteHorzLine:
                case EditModeEnum.DeleteVertLine:
                    return true;
                case EditModeEnum.SelectLine:
                case EditModeEnum.DeleteLine:
                case EditModeEnum.AddLine:
                case EditModeEnum.SelectInsideRect:
                case EditModeEnum.DeleteInsideRect:
                case EditModeEnum.AddInsideRect:
                case EditModeEnum.MoveSelection:
                    // Lines and rectangles are complete on their second click, and a move is
                    // complete once its start and end are both clicked.
                    return clicks.Count == 2;
                case EditModeEnum.SelectInsidePoly:
                case EditModeEnum.DeleteInsidePoly:
                case EditModeEnum.DeleteOutsidePoly:
                case EditModeEnum.AddInsidePoly:
                    // At least four clicks are needed, and the last one must land within
                    // polyCloseRange screen pixels of the first. Example: with polyCloseRange 10,
                    // a fourth click 6 pixels from the first closes a triangle, while a fourth
                    // click 15 pixels away adds a corner. Both points are compared in screen
                    // space, so the range does not change with zoom.
                    return clicks.Count > 3 && WorldToScreen(clicks[0]).DistanceTo(WorldToScreen(clicks[clicks.Count - 1])) < polyCloseRange;
            }
            // Every other mode, including circles, never completes here, so OnMouseUp does nothing
            // for it.
            return false;
        }

        /// <summary>
        /// Selects, deletes or adds the marked tubes (added ones come from the grid preview), or
        /// moves the selected shapes by the two clicks, then starts the mode's next shape. A change
        /// to the shapes builds the tube layout again.
        /// </summary>
        private void applyEditMode()
        {
            // Uses the same click list as shapeIsComplete, so the two always agree on which clicks
            // make the shape.
            ShapeLayout layout = _project.ShapeLayout;
            List<Point3D> clicks = GridIsUsed ? PointsDown3D : points;
            switch (_EditMode)
            {
                case EditModeEnum.MoveSelection:
                    SaveUndo();
                    // Every selected shape moves by the difference between the two clicks.
                    // Example: clicks at (0,0) and (5,3) add 5 to X and subtract 3 from the stored
                    // Y.
                    foreach (ShapeLayout.Shape s in layout.GetSelectedShapes(layout.Shapes))
                    {
                        // Shapes store Y negated.
                        s.X += clicks[1].X - clicks[0].X;
                        s.Y -= clicks[1].Y - clicks[0].Y;
                    }
                    break;
                case EditModeEnum.AddTube:
                case EditModeEnum.AddLine:
                case EditModeEnum.AddInsideRect:
                case EditModeEnum.AddInsidePoly:
                    SaveUndo();
                    // A snapshot is saved and the layout rebuilt even without the grid, but tubes
                    // are added only from the grid's marked entities, at the grid's tube thickness
                    // and outer diameter.
                    if (GridIsUsed) layout.AddMarkedEntitiesToShapes(MarkedEntities, GridTubeThk, GridTubeOD);
                    break;
                case EditModeEnum.DeleteTube:
                case EditModeEnum.DeleteLine:
                case EditModeEnum.DeleteInsideRect:
                case EditModeEnum.DeleteInsidePoly:
                case EditModeEnum.DeleteOutsidePoly:
                case EditModeEnum.DeleteHorzLine:
                case EditModeEnum.DeleteVertLine:
                    SaveUndo();
                    layout.DeleteMarkedEntitiesFromShapes(MarkedEntities);
                    break;
                default:
                    // Select starts a fresh selection, while the other selection modes add to the
                    // current one. The marked tubes' shapes and their drawn entities are both
                    // selected so the layout and the viewport agree.
                    if (_EditMode == EditModeEnum.Select) ClearSelection();
                    foreach (ShapeLayout.Shape s in layout.GetShapesFromMarkedEntities(MarkedEntities))
                    {
                        s.Selected = true;
                        if (s.Entity != null) s.Entity.Selected = true;
                    }
                    // Selection leaves the shapes unchanged, so the mode is restarted without
                    // saving an undo step or rebuilding the layout.
                    EditMode = _EditMode;
                    return;
            }
            // Resetting the mode before the rebuild starts the next shape with empty clicks and
            // marks.
            EditMode = _EditMode;
            frmMain.self.ApplyShapeLayout();
        }

        /// <summary>
        /// Keeps the map as it is now (the project's shapes, sections and grid settings and this
        /// editor's grid), so that Undo can put it back. Another project starts a new history.
        /// </summary>
        public void SaveUndo()
        {
            // A snapshot from another project could not be restored onto this one, so the history
            // is cleared when the project changes.
            if (undoProject != _project) undoSnapshots.Clear();
            undoProject = _project;
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
            {
                new FileIO.SDS().WriteUndo(bw, _project, this);
                // Each snapshot is a complete serialized copy written by WriteUndo, so undo steps
                // do not depend on each other and can be popped in any number.
                undoSnapshots.Push(ms.ToArray());
            }
        }

        /// <summary>
        /// Puts the map back as it was before the last change and builds the tube layout from it.
        /// </summary>
        public void Undo()
        {
            // Does nothing when there is no history or the history belongs to another project.
            if (undoProject != _project || undoSnapshots.Count == 0) return;
            using (System.IO.BinaryReader br = new System.IO.BinaryReader(new System.IO.MemoryStream(undoSnapshots.Pop())))
            {
                new FileIO.SDS().ReadUndo(br, _project, this);
            }
            // Restarting the mode drops clicks and marks that refer to the layout as it was before
            // the restore.
            EditMode = _EditMode;
            frmMain.self.ApplyShapeLayout();
        }

        /// <summary>
        /// Most recent snapshot on top; Undo pops one per call, and the stack has no size limit.
        /// </summary>
        private Stack<byte[]> undoSnapshots = new Stack<byte[]>();
        /// <summary>
        /// The project the stack was saved from, compared by reference.
        /// </summary>
        private Project undoProject;

        /// <summary>
        /// A key of the shortcut table zooms, clears or deletes the selection, or switches to its
        /// edit mode.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                // The key is matched by its KeyCode name against each shortcut's KeyString; the
                // first match wins, and a key with no shortcut maps to None and changes nothing.
                Shortcut sc = CurrentShortcuts().Find(s => s.KeyString == e.KeyCode.ToString());
                switch (sc == null ? EditModeEnum.None : sc.EditMode)
                {
                    case EditModeEnum.None:
                        break;
                    case EditModeEnum.ZoomInKeyboard:
                        // Each press scales the zoom by 1.25, and ZoomOutKeyboard divides by the
                        // same factor, so one press of each returns the zoom exactly. Example: 2.0
                        // becomes 2.5, then 2.0 again.
                        Camera.ZoomFactor *= 1.25;
                        break;
                    case EditModeEnum.ZoomOutKeyboard:
                        Camera.ZoomFactor /= 1.25;
                        break;
                    case EditModeEnum.SelectNone:
                        ClearSelection();
                        break;
                    case EditModeEnum.DeleteSelected:
                        SaveUndo();
                        // Removes every selected shape after saving an undo step, then rebuilds
                        // the layout so the deleted tubes disappear.
                        _project.ShapeLayout.Shapes.RemoveAll(s => s.Selected);
                        frmMain.self.ApplyShapeLayout();
                        break;
                    default:
                        // Any other shortcut switches to its edit mode through the full EditMode
                        // setter, which clears the shape in progress.
                        EditMode = sc.EditMode;
                        break;
                }
                Invalidate();
                base.OnKeyDown(e);
            }
            catch { }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                if (GridIsUsed)
                {
                    // While the grid is in use, moving over the toolbar in any mode but View
                    // returns at once, so the grid, the hover marks and the base handler get no
                    // update from that move.
                    if (ToolBar.Contains(e.Location) && EditMode != EditModeEnum.View)
                    {
                        return;
                    }
                    grid_OnMouseMove(e);
                }

                MouseLocation = e.Location;
                // The hit test runs before repainting, so LastTubeHitEnt matches the position
                // being drawn.
                getLastHitEnt(MouseLocation);
                // The back buffer is painted and swapped directly, so the crosshair follows the
                // mouse without waiting for an Invalidate.
                this.PaintBackBuffer();
                this.SwapBuffers();
                base.OnMouseMove(e);
            }
            catch { }
        }

        /// <summary>
        /// Finds the tube under the cursor by projecting it onto the XY plane and testing each
        /// circle and block reference. LastTubeHitEnt ends as the last matching entity in the
        /// entity list, or null when nothing matches, the projection fails or an exception is
        /// thrown.
        /// </summary>
        private void getLastHitEnt(Point pt)
        {
            try
            {
                Point3D temp;
                // The point is projected onto the XY plane rather than the last drawing plane, so
                // the test works in the plane the tubes lie in.
                ScreenToPlane(new Point(pt.X, pt.Y), devDept.Geometry.Plane.XY, out temp);
                LastTubeHitEnt = null;
                // The loop does not stop at the first hit, so where entities overlap the one later
                // in the list wins.
                if (temp != null)
                {
                    foreach (Entity ent in this.Entities)
                    {
                        if (ent is Circle)
                        {
                            Circle c = (Circle)ent;
                            // The test is a square of half side Radius around the centre, not the
                            // circle itself. Example: centre (10,10), radius 2, cursor at
                            // (11.5,11.5) hits, though it is about 2.12 from the centre.
                            if (Math.Abs(temp.X - c.Center.X) < c.Radius && Math.Abs(temp.Y - c.Center.Y) < c.Radius)
                            {
                                LastTubeHitEnt = ent;
                            }
                        }
                        else if (ent is BlockReference)
                        {
                            BlockReference c = (BlockReference)ent;
                            // Block references use a square of half side half the larger box
                            // dimension. Example: a 6 by 4 box hits within 3 of the insertion
                            // point on both axes.
                            if (Math.Abs(temp.X - c.InsertionPoint.X) < c.BoxSize.Max / 2 && Math.Abs(temp.Y - c.InsertionPoint.Y) < c.BoxSize.Max / 2)
                            {
                                LastTubeHitEnt = ent;
                            }
                        }
                    }
                }
            }
            catch
            {
                LastTubeHitEnt = null;
            }
        }

        /// <summary>
        /// Draws a crosshair through the cursor, coloured by mode, and in hover, row and column
        /// modes marks the tubes under a small square or along the cursor's row or column. It must
        /// be called inside an active OpenGL drawing pass because it issues gl calls directly.
        /// </summary>
        private void DrawPositionMark(Point3D current)
        {
            OpenGL.gl.Color3f(0.2f, 0.8f, 0.5f);
            OpenGL.gl.LineWidth(2f);
            // Each arm runs Width pixels from the cursor in both directions, enough to cross the
            // whole viewport.
            double lineLength = Width;
            // The field keeps the position before any snapping; only the local parameter is
            // snapped below.
            currentUnSnapped = current;
            bool drawVLine = true;
            bool drawHLine = true;
            bool drawGridHoverBox = false;
            // Hover and row or column modes change the colour and hide one arm. Rotate, scale,
            // skew, measure-line, region and circle modes draw the unsnapped position, and all
            // other modes snap it when grid snapping is on.
            switch (_EditMode)
            {
                case EditModeEnum.DeleteTube:
                    drawGridHoverBox = true;
                    OpenGL.gl.Color3f(1f, 0.1f, 0.1f);
                    break;
                case EditModeEnum.Select:
                case EditModeEnum.SelectMultiTube:
                    drawGridHoverBox = true;
                    OpenGL.gl.Color3f(1f, 1f, 0f);
                    break;
                case EditModeEnum.DeleteVertLine:
                    OpenGL.gl.Color3f(1f, 0.1f, 0.1f);
                    drawHLine = false;
                    break;
                case EditModeEnum.DeleteHorzLine:
                    OpenGL.gl.Color3f(1f, 0.1f, 0.1f);
                    drawVLine = false;
                    break;
                case EditModeEnum.SelectVertLine:
                    OpenGL.gl.Color3f(1f, 1f, 0f);
                    drawHLine = false;
                    break;
                case EditModeEnum.SelectHorzLine:
                    OpenGL.gl.Color3f(1f, 1f, 0.1f);
                    drawVLine = false;
                    break;
                case EditModeEnum.RotateSelection:
                    break;
                case EditModeEnum.DeleteLine:
                    break;
                case EditModeEnum.RotateImage:
                    break;
                case EditModeEnum.SetScale:
                    break;
                case EditModeEnum.SetSkew:
                    break;
                case EditModeEnum.AddDetectionRegion:
                case EditModeEnum.AddShapeCircle:
                    break;
                default:
                    if (gridSnapEnabled)
                    {
                        SnapToGrid(ref current);
                    }
                    break;
            }
            OpenGL.gl.LineWidth(0.1f);
            OpenGL.gl.Begin(OpenGL.gl.LINES);
            Point3D midpos = WorldToScreen(current);
            //Draw horizontal line
            if (drawHLine)
            {
                // The arm direction is the screen image of a step of gridXSize along world X, so
                // the crosshair follows the world axes when the view is rotated; the vertical arm
                // also steps by gridXSize, along world Y.
                Point2D p2 = WorldToScreen(current.X - gridXSize, current.Y, 0);
                Vector2D dir = (p2 - midpos);
                dir.Normalize();
                p2 = midpos + dir * lineLength;
                Point2D p1 = midpos - dir * lineLength;
                p1.DrawGL(); p2.DrawGL();
            }
            //Draw vertical line
            if (drawVLine)
            {
                Point2D p2 = WorldToScreen(current.X, current.Y - gridXSize, 0);
                Vector2D dir = (p2 - midpos);
                dir.Normalize();
                p2 = midpos + dir * lineLength;
                Point2D p1 = midpos - dir * lineLength;
                p1.DrawGL(); p2.DrawGL();
            }
            if(ShowHorizon)
            {
                OpenGL.gl.Color3f(0.2f, 1f, 0f);
                // The horizon is a fixed cross through the viewport's centre, independent of the
                // cursor.
                Point2D p0 = new Point2D(0, Height / 2);
                Point2D p1 = new Point2D(Width, Height / 2);
                p0.DrawGL();p1.DrawGL();
                p0 = new Point2D(Width/ 2, 0);
                p1 = new Point2D(Width/ 2, Height);
                p0.DrawGL(); p1.DrawGL();
            }
            OpenGL.gl.End();

            if (ShowCenterSymbol)
            {
                OpenGL.gl.Color3f(1f, 1f, 0f);
                OpenGL.gl.LineWidth(0.1f);
                // Two circles of radius GridTubeOD/8 and GridTubeOD and a cross reaching 1.2
                // diameters mark the world origin. Example: an OD of 10 gives circles of radius
                // 1.25 and 10 and arms from -12 to 12.
                double rad = GridTubeOD / 8;
                Circle drawnTarget = new Circle(new Point3D(0, 0, 0), rad);
                Draw(drawnTarget);
                rad = GridTubeOD;
                drawnTarget = new Circle(new Point3D(0, 0, 0), rad);
                Draw(drawnTarget);
                Line drawnLine = new Line(new Point3D(-GridTubeOD * 1.2, 0), new Point3D(GridTubeOD * 1.2, 0));
                Draw(drawnLine);
                drawnLine = new Line(new Point3D(0, -GridTubeOD * 1.2), new Point3D(0, GridTubeOD * 1.2));
                Draw(drawnLine);

            }
            if (drawGridHoverBox)
            {
                OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                // The hover square is GridTubeOD/4 wide, centred on the cursor. Example: an OD of
                // 8 marks tubes within 1 of the cursor on both axes.
                markTubesInsideRect(new Point3D(current.X - GridTubeOD / 8, current.Y - GridTubeOD / 8)
                    , new Point3D(current.X + GridTubeOD / 8, current.Y + GridTubeOD / 8), true);
            }
            if (drawHLine)
            {
                if (_EditMode == EditModeEnum.DeleteHorzLine || _EditMode == EditModeEnum.SelectHorzLine)
                {
                    Vector2D dir = WorldToScreen(current.X - gridXSize, current.Y, 0) - midpos;
                    dir.Normalize();
                    Point2D p2 = midpos + dir * lineLength;
                    Point2D p1 = midpos - dir * lineLength;
                    OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                    // The row band runs from the left edge to the right edge of the viewport at
                    // the cursor's screen Y, projected onto the XY plane, so it covers the whole
                    // visible row.
                    ScreenToPlane(new Point(Width, MouseLocation.Y), Plane.XY, out var end);
                    ScreenToPlane(new Point(0, MouseLocation.Y), Plane.XY, out var start);
                    markTubesInsideRect(start, end, true);
                }
            }
            if (drawVLine)
            {
                if (_EditMode == EditModeEnum.DeleteVertLine || _EditMode == EditModeEnum.SelectVertLine)
                {
                    Vector2D dir = WorldToScreen(current.X, current.Y - gridXSize, 0) - midpos;
                    dir.Normalize();
                    Point2D p2 = midpos + dir * lineLength;
                    Point2D p1 = midpos - dir * lineLength;
                    OpenGL.gl.Color3f(LineColor.R, LineColor.G, LineColor.B);
                    ScreenToPlane(new Point(MouseLocation.X, Height), Plane.XY, out var end);
                    ScreenToPlane(new Point(MouseLocation.X, 0), Plane.XY, out var start);

                    // The column band runs the full viewport height at the cursor's screen X,
                    // projected onto the XY plane.
                    markTubesInsideRect(start, end, true);
                }
            }
        }

        /// <summary>
        /// Adds the entity to the private selection list only if it is not already there; returns
        /// true when it was added and false for a duplicate or an exception.
        /// </summary>
        public bool AddToSelection(Entity ent)
        {
            try
            {
                if (!this.selEntities.Contains(ent))
                {
                    this.selEntities.Add(ent);
                    return true;
                }
                else return false;
            }
            catch { return false; }
        }
        #endregion
    }
}
