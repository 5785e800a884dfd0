/*
 * Builds the tile template of a DevExpress TileView in one of two ways. GenerateTileView uses a
 * fixed photo layout taken from a photo group's visible custom properties. createTile reads an XML
 * tile description that sets tile size, column count, alignment and a list of positioned elements,
 * and passes each element to addElement. Every element binds to a grid column by name and is
 * appended to tv.TileTemplate, so repeated calls add to the existing template rather than replace
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraEditors;
using TubeProUI.DataSources;
using GUI;


namespace TubeProUI.DocumentObjects.Reporting
{
    public class PhotoTiles
    {
        /// <summary>
        /// Lays out each tile at 600x500. Images are 400x300 at (0,20), the first text sits at the
        /// top left in bold Arial 10, and later texts stack below the image area. Properties are
        /// visited in index order, and hidden ones are skipped entirely.
        /// </summary>
        public void GenerateTileView( TileView tv, PhotoGroup pg )
        {
            // Counts the text elements placed so far. Image properties and hidden properties do
            // not advance it, so only text order decides each text's position.
            int first = 0;

            tv.OptionsTiles.ItemSize = new Size(600, 500);
            tv.OptionsTiles.ItemBorderVisibility = TileItemBorderVisibility.Never;
            tv.Appearance.ItemNormal.BorderColor = Color.Transparent;

            foreach (KeyValuePair<string, CustomProperty> prop in pg.dataStructure.DataProperties.CustomPropertiesSortedByIndex())
            {
                if (prop.Value.Visible)
                {
                    TileViewItemElement element = new TileViewItemElement();
                    element.Column = tv.Columns[prop.Value.Name];
                    element.ImageAlignment = TileItemContentAlignment.Manual;
                    element.ImageScaleMode = TileItemImageScaleMode.ZoomInside;
                    element.ImageSize = new Size(400, 300);
                    element.ImageBorder = TileItemElementImageBorderMode.None;

                    if (prop.Value.Type != CustomProperty.PropertyType.Image)
                    {
                        if (first < 1)
                        {
                            element.TextAlignment = TileItemContentAlignment.TopLeft;
                            element.TextLocation = new Point(0, 0);
                            element.Appearance.Normal.Font = new Font("Arial", 10.0f, FontStyle.Bold);
                        }
                        else
                        {
                            element.TextAlignment = TileItemContentAlignment.TopLeft;
                            // Later texts start below the image and are 15 pixels apart. The
                            // second text lands at y=320 and the third at y=335.
                            element.TextLocation = new Point(0, 320 + (15 * (first - 1)));
                        } 
                        first++;
                    }
                    else
                        element.ImageLocation = new Point(0, 20);

                    tv.TileTemplate.Add(element);
                }
            }
        } 
        /// <summary>
        /// Expects a root Tile node with Width, Height, NumCols, Alignment and an Elements list.
        /// Each Element carries Type, X, Y, R, B and Text, plus font nodes when Type is TEXT.
        /// </summary>
        private void createTile( TileView tv, string xmlTileString)
        {
            // Any missing node or failed conversion throws here, and the exception is swallowed.
            // Settings and elements already applied stay on the view, and the remaining elements
            // are not processed.
            try
            {

                float width = 5;
                float height = 4;
                int cols = 1;
                if (xmlTileString != "" || xmlTileString == null)
                {
                    XmlDocument docTile = new XmlDocument();
                    // Clearing the resolver stops LoadXml from fetching external DTDs or entities
                    // referenced by the string.
                    docTile.XmlResolver = null;
                    docTile.LoadXml(xmlTileString);
                    XmlNode NTiles = docTile.SelectSingleNode("Tile");
                    width = Convert.ToSingle(NTiles.SelectSingleNode("Width").InnerText);
                    height = Convert.ToSingle(NTiles.SelectSingleNode("Height").InnerText);
                    cols = Convert.ToInt32(NTiles.SelectSingleNode("NumCols").InnerText);
                    // Only the exact text "Center" centers the content; any other value falls back
                    // to near alignment.
                    bool center = (NTiles.SelectSingleNode("Alignment").InnerText == "Center") ? true : false;

                    // Width and height are scaled by 96 to get pixels, so Width 5 and Height 4
                    // give a 480x384 tile.
                    tv.OptionsTiles.ItemSize = new Size((int)(width * 96), (int)(height * 96));
                    tv.OptionsTiles.ColumnCount = cols;
                    tv.OptionsTiles.ItemBorderVisibility = TileItemBorderVisibility.Never;
                    tv.Appearance.ItemNormal.BorderColor = Color.Transparent;

                    if (center)
                        tv.OptionsTiles.HorizontalContentAlignment = DevExpress.Utils.HorzAlignment.Center;
                    else
                        tv.OptionsTiles.HorizontalContentAlignment = DevExpress.Utils.HorzAlignment.Near;

                    XmlNode NElements = NTiles.SelectSingleNode("Elements");

                    foreach (XmlNode NElement in NElements.SelectNodes("Element"))
                    {
                        string type = NElement.SelectSingleNode("Type").InnerText;
                        // All four edges are divided by 15 before use, so an X of 1500 becomes 100
                        // pixels.
                        float x = Convert.ToSingle(NElement.SelectSingleNode("X").InnerText) / 15;
                        float y = Convert.ToSingle(NElement.SelectSingleNode("Y").InnerText) / 15;
                        float r = Convert.ToSingle(NElement.SelectSingleNode("R").InnerText) / 15;
                        float b = Convert.ToSingle(NElement.SelectSingleNode("B").InnerText) / 15;
                        string column = NElement.SelectSingleNode("Text").InnerText;
                        string fontName = "";
                        float fontSize = 0;
                        bool fontBold = false;
                        bool fontItalic = false;
                        bool fontUnderline = false;
                        string fontColor = "";

                        // Font values are read only for TEXT elements. Other types pass an empty
                        // name and size 0, which addElement ignores for non-text elements.
                        if (type == "TEXT")
                        {
                            fontName = NElement.SelectSingleNode("FontName").InnerText;
                            fontSize = Convert.ToSingle(NElement.SelectSingleNode("FontSize").InnerText);
                            fontBold = Convert.ToBoolean(NElement.SelectSingleNode("FontBold").InnerText);
                            fontItalic = Convert.ToBoolean(NElement.SelectSingleNode("FontItalic").InnerText);
                            fontUnderline = Convert.ToBoolean(NElement.SelectSingleNode("FontUnderline").InnerText);
                            fontColor = NElement.SelectSingleNode("FontColor").InnerText;
                        }
                        // Width and height come from the scaled right and bottom edges minus the
                        // left and top ones, truncated to int. For example, X=150 and R=1650 give
                        // x=10 and w=100.
                        addElement(tv, type, column, (int)x, (int)y, (int)(r - x), (int)(b - y), fontName, fontSize, fontBold, fontItalic, fontUnderline, fontColor);
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Builds one template element bound to the named column. A type other than TEXT or IMAGE
        /// still adds an element that has only the column binding.
        /// </summary>
        private void addElement(TileView tv, string type, string columnName, int x, int y, int w, int h, string fontName, float fontSize, bool fontBold, bool fontItalic, bool fontUnderline, string colorName)
        {
            TileViewItemElement element = new TileViewItemElement();
            element.Column = tv.Columns[columnName];
            if (type == "TEXT")
            {
                element.TextAlignment = TileItemContentAlignment.TopLeft;
                element.TextLocation = new Point(x, y);
                // Bold, italic and underline flags are combined with OR, so any mix of them is
                // allowed.
                FontStyle style = FontStyle.Regular;
                if (fontBold)
                    style |= FontStyle.Bold;
                if (fontItalic)
                    style |= FontStyle.Italic;
                if (fontUnderline)
                    style |= FontStyle.Underline;
                Font f = new Font(fontName, fontSize, style);
                element.Appearance.Normal.Font = f;
                // A value starting with lowercase "ff" is read as opaque hex, so "ff336699"
                // becomes "#336699". Any other value is treated as a color name.
                if (colorName.StartsWith("ff"))
                {
                    ColorConverter prov = new ColorConverter();
                    Color color = (Color)prov.ConvertFromString("#" + colorName.Substring(2));
                    element.Appearance.Normal.ForeColor = color;
                }
                else
                    element.Appearance.Normal.ForeColor = Color.FromName(colorName);


            }
            else if (type == "IMAGE")
            {
                // The image is scaled to fit inside the w by h box at the given location, keeping
                // its aspect ratio.
                element.ImageAlignment = TileItemContentAlignment.Manual;
                element.ImageScaleMode = TileItemImageScaleMode.ZoomInside;
                element.ImageLocation = new Point(x, y);
                element.ImageSize = new Size(w, h);
            }

            tv.TileTemplate.Add(element);
        } 
    }
}
