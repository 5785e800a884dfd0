/*
 * Builds a legend from a text category file and provides a preset drawing surface and
 * colour-decoding helpers. LoadCategoryFile reads the file strictly line by line: a header whose
 * layout depends on the leading format number, then a fixed-size block per legend entry, then an
 * optional footer with two captions. Each entry becomes a counter whose filter condition, symbol
 * shape and colour come from its block. GetFillColor and GetKnownColor turn the file's colour
 * tokens into colours. The three Include flags decide which code-based entries are subtracted in
 * the "Total Tested" script, so they must be set before LoadCategoryFile runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WELRONEX.MetaDraw;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.Static;

namespace TmiFileImport
{
    public class Legend
    {
        /// <summary>
        /// When true, and an entry whose condition is exactly "[Code] ='PLG'" exists, that entry is
        /// subtracted in the "Total Tested" macro script; the next two flags do the same for OBS
        /// and for RST, RSTR and RES.
        /// </summary>
        public Boolean IncludePlgInTotal = true;
        public Boolean IncludeObsInTotal = true;
        public Boolean IncludeRstInTotal = true;
        private Dictionary<string, System.Drawing.Color> colors = 
    typeof(System.Drawing.Color).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)
    .ToDictionary(p => p.Name, p => (System.Drawing.Color)p.GetValue(null, null));

        /// <summary>
        /// Returns a new drawing surface with a 240 by 240 picture and original size, one line
        /// object from corner (0,0) to (240,240), and solid white fill with dash-dot-dot lines for
        /// what it draws later.
        /// </summary>
        public MetaDraw GetInitalizedMD()
        {
            MetaDraw md = new MetaDraw();
            md.CreateControl();

            md.CreateGraphics();

            md.PicWidth = 0;
            md.OrigHeight = 240;
            md.OrigWidth = 240;
            md.PicHeight = 240;
            md.PicWidth = 240;

            md.PicXSize = 240;
            md.PicYSize = 240;
            md.LineWidth = 1;

            md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_LINE, 0, 0, 240, 240);
            md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_SOLID;
            md.FillColor = System.Drawing.Color.White;
            md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_DASH_DOT_DOT;
            return md;
        }
        /// <summary>
        /// Any exception anywhere in the parse, such as a missing line or a non-numeric count, row
        /// or shape value, is caught by the outer handler and yields null rather than a partial
        /// legend.
        /// </summary>
        public GUI.Legend LoadCategoryFile(string fileName, TubeProUI.Project project)
        {
            try
            {
                GUI.Legend leg = new GUI.Legend(project);
                int itemCount = 0;
                leg.BaseProperties.CustomProperty("Data Source", true).Value = "[All Tubes In Project]";
                using (System.IO.TextReader tr = new System.IO.StreamReader(fileName, Encoding.Default, true))
                {
                    // The first line is a format number: values below 2 take the longer header,
                    // which carries font and column-width settings; anything else takes a
                    // five-line header with only rows, orientation and the item count.
                    if (Convert.ToDouble(tr.ReadLine()) < 2)
                    {
                        // Positions are fixed: each unnamed ReadLine skips a header line that this
                        // importer ignores, so none can be removed without shifting every later
                        // field.
                        string colWidth = tr.ReadLine().Trim();
                        string verticalT = tr.ReadLine().Trim();
                        tr.ReadLine().Trim();
                        string rows = tr.ReadLine().Trim();
                        tr.ReadLine().Trim();
                        tr.ReadLine().Trim();
                        tr.ReadLine().Trim();
                        string fontName = tr.ReadLine().Trim();
                        string fontSize = tr.ReadLine().Trim();
                        string bold = tr.ReadLine().Trim();
                        string italic = tr.ReadLine().Trim();
                        string underline = tr.ReadLine().Trim();
                        tr.ReadLine();
                        tr.ReadLine();
                        tr.ReadLine();
                        tr.ReadLine();
                    
                        // Makes the font size parse under the current culture; for example "8,25"
                        // becomes "8.25" on a "." culture and "8.25" becomes "8,25" on a ","
                        // culture.
                        if (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".")
                            fontSize = fontSize.Replace(",", ".");
                        else if (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
                            fontSize = fontSize.Replace(".", ",");

                        leg.NumRows = Convert.ToInt32(rows);
                        leg.ColumnWidth = Convert.ToSingle(HelperFunctions.sdbl(colWidth));
                        // Only the exact text "1" makes the legend vertical; any other value,
                        // including "true", leaves it horizontal.
                        leg.Vertical = verticalT == "1";
                        leg.Font = new System.Drawing.Font(fontName, Convert.ToSingle(fontSize));
                        // Each flag is compared with the exact text "True" after trimming, so
                        // "true" or "1" does not apply the style.
                        if (bold == "True")
                            leg.Font = new System.Drawing.Font(leg.Font, System.Drawing.FontStyle.Bold);
                        if (italic == "True")
                            leg.Font = new System.Drawing.Font(leg.Font, System.Drawing.FontStyle.Italic);
                        if (underline == "True")
                            leg.Font = new System.Drawing.Font(leg.Font, System.Drawing.FontStyle.Underline);
                        
                        // itemCount is the number of legend entries that follow. Each entry takes
                        // exactly 11 lines in the loop below, so a wrong count throws out every
                        // later read.
                        itemCount = Convert.ToInt32(tr.ReadLine());
                    }
                    else
                    {
                        // Short header: one ignored line, row count, orientation, another ignored
                        // line, then the item count.
                        tr.ReadLine();
                        string rows = tr.ReadLine();
                        string vert = tr.ReadLine();
                        tr.ReadLine();
                     
                        itemCount = Convert.ToInt32(tr.ReadLine());
                        leg.NumRows = Convert.ToInt32(rows);
                        leg.Vertical = vert.Trim() == "1";
                    }
                    List<Counter> originalItems = new List<Counter>();
                    List<GUI.Legend.BaseItem> legendItems = new List<GUI.Legend.BaseItem>();
                    GUI.Legend.BaseItem newItem = new GUI.Legend.BaseItem();
                    // Each pass consumes one entry block in this order: index, ignored, code,
                    // colour, description, minimum, maximum, symbol text, shape index, selector,
                    // ignored.
                    for (int i = 0; i < itemCount; i++)
                    {
                        newItem = new GUI.Legend.BaseItem();
                        string index = tr.ReadLine().Trim();
                        tr.ReadLine().Trim();
                        string code = tr.ReadLine().Trim();
                        // The colour token is decoded right away, and an unreadable token falls
                        // back to white instead of stopping the import.
                        System.Drawing.Color fillColor = GetFillColor(tr.ReadLine().Trim());
                        string desc = tr.ReadLine().Trim();
                        string minPer = tr.ReadLine().Trim();
                        string maxPer = tr.ReadLine().Trim();
                        string symbolText = tr.ReadLine().Trim();
                       
                        string shapeIndex = tr.ReadLine().Trim();
                        // The selector chooses how the condition is built: "2" filters by
                        // remaining wall, "1" by code alone, "0" by percent with or without a
                        // code; any other value leaves the condition unset.
                        string sIndex = tr.ReadLine().Trim(); 
                        tr.ReadLine().Trim();
                        Counter newCounter = new Counter();
                        newCounter.Name = desc;
                        newCounter.ReturnType = Counter.ReturnTypeConstants.COUNT;
                        
                        try
                        {
                            // A non-numeric index is ignored here, leaving the counter's default
                            // index, while the rest of the entry is still imported.
                            newCounter.Index = Convert.ToInt32(index);
                        }
                        catch
                        {
                        }
                        
                        if (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".")
                        {
                            minPer = minPer.Replace(",", ".");
                            maxPer = maxPer.Replace(",", ".");
                            
                        }
                        else if (System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
                        {
                            minPer = minPer.Replace(".", ",");
                            maxPer = maxPer.Replace(".", ",");
                           
                        }
                        // After the culture swap above, both bounds are forced back to a dot
                        // separator, so the bounds in a condition always use ".".
                        minPer = minPer.Replace(",", ".");
                        maxPer = maxPer.Replace(",", ".");

                        // Ranges are half-open, with the minimum included and the maximum
                        // excluded; for example, minimum "20" and maximum "40" give "[Remaining
                        // Wall] >= 20 And [Remaining Wall] < 40", so a reading of 40 falls into
                        // the next band.
                        if (sIndex == "2")
                            newCounter.Conditions = "[Remaining Wall] >= " + minPer + " And [Remaining Wall] < " + maxPer;
                        else if (sIndex == "1")
                            newCounter.Conditions = "[Code] ='" + code.Replace("\"", "") + "'";
                         else if (sIndex == "0")
                        {
                            if (code!= "")
                                newCounter.Conditions = "[Code] ='" + code + "' AND [Percent] >= " + minPer + " And [Percent] < " + maxPer;
                            else
                            {  
                                // With no code, the entry counts readings in the percent range
                                // whose code is not one of the listed codes, and the OR clause
                                // added next also takes in readings with a null or empty code.
                                newCounter.Conditions = "([Percent] >= " + minPer + " And [Percent] < " + maxPer +")  AND ([Code] <> 'NDD' AND [Code] <> 'NRI' AND [Code] <> 'G' AND [Code] <> '1')";
                                newCounter.Conditions += " OR ([Percent] >= " + minPer + " And [Percent] < " + maxPer + ")  AND ([Code] is Null Or [Code] =='')";
                            }
                        }
                        newCounter.Symbol = new GUI.Elements.Symbol();
                        // Shape indexes 0 to 10 map to shapes, with 9 and 10 both giving
                        // CrossInCircle; other numbers keep the symbol's default shape, while a
                        // non-numeric value throws and the whole load returns null.
                        switch (Convert.ToInt32(shapeIndex))
                        {
                            case 0:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.Circle;break;
                            case 1:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.Rectangle;break;
                            case 2:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.Triangle;break;
                            case 3:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.Cross;break;
                            case 4:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.VertHalfCircle;break;
                            case 5:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.HorzHalfCircle;break;
                            case 6:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.QuarterCircle;break;
                            case 7:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.DoubleQuarterCircle;break;
                            case 8:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.CircleInRectangle;break;
                            case 9:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.CrossInCircle;break;
                            case 10:newCounter.Symbol.Shape = GUI.Elements.Symbol.SymbolShape.CrossInCircle;break;
                        }
                        newCounter.Symbol.Text = symbolText;
                        newCounter.Symbol.Color = fillColor;
                        newCounter.Symbol.UpdateShape();

                        // The stored item is built from the counter's Duplicate, and its symbol is
                        // then set from the symbol's Duplicate after the shape, text and colour
                        // above are filled in.
                        newItem.Item = newCounter.Duplicate;
                        newItem.Item.Symbol.UpdateShape();
                        newItem.Legend = leg;
                        newItem.Item.Symbol = newCounter.Symbol.Duplicate;
                        legendItems.Add(newItem);
                    }
                    String tCount = "";
                    String inspected = "";
                    // The footer skips four lines and then reads the two captions; if the file
                    // ends early, ReadLine returns null and Trim throws, so the catch sets default
                    // captions for both.
                    try
                      {
                        tr.ReadLine().Trim();
                        tr.ReadLine().Trim();
                        tr.ReadLine().Trim();
                        tr.ReadLine().Trim();
                        tCount = tr.ReadLine().Trim();
                        inspected = tr.ReadLine().Trim();
                        tr.ReadLine();
                      }
                        catch
                          { tCount = "Tube Count"; inspected = "Total Tested"; }
                    // The total items are added to BaseItems before the category entries, so they
                    // come first in the legend; an empty caption leaves its total out.
                    newItem = new GUI.Legend.BaseItem();
                    if (tCount != "")
                    {
                        Macro count = new Macro();
                        count.Caption = tCount;
                        count.Script = "TUBECOUNT";
                        count.Name = "Tube Count";
                        newItem.Item = count.Duplicate;
                        newItem.Item.Symbol.UpdateShape();
                        newItem.Legend = leg;
                        leg.BaseItems.Add(newItem);
                    }
                    newItem = new GUI.Legend.BaseItem();
                    if (inspected != "")
                    {
                        Macro count = new Macro();
                        count.Caption = inspected;
                        // The script starts from the inspected count, and each enabled matching
                        // entry appends "-[Name]"; for example, a PLG entry named "Plugged" gives
                        // "[INSPECTED]-[Plugged]".
                        count.Script = "[INSPECTED]";
                        if (IncludePlgInTotal)
                            count.Script += this.getItemFromCode(legendItems, "PLG");
                        if (IncludeObsInTotal)
                            count.Script += this.getItemFromCode(legendItems, "OBS");
                        if (IncludeRstInTotal)
                        {
                            count.Script += this.getItemFromCode(legendItems, "RST");
                            count.Script += this.getItemFromCode(legendItems, "RSTR");
                            count.Script += this.getItemFromCode(legendItems, "RES");
                        }
                        count.Name = "Total Tested";
                        newItem.Item = count.Duplicate;
                        newItem.Item.Symbol.UpdateShape();
                        newItem.Legend = leg;
                        leg.BaseItems.Add(newItem);
                    }
                    leg.BaseItems.AddRange(legendItems);
                    try
                    {
                        foreach (Counter c in originalItems)
                        {   tr.ReadLine();
                        }
                    }
                    catch { }
                }
                leg.InitBaseProperties();
                leg.GeneratePageImages(false);
                return leg;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns "-[Name]" for the first item whose condition is exactly "[Code] ='code'", which
        /// only the selector "1" form produces, or "" when none matches or an item throws.
        /// </summary>
        private String getItemFromCode(List<GUI.Legend.BaseItem> items, String code)
        {
            try
            {
                foreach (GUI.Legend.BaseItem bi in items)
                    if (bi.Item.Conditions == "[Code] ='" + code + "'")
                        return "-[" + bi.Item.Name + "]";
                return "";
            }
            catch { return ""; }
        }
        /// <summary>
        /// Both the named tokens and the small numeric tokens are matched as exact, case-sensitive
        /// strings, and several pairs map to the same colour.
        /// </summary>
        private System.Drawing.Color GetFillColor(string colorName)
        {
            try
            { 
            switch (colorName)
            {
                case "clrblack":
                case "0": 
                case "1": return System.Drawing.Color.Black;
                case "clrwhite": return System.Drawing.Color.White;
                case "15":
                case "clryellow": return System.Drawing.Color.Yellow;
                case "clrgray":
                case "8": return System.Drawing.Color.Gray;
                case "4":
                case "clrdarkgray": return System.Drawing.Color.DarkGray;
                case "9":
                case "clrgreen": return System.Drawing.Color.Green;
                case "2":
                case "clrblue": return System.Drawing.Color.Blue;
                case "3":
                case "clrdarkblue": return System.Drawing.Color.DarkBlue;
                case "7":
                case "clrgold": return System.Drawing.Color.Gold;
                case "12":
                case "clrred": return System.Drawing.Color.Red;
                case "clrdarkred":
                case "6": return System.Drawing.Color.DarkRed;
                case "clrdarkgreen":
                case "5": return System.Drawing.Color.DarkGreen;
                case "clrturqouise":
                case "14": return System.Drawing.Color.Turquoise;
                case "clrteal":
                case "13": return System.Drawing.Color.Teal;
                case "11":
                case "clrpink": return System.Drawing.Color.Pink;
                case "10":
                case "clrlilac": return System.Drawing.Color.Purple;
                // Any other token is read as an integer colour value; a non-numeric or
                // out-of-range token throws and falls to the catch, which returns white.
                default: return GetKnownColor(Convert.ToInt32(colorName));
            }
        }catch{return System.Drawing.Color.White;}
        }
        public System.Drawing.Color GetKnownColor(int rgbVbLong)
        {
            // Bytes are taken in little-endian order, so the lowest byte is red, the next green
            // and the third blue, and the top byte is dropped; for example 255 gives red 255,
            // 65280 gives green 255, and 16711680 gives blue 255.
            byte[] bytes = BitConverter.GetBytes(rgbVbLong);
            if (!BitConverter.IsLittleEndian) Array.Reverse(bytes);
            byte  red = bytes[0];
            byte  green = bytes[1];
            byte  blue = bytes[2];

            return System.Drawing.Color.FromArgb(red,green,blue);
        }
    }
}
