/*
 * Presents a legend's counted results as a table image for reports. The table keeps its settings,
 * including the legend's name, as custom properties. The Legend property resolves that name
 * through the owning project on every read, so the project must know the legend under that name.
 * GeneratePageImages renders one page image through ResultTableReportGenerator.
 * ReportImageUpToDate reads stale whenever the legend's image is stale or no image exists. Copies
 * and file reads go through the property set, after which the legend is re-resolved and the image
 * rebuilt.
 */
using System.Drawing;
using System;
using System.Collections.Generic;

using TubeProUI;
using GUI.Reporting;

namespace GUI
{
    public class ResultTable : BaseObject 
    {
        #region Properties
        private Legend _legend;
        public Legend Legend
        {
            get
            {
                try
                {
                    // The getter does not use _legend; it looks the legend up by the stored
                    // "Legend" value, so any failed lookup returns null.
                    return _project.Legend(BaseProperties.CustomProperty("Legend").Value);
                }
                catch { return null; }
            }
            set
            {
                // Only the legend's name is stored. A missing "Legend" property or a null value is
                // swallowed.
                try { BaseProperties.CustomProperty("Legend").Value = value.Name; }
                catch { }
            }
        }

        private Project _project;
        #endregion

        public ResultTable(Project p, Legend l) 
        {            
            _project = p;
            BaseProperties.Owner = this;
            // InitBaseProperties then replaces BaseProperties, and the name kept is the one in its
            // own "Legend" entry.
            Legend = l;
            InitBaseProperties(l);
        }

        /// <summary>
        /// No properties are added here, so Legend is null and ReportImageUpToDate reads stale
        /// until InitBaseProperties or ReadFromFile supplies them.
        /// </summary>
        public ResultTable(Project p) 
        {
            _project = p;
            BaseProperties.Owner = this;            
        }

        private bool _ReportImageUpToDate = false;
        public override bool ReportImageUpToDate
        {
            get
            {
                try
                {
                    // A table is stale whenever its legend's image is stale or it has no image
                    // yet; a missing legend throws here and also reads as stale.
                    if (!Legend.ReportImageUpToDate) return false;
                    if (PageImages.Count == 0) return false;
                    return _ReportImageUpToDate;
                }
                catch { return false; }
            }
            set { _ReportImageUpToDate = value; }
        }

        #region ResultTableProperties

        public void MapPropertiesToLegend()
        {
        }

        public void InitBaseProperties(Legend l) 
        {
            // Existing properties are discarded and rebuilt, so calling this again resets every
            // setting below.
            BaseProperties = new BaseProperties(null);
            BaseProperties p = BaseProperties;
            BaseProperties.Owner = this;
            
            string s = Name;
            CustomProperty n = BaseProperties.AddCustomProperty("NAME", CustomProperty.PropertyType.Text);
            n.Value = s;
            n.Hidden = true;
            n.Visible = false;

            CustomProperty c = BaseProperties.AddCustomProperty("Settings", CustomProperty.PropertyType.Category);
            c = p.AddCustomProperty("Description", "Name", CustomProperty.PropertyType.Text);
            c.Value = Name;
            // The "Legend" entry must be set before the later lines that read Legend, since that
            // getter looks the legend up by this value. l must also be found in _project under its
            // name, or those reads throw out of this method.
            c = p.AddCustomProperty("Legend", CustomProperty.PropertyType.List);
            c.Value = l.Name;
            c = p.AddCustomProperty("Database", CustomProperty.PropertyType.List);
            c.Caption = "Inspection Data";
            c.Value = "[Active]";
            //Inspection link.
            if (l.InspectionName != null) c.Value = l.InspectionName;                          

            c = p.AddCustomProperty("Data Source", "Tube Section", CustomProperty.PropertyType.List);
            if(l.DataSource != null) c.Value = l.BaseProperties.CustomProperty("Data Source").Value;
            
            c = BaseProperties.AddCustomProperty("Layout", CustomProperty.PropertyType.Category);
            c = p.AddCustomProperty("Font",CustomProperty.PropertyType.Font);
            c.Font = l.BaseProperties.CustomProperty("Font Name").Font;
            c = p.AddCustomProperty("Font Color",CustomProperty.PropertyType.Color);
            c.Color = Color.Black;
            c = p.AddCustomProperty("Structure Type",CustomProperty.PropertyType.List);
            c.ListValues = "Grouped;Ungrouped";
            c.Value = "Grouped";
            c.Enabled = false;    
            c = p.AddCustomProperty("Number of Blocks", CustomProperty.PropertyType.List);
            c.ListValues = "1;2;3;4";
            c.Value = "2";  
            c = p.AddCustomProperty("Column Sizing",CustomProperty.PropertyType.List);
            c.ListValues = "Auto;Fixed";
            c.Value = "Fixed";  
            c = p.AddCustomProperty("Column Width",CustomProperty.PropertyType.Number);
            c.Value = Legend.BaseProperties.CustomProperty("Column Width").Value;
            c = p.AddCustomProperty("QTY Percentage",CustomProperty.PropertyType.List);
            c.ListValues = "Tube Count;Number Inspected";
            c.Value = "Tube Count";         
            c = p.AddCustomProperty("QTY Color",CustomProperty.PropertyType.Color);
            c.Color = Color.Black;
            c = p.AddCustomProperty("Display QTY Percentage", CustomProperty.PropertyType.YesNo);
            c.Value = "Yes";
            c = p.AddCustomProperty("Display Only Counted Items", CustomProperty.PropertyType.YesNo);
            c.Value = Legend.BaseProperties.CustomProperty("Show Counted Only?").Value;
            c = p.AddCustomProperty("Description Text", CustomProperty.PropertyType.Text);
            c.Reserved = true;
            c.Value = l.DescriptionText;
            c.Hidden = true;
            c = p.AddCustomProperty("Symbol Text", CustomProperty.PropertyType.Text);
            c.Reserved = true;
            c.Value = l.SymbolText;
            c.Hidden = true;
            c = p.AddCustomProperty("Quantity Text", CustomProperty.PropertyType.Text);
            c.Reserved = true;
            c.Value = l.QTYText;
            c.Hidden = true;
        }
        #endregion




