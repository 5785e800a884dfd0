/*
 * Keeps a list of template files in the text file Templates.XINI under Globals.APP_SETTINGS_PATH,
 * and converts between template type names, enum values, file extensions and file dialog filters.
 * The file holds one header line followed by five-line records: filename, template type as an
 * integer, name, extension and description. RegisterStructure scans the records and, on a filename
 * match, calls UnregisterStructure to rewrite the file without that record before appending the
 * new one. ListAllTemplates reads the same layout and filters it by type. RegisterStructure,
 * UnregisterStructure(RegTemplateEntry) and ListAllTemplates catch every exception and report
 * failure as false or null.
 */
namespace RENREDOR.Classes.Objects.StructureHandling
{
    using DevExpress.Spreadsheet;
    using RENREDOR.Classes;
    using RENREDOR.Classes.Objects.DocumentObjects;
    using GUI;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using TubeProUI;

    public class TemplateRegistry
    {
        /// <summary>
        /// The registry file stores the integer values of these members, so reordering or inserting
        /// members changes how existing records are read.
        /// </summary>
        public enum TemplateTypes
        {
            None, DataSource, Drawing, Spreadsheet, Document, Chart, ImportStructure, Image, PropertyGroup, ImportAndPropertyStructure, PropertyStructure
        }

        /// <summary>
        /// One registry record, as read from or written to Templates.XINI.
        /// </summary>
        public class RegTemplateEntry
        {
            private string _filename;
            /// <summary>
            /// Reading expands a literal %USERPROFILE% token to the user's documents folder
            /// (SpecialFolder.Personal), while the stored text keeps the token; the token match is
            /// case-sensitive.
            /// </summary>
            public string Filename
            {
                get
                {
                    if (_filename.Contains("%USERPROFILE%"))
                    {
                        return _filename.Replace("%USERPROFILE%", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    }
                    return _filename;
                }
                set
                {
                    _filename = value;
                }
            }
            public TemplateTypes TemplateType { get; set; }
            public string Name { get; set; }
            public string FileExt { get; set; }
            public string Description { get; set; }
        }


        /// <summary>
        /// Maps a type name to its enum member. The names match the members' ToString text, so
        /// values written by PopulateTemplateProperties read back unchanged. Matching is
        /// case-sensitive, and any unknown text, including null, gives None.
        /// </summary>
        public TemplateTypes TemplateType(string typeName)
        {
            switch (typeName)
            {
                case "DataSource":
                    return TemplateTypes.DataSource;
                case "Drawing":
                    return TemplateTypes.Drawing;
                case "Spreadsheet":
                    return TemplateTypes.Spreadsheet;
                case "Document":
                    return TemplateTypes.Document;
                case "Chart":
                    return TemplateTypes.Chart;
                case "ImportStructure":
                    return TemplateTypes.ImportStructure;
                case "Image":
                    return TemplateTypes.Image;
                case "PropertyGroup":
                    return TemplateTypes.PropertyGroup;
                case "ImportAndPropertyStructure":
                    return TemplateTypes.ImportAndPropertyStructure;
                case "PropertyStructure":
                    return TemplateTypes.PropertyStructure;
                default:
                    return TemplateTypes.None;

            }
        }

