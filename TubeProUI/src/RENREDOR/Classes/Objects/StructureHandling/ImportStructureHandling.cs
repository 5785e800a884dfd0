/*
 * Copies rows of an imported DataTable into a section's data table, reading source values through
 * properties that bind import columns to target columns. copyMappedData reloads the code-comment
 * list, adds missing unbound columns and resets tube flags. Then, for each import row that matches
 * a tube, it removes that tube's rows with no Percent and Code (or, on Rescan, its earlier rows)
 * and inserts a new row at the tube's first row position or at the end. Fields are read through
 * getMappedColumn with unit conversion, wall-loss values are derived, and leftover properties are
 * copied last. CopyMappedDataRow fills one given row similarly without adding or removing rows.
 */
using System;
using System.Collections.Generic;

using GUI;
using RENREDOR.Classes.Objects.StructureHandling;
using RENREDOR.Classes.Objects;
using RENREDOR.TubePro.Classes;
using TubeProUI;

namespace RENREDOR.Classes.Objects.StructureHandling
{
    /// <summary>
    /// One instance keeps the code-comment list between calls; copyMappedData replaces it at the
    /// start of each import, so getDefaultComment sees whatever the latest load read.
    /// </summary>
    public class ImportStructureHandling
    {
        #region "Objects"
        /// <summary>
        /// Empty until loadDefaultComments runs, so getDefaultComment returns null for every code
        /// before the first import; a failed load leaves only the entries read before the failure.
        /// </summary>
        private List<CodeComment> comments = new List<CodeComment>();
        #endregion
        #region "Subroutines and Functions"
        /// <summary>
        /// Builds a query over the given table: table "Defects" with filter "Row=3" gives "SELECT *
        /// FROM [Defects] WHERE Row=3", and an empty filter drops the WHERE clause. An empty table
        /// name returns the second argument exactly as passed. Only "" is tested for, not null.
        /// </summary>
        public string GetSelectionString(string table, string sqlSelectString)
        {
            if (table != "") 
            {
                if (sqlSelectString != "") 
                {
                    return "SELECT * FROM [" + table + "] WHERE " + sqlSelectString;
                } 
                else 
                {
                    return "SELECT * FROM [" + table + "]";
                }
            } 
            else
            {
                return sqlSelectString;
            }
        }

