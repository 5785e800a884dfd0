/*
 * Renders a legend as a Windows metafile image: a header row with description, symbol and quantity
 * captions, then one row per counter or macro item showing its caption, symbol picture and value.
 * GetImage can first hide items whose count is zero or whose macro value is empty, and later puts
 * the saved flags back by index. It then hands a MetaDraw instance to drawVert (one column) or
 * drawHorz (several columns). Each draw method sets the shared column offsets lx1, lx2 and lx3
 * before calling insertCounterRow or insertMacroRow, which read them. It then saves the drawing as
 * WMF into memory and marks the legend's report image as updated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using RENREDOR.TubePro.Classes;

using WELRONEX.MetaDraw;
using RENREDOR.TubePro;
using Globals = TubeProUI.Globals;

namespace GUI.Reporting
{
    public class LegendReportGenerator
    {
        /// <summary>
        /// 1440 drawing units per inch. ColumnWidth, given in inches, is multiplied by this. For
        /// example, 2.5 inches gives 3600 units, plus 300 of margin, so a column is 3900 wide.
        /// </summary>
        private const float INCH = 1440;

        /// <summary>
        /// X offsets of the description, symbol and quantity columns. They are shared state: the
        /// draw methods set them for the current column, and the row inserters read them, so they
        /// must be set before any row is inserted.
        /// </summary>
        private int lx1 = 0; //description
        private int lx2 = 0; //symbol
        private int lx3 = 0; //qty

        /// <summary>
        /// Returns the legend image, or null if any step throws, since the catch swallows every
        /// exception.
        /// </summary>
        public System.Drawing.Image GetImage(Legend legend)
        {
            try
            {
                // Holds each item's VisibleInLegend flag in BaseItems order so the loop after
                // drawing can restore it by index. It stays empty when counted-only display is
                // off.
                List<Boolean> visible_save = new List<Boolean>();
                if (legend.DisplayCountedItemsOnly)
                {
                    foreach (Legend.BaseItem bi in legend.BaseItems)
                    {
                        visible_save.Add(bi.VisibleInLegend);
                        // A counter is shown only when its tube count converts to an integer above
                        // zero. For example, a count of 0 hides it and a count of 3 shows it.
                        if (bi.Item is Counter)
                        {
                            if (Convert.ToInt32(legend.GetTubeCounterValue(bi.Item.Name, false)) > 0)
                            {
                                bi.VisibleInLegend = true;
                            }
                            else
                            {
                                bi.VisibleInLegend = false;
                            }
                        }
                        else
                        {
                            // A non-counter item is shown only when its macro value is a non-empty
                            // string.
                            if (!string.IsNullOrEmpty(legend.GetMacroValue(bi.Item.Name)))
                            {
                                bi.VisibleInLegend = true;
                            }
                            else
                            {
                                bi.VisibleInLegend = false;
                            }
                        }
                    }
                }

                System.Drawing.Image rv = null;
                // The control's handle and graphics are created before any drawing call. The
                // returned image is built before the using block disposes md.
                using (WELRONEX.MetaDraw.MetaDraw md = new WELRONEX.MetaDraw.MetaDraw())
                {
                    md.CreateControl();
                    md.CreateGraphics();

                    if (legend.Vertical)
                    {
                        rv = this.drawVert(md, legend);
                    }
                    else
                    {
                        rv = this.drawHorz(md, legend);
                    }
                }

                //restore visible in legend status
                for (int i = 0; i < legend.BaseItems.Count && i < visible_save.Count; i++)
                {
                    // When counted-only display is off, visible_save is empty, so this loop
                    // changes nothing and the flags keep the values the draw method copied from
                    // Visible.
                    legend.BaseItems[i].VisibleInLegend = visible_save[i];
                }

                return rv;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Lays the items out in side-by-side columns. NumRows sets the column count, and each
        /// column has the same number of row slots.
        /// </summary>
        private System.Drawing.Image drawHorz(MetaDraw md, Legend legend)
        {
            //pixel height of an item
            int h = 250;

            float columnwidth = legend.ColumnWidth;

            //compute the # of items
            int num_items = 0;
            // Only classifying items count toward the layout size. Hidden classifying items are
            // still counted here.
            foreach (Legend.BaseItem bi in legend.BaseItems)
            {
                if (!bi.Item.NonClassifying)
                {
                    num_items++;
                }
            }

            //compute the # of columns from the number of rows
            int columns = (num_items - 1) / (legend.NumRows + 1) + 1; //round up integer division
            // Columns are the item count split into groups of NumRows + 1, rounded up. For
            // example, 10 items with NumRows 4 give 9 / 5 + 1 = 2 columns. With 0 items and
            // NumRows 0, the sum is -1 / 1 + 1 = 0, so this guard raises it to 1.
            if (columns == 0) { columns = 1; }
            // Rows per column are items divided by columns, rounded up so every item gets a row.
            // Example: 10 items over 2 columns give 5 rows, 13 over 3 give 5; 0 items give 0,
            // which is raised to 1.
            int rows = (int)Math.Ceiling(num_items / (double)columns);
            if (rows == 0) { rows = 1; }

            //start off with x offset at 0
            int x = 0;

            //compute the width of a column
            int w = (int)(columnwidth * INCH + 300);
            int H = h * rows + 900; // as drawVert: 900 for the header (rows start at 550) and margins

            //setup positions
            md.Clear();
            md.PicWidth = 0;
            md.OrigHeight = H;
            // The picture is one column width times the column count. For example, 2 columns of
            // 3900 give 7800.
            md.OrigWidth = w * columns;
            md.PicXSize = w * columns;
            md.PicYSize = H;
            md.PicWidth = w * columns;
            md.PicHeight = H;

            //draw a box
            md.Current = ObjHandle.Element;
            // The outer box covers the whole picture. The line style set next follows this box:
            // solid white in counted-only mode, clear otherwise.
            md.AddObject(ObjectTypes.otBox, 0, 0, w * columns, H);
            if (legend.DisplayCountedItemsOnly)
            {
                md.LineStyle = LineStyle.psSolid;
                md.LineColor = Color.White;
            }
            else
            {
                md.LineStyle = LineStyle.psClear;
                foreach (Legend.BaseItem bi in legend.BaseItems)
                {
                    // Outside counted-only mode, the legend filter comes straight from each item's
                    // Visible flag.
                    bi.VisibleInLegend = bi.Visible;
                }
            }

            // The header rule spans all columns (w * columns).
            md.AddObject(ObjectTypes.otLine, 150, 320, w * columns - 150, 320);

            // Index into BaseItems that runs on across columns, so each column resumes where the
            // previous one stopped.
            int index = 0;

            // The column offsets are shifted by x for each column. For example, with ColumnWidth 2
            // and w 3180, the second column has lx1 = 3180, lx2 = 3180 + 1440 and lx3 = 3180 +
            // 2304.
            for (int c = 0; c < columns; c++)
            {
                lx1 = x; //description
                lx2 = x + (int)(legend.ColumnWidth * INCH / 2.0); //symbol
                lx3 = x + (int)(legend.ColumnWidth * INCH * 0.80); //qty

                //headers
                md.Current = ObjHandle.Element;
                md.Current = ObjHandle.Text;
                mSetFont(md, legend);

                md.Current = ObjHandle.Element;
                md.AddObject(ObjectTypes.otText, 150 + lx1, 300, 150 + lx1, 300);
                md.Text = legend.DescriptionText;
                md.FontBold = true;
                md.set_ObjTags("HEAD_DESC_TEXT", true);

                md.AddObject(ObjectTypes.otText, 150 + lx2, 300, 150 + lx2, 300);
                md.Text = legend.SymbolText;
                md.FontBold = true;
                md.set_ObjTags("HEAD_SYMBOL_TEXT", true);

                md.AddObject(ObjectTypes.otText, 150 + lx3, 300, 150 + lx3, 300);
                md.Text = legend.QTYText;
                md.FontBold = true;
                md.set_ObjTags("HEAD_QTY_TEXT", true);

                // The first row's top is 550. Each row's text baseline sits 210 below its top,
                // under the header rule at 320.
                int y = h + 300;

                for (int r = 0; r < rows; r++)
                {
                    // Stops the column early once BaseItems runs out, which leaves the remaining
                    // slots empty.
                    if (index >= legend.BaseItems.Count)
                    {
                        break;
                    }

                    Legend.BaseItem bi = legend.BaseItems[index];
                    // Each column takes the next `rows` entries of BaseItems. Hidden or
                    // non-classifying entries use up a slot but leave no gap, because y only moves
                    // when a row is drawn.
                    if (bi.VisibleInLegend && !bi.Item.NonClassifying)
                    {
                        if (bi.Item is Counter)
                        {
                            this.insertCounterRow(md, y, legend, (Counter)bi.Item);
                        }
                        else
                        {
                            this.insertMacroRow(md, y, legend, (Macro)bi.Item);
                        }
                        y += h;
                    }
                    index++;
                }
                x += w;
            }

            md.Current = ObjHandle.Element;
            md.set_ObjTags("LEGEND", legend.Name);

            // The drawing is saved as WMF into memory. The stream is rewound so that Metafile
            // reads from its start.
            MemoryStream ms = new MemoryStream();
            md.SavePicture(ms, PictureSource.psClipboard, PictureType.ptWMF);
            ms.Position = 0;
            System.Drawing.Image reportimage = new System.Drawing.Imaging.Metafile(ms);
            ms.Dispose();

            // Both flags are set only after the image was built; an exception before this leaves
            // them unchanged.
            legend.ReportImageUpToDate = true;
            legend.ReportImageWasUpdated = true;

            return reportimage;
        }

        /// <summary>
        /// Lays every drawn item out in one column, so the picture height grows with the number of
        /// classifying items.
        /// </summary>
        private System.Drawing.Image drawVert(MetaDraw md, Legend legend)
        {
            //pixel height of an item
            int h = 250;

            //compute the # of items
            int num_items = 0;
            foreach (Legend.BaseItem bi in legend.BaseItems)
            {
                if (!bi.Item.NonClassifying)
                {
                    num_items++;
                }
            }

            //compute the width of a column
            int w = (int)(legend.ColumnWidth * INCH + 300);
            // Height is 250 per classifying item plus 900. For example, 4 items give 1900. Hidden
            // items still reserve space.
            int H = h * num_items + 900;

            //setup positions
            md.Clear();
            md.PicWidth = 0;
            md.OrigHeight = H;
            md.OrigWidth = w;
            md.PicXSize = w;
            md.PicYSize = H;
            md.PicWidth = w;
            md.PicHeight = H;

            // In one column the offsets are absolute. For example, ColumnWidth 2 puts the symbol
            // at 1440 and the quantity at 2304, each drawn 150 further right.
            lx1 = 0; //description
            lx2 = (int)(legend.ColumnWidth * INCH / 2.0); //symbol
            lx3 = (int)(legend.ColumnWidth * INCH * 0.80); //qty

            //draw a box
            md.Current = ObjHandle.Element;
            md.AddObject(ObjectTypes.otBox, 0, 0, w, H);
            if (legend.DisplayCountedItemsOnly)
            {
                md.LineStyle = LineStyle.psSolid;
                md.LineColor = Color.White;
            }
            else
            {
                md.LineStyle = LineStyle.psClear;
                foreach (Legend.BaseItem bi in legend.BaseItems)
                {
                    bi.VisibleInLegend = bi.Visible;
                }
            }

            md.AddObject(ObjectTypes.otLine, 150, 320, w - 150, 320);

            //headers
            md.Current = ObjHandle.Text;
            mSetFont(md, legend);

            md.Current = ObjHandle.Element;
            md.AddObject(ObjectTypes.otText, 150, 300, 150, 300);
            md.Text = legend.DescriptionText;
            md.FontBold = true;
            md.set_ObjTags("HEAD_DESC_TEXT", true);

            md.AddObject(ObjectTypes.otText, 150 + lx2, 300, 150 + lx2, 300);
            md.Text = legend.SymbolText;
            md.FontBold = true;
            md.set_ObjTags("HEAD_SYMBOL_TEXT", true);

            md.AddObject(ObjectTypes.otText, 150 + lx3, 300, 150 + lx3, 300);
            md.Text = legend.QTYText;
            md.FontBold = true;
            md.set_ObjTags("HEAD_QTY_TEXT", true);

            // Rows start at 400 here, and each drawn row moves down by h = 250.
            int row = h + 150;

            foreach (Legend.BaseItem bi in legend.BaseItems)
            {
                if (bi.VisibleInLegend && !bi.Item.NonClassifying)
                {
                    if (bi.Item is Counter)
                    {
                        this.insertCounterRow(md, row, legend, (Counter)bi.Item);
                    }
                    else
                    {
                        this.insertMacroRow(md, row, legend, (Macro)bi.Item);
                    }

                    //it means that the item has not been filtered out, print it in the legend

                    row += h;
                }
            }


            md.Current = ObjHandle.Element;
            md.set_ObjTags("LEGEND", legend.Name);

            MemoryStream ms = new MemoryStream();
            md.SavePicture(ms, PictureSource.psClipboard, PictureType.ptWMF);
            ms.Position = 0;
            System.Drawing.Image reportimage = new System.Drawing.Imaging.Metafile(ms);
            ms.Dispose();

            legend.ReportImageUpToDate = true;
            legend.ReportImageWasUpdated = true;

            return reportimage;
        }

        /// <summary>
        /// Adds one counter row whose top is t: caption text, an optional 200 by 200 symbol
        /// picture, and the count text. The tags go on the count text, because it is the last
        /// object added.
        /// </summary>
        private void insertCounterRow(MetaDraw md, int t, Legend legend, Counter counter)
        {
            md.AddObject(ObjectTypes.otText, 150 + lx1, t + 210, 150 + lx1, t + 210);
            md.TextVAlign = TextVAlign.AlignBottom;
            // An empty or null caption falls back to the counter's name.
            if (!string.IsNullOrEmpty(counter.Caption))
            {
                md.Text = counter.Caption;
            }
            else
            {
                md.Text = counter.Name;
            }
            mSetFont(md, legend);

            // The picture spans t + 10 to t + 210 vertically, matching the text baseline at t +
            // 210.
            if (counter.Symbol.Image != null)
            {
                md.LoadPicture(counter.Symbol.Image, PictureSource.psMem);
                //add the picture
                md.AddObject(ObjectTypes.otImage, 150 + lx2, t + 10, 150 + lx2 + 200, t + 210);
            }

            md.AddObject(ObjectTypes.otText, 150 + lx3, t + 210, 150 + lx3, t + 210);
            // The percentage is appended only when the INCLUDE % IN COUNT property exists and its
            // value is exactly "Yes". For example, a count of 12 at 40 percent reads "12 (40%)".
            if (legend.BaseProperties.CustomPropertyExists("Include % In Count".ToUpper()))
            {
                if (legend.BaseProperties.CustomProperties["Include % In Count".ToUpper()].Value == "Yes")
                {
                    md.Text = legend.GetTubeCounterValue(counter.Name, false).ToString() + " (" + legend.GetTubeCounterPercent(counter.Name) + "%)";
                }
                else
                {
                    md.Text = legend.GetTubeCounterValue(counter.Name, false).ToString();
                }
            }
            else
            {
                md.Text = legend.GetTubeCounterValue(counter.Name, false).ToString();
            }

            mSetFont(md, legend);
            md.TextColor = counter.TextColor;


            // These tags link the quantity text to the counter name and the legend name, so that
            // later code can find and refresh legend values.
            md.set_ObjTags("DOCVARIABLE", counter.Name);
            md.set_ObjTags("DATASOURCE", legend.Name);

            md.set_ObjTags("ISLEGEND", true); //allows us to update all legends only
            md.set_ObjTags("COUNTER", true);
            md.set_ObjTags("COUNTERTYPE", legend.BaseProperties.CustomProperty("Counter Type", true).Value);
        }

        /// <summary>
        /// Adds one macro row laid out like a counter row. The quantity text depends on the percent
        /// option, on the macro script and format, and on whether the legend's Counter Type is
        /// "Indications".
        /// </summary>
        private void insertMacroRow(MetaDraw md, int t, Legend legend, Macro macro)
        {
            md.AddObject(ObjectTypes.otText, 150 + lx1, t + 210, 150 + lx1, t + 210);

            if (!string.IsNullOrEmpty(macro.Caption))
            {
                md.Text = macro.Caption;
            }
            else
            {
                md.Text = macro.Name;
            }
            mSetFont(md, legend);

            if (macro.Symbol.Image != null)
            {
                md.LoadPicture(macro.Symbol.Image, PictureSource.psMem);
                //add the picture
                md.AddObject(ObjectTypes.otImage, 150 + lx2, t + 10, 150 + lx2 + 200, t + 210);
            }

            md.AddObject(ObjectTypes.otText, 150 + lx3, t + 210, 150 + lx3, t + 210);

            if (legend.BaseProperties.CustomPropertyExists("Include % In Count".ToUpper()))
            {
                if (legend.BaseProperties.CustomProperties["Include % In Count".ToUpper()].Value == "Yes")
                {
                    // A script that mentions LENGTH, in any case, gets a unit suffix instead of a
                    // percentage: "km" for the SI unit set and "mi" otherwise. For example, 5
                    // reads "5 km".
                    if (macro.Script.ToUpper().Contains("LENGTH"))
                    {
                        string length_text = "mls";
                        if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                        {
                            length_text = "km";
                        }
                        else
                        {
                            length_text = "mi";
                        }
                        md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString() + " " + length_text;
                    }
                    else
                    {
                        // A format string that already contains "%" gets no appended percentage.
                        if (macro.FormatString.Contains("%"))
                        {
                            md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString();
                        }
                        else
                        {
                            md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString() + " (" + legend.GetTubeCounterPercent(macro.Name) + "%)";
                        }
                    }
                }
                else
                {
                    md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString();
                }
            }
            else
            {
                md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString();
            }

            md.TextColor = macro.TextColor;

            // For "Indications" legends, the text set above is replaced.
            if (legend.BaseProperties.CustomProperty("Counter Type", true).Value == "Indications")
            {
                string macro_script = macro.Expression;

                // Only the exact expressions listed here show the tube count, with an optional
                // percentage. Every other expression, such as "Count", shows the macro value
                // instead.
                switch (macro_script)
                {
                    case "LEGEND_TUBECOUNT":
                    case "LEGEND_INSPECTED":
                    case "LEGEND INSPECTED":
                    case "TUBE COUNT":
                    case "TUBECOUNT":
                    case "TOTAL":
                    case "NUMBERINSPECTED":
                    case "NUMINSP":
                    case "COUNT":
                    case "INSPECTED":
                        {
                            if (legend.BaseProperties.CustomPropertyExists("Include % In Count".ToUpper()))
                            {
                                if (legend.BaseProperties.CustomProperties["Include % In Count".ToUpper()].Value == "Yes")
                                {
                                    md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString() + " (" + legend.GetTubeCounterPercent(macro.Name) + "%)";
                                }
                                else
                                {
                                    md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString();
                                }
                            }
                            else
                            {
                                md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString();
                            }
                        }
                        break;

                    default:
                        {
                            // GetMacroValue gives the text for non-count expressions, and no unit
                            // or percent is added.
                            md.Text = legend.GetMacroValue(macro.Name).ToString();
                        }
                        break;
                }
            }
            else
            {
                if (legend.BaseProperties.CustomPropertyExists("Include % In Count".ToUpper()))
                {
                    if (legend.BaseProperties.CustomProperties["Include % In Count".ToUpper()].Value == "Yes")
                    {
                        if (macro.Script.ToUpper().Contains("LENGTH"))
                        {
                            string length_text = "mls";
                            if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                            {
                                length_text = "km";
                            }
                            else
                            {
                                length_text = "mi";
                            }
                            md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString() + " " + length_text;
                        }
                        else
                        {
                            if (macro.FormatString.Contains("%"))
                            {
                                md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString();
                            }
                            else
                            {
                                md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString() + " (" + legend.GetTubeCounterPercent(macro.Name) + "%)";
                            }
                        }
                    }
                    else
                    {
                        md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString();
                    }
                }
                else
                {
                    md.Text = legend.GetTubeCounterValue(macro.Name, false).ToString();
                }
            }

            mSetFont(md, legend);

            md.set_ObjTags("DOCVARIABLE", macro.Name);
            md.set_ObjTags("DATASOURCE", legend.Name);

            md.set_ObjTags("ISLEGEND", true); //allows us to update all legends only
            md.set_ObjTags("MACRO", true);
            md.set_ObjTags("COUNTERTYPE", legend.BaseProperties.CustomProperty("Counter Type", true).Value);
        }

        /// <summary>
        /// Copies the legend font onto the current text object and centres it vertically. Any
        /// exception is swallowed, so text may keep its earlier font settings.
        /// </summary>
        private void mSetFont(MetaDraw md, Legend legend)
        {
            try
            {
                md.FontName = legend.Font.Name;
                md.FontSize = legend.Font.Size;
                md.FontBold = legend.Font.Bold;
                md.FontItalic = legend.Font.Italic;
                md.FontUnderline = legend.Font.Underline;
                md.TextVAlign = TextVAlign.AlignCenter;
            }
            catch
            {
            }
        }
    }
}
