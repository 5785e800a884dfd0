/*
 * Draws symbol shapes as pictures for the UI. GetShape draws one Symbol onto a square MetaDraw
 * canvas W units on a side, optionally places centred text over it, and saves the result as a
 * Windows metafile. AllShapesImageList renders shape values 0 to 16 as black outlines into an
 * ImageList, and LoadAllSymbols fills a DevExpress image combo from that list, pairing each image
 * with the Symbol's Description. GetBitmap instead draws a few shapes directly with GDI+ at 16 by
 * 16 pixels. drawPieSection supplies the wedge used by the half-, quarter- and
 * double-quarter-circle symbols. Every public method except GetInitalizedMD catches all exceptions
 * and returns null or leaves its output partly filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using WELRONEX.MetaDraw;
using RENREDOR;
using RENREDOR.Classes;
using Symbol = GUI.Elements.Symbol;
using Globals = TubeProUI.Globals;

namespace GUI.Elements
{
    public class Shapes
    {
        /// <summary>
        /// Side length of the square drawing area in MetaDraw units; every shape coordinate below
        /// is derived from it, for example W / 2 = 500 as the centre.
        /// </summary>
        private int W = 1000;
        public Shapes()
        {
        }
        ~Shapes()
        {
        }

        /// <summary>
        /// Clears the combo's items, appends one picture per shape to its SmallImages list, and
        /// then adds items 0 to 16 whose image index is i. An item lines up with its own picture
        /// only if SmallImages started empty, because AllShapesImageList appends without clearing.
        /// Any exception stops the work silently, which can leave the combo with no items.
        /// </summary>
        public void LoadAllSymbols(ref DevExpress.XtraEditors.ImageComboBoxEdit ed)
        {
            try
            {
                ed.Properties.Items.Clear();
                AllShapesImageList((System.Windows.Forms.ImageList)ed.Properties.SmallImages);
                List<DevExpress.XtraEditors.Controls.ImageListBoxItem> li = new List<DevExpress.XtraEditors.Controls.ImageListBoxItem>();
                // The casts to SymbolShape cover the values 0 through 16, so this count must match
                // the loop in AllShapesImageList for items and images to stay paired.
                for (int i = 0; i <= 16; i++)
                {
                    var a = new Symbol((Symbol.SymbolShape)i);
                    li.Add(new DevExpress.XtraEditors.Controls.ImageListBoxItem(a.Description, i));
                }
                ed.Properties.Items.AddRange(li);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Renders each shape value 0 to 16 as an unfilled black symbol via GetShape with no
        /// MetaDraw passed in, copies the metafile into a Bitmap, and appends that bitmap to iml.
        /// If GetShape returns null, the Bitmap constructor throws, and the catch ends the loop,
        /// keeping the images already added.
        /// </summary>
        public void AllShapesImageList(System.Windows.Forms.ImageList iml)
        {
            try
            {
                for (int i = 0; i <= 16; i++)
                {
                    Symbol ca = new Symbol((Symbol.SymbolShape)i);

                    ca.Filled = false;
                    ca.Color = Color.Black;
                    ca.Image = GetShape(ca, null);
                    // The metafile is copied into a Bitmap before it is stored, so the ImageList
                    // receives a raster image rather than the metafile itself.
                    var bmp = new Bitmap(ca.Image);
                    iml.Tag = ((Symbol.SymbolShape)i).ToString();
                    iml.Images.Add(bmp);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns a new MetaDraw whose picture is sized W by W and whose background is a white,
        /// borderless rectangle covering the whole area. Text defaults are set to opaque and
        /// centred both ways. No exception handling is done here, so control-creation failures
        /// reach the caller.
        /// </summary>
        public MetaDraw GetInitalizedMD()
        {
            MetaDraw md = new MetaDraw();
            md.CreateControl();
            md.CreateGraphics();
            md.PicWidth = 0;
            md.OrigHeight = this.W;
            md.OrigWidth = this.W;
            md.PicHeight = this.W;
            md.PicWidth = this.W;
            md.PicXSize = W;
            md.PicYSize = W;
            md.LineWidth = 1;
            md.TextStyle = TextStyle.MDTS_Transparent;
            // The background rectangle is added before the fill and line settings that follow it,
            // and spans (0,0) to (W,W).
            md.AddObject(ObjectTypes.MDOT_RECTANGLE, 0, 0, W, W);
            md.FillStyle = FillStyle.MDFS_Solid;
            md.FillColor = Color.White;
            md.LineStyle = LineStyle.MDLS_Transparent;
            md.Current = ObjHandle.MD_CURRENT;
            md.TextStyle = TextStyle.MDTS_Opaque;
            md.TextHAlign = TextHAlign.MDT_Center;
            md.TextVAlign = TextVAlign.MDT_Center;
            return md;
        }
        /// <summary>
        /// Draws ca onto md and returns the picture as a metafile, or null on any exception. When
        /// md is null, the MetaDraw from Globals.ShapeMd() is used; otherwise the caller's canvas
        /// is emptied first. Drawing happens in three stages: shape objects from the switch, then
        /// optional text, then clipping and saving. Shape values with no case add no shape objects.
        /// </summary>
        public Metafile GetShape(Symbol ca, MetaDraw md = null)
        {
            bool needdisposed = false;
            try
            {
                // needdisposed stays false on both paths, so this method never disposes the
                // MetaDraw it draws on, whether the instance came from Globals.ShapeMd() or from
                // the caller.
                if (md == null)
                {
                    md = Globals.ShapeMd();
                    needdisposed = false;
                }
                else
                {
                    // Setting Picture to null clears the caller's canvas before new objects are
                    // added to it.
                    md.Picture = null;
                }
                Metafile m;
                // Each case adds its objects in the 0..W square and, after each AddObject, sets
                // ObjSelected and then line and fill values. A filled symbol uses ca.Color as its
                // fill colour. An outline symbol uses ca.Color as its line colour with a
                // transparent fill.
                switch (ca.Shape)
                {

                    // Filled None draws a borderless square in ca.Color; unfilled None makes both
                    // line and fill transparent, so only any text remains visible.
                    case Symbol.SymbolShape.None:
                        md.AddObject(ObjectTypes.MDOT_RECTANGLE, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.White;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = Color.Transparent;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    case Symbol.SymbolShape.Rectangle:
                        md.AddObject(ObjectTypes.MDOT_RECTANGLE, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    case Symbol.SymbolShape.Circle:
                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;

                    case Symbol.SymbolShape.Pentagon:
                        md.AddObject(ObjectTypes.MDOT_5POINT, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    case Symbol.SymbolShape.Star:
                        md.AddObject(ObjectTypes.MDOT_STAR, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    case Symbol.SymbolShape.Octagon:
                        md.AddObject(ObjectTypes.MDOT_8POINT, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    case Symbol.SymbolShape.Hexagon:
                        md.AddObject(ObjectTypes.MDOT_6POINT, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    // LineStyle is set to solid before the branch, so a filled square keeps a
                    // solid black outline, whereas a filled Rectangle turns its line transparent.
                    case Symbol.SymbolShape.Square:
                        md.AddObject(ObjectTypes.MDOT_RECTANGLE, 0, 0, W, W);
                        md.ObjSelected = true;
                        md.LineStyle = LineStyle.MDLS_Solid;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    case Symbol.SymbolShape.Triangle:
                        md.AddObject(ObjectTypes.MDOT_TRIANGLE, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    // A white-filled circle in ca.Color with two diagonals from corner to corner,
                    // (0,0)-(W,W) and (W,0)-(0,W); Filled has no effect on this shape.
                    case Symbol.SymbolShape.Cross:

                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);
                        md.ObjSelected = true;
                        md.LineStyle = LineStyle.MDLS_Solid;
                        md.LineColor = ca.Color;
                        md.FillColor = Color.White;

                        md.AddObject(ObjectTypes.MDOT_LINE, 0, 0, W, W);
                        md.ObjSelected = true;
                        md.LineColor = ca.Color;
                        md.AddObject(ObjectTypes.MDOT_LINE, W, 0, 0, W);
                        md.ObjSelected = true;
                        md.LineColor = ca.Color;
                        break;

                    // A white circle covers the whole square first. drawPieSection then adds a
                    // wedge about the centre (500,500) with radius 500 from 270 to 90 degrees, and
                    // the Filled branch styles that wedge.
                    case Symbol.SymbolShape.VertHalfCircle:
                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);
                        md.ObjSelected = true;
                        md.LineStyle = LineStyle.MDLS_Solid;
                        md.FillColor = Color.White;
                        drawPieSection(md, W / 2, W / 2, W / 2, 270, 90);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    // Same construction as VertHalfCircle, but the wedge runs from 0 to 180
                    // degrees.
                    case Symbol.SymbolShape.HorzHalfCircle:
                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);

                        md.ObjSelected = true;
                        md.FillColor = Color.White;
                        md.LineStyle = LineStyle.MDLS_Solid;
                        drawPieSection(md, W / 2, W / 2, W / 2, 0, 180);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    // The wedge spans 90 to 180 degrees over the white background circle.
                    case Symbol.SymbolShape.QuarterCircle:
                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);
                        md.ObjSelected = true;
                        md.FillColor = Color.White;
                        md.LineStyle = LineStyle.MDLS_Solid;
                        drawPieSection(md, W / 2, W / 2, W / 2, 90, 180);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    // Two wedges, 90 to 180 and 270 to 360 degrees, are added one after the other,
                    // and each one gets its own Filled styling right after it is added.
                    case Symbol.SymbolShape.DoubleQuarterCircle:
                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);
                        md.ObjSelected = true;
                        md.FillColor = Color.White;
                        md.LineStyle = LineStyle.MDLS_Solid;
                        drawPieSection(md, W / 2, W / 2, W / 2, 90, 180);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        drawPieSection(md, W / 2, W / 2, W / 2, 270, 360);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    // A rectangle filled with ca.Color, or outlined in it, with a full-size circle
                    // added on top. When filled, the circle is white with a black line.
                    case Symbol.SymbolShape.CircleInRectangle:
                        md.AddObject(ObjectTypes.MDOT_RECTANGLE, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.FillStyle = FillStyle.MDFS_Solid;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.FillColor = Color.White;
                            md.LineColor = Color.Black;

                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    // A circle followed by a horizontal line from (0,500) to (1000,500) and a
                    // vertical line from (500,0) to (500,1000). When filled, both lines are black;
                    // otherwise they use ca.Color.
                    case Symbol.SymbolShape.CrossInCircle:
                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);
                        md.ObjSelected = true;

                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }

                        md.AddObject(ObjectTypes.MDOT_LINE, 0, W / 2, W, W / 2);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                        }
                        else
                        {
                            md.LineColor = ca.Color;
                        }

                        md.AddObject(ObjectTypes.MDOT_LINE, W / 2, 0, W / 2, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                        }
                        else
                        {
                            md.LineColor = ca.Color;
                        }
                        break;
                    // The outer circle gets only a line colour. The inner ellipse spans W / 6 to W
                    // - W / 6, which is 166 to 834 with integer division, and it carries the fill
                    // when Filled is true.
                    case Symbol.SymbolShape.CircleInCircle:
                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, 0, 0, W, W);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineColor = Color.Black;
                        }
                        else
                        {
                            md.LineColor = ca.Color;
                        }

                        md.AddObject(ObjectTypes.MDOT_ELLIPSE, W / 6, W / 6, W - W / 6, W - W / 6);
                        md.ObjSelected = true;
                        if (ca.Filled == true)
                        {
                            md.LineStyle = LineStyle.MDLS_Transparent;
                            md.LineColor = Color.Black;
                            md.FillColor = ca.Color;
                        }
                        else
                        {
                            md.LineStyle = LineStyle.MDLS_Solid;
                            md.LineColor = ca.Color;
                            md.FillColor = Color.Transparent;
                        }
                        break;
                    // Only an invisible frame is added here; the visible glyph comes from the
                    // string object added in the text block below.
                    case Symbol.SymbolShape.FontSymbol:
                        md.AddObject(ObjectTypes.MDOT_RECTANGLE, 0, 0, W, W);
                        md.ObjSelected = true;
                        md.LineColor = Color.Transparent;
                        md.FillColor = Color.Transparent;
                        break;

                    // Other shape values add no objects, so the picture holds only whatever text
                    // follows and whatever was already on the canvas.
                    default:
                        break;

                }
                // Text is added only for a non-empty string, and it is centred over the shape.
                // FontSymbol text uses the "vtube" font in ca.Color. All other shapes use Arial,
                // with a colour chosen from Filled.
                if (!string.IsNullOrEmpty(ca.Text))
                {
                    var width = W;
                    Rectangle rect = new Rectangle(0, 0, width, width);
                    if (ca.Shape == Symbol.SymbolShape.FontSymbol)
                    {
                        // The font is set while Current points at ObjHandle.MD_CURRENT, and the
                        // previous Current is put back before the string object is added.
                        var previousObj = md.Current;
                        md.Current = ObjHandle.MD_CURRENT;
                        md.Font = new System.Drawing.Font("vtube", 8.25F);
                        md.FontName = "vtube";
                        md.Current = previousObj;
                        md.AddObject(ObjectTypes.MDOT_STRING, rect);
                        md.Text = ca.Text;
                        md.LineColor = ca.Color;
                        md.TextColor = ca.Color;
                        md.FillColor = Color.Transparent;
                    }
                    else
                    {
                        var previousObj = md.Current;
                        md.Current = ObjHandle.MD_CURRENT;
                        md.Font = new System.Drawing.Font("Arial", 8.25F);
                        md.FontName = "Arial";
                        md.Current = previousObj;
                        md.AddObject(ObjectTypes.MDOT_STRING, rect);
                        md.Text = ca.Text;
                        if(ca.Filled == true)
                        {
                            // White text when R+G+B is below 384, otherwise black, so the text
                            // contrasts with the fill. For example, navy (0,0,128) gives 384-128 =
                            // 256 > 0 and white text, yellow (255,255,0) gives 384-510 = -126 and
                            // black text, and gray (128,128,128) gives 0, which is not greater
                            // than 0, so black text.
                            md.TextColor = (384 - ca.Color.R - ca.Color.G - ca.Color.B) > (0) ? Color.White : Color.Black;
                        }
                        else
                        {
                            md.TextColor = ca.Color;
                        }
                    }
                    // Re-centres the string object on its measured size within the W square. For
                    // bounds 200 wide and 100 high, left = 500-100 = 400 and top = 500-50 = 450.
                    var bounds = md.ObjGetBounds();
                    var left = (width / 2) - (bounds.Width / 2);
                    var top = (width / 2) - (bounds.Height / 2);
                    var rect2 = new Rectangle(left, top, bounds.Width, bounds.Height);
                    md.ObjSetBounds(rect2);
                    md.ObjSelected = true;
                    md.Action(Actions.MDA_ADJUST);
                }
                string tempName = this.generateTempFileName();


                // Clipping is set to the full 0..W square before saving.
                md.ClipLeft = 0;
                md.ClipTop = 0;
                md.ClipHeight = W;
                md.ClipWidth = W;

                // Current is set to MD_PICTURE before saving, and the picture is written as WMF
                // into a memory stream. The stream is rewound to position 0 so that the Metafile
                // constructor reads it from the beginning.
                md.Current = ObjHandle.MD_PICTURE;
                m = null;
                using (System.IO.MemoryStream savestream = new System.IO.MemoryStream())
                {
                    md.SavePicture(savestream, PictureSource.MD_PICTURE, PictureType.MDPT_WMF);
                    savestream.Position = 0;
                    m = new Metafile(savestream);
                }

                if (needdisposed == true)
                {
                    md.Dispose();
                }
                return m;

            }
            catch
            {
                // Any failure while drawing or saving returns null to the caller, so callers must
                // be ready for a null metafile.
                if (needdisposed == true)
                {
                    md.Dispose();
                }
                return null;
            }
        }
        /// <summary>
        /// Draws a 16 by 16 GDI+ icon with a black pen for a small set of shapes, using coordinates
        /// roughly 2 to 14. Shape values with no drawing, including Square, Cross,
        /// EquilateralTriangle and any value not listed, return the new bitmap with nothing drawn
        /// on it. Any exception returns null.
        /// </summary>
        public Bitmap GetBitmap(Symbol ca)
        {
            try
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics graph = Graphics.FromImage(bitmap))
                {
                    Pen pen = new Pen(Color.Black);
                    switch (ca.Shape)
                    {
                        case Symbol.SymbolShape.Circle:
                            graph.DrawEllipse(pen, 2, 2, 12, 12);

                            break;
                        case Symbol.SymbolShape.Rectangle:
                            graph.DrawRectangle(pen, 2, 2, 12, 12);

                            break;
                        // The triangle is built from three separate lines: a diagonal from (2,12)
                        // to (12,2), a vertical at x = 12, and a base at y = 12.
                        case Symbol.SymbolShape.Triangle:
                            graph.DrawLine(pen, 2, 12, 12, 2);
                            graph.DrawLine(pen, 12, 0, 12, 12);
                            graph.DrawLine(pen, 2, 12, 12, 12);
                            break;
                        case Symbol.SymbolShape.HorzIntersection:
                            graph.DrawLine(pen, 2, 12, 12, 12);
                            graph.DrawLine(pen, 12, 0, 12, 12);
                            break;
                        case Symbol.SymbolShape.DiagIntersection:

                            graph.DrawLine(pen, 2, 2, 12, 12);
                            graph.DrawLine(pen, 12, 2, 2, 12);
                            break;
                        // For these two shapes the method returns ca.Bitmap itself instead of the
                        // 16 by 16 bitmap, so the result can be any size, or null if ca.Bitmap is
                        // null.
                        case Symbol.SymbolShape.Bitmap:
                        case Symbol.SymbolShape.ImageRegion:
                            bitmap = ca.Bitmap;
                            break;
                        case Symbol.SymbolShape.Square:
                            break;
                        case Symbol.SymbolShape.Cross:
                            break;
                        case Symbol.SymbolShape.EquilateralTriangle:
                            break;
                    }
                }
                return bitmap;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty file under a unique name. That file is deleted
        /// straight away, and ".BMP" is appended to the name, so the returned path does not exist
        /// on disk.
        /// </summary>
        private string generateTempFileName()
        {
            string str = System.IO.Path.GetTempFileName();
            System.IO.File.Delete(str);
            return str + ".BMP";
        }

        /// <summary>
        /// Adds a pie object whose box spans (X - radius, Y - radius) to (X + radius, Y + radius).
        /// With the values used above (500, 500, 500), that box covers the whole 0..1000 square.
        /// The wedge's two edge points are computed from the angles in degrees and passed with
        /// ObjSetParams. Exceptions are swallowed, so a failed wedge leaves the caller's following
        /// style settings to act on whatever object is current.
        /// </summary>
        private void drawPieSection(MetaDraw md, int X, int Y, float radius, float angle1, float angle2)
        {
            try
            {
                md.AddObject(ObjectTypes.MDOT_PIE, (int)(X - radius),
                (int)(Y - radius), (int)(X + radius), (int)(Y + radius));

                Point[] ptList = new Point[6];
                // Degrees are converted to radians by multiplying by 2π/360, so 180 becomes π and
                // 90 becomes π/2.
                angle1 = angle1 * (float)(2.0 * Math.PI / 360);
                angle2 = angle2 * (float)(2.0 * Math.PI / 360);
                // Each point lies on the circle at its angle, and Y is subtracted because screen Y
                // grows downward. With centre (500,500) and radius 500, angle 0 gives (1000,500),
                // and 90 gives a point at about (500,0) on the top edge.
                ptList[0].X = (int)(X + radius * Math.Cos(angle1));
                ptList[0].Y = (int)(Y - radius * Math.Sin(angle1));
                ptList[1].X = (int)(X + radius * Math.Cos(angle2));
                ptList[1].Y = (int)(Y - radius * Math.Sin(angle2));
                md.ObjSetParams(0, 2, ptList, SetParamsFlags.SET_IGNORECONS);
            }
            catch
            { }
        }
    }
}
