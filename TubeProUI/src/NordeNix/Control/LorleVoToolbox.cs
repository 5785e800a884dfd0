/*
 * Hosts a toolbox of draggable items and turns a requested item type into drawing objects on a
 * MetaDraw surface. Holding the left button over an item starts a WinForms drag that carries the
 * ToolboxItem itself. AddDefaultShape takes an ObjTypeEnum value, a device position and a size. It
 * can reuse the width of a matching current object, snaps to the grid, creates the object through
 * md, moves it to the position and raises ItemAdded. The numbers in the toolbox items' Tag strings
 * coincide with ObjTypeEnum values, for example "37" and LineArrowRight. MD must be assigned
 * before AddDefaultShape runs, because md is dereferenced without a null check.
 */
using WELRONEX.MetaDraw;
using DevExpress.XtraEditors;
using NordeNix.Control.DrawingFunctions;
using GUI.Elements;
using TubeProUI;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NordeNix.Control
{
    public partial class LorleVoToolbox : UserControl
    {
        #region class vars
        /// <summary>
        /// Drawing surface that every add operation writes to; each MetaDraw call below acts on
        /// md's current object, which AddObject replaces.
        /// </summary>
        private MetaDraw md;
        #endregion

        #region public vars
        public MetaDraw MD { get => md; set => md = value; }
        #endregion

        internal LorleVoProperties DrawingProperties;
        private int iconHW = 24;

        #region constructors
        
        public LorleVoToolbox()
        {
            // Builds tbx and all toolbox items, so it must run before anything that touches those
            // fields.
            InitializeComponent();  
            this.InitializeBasicShapes();
           
        }
        #endregion

        #region form setting and init


        public void InitializeBasicShapes()
        {
        }

        /// <summary>
        /// When true, shows the basic shapes, text, table, image and cardinal point items and hides
        /// Drawing; when false, does the reverse. The tube map, legend and result chart items keep
        /// their visibility either way. Any exception is swallowed.
        /// </summary>
        public void LimitShapesAvailable(bool showAllShapes)
        {
            try { 
            tbxEllipse.Visible = showAllShapes;
            tbxTriangle.Visible=showAllShapes;
            tbxCardinalPoint.Visible = showAllShapes;
            tbxLine.Visible = showAllShapes;
            tbxLineArrow.Visible = showAllShapes;
            tbxRectangle.Visible = showAllShapes;
            tbxRoundRectangle.Visible = showAllShapes;
            tbxCircle.Visible =showAllShapes;
            tbxImage.Visible = showAllShapes;
            tbxSmallText.Visible = showAllShapes;
            tbxMediumText.Visible = showAllShapes;
            tbxLargeText.Visible = showAllShapes;
            tbxMultilineText.Visible=showAllShapes;
            tbxTables.Visible=showAllShapes;
            // Drawing is always in the opposite state to the basic shape items.
            tbxDrawing.Visible = !showAllShapes;
            // Hidden whatever the argument is.
            tbxHealthDiagrams.Visible=false;
            } catch { } 
        }

        #endregion

        #region element events
        /// <summary>
        /// Marks the toolbox's own drag start as handled. The DoDragDrop that carries the item out
        /// is issued from tbx_MouseMove instead.
        /// </summary>
        private void tbx_DragItemStart(object sender, DevExpress.XtraToolbox.ToolboxDragItemStartEventArgs e)
        {
            e.Handled = true;
        }

      


        #endregion

        // toolbox item clicked on add object
        #region event response

        #region Adding Objects
        internal void AddDefaultShape(ObjTypeEnum type, int x, int y, int hwSize)
        {
            // When md's current handle compares above ObjHandle.Valid and its type maps to the
            // same base type, the current object's device width replaces hwSize. Example: with an
            // 80-pixel-wide rectangle current, a Square request is drawn at 80.
            if (md.Current > ObjHandle.Valid && md.ObjType == getComparableObjectType(type))
            {
                hwSize = md.ObjGetBounds(CoordType.Device).Width;
            }

            #region grid align
            // Snaps position and size to the nearest multiple of GridWidth. Example: with
            // GridWidth 10, x=47, y=52 and hwSize=64 become 50, 50 and 60. Math.Round rounds
            // halves to even, so 45 becomes 40.
            if (md.GridAlign) {
                var p1 = this.snapToGridPoint(new Point(x, y), md.GridWidth);
                x = p1.X;
                y = p1.Y;
                hwSize = (int)this.snapNumber(hwSize, md.GridWidth);
            }
            #endregion


            // Values with no case, such as Text, Image, Link or most of the 101–110 group, create
            // nothing. The repositioning and ItemAdded steps after the switch still run on md's
            // current object.
            switch (type)
            {
                #region shape items
                case ObjTypeEnum.CardinalPoint:
                    // Loads a compass picture from resources, then adds it as a bitmap object.
                    md.LoadPicture(TubeProUI.Properties.Resources.arrow_compass_rose2, PictureSource.ImgSrcClipboard, PictureType.PicClassArrow);
                    md.AddObject(ObjectTypes.Bitmap);
                    break;
                case ObjTypeEnum.Line:
                    // Reads the live keyboard state when this call runs: holding B gives a Bezier,
                    // holding P a polyline, and otherwise a diagonal line from (0,0) to
                    // (hwSize,hwSize).
                    if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.B))
                    {
                        new NordeNix.Control.DrawingFunctions.BasicShapes().DrawBezier(md, hwSize, hwSize);
                    }
                    
                    else if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.P))
                    {
                        new NordeNix.Control.DrawingFunctions.BasicShapes().DrawPolyLine(md, hwSize, hwSize);
                    }
                    else
                    {
                        md.AddObject(ObjectTypes.Line, 0, 0, hwSize, hwSize);
                    }
                    break;
                case ObjTypeEnum.LineHorz:
                    // The "linedirection" tag is 2 for this horizontal line and 1 for the vertical
                    // one below.
                    md.AddObject(ObjectTypes.Line, 0, 0, hwSize, 0);
                    md.set_ObjTags("linedirection", 2);
                    break;
                case ObjTypeEnum.LineVert:
                    md.AddObject(ObjectTypes.Line, 0, 0, 0, hwSize);
                    md.set_ObjTags("linedirection", 1);
                    break;
                case ObjTypeEnum.LineArrowLeft:
                    // Only the left arrow uses a PolyLink, with its arrow at the link start. The
                    // right and both-ends variants use a plain Line.
                    md.AddObject(ObjectTypes.PolyLink, 0, 0, hwSize, hwSize);
                    md.set_LinkStyle(LinkIndex.LinkStart, LinkStyle.DirectLinkWithArrow);
                    md.set_LinkFlags(LinkIndex.LinkStart, LinkFlags.LinkReverseNormal);
                    break;
                case ObjTypeEnum.LineArrowRight:
                    md.AddObject(ObjectTypes.Line, 0, 0, hwSize, hwSize);
                    md.set_LinkStyle(LinkIndex.LinkEnd, LinkStyle.DirectLinkWithArrow);
                    md.set_LinkFlags(LinkIndex.LinkEnd, LinkFlags.LinkReverseNormal);
                    break;
                   

                case ObjTypeEnum.LineArrowBoth:

                    md.AddObject(ObjectTypes.Line, 0, 0, hwSize, hwSize);
                    md.set_LinkStyle(LinkIndex.LinkBoth, LinkStyle.DirectLinkWithArrow);
                    md.set_LinkFlags(LinkIndex.LinkBoth, LinkFlags.LinkReverseNormal);
                    break;

                case ObjTypeEnum.DimLine:
                {
                    // The label text is created first and its handle saved. The next AddObject
                    // makes the link current, so md.Current no longer points at the text after it.
                    md.AddObject(ObjectTypes.Text );
                    md.Text = "0.000";
                    var lblHandle = md.Current;
                    md.AddObject(ObjectTypes.PolyLink, 0, 0, hwSize, hwSize);
                    md.set_LinkStyle(LinkIndex.LinkBoth, LinkStyle.DirectLinkWithArrow);
                    // Attaches the saved text as the label of the two-headed link.
                    md.LinkLabel = lblHandle;
                    break;
                }
                case ObjTypeEnum.Square:
                    md.AddObject(ObjectTypes.Rectangle, 0, 0, hwSize, hwSize);
                    break;
                case ObjTypeEnum.RoundSquare:
                    md.AddObject(ObjectTypes.RoundRect, 0, 0, hwSize, hwSize);
                    break;
                case ObjTypeEnum.Rectangle:
                    // Height is half the width, snapped even when GridAlign is off; hwSize/2 is
                    // integer division. Example with GridWidth 10: hwSize 60 gives 30, while
                    // hwSize 50 gives 25, which rounds to 20.
                    md.AddObject(ObjectTypes.Rectangle, 0, 0, hwSize, (int)this.snapNumber(hwSize / 2, md.GridWidth));
                    break;
                case ObjTypeEnum.RoundRect:
                    md.AddObject(ObjectTypes.RoundRect, 0, 0, hwSize, (int)this.snapNumber(hwSize / 2, md.GridWidth));
                    break;
                case ObjTypeEnum.Circle:
                    md.AddObject(ObjectTypes.Oval, 0, 0, hwSize, hwSize);
                    break;
                case ObjTypeEnum.Ellipse:
                    // Offsets the second coordinate by a quarter of hwSize and takes the same
                    // amount off the fourth. Example: hwSize 80 with GridWidth 10 gives (0, 20,
                    // 80, 60).
                    md.AddObject(ObjectTypes.Oval, 0, (int)this.snapNumber(hwSize / 4, md.GridWidth), hwSize, hwSize - (int)this.snapNumber(hwSize / 4, md.GridWidth));
                    break;
                case ObjTypeEnum.Chord:
                    // Chord, Pie and Arc each pass half of hwSize, grid-snapped, to the
                    // BasicShapes helper, together with 0 and 90 as the last two arguments.
                    new NordeNix.Control.DrawingFunctions.BasicShapes().DrawChord(md, 0, 0, (int)this.snapNumber(hwSize / 2, md.GridWidth), 0f, 90);
                    break;
                case ObjTypeEnum.Pie:
                    new NordeNix.Control.DrawingFunctions.BasicShapes().DrawPieSection(md, 0, 0, (int)this.snapNumber(hwSize / 2, md.GridWidth), 0f, 90);
                    break;
                case ObjTypeEnum.Arc:
                    new NordeNix.Control.DrawingFunctions.BasicShapes().DrawArc(md, 0, 0, (int)this.snapNumber(hwSize / 2, md.GridWidth), 0f, 90);
    break;
                case ObjTypeEnum.Bezier:
                    new NordeNix.Control.DrawingFunctions.BasicShapes().DrawBezier(md, hwSize,hwSize);
                    break;
                case ObjTypeEnum.Polygon:
                    new NordeNix.Control.DrawingFunctions.BasicShapes().DrawPolygon(md, hwSize, hwSize);
                    break;
                case ObjTypeEnum.Polyline:
                    new NordeNix.Control.DrawingFunctions.BasicShapes().DrawPolyLine(md, hwSize, hwSize);
                    break;

                   
                case ObjTypeEnum.Triangle:
                    md.AddObject(ObjectTypes.Triangle, 0, 0, hwSize, hwSize);
                    break;
                case ObjTypeEnum.Hexagon:
                    md.AddObject(ObjectTypes.Hexagon, 0, 0, hwSize, hwSize);
                    break;
                case ObjTypeEnum.Pentagon:
                    md.AddObject(ObjectTypes.Pentagon, 0, 0, hwSize, hwSize);
                    break;
                case ObjTypeEnum.Diamond:
                    md.AddObject(ObjectTypes.Diamond, 0, 0, hwSize, hwSize);
                    break;
                case ObjTypeEnum.Octagon:
                    md.AddObject(ObjectTypes.Octagon, 0, 0, hwSize, hwSize);
                    break;
                case ObjTypeEnum.Star:
                    md.AddObject(ObjectTypes.Star, 0, 0, hwSize, hwSize);
                break;
                #endregion
                #region text items
                // The three variants of each text size share one call. Bold or italic is true only
                // for the matching enum value, and the sizes are 8.25, 12 and 18.
                case ObjTypeEnum.TextSmall:
                case ObjTypeEnum.TextSmallBold:
                case ObjTypeEnum.TextSmallItalic:
                    addText("New text", x, y, 8.25f, type == ObjTypeEnum.TextSmallBold, type == ObjTypeEnum.TextSmallItalic);
                    break;
                case ObjTypeEnum.TextMedium:
                case ObjTypeEnum.TextMediumBold:
                case ObjTypeEnum.TextMediumItalic:
                    addText("New text", x, y, 12.0f, type ==  ObjTypeEnum.TextMediumBold, type == ObjTypeEnum.TextMediumItalic);
                    break;
                case ObjTypeEnum.TextLarge:
                case ObjTypeEnum.TextLargeBold:
                case ObjTypeEnum.TextLargeItalic:
                    addText("New text", x, y, 18.0f, type == ObjTypeEnum.TextLargeBold, type == ObjTypeEnum.TextLargeItalic);
                    break;
                case ObjTypeEnum.TextMultiline:
                    // Both style flags are false here because type is TextMultiline. The text is
                    // created at x,y by addText.
                    addText("New multiline\ntext element", x, y, 8.25f, type == ObjTypeEnum.TextSmallBold, type == ObjTypeEnum.TextSmallItalic);
                    md.TextStyle = TextStyle.ScaledToText;
                    md.TextVAlign = TextVAlign.Top;
                    md.LineStyle = LineStyle.None;
                    var el = new ItemAddeddEventArgs();
                    el.Handle = md.Current;
                    el.ObjType = type;
                    OnItemAdded(el);
                // Raises ItemAdded itself and returns, so the repositioning after the switch is
                // skipped for multiline text.
                return;
                #endregion

                #region table element Items
                case ObjTypeEnum.Table1x1:
                    // Tables are generated directly at x,y. The last two arguments follow the enum
                    // name, so Table2x5 passes 2 and 5. TableOpen builds the same table as
                    // Table2x2.
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 1, 1);
                    break;
                case ObjTypeEnum.Table1x2:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 1, 2);
                    break;
                case ObjTypeEnum.Table1x3:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 1, 3);
                    break;
                case ObjTypeEnum.Table1x4:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 1, 4);
                    break;
                case ObjTypeEnum.Table2x2:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 2, 2);
                    break;
                case ObjTypeEnum.Table2x3:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 2, 3);
                    break;
                case ObjTypeEnum.Table2x4:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 2, 4);
                    break;
                case ObjTypeEnum.Table2x5:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 2, 5);
                    break;
                case ObjTypeEnum.Table3x3:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 3, 3);
                    break;
                case ObjTypeEnum.Table3x4:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 3, 4);
                    break;
                case ObjTypeEnum.Table3x5:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 3, 5);
                    break;
                case ObjTypeEnum.Table4x3:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 4, 3);
                    break;
                case ObjTypeEnum.Table4x4:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 4, 4);
                    break;
                case ObjTypeEnum.TableOpen:
                    new MDTable().GenerateMDTableFromCoords(md, x, y, 1.0, 1.0, 2, 2);
                    break;
                   
                    #endregion
            }

            // Keeps the current object's device width and height but moves its top-left corner to
            // the (possibly snapped) x,y. The object itself was created at the origin.
            var pos = md.ObjGetBounds(CoordType.Device);
            md.ObjSetBounds(new Rectangle(x, y, pos.Width, pos.Height), CoordType.Device);
             var e = new ItemAddeddEventArgs();
            // The handle is whatever md has as current after the case ran; for tables, that is
            // whichever object the generator left current.
            e.Handle = md.Current;
            e.ObjType = type;
            OnItemAdded(e);
        }

       

        /// <summary>
        /// With no subscribers, the null-conditional call does nothing.
        /// </summary>
        protected virtual void OnItemAdded(ItemAddeddEventArgs e)=> ItemAdded?.Invoke(this, e);
        #endregion
        #endregion
        /// <summary>
        /// Maps a requested type to the MetaDraw base type used by the width-reuse check. Square,
        /// RoundRect and RoundSquare all map to Rectangle, so a round rectangle can take its size
        /// from a plain one. Text, table and 101–110 values fall to None.
        /// </summary>
        private ObjectTypes getComparableObjectType(ObjTypeEnum type)
        {
            switch(type)
            {
                case ObjTypeEnum.Line:
                case ObjTypeEnum.DimLine:
                case ObjTypeEnum.LineVert:
                case ObjTypeEnum.LineHorz:
                case ObjTypeEnum.LineArrowLeft:
                case ObjTypeEnum.LineArrowRight:
                case ObjTypeEnum.LineArrowBoth:
                    return ObjectTypes.Line;
                case ObjTypeEnum.Rectangle:
                case ObjTypeEnum.RoundRect:
                case ObjTypeEnum.Square:
                case ObjTypeEnum.RoundSquare:
                    return ObjectTypes.Rectangle;
                case ObjTypeEnum.Ellipse:
                case ObjTypeEnum.Circle:
                    return ObjectTypes.Oval;
                    case ObjTypeEnum.Arc:
                    return ObjectTypes.Arc;
                    case ObjTypeEnum.Pie:
                    return ObjectTypes.Pie;
                    case ObjTypeEnum.Chord:
                    return ObjectTypes.Chord;
                    case ObjTypeEnum.Polyline:
                    return ObjectTypes.Polyline;
                    case ObjTypeEnum.Polygon:
                    return ObjectTypes.Polygon;
                    case ObjTypeEnum.Image:
                    return ObjectTypes.Bitmap;
                    case ObjTypeEnum.Bezier:
                    return ObjectTypes.Beziers;
                    case ObjTypeEnum.Triangle:
                    return ObjectTypes.Triangle;
                    case ObjTypeEnum.Diamond:
                    return ObjectTypes.Diamond;
                    case ObjTypeEnum.Hexagon:
                    return ObjectTypes.Hexagon;
                    case ObjTypeEnum.Pentagon:
                    return ObjectTypes.Pentagon;
                    case ObjTypeEnum.Octagon:
                    return ObjectTypes.Octagon;
                    case ObjTypeEnum.Star:
                    return ObjectTypes.Star;
                    case ObjTypeEnum.Link:
                    return ObjectTypes.Link;
                    case ObjTypeEnum.PolyLink:
                    return ObjectTypes.PolyLink;
                default:
                    return ObjectTypes.None;
            }
        }

        /// <summary>
        /// Snaps each coordinate separately with snapNumber.
        /// </summary>
        private Point snapToGridPoint(Point p1, int gridSize)
        {
            var y = this.snapNumber(p1.Y, gridSize);
            return new Point((int)this.snapNumber(p1.X, gridSize), (int)y);

        }

        /// <summary>
        /// Divides in double, rounds to the nearest whole multiple and scales back. Example: 64
        /// with snapTo 10 gives 6.4, then 6, then 60.
        /// </summary>
        private double snapNumber(int v, int snapTo)=> Math.Round(v / (double)snapTo) * snapTo;

        /// <summary>
        /// Creates a text object with a zero-size box at x,y, then sets its text and font. Any
        /// exception is swallowed, so the caller carries on with whatever object md has as current.
        /// </summary>
        private void addText(string s, int x, int y, float size, bool bold, bool italic)
        {
            try { 
            md.AddObject(ObjectTypes.Text, x, y, x, y);
            md.Text = s;
            md.FontSize = size;
            md.FontBold = bold;
            md.FontItalic = italic;
            } catch { }
        }
        #region public class
        /// <summary>
        /// Sent with ItemAdded: the handle md had as current after the add, and the type that was
        /// requested.
        /// </summary>
        public class ItemAddeddEventArgs : EventArgs
        {
            public ObjHandle Handle { get; set; }
            public ObjTypeEnum ObjType { get; set; }
        }
        #endregion
        /// <summary>
        /// Values 0–38 are shapes and text, 39–52 are tables, and 101–110 are report items such as
        /// section maps and charts. Chart (105) is the number on the "Result Chart" item's Tag.
        /// </summary>
        public enum ObjTypeEnum
    {
        //group0
        Line=0,
        Rectangle=1,
        RoundRect = 2,
        Ellipse = 3,
        Arc=4,
        Pie=5,
        Chord=6,
        Polyline=7,
        Polygon=8,
        Text=9,
        Image=10,
        DimLine=11,
        Bezier =12,
        Triangle=13,
        Diamond=14,
        Hexagon=15,
        Pentagon=16,
        Octagon=17,
        Star=18,
        LineVert=19,
        LineHorz=20,
        Square=21,
        RoundSquare=22,
        Circle=23,
        Link =24,
        PolyLink=25,
        TextSmall=26,
        TextSmallBold=27,
        TextSmallItalic=28,
        TextMedium = 29,
        TextMediumBold = 30,
        TextMediumItalic =31,
        TextLarge=32,
        TextLargeBold=33,
        TextLargeItalic=34,
        TextMultiline=35,
        LineArrowLeft=36,
        LineArrowRight=37,
        LineArrowBoth=38,

    //group1
     Table1x1=39,
     Table1x2=40,
     Table1x3=41,
     Table1x4 = 42,
     Table2x2 = 43,
    Table2x3 = 44,
    Table2x4 = 45,
    Table2x5 = 46,
    Table3x3 = 47,
    Table3x4 = 48,
    Table3x5 = 49,
    Table4x3 = 50,
    Table4x4 = 51,
    TableOpen = 52,

        //group2
    Single2DSection =101,
    Multi2DSection =102,
    Snapshot3D =103,
    Legend=104,
    Chart =105,
    BarChart=106,
    PieChart=107,
    HealthDiagram=108,
    CardinalPoint =109,
    Drawing =110,

    };
        
        
        
        #region misc
        private void tbx_DragItemDrop(object sender, DevExpress.XtraToolbox.ToolboxDragItemDropEventArgs e)
        {
        }

        private void tbx_DragItemMove(object sender, DevExpress.XtraToolbox.ToolboxDragItemMoveEventArgs e)
        {
        }

        private void tbx_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            try { 
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    // Hit-tests the mouse position so that a drag only starts when the pointer is
                    // over an item.
                    DevExpress.XtraToolbox.ToolboxHitInfo hi = tbx.CalcHitInfo(new Point(e.X, e.Y));
                    if (hi.HitTest == DevExpress.XtraToolbox.ToolboxHitTest.Item)
                    {
                        // The global flag is set before DoDragDrop, which blocks until the drop
                        // ends, so drop handlers elsewhere see it as true. Nothing here resets it.
                        Globals.DRAG_DROP_IN_PROGRESS = true;
                        // The ToolboxItem object is the drag data with a Copy effect. A drop
                        // target reads it from the data object. Any exception is swallowed.
                        this.DoDragDrop(hi.ItemInfo.Item, DragDropEffects.Copy);
                    }
                }
            } catch { }
        }

        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
           
        }

        private void tbx_MouseHover(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
