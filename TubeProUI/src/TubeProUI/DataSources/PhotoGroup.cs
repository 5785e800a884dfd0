/*
 * Keeps a list of photos (index, caption, image, description, file name) and renders them as cards
 * of a DevExpress LayoutView for report pages or PDF. The constructor registers reserved settings:
 * hidden page setup values (margins, paper kind and size, orientation, saved layout XML) and
 * visible group, caption, description and photo options. GeneratePageImages and WritePdfFile both
 * bind dataTable to RenderControl through the main form's shared lvDetail view. They restore the
 * saved XML layout when there is one and otherwise build a layout with CreateDefaultView. Settings
 * are looked up in CustomProperties by their upper-cased name.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;

using DevExpress.XtraPrintingLinks;
using GUI;
using RENREDOR.Classes.Static;
using RENREDOR.Classes.Objects.Static;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.Utils;
using RENREDOR.Classes.Objects;
using DevExpress.XtraGrid.Columns;

namespace TubeProUI.DataSources
{
    public class PhotoGroup : RENREDOR.Classes.Objects.DataSource
    {
        public override string Type { get { return "PhotoGroup"; } }
      
        public PhotoGroup(Project p)
        {
            _project = p;
            CustomProperty custProp;

            custProp = BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
            custProp.Reserved = true;
            // Holds the saved LayoutView layout as XML; when it is empty, rendering falls back to
            // CreateDefaultView.
            CustomProperty xmlLayout = BaseProperties.AddCustomProperty("XMLLayout", CustomProperty.PropertyType.Text);
            xmlLayout.Reserved = true;
            xmlLayout.Hidden = true;

            // Only the exact text "Yes" switches rendering to landscape.
            CustomProperty pageLandscape = BaseProperties.AddCustomProperty("Page Landscape", CustomProperty.PropertyType.Text);
            pageLandscape.Reserved = true;
            pageLandscape.Value = "No";
            pageLandscape.Hidden = true;
           
            // The mgl, mgr, mgt and mgb values become the left, right, top and bottom page
            // margins, multiplied by 100 because margins are counted in hundredths of an inch;
            // e.g. 0.5 becomes 50.
            CustomProperty mgl = BaseProperties.AddCustomProperty("mgl", CustomProperty.PropertyType.Number);
            mgl.Hidden = true;
            mgl.Reserved = true;
            mgl.Value = "0";
            CustomProperty mgr = BaseProperties.AddCustomProperty("mgr", CustomProperty.PropertyType.Number);
            mgr.Hidden = true;
            mgr.Reserved = true;
            mgr.Value = "0";
            CustomProperty mgt = BaseProperties.AddCustomProperty("mgt", CustomProperty.PropertyType.Number);
            mgt.Hidden = true;
            mgt.Reserved = true;
            mgt.Value = "0";
            CustomProperty mgb = BaseProperties.AddCustomProperty("mgb", CustomProperty.PropertyType.Number);
            mgb.Hidden = true;
            mgb.Reserved = true;
            mgb.Value = "0";
            // Stored as the integer of the PaperKind enum and cast back when rendering. paperWidth
            // and paperHeight are used only when that kind is Custom, times 100, so 8.5 × 11
            // becomes 850 × 1100.
            CustomProperty paperKind = BaseProperties.AddCustomProperty("PaperKind", CustomProperty.PropertyType.Number);
            paperKind.Hidden = true;
            paperKind.Reserved = true;
            paperKind.Value = Convert.ToInt32(System.Drawing.Printing.PaperKind.Letter).ToString();
            CustomProperty paperWidth = BaseProperties.AddCustomProperty("paperWidth", CustomProperty.PropertyType.Number);
            paperWidth.Hidden = true;
            paperWidth.Reserved = true;
            paperWidth.Value = "8.5";
            CustomProperty paperHeight = BaseProperties.AddCustomProperty("paperHeight", CustomProperty.PropertyType.Number);
            paperHeight.Hidden = true;
            paperHeight.Reserved = true;
            paperHeight.Value = "11";

            custProp = BaseProperties.AddCustomProperty("Page Properties", CustomProperty.PropertyType.Category);
            custProp.Reserved = true;

            // Read back through IValue and multiplied by 100 by the render methods, so the default
            // 7 gives a 700-wide card minimum and 600-wide fields in CreateDefaultView.
            custProp = BaseProperties.AddCustomProperty("Group Width (inches)", CustomProperty.PropertyType.Number);
            custProp.Reserved = true;
            custProp.DValue = 7.0;
           

            custProp = BaseProperties.AddCustomProperty("Show Group Border", CustomProperty.PropertyType.YesNo);
            custProp.Reserved = true;
            custProp.BoolValue = true;


            // The default view takes its alignment from Photo Alignment and applies it to all
            // three fields.
            custProp = BaseProperties.AddCustomProperty("Caption Alignment", CustomProperty.PropertyType.List);
            custProp.Reserved = true;
            custProp.ListValues = "Left;Center;Right";
            custProp.Value = "Center";

            custProp = BaseProperties.AddCustomProperty("Caption Font", CustomProperty.PropertyType.Font);
            custProp.Reserved = true;
            custProp.Font = new Font("Calibri", 12, FontStyle.Bold);

            
            custProp = BaseProperties.AddCustomProperty("Description Alignment", CustomProperty.PropertyType.List);
            custProp.Reserved = true;
            custProp.ListValues = "Left;Center;Right";
            custProp.Value = "Center";

            custProp = BaseProperties.AddCustomProperty("Description Font", CustomProperty.PropertyType.Font);
            custProp.Reserved = true;
            custProp.Font = new Font("Calibri", (float)9.25);

           
            custProp = BaseProperties.AddCustomProperty("Photo Alignment", CustomProperty.PropertyType.List);
            custProp.Reserved = true;
            custProp.ListValues = "Left;Center;Right";
            custProp.Value = "Center";


            // Copied onto the Photo column's MaxWidth and MaxHeight when InitializeTable creates
            // it.
            custProp = BaseProperties.AddCustomProperty("Photo Max Width", CustomProperty.PropertyType.Number);
            custProp.Reserved = true;
            custProp.IValue = 800;

            custProp = BaseProperties.AddCustomProperty("Photo Max Height", CustomProperty.PropertyType.Number);
            custProp.Reserved = true;
            custProp.IValue = 800;
            
            SetupView();

            BaseProperties.Owner = this;
        }
     
        public void InitializeTable()
        {
           
            // Column positions 0 to 4 fix the table order. These names are the keys used by the
            // Photo... properties below and by the AddField calls in CreateDefaultView.
            InsertColumn("Index", 0, CustomProperty.PropertyType.AutoIncNumber);
            InsertColumn("Caption", 1, CustomProperty.PropertyType.Text);
            CustomProperty photoColumn = InsertColumn("Photo", 2, CustomProperty.PropertyType.Image);
            // The limits are taken from the settings as they stand when the column is made.
            photoColumn.MaxWidth = BaseProperties.CustomProperties["Photo Max Width".ToUpper()].IValue;
            photoColumn.MaxHeight = BaseProperties.CustomProperties["Photo Max Height".ToUpper()].IValue;
            InsertColumn("Description", 3, CustomProperty.PropertyType.Text);
            InsertColumn("Filename", 4, CustomProperty.PropertyType.Filename);  
        }

        public int PhotoIndex
        {
            // Convert.ToInt32 gives 0 for a null string and throws FormatException on non-numeric
            // text.
            get { return Convert.ToInt32(GetColumnValue("Index")); }
            set { SetColumnValue("Index", value); }
        }
        public string PhotoCaption
        {
            get { return GetColumnValue("Caption"); }
            set { SetColumnValue("Caption", value); }
        }
        public string PhotoDescription
        {
            get { return GetColumnValue("Description"); }
            set { SetColumnValue("Description", value); }
        }
        
        public string PhotoFileName
        {
            get { return GetColumnValue("Filename"); }
            set { SetColumnValue("Filename", value); }
        }
              
        public System.Drawing.Image PhotoImage
        {
            // The Photo column stores the image as a byte array, converted on each get and set.
            get { return FileHandlingFunctions.ByteArrayToImage(GetColumnValueB("Photo")); }
            set { SetColumnValue("Photo", FileHandlingFunctions.ImageToByteArray(value)); }
        }
        public override void GeneratePageImages(bool skipGraphics = false)
        {
            try
            {
                // Rendering is skipped while the cached page images are current and at least one
                // exists.
                if (!ReportImageUpToDate || PageImages.Count == 0)
                {
                    System.Drawing.Imaging.Metafile p = null;

                    // Old page images are released before new ones are made.
                    DisposePageImages();

                    PrintableComponentLink prtCompLink = new PrintableComponentLink();
                    prtCompLink.PrintingSystem = new PrintingSystem();

                    GridControl grdCtrl = RenderControl;
                    // lvDetail belongs to the main form and is shared, so each render resets its
                    // layout from this group's settings.
                    LayoutView lView = frmMain.self.lvDetail;
                    grdCtrl.MainView = lView;
         
                    string xml = BaseProperties.CustomProperty("XMLLayout",true).Value;

                    // The saved XML is written into a memory stream and rewound to position 0, so
                    // RestoreLayoutFromStream reads it from the start; FullLayout restores the
                    // whole layout.
                    if (!String.IsNullOrEmpty(xml))
                    {
                        using (MemoryStream xmlStream = new MemoryStream())
                        {

                        
                        StreamWriter sw = new StreamWriter(xmlStream);
                        try
                        {
                            sw.Write(xml);
                            sw.Flush();
                            xmlStream.Position = 0;
                            lView.RestoreLayoutFromStream(xmlStream, OptionsLayoutBase.FullLayout);
                        }
                        finally
                        {
                            sw.Dispose();
                        }
                    }
                    }
                    else
                    {
                        // Example: the default 7 inches gives a card minimum of 700 × 300, though
                        // CreateDefaultView then sets its own fixed 700 × 300.
                        int width = BaseProperties.CustomProperties["Group Width (inches)".ToUpper()].IValue * 100;
                        lView.CardMinSize = new Size(width, 300);
                        CreateDefaultView(lView);
                    }
                    // These are set after both branches, so card and view captions stay hidden
                    // whichever way the layout was set.
                    lView.OptionsView.ShowCardCaption = false; 
                    lView.OptionsView.ShowViewCaption = false; 
                    lView.OptionsPrint.PrintCardCaption = false; 

                    // The data table is bound only after the layout is set, and both the view and
                    // the grid are refreshed before the link takes the grid.
                    grdCtrl.DataSource = dataTable;
                    lView.RefreshData();
                    grdCtrl.RefreshDataSource();
                                         
                    prtCompLink.Component = grdCtrl;

                    // The loop below opens the pages by the names temp1.emf, temp2.emf and so on
                    // in the same temp folder.
                    string filename = Path.Combine(Path.GetTempPath(), "temp.emf");
                    ImageExportOptions opt = new ImageExportOptions();
                    
                    opt.PageBorderWidth = 0;

                    // Each margin value goes through sdbl, is multiplied by 100 and is truncated
                    // to an int; e.g. 0.25 gives 25.
                    prtCompLink.PrintingSystem.PageSettings.LeftMargin = (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["mgl".ToUpper()].Value)) * 100f);
                    prtCompLink.PrintingSystem.PageSettings.RightMargin = (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["mgr".ToUpper()].Value)) * 100f);
                    prtCompLink.PrintingSystem.PageSettings.TopMargin = (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["mgt".ToUpper()].Value)) * 100f);
                    prtCompLink.PrintingSystem.PageSettings.BottomMargin = (int)(Convert.ToSingle(HelperFunctions.sdbl(BaseProperties.CustomProperties["mgb".ToUpper()].Value)) * 100f);

                    prtCompLink.PrintingSystem.PageSettings.PaperKind = (PaperKind)Convert.ToInt32(BaseProperties.CustomProperties["PaperKind".ToUpper()].Value);
                    prtCompLink.PaperKind = prtCompLink.PrintingSystem.PageSettings.PaperKind;
                    // Only a Custom paper kind uses the stored width and height.
                    if (prtCompLink.PrintingSystem.PageSettings.PaperKind == PaperKind.Custom)
                    {
                        prtCompLink.CustomPaperSize = new Size((int)(Convert.ToSingle(BaseProperties.CustomProperties["paperWidth".ToUpper()].Value) * 100), (int)(Convert.ToSingle(BaseProperties.CustomProperties["paperHeight".ToUpper()].Value) * 100));
                    }

                    // The link's own margins are copied from the page settings so both agree.
                    prtCompLink.Margins.Left = prtCompLink.PrintingSystem.PageSettings.LeftMargin;
                    prtCompLink.Margins.Right = prtCompLink.PrintingSystem.PageSettings.RightMargin;
                    prtCompLink.Margins.Top = prtCompLink.PrintingSystem.PageSettings.TopMargin;
                    prtCompLink.Margins.Bottom = prtCompLink.PrintingSystem.PageSettings.BottomMargin;

                    // Any value other than "Yes" gives portrait, and prtCompLink.Landscape is set
                    // only in the Yes branch.
                    if (BaseProperties.CustomProperties["Page Landscape".ToUpper()].Value == "Yes")
                    {
                        prtCompLink.PrintingSystem.PageSettings.Landscape = true;
                        prtCompLink.Landscape = true;
                    }
                    else
                    {
                        prtCompLink.PrintingSystem.PageSettings.Landscape = false;
                    }
                    
                    opt.Format = System.Drawing.Imaging.ImageFormat.Wmf;
                    opt.ExportMode = ImageExportMode.DifferentFiles;
                    // The range caps the export at 1000 pages.
                    opt.PageRange = "1-1000";
                    prtCompLink.ExportToImage(filename, opt);

                    if (prtCompLink.PrintingSystem.PageCount > 0)
                    {
                        for (int i = 1; i <= prtCompLink.PrintingSystem.PageCount; i++)
                        {
                            filename = Path.Combine(Path.GetTempPath(), "temp" + i + ".emf");
                            // Each page file is loaded and cloned into the page image. The loaded
                            // metafile is then disposed before deletion, because GDI+ keeps a file
                            // open while an image made from it is alive.
                            p = new System.Drawing.Imaging.Metafile(filename);
                          
                            BaseObject.PageImage pi = new BaseObject.PageImage(i, this);
                            pi.Image = (System.Drawing.Imaging.Metafile)(p.Clone());
                            PageImages.Add(pi);

                            p.Dispose();

                            System.IO.File.Delete(filename);
                        }
                    }

                    // Both flags are set only after a full render. An exception skips them, so the
                    // next call tries again.
                    ReportImageWasUpdated = true;
                    ReportImageUpToDate = true;

                    prtCompLink.Dispose();
                }
             }
            catch { }
            }


        /// <summary>
        /// Writes the grid as a PDF into the writer: first the byte count as a 4-byte int, then
        /// that many bytes, so a reader takes the length first and then the PDF. The view is
        /// prepared much as in GeneratePageImages, except that the saved layout is restored with
        /// default options and columns are auto-populated. Any exception is swallowed and nothing
        /// further is written.
        /// </summary>
        public void WritePdfFile(BinaryWriter t)
        {
            try
            {


                GridControl grdCtrl = RenderControl;
                LayoutView lView = frmMain.self.lvDetail;
                lView.OptionsBehavior.AutoPopulateColumns = true;
                grdCtrl.MainView = lView;
             
                string xml = BaseProperties.CustomProperty("XMLLayout", true).Value;

                if (!String.IsNullOrEmpty(xml))
                {
                    using (MemoryStream xmlStream = new MemoryStream())
                    {

                    
                    StreamWriter sw = new StreamWriter(xmlStream);
                    try
                    {
                        sw.Write(xml);
                        sw.Flush();
                        xmlStream.Position = 0;
                        lView.RestoreLayoutFromStream(xmlStream);
                    }
                    finally
                    {
                        sw.Dispose();
                    }
                }
                }
                else
                {

                    int width = BaseProperties.CustomProperties["Group Width (inches)".ToUpper()].IValue * 100;
                    lView.CardMinSize = new Size(width, 300);

                    CreateDefaultView(lView);
                }

                lView.OptionsView.ShowCardCaption = false; 
                lView.OptionsView.ShowViewCaption = false; 
                lView.OptionsPrint.PrintCardCaption = false; 

                lView.RefreshData();

                grdCtrl.DataSource = dataTable;
                MemoryStream ms = new MemoryStream();
                grdCtrl.ExportToPdf(ms);
                ms.Position = 0;
                byte[] tmpBuff = ms.ToArray();
                t.Write(tmpBuff.Length);
                t.Write(tmpBuff);

              
            }
            catch { }
        }

        /// <summary>
        /// Builds one card of Caption, Photo and Description fields with no labels, transparent
        /// backgrounds and the configured fonts. All three fields use the alignment from Photo
        /// Alignment, or Near when that value is none of Left, Right or Center.
        /// </summary>
        public void CreateDefaultView(LayoutView lView)
        {
            DevExpress.Utils.HorzAlignment hAlign = DevExpress.Utils.HorzAlignment.Near;
            switch (BaseProperties.CustomProperties["Photo Alignment".ToUpper()].Value)
            {
                case "Left":
                    hAlign = DevExpress.Utils.HorzAlignment.Near;
                    break;
                case "Right":
                    hAlign = DevExpress.Utils.HorzAlignment.Far;
                    break;
                case "Center":
                    hAlign = DevExpress.Utils.HorzAlignment.Center;
                    break;
            }
            lView.OptionsBehavior.ScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;


            // The view is shared by every render, so the last card's columns are cleared first.
            lView.Columns.Clear();
            LayoutViewColumn colCaption = lView.Columns.AddField("Caption");
            LayoutViewColumn colPhoto = lView.Columns.AddField("Photo");
            LayoutViewColumn colDescription = lView.Columns.AddField("Description");
            LayoutViewField fieldCaption = colCaption.LayoutViewField;
            LayoutViewField fieldPhoto = colPhoto.LayoutViewField;
            LayoutViewField fieldDescription = colDescription.LayoutViewField;

            // The key is already upper case, matching the ToUpper lookups elsewhere. Fields are
            // one inch narrower than the group; e.g. 7 gives (7 - 1) × 100 = 600.
            int width = ((BaseProperties.CustomProperties["GROUP WIDTH (INCHES)"].IValue-1) * 100);

            lView.OptionsView.ShowCardCaption = false; 
            lView.OptionsView.ShowViewCaption = false; 
            lView.OptionsPrint.PrintCardCaption = false; 
            
            colCaption.Visible = true;
            colCaption.AppearanceHeader.TextOptions.HAlignment = hAlign;
            colCaption.AppearanceCell.TextOptions.HAlignment = hAlign;
            colCaption.LayoutViewField.Width = width;

            colPhoto.Visible = true;
            colPhoto.AppearanceCell.TextOptions.HAlignment = hAlign;
            colPhoto.AppearanceHeader.TextOptions.HAlignment = hAlign ;
            colPhoto.LayoutViewField.Width = width;
            colPhoto.LayoutViewField.MinSize = new Size(width, 100);

            colDescription.Visible = true;
            colDescription.AppearanceCell.TextOptions.HAlignment = hAlign;
            colDescription.AppearanceHeader.TextOptions.HAlignment = hAlign;            
            colDescription.LayoutViewField.Width = width;


            // Squeeze shrinks larger images to fit the field but shows smaller ones at their own
            // size.
            DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit item = lView.GridControl.RepositoryItems.Add("PictureEdit") as DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit;
            item.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            colPhoto.ColumnEdit = item;

            // AutoHeight lets the description field grow with its text.
            DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit descItem = lView.GridControl.RepositoryItems.Add("MemoEdit") as DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit;
            descItem.AutoHeight = true;
            colDescription.ColumnEdit = descItem;

            colCaption.OptionsColumn.ShowCaption = false;
            colDescription.OptionsColumn.ShowCaption = false;
            colPhoto.OptionsColumn.ShowCaption = false;

            fieldCaption.TextVisible = false;
            fieldPhoto.TextVisible = false;
            fieldDescription.TextVisible = false;

            colPhoto.OptionsColumn.AllowSize = true;

            colCaption.AppearanceHeader.BackColor = Color.Transparent;
            colPhoto.AppearanceHeader.BackColor = Color.Transparent;
            colDescription.AppearanceHeader.BackColor = Color.Transparent;

            colCaption.AppearanceCell.BackColor = Color.Transparent;
            colPhoto.AppearanceCell.BackColor = Color.Transparent;
            colDescription.AppearanceCell.BackColor = Color.Transparent;

            fieldCaption.AppearanceItemCaption.BackColor = Color.Transparent;
            fieldPhoto.AppearanceItemCaption.BackColor = Color.Transparent;
            fieldDescription.AppearanceItemCaption.BackColor = Color.Transparent;

            colCaption.AppearanceHeader.Font = BaseProperties.CustomProperties["Caption Font".ToUpper()].Font;
            colCaption.AppearanceCell.Font = BaseProperties.CustomProperties["Caption Font".ToUpper()].Font;

            colDescription.AppearanceHeader.Font = BaseProperties.CustomProperties["Description Font".ToUpper()].Font;
            colDescription.AppearanceCell.Font = BaseProperties.CustomProperties["Description Font".ToUpper()].Font;

            // This fixed minimum replaces any CardMinSize set on the view before the call.
            lView.CardMinSize = new Size(700, 300);
            
        }
      
        /// <summary>
        /// Sets the caption font each time the item is drawn, creating a new 14-point bold Calibri
        /// font on every call.
        /// </summary>
        private void fieldCapt_CustomDraw(object sender, DevExpress.XtraLayout.ItemCustomDrawEventArgs e)
        {
            e.Item.PaintAppearanceItemCaption.Font = new Font("Calibri", 14, FontStyle.Bold);
        }
      

    }
}