        #region ReportingBaseObjectImplementation

        public override void GeneratePageImages(bool skipGraphics = false)
        {
            try
            {
                if (!ReportImageUpToDate)
                {
                    // Old images are released and one image is rendered from the current
                    // properties. The flags then mark it fresh, and CurrentInMainReport is
                    // cleared.
                    DisposePageImages();                                        
                    
                    PageImages.Add(new PageImage(1, this, new ResultTableReportGenerator().GetImage(this)));
                    ReportImageWasUpdated = true;
                    ReportImageUpToDate = true;
                    CurrentInMainReport = false;
                    
                }
            }
            catch { }
        }

        public ResultTable Clone()
        {
            try
            {
                // Copying round-trips through a temporary file: this table's properties are
                // written, read into the new table, and the file deleted. ReadFromFile also
                // re-resolves the legend and rebuilds the image. If any step throws, null is
                // returned and the file may remain.
                ResultTable rt = new ResultTable(_project, this.Legend);
                string tempFile = System.IO.Path.GetTempFileName();
                WriteToFile(tempFile);
                rt.ReadFromFile(tempFile);
                System.IO.File.Delete(tempFile);
                return rt;
            }
            catch { return null; }
        }

        public ResultTable Clone(ResultTable cloneTo)
        {
            try
            {
                ResultTable rt = new ResultTable(_project, this.Legend);
                string tempFile = System.IO.Path.GetTempFileName();
                WriteToFile(tempFile);
                // The state is read into cloneTo, which is returned; its legend and image are
                // rebuilt by ReadFromFile.
                cloneTo.ReadFromFile(tempFile);
                System.IO.File.Delete(tempFile);
                return cloneTo;
            }
            catch { return null; }
        }

        public override void WriteToFile(System.IO.BinaryWriter file)
        {
            BaseProperties.WriteToFile(file, false, false);
        }

        public override void ReadFromFile(System.IO.BinaryReader file)
        {
            // Order matters here. Properties must be loaded before the legend is looked up by its
            // stored name. The flag is then cleared so GeneratePageImages rebuilds rather than
            // keeping an old image.
            BaseProperties.ReadFromFile(file);
            Legend = _project.Legend(BaseProperties.CustomProperty("Legend").Value);
            ReportImageUpToDate = false;
            GeneratePageImages(false);
        }
        #endregion

        internal void InitLegacyLegendData(Legend l)
        {
            try
            {
                int count = 0;
                foreach (Legend.BaseItem c in l.BaseItems)
                {
                    if (c.Item.NonClassifying == false) count++;
                }
                // Blocks are the classifying items spread over columns of NumRows + 1 rows,
                // rounded up: 10 items with NumRows 4 give 9 / 5 + 1 = 2. With no items and
                // NumRows 0, the division gives -1, so blocks is 0 and is raised to 1. A NumRows
                // of -1 divides by zero, and the catch leaves both settings unchanged.
                int blocks = (count - 1) / (l.NumRows+1) + 1;
                if (blocks == 0) blocks = 1;

                BaseProperties.CustomProperty("Number of Blocks").Value = blocks.ToString();
                BaseProperties.CustomProperty("Column Width").Value = l.BaseProperties.CustomProperty("Column Width").Value;
            }
            catch { }
        }
    }
}