        /// <summary>
        /// Returns a Windows Forms file dialog filter made of description|pattern pairs;
        /// ImportAndPropertyStructure gets two pairs, and None gives null.
        /// </summary>
        public string FilterString(TemplateTypes type)
        {
            switch (type)
            {
                case TemplateTypes.DataSource:
                    return "Data Source Templates (*.DSTPL)|*.DSTPL";
                case TemplateTypes.Drawing:
                    return "Drawing Templates (*.DRTPL)|*.DRTPL";
                case TemplateTypes.Spreadsheet:
                    return "Spreadsheet Templates (*.SSTPL)|*.SSTPL";
                case TemplateTypes.Document:
                    return "Document Templates (*.DCTPL)|*.DCTPL";
                case TemplateTypes.Chart:
                    return "Chart Templates (*.CHTPL)|*.CHTPL";
                case TemplateTypes.ImportStructure:
                    return "Import Structure Templates (*.ISTPL)|*.ISTPL";
                case TemplateTypes.Image:
                    return "Image Templates (*.IMTPL)|*.IMTPL";
                case TemplateTypes.PropertyGroup:
                    return "Property Group Templates (*.PGTPL)|*.PGTPL";
                case TemplateTypes.PropertyStructure:
                    return "Property Structure Templates (*.PSTPL)|*.PSTPL";
                case TemplateTypes.ImportAndPropertyStructure:
                    return "Property Structure Templates (*.PSTPL)|*.PSTPL|Import Structure Templates (*.ISTPL)|*.ISTPL";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the extension without a dot; PropertyStructure, ImportAndPropertyStructure and
        /// None give null.
        /// </summary>
        public string FileExt(TemplateTypes type)
        {
            switch (type)
            {
                case TemplateTypes.DataSource:
                    return "DSTPL";
                case TemplateTypes.Drawing:
                    return "DRTPL";
                case TemplateTypes.Spreadsheet:
                    return "SSTPL";
                case TemplateTypes.Document:
                    return "DCTPL";
                case TemplateTypes.Chart:
                    return "CHTPL";
                case TemplateTypes.ImportStructure:
                    return "ISTPL";
                case TemplateTypes.Image:
                    return "IMTPL";
                case TemplateTypes.PropertyGroup:
                    return "PGTPL";
                default:
                    return null;

            }
        }

        /// <summary>
        /// Reverse of FileExt. The extension is taken without its dot and must be upper case, so
        /// "a.dstpl" gives None. Path.GetExtension returns null for a null path, which the ?? turns
        /// into an empty string and therefore None.
        /// </summary>
        public TemplateTypes FileExtType(string filename)
        {
            switch ((Path.GetExtension(filename) ?? "").TrimStart('.'))
            {
                case "DSTPL":
                    return TemplateTypes.DataSource;
                case "DRTPL":
                    return TemplateTypes.Drawing;
                case "SSTPL":
                    return TemplateTypes.Spreadsheet;
                case "DCTPL":
                    return TemplateTypes.Document;
                case "CHTPL":
                    return TemplateTypes.Chart;
                case "ISTPL":
                    return TemplateTypes.ImportStructure;
                case "IMTPL":
                    return TemplateTypes.Image;
                case "PGTPL":
                    return TemplateTypes.PropertyGroup;
                default:
                    return TemplateTypes.None;

            }
        }

        /// <summary>
        /// Filter for a single dialog covering the six listed types; ImportStructure, Image,
        /// PropertyStructure and ImportAndPropertyStructure are not included.
        /// </summary>
        public string FilterString()
        {
            return "Data Source Templates (*.DSTPL)|*.DSTPL|" +
                "Drawing Templates (*.DRTPL)|*.DRTPL|" +
                "Spreadsheet Templates (*.SSTPL)|*.SSTPL|" +
                "Document Templates (*.DCTPL)|*.DCTPL|" +
                "Chart Templates (*.CHTPL)|*.CHTPL|" +
                "Property Group Templates (*.PGTPL)|*.PGTPL";

        }

        /// <summary>
        /// Builds an entry from a template's custom properties and removes it. Only the filename
        /// takes part in the match; the other fields are copied but never compared.
        /// </summary>
        public bool UnregisterStructure(BaseProperties TemplateProperties)
        {
            RegTemplateEntry rt = new RegTemplateEntry();
            rt.Filename = TemplateProperties.CustomProperty("Filename", true).Value;
            rt.Name = TemplateProperties.CustomProperties["NAME"].Value;
            rt.Description = TemplateProperties.CustomProperty("Description", true).Value;
            rt.FileExt = TemplateProperties.CustomProperty("File Extension", true).Value;
            rt.TemplateType = TemplateType(TemplateProperties.CustomProperty("Template Type", true).Value);
            return UnregisterStructure(rt);
        }

        /// <summary>
        /// Copies an entry's fields into a new template property set; Filename is read through the
        /// getter, so any %USERPROFILE% token is expanded in the result.
        /// </summary>
        public BaseProperties PopulateTemplateProperties(RegTemplateEntry re)
        {
            BaseProperties bp = new BaseProperties(BaseProperties.InitType.Template);
            bp.CustomProperty("Filename", true).Value = re.Filename;
            bp.CustomProperties["NAME"].Value = re.Name;
            bp.CustomProperty("Description", true).Value = re.Description;
            bp.CustomProperty("File Extension", true).Value = re.FileExt;
            bp.CustomProperty("Template Type", true).Value = re.TemplateType.ToString();
            return bp;
        }

        /// <summary>
        /// Adds or replaces the record for ds.Filename. Example: registering "a.dstpl" while
        /// "A.DSTPL" is already listed matches case-insensitively, so the old record is removed and
        /// the new one is appended at the end of the file.
        /// </summary>
        public bool RegisterStructure(RegTemplateEntry ds)
        {
            try
            {
                
                bool found = false;
                // Creates the file with only its header, so the read below always has a file to
                // open.
                if (!File.Exists(Globals.APP_SETTINGS_PATH + "Templates.XINI"))
                {
                    using (StreamWriter reader = File.CreateText(Globals.APP_SETTINGS_PATH + "Templates.XINI"))
                    {
                        reader.WriteLine("Registered Templates: 1.0a");
                    }
                }
                using (StreamReader reader = File.OpenText(Globals.APP_SETTINGS_PATH + "Templates.XINI"))
                {
                    // Skips the header line.
                    reader.ReadLine();
                    do
                    {
                        // Guards against a header-only file, where no record follows the header.
                        if (!reader.EndOfStream)
                        {
                            RegTemplateEntry rp = new RegTemplateEntry();
                            rp.Filename = reader.ReadLine();
                            string templtype = reader.ReadLine();
                            rp.TemplateType = (TemplateTypes)Convert.ToInt32(templtype);
                            rp.Name = reader.ReadLine();
                            rp.FileExt = reader.ReadLine();
                            rp.Description = reader.ReadLine();

                            // Both sides pass through the Filename getter, so a stored
                            // %USERPROFILE% path matches its expanded form.
                            if (rp.Filename.ToUpper() == ds.Filename.ToUpper())
                            {
                                found = true;
                                break;
                            }
                        }
                    } while (!reader.EndOfStream);
                }
                if (found)
                {
                    // Removes every existing record for this filename before the append, so a
                    // re-registered entry replaces its old record and moves to the end.
                    UnregisterStructure(ds);
                }
                using (StreamWriter reader = File.AppendText(Globals.APP_SETTINGS_PATH + "Templates.XINI"))
                {
                    // ds.Filename is read through the getter, so a %USERPROFILE% token is written
                    // out already expanded.
                    reader.WriteLine(ds.Filename);
                    reader.WriteLine((int)ds.TemplateType);
                    reader.WriteLine(ds.Name);
                    reader.WriteLine(ds.FileExt);
                    reader.WriteLine(ds.Description);
                };
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Removes the record for a path given as text; the other entry fields are not needed
        /// because only the filename is compared.
        /// </summary>
        public bool UnregisterStructure(string filename)
        {
            RegTemplateEntry tp = new RegTemplateEntry();
            tp.Filename = filename;
            return UnregisterStructure(tp);
        }
        /// <summary>
        /// Reads every record, keeps those whose filename differs case-insensitively from
        /// ds.Filename, and overwrites the file with the header followed by the kept records.
        /// </summary>
        public bool UnregisterStructure(RegTemplateEntry ds)
        {
            try
            {
                List<RegTemplateEntry> resultList = new List<RegTemplateEntry>();
                // Runs parallel to resultList and holds each kept filename as stored, so a
                // %USERPROFILE% token is written back unexpanded instead of passing through the
                // expanding getter.
                List<string> rawFilenames = new List<string>();
                using (StreamReader reader = File.OpenText(Globals.APP_SETTINGS_PATH + "Templates.XINI"))
                {
                    reader.ReadLine();
                    do
                    {
                        RegTemplateEntry rp = new RegTemplateEntry();
                        string rawFilename = reader.ReadLine();
                        rp.Filename = rawFilename;
                        rp.TemplateType = (TemplateTypes)Convert.ToInt32(reader.ReadLine());
                        rp.Name = reader.ReadLine();
                        rp.FileExt = reader.ReadLine();
                        rp.Description = reader.ReadLine();

                        if (rp.Filename.ToUpper() != ds.Filename.ToUpper())
                        {
                            resultList.Add(rp);
                            rawFilenames.Add(rawFilename);
                        }
                    } while (!reader.EndOfStream);
                }

                using (StreamWriter reader = File.CreateText(Globals.APP_SETTINGS_PATH + "Templates.XINI"))
                {
                    reader.WriteLine("Registered Templates: 1.0a");
                    foreach (RegTemplateEntry rp2 in resultList)
                    {
                        // RegTemplateEntry has no Equals override, so IndexOf compares by
                        // reference and each entry finds its own position in the parallel list.
                        reader.WriteLine(rawFilenames[resultList.IndexOf(rp2)]);
                        reader.WriteLine((int)rp2.TemplateType);
                        reader.WriteLine(rp2.Name);
                        reader.WriteLine(rp2.FileExt);
                        reader.WriteLine(rp2.Description);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns every registered entry of one type in file order, or null if the file is missing
        /// or cannot be parsed.
        /// </summary>
        public List<RegTemplateEntry> ListAllTemplates(TemplateTypes templateType)
        {
            try
            {
                List<RegTemplateEntry> resultList = new List<RegTemplateEntry>();
                using (StreamReader reader = File.OpenText(Globals.APP_SETTINGS_PATH + "Templates.XINI"))
                {
                    reader.ReadLine();
                    do
                    {
                        RegTemplateEntry rp = new RegTemplateEntry();
                        rp.Filename = reader.ReadLine();
                        string templT = reader.ReadLine();
                        // A non-numeric type line throws here, and the whole call returns null.
                        rp.TemplateType = (TemplateTypes)Convert.ToInt32(templT);
                        rp.Name = reader.ReadLine();
                        rp.FileExt = reader.ReadLine();
                        rp.Description = reader.ReadLine();


                        if (rp.TemplateType == templateType)
                        {
                            resultList.Add(rp);
                        }
                    } while (!reader.EndOfStream);
                }
                return resultList;
            }
            catch
            {
                return null;
            }
        }
    }

}
