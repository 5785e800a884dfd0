/*
 * Keeps a registry of counters in the text file Counters.XINI under the application settings path.
 * The file is one header line naming the format version, followed by fixed-length records with one
 * value per line. RegisterStructure scans for a record with the same name and data structure name,
 * calls UnregisterStructure to drop that record or to rewrite an older-version file, then appends
 * the new record. UnregisterStructure and RegisterAllStructures rebuild the file from scratch in
 * the 1.0e layout. ListAllCounters parses every layout, drops duplicates, sorts by name and
 * renumbers. The four public methods build the same path, so they must agree on field order and on
 * record length per version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RENREDOR.Classes.Objects;
using System.Drawing;
using TubeProUI;

namespace RENREDOR.Classes.Objects.StructureHandling
{
    /// <summary>
    /// Holds no fields; every call reopens the file, so the file on disk is the only state shared
    /// between calls.
    /// </summary>
    public class CounterRegistry
    {
        /// <summary>
        /// Returns false for an empty name, or when an exception escapes the file creation or the
        /// append. Otherwise the counter ends up stored exactly once and the method returns true.
        /// </summary>
        public bool RegisterStructure(Counter ds)
        {
            try
            {
                if (ds.Name == "")
                {
                    return false;
                }
                else
                {
                    bool alreadyRegistered = false;
                    string version = null;

                    // A missing file is created holding only the 1.0e header, so the scan below
                    // finds no records and the version check after it passes.
                    if (!System.IO.File.Exists(System.IO.Path.Combine(Globals.APP_SETTINGS_PATH, "Counters.XINI")))
                    {
                        using (System.IO.StreamWriter fw = System.IO.File.CreateText(System.IO.Path.Combine(Globals.APP_SETTINGS_PATH, "Counters.XINI")))
                        {
                            fw.WriteLine("Registered Counters: 1.0e");
                        }
                    }

                    try
                    {
                        using (System.IO.StreamReader re = File.OpenText(System.IO.Path.Combine(Globals.APP_SETTINGS_PATH, "Counters.XINI")))
                        {
                            string input = null;
                            // The header line picks the record layout; an empty file gives null
                            // here, which fails the 1.0e check below and makes UnregisterStructure
                            // write a fresh header.
                            version = re.ReadLine();
                            while (re.EndOfStream == false)
                            {
                                // Each pass must consume exactly one record: eight base lines,
                                // three symbol lines for any version but 1.0a, then one, two or
                                // three more for 1.0c, 1.0d and 1.0e. For 1.0e that is 8 + 3 + 3 =
                                // 14 lines, matching the 14 written below. Only the name (second
                                // line) and the data structure name (fifth line) are kept.
                                re.ReadLine();
                                input = re.ReadLine();
                                re.ReadLine();
                                re.ReadLine();
                                string dataStructureName = re.ReadLine();
                                re.ReadLine();
                                re.ReadLine();
                                re.ReadLine();

                                // A header naming no listed version other than 1.0a still gets the
                                // three symbol lines, so its records are read as 11 lines here and
                                // in both readers.
                                if (version != "Registered Counters: 1.0a")
                                {
                                    re.ReadLine();
                                    re.ReadLine();
                                    re.ReadLine();
                                }
                                if (version == "Registered Counters: 1.0c")
                                {
                                    re.ReadLine();
                                }
                                else if (version == "Registered Counters: 1.0d")
                                {
                                    re.ReadLine();
                                    re.ReadLine();
                                }
                                else if (version == "Registered Counters: 1.0e")
                                {
                                    re.ReadLine();
                                    re.ReadLine();
                                    re.ReadLine();
                                }

                                // The name match ignores case but the data structure name must
                                // match exactly. If the file ends early, input is null, ToUpper
                                // throws into the empty catch, and the scan ends with no match.
                                if (input.ToUpper() == ds.Name.ToUpper() && dataStructureName == ds.dataStructureName)//don't need to check the rest
                                {
                                    alreadyRegistered = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The duplicate is removed before the append. UnregisterStructure also
                    // rewrites the whole file in 1.0e layout, so an older-version file is
                    // rewritten first too, because the append below always writes 1.0e records.
                    if (alreadyRegistered || version != "Registered Counters: 1.0e")
                    {
                        UnregisterStructure(ds);
                    }

                    // The record order here must match the 1.0e reader and the other two writers
                    // exactly.
                    using (System.IO.StreamWriter fw2 = System.IO.File.AppendText(System.IO.Path.Combine(Globals.APP_SETTINGS_PATH, "Counters.XINI")))
                    {
                        // WriteLine stores booleans as True or False, which Convert.ToBoolean
                        // reads back; enums are written as ints and colors as signed ARGB
                        // integers, restored by the casts and Color.FromArgb in the readers.
                        fw2.WriteLine(ds.Index.ToString());
                        fw2.WriteLine(ds.Name);
                        fw2.WriteLine(ds.Active);
                        fw2.WriteLine(ds.Caption);
                        fw2.WriteLine(ds.dataStructureName);
                        fw2.WriteLine(Convert.ToInt32(ds.ReturnType));
                        fw2.WriteLine(ds.ReturnColumnName);
                        fw2.WriteLine(ds.Conditions);
                        fw2.WriteLine((int)ds.Symbol.Shape);
                        fw2.WriteLine(ds.Symbol.Text);
                        fw2.WriteLine(ds.Symbol.Color.ToArgb());
                        fw2.WriteLine(ds.Symbol.Filled);
                        fw2.WriteLine(ds.NonClassifying);
                        fw2.WriteLine(ds.TextColor.ToArgb());
                    }

                    return true;
                }
            }
            catch
            {
                // Reached when the file can't be created or appended to, or when ds.Symbol is null
                // during the append.
                return false;
            }
        }

        /// <summary>
        /// Rewrites the file in 1.0e layout without the entry matching ds, using the same match
        /// rule as RegisterStructure. Entries with empty names are also dropped. If the read fails
        /// partway, the file is left as it was and false is returned.
        /// </summary>
        public bool UnregisterStructure(Counter ds)
        {
            try
            {
                List<Counter> newdsList = new List<Counter>();

                //now read the file and store entries that the name is different
                try
                {
                    using (StreamReader re = File.OpenText(System.IO.Path.Combine(Globals.APP_SETTINGS_PATH, "Counters.XINI")))
                    {
                        string version = re.ReadLine();
                        while (re.EndOfStream == false)
                        {
                            Counter newdsentry = new Counter();
                            // Convert.ToInt32 and Convert.ToBoolean return 0 and false for a null
                            // string, so a record cut short at the end of the file parses to
                            // defaults instead of throwing. Its Name is then null and the check
                            // below drops it.
                            newdsentry.Index = Convert.ToInt32(re.ReadLine());
                            newdsentry.Name = re.ReadLine();
                            newdsentry.Active = Convert.ToBoolean(re.ReadLine());
                            newdsentry.Caption = re.ReadLine();
                            newdsentry.dataStructureName = re.ReadLine();
                            newdsentry.ReturnType = (Counter.ReturnTypeConstants)Convert.ToInt32(re.ReadLine());
                            newdsentry.ReturnColumnName = re.ReadLine();
                            newdsentry.Conditions = re.ReadLine();
                            // A 1.0a record creates no Symbol here, so the rewrite below
                            // serializes whatever Symbol the Counter constructor left in place.
                            if (version != "Registered Counters: 1.0a")
                            {
                                newdsentry.Symbol = new GUI.Elements.Symbol();
                                newdsentry.Symbol.Shape = (GUI.Elements.Symbol.SymbolShape) Convert.ToInt32(re.ReadLine());
                                newdsentry.Symbol.Text = re.ReadLine();
                                newdsentry.Symbol.Color = Color.FromArgb(Convert.ToInt32(re.ReadLine()));
                            }
                            if (version == "Registered Counters: 1.0c")
                            {
                                newdsentry.Symbol.Filled = Convert.ToBoolean(re.ReadLine());
                            }
                            else if (version == "Registered Counters: 1.0d")
                            {
                                newdsentry.Symbol.Filled = Convert.ToBoolean(re.ReadLine());
                                newdsentry.NonClassifying = Convert.ToBoolean(re.ReadLine());
                            }
                            else if (version == "Registered Counters: 1.0e")
                            {
                                newdsentry.Symbol.Filled = Convert.ToBoolean(re.ReadLine());
                                newdsentry.NonClassifying = Convert.ToBoolean(re.ReadLine());
                                newdsentry.TextColor = Color.FromArgb(Convert.ToInt32(re.ReadLine()));
                            }

                            if (newdsentry.Name != null && newdsentry.Name != "")
                            {
                                //delete only the requested entry
                                if (newdsentry.Name.ToUpper() == ds.Name.ToUpper() && newdsentry.dataStructureName == ds.dataStructureName)
                                {
                                    //we don't need to add it
                                }
                                else
                                {
                                    if (newdsentry.Name != "")
                                    {
                                        newdsList.Add(newdsentry);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (FileNotFoundException)
                {
                }
                catch
                {
                    // Any other read error, such as a line that isn't a number, returns before
                    // File.CreateText can truncate the file. A missing file falls through instead
                    // and is recreated holding only the header.
                    return false;
                }

                //write the file again
                using (StreamWriter re2 = File.CreateText(System.IO.Path.Combine(Globals.APP_SETTINGS_PATH, "Counters.XINI")))
                {
                    re2.WriteLine("Registered Counters: 1.0e");
                    foreach (Counter c in newdsList)
                    {
                        // Field order must match RegisterStructure's append and
                        // RegisterAllStructures. Index values are written as read, so the gap left
                        // by a removed entry stays until ListAllCounters renumbers.
                        re2.WriteLine(c.Index.ToString());
                        re2.WriteLine(c.Name);
                        re2.WriteLine(c.Active);
                        re2.WriteLine(c.Caption);
                        re2.WriteLine(c.dataStructureName);
                        re2.WriteLine(Convert.ToInt32(c.ReturnType));
                        re2.WriteLine(c.ReturnColumnName);
                        re2.WriteLine(c.Conditions);
                        re2.WriteLine((int)c.Symbol.Shape);
                        re2.WriteLine(c.Symbol.Text);
                        re2.WriteLine(c.Symbol.Color.ToArgb());
                        re2.WriteLine(c.Symbol.Filled);
                        re2.WriteLine(c.NonClassifying);
                        re2.WriteLine(c.TextColor.ToArgb());
                    }
                }

                return true;
            }
            catch
            {
                // Reached when the file can't be created, or when a kept entry has a null Symbol.
                return false;
            }
        }

        /// <summary>
        /// Returns the counters for the given data structure name, or all counters when the
        /// argument is empty, sorted by name and with Index renumbered from 0. Text fields are
        /// trimmed. A read failure keeps the entries parsed before it, and a failure outside the
        /// read returns an empty list.
        /// </summary>
        public List<Counter> ListAllCounters(string DataStructureName = "")
        {
            try
            {
                List<Counter> sa = new List<Counter>();

                //now read the file and store every unique entry
                try
                {
                    using (StreamReader re = File.OpenText(System.IO.Path.Combine(Globals.APP_SETTINGS_PATH, "Counters.XINI")))
                    {
                        string version = re.ReadLine();
                        while (re.EndOfStream == false)
                        {
                            Counter tempsa = new Counter();
                            tempsa.Index = Convert.ToInt32(re.ReadLine());
                            // Trim throws on a null line, so a record cut short ends the read
                            // through the empty catch and keeps only the earlier entries.
                            tempsa.Name = re.ReadLine().Trim();
                            tempsa.Active = Convert.ToBoolean(re.ReadLine());
                            tempsa.Caption = re.ReadLine().Trim();
                            tempsa.dataStructureName = re.ReadLine().Trim();
                            tempsa.ReturnType = (Counter.ReturnTypeConstants)Convert.ToInt32(re.ReadLine());
                            tempsa.ReturnColumnName = re.ReadLine().Trim();
                            tempsa.Conditions = re.ReadLine().Trim();
                            if (version != "Registered Counters: 1.0a")
                            {
                                tempsa.Symbol = new GUI.Elements.Symbol();
                                tempsa.Symbol.Shape = (GUI.Elements.Symbol.SymbolShape)Convert.ToInt32(re.ReadLine());
                                tempsa.Symbol.Text = re.ReadLine().Trim();
                                tempsa.Symbol.Color = Color.FromArgb(Convert.ToInt32(re.ReadLine()));
                            }
                            if (version == "Registered Counters: 1.0c")
                            {
                                tempsa.Symbol.Filled = Convert.ToBoolean(re.ReadLine());
                            }
                            else if (version == "Registered Counters: 1.0d")
                            {
                                tempsa.Symbol.Filled = Convert.ToBoolean(re.ReadLine());
                                tempsa.NonClassifying = Convert.ToBoolean(re.ReadLine());
                            }
                            else if (version == "Registered Counters: 1.0e")
                            {
                                tempsa.Symbol.Filled = Convert.ToBoolean(re.ReadLine());
                                tempsa.NonClassifying = Convert.ToBoolean(re.ReadLine());
                                tempsa.TextColor = Color.FromArgb(Convert.ToInt32(re.ReadLine()));
                            }
                            // Only entries already accepted are compared, so the first occurrence
                            // in file order wins and later duplicates are skipped.
                            if (ensureUniqueInList(sa, tempsa))
                            {
                                tempsa.Symbol.UpdateShape();
                                if (tempsa.Name != null)
                                {
                                    // The filter compares data structure names exactly, unlike the
                                    // case-insensitive duplicate check.
                                    if (DataStructureName != "")
                                    {
                                        if (tempsa.dataStructureName == DataStructureName)
                                        {
                                            sa.Add(tempsa);
                                        }
                                    }
                                    else
                                    {
                                        sa.Add(tempsa);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                #region Sort the counters
                // Null names sort first; the rest are ordered by String.CompareTo under the
                // current culture, so stored Beta then Alpha come out as Alpha, Beta.
                sa.Sort(delegate(Counter x, Counter y)
                {
                    if (x.Name == null && y.Name == null)
                    {
                        return 0;
                    }
                    else if (x.Name == null)
                    {
                        return -1;
                    }
                    else if (y.Name == null)
                    {
                        return 1;
                    }
                    else
                    {
                        return x.Name.CompareTo(y.Name);
                    }
                }
                );
                #endregion

                #region Renumber the Index, just in case, some were deleted
                // Indices become 0..n-1 in sorted order; stored indices 3 and 7 become 0 and 1.
                // Only the returned objects change, not the file.
                int index = 0;
                foreach (Counter c in sa)
                {
                    c.Index = index;
                    index++;
                }
                #endregion

                return sa;
            }
            catch
            {
                return new List<Counter>();
            }
        }

        /// <summary>
        /// Returns true when no entry in list has the same name and data structure name as ca, with
        /// both compared case-insensitively; an empty list gives true. A null name or data
        /// structure name on either side throws.
        /// </summary>
        private bool ensureUniqueInList(List<Counter> list, Counter ca)
        {
            foreach (Counter c in list)
            {
                if (c.Name.ToUpper() == ca.Name.ToUpper() && c.dataStructureName.ToUpper() == ca.dataStructureName.ToUpper())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces the whole file with sa in list order, writing each Index as given, with no
        /// duplicate check or renumbering. An empty list leaves only the header; any exception,
        /// such as a null Symbol, returns false.
        /// </summary>
        public bool RegisterAllStructures(List<Counter> sa)
        {
            try
            {
                //write the file again
                using (StreamWriter re2 = File.CreateText(System.IO.Path.Combine(Globals.APP_SETTINGS_PATH, "Counters.XINI")))
                {
                    re2.WriteLine("Registered Counters: 1.0e");
                    foreach (Counter c in sa)
                    {
                        re2.WriteLine(c.Index.ToString());
                        re2.WriteLine(c.Name);
                        re2.WriteLine(c.Active);
                        re2.WriteLine(c.Caption);
                        re2.WriteLine(c.dataStructureName);
                        re2.WriteLine(Convert.ToInt32(c.ReturnType));
                        re2.WriteLine(c.ReturnColumnName);
                        re2.WriteLine(c.Conditions);
                        re2.WriteLine((int)c.Symbol.Shape);
                        re2.WriteLine(c.Symbol.Text);
                        re2.WriteLine(c.Symbol.Color.ToArgb());
                        re2.WriteLine(c.Symbol.Filled);
                        re2.WriteLine(c.NonClassifying);
                        re2.WriteLine(c.TextColor.ToArgb());
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
