/*
 * Holds the viewport's state fields with default grid, colour and font settings, the edit and
 * overlay mode enums, and the keyboard shortcut list. Shortcuts come in through LoadShortcuts and
 * are read through CurrentShortcuts, which falls back to a built-in set when the list is empty.
 * SaveCurrentShortcuts writes them out as a line-based text file.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace TubeProUI
{
    public partial class TubeEditorViewport
    {
        #region Properties

        private List<ThicknessLegendItem> ThicknessLegendItems = new List<ThicknessLegendItem>();
        public bool ShowGridOnScreen = true;
        /// <summary>
        /// GridXSize/GridYSize and the lower-case gridXSize/gridYSize further down are separate
        /// fields with different defaults (20 and 10), since C# names are case-sensitive.
        /// </summary>
        public double GridXSize = 20;
        public double GridYSize = 20;
        public double GridTubeOD = .75;
        public double GridTubeThk = .0625;
        public double GridPattern = 30;
        /// <summary>
        /// Evaluates to 1.125; the 7.0 keeps the division in floating point, whereas integer 7 / 8
        /// would give 0.
        /// </summary>
        public double GridPitch = 7.0 / 8.0 + .25;
        public double GridPitchLong = 7.0 / 8.0 + .25;
        public bool GridSpecByPitch = true;

        public Color LineColor = Color.Green;
        public Color AddColor = Color.FromArgb(30, 144, 255);
        public Color SelectColor = Color.FromArgb(255, 215, 0);
        public Color RemoveColor = Color.Red;

        public Point3D MouseCurrent3D = new Point3D();
        public List<Circle> SelectedEntitiesAsCircles = new List<Circle>();

        public List<Point3D> PointsDownRaw3D = new List<Point3D>();
        public List<Point3D> PointsDown3D = new List<Point3D>();

        public List<Point3D> PointsDownRaw2D = new List<Point3D>();
        public List<Point3D> PointsDown2D = new List<Point3D>();

        public EntityList MarkedEntities = new EntityList();

        TubeProUI.SDS.Grid.ModelRender mr = new TubeProUI.SDS.Grid.ModelRender();

        public Color GridColor = Color.White;

        public Point3D mouseDownSnapped = new Point3D();

        public Font OverlayFont = new Font("Segoe UI", 8.25f);
        public Font TitleFont = new Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold);
        public Color TextColor = Color.White;


        public bool DoDrawCursorOverlay = true;

        public Plane lastPlane = new Plane();

        public bool InteractiveSnapEnabled = true;
        public bool ShowHorizon = true;


        public double gridXSize = 10;
        public double gridYSize = 10;
        public double magnetRange = 22;
        public double polyCloseRange = 22;
        Plane plane = Plane.XY;

        List<Point3D> points = new List<Point3D>();
        List<Point3D> pointsUnSnapped = new List<Point3D>();
        public List<Entity> selEntities = new List<Entity>();
        public List<Entity> markEntities = new List<Entity>();
        EditModeEnum _EditMode = EditModeEnum.View;

        bool drawingCenterCircle = true;

        internal Color OverlayColor = Color.Transparent;
        public EntityList GhostTubes = new EntityList();
        List<Point3D> currentPoints = new List<Point3D>();
        List<Point3D> currentPointsUnSnapped = new List<Point3D>();
        /// <summary>
        /// Stays empty until LoadShortcuts or CurrentShortcuts fills it, and an empty list is what
        /// makes CurrentShortcuts fall back to the defaults.
        /// </summary>
        List<Shortcut> shortcuts = new List<Shortcut>();
        #endregion Properties

        #region Thickness Legend -----------------------------------------------------------------------

        /// <summary>
        /// The colour of each new item defaults to LimeGreen until it is set.
        /// </summary>
        private class ThicknessLegendItem
        {
            public double Thickness;
            public double Diameter;
            public Color Color = Color.LimeGreen;
        }

        #endregion Thickness Legend --------------------------------------------------------------------


        #region ColorRanges


        /// <summary>
        /// Color Ranges for heatmap
        /// </summary>
        public class ColorRange
        {
            public double low;    // inner bound
            public double high;    // outer bound
            public Color Color;
        }


        /// <summary>
        /// For shortcuts built without these values, EditMode defaults to None and Editable to
        /// true.
        /// </summary>
        public class Shortcut
        {
            public string Action { get; set; }
            public string KeyString { get; set; }
            public EditModeEnum EditMode { get; set; } = EditModeEnum.None;
            public bool Editable { get; set; } = true;
        }

        /// <summary>
        /// Builds new Shortcut objects from the four properties instead of keeping the caller's
        /// instances, so later edits to the passed list don't reach the viewport. A null list
        /// throws, and an empty one leaves the defaults to be loaded on the next CurrentShortcuts
        /// call.
        /// </summary>
        public void LoadShortcuts(List<Shortcut> scl)
        {
            shortcuts = new List<Shortcut>();
            foreach(var sc  in scl)
            {
                Shortcut shc = new Shortcut();
                shc.Action = sc.Action;
                shc.Editable = sc.Editable;
                shc.EditMode = sc.EditMode;
                shc.KeyString = sc.KeyString;
                shortcuts.Add(shc);
            }
        }

        /// <summary>
        /// Returns the live field, not a copy, so whatever the caller changes in the returned list
        /// is what SaveCurrentShortcuts writes.
        /// </summary>
        internal List<Shortcut> CurrentShortcuts()
        {
            if (shortcuts.Count == 0)
            {
                shortcuts = LoadDefaultShortcuts();
            }
            return shortcuts;
        }

        /// <summary>
        /// The bindings used until the user sets others: keyboard zoom, clearing the selection and
        /// deleting it.
        /// </summary>
        private List<Shortcut> LoadDefaultShortcuts()
        {
            return new List<Shortcut>
            {
                new Shortcut { Action = "Zoom In", KeyString = "Add", EditMode = EditModeEnum.ZoomInKeyboard },
                new Shortcut { Action = "Zoom Out", KeyString = "Subtract", EditMode = EditModeEnum.ZoomOutKeyboard },
                new Shortcut { Action = "Select None", KeyString = "Escape", EditMode = EditModeEnum.SelectNone },
                new Shortcut { Action = "Delete Selected", KeyString = "Delete", EditMode = EditModeEnum.DeleteSelected }
            };
        }

        /// <summary>
        /// Writes to a settings path under the user's Documents folder and overwrites any existing
        /// file; StreamWriter throws if the folders are missing. The layout is a title line, a
        /// version line and the count, then four lines per shortcut: Action, Editable as
        /// True/False, EditMode as its integer value, and KeyString. The field is written as it
        /// stands, so if nothing has been loaded yet the count is 0.
        /// </summary>
        internal void SaveCurrentShortcuts()
        {
            string path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Fabrikam.T6\\Settings\\MapShortcuts.Xini");
            using (TextWriter tw = new StreamWriter(path))
            {
                tw.WriteLine("T6 Shortcut File");
                tw.WriteLine("1.00");
                tw.WriteLine(shortcuts.Count);
                foreach (var sc in shortcuts)
                {
                    tw.WriteLine(sc.Action);
                    tw.WriteLine(sc.Editable);
                    tw.WriteLine((int)sc.EditMode);
                    tw.WriteLine(sc.KeyString);
                }
            }
        }

        double lastZoomfactor = 1;
        #endregion

        /// <summary>
        /// Members are numbered from 0 in declaration order, and shortcut files store them as those
        /// integers. Inserting or reordering members therefore changes what already saved files
        /// mean.
        /// </summary>
        public enum EditModeEnum
        {
            Select,
            SelectMultiTube,
            SelectRow,
            SelectLine,
            SelectInsidePoly,
            SelectInsideRect,
            SelectAll,
            MoveTube,
            MoveRow,
            MoveSelection,
            RotateSelection,
            RotateRow,
            RotateSetPoint,
            DeleteTube,
            DeleteRow,
            DeleteLine,
            DeleteMultiPoly,
            DeleteInsidePoly,
            DeleteOutsidePoly,
            DeleteInsideRect,
            DeleteOutsideRect,
            DeleteInsideCircle,
            DeleteOutsideCircle,
            DeleteSelected,
            AddTube,
            AddLine,
            AddAbove,
            AddBelow,
            AddLeft,
            AddRight,
            AddArea,
            AddInsidePoly,
            AddInsideCircle,
            AddInsideRect,
            MeasureDiag,
            MeasureVH,
            MeasureRadius,
            Marker,
            AssignNumbering,
            RotateImage,
            MoveImage,
            SelectImage,
            ProcessArea,
            SelectSection,
            SetScale,
            DeleteHorzLine,
            DeleteVertLine,
            SelectVertLine,
            SelectHorzLine,
            PolyLineProcess,
            SetSkew,
            AddPlug,
            View,
            SetDetectionRegion,
            SetReferencePoint,
            RadialAlignment,
            AddDetectionRegion,
            AddShapeCircle,
            CropImage,
            AddTextLabel,
            MeasureDatum,
            AddLeaderLabel,
            AddTextOnlyLabel,
            AddImageLabel,
            AddOutlinedLabel,
            AddDatumTextLabel,
            RowNumberDirection,
            PasteShapes,
            SelectRowByNumber,
            MoveInsertTubes,
            AddCircularSection,
            AddFileArea,
            ProcessPolyLineArea,
            SelectOutsidePoly,
            None,
            ZoomInKeyboard,
            ZoomOutKeyboard,
            SelectNone,
            AssignSection
        }

        public delegate void NoteChangedEventHandler(object sender, EventArgs e);

        public enum OverlayModeEnum
        {
            None,
            Cursor,
            Line,
            Point,
            Rectangle,
            Text,
            MoveRectangle,
            Refresh,
            PolyLine,
            MoveSelected
        }

        private enum shapeType
        {
            Circle,
            Cross,
            CrossCircle,
            Rectangle,
            FilledCircle,
            Point
        }
    }
}
