/*
 * Converts tables in both directions between a DevExpress spreadsheet and MetaDraw drawing
 * objects. GenerateMDTableFromXLS walks the active worksheet's used range. For each cell it adds
 * an optional fill rectangle, a positioned string and border lines to a new group, and then adds
 * the sheet's pictures. It also stores the whole workbook as Base64 text in the group's XLSDATA
 * tag. GenerateXLSTableFromMD goes the other way: it reloads the workbook from that tag, or, for
 * groups tagged IsTable instead, rebuilds cells from the group's child string objects. Positions
 * are summed in inches from column widths and row heights, then multiplied by twips (1440 per
 * inch) to get the logical coordinates given to MetaDraw. The building code relies on MetaDraw's
 * Current object being the one just added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraSpreadsheet;
using DevExpress.Spreadsheet;
using RENREDOR.Classes.Static;
using DevExpress.Utils;
using DevExpress.Office;
using WELRONEX.MetaDraw;
using MetaDraw = WELRONEX.MetaDraw;

namespace GUI.Elements
{
    /// <summary>
    /// Use devx SpreadSheetControl to create MD Table features
    /// </summary>
    public class MDTable
    {
        /// <summary>
        /// Holds the spreadsheet control last passed to GenerateMDTableFromXLS.
        /// </summary>
        private SpreadsheetControl _sc;
        /// <summary>
        /// Twips per inch. Inch values from the spreadsheet, read with its Unit set to Inch, are
        /// multiplied by this to give MetaDraw logical coordinates, so 0.5 inch becomes 720.
        /// </summary>
        private readonly int twips = 1440;

        /// <summary>
        /// Create a MetaDraw table using the orphan data information
        /// </summary>
        /// <param name="md">Metadraw to use to create the table objects</param>
        /// <param name="top">Top of the table</param>
        /// <param name="left">Left of the table</param>
        /// <param name="columnWidth">column width</param>
        /// <param name="rowHeight">Row height</param>
        /// <param name="numRows">number of rows</param>
        /// <param name="numCols">number of columns</param>
        /// <returns>Handle of the created object</returns>
        public ObjHandle GenerateMDTableFromCoords(MetaDraw.MetaDraw md, int top, int left, double columnWidth, double rowHeight, int numRows, int numCols)
        {
            try
            {
				// A separate MDTable instance does the conversion, so the spreadsheet built here
				// is the one stored in that instance's _sc.
				MDTable mdtable = new MDTable();
				// A fresh control is built with Unit set to Inch, so columnWidth and rowHeight are
				// taken as inches.
				SpreadsheetControl sc = new SpreadsheetControl();
                sc.Unit = DocumentUnit.Inch;
                // With numRows = 2 and numCols = 3 this formats cells (0,0) to (1,2). Width and
                // height are set again on each pass, which has the same effect as setting them
                // once per column and once per row.
                for (int row = 0; row < numRows; row++)
                    for (int col = 0; col < numCols; col++)
                    {
                        sc.ActiveWorksheet.Columns[col].Width = columnWidth;
                        sc.ActiveWorksheet.Rows[row].Height = rowHeight;
                        // Every cell gets four thin black borders. GenerateMDTableFromXLS turns
                        // each non-None border into a line object, so the grid comes out fully
                        // ruled.
                        sc.ActiveWorksheet.Cells[row, col].Borders.LeftBorder.LineStyle = BorderLineStyle.Thin;
                        sc.ActiveWorksheet.Cells[row, col].Borders.LeftBorder.Color = Color.Black;
                        sc.ActiveWorksheet.Cells[row, col].Borders.RightBorder.LineStyle = BorderLineStyle.Thin;
                        sc.ActiveWorksheet.Cells[row, col].Borders.RightBorder.Color = Color.Black;
                        sc.ActiveWorksheet.Cells[row, col].Borders.TopBorder.LineStyle = BorderLineStyle.Thin;
                        sc.ActiveWorksheet.Cells[row, col].Borders.TopBorder.Color = Color.Black;
                        sc.ActiveWorksheet.Cells[row, col].Borders.BottomBorder.LineStyle = BorderLineStyle.Thin;
                        sc.ActiveWorksheet.Cells[row, col].Borders.BottomBorder.Color = Color.Black;
                    }
                // GenerateMDTableFromXLS sets and restores the MetaDraw event mask itself and
                // returns the group handle, or 0 if it fails.
                return mdtable.GenerateMDTableFromXLS(md, sc, top, left);


            }
            catch
            {
                // Any failure here still leaves all MetaDraw events enabled and returns 0 as the
                // null handle.
                md.EventMask = MetaDraw.EventMasks.emAll;
                return 0;
            }
        }

        private class cell
        {
            public int r;
            public int c;
            public int w;
            public int h;
        }

        /// <summary>
        /// Create a MetaDraw table using the DevX information in the spreadsheet
        /// </summary>
        /// <param name="md">Metadraw to use to create the table objects</param>
        /// <param name="sc">Object containing all the table information</param>
        /// <param name="top">Top of the table</param>
        /// <param name="left">Left of the table</param>
        /// <returns>Handle of the created object</returns>
        public ObjHandle GenerateMDTableFromXLS(MetaDraw.MetaDraw md, SpreadsheetControl sc, int top, int left)
        {
            try
            {
                _sc = sc;
                // Removing these flags from emAll masks the draw, copy, paste and change events
                // while many objects are added. Every exit path below sets the mask back to emAll.
                md.EventMask = MetaDraw.EventMasks.emAll ^ (MetaDraw.EventMasks.empreDrawObj | MetaDraw.EventMasks.empostDrawObj | MetaDraw.EventMasks.empostCopySelection | MetaDraw.EventMasks.empreCopySelection | MetaDraw.EventMasks.empostPasteClipboard | MetaDraw.EventMasks.emobjChanged | MetaDraw.EventMasks.enableChangeSetting);
                // The table group is created inside the main container. After AddObject the new
                // group is Current, so the following tag calls apply to it.
                md.Current = ObjHandle.MainContainer;
                md.ObjOpened = true;
                md.AddObject(MetaDraw.ObjectTypes.otGroup, top, left, 10, 10);
                ObjHandle group = md.Current;
                // XLSDATA keeps the whole workbook as text. GenerateXLSTableFromMD later restores
                // it from this tag through setXLSData.
                md.set_ObjTags("TABLE", true);
                md.set_ObjTags("XLSDATA", getXLSData(sc.Document));
                // Opening the group makes the objects added in the loop its children.
                md.ObjOpened = true;
                Worksheet ws = sc.Document.Worksheets.ActiveWorksheet; ;
                // Unit is set to Inch before widths and heights are read, so every value summed
                // below is in inches.
                sc.Unit = DocumentUnit.Inch;
                // Only the last used row and column are taken. The offset arrays below always
                // start at column 0 and row 0, so empty leading columns still add their width.
                int maxCol = ws.GetUsedRange().RightColumnIndex; 
                int maxRow = ws.GetUsedRange().BottomRowIndex;
                // rx and ry are prefix sums of edge positions. With column widths 1.0 and 0.5, rx
                // becomes {0, 1.0, 1.5}: rx[c] is the left edge of column c, and rx[c + 1] is its
                // right edge.
                double[] rx = new double[maxCol + 2];
                double[] ry = new double[maxRow + 2];
                for (int c = 1; c <= maxCol + 1; c++)
                    rx[c] = rx[c - 1] + ws.Cells[0, c - 1].ColumnWidth;
                for (int r = 1; r <= maxRow + 1; r++)
                    ry[r] = ry[r - 1] + ws.Cells[r - 1, 0].RowHeight;
                // Each cell of the used range is converted on its own. A merged cell is drawn from
                // each of its member cells, with borders kept only on the outer edges.
                foreach (Cell c in ws.GetUsedRange())
                {
                    ObjHandle bodyOfString = 0;
                    // Corners are converted to twips. A cell in column 1 with the widths above
                    // gets x1 = 1440 and x2 = 2160.
                    double x1 = rx[c.ColumnIndex] * twips;
                    double y1 = ry[c.RowIndex] * twips;
                    double x2 = rx[c.ColumnIndex + 1] * twips;
                    double y2 = ry[c.RowIndex + 1] * twips;
                    // For a merged cell, the far corner is moved to the right and bottom edge of
                    // the merge area, so its text box and fill cover the whole area.
                    if (c.IsMerged)
                    {
                        IList<CellRange> cr = c.GetMergedRanges();
                        x2 = rx[cr.Last().RightColumnIndex + 1] * twips;
                        y2 = ry[cr.Last().BottomRowIndex + 1] * twips;
                    }
                    // A fill rectangle is only added when the cell has a fill pattern. Its handle
                    // is kept so it can be sent behind the cell's text and lines at the end of
                    // this pass.
                    if (c.Fill.PatternType != PatternType.None)
                    {
                        md.AddObject(MetaDraw.ObjectTypes.otRectangle, (int)x1, (int)y1, (int)x2, (int)y2);
                        md.FillColor = c.FillColor;
                        md.FillStyle = MetaDraw.FillStyle.fsSolid;
                        md.LineStyle = MetaDraw.LineStyle.lsInvisible;
                        bodyOfString = md.Current;
                    }
                    // A string object is added for every cell. It is removed again further down if
                    // the cell has neither text nor a border.
                    md.AddObject(MetaDraw.ObjectTypes.otString, (int)x1, (int)y1, (int)x2, (int)y2);
                    md.LineStyle = MetaDraw.LineStyle.lsInvisible;
                    ObjHandle stringText = md.Current;
                    // This flag becomes true when the cell has text or draws at least one border
                    // line. It decides whether the string object is kept.
                    bool borderNeeded = false;
                    ObjHandle handle = md.Current;
                    // These tags describe the string object: the cell marker, its column and row,
                    // its edges in inches from rx and ry, and the four border styles and ARGB
                    // colours.
                    md.set_ObjTags("TABLE_CELL", true);
                    md.set_ObjTags("TABLE", false);
                    md.set_ObjTags("col", c.ColumnIndex);
                    md.set_ObjTags("row", c.RowIndex);
                    md.set_ObjTags("top", ry[c.RowIndex]);
                    md.set_ObjTags("left", rx[c.ColumnIndex]);
                    md.set_ObjTags("right", rx[c.ColumnIndex + 1]);
                    md.set_ObjTags("bottom", ry[c.RowIndex + 1]);
                    md.set_ObjTags("LeftBorderType", c.Borders.LeftBorder.LineStyle);
                    md.set_ObjTags("RightBorderType", c.Borders.RightBorder.LineStyle);
                    md.set_ObjTags("TopBorderType", c.Borders.TopBorder.LineStyle);
                    md.set_ObjTags("BottomBorderType", c.Borders.BottomBorder.LineStyle);
                    md.set_ObjTags("LeftBorderColor", c.Borders.LeftBorder.Color.ToArgb());
                    md.set_ObjTags("RightBorderColor", c.Borders.RightBorder.Color.ToArgb());
                    md.set_ObjTags("TopBorderColor", c.Borders.TopBorder.Color.ToArgb());
                    md.set_ObjTags("BottomBorderColor", c.Borders.BottomBorder.Color.ToArgb());
                    // Text formatting only runs for cells whose displayed text is not empty. Empty
                    // cells keep an unformatted string object, which stays only if a border is
                    // drawn.
                    if (!string.IsNullOrEmpty(c.DisplayText))
                    {
                        if (c.Alignment.WrapText)
                            md.TextStyle = MetaDraw.TextStyle.tsMultiLine;
                        handle = md.Current;
                        // Current is still the string added above, so this check holds whenever
                        // the earlier calls left it unchanged.
                        if (md.ObjType == MetaDraw.ObjectTypes.otString)
                        {
                            if (c.Alignment.WrapText)
                                md.TextStyle = MetaDraw.TextStyle.tsMultiLine;
                            if (c.Font.UnderlineType != UnderlineType.None)
                                md.FontUnderline = true;
                            md.LineStyle = MetaDraw.LineStyle.lsInvisible;
                            Rectangle r = md.ObjGetBounds(MetaDraw.CoordType.ctLogical);
                            // The text box is 96% of the cell width and the full cell height. For
                            // a 1-inch cell, x2 - x1 = 1440, which gives w = 1382 and h = 1440.
                            int w = (int)((x2 - x1) * 0.96);
                            int h = (int)(y2 - y1);
                            double nx = x1;
                            double ny = y1;
                            // Because h is the full cell height, ny stays at y1 (up to rounding)
                            // for all three vertical cases. Vertical placement in the cell
                            // therefore comes from TextVAlign.
                            switch (c.Alignment.Vertical)
                            {
                                case SpreadsheetVerticalAlignment.Top:
                                    md.TextVAlign = MetaDraw.TextVAlign.tvDown;
                                    break;
                                case SpreadsheetVerticalAlignment.Center:
                                    md.TextVAlign = MetaDraw.TextVAlign.tvBaseine;
                                    // Center works out as y1 + (y2 - y1) / 2 - h / 2. With h = y2
                                    // - y1 this returns to y1, apart from integer division of h.
                                    ny = (y1 + ((y2 - y1) / 2)) - (h / 2);
                                    break;
                                case SpreadsheetVerticalAlignment.Bottom:
                                    md.TextVAlign = MetaDraw.TextVAlign.tvUp;
                                    ny = y2 - h;
                                    break;
                            }
                            // twips / 32 is integer division: 1440 / 32 = 45 twips, which is 1/32
                            // inch.
                            double margin = twips / 32;
                            switch (c.Alignment.Horizontal)
                            {
                                // General and Left both start the box at x1 + 45. For a 1440-twip
                                // cell this leaves the box from x1 + 45 to x1 + 1427.
                                case SpreadsheetHorizontalAlignment.General:
                                case SpreadsheetHorizontalAlignment.Left:
                                    md.TextHAlign = MetaDraw.TextHAlign.thLeft;
                                    nx += margin;
                                    break;
                                case SpreadsheetHorizontalAlignment.Center:
                                    md.TextHAlign = MetaDraw.TextHAlign.thCenter;
                                    // For a 1440-twip cell this gives x1 + 720 - 691 = x1 + 29,
                                    // which centres the narrower box in the cell.
                                    nx = (x1 + ((x2 - x1) / 2)) - (w / 2);
                                    break;
                                case SpreadsheetHorizontalAlignment.Right:
                                    md.TextHAlign = MetaDraw.TextHAlign.thRight;
                                    // For a 1440-twip cell this gives x1 + 1440 - 1382 - 45 = x1 +
                                    // 13, which keeps the box inside the right edge.
                                    nx = x2 - w - margin;
                                    break;
                            }
                            // This sets the object's text. Values of the form [COUNTER@...@...] or
                            // [MACRO@...@...] are resolved through the project data source, other
                            // bracketed values become tagged placeholders with empty text, and
                            // anything else uses DisplayText.
                            convertCellToObjectTag(c, md);
                            if (c.Alignment.WrapText)
                                md.TextStyle = MetaDraw.TextStyle.tsMultiLine;
                            // The bounds set here replace the cell rectangle given to AddObject
                            // with the narrowed and shifted text box.
                            Rectangle rect = new Rectangle((int)nx, (int)ny, w, h);
                            md.ObjSetBounds(rect, MetaDraw.CoordType.ctLogical);
                            // Font name, size, weight, colour, italic and strike-through come
                            // straight from the cell font. Underline was set above only when the
                            // underline type is not None.
                            md.FontName = c.Font.Name;
                            md.FontSize = (float)c.Font.Size;
                            md.FontBold = c.Font.Bold;
                            md.TextColor = c.Font.Color;
                            md.FontItalic = c.Font.Italic;
                            md.FontStrikethru = c.Font.Strikethrough;
                        }
                        borderNeeded = true;
                    }
                    // For unmerged cells all four edges are outer edges, so all four borders are
                    // allowed.
                    bool top1 = true;
                    bool left1 = true;
                    bool right1 = true;
                    bool bottom1 = true;
                    if (c.IsMerged)
                    {
                        IList<CellRange> cr = c.GetMergedRanges();
                        // Each flag is true only when this member cell lies on the matching edge
                        // of the first merged range. This keeps lines from being drawn on the
                        // inner edges of the merge area.
                        top1 = c.TopRowIndex == cr[0].TopRowIndex;
                        left1 = c.LeftColumnIndex == cr[0].LeftColumnIndex;
                        right1 = c.RightColumnIndex == cr[0].RightColumnIndex;
                        bottom1 = c.BottomRowIndex == cr[0].BottomRowIndex;
                    }
                    // Each border that is allowed and not None becomes a line along that cell
                    // edge, in the border's colour. A line counts as a reason to keep the string
                    // object.
                    if (left1 && c.Borders.LeftBorder.LineStyle != BorderLineStyle.None)
                    {
                        md.AddObject(MetaDraw.ObjectTypes.otLine, (int)x1, (int)y1, (int)x1, (int)y2);
                        md.LineColor = c.Borders.LeftBorder.Color;
                        borderNeeded = true;
                    }
                    if (right1 && c.Borders.RightBorder.LineStyle != BorderLineStyle.None)
                    {
                        md.AddObject(MetaDraw.ObjectTypes.otLine, (int)x2, (int)y1, (int)x2, (int)y2);
                        md.LineColor = c.Borders.RightBorder.Color;
                        borderNeeded = true;
                    }
                    if (top1 && c.Borders.TopBorder.LineStyle != BorderLineStyle.None)
                    {
                        md.AddObject(MetaDraw.ObjectTypes.otLine, (int)x1, (int)y1, (int)x2, (int)y1);
                        md.LineColor = c.Borders.TopBorder.Color;
                        borderNeeded = true;
                    }
                    if (bottom1 && c.Borders.BottomBorder.LineStyle != BorderLineStyle.None)
                    {
                        md.AddObject(MetaDraw.ObjectTypes.otLine, (int)x1, (int)y2, (int)x2, (int)y2);
                        md.LineColor = c.Borders.BottomBorder.Color;
                        borderNeeded = true;
                    }
                    // With no text and no border lines, the string object is removed. A cell that
                    // has only a fill keeps just its rectangle.
                    if (!borderNeeded)
                    {
                        md.RemoveObject(stringText);
                        stringText = 0;
                    }
                    // The fill rectangle is briefly made Current and sent to the back, so lines
                    // and text added later are not hidden by it. Current is then restored.
                    if (bodyOfString != 0)
                    {
                        ObjHandle temp = md.Current;
                        md.Current = bodyOfString;
                        md.ObjSelected = true;
                        md.Action(MetaDraw.Actions.acSendToBack);
                        md.ObjSelected = false;
                        md.Current = temp;
                    }
                }
                // Current is set back to the group after the cell loop, so pictures are added as
                // children of the table.
                md.Current = group;
                // Pictures are placed using the same rx and ry edge arrays as the cells.
                addXLSImagesToMD(md, sc, rx, ry);
                md.Current = group;
                // Once the group is closed, its bounds cover all its children. They are moved so
                // the top-left corner sits at the requested left and top, with the size kept.
                md.ObjOpened = false;
                Rectangle rr = md.ObjGetBounds(MetaDraw.CoordType.ctLogical);
                Rectangle newPos = new Rectangle(left, top, rr.Right - rr.Left, rr.Bottom - rr.Top);
                md.ObjSetBounds(newPos, MetaDraw.CoordType.ctLogical);
                // The events masked at the start are enabled again before the group handle is
                // returned.
                md.EventMask = MetaDraw.EventMasks.emAll;
                return group;
            }
            catch
            {
                // On any failure, events are still restored and 0 is returned. Objects already
                // added to the group are not removed here.
                md.EventMask = MetaDraw.EventMasks.emAll;
                return 0;
            }
        }

        /// <summary>
        /// Create a Devx Spreadsheet table using the column and row size in MetaDraw
        /// </summary>
        /// <param name="md">Metadraw to use to create the table objects</param>
        /// <param name="sc">Object containing all the table information</param>
        /// <param name="top">Top of the table</param>
        /// <param name="left">Left of the table</param>
        private void createXLSTableFromMD(MetaDraw.MetaDraw md, SpreadsheetControl sc, int top, int left)
        {
            // Current starts as the table group that GenerateXLSTableFromMD checked, and it is the
            // same object again after these moves.
            ObjHandle temp = md.Current;
            md.Current = ObjHandle.MainContainer;
            md.Current = temp;
            // These three counts are read as tags of the group. A tag that cannot be converted
            // throws to the caller's catch.
            int numHeaders = System.Convert.ToInt32(md.get_ObjTags("numHeaders"));
            int maxCol = System.Convert.ToInt32(md.get_ObjTags("MaxCol"));
            int maxRow = System.Convert.ToInt32(md.get_ObjTags("MaxRow"));
            if ((bool)md.get_ObjTags("IsTable"))
            {
                // The group's children are visited in sibling order. Only string objects are
                // turned into cells, and lines and other objects are passed over.
                ObjHandle group = md.Current;
                md.ObjOpened = true;
                md.ObjMove(MetaDraw.ObjMove.omFirstChild);
                while (md.Current > ObjHandle.Valid)
                {
                    switch (md.ObjType)
                    {
                        case MetaDraw.ObjectTypes.otString:
                            // The col and row tags are taken as 1-based here. Col is lowered only
                            // when above 0, while row is always lowered, so a row tag of 0 gives
                            // -1.
                            int col = System.Convert.ToInt32(md.get_ObjTags("col"));
                            if (col > 0)
                                col--;
                            int row = System.Convert.ToInt32(md.get_ObjTags("row")) - 1;
                            // The height and width tags are read in twips and converted to inches,
                            // then scaled by the control's DPI over 96. A height of 1440 gives 1.0
                            // at 96 DPI and 1.25 at 120 DPI.
                            sc.ActiveWorksheet.Rows[row].Height = System.Convert.ToDouble(md.get_ObjTags("height")) / 1440 * 1 * sc.DpiY / 96;
                            sc.ActiveWorksheet.Columns[col].Width = System.Convert.ToDouble(md.get_ObjTags("width")) / 1440 * 1 * sc.DpiX / 96;
                            // This reverses the alignment mapping of GenerateMDTableFromXLS.
                            // thCenter and thRight map back, and any other value becomes Left.
                            switch (md.TextHAlign)
                            {
                                case MetaDraw.TextHAlign.thCenter:
                                    sc.ActiveWorksheet.Cells[row, col].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Center;
                                    break;
                                case MetaDraw.TextHAlign.thRight:
                                    sc.ActiveWorksheet.Cells[row, col].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Right;
                                    break;
                                default:
                                    sc.ActiveWorksheet.Cells[row, col].Alignment.Horizontal = SpreadsheetHorizontalAlignment.Left;
                                    break;
                            }
                            // tvDown maps to Top, tvUp to Bottom and tvBaseine to Center. Other
                            // values leave the cell's vertical alignment unchanged.
                            switch (md.TextVAlign)
                            {
                                case MetaDraw.TextVAlign.tvDown:
                                    sc.ActiveWorksheet.Cells[row, col].Alignment.Vertical = SpreadsheetVerticalAlignment.Top;
                                    break;
                                case MetaDraw.TextVAlign.tvUp:
                                    sc.ActiveWorksheet.Cells[row, col].Alignment.Vertical = SpreadsheetVerticalAlignment.Bottom;
                                    break;
                                case MetaDraw.TextVAlign.tvBaseine:
                                    sc.ActiveWorksheet.Cells[row, col].Alignment.Vertical = SpreadsheetVerticalAlignment.Center;
                                    break;
                            }
                            sc.ActiveWorksheet.Cells[row, col].Font.Name = md.Font.Name;
                            sc.ActiveWorksheet.Cells[row, col].Font.Size = md.FontSize;
                            sc.ActiveWorksheet.Cells[row, col].Font.Bold = md.FontBold;
                            sc.ActiveWorksheet.Cells[row, col].Font.Italic = md.FontItalic;
                            sc.ActiveWorksheet.Cells[row, col].Font.UnderlineType = md.FontUnderline ? UnderlineType.Single : UnderlineType.None;
                            sc.ActiveWorksheet.Cells[row, col].FillColor = md.FillColor;
                            sc.ActiveWorksheet.Cells[row, col].Font.Color = md.TextColor;
                            // The cell value is set only when an ORIGINAL_TEXT tag exists, and it
                            // is parsed as if typed. The object's drawn text is not used here.
                            if (md.get_ObjTags("ORIGINAL_TEXT") != null)
                                sc.ActiveWorksheet.Cells[row, col].SetValueFromText(md.get_ObjTags("ORIGINAL_TEXT").ToString());
                            // The Border tag is a bit mask: 1 is left, 2 is top, 4 is bottom and 8 is right.
                            int borde = Convert.ToInt32(md.get_ObjTags("Border"));
                            // Every border turned on by the mask is thin and black, whatever
                            // colour the line objects have. For example, Border = 9 sets the left
                            // and right borders.
                            Color c = Color.Black;
                            if ((borde & 1) != 0)
                            {
                                sc.ActiveWorksheet.Cells[row, col].Borders.LeftBorder.LineStyle = BorderLineStyle.Thin;
                                sc.ActiveWorksheet.Cells[row, col].Borders.LeftBorder.Color = c;
                            }
                            if ((borde & 2) != 0)
                            {
                                sc.ActiveWorksheet.Cells[row, col].Borders.TopBorder.LineStyle = BorderLineStyle.Thin;
                                sc.ActiveWorksheet.Cells[row, col].Borders.TopBorder.Color = c;
                            }
                            if ((borde & 8) != 0)
                            {
                                sc.ActiveWorksheet.Cells[row, col].Borders.RightBorder.LineStyle = BorderLineStyle.Thin;
                                sc.ActiveWorksheet.Cells[row, col].Borders.RightBorder.Color = c;
                            }
                            if ((borde & 4) != 0)
                            {
                                sc.ActiveWorksheet.Cells[row, col].Borders.BottomBorder.LineStyle = BorderLineStyle.Thin;
                                sc.ActiveWorksheet.Cells[row, col].Borders.BottomBorder.Color = c;
                            }
                            break;
                    }
                    // Moving past the last sibling leaves Current at or below Valid, which ends
                    // the loop.
                    md.ObjMove(MetaDraw.ObjMove.omNextSibling);
                }
                md.Current = group;
            }
        }

        /// <summary>
        /// Create a doc Spreadsheet table using the MetaDraw table information
        /// </summary>
        /// <param name="md">Metadraw to use to create the table objects</param>
        /// <param name="sc">Object containing all the table information</param>
        /// <param name="top">Top of the table</param>
        /// <param name="left">Left of the table</param>
        /// <returns>Handle of the created object</returns>
        public ObjHandle GenerateXLSTableFromMD(MetaDraw.MetaDraw md, SpreadsheetControl sc, out int top, out int left)
        {
            try
            {
                ObjHandle newGroup = 0;
                top = 0;
                left = 0;
                // A table is found only from the current object. XLSDATA takes priority, and the
                // IsTable path runs only when there is no stored workbook.
                if (md.Current != ObjHandle.Null)
                {
                    if (md.get_ObjTags("XLSDATA") != null)
                    {
                        newGroup = md.Current;
                        // The object's top and left are returned so the caller can put the rebuilt
                        // table back at the same place.
                        top = md.ObjTop;
                        left = md.ObjLeft;
                        // The stored workbook is loaded into the control's document, and its named
                        // pictures are refreshed from project properties.
                        setXLSData(sc.Document, md.get_ObjTags("XLSDATA").ToString());
                    }
                    else if ((bool)md.get_ObjTags("IsTable"))
                    {
                        newGroup = md.Current;
                        top = md.ObjTop;
                        left = md.ObjLeft;
                        // The top and left arguments are passed but not read inside
                        // createXLSTableFromMD.
                        createXLSTableFromMD(md, sc, top, left);
                    }
                }
                return newGroup;
            }
            catch
            {
                top = 0;
                left = 0;
                return 0;
            }
        }

        /// <summary>
        /// Builds cell text from the current object's tags in the bracketed form that
        /// convertCellToObjectTag parses. Without COUNTER, MACRO or OWNERTYPE it returns the
        /// object's own text, and on failure it returns an empty string.
        /// </summary>
        private string convertObjectTagToCell(MetaDraw.MetaDraw md)
        {
            try
            {
                if (md.get_ObjTags("COUNTER") != null)
                    return "[COUNTER@" + md.get_ObjTags("DATASOURCE") + "@" + md.get_ObjTags("DOCVARIABLE") + "]";
                if (md.get_ObjTags("MACRO") != null)
                    return "[MACRO@" + md.get_ObjTags("DATASOURCE") + "@" + md.get_ObjTags("DOCVARIABLE") + "]";
                if (md.get_ObjTags("OWNERTYPE") != null)
                    return "[" + md.get_ObjTags("OWNERTYPE") + "@" + md.get_ObjTags("OWNERNAME") + "@" + md.get_ObjTags("DOCVARIABLE") + "]";
                return md.Text;
            }
            catch
            {
                return "";
            }
        }

        private void convertCellToObjectTag(Cell c, MetaDraw.MetaDraw md)
        {
            try
            {
                // The value is split on '@'. "[COUNTER@Src@Var]" gives s[0] = "[COUNTER", s[1] =
                // "Src" and s[2] = "Var]".
                string[] s = c.Value.ToString().Split('@');
                if (s[0].Contains("[COUNTER"))
                {
                    // The last character of the third part (the closing bracket) is removed.
                    // "Var]" becomes "Var" and is used as the variable name.
                    string strippedString2 = s[2].Remove(s[2].Length - 1);
                    md.set_ObjTags("DOCVARIABLE", strippedString2);
                    md.set_ObjTags("DATASOURCE", s[1]);
                    md.set_ObjTags("COUNTER", true);
                    // The displayed text is the counter's current value, while the tags keep the
                    // source and variable for later lookups.
                    md.Text = TubeProUI.Globals.Project.DataSource(s[1]).GetCounterValue(strippedString2).ToString();
                }
                else if (s[0].Contains("[MACRO"))
                {
                    string strippedString2 = s[2].Remove(s[2].Length - 1);
                    md.set_ObjTags("DOCVARIABLE", strippedString2);
                    md.set_ObjTags("DATASOURCE", s[1]);
                    md.set_ObjTags("MACRO", true);
                    md.Text = TubeProUI.Globals.Project.DataSource(s[1]).GetMacroValue(strippedString2).ToString();
                }
                else if (s[0].StartsWith("["))
                {
                    // Any other bracketed value becomes a project placeholder. The whole unsplit
                    // value is stored as DOCVARIABLE, and the drawn text is left empty.
                    md.set_ObjTags("OWNERTYPE", "PRJ");
                    md.set_ObjTags("OWNERNAME", "Project");
                    string strippedString2 = c.Value.ToString();
                    md.set_ObjTags("DOCVARIABLE", strippedString2);
                    md.Text = "";
                }
                else
                    md.Text = c.DisplayText;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each worksheet shape is converted to a MetaDraw picture positioned from the anchor
        /// cell's edges. The outer catch ends the loop at the first failure, and pictures already
        /// added stay in place.
        /// </summary>
        private void addXLSImagesToMD(MetaDraw.MetaDraw md, SpreadsheetControl sc, double[] rx, double[] ry)
        {
            try
            {
                foreach (Picture pic in sc.ActiveWorksheet.Shapes)
                {
                    // The anchor cell's left and top edge from rx and ry are added to the
                    // picture's offset inside that cell.
                    double x = rx[pic.TopLeftCell.ColumnIndex] + (pic.OffsetX);
                    double y = ry[pic.TopLeftCell.RowIndex] + (pic.OffsetY);
                    // Size and position are both converted to twips, and the position is added to
                    // the size, so width and height become the right and bottom coordinates that
                    // AddObject takes. For x = 1 inch and width = 0.5, the result runs from 1440
                    // to 2160.
                    double height = pic.Height * twips;
                    double width = pic.Width * twips;
                    height += Convert.ToInt32(y * twips);
                    width += Convert.ToInt32(x * twips);
                    // The native bitmap and white are passed through Transparent2Color, and the
                    // returned image is what gets loaded into MetaDraw.
                    Image preResetbmp = FileHandlingFunctions.Transparent2Color((Bitmap)pic.Image.NativeImage, Color.White);
                    md.LoadPicture(preResetbmp, PictureSource.psDirect);
                    md.AddObject(MetaDraw.ObjectTypes.otPicture, Convert.ToInt32(x * twips), Convert.ToInt32(y * twips), Convert.ToInt32(width), Convert.ToInt32(height));
                    // The raw values are kept as tags in inches, so addMDImagesToXLS can place the
                    // picture again without converting back from twips.
                    md.set_ObjTags("TABLE_IMG", true);
                    int docRow = pic.TopLeftCell.RowIndex;
                    int docColumn = pic.TopLeftCell.ColumnIndex;
                    md.set_ObjTags("row", docRow);
                    md.set_ObjTags("col", docColumn);
                    md.set_ObjTags("x", x);
                    md.set_ObjTags("y", y);
                    md.set_ObjTags("ofx", pic.OffsetX);
                    md.set_ObjTags("ofy", pic.OffsetY);
                    md.set_ObjTags("w", pic.Width);
                    md.set_ObjTags("h", pic.Height);
                    try
                    {
                        if (!string.IsNullOrEmpty(pic.Name))
                        {
                            // The name is expected in the form "type,name!variable", as written by
                            // addMDImagesToXLS. The part after '!' with underscores turned back
                            // into spaces becomes DOCVARIABLE. A name without '!' throws in the
                            // inner try and only skips these tags.
                            string[] ss = pic.Name.Split('!');
                            string schOwnerType = "PRJ";
                            string schOwnerName = "Project";
                            string docVariable = ss[1].Replace('_', ' ');
                            if (!string.IsNullOrEmpty(schOwnerType))
                            {
                                md.set_ObjTags("OWNERTYPE", schOwnerType);
                                md.set_ObjTags("OWNERNAME", schOwnerName);
                                md.set_ObjTags("DOCVARIABLE", docVariable);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        private void addMDImagesToXLS(MetaDraw.MetaDraw md, SpreadsheetControl sc)
        {
            try
            {
                // ftFindAll starts the search and ftFindNext moves on, with each match made
                // Current. The loop ends when the search leaves Current at or below Valid.
                md.FindObjectTags("TABLE_IMG", "", MetaDraw.FindTagsFlags.ftNameMatch | MetaDraw.FindTagsFlags.ftFindAll);
                while (md.Current > ObjHandle.Valid)
                {
                    // These casts expect the double values stored by addXLSImagesToMD. A tag of
                    // another type throws, and the outer catch ends the loop.
                    double x = (double)md.get_ObjTags("x");
                    double y = (double)md.get_ObjTags("y");
                    double offsetX = (double)md.get_ObjTags("ofx");
                    double offsetY = (double)md.get_ObjTags("ofy");
                    double w = (double)md.get_ObjTags("w");
                    double h = (double)md.get_ObjTags("h");
                    if (md.get_ObjTags("OWNERTYPE") != null)
                    {
                        string ot = md.get_ObjTags("OWNERTYPE").ToString();
                        string on = md.get_ObjTags("OWNERNAME").ToString();
                        string dv = md.get_ObjTags("DOCVARIABLE").ToString();
                        // Builds "type,name!variable" with spaces changed to underscores. This is
                        // the picture-name form that updateXlsImages and addXLSImagesToMD split
                        // apart.
                        string s = ot + "," + on.Replace(' ', '_') + "!" + dv.Replace(' ', '_');
                        Image newPic = md.PictureClip.Image;
                        // Tagged pictures are anchored at the spreadsheet's selected cell.
                        // Untagged ones are placed at the stored x and y.
                        Picture pic = sc.ActiveWorksheet.Pictures.AddPicture(newPic, sc.SelectedCell);
                        pic.Name = s;
                    }
                    else
                    {
                        Image newPic = md.PictureClip.Image;
                        sc.ActiveWorksheet.Pictures.AddPicture(newPic, (float)x, (float)y);
                    }
                    md.FindObjectTags("TABLE_IMG", "", MetaDraw.FindTagsFlags.ftNameMatch | MetaDraw.FindTagsFlags.ftFindNext);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Method to convert cell coordinates in Worksheet to MetaDraw coordinates
        /// </summary>
        /// <param name="ws">Worksheet cell cordinates</param>
        /// <param name="col">Column of the cell</param>
        /// <param name="row">Row of the cell</param>
        /// <returns>MetaDraw cell coordinates</returns>
        public PointF GetXLSCellCoordinates(Worksheet ws, int col, int row)
        {
            try
            {
                // Sums the widths of columns 0 to col and the heights of rows 0 to row, so the
                // point is the far corner of the cell. With widths 1.0 and 0.5, col = 1 gives X =
                // 1.5 in the worksheet's units.
                PointF r = new PointF();
                for (int c = 1; c <= col + 1; c++)
                    r.X += (float)(ws.Cells[0, c - 1].ColumnWidth);
                for (int c = 1; c <= row + 1; c++)
                    r.Y += (float)(ws.Cells[c - 1, 0].RowHeight);
                return r;
            }
            catch
            {
                // On failure the origin (0, 0) is returned.
                return new PointF();
            }
        }
        #region xls
        /// <summary>
        /// Method to get whole Document in a string
        /// </summary>
        /// <param name="document">Document object</param>
        /// <returns>Document in a string</returns>
        public string getXLSData(IWorkbook document)
        {
            try
            {
                // The workbook is saved to a fixed temp file and returned as Base64 text, which
                // keeps every byte. setXLSData reads it back through the same path.
                string tempFullname = Path.Combine(Path.GetTempPath(), "temp.XLSX");
                // The same temp file name is used on every call, so each save overwrites the last
                // one.
                document.SaveDocument(tempFullname);
                byte[] bytes = File.ReadAllBytes(tempFullname);
                return Convert.ToBase64String(bytes);
            }
            catch
            {
                // On failure an empty string is returned, and that empty string is what gets
                // stored in the XLSDATA tag.
                return "";
            }
        }

        /// <summary>
        /// Method to insert the whole document in a string
        /// </summary>
        /// <param name="document">Document object</param>
        /// <param name="xlsData">Document in string</param>
        public void setXLSData(IWorkbook document, string xlsData)
        {
            try
            {
                string tempFullname = Path.Combine(Path.GetTempPath(), "temp.XLSX");
                // A workbook stored before as Encoding.Default text starts with the zip mark "PK"
                // (Base64 text starts "UEsD") and is read back as before.
                byte[] sbytes = xlsData.StartsWith("PK") ? Encoding.Default.GetBytes(xlsData) : Convert.FromBase64String(xlsData);
                // The decoded bytes are written to the shared temp file and then loaded from it,
                // replacing the document's current content.
                File.WriteAllBytes(tempFullname, sbytes);
                document.LoadDocument(tempFullname);
                updateXlsImages(document);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Method to update images inside an XLS Document
        /// </summary>
        /// <param name="document">Document object</param>
        private void updateXlsImages(IWorkbook document)
        {
            try
            {
                // Only the first worksheet is checked for pictures.
                var ws = document.Worksheets[0];
                List<Picture> pics = new List<Picture>();
                // The count is taken before the loop, so pictures added inside the loop are not
                // visited again.
                int numShapes = ws.Pictures.Count;
                for (int k = 0; k < numShapes; k++)
                {
                    Picture pic = ws.Pictures[k];
                    if (!string.IsNullOrEmpty(pic.Name))
                    {
                        // Names must have the form "type,name!variable". Underscores in the
                        // variable become spaces, and the upper-cased variable selects a project
                        // custom property whose bytes become the new image.
                        string[] ss = pic.Name.Split(',');
                        pics.Add(pic);
                        string sOwnerType = ss[0];
                        string[] ss2 = ss[1].Split('!');
                        string sOwnerName = ss2[0];
                        string sDocVariable = ss2[1].Replace('_', ' ');
                        Image newPic = FileHandlingFunctions.ByteArrayToImage(TubeProUI.Globals.Project.BaseProperties.CustomProperties[sDocVariable.ToUpper()].BValue);
                        // The replacement copies the original's anchor cell, position, size and
                        // name, so it keeps being refreshed on later loads.
                        Picture pic2 = ws.Pictures.AddPicture(newPic, pic.TopLeftCell);
                        pic2.Top = pic.Top;
                        pic2.Left = pic.Left;
                        pic2.Width = pic.Width;
                        pic2.Height = pic.Height;
                        pic2.Name = pic.Name;
                    }
                }
                // This deletes each original picture that was replaced.
                for (int k = 0; k < pics.Count; k++)
                {
                    // Originals are deleted only after the scan, so the collection being indexed
                    // does not change during the loop. If any exception occurs first, the catch
                    // skips this step and no original is removed.
                    pics[k].Delete();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
