/*
 * Drives an external Magnifi process through a remote-control client and writes the
 * FolderDescription.xml file that tells Magnifi which data files to expect for each tube.
 * StartMagnifi and ShowDataFile share magGuid and guidCreated. The first call starts a session
 * under a new Guid, and later calls reconnect to it and start a new one if Connect reports false.
 * UpdateGeometry writes the file list in one of two name layouts: zone plus row plus tube, or row
 * plus tube. UsingZoneFormat and GetListedTubes read that file back and split each file name into
 * indices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TubeProUI.Integration
{
    public class Magnifi
    {
        /// <summary>
        /// One client per Magnifi instance; every call on this object goes through it, so the
        /// session state below only holds for this instance.
        /// </summary>
        MagnifiSDKTest.RemoteControlClientInterface rcc = new MagnifiSDKTest.RemoteControlClientInterface();
        /// <summary>
        /// One parsed file name from GetListedTubes. Zone is filled only for the zone layout and
        /// stays null for row-col entries.
        /// </summary>
        public class TubeEntry
        {
            public int RowIndex;
            public int TubeIndex;
            public string Zone;
        }

        /// <summary>
        /// Tube setup values written as-is into DataExchange.xml by createDataExchange; they
        /// default to empty elements.
        /// </summary>
        public string Material = "";
        public string OD = "";
        public string TubeLength = "";
        public string Thickness = "";
        public string InspectionTechnique = "";

        /// <summary>
        /// magGuid identifies the Magnifi session started by this object. guidCreated records
        /// whether one has been started, and both start paths check it before choosing between
        /// launching and reconnecting.
        /// </summary>
        private Guid magGuid;
        private bool guidCreated = false;

        // Opens Magnifi from TubePro
        public bool StartMagnifi(string executableFolderPath, string workFolder)
        {
            //Starts connection with dll to open Magnifi from TubePro
            try
            {
                // guidCreated is set before the start call. If StartMagnifi throws, this method
                // returns false, but later calls take the reconnect branch with the same Guid.
                if (!guidCreated)
                {
                    magGuid = Guid.NewGuid();
                    guidCreated = true;
                    rcc.StartMagnifi(magGuid, executableFolderPath, workFolder);
                    rcc.ChangeSaveDir(workFolder);
                    rcc.MoveResizeCursorToIndication(2);
                }
                else
                {
                    try
                    {
                        // When Connect reports false, the flag is cleared and the recursive call
                        // takes the first branch, starting a fresh session under a new Guid.
                        // BringToFront then acts on that new session.
                        if (rcc.Connect(magGuid) == false)
                        {
                            guidCreated = false;
                            StartMagnifi(executableFolderPath, workFolder);
                        }
                        rcc.BringToFront();
                    }
                    catch (Exception E) { }
                }
                // Also reached when the inner reconnect block threw and was swallowed, so true
                // means no exception escaped, not that Magnifi is known to be running.
                return true;
            }
            catch
            {
                return false;
            }
        }

    

        /// <summary>
        /// Checks the file first, so a missing data file returns false without starting or
        /// contacting Magnifi. Otherwise it follows the same start-or-reconnect path as
        /// StartMagnifi and then loads the file.
        /// </summary>
        public bool ShowDataFile(string executableFolderPath, string workFolder, string datafile)
        {
            try
            {
                if (File.Exists(Path.Combine(workFolder, datafile)))
                {
                    if (!guidCreated)
                    {
                        magGuid = Guid.NewGuid();
                        guidCreated = true;
                        rcc.StartMagnifi(magGuid, executableFolderPath, workFolder);   // Start Magnifi locally on the same PC                    
                        rcc.ChangeSaveDir(workFolder);
                        rcc.LoadData(Path.Combine(workFolder, datafile));
                        rcc.MoveResizeCursorToIndication(2);
                    }
                    else
                    {
                        try
                        {
                            // If the session is gone, StartMagnifi starts a new one without
                            // loading anything, and the LoadData call below then loads the file
                            // into that new session.
                            if (rcc.Connect(magGuid) == false)
                            {
                                guidCreated = false;
                                StartMagnifi(executableFolderPath, workFolder);
                            }
                            rcc.BringToFront();
                            rcc.LoadData(Path.Combine(workFolder, datafile));
                            rcc.MoveResizeCursorToIndication(2);
                        }
                        catch (Exception E) { }
                    }
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// guidCreated is left set, so a later start call tries Connect on the old Guid first and
        /// relaunches only when Connect returns false.
        /// </summary>
        public void StopMagnifi()
        {
            try
            {
                rcc.StopMagnifi();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The flag picks the file-name layout that GetListedTubes later parses, so the same layout
        /// must be used when writing and reading an inspection folder. project is used only by the
        /// zone layout for its section lookup.
        /// </summary>
        public bool UpdateGeometry(string inspectionPath, Project project, List<ShapeLayout.Shape> tubes, bool useZoneFormat)
        {
            try
            {
                if (useZoneFormat)
                {
                    return createFolderDescriptionFileSectionRowCol(inspectionPath, project, tubes);
                }
                else
                {
                    return createFolderDescriptionFileRowCol(inspectionPath, project, tubes);
                }
            }
            catch
            {
                return false;
            }
        }
        private void createDataExchange(string path, Project project)
        {
            // Overwrites any existing DataExchange.xml in the folder. Dates come from
            // DateTime.Today in round-trip "o" format, so the time part is always midnight local
            // time.
            using (TextWriter tw = new StreamWriter(Path.Combine(path, @"DataExchange.xml")))
            {
                tw.WriteLine(@"<?xml version = ""1.0"" encoding = ""utf - 8"" ?>");
                tw.WriteLine(@"<DataExchange>");
                tw.WriteLine(@"<Header>");
                tw.WriteLine(@"   <CreatedBy>TubePro 5.6</CreatedBy>");
                tw.WriteLine(@"   <CreatedOn>" + DateTime.Today.ToString("o") + "</CreatedOn>");
                tw.WriteLine(@"   <LastModificationBy>Magnifi</LastModificationBy>");
                tw.WriteLine(@"   <LastModificationOn>" + DateTime.Today.ToString("o") + "</LastModificationOn>");
                tw.WriteLine(@" </Header>");
                tw.WriteLine(@" <Data>");
                tw.WriteLine(@"   <Setup>");
                tw.WriteLine(@"     <CreatedBy>Magnifi</CreatedBy>");
                tw.WriteLine(@"     <CreatedOn>" + DateTime.Today.ToString("o") + "</CreatedOn>");
                tw.WriteLine(@"     <LastModificationBy>TubePro 5.6</LastModificationBy>");
                tw.WriteLine(@"     <LastModificationOn>" + DateTime.Today.ToString("o") + "</LastModificationOn>");
                tw.WriteLine(@"     < Tube>");
                tw.WriteLine(@"       <Material>" + Material + "</Material>");
                tw.WriteLine(@"       <OutsideDiameter>" + OD + "</OutsideDiameter>");
                tw.WriteLine(@"       <Length>" + TubeLength + "</Length>");
                tw.WriteLine(@"       <WallThickness>" + Thickness + "</WallThickness>");
                tw.WriteLine(@"       </Tube>");
                tw.WriteLine(@"       <InspectionTechnique>" + InspectionTechnique + "</InspectionTechnique>");
                tw.WriteLine(@"      </Setup>");
                tw.WriteLine(@"    </Data>");
                tw.WriteLine(@"  </DataExchange>");
            }
        }

        /// <summary>
        /// Writes a Zone, Row, Col configuration and one File element per tube, named section text,
        /// then three-digit row, then three-digit tube, then ".magdata". Example: section "A", row
        /// 7, tube 12 gives "A007012.magdata". GetListedTubes reads back fixed three-digit fields,
        /// so row and tube must stay within 0 to 999 for the round trip to hold. Any I/O failure
        /// returns false, and the file may be left partly written.
        /// </summary>
        private bool createFolderDescriptionFileSectionRowCol(string inspectionPath, Project project, List<ShapeLayout.Shape> tubes)
        {
            try
            {

                using (TextWriter tw = new StreamWriter(Path.Combine(inspectionPath, @"FolderDescription.xml")))
                {
                    tw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    tw.Write("<FolderDescription>");
                    tw.Write("<FolderConfiguration>");
                    tw.Write("<Name>Zone, Row, Col</Name>");
                    tw.Write("<IsBuiltIn>true</IsBuiltIn>");
                    tw.Write("<PropertyDefinitions>");

                    tw.Write("<PropertyDefinition>");
                    tw.Write("<Name>Zone</Name>");
                    tw.Write("<Prefix></Prefix>");
                    tw.Write("<Suffix></Suffix>");
                    tw.Write("<ValueType>String</ValueType>");
                    tw.Write("<ValueLength>1</ValueLength>");
                    tw.Write("<UseFixedValueLength>false</UseFixedValueLength>");
                    tw.Write("<SortDirection>Ascending</SortDirection>");
                    tw.Write("<IsAlphaOnly>false</IsAlphaOnly>");
                    tw.Write("</PropertyDefinition>");

                    tw.Write("<PropertyDefinition>");
                    tw.Write("<Name>Row</Name>");
                    tw.Write("<Prefix></Prefix>");
                    tw.Write("<Suffix></Suffix>");
                    tw.Write("<ValueType>Int32</ValueType>");
                    tw.Write("<ValueLength>3</ValueLength>");
                    tw.Write("<UseFixedValueLength>true</UseFixedValueLength>");
                    tw.Write("<SortDirection>Ascending</SortDirection>");
                    tw.Write("<IsAlphaOnly>false</IsAlphaOnly>");
                    tw.Write("</PropertyDefinition>");

                    tw.Write("<PropertyDefinition>");
                    tw.Write("<Name>Col</Name>");
                    tw.Write("<Prefix></Prefix>");
                    tw.Write("<Suffix></Suffix>");
                    tw.Write("<ValueType>Int32</ValueType>");
                    tw.Write("<ValueLength>3</ValueLength>");
                    tw.Write("<UseFixedValueLength>true</UseFixedValueLength>");
                    tw.Write("<SortDirection>Ascending</SortDirection>");
                    tw.Write("<IsAlphaOnly>false</IsAlphaOnly>");
                    tw.Write("</PropertyDefinition>");
                    tw.Write("</PropertyDefinitions>");

                    tw.Write("<PropertySortOrderNames>");
                    tw.Write("<PropertySortOrderName>Zone</PropertySortOrderName>");
                    tw.Write("<PropertySortOrderName>Row</PropertySortOrderName>");
                    tw.Write("<PropertySortOrderName>Col</PropertySortOrderName>");
                    tw.Write("</PropertySortOrderNames>");
                    tw.Write("</FolderConfiguration>");
                    tw.Write("<Files>");
                    foreach (ShapeLayout.Shape tube in tubes)
                    {
                        int row = 0;
                        int tbe = 0;
                        // Picks the index pair that matches the tube's numbering mode. Grid uses
                        // the assigned indices like Assigned, and Vertical uses the column index
                        // as the row. A mode not listed leaves both at 0, giving "000000" in the
                        // name.
                        switch (tube.RowDirection)
                        {
                            case ShapeLayout.RowDirectionEnum.ByDirection:
                                row = tube.DirectedRowIndex;
                                tbe = tube.DirectedTubeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Circular:
                                row = tube.CircRowIndex;
                                tbe = tube.CircShapeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Ordered:
                                row = tube.OrderedRowIndex;
                                tbe = tube.OrderedShapeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Assigned:
                                row = tube.AssignedRowIndex;
                                tbe = tube.AssignedTubeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Horizontal:
                                row = tube.RowIndex;
                                tbe = tube.RowTubeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Vertical:
                                row = tube.ColIndex;
                                tbe = tube.ColTubeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Grid:
                                row = tube.AssignedRowIndex;
                                tbe = tube.AssignedTubeIndex;
                                break;
                        }

                        //Look up the section of the tube
                        string type = tube.SectionName;
                        try
                        {
                            // Looks up the section's data table for the row matching ROW and TUBE
                            // and takes its Section column. If no row matches, indexing [0]
                            // throws, and the catch keeps tube.SectionName. An empty result also
                            // falls back to SectionName.
                            type = project.Section(tube.SectionName).DataSource.dataTable.Select(@"[ROW]=" + row + " AND [TUBE]=" + tbe)[0]["Section"].ToString();
                            if (string.IsNullOrEmpty(type))
                                type = tube.SectionName;
                        }
                        catch
                        { }

                        // PadLeft only adds zeros: 7 becomes "007", while values of 1000 or more
                        // keep all their digits.
                        tw.Write("<File Tag=\"None\">" + type + row.ToString().PadLeft(3, '0') + tbe.ToString().PadLeft(3, '0') + @".magdata</File>");
                    }
                    tw.Write("</Files>");
                    tw.Write("</FolderDescription>");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same layout as the zone writer but without the zone prefix, plus a Header with the
        /// modification time. Example: row 7, tube 12 gives "007012.magdata". project is not read
        /// here.
        /// </summary>
        private bool createFolderDescriptionFileRowCol(string inspectionPath, Project project, List<ShapeLayout.Shape> tubes)
        {
            try
            {

                using (TextWriter tw = new StreamWriter(Path.Combine(inspectionPath, @"FolderDescription.xml")))
                {
                    tw.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    tw.Write("<FolderDescription>");

                    tw.Write("<Header>");
                    tw.Write("<LastModificationBy>TubePro</LastModificationBy>");
                    // Milliseconds since the Unix epoch in UTC, written as a plain integer string.
                    string unixTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
                    tw.Write("<LastModificationOn>" + unixTime + "</LastModificationOn>");
                    tw.Write("</Header>");

                    tw.Write("<FolderConfiguration>");
                    tw.Write("<Name>Row, Col</Name>");
                    tw.Write("<IsBuiltIn>true</IsBuiltIn>");
                    tw.Write("<PropertyDefinitions>");

                    tw.Write("<PropertyDefinition>");
                    tw.Write("<Name>Row</Name>");
                    tw.Write("<Prefix></Prefix>");
                    tw.Write("<Suffix></Suffix>");
                    tw.Write("<ValueType>Int32</ValueType>");
                    tw.Write("<ValueLength>3</ValueLength>");
                    tw.Write("<UseFixedValueLength>true</UseFixedValueLength>");
                    tw.Write("<SortDirection>Ascending</SortDirection>");
                    tw.Write("<IsAlphaOnly>false</IsAlphaOnly>");
                    tw.Write("</PropertyDefinition>");

                    tw.Write("<PropertyDefinition>");
                    tw.Write("<Name>Col</Name>");
                    tw.Write("<Prefix></Prefix>");
                    tw.Write("<Suffix></Suffix>");
                    tw.Write("<ValueType>Int32</ValueType>");
                    tw.Write("<ValueLength>3</ValueLength>");
                    tw.Write("<UseFixedValueLength>true</UseFixedValueLength>");
                    tw.Write("<SortDirection>Ascending</SortDirection>");
                    tw.Write("<IsAlphaOnly>false</IsAlphaOnly>");
                    tw.Write("</PropertyDefinition>");
                    tw.Write("</PropertyDefinitions>");

                    tw.Write("<PropertySortOrderNames>");
                    tw.Write("<PropertySortOrderName>Zone</PropertySortOrderName>");
                    tw.Write("<PropertySortOrderName>Row</PropertySortOrderName>");
                    tw.Write("<PropertySortOrderName>Col</PropertySortOrderName>");
                    tw.Write("</PropertySortOrderNames>");
                    tw.Write("</FolderConfiguration>");
                    tw.Write("<Files>");
                    // The index choice per RowDirection matches the zone writer, so both layouts
                    // number the same tube identically.
                    foreach (ShapeLayout.Shape tube in tubes)
                    {
                        int row = 0;
                        int tbe = 0;
                        switch (tube.RowDirection)
                        {
                            case ShapeLayout.RowDirectionEnum.ByDirection:
                                row = tube.DirectedRowIndex;
                                tbe = tube.DirectedTubeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Circular:
                                row = tube.CircRowIndex;
                                tbe = tube.CircShapeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Ordered:
                                row = tube.OrderedRowIndex;
                                tbe = tube.OrderedShapeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Assigned:
                                row = tube.AssignedRowIndex;
                                tbe = tube.AssignedTubeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Horizontal:
                                row = tube.RowIndex;
                                tbe = tube.RowTubeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Vertical:
                                row = tube.ColIndex;
                                tbe = tube.ColTubeIndex;
                                break;
                            case ShapeLayout.RowDirectionEnum.Grid:
                                row = tube.AssignedRowIndex;
                                tbe = tube.AssignedTubeIndex;
                                break;
                        }

                        tw.Write("<File Tag=\"None\">" + row.ToString().PadLeft(3, '0') + tbe.ToString().PadLeft(3, '0') + @".magdata</File>");
                    }
                    tw.Write("</Files>");
                    tw.Write("</FolderDescription>");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the first child of each FolderConfiguration element. The writers in this class put
        /// Name there, and "Zone, Row, Col" marks the zone layout. A missing or unreadable file
        /// returns false, the same as the row-col layout.
        /// </summary>
        public bool UsingZoneFormat(string inspectionPath)
        {
            try
            {

                XmlDocument doc = new XmlDocument();
                string filepath = Path.Combine(inspectionPath, "FolderDescription.xml");
                doc.Load(filepath);

                XmlNodeList nodeList = doc.GetElementsByTagName("FolderConfiguration");
                foreach (object el in nodeList)
                {
                    string name = ((XmlNode)el).ChildNodes[0].InnerText;
                    bool Result = (name == "Zone, Row, Col");
                    if (Result)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        //Lists all the tubes that have been scanned
        public List<TubeEntry> GetListedTubes(string inspectionPath)
        {
            // Parses every File element of FolderDescription.xml into a TubeEntry. Any failure,
            // such as a missing file, a name too short or non-numeric digits, returns null rather
            // than a partial list; an empty Files element gives an empty list.
            try
            {
                List<TubeEntry> result = new List<TubeEntry>();

                XmlDocument doc = new XmlDocument();
                string filepath = Path.Combine(inspectionPath, "FolderDescription.xml");
                doc.Load(filepath);

                XmlNodeList nodeList = doc.GetElementsByTagName("FolderConfiguration");
                XmlNodeList nodeList2 = doc.GetElementsByTagName("File");
                // Loads the same file a second time to decide which layout to parse.
                bool ZoneFormat = UsingZoneFormat(inspectionPath);
                foreach (object el in nodeList2)
                {
                    TubeEntry tube = new TubeEntry();
                    // The first child of a File element is its text node, so Value is the file
                    // name such as "A007012.magdata".
                    string entry = ((XmlNode)el).ChildNodes[0].Value;
                    int magDataPostFix = ".magdata".Length;

                    if (ZoneFormat)//Format is Zone+Row+Tube
                    {
                        // Zone is everything before the last fourteen characters: six digits plus
                        // ".magdata". For "A007012.magdata", length 15 leaves Zone "A"; then row
                        // reads "007" as 7 and tube reads "012" as 12.
                        tube.Zone = entry.Substring(0, entry.Length - (3 + 3 + magDataPostFix));
                        tube.RowIndex = Convert.ToInt32(entry.Substring(tube.Zone.Length, 3));
                        tube.TubeIndex = Convert.ToInt32(entry.Substring(tube.Zone.Length + 3, 3));
                    }
                    else //Row+Tube
                    {
                        // For "007012.magdata", the first three digits give row 7 and the next
                        // three give tube 12.
                        tube.RowIndex = Convert.ToInt32(entry.Substring(0, 3));
                        tube.TubeIndex = Convert.ToInt32(entry.Substring(3, 3));
                    }
                    result.Add(tube);
                }
                return result;
            }
            catch
            {
                return null;
            }
        }

    }
}
