/*
 * Saves and loads a data source as one binary record, and also exports its rows and report to PDF,
 * Access (MDB) and XML. WriteToFile(BinaryWriter, bool) and ReadFromFile(BinaryReader, bool) must
 * keep the same field order: base properties, the main grid layout, a view count with one layout
 * for each extra view, three structure property blocks, and then the compressed data table. When
 * the "DMS Table" property is "Yes", the table bytes are left out on write, and on read the rows
 * come from the database or a local file instead. Several string-based helpers share one scratch
 * file named temp.dat in the temp folder.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using static RENREDOR.Classes.Objects.DataSources.Utility;
using RENREDOR.Classes.Objects.StructureHandling;
using RENREDOR.Classes.Static;
using RENREDOR.TubePro.Classes;
using TubeProUI;
using Drawing = DevExpress.XtraPrinting.Drawing;

#endregion

namespace RENREDOR.Classes.Objects
{
    public partial class DataSource : GUI.ChartSource
    {
        #region FileHandling

        public void WritePdfFile(BinaryWriter t)
        {
            try
            {
                // The report is rebuilt only when the page images are stale or missing, so when
                // they are up to date nothing at all is written to t.
                if (!ReportImageUpToDate || PageImages.Count == 0)
                {
                    // GridViews[1] is the view that gets printed, and it is kept in _gvCurrent
                    // while the report is built.
                    var gv = GridViews[1];
                    _gvCurrent = gv;
                    PageImages = new List<GUI.BaseObject.PageImage>();
                    // The composite link prints a header link, the grid link and a footer link one
                    // after another, and their detail areas are filled by the two handlers
                    // attached here.
                    var compositeLink = new CompositeLink(new PrintingSystem());
                    var headerLink = new Link();
                    headerLink.CreateDetailArea += headerLink_CreateDetailArea;
                    var footerLink = new Link();
                    footerLink.CreateDetailArea += footerLink_CreateDetailArea;
                    var link = new PrintableComponentLink { PrintingSystem = new PrintingSystem() };
                    // The render control is switched to the print view and refreshed so the
                    // printable link picks up that view's current rows and layout.
                    RenderControl.MainView = gv;
                    RenderControl.RefreshDataSource();
                    RenderControl.MainView.RefreshData();
                    link.Component = RenderControl;
                    checkGridValues();
                    Path.Combine(Path.GetTempPath(), "temp.emf");
                    var iOptions = new ImageExportOptions {PageBorderWidth = 0};
                    // Each margin property is parsed with sdbl and multiplied by 100 before
                    // truncation, so a stored value of 0.5 becomes a margin of 50 and 0.254
                    // becomes 25.
                    link.PrintingSystem.PageSettings.LeftMargin = (int) (Convert.ToSingle(
                        Classes.Objects.Static.HelperFunctions.sdbl(BaseProperties.CustomProperties[
                            "mgl".ToUpper()].Value)) * 100.0f);
                    link.PrintingSystem.PageSettings.RightMargin = (int) (Convert.ToSingle(
                        Classes.Objects.Static.HelperFunctions.sdbl(BaseProperties.CustomProperties[
                            "mgr".ToUpper()].Value)) * 100.0f);
                    link.PrintingSystem.PageSettings.TopMargin = (int) (Convert.ToSingle(
                        Classes.Objects.Static.HelperFunctions.sdbl(BaseProperties.CustomProperties[
                            "mgt".ToUpper()].Value)) * 100.0f);
                    link.PrintingSystem.PageSettings.BottomMargin = (int) (Convert.ToSingle(
                        Classes.Objects.Static.HelperFunctions.sdbl(BaseProperties.CustomProperties[
                            "mgb".ToUpper()].Value)) * 100.0f);
                    // PaperKind is stored as the number of the enum value. Only Custom reads
                    // paperWidth and paperHeight, which are scaled by 100 in the same way as the
                    // margins.
                    link.PrintingSystem.PageSettings.PaperKind = (PaperKind) Convert.ToInt32(
                        BaseProperties.CustomProperties["PaperKind".ToUpper()].Value);
                    if (link.PrintingSystem.PageSettings.PaperKind == PaperKind.Custom)
                    {
                        link.CustomPaperSize = new Size(
                            (int) (Convert.ToSingle(BaseProperties.CustomProperties["paperWidth".ToUpper()].Value) *
                            100),
                            (int) (Convert.ToSingle(BaseProperties.CustomProperties["paperHeight".ToUpper()].Value) *
                            100));
                    }
                    // The link's own margins copy the page settings so that both carry the same
                    // values.
                    link.Margins.Left = link.PrintingSystem.PageSettings.LeftMargin;
                    link.Margins.Right = link.PrintingSystem.PageSettings.RightMargin;
                    link.Margins.Top = link.PrintingSystem.PageSettings.TopMargin;
                    link.Margins.Bottom = link.PrintingSystem.PageSettings.BottomMargin;
                    // Only the exact text "Yes" selects landscape. In that case both the page
                    // settings and the link are set, while other values set only the page
                    // settings.
                    if (BaseProperties.CustomProperties["Page Landscape".ToUpper()].Value == "Yes")
                    {
                        link.PrintingSystem.PageSettings.Landscape = true;
                        link.Landscape = true;
                    }
                    else
                    {
                        link.PrintingSystem.PageSettings.Landscape = false;
                    }
                    if (Program.IsTrial)
                    {
                        // In trial mode a diagonal watermark is copied into the printing system.
                        // Its PageRange limits it to page 1 and pages 3 to 5.
                        var watermark = new Drawing.Watermark
                        {
                            Text = Program.VersionTitle + " TRIAL VERSION",
                            TextDirection = Drawing.DirectionMode.ForwardDiagonal,
                            Font = new Font("Arial", 40),
                            ForeColor = Color.DodgerBlue,
                            TextTransparency = 150,
                            ShowBehind = false,
                            PageRange = "1,3-5"
                        };
                        link.PrintingSystem.Watermark.CopyFrom(watermark);
                    }
                    iOptions.Format = System.Drawing.Imaging.ImageFormat.Wmf;
                    iOptions.ExportMode = ImageExportMode.DifferentFiles;
                    iOptions.PageRange = "1-1000";
                    compositeLink.Links.Add(headerLink);
                    compositeLink.Links.Add(link);
                    compositeLink.Links.Add(footerLink);
                    // The composite link takes the paper kind, and the custom size when needed,
                    // from the grid link, because its own settings decide the page size of the
                    // exported PDF.
                    compositeLink.PaperKind = link.PrintingSystem.PageSettings.PaperKind;
                    if (compositeLink.PaperKind == PaperKind.Custom)
                        compositeLink.CustomPaperSize = link.CustomPaperSize;
                    var mem = new MemoryStream();
                    var options = new PdfExportOptions {NeverEmbeddedFonts = "DEVEXP+BrownStd"};
                    // The PDF is rendered into memory and not to disk, so its size is known before
                    // anything is written.
                    compositeLink.ExportToPdf(mem, options);
                    mem.Position = 0;
                    var size = mem.ToArray();
                    // The PDF goes out with a length prefix: first an Int32 byte count, then the
                    // bytes. A 20000-byte PDF therefore adds 4 + 20000 bytes to the stream.
                    t.Write(size.Length);
                    t.Write(size);
                    link.Dispose();
                    headerLink.Dispose();
                    compositeLink.Dispose();
                    // The render control is put back on the main table and GridViews[0], both here
                    // and in the catch block before the rethrow, so a failed export does not leave
                    // the print view active.
                    RenderControl.DataSource = _dataTable;
                    RenderControl.MainView = GridViews[0];
                }
            }
            catch
            {
                RenderControl.DataSource = _dataTable;
                RenderControl.MainView = GridViews[0];
                throw;
            }
        }

        public void SetBoundRecordIndex(GUI.CustomProperty c, int dataSourceRecordIndex, int boundRecordIndex)
        {
            try
            {
                // Every column bound to c gets the same boundRecordIndex. A property that has no
                // bound columns is left unchanged.
                foreach (GUI.CustomProperty b in c.BoundColumns)
                {
                    b.BoundRecordIndex = boundRecordIndex;
                }
            }
            catch
            {
            }
        }

        public override void WriteToFile(string fileName)
        {
            WriteToFile(fileName, false);
        }

        public override void WriteToFile(string fileName, bool writeStructureOnly)
        {
            try
            {
                // The record is first written to a ".tmp" file next to the target, and the
                // existing file is deleted and replaced only after that write has finished. A
                // failure during writing therefore leaves the old file in place, and the exception
                // is dropped.
                var tempName = fileName + ".tmp";
                var strm = File.Open(tempName, FileMode.Create);
                using (var file = new BinaryWriter(strm))
                {
                    WriteToFile(file, writeStructureOnly);
                    // The project appends its own members for this data source after the data
                    // source record, inside the same file.
                    _project.WriteDataSourceMembers(this, file);
                }
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                File.Move(tempName, fileName);
            }
            catch
            {
            }
        }

        public void WriteGridViewPropertiesToFile(BinaryWriter file)
        {
            // The count is written first so that ReadGridViewPropertiesFromFile knows how many
            // property blocks follow. A count of 0 writes no blocks.
            var n = GridViewProperties.Count;
            file.Write(n);
            foreach (var c in GridViewProperties)
            {
                c.WriteToFile(file, false, false);
            }
        }

        public void EnsureGridViewPropertiesExist()
        {
            try
            {
                var idx = 0;
                foreach (var gv in GridViews)
                {
                    // GridViews[0] is skipped. The other views are matched to GridViewProperties
                    // by position, so view idx uses entry idx - 1, for example view 2 uses entry
                    // 1.
                    if (!ReferenceEquals(gv, GridViews[0]))
                    {
                        // A view that has no property set gets a new one holding just its name,
                        // which is added at the end of the list.
                        if (GridViewProperty(gv.Name) == null)
                        {
                            var m = new GUI.BaseProperties(GUI.BaseProperties.InitType.Name);
                            m.CustomProperty("Name", true).Value = gv.Name;
                            GridViewProperties.Add(m);
                        }
                        foreach (var kvp in GridViewProperties[idx - 1].CustomProperties)
                        {
                            // A stored caption is applied only when the view has a column with
                            // that field name, and other property entries are ignored.
                            if (gv.Columns.ColumnByFieldName(kvp.Value.Name) != null)
                            {
                                gv.Columns[kvp.Value.Name].Caption = kvp.Value.Caption;
                            }
                        }
                    }
                    idx++;
                }
            }
            catch
            {
            }
        }

        public override void WriteToFile(BinaryWriter file)
        {
            WriteToFile(file, false);
        }

        public void WriteToFile(BinaryWriter file, bool writeStructureOnly)
        {
            // The name of the linked view source is saved, or an empty string when there is none,
            // so that it goes out with the base properties written below.
            if (ViewSource != null)
            {
                BaseProperties.CustomProperty("ViewSource Name", true).Value = ViewSource.Name;
            }
            else
            {
                BaseProperties.CustomProperty("ViewSource Name", true).Value = "";
            }
            // The view index and the filter of GridViews[1] are copied into properties so they
            // survive a reload, where ReadFromFile reads ViewIndex back.
            BaseProperties.CustomProperty("ViewIndex", true).Value = ViewIndex.ToString();
            BaseProperties.CustomProperty("ActiveFilterString", true).Value = GridViews[1].ActiveFilterString;
            BaseProperties.WriteToFile(file, false, false);
            var bytes = WriteDocToBytes();
            // A layout that could not be saved is written as a length of 0, which the reader takes
            // as an empty byte array, so the stream stays aligned.
            if (bytes != null)
            {
                file.Write(bytes.Length);
                file.Write(bytes, 0, bytes.Length);
            }
            else
            {
                file.Write(0);
            }
            // The full view count is written, but only views 1 and up follow it. With 3 views the
            // writer puts 3 and then two layout blocks, and the reader loops gvCount - 1 times to
            // match.
            file.Write(GridViews.Count);
            for (var idx = 1; idx <= GridViews.Count - 1; idx++)
            {
                bytes = WriteDocToBytes(GridViews[idx]);
                if (bytes != null)
                {
                    file.Write(bytes.Length);
                    file.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    file.Write(0);
                }
            }
            dataStructure.DataProperties.WriteToFile(file, false, false);
            dataStructure.BaseProperties.WriteToFile(file, false, false);
            dataStructure.TemplateProperties.WriteToFile(file, false, false);
            // A table with a blank name is given "TABLE_" plus the data source index before it is
            // serialized, so index 4 gives "TABLE_4".
            if (dataTable.TableName == "")
            {
                dataTable.TableName = "TABLE_" + BaseProperties.Index;
            }
            if (!writeStructureOnly)
            {
                // The rows of a DMS table are not stored in the file, because ReadFromFile reloads
                // them from the DMS connection or the local DMS file.
                if (BaseProperties.CustomProperty("DMS Table", true).Value != "Yes")
                {
                    bytes = WriteDatatableToBytes();
                    file.Write(bytes.Length);
                    file.Write(bytes);
                }
            }
        }

        public override void ReadFromFile(string fileName)
        {
            ReadFromFile(fileName, false);
        }

        /// <summary>
        /// Capitalizes the first letter of each word and removes the spaces, so "tube data list"
        /// becomes "TubeDataList". A null name makes the call throw, and the name is then returned
        /// as it came in.
        /// </summary>
        public string ProperName(string name)
        {
            try
            {
                return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(name).Replace(" ", "");
            }
            catch
            {
                return name;
            }
        }

        public override void ReadFromFile(string fileName, bool readStructureOnly)
        {
            try
            {
                // The new name comes from the file name. If the project already has a data source
                // with that name, "#" and the project key are added before ProperName, so "my
                // data" with key 7 gives "MyData#7".
                var ds1Name = ProperName(Path.GetFileNameWithoutExtension(fileName));
                if (_project.DataSource(ds1Name) != null)
                {
                    ds1Name = ProperName(Path.GetFileNameWithoutExtension(fileName) + "#" + _project.idxDataSourceKey);
                }
                var strm = File.Open(fileName, FileMode.Open);
                var file = new BinaryReader(strm);
                var vr = _project.VersionOfFileBeingRead;
                // The file version is forced to 1.05 for this read and restored in the finally
                // block, even when the read fails, so version checks in ReadFromFile(BinaryReader,
                // bool) take the 1.05 path.
                _project.VersionOfFileBeingRead = 1.05;
                try
                {
                    ReadFromFile(file, readStructureOnly);                
                    _project.ReadDataSourceMembers(this, ds1Name, file);
                }
                finally
                {
                    file.Close();
                    _project.VersionOfFileBeingRead = vr;
                }
                // The structure's name, as set by the read, is saved and put back around the Name
                // assignment, so the structure ends up with the name it had after reading.
                var ds2Name = dataStructure.Name;
                dataStructure.Name = "temp";
                Name = ds1Name;
                dataStructure.Name = ds2Name;                
            }
            catch
            {
                throw;
            }
        }

        public void ReadFromFileConnection(string fileName, SqlConnection cn)
        {
            try
            {
                var ds1Name = ProperName(Path.GetFileNameWithoutExtension(fileName));
                if (_project.DataSource(ds1Name) != null)
                {
                    ds1Name = ProperName(Path.GetFileNameWithoutExtension(fileName) + "#" + _project.idxDataSourceKey);
                }
                var strm = File.Open(fileName, FileMode.Open);
                var file = new BinaryReader(strm);
                try
                {
                    // The reading is done by the overload that takes the connection. Unlike
                    // ReadFromFile(string, bool), the project members are read under the current
                    // Name, and failures are dropped.
                    ReadFromFileConnection(file, cn);
                    _project.ReadDataSourceMembers(this, Name, file);
                }
                finally
                {
                    file.Close();
                }
                var ds2Name = dataStructure.Name;
                dataStructure.Name = "temp";
                Name = ds1Name;
                dataStructure.Name = ds2Name;
            }
            catch
            {
            }
        }

        public override void ReadFromFile(StreamReader file)
        {
            ReadFromFile(file, false);
        }

        public void LinkUpSourceView()
        {
            try
            {
                // Both fields then refer to the view source's own structure and table objects, so
                // the two data sources share their rows. If ViewSource is null the exception is
                // dropped and both fields keep their old values.
                dataStructure = ViewSource.dataStructure;
                _dataTable = ViewSource.dataTable;
            }
            catch
            {
            }
        }

        public void ReadFromFile(byte[] data)
        {
            try
            {
                // The bytes are copied into a memory stream and rewound so that the full record is
                // read, including the data table, the same way as from a file.
                using (var ms = new MemoryStream())
                {
                    var bw = new BinaryWriter(ms);
                    bw.Write(data);
                    ms.Position = 0;
                    var file = new BinaryReader(ms);
                    ReadFromFile(file, false);
                    file.Close();
                    bw.Close();
                }
            }
            catch
            {
            }
        }

        public override void ReadFromFile(BinaryReader file)
        {
            ReadFromFile(file, false);
        }

        public void ReadGridViewPropertiesFromFile(BinaryReader file)
        {
            // The list is replaced and not appended to. The Int32 count written by
            // WriteGridViewPropertiesToFile decides how many blocks are read.
            GridViewProperties = new List<GUI.BaseProperties>();
            var count = file.ReadInt32();
            for (var idx = 0; idx <= count - 1; idx++)
            {
                var p = new GUI.BaseProperties(null);
                p.ReadFromFile(file);
                GridViewProperties.Add(p);
            }
        }

        public void ReadGridViewPropertiesFromFile(BinaryReader file, DataSource readInto)
        {
            // Reads the same layout as the overload above, but fills the list of readInto instead
            // of this object.
            readInto.GridViewProperties = new List<GUI.BaseProperties>();
            var count = file.ReadInt32();
            for (var idx = 0; idx <= count - 1; idx++)
            {
                var p = new GUI.BaseProperties(null);
                p.ReadFromFile(file);
                readInto.GridViewProperties.Add(p);
            }
        }

        public override void ReadFromFile(BinaryReader file, bool readStructureOnly)
        {
            BaseProperties.ReadFromFile(file);
            // Files older than version 1.109 that have no saved filter get a default filter on
            // IsMaxDefect, so older projects open with that filter applied.
            if (_project.VersionOfFileBeingRead < 1.109)
            {
                if (string.IsNullOrEmpty(BaseProperties.CustomProperty("ActiveFilterString", true).Value))
                {
                    BaseProperties.CustomProperty("ActiveFilterString", true).Value = "[IsMaxDefect]='Yes'";
                }
            }
            // The report type choices are reset on every load, whatever the file holds.
            BaseProperties.CustomProperty("REPORT TYPE", true).ListValues =
                "All Indications;Max Tube Indications (by Legend)";
            var p = BaseProperties.AddCustomProperty("Custom Report", GUI.CustomProperty.PropertyType.List);
            p.Reserved = true;
            p.Hidden = false;
            ViewIndex = BaseProperties.CustomProperty("ViewIndex", true).IValue;
            // If the stored type text does not parse, Enum.TryParse sets DataSourceType to the
            // enum's default value, which is Normal.
            Enum.TryParse(BaseProperties.CustomProperty("datasourceType", true).Value, out DataSourceType);
            // Files that lack the report-header flag get it as a hidden, reserved property set to
            // "Yes".
            if (!BaseProperties.CustomPropertyExists("Show Name in Report Header"))
            {
                var cp = BaseProperties.AddCustomProperty("Show Name in Report Header",
                    GUI.CustomProperty.PropertyType.Boolean);
                cp.Value = "Yes";
                cp.Visible = false;
                cp.Hidden = true;
                cp.Reserved = true;
            }
            // The main layout bytes are always read to advance the stream, but they are applied
            // only to non-DMS tables.
            var i = file.ReadInt32();
            var data = file.ReadBytes(i);
            if (BaseProperties.CustomProperty("DMS Table", true).Value != "Yes")
            {
                ReadDocFromBytes(data);
            }
            // Only files of version 1.05 or later contain the extra view layouts. Older files go
            // straight on to the structure blocks.
            if (_project.VersionOfFileBeingRead >= 1.05)
            {
                var gvCount = file.ReadInt32();
                for (var idx = 1; idx <= gvCount - 1; idx++)
                {
                    i = file.ReadInt32();
                    data = file.ReadBytes(i);
                    if (BaseProperties.CustomProperty("DMS Table", true).Value != "Yes")
                    {
                        ReadDocFromBytes(data, idx);
                    }
                }
            }
            dataStructure.DataProperties.ReadFromFile(file);
            dataStructure.BaseProperties.ReadFromFile(file);
            dataStructure.TemplateProperties.ReadFromFile(file);
            if (!readStructureOnly)
            {
                if (BaseProperties.CustomProperty("DMS Table", true).Value == "Yes")
                {
                    // With a local DMS connection the rows come from a local file, and IsDmsTable
                    // is false only while that restore runs.
                    if (_project.UsingLocalDMSConnection)
                    {
                        IsDmsTable = false;
                        _project.RestoreDmsTableFromLocalFile(this);
                        IsDmsTable = true;
                    }
                    else
                    {
                        // Without a local connection, the structure and then the data are loaded
                        // from the DMS database over a connection that is disposed afterwards.
                        using (var cn = _project.GetDmsConnection)
                        {
                            LoadStructureFromConnection(cn);
                            LoadDataFromConnection(cn, null);
                        }
                    }
                }
                else
                {
                    // The table bytes are read even while a project template is being set up, so
                    // that the stream position stays right, but they are only applied outside
                    // template setup.
                    i = file.ReadInt32();
                    data = file.ReadBytes(i);
                    if (!Globals.SettingUpProjectTempalte)
                    {
                        ReadDataTableFromBytes(data);
                        dataStructure.SetDataStructure();
                    }
                }
                if (!Globals.SettingUpProjectTempalte)
                {
                    dataStructure.DataProperties.RestoreBoundColumns();
                    dataStructure.BaseProperties.Owner = this;
                    dataStructure.DataProperties.Owner = this;
                    dataStructure.DataProperties.BelongsToDataStructure = true;
                    try
                    {
                        // Every column is made to allow DBNull after loading, so rows with missing
                        // values can be added. Errors while doing this are ignored.
                        foreach (DataColumn cl in dataTable.Columns)
                            cl.AllowDBNull = true;
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                // When only the structure is read, the table is rebuilt as an empty table from the
                // structure, so no rows are loaded.
                dataStructure.SetDataStructure();
                dataStructure.DataProperties.RestoreBoundColumns();
                dataStructure.BaseProperties.Owner = this;
                dataStructure.DataProperties.Owner = this;
                dataStructure.DataProperties.BelongsToDataStructure = true;
                dataTable = dataStructure.GetDataSourceStructureTable(false);
            }
            if (!Globals.SettingUpProjectTempalte)
            {
                // The view is not set up while a project template is being built.
                SetupView();
            }
        }





        /// <summary>
///     Writes the contents of this data source to a string
/// </summary>
/// <returns></returns>
        public string WriteDatatableToString()
        {
            try
            {
                string fName;
                // The table is serialized to temp.dat, read back, compressed and turned into a
                // string. Path.Combine with an already rooted fName returns fName unchanged, so
                // both paths name the same file.
                fName = Path.Combine(Path.GetTempPath(), "temp.dat");
                dataTable.RemotingFormat = SerializationFormat.Binary;
                var ser = new BinaryFormatter();
                var strm = File.Open(Path.Combine(Path.GetTempPath(), fName), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                ser.Serialize(strm, dataTable);
                strm.Close();
                // Returns null on any failure, for example when the temp file cannot be opened.
                return StringHandling.GetString(FileHandlingFunctions.Compress(File.ReadAllBytes(fName)));
            }
            catch
            {
                return null;
            }
        }

        public byte[] WriteDatatableToBytes()
        {
            try
            {
                var ms = new MemoryStream();
                // Binary remoting format is set before serializing, and the result is compressed.
                // ReadDataTableFromBytes reverses both steps, and null is returned on failure.
                dataTable.RemotingFormat = SerializationFormat.Binary;
                var ser = new BinaryFormatter();
                ser.Serialize(ms, dataTable);
                return FileHandlingFunctions.Compress(ms.ToArray());
            }
            catch
            {
                return null;
            }
        }

        public bool WriteDatatableToMDB(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                var ds = new DataSet();
                // The export works on a copy, so renaming the table to "Section" and the "Tube"
                // column to "Col" does not touch the live table. A table with no "Tube" column
                // makes this throw, and false is returned.
                var dt = dataTable.Copy();
                dt.TableName = "Section";
                dt.Columns["Tube"].ColumnName = "Col";
                ds.Tables.Add(dt);
                var d = new DataStructureHandling();
                d.ExportDatasetToMDB(filename, ds);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteDatatable(BinaryWriter file)
        {
            try
            {
                // The same Int32 length prefix as the main record is used, so the block can be
                // read back with ReadInt32 and then ReadBytes.
                var serialised = WriteDatatableToBytes();
                file.Write(serialised.Length);
                file.Write(serialised);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteDatatableToXML(string filename)
        {
            try
            {
                // An existing file is deleted first, and the table is then written as XML. Any
                // failure returns false.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                dataTable.WriteXml(filename);
                return true;
            }
            catch
            {
                return false;
            }
        }




        public void ReadDataTableFromString(string docString)
        {
            try
            {
                // Reverses WriteDatatableToString: the string is turned back into bytes,
                // decompressed, written to temp.dat and then deserialized from that file.
                string fName;
                fName = Path.Combine(Path.GetTempPath(), "temp.dat");
                using (var file = new BinaryWriter(File.Open(fName, FileMode.Create))) //创建文件
                {
                    file.Write(FileHandlingFunctions.Decompress(StringHandling.GetBytes(docString)));
                }
                // The formatter is given a DataTableBinder before it deserializes the table.
                var ser = new BinaryFormatter { Binder = new DataTableBinder() };
                var strm = File.Open(Path.Combine(Path.GetTempPath(), fName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                dataTable = (DataTable) ser.Deserialize(strm);
                strm.Close();
            }
            catch
            {
            }
        }

        public void ReadDataTableFromBytes(byte[] compressedData)
        {
            try
            {
                var ms = new MemoryStream();
                // The data is decompressed and rewound to the start before the table is
                // deserialized and replaces dataTable.
                var bytes = FileHandlingFunctions.Decompress(compressedData);
                ms.Write(bytes, 0, bytes.Length);
                ms.Position = 0;
                var ser = new BinaryFormatter { Binder = new DataTableBinder() };
                dataTable = (DataTable) ser.Deserialize(ms);                
                // Tables loaded while a section is set get the newer columns and properties added
                // when they are missing. "Section" is also shown with the caption "Zone", so older
                // files gain the same layout as new ones.
                if (Section != null)
                {
                    if (dataTable.Columns.Contains("Section"))
                    {
                        dataTable.Columns["Section"].Caption = "Zone";
                    }
                    if (!dataTable.Columns.Contains("Row AA"))
                    {
                        var c = dataTable.Columns.Add();
                        c.ColumnName = "Row AA";
                        c.DataType = typeof(string);
                        c.AllowDBNull = true;
                    }
                    if (!dataTable.Columns.Contains("Tube AA"))
                    {
                        var c = dataTable.Columns.Add();
                        c.ColumnName = "Tube AA";
                        c.DataType = typeof(string);
                        c.AllowDBNull = true;
                    }
                    var CurrentSection = new DataStructureHandling();
                    if (!dataTable.Columns.Contains("Offset Y pos"))
                    {
                        dataTable.Columns.Add("Offset Y pos", typeof(double)).AllowDBNull = true;
                    }
                    // Each column added to the table gets a matching bound data property that
                    // returns the active record and is hidden from view. These properties are
                    // added only when missing, so loading twice adds no duplicates.
                    if (!dataStructure.DataProperties.CustomPropertyExists("Offset Y pos"))
                    {
                        var p = dataStructure.DataProperties.AddCustomProperty("Offset Y pos",
                            GUI.CustomProperty.PropertyType.Number, 1);
                        p.ColumnIndex = "18";
                        p.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                        p.BoundColumnName = p.Name;
                        p.Caption = "Offset Y pos";
                        p.Hidden = false;
                        p.Visible = false;
                    }
                    if (!dataStructure.DataProperties.CustomPropertyExists("Row AA"))
                    {
                        var p = dataStructure.DataProperties.AddCustomProperty("Row AA", GUI.CustomProperty.PropertyType.Text,
                            1);
                        p.ColumnIndex = "22";
                        p.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                        p.BoundColumnName = p.Name;
                        p.Caption = "Row";
                        p.Hidden = false;
                        p.Visible = false;
                    }
                    if (!dataStructure.DataProperties.CustomPropertyExists("Tube AA"))
                    {
                        var p = dataStructure.DataProperties.AddCustomProperty("Tube AA", GUI.CustomProperty.PropertyType.Text,
                            1);
                        p.ColumnIndex = "23";
                        p.BoundType = GUI.CustomProperty.BoundTypeConstants.ReturnActiveRecord;
                        p.BoundColumnName = p.Name;
                        p.Caption = "Tube";
                        p.Hidden = false;
                        p.Visible = false;
                    }
                }
            }
            catch
            {
            }
        }

        public string WriteDocToString()
        {
            try
            {
                string fName;
                fName = Path.Combine(Path.GetTempPath(), "temp.dat");
                // The view's Tag is null while its layout is saved to XML, and afterwards it
                // points back to this data source.
                GridViews[0].Tag = null;
                GridViews[0].SaveLayoutToXml(fName);
                GridViews[0].Tag = this;
                return StringHandling.GetString(File.ReadAllBytes(fName));                
            }
            catch
            {
                return null;
            }
        }

        public byte[] WriteDocToBytes()
        {
            try
            {
                var ms = new MemoryStream();
                // Only the render control's Tag is cleared here, while the layout saved is that of
                // GridViews[0] with all options. Null is returned on failure.
                RenderControl.Tag = null;
                GridViews[0].SaveLayoutToStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                RenderControl.Tag = this;              
                return ms.ToArray();
            }
            catch
            {
                return null;
            }
        }

        public byte[] WriteDocToBytes(GridView gv)
        {
            try
            {
                var ms = new MemoryStream();
                gv.Tag = null;
                // All options and the visual options are turned on so that the saved layout holds
                // the complete view settings. The view's Tag is null during the save.
                gv.OptionsLayout.StoreAllOptions = true;
                gv.OptionsLayout.StoreVisualOptions = true;
                gv.SaveLayoutToStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                gv.Tag = this;               
                return ms.ToArray();
            }
            catch
            {
                return null;
            }
        }

        public void ReadDocFromString(string docString)
        {
            try
            {
                // The string is written to temp.dat as raw bytes and then loaded as XML into the
                // first view, which reverses WriteDocToString. Failures are dropped.
                string fName;
                fName = Path.Combine(Path.GetTempPath(), "temp.dat");
                using (var file = new BinaryWriter(File.Open(fName, FileMode.Create)))
                {
                    file.Write(StringHandling.GetBytes(docString));
                }
                RenderControl.Views[0].RestoreLayoutFromXml(fName);
                RenderControl.Views[0].Tag = this;
            }
            catch
            {
            }
        }

        #endregion
    }
}
