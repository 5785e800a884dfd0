/*
 * Keeps a registry of macros in the plain-text file Macros.XINI under the app settings path. The
 * file holds a header line naming the format version, then records of one value per line: 11
 * common lines, followed by 3 extra lines for 1.0a, 4 for 1.0b or 5 for 1.0c. RegisterStructure
 * first calls UnregisterStructure to drop a matching record, or to rewrite an older file as 1.0c,
 * and then appends the new record. RegisterAllStructures overwrites the file with a whole list.
 * ListAllMacros parses any of the three versions, drops duplicates, optionally filters by data
 * structure name, sorts by name and renumbers the indexes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using TubeProUI;

namespace RENREDOR.Classes.Objects.StructureHandling
{
    /// <summary>
    /// Holds no state of its own; every method opens the file again, so the file on disk is the
    /// only shared state between calls.
    /// </summary>
    public class MacroRegistry
    {
        #region Registered Macro Handling

        /// <summary>
        /// Adds a macro to the registered macro list
        /// </summary>
        public bool RegisterStructure(Macro ds)
        {
            // Any exception, including one raised while appending, ends the call with false rather
            // than propagating.
            try
            {
                // Empty-named records are skipped on every write, so registering one would have no
                // lasting effect.
                if (ds.Name == "") { return false; }
                bool found = false;
                string header = null;
                // A missing file is created holding only a 1.0c header, so the reader below finds
                // a header and zero records, and the append then matches that header.
                if (!File.Exists(Path.Combine(Globals.APP_SETTINGS_PATH, "Macros.XINI")))
                {
                    using (StreamWriter sw = File.CreateText(Path.Combine(Globals.APP_SETTINGS_PATH, "Macros.XINI")))
                    {
                        sw.WriteLine("Registered Macros: 1.0c");
                    }
                }

                //Check if the structure is already added
                try
                {
                    using (StreamReader rw = File.OpenText(Path.Combine(Globals.APP_SETTINGS_PATH, "Macros.XINI")))
                    {
                        // The header decides how many extra lines each record has, and whether the
                        // file must be rewritten before appending.
                        header = rw.ReadLine();
                        while (!rw.EndOfStream)
                        {
                            // Each pass consumes exactly one record; of its lines, only the 2nd
                            // (name) and 8th (data structure name) are kept for matching.
                            rw.ReadLine(); //Index - not needed
                            string Name = rw.ReadLine();
                            rw.ReadLine(); //Active - not needed
                            rw.ReadLine(); //Caption - not needed
                            rw.ReadLine(); //Math script - not needed
                            rw.ReadLine(); //Value - not needed
                            rw.ReadLine(); //Result - not needed
                            string DataTypeName = rw.ReadLine();
                            rw.ReadLine(); //Format - not needed
                            rw.ReadLine(); //Prefix - not needed
                            rw.ReadLine(); //Suffix - not needed

                            // A header matching none of the three versions skips no extra lines,
                            // so the stream must hold only the 11 common lines per record for it
                            // to stay aligned.
                            if (header == "Registered Macros: 1.0a")
                            {
                                rw.ReadLine(); //Shape - not needed
                                rw.ReadLine(); //Text - not needed
                                rw.ReadLine(); //Color - not needed
                            }
                            else if (header == "Registered Macros: 1.0b")
                            {
                                rw.ReadLine(); //Shape - not needed
                                rw.ReadLine(); //Text - not needed
                                rw.ReadLine(); //Color - not needed
                                rw.ReadLine(); //NonClassifying - not needed
                            }
                            else if (header == "Registered Macros: 1.0c")
                            {
                                rw.ReadLine(); //Shape - not needed
                                rw.ReadLine(); //Text - not needed
                                rw.ReadLine(); //Color - not needed
                                rw.ReadLine(); //NonClassifying - not needed
                                rw.ReadLine(); //TextColor - not needed
                            }


                            //Find
                            if (!string.IsNullOrEmpty(Name) && Name.ToUpper() == ds.Name.ToUpper() && DataTypeName == ds.dataStructureName)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                }
                catch { }

                // An older-version file is rewritten as 1.0c by UnregisterStructure too, as the
                // append below writes 1.0c records.
                if (found || header != "Registered Macros: 1.0c")
                {
                    // The return value is not checked, so the append below runs even if the
                    // rewrite returned false.
                    UnregisterStructure(ds);
                }

                // Appending is only consistent because the file now carries a 1.0c header and 1.0c
                // records.
                using (StreamWriter sw = File.AppendText(Path.Combine(Globals.APP_SETTINGS_PATH, "Macros.XINI")))
                {
                    if (ds.Name != "")
                    {
                        // This field order is the one the three readers expect; changing it here
                        // requires the same change in every reader and writer.
                        sw.WriteLine(ds.Index);
                        sw.WriteLine(ds.Name);
                        sw.WriteLine(ds.Active);
                        sw.WriteLine(ds.Caption);
                        sw.WriteLine(ds.Script);
                        sw.WriteLine(ds.Value);
                        // Invariant culture keeps the decimal point fixed, so 1.5 is written as
                        // "1.5" under any system locale and parses back the same way.
                        sw.WriteLine(ds.Result.ToString(CultureInfo.InvariantCulture));
                        sw.WriteLine(ds.dataStructureName);
                        sw.WriteLine(ds.FormatString);
                        sw.WriteLine(ds.PrefixString);
                        sw.WriteLine(ds.SuffixString);
                        // The enum is stored as its integer and the colors as ARGB integers, which
                        // the readers turn back with a cast and Color.FromArgb.
                        sw.WriteLine((int)ds.Symbol.Shape);
                        sw.WriteLine(ds.Symbol.Text);
                        sw.WriteLine(ds.Symbol.Color.ToArgb());
                        sw.WriteLine(ds.NonClassifying);
                        sw.WriteLine(ds.TextColor.ToArgb());
                    }
                }

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Removes a macro from the registered macro list
        /// </summary>
        public bool UnregisterStructure(Macro ds)
        {
            // Any failure outside the inner read block, such as creating the file, returns false.
            try
            {
                //Load all the valid registered macros into a list
                List<Macro> ls = new List<Macro>();
                // Only a missing file is tolerated while reading; every other read error returns
                // false before the file is recreated, so the rewrite never runs on a partly parsed
                // list.
                try
                {
                    using (StreamReader rw = File.OpenText(Path.Combine(Globals.APP_SETTINGS_PATH, "Macros.XINI")))
                    {
                        string header = rw.ReadLine();
                        // The do-while reads one record even when only the header exists. There
                        // ReadLine returns null, Convert.ToInt32(null) gives 0 and
                        // Convert.ToBoolean(null) gives false, so nothing throws, and the
                        // resulting record has a null Name and is skipped below.
                        do
                        {
                            Macro nmac = new Macro();
                            string indexstr = rw.ReadLine();
                            // A non-numeric index line throws FormatException, which the generic
                            // catch turns into false with the file left unchanged.
                            nmac.Index = Convert.ToInt32(indexstr);
                            nmac.Name = rw.ReadLine();
                            nmac.Active = Convert.ToBoolean(rw.ReadLine());
                            nmac.Caption = rw.ReadLine();
                            nmac.Script = rw.ReadLine();
                            nmac.Value = rw.ReadLine();
                            nmac.Result = Convert.ToDouble(rw.ReadLine(), CultureInfo.InvariantCulture);
                            nmac.dataStructureName = rw.ReadLine();
                            nmac.FormatString = rw.ReadLine();
                            nmac.PrefixString = rw.ReadLine();
                            nmac.SuffixString = rw.ReadLine();

                            if (header == "Registered Macros: 1.0a")
                            {
                                nmac.Symbol = new GUI.Elements.Symbol();
                                nmac.Symbol.Shape = (GUI.Elements.Symbol.SymbolShape)Convert.ToInt32(rw.ReadLine());
                                nmac.Symbol.Text = rw.ReadLine();
                                nmac.Symbol.Color = System.Drawing.Color.FromArgb(Convert.ToInt32(rw.ReadLine()));
                            }
                            else if (header == "Registered Macros: 1.0b")
                            {
                                nmac.Symbol = new GUI.Elements.Symbol();
                                nmac.Symbol.Shape = (GUI.Elements.Symbol.SymbolShape)Convert.ToInt32(rw.ReadLine());
                                nmac.Symbol.Text = rw.ReadLine();
                                nmac.Symbol.Color = System.Drawing.Color.FromArgb(Convert.ToInt32(rw.ReadLine()));
                                nmac.NonClassifying = Convert.ToBoolean(rw.ReadLine());
                            }
                            else if (header == "Registered Macros: 1.0c")
                            {
                                nmac.Symbol = new GUI.Elements.Symbol();
                                nmac.Symbol.Shape = (GUI.Elements.Symbol.SymbolShape)Convert.ToInt32(rw.ReadLine());
                                nmac.Symbol.Text = rw.ReadLine();
                                nmac.Symbol.Color = System.Drawing.Color.FromArgb(Convert.ToInt32(rw.ReadLine()));
                                nmac.NonClassifying = Convert.ToBoolean(rw.ReadLine());
                                nmac.TextColor = System.Drawing.Color.FromArgb(Convert.ToInt32(rw.ReadLine()));
                            }

                            // The record being unregistered is left out by name, ignoring case,
                            // together with an exact data structure name; empty-named records are
                            // also dropped.
                            if (nmac.Name != null)
                            {
                                if (!(nmac.Name.ToUpper() == ds.Name.ToUpper() && nmac.dataStructureName == ds.dataStructureName))
                                {
                                    if (nmac.Name != "") { ls.Add(nmac); }
                                }
                            }
                        } while (!rw.EndOfStream);
                    }
                }
                catch (FileNotFoundException) { }
                catch { return false; }

                //Remove the structure , and re-save the file.
                using (StreamWriter swg = File.CreateText(Path.Combine(Globals.APP_SETTINGS_PATH, "Macros.XINI")))
                {
                    // Writing a 1.0c header converts an older file; fields its records lacked are
                    // written from whatever a new Macro holds for them.
                    swg.WriteLine("Registered Macros: 1.0c");
                    foreach (Macro dsfs in ls)
                    {
                        // Each record is written in the same field order that RegisterStructure
                        // appends.
                        if (dsfs.Name != "")
                        {
                            swg.WriteLine(dsfs.Index);
                            swg.WriteLine(dsfs.Name);
                            swg.WriteLine(dsfs.Active);
                            swg.WriteLine(dsfs.Caption);
                            swg.WriteLine(dsfs.Script);
                            swg.WriteLine(dsfs.Value);
                            swg.WriteLine(dsfs.Result.ToString(CultureInfo.InvariantCulture));
                            swg.WriteLine(dsfs.dataStructureName);
                            swg.WriteLine(dsfs.FormatString);
                            swg.WriteLine(dsfs.PrefixString);
                            swg.WriteLine(dsfs.SuffixString);
                            swg.WriteLine((int)dsfs.Symbol.Shape);
                            swg.WriteLine(dsfs.Symbol.Text);
                            swg.WriteLine(dsfs.Symbol.Color.ToArgb());
                            swg.WriteLine(dsfs.NonClassifying);
                            swg.WriteLine(dsfs.TextColor.ToArgb());
                        }
                    }
                }

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// An empty DataStructureName returns macros of every data structure; any other value keeps
        /// only exact, case-sensitive matches.
        /// </summary>
        public List<Macro> ListAllMacros(string DataStructureName = "")
        {
            try
            {
                // This object is disposed once the list has been built and renumbered.
                var dummy_md = new GUI.Elements.Shapes().GetInitalizedMD();

                List<Macro> data = new List<Macro>();
                try
                {
                    using (StreamReader rw = File.OpenText(Path.Combine(Globals.APP_SETTINGS_PATH, "Macros.XINI")))
                    {
                        string header = rw.ReadLine();
                        // A file with only its header (as an empty registry is saved) holds no
                        // record, so nothing is read past it.
                        while (!rw.EndOfStream)
                        {
                            Macro nmac = new Macro();
                            nmac.Index = Convert.ToInt32(rw.ReadLine());
                            // Text fields are trimmed here, unlike in UnregisterStructure. A
                            // truncated record yields a null line, and Trim on null throws, which
                            // ends reading at the catch below.
                            nmac.Name = rw.ReadLine().Trim();
                            nmac.Active = Convert.ToBoolean(rw.ReadLine());
                            nmac.Caption = rw.ReadLine().Trim();
                            nmac.Script = rw.ReadLine().Trim();
                            nmac.Value = rw.ReadLine().Trim();
                            nmac.Result = Convert.ToDouble(rw.ReadLine(), CultureInfo.InvariantCulture);
                            nmac.dataStructureName = rw.ReadLine().Trim();
                            nmac.FormatString = rw.ReadLine().Trim();
                            nmac.PrefixString = rw.ReadLine().Trim();
                            nmac.SuffixString = rw.ReadLine().Trim();

                            // The extra lines per version follow the same layout as in
                            // UnregisterStructure.
                            if (header == "Registered Macros: 1.0a")
                            {
                                nmac.Symbol = new GUI.Elements.Symbol();
                                nmac.Symbol.Shape = (GUI.Elements.Symbol.SymbolShape)Convert.ToInt32(rw.ReadLine());
                                nmac.Symbol.Text = rw.ReadLine();
                                nmac.Symbol.Color = System.Drawing.Color.FromArgb(Convert.ToInt32(rw.ReadLine()));
                            }
                            else if (header == "Registered Macros: 1.0b")
                            {
                                nmac.Symbol = new GUI.Elements.Symbol();
                                nmac.Symbol.Shape = (GUI.Elements.Symbol.SymbolShape)Convert.ToInt32(rw.ReadLine());
                                nmac.Symbol.Text = rw.ReadLine();
                                nmac.Symbol.Color = System.Drawing.Color.FromArgb(Convert.ToInt32(rw.ReadLine()));
                                nmac.NonClassifying = Convert.ToBoolean(rw.ReadLine());
                            }
                            else if (header == "Registered Macros: 1.0c")
                            {
                                nmac.Symbol = new GUI.Elements.Symbol();
                                nmac.Symbol.Shape = (GUI.Elements.Symbol.SymbolShape)Convert.ToInt32(rw.ReadLine());
                                nmac.Symbol.Text = rw.ReadLine();
                                nmac.Symbol.Color = System.Drawing.Color.FromArgb(Convert.ToInt32(rw.ReadLine()));
                                nmac.NonClassifying = Convert.ToBoolean(rw.ReadLine());
                                nmac.TextColor = System.Drawing.Color.FromArgb(Convert.ToInt32(rw.ReadLine()));
                            }

                            //Ensure unique
                            if (ensureUniqueInList(data, nmac))
                            {
                                // The shape update runs only for records that are kept.
                                nmac.Symbol.UpdateShape();
                                if (nmac.Name != null)
                                {
                                    if (DataStructureName != "")
                                    {
                                        if (nmac.dataStructureName == DataStructureName)
                                        {
                                            data.Add(nmac);
                                        }
                                    }
                                    else
                                    {
                                        data.Add(nmac);
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }

                // Null names sort first; other names use string CompareTo, which is
                // culture-sensitive.
                data.Sort(delegate (Macro x, Macro y)
                {
                    if (x.Name == null && y.Name == null) return 0;
                    else if (x.Name == null) return -1;
                    else if (y.Name == null) return 1;
                    else return x.Name.CompareTo(y.Name);
                });

                //fix index
                var cindex = 0;
                // The stored Index plays no part in the order. Records "b" and "a" stored with
                // indexes 5 and 2 come back as "a" = 0 and "b" = 1.
                foreach (Macro man in data)
                {
                    man.Index = cindex;
                    cindex++;
                }

                dummy_md.Dispose();
                return data;
            }
            catch
            {
                // An error outside the read block, such as creating or disposing the object,
                // returns an empty list instead of throwing.
                return new List<Macro>();
            }
        }

        /// <summary>
        /// Returns true when no entry shares both the name and the data structure name ignoring
        /// case, so "Sum"/"Tube" clashes with "SUM"/"tube".
        /// </summary>
        private bool ensureUniqueInList(List<Macro> list, Macro ca)
        {
            foreach (var m in list)
            {
                if (m.Name.ToUpper() == ca.Name.ToUpper() && m.dataStructureName.ToUpper() == ca.dataStructureName.ToUpper())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces the whole file with the given list in its given order under a 1.0c header,
        /// skipping empty-named macros, and returns false on any error.
        /// </summary>
        public bool RegisterAllStructures(List<Macro> sa)
        {
            try
            {
                using (StreamWriter swg = File.CreateText(Path.Combine(Globals.APP_SETTINGS_PATH, "Macros.XINI")))
                {
                    swg.WriteLine("Registered Macros: 1.0c");
                    foreach (Macro dsfs in sa)
                    {
                        if (dsfs.Name != "")
                        {
                            // Indexes are written as given; ListAllMacros renumbers them on the
                            // next read anyway.
                            swg.WriteLine(dsfs.Index);
                            swg.WriteLine(dsfs.Name);
                            swg.WriteLine(dsfs.Active);
                            swg.WriteLine(dsfs.Caption);
                            swg.WriteLine(dsfs.Script);
                            swg.WriteLine(dsfs.Value);
                            swg.WriteLine(dsfs.Result.ToString(CultureInfo.InvariantCulture));
                            swg.WriteLine(dsfs.dataStructureName);
                            swg.WriteLine(dsfs.FormatString);
                            swg.WriteLine(dsfs.PrefixString);
                            swg.WriteLine(dsfs.SuffixString);
                            swg.WriteLine((int)dsfs.Symbol.Shape);
                            swg.WriteLine(dsfs.Symbol.Text);
                            swg.WriteLine(dsfs.Symbol.Color.ToArgb());
                            swg.WriteLine(dsfs.NonClassifying);
                            swg.WriteLine(dsfs.TextColor.ToArgb());
                        }
                    }
                }

                return true;
            }
            catch { return false; }
        }
        #endregion
    }
}