        /// <summary>
        /// Public entry for a bulk import; any exception that copyMappedData rethrows reaches the
        /// caller of this method.
        /// </summary>
        public void CopyDataToTubeProTable(ImportStructure istruc, RENREDOR.TubePro.Classes.Section section, System.Data.DataTable importTable, DataSource.DataImportActionEnum action)
        {
            //copy mapped data
            copyMappedData(istruc, section, importTable, action);
        }
        #region "helper"
        /// <summary>
        /// Returns the first property bound to mappedName, ignoring case. Properties bound to nothing
        /// are passed over. Returns null when none is bound or on any error.
        /// </summary>
        private CustomProperty getMappedColumnProperty(ImportStructure istruc, string mappedName)
        {
            try
            {
                // When several properties are bound to the same name, the one returned follows the
                // enumeration order of the CustomProperties dictionary.
                foreach (KeyValuePair<string, CustomProperty> p in istruc.dataProperties.CustomProperties)
                {
                    if (!string.IsNullOrEmpty(p.Value.BoundColumnName) && p.Value.BoundColumnName.ToUpper() == mappedName.ToUpper())
                    {
                        return p.Value;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The whole import runs in one try. An uncaught error stops at the current import row and
        /// goes on to the caller; rows already added stay in the section table.
        /// </summary>
        private void copyMappedData(ImportStructure istruc, RENREDOR.TubePro.Classes.Section section, System.Data.DataTable importData, DataSource.DataImportActionEnum action)
        {
            // The catch only rethrows, so the try adds no handling of its own. Each guarded field
            // below has its own empty catch, while steps without one, such as the Code and Comment
            // assignments, end the import at the current row when they throw.
            try
            {
                // Reloading on each call picks up the current contents of the comment file; if the
                // file cannot be read the list stays empty and no default comments are applied.
                loadDefaultComments();
                // Adds a target column for each unbound property (no bound name, or bound to "[NO
                // MAPPING]") whose upper-cased name is not yet a key of the section's data
                // structure, passing the current property count as the position. These columns
                // receive the raw values copied in the final loop.
                foreach (KeyValuePair<string, CustomProperty> p in istruc.dataProperties.CustomProperties)
                {
                    if ((string.IsNullOrEmpty(p.Value.BoundColumnName) || p.Value.BoundColumnName.ToUpper() == "[NO MAPPING]") && !section.DataSource.dataStructure.DataProperties.CustomProperties.ContainsKey(p.Value.Name.ToUpper()))
                    {
                        section.DataSource.InsertColumn(p.Value.Name, section.DataSource.dataStructure.DataProperties.CustomProperties.Count, p.Value.Type);
                    }
                }
                //set flags
                foreach (Tube tube in section.GetAllTubes())
                {
                    // Flag 0 means the tube has not yet been cleared during this import. On Rescan
                    // the first import row for a tube clears that tube's earlier rows and sets
                    // Flag to 1, so later rows for the same tube are added beside the rows just
                    // imported instead of deleting them.
                    tube.Flag = 0;
                }

                // Names used to read the row and tube numbers from each import row when the
                // removal helpers build their Select filter.
                string rowCol = istruc.GetMappedColumnName("Row");
                string tubeCol = istruc.GetMappedColumnName("Col");

                //get all mapped columns
                Dictionary<string, CustomProperty> mapped = new Dictionary<string, CustomProperty>();
                // Each standard field maps to the property bound to it, or to null when none is;
                // getMappedColumn turns a null property into DBNull. The 19 keys also stop the
                // final loop from copying a property whose name equals one of them. Section and
                // Zone are looked up separately because the target Section column tries Zone
                // first.
                mapped.Add("Section", getMappedColumnProperty(istruc, "Section"));
                mapped.Add("Entry", getMappedColumnProperty(istruc, "Entry"));
                mapped.Add("Zone", getMappedColumnProperty(istruc, "Zone"));
                mapped.Add("Row", getMappedColumnProperty(istruc, "Row"));
                mapped.Add("Col", getMappedColumnProperty(istruc, "Col"));
                mapped.Add("Code", getMappedColumnProperty(istruc, "Code"));
                mapped.Add("Side", getMappedColumnProperty(istruc, "Side"));
                mapped.Add("Channel", getMappedColumnProperty(istruc, "Channel"));
                mapped.Add("Landmark", getMappedColumnProperty(istruc, "Landmark"));
                mapped.Add("Location", getMappedColumnProperty(istruc, "Location"));
                mapped.Add("Extent", getMappedColumnProperty(istruc, "Extent"));
                mapped.Add("Volts", getMappedColumnProperty(istruc, "Volts"));
                mapped.Add("Deg", getMappedColumnProperty(istruc, "Deg"));
                mapped.Add("Percent", getMappedColumnProperty(istruc, "Percent"));
                mapped.Add("Tube O.D.", getMappedColumnProperty(istruc, "Tube O.D."));
                mapped.Add("Nominal Wall", getMappedColumnProperty(istruc, "Nominal Wall"));
                mapped.Add("Comment", getMappedColumnProperty(istruc, "Comment"));
                mapped.Add("Remaining Wall", getMappedColumnProperty(istruc, "Remaining Wall"));
                mapped.Add("Offset Y pos", getMappedColumnProperty(istruc, "Offset Y pos"));
                // Used in the final loop to choose how a property that shares its bound column
                // with another property is copied.
                List<string> preMapped = istruc.GetMappedColumnList();
                //process
                foreach (System.Data.DataRow r in importData.Rows)
                {
                    // Only the section-name check below clears this; an import row with add false
                    // is skipped and adds nothing.
                    bool add = true;

                    //check if section names match
                    if (section.MatchSectionNamesOnImport)
                    {
                        // The value bound to Section is compared with the section's name,
                        // case-sensitively. With section "A", a cell "B" skips the row, while an
                        // empty or unbound cell keeps it, as does a section with no name.
                        string zone = getMappedColumn(istruc, r, mapped["Section"]).ToString();
                        if (!string.IsNullOrEmpty(section.Name) && !string.IsNullOrEmpty(zone))
                        {
                            if (zone != section.Name)
                            {
                                add = false;
                            }
                        }
                    }



                    // A null tube (row or tube numbers that cannot be read or converted, or a null
                    // from GetTube) also skips the row.
                    Tube tube = getMatchingTube(section, r, istruc);
                    // -1 means append; any other value is the table position where the new row is
                    // inserted.
                    int index = -1;
                    if (tube != null && add)
                    {
                        // Removes this tube's rows that have neither Percent nor Code and returns
                        // the position of the first row found for the tube, read before any
                        // removal. For an 8-row table whose last row is the tube's only, empty
                        // row, index is 7; after removal InsertAt(7) is past the last row, so the
                        // new row goes to the end.
                        index = removeNullDefects(tube, r, rowCol, tubeCol);
                        // On Rescan the tube's remaining earlier rows are all removed, but only
                        // for its first import row in this run. The index from removeNullDefects
                        // takes precedence; indx is used only when that call returned -1.
                        if (action == DataSource.DataImportActionEnum.Rescan && tube.Flag == 0)
                        {
                            int indx = removeExistingDefects(tube, r, rowCol, tubeCol);
                            if (index == -1)
                            {
                                index = indx;
                            }
                            tube.Flag = 1;
                        }
                        System.Data.DataRow newRow = null;
                        if (index == -1)
                        {
                            // Rows.Add with no values appends a row holding column defaults, and
                            // the row is live in the table from here on, so a later unguarded
                            // failure leaves it partly filled.
                            newRow = section.DataSource.dataTable.Rows.Add();
                        }
                        else
                        {
                            // NewRow only creates a detached row with the table's schema; InsertAt
                            // attaches it at index.
                            newRow = section.DataSource.dataTable.NewRow();
                            section.DataSource.dataTable.Rows.InsertAt(newRow, index);
                        }    
                        newRow["Entry"] = getMappedColumn(istruc, r, mapped["Entry"]);
                        // The target Section column is filled from the Zone binding first, then
                        // from the Section binding, then from the section's own name: with Zone
                        // unbound and a Section cell "B2" it becomes "B2"; with both empty it
                        // becomes section.Name.
                        newRow["Section"] = getMappedColumn(istruc, r, mapped["Zone"]);
                        if (newRow["Section"].ToString() == "")
                        {
                            string s = getMappedColumn(istruc, r, mapped["Section"]).ToString();
                            if (string.IsNullOrEmpty(s))
                            {
                                newRow["Section"] = section.Name;
                            }
                            else
                            {
                                newRow["Section"] = s;
                            }
                        }
                        // Row and Tube are guarded because a value that does not fit the column
                        // type throws on assignment, and the field then keeps its default. The
                        // Tube column is fed from the Col binding.
                        try { newRow["Row"] = getMappedColumn(istruc, r, mapped["Row"]); }
                        catch { 
                            
                        }
                        try { newRow["Tube"] = getMappedColumn(istruc, r, mapped["Col"]); }
                        catch
                        {
 
                        }
                        // Code and Comment have no local try: a value the column rejects ends the
                        // import at this row through the outer rethrow.
                        newRow["Code"] = getMappedColumn(istruc, r, mapped["Code"]);
                        newRow["Comment"] = getMappedColumn(istruc, r, mapped["Comment"]);
                        // An empty comment falls back to the default for the stored code from the
                        // comment file; with no matching code getDefaultComment returns null.
                        if (string.IsNullOrEmpty(newRow["Comment"].ToString()))
                        {
                            newRow["Comment"] = getDefaultComment(newRow["Code"].ToString());
                        }
                        // ToString turns an unbound or DBNull Side into an empty string, so Side
                        // is never left as DBNull here.
                        newRow["Side"] = getMappedColumn(istruc, r, mapped["Side"]).ToString();
                        newRow["Channel"] = getMappedColumn(istruc, r, mapped["Channel"]);

                        // Landmark, Location and Extent are guarded like Row. Location and Extent
                        // may already be converted by getMappedColumn when their property type is
                        // Feet or Meters: a Feet value of 2.5 arrives as 30.
                        try { newRow["Landmark"] = getMappedColumn(istruc, r, mapped["Landmark"]); }
                        catch
                        {
 
                        }
                        try { newRow["Location"] = getMappedColumn(istruc, r, mapped["Location"]); }
                        catch
                        {
 
                        }
                        try { newRow["Extent"] = getMappedColumn(istruc, r, mapped["Extent"]); }
                        catch
                        {
 
                        }

                        // Use PosY_Offset data for TWINS 'C-scan Y' files to have the user define the Offset values
                        try
                        {

                            // For this import type, a C-scan Y or C-scan X row with a Landmark
                            // takes its Location from PosYLmkOffset, replacing the mapped value,
                            // and scales it like a Meters value in getMappedColumn: 0.05 becomes
                            // 50, or 1.97 when the global layout uses English units. A missing
                            // ChannelType or PosYLmkOffset column throws into the empty catch,
                            // leaving Location as mapped.
                            if (istruc.IsSelrodexPredefinedType)                            
                            {
                                if ( r["ChannelType"].ToString() == "C-scan Y"  || r["ChannelType"].ToString() == "C-scan X")
                                {
                                    if (!string.IsNullOrEmpty(newRow["Landmark"].ToString()))
                                    {
                                        newRow["Location"] = r["PosYLmkOffset"];
                                        // This branch and getMappedColumn read the unit set of
                                        // Globals.Project.Layout, while the O.D. and Offset steps
                                        // read section.Layout.
                                        if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.English)
                                        {
                                            if (!string.IsNullOrEmpty(newRow["Location"].ToString()))
                                            {
                                                double meters = Convert.ToDouble(newRow["Location"]) * 1000;
                                                // A zero offset formats to an empty string under
                                                // "##.##", so the parse throws and the catch leaves
                                                // the unscaled 0 already stored. Values below 1
                                                // format without a leading zero, such as ".02" for
                                                // 0.0005, which still parses back to 0.02.
                                                newRow["Location"] = Convert.ToDouble(Convert.ToDouble((meters * 0.0394).ToString("##.##")));
                                            }
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(newRow["Location"].ToString()))
                                            {
                                                newRow["Location"] = Convert.ToDouble(newRow["Location"]) * 1000;
                                            }
                                        }
                                    }
                                }
                            }
                            
                        }
                        catch
                        {
 
                        }

                        try
                        {
                            // Volts is parsed with Parsing.Val when the VOLTS property is of type
                            // Number or the target column is Double, and is copied unchanged
                            // otherwise. If the VOLTS lookup throws, the catch leaves Volts unset
                            // even for a Double column.
                            if (getMappedColumn(istruc, r, mapped["Volts"]) != DBNull.Value)
                            {
                                if (istruc.dataProperties.CustomProperty("VOLTS", true).Type == CustomProperty.PropertyType.Number)
                                {
                                    Parsing p = new Parsing();
                                    newRow["Volts"] = p.Val(getMappedColumn(istruc, r, mapped["Volts"]).ToString());       
                                }
                                else if (section.DataSource.dataTable.Columns["Volts"].DataType.Name == "Double")
                                {
                                    Parsing p = new Parsing();
                                    newRow["Volts"] = p.Val(getMappedColumn(istruc, r, mapped["Volts"]).ToString()); 
                                }
                                else
                                {
                                    newRow["Volts"] = getMappedColumn(istruc, r, mapped["Volts"]);
                                }
                            }
                        }
                        catch
                        {

                        }

                        try
                        {
                            if (getMappedColumn(istruc, r, mapped["Deg"]) != DBNull.Value)
                            {
                                newRow["Deg"] = getMappedColumn(istruc, r, mapped["Deg"]);
                            }
                        }
                        catch
                        {

                        }

                        try
                        {
                            if (getMappedColumn(istruc, r, mapped["Percent"]) != DBNull.Value)
                            {
                                // Rounded to at most three decimals by formatting with "0.0##" and
                                // parsing back: 12.34567 becomes 12.346. A non-numeric cell throws
                                // and leaves Percent unset.
                                newRow["Percent"] = Convert.ToDouble(Convert.ToDouble(getMappedColumn(istruc, r, mapped["Percent"]), System.Globalization.CultureInfo.CurrentCulture).ToString("0.0##"));
                            }
                        }
                        catch
                        {

                        }



                        // A bound O.D. is rounded like Percent; a stored value of 0 is replaced by
                        // the tube's own OD.
                        if (getMappedColumn(istruc, r, mapped["Tube O.D."]) != DBNull.Value)
                        {
                            try
                            {
                                newRow["Tube O.D."] = Convert.ToDouble(Convert.ToDouble(getMappedColumn(istruc, r, mapped["Tube O.D."]), System.Globalization.CultureInfo.CurrentCulture).ToString("0.0##"));
                                // The zero check reads the rounded value, so an imported 0.0001
                                // rounds to 0.0 and is replaced as well.
                                if (Convert.ToDouble(newRow["Tube O.D."], System.Globalization.CultureInfo.CurrentCulture) == 0)
                                {
                                    if (tube != null)
                                    {
                                        if (tube.OD == 0)
                                        {
                                            // This assignment persists on the tube, so later rows
                                            // for the same tube see the section OD as the tube's
                                            // own.
                                            tube.OD = section.TubeOD;
                                        }
                                        if (section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                                        {
                                            // 1 / 25.4 is a double division, so this multiplies by
                                            // 25.4: an OD of 0.75 becomes about 19.05 in SI.
                                            newRow["Tube O.D."] = tube.OD / (1 / 25.4);
                                        }
                                        else
                                        {
                                            newRow["Tube O.D."] = tube.OD;
                                        }
                                    }
                                    else
                                    {
                                        newRow["Tube O.D."] = section.TubeOD;
                                    }

                                }
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            // With no O.D. binding the value comes from the tube. A tube whose OD
                            // was 0 takes section.TubeOD and stores it without the SI factor; a
                            // tube with its own OD stores it scaled by 25.4 in SI.
                            try
                            {
                                if (tube != null)
                                {
                                    if (tube.OD == 0)
                                    {
                                        tube.OD = section.TubeOD;
                                        newRow["Tube O.D."] = tube.OD;
                                    }
                                    else
                                    {
                                        if (section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                                        {
                                            newRow["Tube O.D."] = tube.OD / (1 / 25.4);
                                        }
                                        else
                                        {
                                            newRow["Tube O.D."] = tube.OD;
                                        }
                                            
                                    }

                                }
                                else
                                {
                                    newRow["Tube O.D."] = section.TubeOD;
                                }
                            }
                            catch
                            {

                            }
                        }

                        // An imported Nominal Wall is kept only for codes of type Unspecified or
                        // NoDamage. For other codes the column is left unset, so the wall loss
                        // below is not computed from it.
                        if (getMappedColumn(istruc, r, mapped["Nominal Wall"]) != DBNull.Value)
                        {
                            try
                            {
                                    // The type is looked up for the code just stored; if the
                                    // lookup throws, the catch leaves Nominal Wall unset.
                                    TubeProUI.Project.CodeTypeEnum proj74 = section.Layout.Project.GetDefectCodeType(newRow["Code"].ToString());
                                    if (proj74 == TubeProUI.Project.CodeTypeEnum.Unspecified || proj74 == TubeProUI.Project.CodeTypeEnum.NoDamage)
                                {
                                        // Rounded to three decimals like Percent. A value of 0 is
                                        // replaced by the tube's thickness, first set from
                                        // section.NominalWallThickness when it is 0; unlike O.D.,
                                        // no unit factor is applied.
                                        newRow["Nominal Wall"] = Convert.ToDouble(Convert.ToDouble(getMappedColumn(istruc, r, mapped["Nominal Wall"]), System.Globalization.CultureInfo.CurrentCulture).ToString("0.0##"));
                                        if (Convert.ToDouble(newRow["Nominal Wall"], System.Globalization.CultureInfo.CurrentCulture) == 0)
                                        {
                                            if (tube != null)
                                            {
                                                if (tube.Thickness == 0)
                                                {
                                                    // Persists on the tube like the O.D. default above.
                                                    tube.Thickness = section.NominalWallThickness;
                                                    newRow["Nominal Wall"] = tube.Thickness;
                                                }
                                                else
                                                {
                                                    newRow["Nominal Wall"] = tube.Thickness;
                                                }
                                            }
                                            else
                                            {
                                                newRow["Nominal Wall"] = section.NominalWallThickness;
                                            }
                                        }
                                    }
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            // With no Nominal Wall binding every row takes the tube's thickness,
                            // defaulted from the section when 0, so the wall-loss step below has a
                            // wall whenever Percent is present.
                            try
                            {
                                if (tube != null)
                                {
                                    if (tube.Thickness == 0)
                                    {
                                        tube.Thickness = section.NominalWallThickness;
                                        newRow["Nominal Wall"] = tube.Thickness;
                                    }
                                    else
                                    {
                                        newRow["Nominal Wall"] = tube.Thickness;
                                    }

                                }
                                else
                                {
                                    newRow["Nominal Wall"] = section.NominalWallThickness;
                                }

                            }
                            catch
                            {

                            }
                        }


                        // Percent, Nominal Wall -> Actual Wall Loss
                        double actualWallLoss = -1.0d;
                        //Note - tube[index]["Nominal Wall"] is mapped in categories to "Nominal Wall (tube.wall)", or "Nominal Wall (pipe.wall)".
                        //This is passed to tubepro as a value in newRow[]. However, tube is still looking at the old numerical value. Use Row[] to setup as newRow[]
                        try
                        {
                            // Both inputs must be present: Nominal Wall 0.05 with Percent 20 gives
                            // 0.05 * 0.2 = 0.01. If either is DBNull or fails to convert,
                            // actualWallLoss stays at the -1 sentinel.
                            if (newRow["Nominal Wall"] != DBNull.Value && newRow["Percent"] != DBNull.Value)
                            {
                                actualWallLoss = (Convert.ToDouble(newRow["Nominal Wall"], System.Globalization.CultureInfo.CurrentCulture) * (Convert.ToDouble(newRow["Percent"], System.Globalization.CultureInfo.CurrentCulture) / 100.0d));
                            }
                        }
                        catch
                        {
                        }

                        // Any computed loss above -1, including 0, counts as computed. Stored
                        // values are rounded to four decimals by "0.0###", so 0.0123456 becomes
                        // 0.0123.
                        if (actualWallLoss > -1.0d)
                        {
                            try
                            {
                                newRow["Actual Wall Loss"] = Convert.ToDouble(Convert.ToDouble(actualWallLoss.ToString("0.0###")));
                            }
                            catch
                            {
                            }
                            try
                            {
                                // Remaining Wall is Nominal Wall minus the unrounded loss: 0.05 -
                                // 0.01 gives 0.04.
                                newRow["Remaining Wall"] = Convert.ToDouble(Convert.ToDouble(Convert.ToDouble(newRow["Nominal Wall"]) - actualWallLoss).ToString("0.0###"));
                            }
                            catch
                            {
                            }
                            
                        }
                        else if (!string.IsNullOrEmpty(getMappedColumn(istruc, r, mapped["Remaining Wall"]).ToString()))
                        {
                            // An empty text cell counts as no value, like DBNull. This is stored as
                            // a formatted string with up to four decimals, not as a double.
                            newRow["Remaining Wall"] = Convert.ToDouble(getMappedColumn(istruc, r, mapped["Remaining Wall"])).ToString("0.0###");
                            // Loss and Percent need a Nominal Wall, which stays unset for a code whose
                            // imported wall is not kept; the Remaining Wall alone is stored then.
                            if (newRow["Actual Wall Loss"] == DBNull.Value && newRow["Nominal Wall"] != DBNull.Value)
                            {
                                // Reached only when no loss was computed above: Nominal Wall 0.05
                                // and Remaining Wall "0.035" give a loss of 0.015. A non-numeric
                                // Remaining Wall cell is not caught in this branch and ends the
                                // import at this row.
                                newRow["Actual Wall Loss"] = Convert.ToDouble(Convert.ToDouble(Convert.ToDouble(newRow["Nominal Wall"]) - Convert.ToDouble(newRow["Remaining Wall"])).ToString("0.0###"));
                            }
                            if (newRow["Percent"] == DBNull.Value && newRow["Nominal Wall"] != DBNull.Value)
                            {
                                // The loss just stored is divided by the wall: 0.015 / 0.05 * 100
                                // gives 30.0.
                                newRow["Percent"] = Convert.ToDouble((Convert.ToDouble(newRow["Actual Wall Loss"], System.Globalization.CultureInfo.CurrentCulture) / Convert.ToDouble(newRow["Nominal Wall"], System.Globalization.CultureInfo.CurrentCulture) * 100.0d).ToString("0.0##"));
                            }
                        }

                        // In Imperial the value is divided by 25.4 and stored as text: 50.8
                        // becomes "2.0". A value that does not fit the column, such as an empty
                        // text cell, leaves the field empty, as for Location above.
                        try { newRow["Offset Y pos"] = getMappedColumn(istruc, r, mapped["Offset Y pos"]); }
                        catch
                        {

                        }

                        //Convert to inches already in TubePro Units
                        if (section.Layout.UnitSet == TubeLayout.UnitSetEnum.English && newRow["Offset Y pos"] != DBNull.Value)
                        {
                            //if not null and is inches then
                            newRow["Offset Y pos"] = (Convert.ToDouble(newRow["Offset Y pos"]) * 1.0 / 25.4).ToString("0.0#######");
                        }

                        // The last pass copies properties not handled above. An unbound property
                        // copies the import value into the column of the same name. A property
                        // whose bound column no other property shares copies into the column named
                        // after the property itself, not its bound column, and only when that name
                        // is not a mapped key. Each property has its own catch, so one failure
                        // skips only that property.
                        foreach (KeyValuePair<string, CustomProperty> p in istruc.dataProperties.CustomProperties)
                        {
                            try
                            {
                                if (string.IsNullOrEmpty(p.Value.BoundColumnName) || p.Value.BoundColumnName.ToUpper() == "[NO MAPPING]")
                                {
                                    if (newRow.Table.Columns.Contains(p.Value.Name))
                                    {
                                        // The import column read has the property's name; when it
                                        // is missing the indexer throws and the per-property catch
                                        // skips it.
                                        newRow[p.Value.Name] = r[p.Value.Name];
                                    }
                                }
                                else
                                {
                                    // A property sharing its bound column with another writes into
                                    // that bound column, overwriting what the steps above stored,
                                    // so the last such property in enumeration order with a value
                                    // wins. O.D. and Nominal Wall are left to the steps above.
                                    if (isMultiMappedColumn(p.Value, istruc.dataProperties.CustomProperties))
                                    {
                                        switch (p.Value.BoundColumnName)
                                        {
                                            case "Tube O.D.":
                                            case "Nominal Wall":                                                
                                                break;
                                            default:
                                                if (newRow.Table.Columns.Contains(p.Value.BoundColumnName))
                                                {
                                                    // When the bound column is not in the pre-mapped
                                                    // list, any non-DBNull value is copied; otherwise a
                                                    // value is copied only from a property whose name
                                                    // differs from the bound name and whose value is
                                                    // neither DBNull nor empty text.
                                                    if (!preMapped.Contains(p.Value.BoundColumnName))
                                                    {
                                                        if (importData.Columns.Contains(p.Value.Name))
                                                        {
                                                            if (r[p.Value.Name] != DBNull.Value)
                                                            {
                                                                newRow[p.Value.BoundColumnName] = r[p.Value.Name];
                                                            }                                                            
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (p.Value.BoundColumnName != p.Value.Name)
                                                        {
                                                            if (importData.Columns.Contains(p.Value.Name))
                                                            {
                                                                if (r[p.Value.Name] != DBNull.Value)
                                                                {
                                                                    if (!string.IsNullOrEmpty(r[p.Value.Name].ToString()))
                                                                    {
                                                                        newRow[p.Value.BoundColumnName] = r[p.Value.Name];
                                                                    }                                                                    
                                                                }                                                                
                                                            }
                                                        }                                                        
                                                    }
                                                }
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        // The dictionary uses the default case-sensitive comparer:
                                        // a property named "volts" is not taken for the Volts key
                                        // and is copied.
                                        if (!mapped.ContainsKey(p.Value.Name))
                                        {
                                            if (newRow.Table.Columns.Contains(p.Value.Name))
                                            {
                                                newRow[p.Value.Name] = r[p.Value.Name];
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// True when any other property, told apart by Name, has the same bound name by exact
        /// comparison: with Depth1 and Depth2 both bound to Percent, each returns true.
        /// </summary>
        private bool isMultiMappedColumn(CustomProperty c,Dictionary<string, CustomProperty> properties)
        {
            foreach (KeyValuePair<string, CustomProperty> p in properties)
            {
                if (p.Value.Name != c.Name)
                {
                    if (p.Value.BoundColumnName == c.BoundColumnName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private List<CustomProperty> getMappedColumnProperties(ImportStructure istruc, CustomProperty c)
        {
            try
            {
                List<CustomProperty> cps = new List<CustomProperty>();

                foreach (KeyValuePair<string, CustomProperty> p in istruc.dataProperties.CustomProperties)
                {
                    if (p.Value.BoundColumnName == c.BoundColumnName)
                    {
                        cps.Add(p.Value);
                    }
                }
                return cps;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a mapped value and converts its units. The source row keeps its value, so every
        /// call on the same Feet or Meters column returns the same converted value. Returns DBNull
        /// when no property is mapped or on any error, such as a missing column.
        /// </summary>
        private object getMappedColumn(ImportStructure istruc, System.Data.DataRow r, CustomProperty c)
        {
            try
            {
                // The import column read is the one named after the property, c.Name, not its
                // bound name.
                if (c != null)
                {
                    // Feet values are multiplied by 12: 2.5 becomes 30. An empty cell is returned
                    // unchanged, as DBNull or empty text.
                    if (c.Type == CustomProperty.PropertyType.Feet)
                    {
                        if (!string.IsNullOrEmpty(r[c.Name].ToString()))
                        {
                            return Convert.ToDouble(r[c.Name]) * 12;
                        }
                        return r[c.Name];
                    }
                    else if (c.Type == CustomProperty.PropertyType.Meters)
                    {
                        // Meters values depend on the unit set of Globals.Project.Layout, not of
                        // the section being filled. In English units the value is multiplied by
                        // 1000 and by 0.0394 and rounded to two decimals: 0.1 becomes 100, then
                        // 3.94.
                        if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.English)
                        {
                            if (!string.IsNullOrEmpty(r[c.Name].ToString()))
                            {
                                double meters = Convert.ToDouble(r[c.Name]) * 1000;
                                if (meters != 0)
                                {
                                    return Convert.ToDouble((meters * 0.0394).ToString("##.##"));
                                }
                                else 
                                {
                                    return 0d; 
                                }
                            }
                        }
                        else
                        {
                            // In other unit sets the value is only multiplied by 1000: 0.1 becomes
                            // 100. Empty cells fall through and are returned unchanged.
                            if (!string.IsNullOrEmpty(r[c.Name].ToString()))
                            {
                                return Convert.ToDouble(r[c.Name]) * 1000;
                            }
                        }
                        return r[c.Name];
                    }
                    else
                    {
                        return r[c.Name];
                    }
                }
                else
                {
                    return DBNull.Value;
                }
            }
            catch
            {
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Row and tube numbers are read through the Row and Col bindings and passed to
        /// section.GetTube. Convert.ToInt32 rounds a double cell to the nearest integer, halves to
        /// even (12.5 gives 12), and throws on text such as "12.7" or on an empty cell; any failure
        /// returns null.
        /// </summary>
        private Tube getMatchingTube(RENREDOR.TubePro.Classes.Section section, System.Data.DataRow r, ImportStructure istruc)
        {
            try
            {
                string rowCol = istruc.GetMappedColumnName("Row");
                string tubeCol = istruc.GetMappedColumnName("Col");
                return section.GetTube(Convert.ToInt32(r[rowCol]), Convert.ToInt32(r[tubeCol]));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds this tube's rows with a filter such as "Row=3 AND Tube=14" built from the import
        /// cells and removes those with neither Percent nor Code, as DBNull or empty text in any
        /// combination. Returns the table position of the first match whether or not it was
        /// removed. An empty cell gives a malformed filter, and any failure returns -1, possibly
        /// after some rows were already removed.
        /// </summary>
        private int removeNullDefects(Tube t, System.Data.DataRow r, string rowColumnName, string tubeColumnName)
        {
            try
            {
                int index = -1;
                List<System.Data.DataRow> remove = new List<System.Data.DataRow>();
                System.Data.DataRow[] selector = t.Row.Section.DataSource.dataTable.Select("Row=" + r[rowColumnName] + " AND Tube=" + r[tubeColumnName]);
                for (int x = 0; x < selector.Length; x++)
                {
                    System.Data.DataRow q = selector[x];
                    if (q["Percent"] == DBNull.Value && q["Code"] == DBNull.Value)
                    {
                        remove.Add(q);
                    }
                    else if (string.IsNullOrEmpty(q["Percent"].ToString()) && string.IsNullOrEmpty(q["COde"].ToString()))
                    {
                        remove.Add(q);
                    }

                    if (index == -1)
                    {
                        index = t.Row.Section.DataSource.dataTable.Rows.IndexOf(q);
                    }
                }
                // Removal waits until the scan ends, so the returned position is measured before
                // any row leaves the table.
                foreach (System.Data.DataRow rem in remove)
                {
                    t.Row.Section.DataSource.dataTable.Rows.Remove(rem);
                }
                return index;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Like removeNullDefects but removes every row of the tube regardless of content,
        /// returning the first one's former position, or -1 when the tube has none or on any
        /// failure.
        /// </summary>
        private int removeExistingDefects(Tube t, System.Data.DataRow r, string rowColumnName, string tubeColumnName)
        {
            try
            {
                int index = -1;
                List<System.Data.DataRow> remove = new List<System.Data.DataRow>();
                System.Data.DataRow[] selector = t.Row.Section.DataSource.dataTable.Select("Row=" + r[rowColumnName] + " AND Tube=" + r[tubeColumnName]);
                for (int x = 0; x < selector.Length; x++)
                {
                    System.Data.DataRow q = selector[x];
                    remove.Add(q);                    
                    if (index == -1)
                    {
                        index = t.Row.Section.DataSource.dataTable.Rows.IndexOf(q);
                    }
                }
                foreach (System.Data.DataRow rem in remove)
                {
                    t.Row.Section.DataSource.dataTable.Rows.Remove(rem);
                }
                return index;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Fills an existing row from one source row with most of the field rules of
        /// copyMappedData, but adds and removes no rows, sets no flags, and applies no default
        /// comment, Remaining Wall fallback or Offset Y pos. Only unbound properties are copied at
        /// the end. Nothing happens when no tube matches, and every exception is swallowed, leaving
        /// copyToRow partly filled. The section argument serves only the tube lookup; later steps
        /// use tube.Row.Section.
        /// </summary>
        public void CopyMappedDataRow(ImportStructure istruc, RENREDOR.TubePro.Classes.Section section, System.Data.DataRow copyToRow, System.Data.DataRow copyFromRow)
        {
            try
            {
                string rowCol = istruc.GetMappedColumnName("Row");
                string tubeCol = istruc.GetMappedColumnName("Col");

                //get all mapped columns
                Dictionary<string, CustomProperty> mapped = new Dictionary<string, CustomProperty>();
                // Same bindings as in copyMappedData without Offset Y pos, 18 keys in all.
                mapped.Add("Section", getMappedColumnProperty(istruc, "Section"));
                mapped.Add("Entry", getMappedColumnProperty(istruc, "Entry"));
                mapped.Add("Zone", getMappedColumnProperty(istruc, "Zone"));
                mapped.Add("Row", getMappedColumnProperty(istruc, "Row"));
                mapped.Add("Col", getMappedColumnProperty(istruc, "Col"));
                mapped.Add("Code", getMappedColumnProperty(istruc, "Code"));
                mapped.Add("Side", getMappedColumnProperty(istruc, "Side"));
                mapped.Add("Channel", getMappedColumnProperty(istruc, "Channel"));
                mapped.Add("Landmark", getMappedColumnProperty(istruc, "Landmark"));
                mapped.Add("Location", getMappedColumnProperty(istruc, "Location"));
                mapped.Add("Extent", getMappedColumnProperty(istruc, "Extent"));
                mapped.Add("Volts", getMappedColumnProperty(istruc, "Volts"));
                mapped.Add("Deg", getMappedColumnProperty(istruc, "Deg"));
                mapped.Add("Percent", getMappedColumnProperty(istruc, "Percent"));
                mapped.Add("Tube O.D.", getMappedColumnProperty(istruc, "Tube O.D."));
                mapped.Add("Nominal Wall", getMappedColumnProperty(istruc, "Nominal Wall"));
                mapped.Add("Comment", getMappedColumnProperty(istruc, "Comment"));
                mapped.Add("Remaining Wall", getMappedColumnProperty(istruc, "Remaining Wall"));

                Tube tube = getMatchingTube(section, copyFromRow, istruc);
                if (tube != null)
                {
                    copyToRow["Entry"] = getMappedColumn(istruc, copyFromRow, mapped["Entry"]);
                    // Same Zone, Section and name fallback as in copyMappedData, except that the
                    // name comes from the matched tube's section.
                    copyToRow["Section"] = getMappedColumn(istruc, copyFromRow, mapped["Zone"]);
                    if (copyToRow["Section"].ToString() == "")
                    {
                        string s = getMappedColumn(istruc, copyFromRow, mapped["Section"]).ToString();
                        if (string.IsNullOrEmpty(s))
                        {
                            copyToRow["Section"] = tube.Row.Section.Name;
                        }
                        else 
                        {
                            copyToRow["Section"] = s;
                        }
                    }
                    try { copyToRow["Row"] = getMappedColumn(istruc, copyFromRow, mapped["Row"]); }
                    catch
                    {

                    }
                    try { copyToRow["Tube"] = getMappedColumn(istruc, copyFromRow, mapped["Col"]); }
                    catch
                    {

                    }
                    copyToRow["Code"] = getMappedColumn(istruc, copyFromRow, mapped["Code"]);
                    copyToRow["Comment"] = getMappedColumn(istruc, copyFromRow, mapped["Comment"]);
                    copyToRow["Side"] = getMappedColumn(istruc, copyFromRow, mapped["Side"]).ToString();
                    copyToRow["Channel"] = getMappedColumn(istruc, copyFromRow, mapped["Channel"]);

                    try { copyToRow["Landmark"] = getMappedColumn(istruc, copyFromRow, mapped["Landmark"]); }
                    catch
                    {

                    }
                    try { copyToRow["Location"] = getMappedColumn(istruc, copyFromRow, mapped["Location"]); }
                    catch
                    {

                    }
                    try { copyToRow["Extent"] = getMappedColumn(istruc, copyFromRow, mapped["Extent"]); }
                    catch
                    {

                    }
                    // Use PosY_Offset data for TWINS 'C-scan Y' files to have the user defined the Offset values
                    try
                    {

                        if (istruc.IsSelrodexPredefinedType)                            
                        {
                            if ( copyFromRow["ChannelType"].ToString() == "C-scan Y"  || copyFromRow["ChannelType"].ToString() == "C-scan X")
                            {
                                if (!string.IsNullOrEmpty(copyToRow["Landmark"].ToString()))
                                {
                                    copyToRow["Location"] = copyFromRow["PosYLmkOffset"];
                                    if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.English)
                                    {
                                        if (!string.IsNullOrEmpty(copyToRow["Location"].ToString()))
                                        {
                                            double meters = Convert.ToDouble(copyToRow["Location"]) * 1000;
                                            copyToRow["Location"] = Convert.ToDouble(Convert.ToDouble((meters * 0.0394).ToString("##.##")));
                                         }
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(copyToRow["Location"].ToString()))
                                        {
                                            copyToRow["Location"] = Convert.ToDouble(copyToRow["Location"]) * 1000;
                                        }
                                    }
                                }
                            }
                        }
                            
                    }
                    catch
                    {
 
                    }
                    try
                    {
                        // Same Volts rule as in copyMappedData, except that the Double check reads
                        // the matched tube's section table.
                        if (getMappedColumn(istruc, copyFromRow, mapped["Volts"]) != DBNull.Value)
                        {
                            if (istruc.dataProperties.CustomProperty("VOLTS", true).Type == CustomProperty.PropertyType.Number)
                            {
                                Parsing p = new Parsing();
                                copyToRow["Volts"] = p.Val(getMappedColumn(istruc, copyFromRow, mapped["Volts"]).ToString());
                            }
                            else if (tube.Row.Section.DataSource.dataTable.Columns["Volts"].DataType.Name == "Double")
                            {
                                Parsing p = new Parsing();
                                copyToRow["Volts"] = p.Val(getMappedColumn(istruc, copyFromRow, mapped["Volts"]).ToString());
                            }
                            else
                            {
                                copyToRow["Volts"] = getMappedColumn(istruc, copyFromRow, mapped["Volts"]);
                            }
                        }
                    }
                    catch
                    {

                    }
                    try
                    {
                        if (getMappedColumn(istruc, copyFromRow, mapped["Deg"]) != DBNull.Value)
                        {
                                copyToRow["Deg"] = getMappedColumn(istruc, copyFromRow, mapped["Deg"]);
                        }
                    }
                    catch
                    {

                    }
                    try
                    {
                        if (getMappedColumn(istruc, copyFromRow, mapped["Percent"]) != DBNull.Value)
                        {
                            // Unlike copyMappedData, Percent is stored as the formatted string,
                            // such as "12.346", without being parsed back, and the conversion
                            // passes no explicit culture.
                            copyToRow["Percent"] = Convert.ToDouble(getMappedColumn(istruc, copyFromRow, mapped["Percent"])).ToString("0.0##");
                        }
                    }
                    catch
                    {

                    }



                    if (getMappedColumn(istruc, copyFromRow, mapped["Tube O.D."]) != DBNull.Value)
                    {
                        try
                        {
                            // O.D. is likewise stored as formatted text; the zero check then
                            // parses it back with the current culture.
                            copyToRow["Tube O.D."] = Convert.ToDouble(getMappedColumn(istruc, copyFromRow, mapped["Tube O.D."]), System.Globalization.CultureInfo.CurrentCulture).ToString("0.0##");
                            if (Convert.ToDouble(copyToRow["Tube O.D."], System.Globalization.CultureInfo.CurrentCulture) == 0)
                            {
                                if (tube != null)
                                {
                                    if (tube.OD == 0)
                                    {
                                        tube.OD = tube.Row.Section.TubeOD;
                                    }
                                    if (tube.Row.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                                    {
                                        copyToRow["Tube O.D."] = tube.OD / (1 / 25.4);
                                    }
                                    else
                                    {
                                        copyToRow["Tube O.D."] = tube.OD;
                                    }
                                }
                                else
                                {
                                    copyToRow["Tube O.D."] = tube.Row.Section.TubeOD;
                                }

                            }
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        try
                        {
                            if (tube != null)
                            {
                                if (tube.OD == 0)
                                {
                                    tube.OD = tube.Row.Section.TubeOD;
                                    copyToRow["Tube O.D."] = tube.OD;
                                }
                                else
                                {
                                    if (tube.Row.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
                                    {
                                        copyToRow["Tube O.D."] = tube.OD / (1 / 25.4);
                                    }
                                    else
                                    {
                                        copyToRow["Tube O.D."] = tube.OD;
                                    }
                                }

                            }
                            else
                            {
                                copyToRow["Tube O.D."] = tube.Row.Section.TubeOD;
                            }
                        }
                        catch
                        {

                        }
                    }

                    if (getMappedColumn(istruc, copyFromRow, mapped["Nominal Wall"]) != DBNull.Value)
                    {
                        try
                        {
                            // Only codes of type Unspecified keep an imported Nominal Wall here,
                            // whereas copyMappedData also accepts NoDamage. The value is stored
                            // without rounding.
                            if (tube.Row.Section.Layout.Project.GetDefectCodeType(copyToRow["Code"].ToString()) == TubeProUI.Project.CodeTypeEnum.Unspecified)
                            {
                                copyToRow["Nominal Wall"] = Convert.ToDouble(getMappedColumn(istruc, copyFromRow, mapped["Nominal Wall"]), System.Globalization.CultureInfo.CurrentCulture);
                                if (Convert.ToDouble(copyToRow["Nominal Wall"], System.Globalization.CultureInfo.CurrentCulture) == 0)
                                {
                                    if (tube != null)
                                    {
                                        if (tube.Thickness == 0)
                                        {
                                            tube.Thickness = tube.Row.Section.NominalWallThickness;
                                            copyToRow["Nominal Wall"] = tube.Thickness;
                                        }
                                        else
                                        {
                                            copyToRow["Nominal Wall"] = tube.Thickness;
                                        }
                                    }
                                    else
                                    {
                                        copyToRow["Nominal Wall"] = tube.Row.Section.NominalWallThickness;
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        try
                        {
                            if (tube != null)
                            {
                                if (tube.Thickness == 0)
                                {
                                    tube.Thickness = tube.Row.Section.NominalWallThickness;
                                    copyToRow["Nominal Wall"] = tube.Thickness;
                                }
                                else
                                {
                                    copyToRow["Nominal Wall"] = tube.Thickness;
                                }

                            }
                            else
                            {
                                copyToRow["Nominal Wall"] = tube.Row.Section.NominalWallThickness;
                            }
                        }
                        catch
                        {

                        }
                    }


                    // Percent, Nominal Wall -> Actual Wall Loss
                    double actualWallLoss = -1.0d;
                    try
                    {
                        // Same loss rule as in copyMappedData: wall 0.05 and Percent "20.0" give
                        // 0.01.
                        if (copyToRow["Nominal Wall"] != DBNull.Value && copyToRow["Percent"] != DBNull.Value)
                        {
                            actualWallLoss = Convert.ToDouble(copyToRow["Nominal Wall"], System.Globalization.CultureInfo.CurrentCulture) * (Convert.ToDouble(copyToRow["Percent"], System.Globalization.CultureInfo.CurrentCulture) / 100.0d); 
                        }
                    }
                    catch
                    {

                    }

                    if (actualWallLoss > -1.0d)
                    {
                        try
                        {
                            copyToRow["Actual Wall Loss"] = Convert.ToDouble(actualWallLoss.ToString("0.0###"));
                        }
                        catch
                        {
                        }

                        try
                        {
                            // Remaining Wall is stored as formatted text, such as "0.04", while
                            // Actual Wall Loss above is parsed back to a double.
                            copyToRow["Remaining Wall"] = Convert.ToDouble(Convert.ToDouble(copyToRow["Nominal Wall"]) - actualWallLoss).ToString("0.0###");
                        }
                        catch
                        {
                        }
                    }
                    // Only unbound properties are copied here, into the same-named column; bound
                    // properties are not revisited.
                    foreach (KeyValuePair<string, CustomProperty> p in istruc.dataProperties.CustomProperties)
                    {
                        try
                        {
                            if (string.IsNullOrEmpty(p.Value.BoundColumnName) || p.Value.BoundColumnName.ToUpper() == "[NO MAPPING]")
                            {
                                if (copyToRow.Table.Columns.Contains(p.Value.Name))
                                {
                                    copyToRow[p.Value.Name] = copyFromRow[p.Value.Name];
                                }
                            }
                        }
                        catch
                        {
                        }

                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Case-insensitive linear search over the loaded list; the first entry whose code matches
        /// wins, so "abc" finds an entry stored as "ABC". Returns null when nothing matches, or
        /// when an entry with a null Code is reached before a match.
        /// </summary>
        private string getDefaultComment(string code)
        {
            try
            {
                foreach (CodeComment c in comments)
                {
                    if (c.Code.ToUpper() == code.ToUpper())
                    {
                        return c.Comment;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Reads the default comment file under the user's Personal special folder. The first line
        /// is skipped, the second holds a count N, and each of the next N lines is split at ';'
        /// into code and comment: "abc;text" gives Code "abc" and Comment "text". Fields after a
        /// second ';' are dropped. Always returns null.
        /// </summary>
        private string loadDefaultComments()
        {
            try
            {
                // The list is replaced before reading, so a missing file or a bad line leaves only
                // the entries read up to that point.
                comments = new List<CodeComment>();
                using (System.IO.TextReader tr = new System.IO.StreamReader(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MELREMEX.T6\\Template Files\\Default.cmt")))
                {
                    tr.ReadLine();
                    // A non-numeric count throws before any entry is read, leaving the list empty.
                    // A count larger than the lines present stops at the first missing line, where
                    // ReadLine returns null and Split throws. A line without ';' stops the load at
                    // fields[1].
                    int c = Convert.ToInt32(tr.ReadLine());
                    for (int i = 0; i < c; i++)
                    {
                        string line = tr.ReadLine();
                        string[] fields = line.Split(';');
                        CodeComment cc = new CodeComment();
                        cc.Code = fields[0];
                        cc.Comment = fields[1];
                        comments.Add(cc);
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Pairs a code with the comment read for it from the default comment file.
        /// </summary>
        private class CodeComment
        {
            public string Code;
            public string Comment;
        }
        /// <summary>
        /// Plain data holder with public fields; the initializers do not create Columns, so it
        /// stays null until assigned.
        /// </summary>
        public class ColumnRange
        {
            public int Page = -1;
            public int TopRowIndex = -1;
            public int BottomRowIndex = -1;
            public int LeftColIndex = -1;
            public int RightColIndex = -1;
            public List<int> Columns; // for multiple column selection
        }

        #endregion

    }
}
