/*
 * Holds one tube-inspection project in memory and acts as the hub that creates, finds, calculates,
 * saves and loads its child objects: drawings, documents, spreadsheets, legends, result tables,
 * charts, data sources, counters, macros, photo groups and 3D views. Each Add method stamps a new
 * child with the next value of its own key counter, and most also take the shared idxReport order,
 * before listing it; the lookup methods then find children by their upper-cased NAME property or
 * Name. Calculate, the report update methods and the flag reset methods run in a fixed order, so
 * legends, bound properties and page images are rebuilt before the changed flags are cleared.
 * WriteToFile and ReadFromFile stream the same sections in the same order, with later sections
 * gated on VersionOfFileBeingRead. Separate routines exchange a structure file and data tables
 * with a SQL server, and a Windows Forms timer polls an external report database and merges new
 * indications into the active section.
 */
using DevExpress.XtraRichEdit;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.StructureHandling;
using RENREDOR.Classes.Reporting;
using RENREDOR.Classes.Static;
using RENREDOR.TubePro.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TubeProUI.Integration;
using TubeProUI.DataSources;
using GUI;
using GUI.Elements;
using GUI.Reporting;
using GUI.Views;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraSpreadsheet;
using WELRONEX.MetaDraw;

namespace TubeProUI
{
    /// <summary>
    /// Serializable, so the object graph can also go through .NET binary serialization besides the
    /// hand-written stream format below. The lists of BaseObject hold typed children, and the idx
    /// fields beside them are the last keys handed out; WriteToFile stores most of them, so key
    /// numbering continues from the saved value after a reload.
    /// </summary>
    [Serializable]
    public class Project : BaseObject
    {
        /// <summary>
        /// ReadFromFile casts the integer in the hidden RowTubeFormat property back to this enum,
        /// so the member values are part of the file format: Number is 0 and AABB is 1.
        /// </summary>
        public enum NumberingFormatEnum { Number = 0, AABB };
        /// <summary>
        /// Result of GetDefectCodeType. Unspecified is 0 and is also what that method returns when
        /// anything in it throws.
        /// </summary>
        public enum CodeTypeEnum { Unspecified = 0, NoDamage, Critical };

        /// <summary>
        /// Written as the first double of project, viewer and structure files. The constructor
        /// lowers it to 1.106 without a full licence, and a value of 6.00 or more makes WriteToFile
        /// emit the marker integer that ReadFromFile skips for files of that version.
        /// </summary>
        public double AppFileVersion = 6.003;
        public bool AnyReasonForDrawingsToBeUpdated = false;
        /// <summary>
        /// Version of the stream currently being read. ReadFromFile compares it against the version
        /// of each optional section; Duplicate and ReadRMSDSFileSet set it around their own reads
        /// and put back or reset a value afterwards.
        /// </summary>
        public double VersionOfFileBeingRead = 1.00;
        /// <summary>
        /// Version stamp that WriteRMSDSFileSet writes at the head of a data-source file set.
        /// </summary>
        public double RMSFileVersion = 1.09;
        /// <summary>
        /// Shared DataSet that receives data source and photo group tables through AddDataTable.
        /// Relations between those tables are saved by writeRelations, and the whole set can be
        /// exported by WriteDatatableToMDB. The binary remoting format makes .NET serialization of
        /// the set produce binary rather than XML content.
        /// </summary>
        public DataSet dataSet = new DataSet() { RemotingFormat = SerializationFormat.Binary };
        /// <summary>
        /// Comma-separated codes classified as Critical. GetDefectCodeType upper-cases only the
        /// incoming code and does not trim entries, so entries must be stored in upper case with no
        /// spaces to match. The list is written into every project file and replaced by the file's
        /// list on read.
        /// </summary>
        public string CriticalDefectCodes = "PLG,RSTR,OBS,RST,OBST,PLUG,TDI,RES,3,4,5,P,R";
        /// <summary>
        /// Comma-separated codes classified as NoDamage. This list is checked only after the
        /// critical list, so a code present in both counts as Critical.
        /// </summary>
        public string NDDCodes = "NDI,NDD,G,1";
        public string FileName = "";
        /// <summary>
        /// Name of the structure used for section tube data. The SectionDataStructureName setter
        /// ignores assignments, so this value is fixed for the object's life;
        /// ListActiveDataStructures and ListAllDataStructures always put it first, and new legends
        /// load their default structure by it.
        /// </summary>
        private string _sectionDataStructureName = "TubePro5TubeSection";
        /// <summary>
        /// Page setups, each numbered with the next idxPageSetup value by AddPageSetup and found by
        /// PageSetup(int) on that IndexKey.
        /// </summary>
        public List<PageSetup> PageSetups = new List<PageSetup>();
        /// <summary>
        /// Structures added through AddDataStructure, each numbered with the next idxStructure
        /// value and written after macros in both the project file and the server structure file.
        /// </summary>
        public List<DataStructure> DataStructures = new List<DataStructure>();

        /// <summary>
        /// Typed children are stored in lists of BaseObject so generic helpers such as
        /// ListBaseObjects, RemoveBaseObject and Dispose can walk them. The typed lookups and
        /// writers cast each element back to one type, so each list may hold only objects of the
        /// type its name implies.
        /// </summary>
        public List<BaseObject> CustomReports = new List<BaseObject>();
        public List<BaseObject> Drawings = new List<BaseObject>();
        public List<BaseObject> Attachments = new List<BaseObject>();
        public List<BaseObject> Documents = new List<BaseObject>();
        public List<BaseObject> Spreadsheets = new List<BaseObject>();
        public List<BaseObject> Legends = new List<BaseObject>();
        public List<BaseObject> Charts = new List<BaseObject>();
        public List<BaseObject> HealthDiagrams = new List<BaseObject>();
        public List<BaseObject> DataSources = new List<BaseObject>();
        public List<BaseObject> PhotoGroups = new List<BaseObject>();
        /// <summary>
        /// Counters come from the machine's counter registry at construction and on ReloadCounters.
        /// Each belongs to a data structure through dataStructureName and is calculated only
        /// against data sources whose structure has exactly that name.
        /// </summary>
        public List<Counter> Counters = new List<Counter>();
        /// <summary>
        /// Macros, loaded from the macro registry like the counters and matched to data sources by
        /// dataStructureName in the same way; Calculate runs them after the counters.
        /// </summary>
        public List<Macro> Macros = new List<Macro>();
        public List<BaseObject> ResultTables = new List<BaseObject>();
        public List<BaseObject> ModelView3Ds = new List<BaseObject>();
        public double SDSBackPictureScale = 1d;
        public enum MainReportModeEnum { Word, Excel, Both };
        /// <summary>
        /// Chooses which main report UpdateMainReport renders. It is saved as the text Word, Excel
        /// or Word &amp; Excel in the hidden Main Report Format property, and any other stored text
        /// reads back as Word.
        /// </summary>
        public MainReportModeEnum MainReportMode = MainReportModeEnum.Word;
        public bool ShowDefectsInMap = false;
        /// <summary>
        /// When true, WriteToFile clears each data source's IsDmsTable while that source is written
        /// and restores it afterwards.
        /// </summary>
        public bool ForceCompleteDataSourceWrite = false;

        /// <summary>
        /// Copied into the hidden MAP Row Number Interval property on save and read back from it on
        /// load; the property is created with 1 when an older file lacks it. The column interval
        /// below is handled the same way.
        /// </summary>
        public int Map2DRowLineInterval = 1;
        public int Map2DColLineInterval = 1;

        public enum NumberFormattingSystemEnum { System, US, SI };
        /// <summary>
        /// Saved as the integer in the hidden NumberFormattingSystem property and cast back on
        /// load, so member order fixes the stored numbers: System 0, US 1, SI 2.
        /// </summary>
        public NumberFormattingSystemEnum NumberFormattingSystem;

        public enum DetectionImageTypeEnum { Photo, Drawing };
        /// <summary>
        /// Saved as the text Photo or Drawing in the hidden DetectionImageType property; on load
        /// any text other than Photo gives Drawing.
        /// </summary>
        public DetectionImageTypeEnum DetectionImageType = DetectionImageTypeEnum.Photo;

        /// <summary>
        /// Set by GetDmsConnection and TestDMSConnection: true after a failed connection attempt,
        /// false after a successful open. UpdateDataSourceConnection skips server updates while it
        /// is true.
        /// </summary>
        public bool UsingLocalDMSConnection = false;

        //details will be filed and user will see dms data source
        private DataSource dmsInspectionDatasource;
        /// <summary>
        /// Machine-level connection settings that InitDmsProperties fills from the registry. They
        /// are kept apart from the project's BaseProperties, and ReadFromFile removes connection
        /// entries that an older file may still carry in its property block.
        /// </summary>
        public BaseProperties DmsProperties = new BaseProperties(null);
        /// <summary>
        /// True while a server load, save or table creation is running. UpdateDataSourceConnection
        /// does nothing while it is set, so changes made by those operations themselves are not
        /// pushed back to the server; each method that raises it lowers it again in a finally
        /// block.
        /// </summary>
        private bool _cancelEvents = false;
        public string DMSErrorMessage = "";
        /// <summary>
        /// Holds the exception message from the last OpenDmsServer call that failed.
        /// </summary>
        public string connectionInfoMessage = "";

        // shared data retains data sources for reuse
        public RENREDOR.Classes.Objects.DataSources.SerializedDataShare SharedData;

        /// <summary>
        /// Last keys handed out by the Add methods. Each Add increments its counter before use, so
        /// keys start at 1 and are not reused after a removal. idxReport is shared by most
        /// report-like kinds and gives their BaseProperties.Index a common creation order across
        /// types.
        /// </summary>
        public int idxPageSetup = 0;
        public int idxReport = 0;
        /// <summary>
        /// Written and read with the DataStructures list, so AddDataStructure continues numbering
        /// from the saved value.
        /// </summary>
        private int idxStructure = 0;
        public int idxCustomReport = 0;
        public int idxDrawingKey = 0;
        public int idxAttachmentKey = 0;
        public int idxDocumentKey = 0;
        public int idxSpreadsheetKey = 0;
        public int idxLegendKey = 0;
        public int idxChartKey = 0;
        public int idxHealthDiagram = 0;
        public int idxDataSourceKey = 0;
        public int idxPhotoGroupKey = 0;
        /// <summary>
        /// Private counter for AddCounter; saved with the counter list and restored from the file
        /// or server structure.
        /// </summary>
        private int idxCounter = 0;
        private int idxMacro = 0;
        public int idxResultTableKey = 0;
        internal bool Show3DTubeNumbering;
        internal bool Show3DRowNumbering;
        internal bool Show3DSectionNames;
        internal bool Show3DColNumbering;
        internal string TemplateFileName;
        internal bool ForceT5GridAlignmentDuringInit;


        public NumberingFormatEnum NumberingFormat = NumberingFormatEnum.Number; // this is default  

        /// <summary>
        /// Written into the project file before ImageScale. ReadFromFile reads the string back for
        /// files of version 1.01 or more but keeps this constant.
        /// </summary>
        public const string ImageUnit = "in.";

        // main screen info

        // currently selected symbol on the main screen
        public Symbol SelectedSymbol;
        /// <summary>
        /// Shapes held for paste operations on the main screen; not written to the project file by
        /// WriteToFile.
        /// </summary>
        public List<ShapeLayout.Shape> shapesOnClipboard = new List<ShapeLayout.Shape>();

        // variables dealing with numbering
        public int lastAssignedRowNumber = 0;

        public bool showShapeNumbering = false;
        public bool showRowNumbering = false;
        public bool showColNumbering = false;
        public double rotation = 0;
        private string _originalImage;
        private Bitmap _originalImageB;
        /// <summary>
        /// Reduced 24-bit copy of the loaded image, rebuilt by the originalImage setter whenever a
        /// new image is assigned. The project owns it, disposing the old copy on reassignment and
        /// in Dispose.
        /// </summary>
        public Bitmap DisplayImage;
        public bool DisplayImageVisible = false;
        /// <summary>
        /// Pixel size of the full image as last assigned through originalImage; not reset when the
        /// image is cleared.
        /// </summary>
        public int originalImageWidth = 0;
        public int originalImageHeight = 0;
        public int boundarySize = 0;
        /// <summary>
        /// Shape layout created in the constructor with this project as owner. Its sections are
        /// paired by position with the grid sizes that WriteToFile saves and
        /// RestorePostReadGridSizes puts back.
        /// </summary>
        public ShapeLayout ShapeLayout;
        public int selectedFilter = 0;

        // shape detection settings
        public Color DefaultShapeColor = Color.Lime;
        public bool UseMatchColor = true;
        /// <summary>
        /// Scale between image pixels and user units used by ConvertPixelToUserUnit and
        /// ConvertUserUnitToPixel: with the default 0.05, 20 pixels make one unit. Saved in the
        /// project file and read back for files of version 1.01 or more. Because double division by
        /// zero does not throw, a zero scale makes pixel-to-unit conversions return 0 and
        /// unit-to-pixel conversions return infinity.
        /// </summary>
        public double ImageScale = 0.05;
        public double circleReductionFactor = 0.9;
        public double DefaultTubeRadius = 10d;
        public int epsilon = 10;
        public float shapeCheckerAngleErrorCircle = 7f;
        public float shapeCheckerRelativeDistortionLimitCircle = 0.07f;
        public float shapeCheckerMinAcceptableDistortionCircle = 0.04f;
        public float shapeCheckerLengthErrorRect = 0.1f;
        public float shapeCheckerAngleErrorRect = 0.5f;
        public float shapeCheckerRelativeDistortionLimitRect = 0.01f;
        public float shapeCheckerMinAcceptableDistortionRect = 0.01f;
        public float shapeCheckerAngleErrorTri = 7f;
        public float shapeCheckerRelativeDistortionLimitTri = 0.03f;
        public float shapeCheckerMinAcceptableDistortionTri = 0.5f;
        public double lastRadius = 10d;
        public bool showTubes = true;
        public double rowDivisionFactor = 2d;
        public double colDivisionFactor = 2d;
        /// <summary>
        /// Factor from the full image size to the DisplayImage size, set by the originalImage
        /// setter and clamped to at most 1.
        /// </summary>
        public double displayRatio = 1d;
        public float similarityThreshold = 0.82f;
        public double analysisGrayValue = 0.01;
        public int analysisSize = 16;

        // these dimensions are in units, not pixels

        public int TopWidth;
        public int BottomWidth;
        public int LeftHeight;
        public int RightHeight;
        /// <summary>
        /// Last index given by the AddSymbol overloads; indexes start at 1 and keep growing, also
        /// for symbols added by value.
        /// </summary>
        public int SymbolCounter = 0;

        /// <summary>
        /// Tube layout created in the constructor. Sections, views, multi-views, inspections and
        /// the tube component hang off it, and it is written in the middle of the project file
        /// after the sample data.
        /// </summary>
        public TubeLayout Layout;
        public int idxModelView3D = 0;

        /// <summary>
        /// Raised for the whole of ReadFromFile and cleared in its finally block, so it also drops
        /// after an early return or a failed read.
        /// </summary>
        public bool ProjectFileReadInProgress = false;
        public DateTime FileCreationDate;
        public DateTime FileModificationDate;

        // All magnifi stuff
        private TubeProUI.Integration.Magnifi _magnifi = null;
        /// <summary>
        /// Refreshed from _magnifi before each match or import. When true, tubes are matched on
        /// section name as well as row and tube number, and data file names carry the section name
        /// in front.
        /// </summary>
        public bool MagnifiUseZoneFormat = false;
        /// <summary>
        /// Import structure built by MagnifiEnableMonitoring that maps the report database into
        /// section data. It stays null until monitoring has been enabled; the polling code then
        /// throws on its first property read and the exception is swallowed.
        /// </summary>
        private ImportStructure magIstruc = null;
        /// <summary>
        /// OLE DB connection to the monitored report database, opened by MagnifiEnableMonitoring;
        /// magCmd reuses it on every poll and Dispose releases it.
        /// </summary>
        private OleDbConnection magConn = null;
        private OleDbCommand magCmd = null;
        /// <summary>
        /// Size of the report file at the last read. Zero means monitoring is not yet set up, and
        /// the next poll then tries MagnifiEnableMonitoring again; MagnifiGetLatestData sets -1 so
        /// the next comparison always sees a change.
        /// </summary>
        private long magLastFileSize = 0;
        /// <summary>
        /// Windows Forms timer, so its ticks run on the UI thread. The constructor wires
        /// TmMagnifi_Tick, and MagnifiEnableMonitoring sets a 5000 ms interval and turns it on.
        /// </summary>
        System.Windows.Forms.Timer tmMagnifi = new System.Windows.Forms.Timer();
        /// <summary>
        /// Zero-based index into Layout.Sections of the section that polled indications are
        /// imported into. It is saved in the hidden Magnifi ActiveSection Index property and read
        /// back on load.
        /// </summary>
        private int magActiveSectionIndex = 0;
        private bool magChangeWasMade = false;
        /// <summary>
        /// Last contents of the Indication table; each poll compares a freshly filled table against
        /// it cell by cell before importing.
        /// </summary>
        private DataTable _magnifiTable = new DataTable();
        /// <summary>
        /// Last write time of the report file, compared together with its size to decide whether
        /// the table needs re-reading.
        /// </summary>
        private DateTime magLastDate = DateTime.Now;

        public Project(bool bypassInit, bool automatedUI)
        {
            // Program.AutomatedUI is set through the type name, so this flag applies process-wide
            // to everything created afterwards, not only to this project.
            Program.AutomatedUI = automatedUI;
            constructor(bypassInit);
        }

        // this is the primary constructor - the other one is segment for specific cases
        public Project(bool bypassInit)
        {
            // bypassInit true gives a bare project with layouts, DMS settings and registry offsets
            // but without the default symbol, legends, tables, views and documents; ReadFromFile
            // builds its throwaway template project this way.
            constructor(bypassInit);
        }

        /// <summary>
        /// Shared body of both public constructors. Steps needed by every project (dates, the two
        /// PDF page-order lists, timer wiring, both layouts, machine DMS settings, registry
        /// numbering offsets) sit outside the bypassInit check. The default content inside it is
        /// created in dependency order: legends before the result tables that point at them, and
        /// the section before the 3D view and documents.
        /// </summary>
        private void constructor(bool bypassInit)
        {
            // if one does not have a Full License, then we must always use 1.106 as this is an illegal operation
            // that can cause data loss
            if (!Program.IsFull55Version)
            {
                AppFileVersion = 1.106;
            }

            this.FileCreationDate = DateTime.Now;
            this.FileModificationDate = DateTime.Now;
            // Two page-order lists, addressed as 0 and 1 by the idxType argument of
            // SetPdfPageOrder and GetPdfPageOrder; ReadFromFile replaces them with the file's
            // lists for files of version 1.101 or more.
            PdfOrderPages.Add(new PdfOrderPageList());
            PdfOrderPages.Add(new PdfOrderPageList());
            // clean any existing elements
            this.tmMagnifi.Enabled = false;
            // Wired once here; the timer stays disabled until MagnifiEnableMonitoring turns it on,
            // and Dispose disposes it.
            this.tmMagnifi.Tick += TmMagnifi_Tick;
            // Both layouts take the project in their constructors, so they must exist before
            // anything below reaches Layout, such as the default section and the 3D view.
            this.ShapeLayout = new ShapeLayout(this);
            Layout = new TubeLayout(this);
            BaseProperties.Owner = this;
            // The DMS connection settings belong to this machine, not to the file, so every
            // project takes them from the registry.
            InitDmsProperties();

            if (!bypassInit)
            {
                // Replaces the project's whole property dictionary with the default property set
                // before any child object is added.
                LoadDefaultBaseProperties(base.BaseProperties);

                // Counters and macros come from the machine registries rather than from a file, so
                // a new project starts with every registered one.
                Counters = new CounterRegistry().ListAllCounters("");
                Macros = new MacroRegistry().ListAllMacros("");

                // Symbol:  if clean, then we by default create something that is "shape" on the screen
                // this is the initial shape that appears on the main screen that is used when doing
                // interactive drawing in 2D

                Symbol element = this.AddSymbol(GUI.Elements.Symbol.SymbolShape.Circle);
                // AddSymbol gave this first symbol index 1 and a default ShapeN name and colour;
                // both are replaced here, and it becomes the selected symbol.
                element.Name = "Tubes";
                element.Color = this.DefaultShapeColor;
                this.SelectedSymbol = element;

                // The first legend is loaded from the file path stored in the registry and becomes
                // the classifying legend. ClassifyingLegend stores a clone whose name starts with
                // "classify_", not this instance. A file that can no longer be read gives an empty
                // legend instead.
                Legend l = this.AddLegend(RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("TubePro5TubeSection:Legend"), null) ?? this.AddLegend("", null);
                // The data scope text [All on the page] is stored on the legend; Calculate gives
                // special handling only to legends scoped to [All Tubes In Project].
                l.BaseProperties.CustomProperty("Data Source", true).Value = "[All on the page]";
                l.Name = "Default";
                // The ClassifyingLegend setter caches a clone of this legend named
                // classify_Default and writes Default into the Display Legend property.
                this.ClassifyingLegend = l;

                // The table is built around the legend first; AddResultTable then assigns its key
                // and default name, and the next two lines replace that name with the legend's.
                ResultTable t = new ResultTable(this, l);
                t = AddResultTable(t);
                t.Name = l.Name;
                t.Description = l.Name;

                // The Blank legend loads the default structure and then has its item list replaced
                // by an empty one.
                l = this.AddLegend((Legend)null, true);
                l.Name = "Blank";
                l.BaseItems = new List<Legend.BaseItem>();
                l.BaseProperties.CustomProperty("Data Source", true).Value = "[All on the page]";

                t = new ResultTable(this, l);
                t = AddResultTable(t);
                t.Name = l.Name;
                t.Description = l.Name;

                // The health diagram's default numbered name is replaced with a fixed one.
                HealthDiagram d = AddHealthDiagram();
                d.Name = "Plugged Tube Ratio Diagram";

                // Display Legend, hidden and invisible, records which legend the classifying clone
                // is built from; ClassifyingLegend reads it when no clone is cached, and
                // ReadFromFile fills it when a file leaves it empty.
                CustomProperty c = this.BaseProperties.AddCustomProperty("Display Legend", CustomProperty.PropertyType.List);
                c.Hidden = true;
                c.Visible = false;
                c.IValue = 0;
                // Legends[0] is the Default legend added above. If AddLegend
                // returned null, the lines above would already have thrown, so this guard only
                // covers the indexing step.
                try
                {
                    this.BaseProperties.CustomProperty("Display Legend", true).Value = this.Legends[0].Name;
                }
                catch
                {

                }

                // The default layout has one section named 1, followed by a multi-view that
                // includes charts.
                Section s = new Section(Layout);
                s.Name = "1";
                Layout.AddSection(s);
                Layout.AddViewMulti2D(true);   // include charts

                // The 3D view is created after the section exists; since the list is empty it is
                // named Default.
                AddModelView3D();

                AddDrawing();

                // The Main document is Documents[0]. WriteToFile counts it but starts its document
                // loop at index 1 and writes Main on its own later in the stream, and ReadFromFile
                // depends on the same position.
                DOCX d1 = new DOCX(this);
                AddDocX("", null, d1);
                d1.Name = "Main";
                // A render control is attached only when the main form exists, so automated runs
                // without the form create the document without an editor.
                if (frmMain.self != null)
                {
                    d1.RenderControl = new RichEditControl();
                    d1.RenderForm = frmMain.self;
                    d1.RenderControl.CreateNewDocument(false);
                }


                XLS xls1 = new XLS(this);
                AddXLS("", null, xls1);
                xls1.Name = "Main";
                // Is Main Report marks this spreadsheet, created reserved and hidden, with its
                // value set to true.
                CustomProperty c2 = xls1.BaseProperties.AddCustomProperty("Is Main Report", CustomProperty.PropertyType.YesNo);
                c2.Reserved = true;
                c2.Hidden = true;
                c2.BoolValue = true;
            }

            // Every construction, including bare template projects, resets the numbering-offset
            // defaults stored in the registry to 1.
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("frmAssignNumberingOffsetSectionRowNumber", "1");
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("frmAssignNumberingOffsetSectionColNumber", "1");
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("frmAssignNumberingOffsetSelectedRowNumber", "1");
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("frmAssignNumberingOffsetSelectedColStartNumber", "1");
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("frmAssignNumberingOffsetDirectionalRowNumber", "1");
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("frmAssignNumberingOffsetDirectionalTubeNumber", "1");

            // The MagnifiFolder setter writes the registry, so constructing any project clears the
            // stored report folder for this machine.
            this.MagnifiFolder = "";
        }

        /// <summary>
        /// classifies a defect code as critical, no damage or unspecified
        /// </summary>
        public CodeTypeEnum GetDefectCodeType(string code)
        {
            // The critical list is scanned first, then the NoDamage list, each split on commas and
            // compared with the upper-cased code. Example: code plug becomes PLUG and matches the
            // critical entry PLUG; code ndd becomes NDD and matches the second list; a code X
            // matches neither and gives Unspecified. A null code throws on ToUpper and lands in
            // the catch, which also gives Unspecified.
            try
            {
                foreach (string c in CriticalDefectCodes.Split(new char[] { ',' }))
                {
                    if (code.ToUpper() == c)
                    {
                        return CodeTypeEnum.Critical;
                    }
                }

                foreach (string c in NDDCodes.Split(new char[] { ',' }))
                {
                    if (code.ToUpper() == c)
                    {
                        return CodeTypeEnum.NoDamage;
                    }
                }

                return CodeTypeEnum.Unspecified;
            }
            catch
            {
                return CodeTypeEnum.Unspecified;
            }
        }

        public void RestoreAutomationDocSettings()
        {
            // Moves the Main document back onto the main form's editor: its contents are copied
            // from the control it currently renders in into frmMain.self.re first, and only then
            // is the document rebound to that control and form. Without a main form nothing
            // happens.
            if (frmMain.self != null)
            {
                this.Document("Main").CopyDocumentContents(this.Document("Main").RenderControl, frmMain.self.re);
                this.Document("Main").RenderControl = frmMain.self.re;
                this.Document("Main").RenderForm = frmMain.self;
            }
        }

       /// <summary>
       /// cleanup
       /// </summary>
        public override void Dispose()
        {
            // All disposal runs inside one try, so an exception from any child stops the remaining
            // steps while base.Dispose still runs after the catch. Child lists are set to null
            // once their items are disposed, so the project must not be used afterwards.
            try
            {
                // Magnifi monitoring ends with the project: its timer and its report database
                // connection, as MagnifiEnableMonitoring started them.
                this.tmMagnifi.Dispose();
                if (this.magConn != null)
                {
                    this.magConn.Dispose();
                }

                foreach (BaseObject obj in Legends) { obj.Dispose(); };
                Legends = null;

                foreach (PageSetup obj in PageSetups) { obj.Dispose(); };
                PageSetups = null;

                foreach (DataStructure obj in DataStructures) { obj.Dispose(); };

                foreach (BaseObject obj in Drawings) { obj.Dispose(); };
                Drawings = null;

                foreach (BaseObject obj in CustomReports) { obj.Dispose(); };
                CustomReports = null;

                foreach (BaseObject obj in Attachments) { obj.Dispose(); };
                Attachments = null;

                foreach (BaseObject obj in Documents) { obj.Dispose(); };
                Documents = null;

                foreach (BaseObject obj in Spreadsheets) { obj.Dispose(); };
                Spreadsheets = null;

                foreach (BaseObject obj in Charts) { obj.Dispose(); };
                Charts = null;

                foreach (BaseObject obj in HealthDiagrams) { obj.Dispose(); };
                HealthDiagrams = null;

                foreach (BaseObject obj in DataSources) { obj.Dispose(); };
                DataSources = null;

                foreach (BaseObject obj in PhotoGroups) { obj.Dispose(); };
                PhotoGroups = null;

                foreach (BaseObject obj in ResultTables) { obj.Dispose(); };
                ResultTables = null;

                foreach (BaseObject obj in ModelView3Ds) { obj.Dispose(); };
                ModelView3Ds = null;

                // The layout is disposed after the child lists, then the two bitmaps this project
                // owns.
                this.Layout.Dispose();

                if (DisplayImage != null)
                {
                    DisplayImage.Dispose();
                }

                if (_originalImageB != null)
                {
                    _originalImageB.Dispose();
                }
            }
            catch { };

            base.Dispose();
        }

        /// <summary>
        /// the loaded image - setting it also creates the reduced display image
        /// </summary>
        public Bitmap originalImage
        {
            get
            {
                // Simply returns the owned full-size bitmap, which may be null.
                try
                {
                    return _originalImageB;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                try
                {
                    if (File.Exists(_originalImage))
                    {
                        try
                        {
                            File.Delete(_originalImage);
                        }
                        catch { }
                    }

                    // For a new bitmap, displayRatio scales its longer side to 1600 pixels.
                    // Example: 4000 by 3000 gives 1600 / 4000 = 0.4 and a reduced copy; 800 by 600
                    // gives 2.0, clamped to 1 with a full-size 24-bit copy. The project takes
                    // ownership of the assigned bitmap and disposes the previous one, so callers
                    // must not dispose what they assign. Null disposes and clears both images.
                    if (value != null)
                    {
                        int maxDisplaySize = 1600;
                        if (value.Width > value.Height)
                        {
                            displayRatio = maxDisplaySize / (double)value.Width;
                        }
                        else
                        {
                            displayRatio = maxDisplaySize / (double)value.Height;
                        }

                        if (DisplayImage != null)
                        {
                            DisplayImage.Dispose();
                        }

                        if (displayRatio > 1d)
                        {
                            displayRatio = 1d;
                            // No reduction needed: the clone is only converted to 24 bits per
                            // pixel, so DisplayImage never shares the caller's bitmap.
                            DisplayImage = SectionUtilities.ConvertBitmapFormat((Bitmap)value.Clone(), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                        }
                        else
                        {
                            // The clone is resized to fit 1600 by 1600, converted, and then
                            // disposed, so the assigned bitmap itself is not altered by the
                            // resizing.
                            Bitmap b = (Bitmap)value.Clone();
                            DisplayImage = SectionUtilities.ConvertBitmapFormat((Bitmap)SectionUtilities.ResizeImage(b, new Size(maxDisplaySize, maxDisplaySize), true), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                            b.Dispose();
                        }

                        // The size of the full image is recorded before the old bitmap is swapped
                        // out.
                        originalImageWidth = value.Width;
                        originalImageHeight = value.Height;

                        if (_originalImageB != null)
                        {
                            _originalImageB.Dispose();
                        }
                        _originalImageB = value;
                    }
                    else
                    {
                        if (_originalImageB != null)
                        {
                            _originalImageB.Dispose();
                        }
                        if (DisplayImage != null)
                        {
                            DisplayImage.Dispose();
                        }
                        DisplayImage = null;
                        _originalImageB = null;
                    }
                }
                catch { }
            }
        }

        ~Project()
        {
            // Runs on finalization; any error deleting the file is ignored, since an exception
            // escaping a finalizer would end the process.
            try
            {
                if (File.Exists(_originalImage)) { File.Delete(_originalImage); }
            }
            catch { };
        }

        /// <summary>
        /// this creates all the base properties of a project
        /// there are many more escapulated inside the document objects
        /// </summary>
        /// <param name="bp"></param>
        public void LoadDefaultBaseProperties(BaseProperties bp)
        {
            // Discards every existing entry of bp by replacing its dictionary, then adds the
            // default set. Category-typed entries open each group: client, report, inspection,
            // equipment, tube and inspection company. Caption gives the shown label, so Client
            // Name, Equipment Name and Company Name all display as Name while keeping distinct
            // keys. Reserved entries survive the non-reserved purges done by ReadRMSDSFileSet,
            // ReadRMSPRPFile and LoadPVFFile.
            try
            {
                // custom properties for the entire project

                CustomProperty c;
                bp.CustomProperties = new Dictionary<string, CustomProperty>();

                // Hidden slot that WriteToFile fills from NumberFormattingSystem and ReadFromFile
                // reads back.
                c = bp.AddCustomProperty("NumberFormattingSystem", CustomProperty.PropertyType.Number);
                c.Hidden = true;

                c = bp.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
                c.Hidden = true;
                c.Value = "Project";
                c.Reserved = true;

                c = bp.AddCustomProperty("TYPE", CustomProperty.PropertyType.Text);
                c.Hidden = true;
                // TYPE PRJ is the code that BaseDocument(name, type) maps back to this project.
                c.Value = "PRJ";
                c.Reserved = true;

                // client information
                bp.AddCustomProperty("Client Information", CustomProperty.PropertyType.Category);

                c = bp.AddCustomProperty("Client Name", CustomProperty.PropertyType.Text);
                c.Caption = "Name";

                c = bp.AddCustomProperty("Client Address 1", CustomProperty.PropertyType.Text);
                c.Caption = "Address 1";

                c = bp.AddCustomProperty("Client Address 2", CustomProperty.PropertyType.Text);
                c.Caption = "Address 2";

                c = bp.AddCustomProperty("Client City", CustomProperty.PropertyType.Text);
                c.Caption = "City";

                c = bp.AddCustomProperty("Client State", CustomProperty.PropertyType.Text);
                c.Caption = "State";

                c = bp.AddCustomProperty("Client ZIP", CustomProperty.PropertyType.Text);
                c.Caption = "ZIP Code";

                c = bp.AddCustomProperty("Client Phone", CustomProperty.PropertyType.Text);
                c.Caption = "Phone";

                c = bp.AddCustomProperty("Client Logo", CustomProperty.PropertyType.Image);
                c.Caption = "Logo";

                // report information
                bp.AddCustomProperty("Report Information", CustomProperty.PropertyType.Category);

                c = bp.AddCustomProperty("Job Information", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Submitted To", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Submitted Date", CustomProperty.PropertyType.Date);

                c = bp.AddCustomProperty("Prepared By", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Reviewed By", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Date", CustomProperty.PropertyType.Date);

                // inspection information
                bp.AddCustomProperty("Inspection Information", CustomProperty.PropertyType.Category);

                c = bp.AddCustomProperty("Project Number", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Inspection Type", CustomProperty.PropertyType.Text);
                // Semicolon-separated choices offered for this entry.
                c.ListValues = "RFT;ET;IRIS;Other";

                c = bp.AddCustomProperty("Analyst", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Technician", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Analyst", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Analyst Phone", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Analyst Email", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Test End/TS1", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Opposite End/TS1", CustomProperty.PropertyType.Text);

                // equipment information
                bp.AddCustomProperty("Equipment Information", CustomProperty.PropertyType.Category);

                c = bp.AddCustomProperty("Equipment Name", CustomProperty.PropertyType.Text);
                c.Caption = "Name";

                c = bp.AddCustomProperty("Equipment Type", CustomProperty.PropertyType.Text);
                c.Caption = "Type";

                c = bp.AddCustomProperty("Equipment Number", CustomProperty.PropertyType.Text);
                c.Caption = "Number";

                c = bp.AddCustomProperty("Equipment Service", CustomProperty.PropertyType.Text);
                c.Caption = "Service";


                // tube information
                bp.AddCustomProperty("Tube Information", CustomProperty.PropertyType.Category);

                c = bp.AddCustomProperty("Size", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Tube OD", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Tube Length", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Tube Thickness", CustomProperty.PropertyType.Text);

                c = bp.AddCustomProperty("Tube Material", CustomProperty.PropertyType.Text);

                // inspection company information
                bp.AddCustomProperty("Inspection Company Information", CustomProperty.PropertyType.Category);

                c = bp.AddCustomProperty("Company Name", CustomProperty.PropertyType.Text);
                c.Caption = "Name";

                c = bp.AddCustomProperty("Company Address", CustomProperty.PropertyType.Text);
                c.Caption = "Address";

                c = bp.AddCustomProperty("Company Phone Number", CustomProperty.PropertyType.Text);
                c.Caption = "Phone";

                c = bp.AddCustomProperty("Company Logo", CustomProperty.PropertyType.Image);
                c.Caption = "Logo";


                //project info (not visible)

                c = bp.AddCustomProperty("GridModeAllowed", CustomProperty.PropertyType.Boolean);
                c.Hidden = true;
                c.Visible = false;
                c.Reserved = true;
                // New projects allow grid mode; ReadFromFile creates this entry for older files
                // that lack it, with false for files older than 6.0.
                c.BoolValue = true;


                c = bp.AddCustomProperty("MAP Row Number Interval", CustomProperty.PropertyType.Number);
                c.Hidden = true;
                c.Visible = false;
                c.Reserved = true;
                // Default row interval for the 2D map numbering, copied to Map2DRowLineInterval
                // when a file is read.
                c.IValue = 1;

                c = bp.AddCustomProperty("MAP Col Number Interval", CustomProperty.PropertyType.Number);
                c.Hidden = true;
                c.Visible = false;
                c.Reserved = true;
                c.IValue = 1;

                c = BaseProperties.AddCustomProperty("Magnifi Report File", CustomProperty.PropertyType.Text);
                c.Hidden = true;
                c.Visible = false;
                c.Value = "Report.mdb";
                
            }
            catch { };
        }

        public bool GridModeAllowed
        {
            get
            {
                // Backed by the hidden GridModeAllowed property, created on first access when
                // missing. The getter creates it as false and returns false; the setter creates it
                // and then stores the given value, so a missing entry ends up holding whatever was
                // assigned.
                if (!BaseProperties.CustomPropertyExists("GridModeAllowed"))
                {
                    CustomProperty x = BaseProperties.AddCustomProperty("GridModeAllowed", CustomProperty.PropertyType.Boolean);
                    x.Hidden = true;
                    x.Visible = false;
                    x.Reserved = true;
                    x.BoolValue = false;
                }

                return BaseProperties.CustomProperty("GridModeAllowed", true).BoolValue;
            }
            set
            {

                if (!BaseProperties.CustomPropertyExists("GridModeAllowed"))
                {
                    CustomProperty x = BaseProperties.AddCustomProperty("GridModeAllowed", CustomProperty.PropertyType.Boolean);
                    x.Hidden = true;
                    x.Visible = false;
                    x.Reserved = true;
                    x.BoolValue = true;
                }

                BaseProperties.CustomProperty("GridModeAllowed", true).BoolValue = value;
            }

        }

        public Symbol AddSymbol(Symbol.SymbolShape shape)
        {
            // Indexes come from SymbolCounter, starting at 1, and also choose the default colour
            // through SectionUtilities.GetColor. Names follow the shape kind: with the counter at
            // 2, an ImageRegion becomes Region3 and is displayed as a circle, a Bitmap becomes
            // Bitmap3, and any other shape Shape3.
            Symbol s = new Symbol(shape);

            this.SymbolCounter++;

            s.Index = this.SymbolCounter;
            s.Color = SectionUtilities.GetColor(s.Index);

            if (shape == GUI.Elements.Symbol.SymbolShape.ImageRegion)
            {
                s.Name = "Region" + s.Index;
                s.DisplayShape = GUI.Elements.Symbol.SymbolShape.Circle;
            }
            else if (shape == GUI.Elements.Symbol.SymbolShape.Bitmap)
            {
                s.Name = "Bitmap" + s.Index;
            }
            else
            {
                s.Name = "Shape" + s.Index;
            }

            this.Symbols.Add(s);

            return s;

        }

        public Symbol AddSymbol(Symbol s)
        {
            // Keeps the symbol's own name and colour; only an empty name is replaced by ShapeN. A
            // symbol already in the list is added again under a new index.
            this.SymbolCounter++;

            s.Index = this.SymbolCounter;

            if (s.Name == "")
            {
                s.Name = "Shape" + s.Index;
            }

            this.Symbols.Add(s);

            return s;

        }

        public Symbol Symbol(int index)
        {
            // Linear search on Index. An unknown index falls back to the first symbol rather than
            // null, and an empty list throws ArgumentOutOfRangeException.
            foreach (Symbol s in this.Symbols)
            {
                if (s.Index == index)
                {
                    return s;
                }
            }

            return this.Symbols[0];
        }

        public List<Symbol> Symbols = new List<Symbol>();


        /// <summary>
        /// Child objects follow
        /// </summary>
        /// <returns></returns>
        public DataStructure AddDataStructure()
        {
            try
            {
                // Index and Key both take the next idxStructure value, and the default name
                // carries it, for example Data Structure #4; any exception, such as a missing NAME
                // entry, returns null.
                DataStructure d = new DataStructure();
                idxStructure++;
                d.BaseProperties.Index = idxStructure;
                d.BaseProperties.Key = idxStructure;
                d.BaseProperties.CustomProperties["NAME"].Value = "Data Structure #" + d.BaseProperties.Key;
                this.DataStructures.Add(d);
                return d;
            }
            catch
            {
                return null;
            }

        }


        public DWG AddDrawing(string filename = "", DWG o = null)
        {
            try
            {
                // A new drawing gets its view and letter-size page set up before any file is
                // loaded. ReadFromFile calls this with no arguments and then overwrites the
                // drawing from the stream, which keeps the drawing listed and numbered first.
                if (o == null) { o = new DWG(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxDrawingKey++;
                o.Index = idxDrawingKey;
                o.BaseProperties.Key = idxDrawingKey;
                o.BaseProperties.CustomProperties["NAME"].Value = "Drawing #" + o.BaseProperties.Key;
                o.SetupView();
                o.InitLetterSize();

                // The file is read only when the name is non-empty and the file exists; a missing
                // file leaves a blank drawing with the default name.
                if (filename != "" && File.Exists(filename))
                {
                    // The upper-cased extension picks the loader: T5DWG is the native format, MDR,
                    // RMSDWG and DXF load as pictures, TML loads as a tube-plate template, and any
                    // other extension is treated as a raster image.
                    switch (Path.GetExtension(filename).ToUpper())
                    {
                        case ".T5DWG":
                            o.ReadFromFile(filename);
                            break;

                        case ".MDR":
                        case ".RMSDWG":
                        case ".DXF":
                            o.LoadPicture(filename);
                            break;

                        case ".TML":
                            o.RenderControl.LoadPicture(filename, PictureSource.TemplateFile, PictureType.TubePlate);
                            break;

                        default:
                            o.LoadRasterFile(filename);
                            break;
                    }

                    o.BaseProperties.CustomProperty("Filename", true).Value = filename;
                    // The name is the file name without extension plus the key, for example
                    // Plate.dxf with key 3 gives Plate3.
                    o.Name = Path.GetFileNameWithoutExtension(filename) + idxDrawingKey;
                }

                this.Drawings.Add(o);


                return o;
            }
            catch
            {
                return null;
            }
        }

        public XLS AddXLS(string filename = "", XLS clone = null, XLS o = null)
        {
            try
            {
                // Unlike AddDocX, existence of the file is not checked here, so a missing file
                // makes the loader throw and the method return null without listing the
                // spreadsheet.
                if (o == null) { o = new XLS(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxSpreadsheetKey++;

                o.BaseProperties.Key = idxSpreadsheetKey;
                o.Index = idxSpreadsheetKey;
                o.BaseProperties.CustomProperties["NAME"].Value = "Spreadsheet #" + o.BaseProperties.Key;

                if (filename != "")
                {
                    // Files ending in .RMSSS use the native reader; any other file goes to the
                    // spreadsheet control. Clone properties are applied after the load so they
                    // override what the file brought, and page images are generated only on this
                    // file path.
                    if (filename.ToUpper().EndsWith(".RMSSS"))
                    {
                        o.ReadFromFile(filename);
                    }
                    else
                    {
                        o.RenderControl.LoadDocument(filename);
                    }
                    o.BaseProperties.CustomProperty("Filename", true).Value = filename;
                    o.Name = Path.GetFileNameWithoutExtension(filename) + idxSpreadsheetKey;
                    if (clone != null) { o.CloneProperties(clone); }
                    o.GeneratePageImages(false);
                }
                else if (clone != null)
                {
                    o.CloneProperties(clone);
                }

                Spreadsheets.Add(o);
                return o;

            }

            catch
            {
                return null;
            }

        }

        public DOCX AddDocX(string filename = "", DOCX clone = null, DOCX o = null)
        {
            try
            {
                // Numbered like AddXLS with Document #n names. A name pointing at a missing file
                // leaves a blank document and also skips clone, because clone is applied only
                // after a load or when no name is given.
                if (o == null) { o = new DOCX(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxDocumentKey++;
                o.Index = idxDocumentKey;
                o.BaseProperties.Key = idxDocumentKey;
                o.BaseProperties.CustomProperties["NAME"].Value = "Document #" + o.BaseProperties.Key;

                if (filename != "")
                {
                    if (File.Exists(filename))
                    {
                        // Files ending in .RMSDOC use the native reader; any other file goes to
                        // the rich edit control.
                        if (filename.ToUpper().EndsWith(".RMSDOC"))
                        {
                            o.ReadFromFile(filename);
                        }
                        else
                        {
                            o.RenderControl.LoadDocument(filename);
                        }
                        o.BaseProperties.CustomProperty("Filename", true).Value = filename;
                        o.Name = Path.GetFileNameWithoutExtension(filename) + idxDocumentKey;
                        if (clone != null) { o.CloneProperties(clone); }
                        o.GeneratePageImages(false);
                    }
                }
                else if (clone != null)
                {
                    o.CloneProperties(clone);
                }

                Documents.Add(o);
                return o;
            }
            catch
            {
                return null;
            }

        }

        public Legend AddLegend(DataSource ds, bool loadDefaultStructure = true)
        {
            try
            {

                // Binds the new legend to a data source at construction; numbering, the [Active]
                // inspection value and page images follow as in the other legend overloads.
                Legend l = new Legend(this, ds);
                idxReport++;
                l.BaseProperties.Index = idxReport;
                idxLegendKey++;
                l.Index = idxLegendKey;
                l.BaseProperties.Key = idxLegendKey;
                l.BaseProperties.CustomProperty("Name", true).Value = "Legend #" + l.BaseProperties.Key;
                if (loadDefaultStructure) { l.LoadDefaultDataStructureLegend(this.SectionDataStructureName); }
                l.BaseProperties.CustomProperty("Inspection", true).Value = "[Active]";
                l.GeneratePageImages(false);
                Legends.Add(l);
                return l;
            }
            catch
            {
                return null;
            }
        }

        public Legend AddLegend(Legend o = null, bool loadDefaultStructure = true)
        {
            try
            {
                // The default section structure is loaded before the key and name are set.
                // ReadFromFile passes loadDefaultStructure false and reads the legend from the
                // stream right afterwards.
                if (o == null) { o = new Legend(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxLegendKey++;
                o.Index = idxLegendKey;

                if (loadDefaultStructure) { o.LoadDefaultDataStructureLegend(this.SectionDataStructureName); }
                o.BaseProperties.Key = idxLegendKey;
                o.BaseProperties.CustomProperty("Name", true).Value = "Legend #" + o.BaseProperties.Key;
                o.BaseProperties.CustomProperty("Inspection", true).Value = "[Active]";
                o.GeneratePageImages(false);
                Legends.Add(o);
                return o;
            }
            catch
            {
                return null;
            }
        }

        public Legend AddLegend(string filename, Legend o = null)
        {
            try
            {
                // The file is read before numbering, so the name stored in the file is replaced by
                // Legend #n and callers such as the constructor rename afterwards. An empty or
                // missing filename gives a blank legend; any exception returns null, which the
                // constructor answers with a second call using an empty name.
                if (o == null) { o = new Legend(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxLegendKey++;

                if (filename != "" && File.Exists(filename))
                {
                    o.ReadFromFile(filename);
                    o.BaseProperties.CustomProperty("Filename", true).Value = filename;
                }
                o.Index = idxLegendKey;
                o.BaseProperties.Key = idxLegendKey;
                o.BaseProperties.CustomProperties["NAME"].Value = "Legend #" + o.BaseProperties.Key;
                o.BaseProperties.CustomProperty("Inspection", true).Value = "[Active]";
                o.GeneratePageImages(false);
                Legends.Add(o);

                return o;
            }
            catch
            {
                return null;
            }
        }

        public Chart AddChart(Chart o = null)
        {
            try
            {
                // Charts are numbered by idxChartKey and named Chart #n; ReadFromFile calls this
                // with no argument and reads the chart over it.
                if (o == null) { o = new Chart(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxChartKey++;
                o.Index = idxChartKey;
                o.BaseProperties.Key = idxChartKey;
                o.BaseProperties.CustomProperties["NAME"].Value = "Chart #" + o.BaseProperties.Key;
                o.GeneratePageImages(false);
                this.Charts.Add(o);
                return o;
            }
            catch
            {
                return null;
            }
        }

        public HealthDiagram AddHealthDiagram(HealthDiagram o = null)
        {
            try
            {
                // Health diagrams are numbered by idxHealthDiagram, named with their key, and
                // given page images before being listed.
                if (o == null) { o = new HealthDiagram(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxHealthDiagram++;
                o.Index = idxHealthDiagram;
                o.BaseProperties.Key = idxHealthDiagram;
                o.BaseProperties.CustomProperties["NAME"].Value = "Plugged Tube Ratio Diagram #" + o.BaseProperties.Key;
                o.GeneratePageImages(false);
                this.HealthDiagrams.Add(o);
                return o;
            }
            catch
            {
                return null;
            }
        }

        public ResultTable AddResultTable(ResultTable o = null)
        {
            try
            {
                // InitBaseProperties rebuilds the table's properties from its legend and can
                // change the name, so the assigned name is kept in s and put back afterwards. A
                // table without a legend is bound to ClassifyingLegend, which may build and cache
                // the clone on this call.
                if (o == null) { o = new ResultTable(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxResultTableKey++;
                o.Index = idxResultTableKey;
                o.BaseProperties.Key = idxResultTableKey;
                o.Name = "Result Table #" + o.BaseProperties.Key;
                var s = o.Name;
                if (o.Legend == null) { o.Legend = ClassifyingLegend; }
                o.InitBaseProperties(o.Legend);
                o.Name = s;
                o.GeneratePageImages(false);
                this.ResultTables.Add(o);
                return o;
            }
            catch
            {
                return null;
            }
        }

        public ResultTable AddResultTable(Legend l)
        {
            try
            {
                // Lighter overload for an existing legend: it sets the legend and name but skips
                // InitBaseProperties.
                ResultTable o = new ResultTable(this);
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxResultTableKey++;
                o.Index = idxResultTableKey;
                o.BaseProperties.Key = idxResultTableKey;
                o.Legend = l;
                o.Name = "Result Table #" + o.BaseProperties.Key;
                o.GeneratePageImages(false);
                this.ResultTables.Add(o);
                return o;
            }
            catch
            {
                return null;
            }
        }

        public FileAttachment AddAttachment(string filename = "", FileAttachment o = null, bool doNotAddToConnection = false)
        {
            try
            {
                // The original file is loaded only for a non-empty name; if loading throws, null
                // is returned and the attachment is not listed.
                if (o == null) { o = new FileAttachment(this); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxAttachmentKey++;
                o.Index = idxAttachmentKey;
                o.BaseProperties.Key = idxAttachmentKey;
                o.BaseProperties.CustomProperties["NAME"].Value = "Attachment #" + o.BaseProperties.Key;
                if (filename != "") { o.LoadOriginalFile(filename); }
                Attachments.Add(o);
                return o;
            }
            catch
            {
                return null;
            }
        }

        public void AddDataTable(DataSource ds, DataTable dataTable)
        {
            try
            {

                // Namespace records the owning source's name on the table. A table with the same
                // name already in dataSet is removed first, so the newest one wins; a table that
                // already belongs to another DataSet cannot be added, and that exception is
                // swallowed.
                dataTable.Namespace = ds.Name;
                if (dataSet.Tables.Contains(dataTable.TableName)) { dataSet.Tables.Remove(dataTable.TableName); }
                dataSet.Tables.Add(dataTable);
            }
            catch
            {

            }
        }

        public void RemoveDataTable(DataSource ds, DataTable dataTable)
        {
            try
            {
                // Removal is by table name; a null table or an empty name does nothing.
                if (dataTable != null && dataTable.TableName != "")
                {
                    dataSet.Tables.Remove(dataTable.TableName);
                }
            }
            catch
            {

            }
        }

        // this adds a table to the database from an sql connection
        public DataSource AddDataSource(SqlConnection cn, string tableName)
        {
            try
            {
                // Builds a source named after the server table. The connection string is stored on
                // the source, the structure is loaded from the server, bound columns are restored
                // on the source and on both structure property sets, and only then are rows
                // loaded, so they fill columns that already exist. Its table is not added to
                // dataSet.
                DataSource o = new DataSource(this);
                o.Name = tableName;
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxDataSourceKey++;
                o.Index = idxDataSourceKey;
                o.BaseProperties.Key = idxDataSourceKey;

                o.dataTable.TableName = tableName;

                this.DataSources.Add(o);

                // set the sql string
                o.DmsConnectionString = cn.ConnectionString;

                o.LoadStructureFromConnection(cn);
                o.BaseProperties.RestoreBoundColumns();
                o.dataStructure.BaseProperties.RestoreBoundColumns();
                o.dataStructure.DataProperties.RestoreBoundColumns();

                o.LoadDataFromConnection(cn);

                return o;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Default for adding a new data source
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public DataSource AddDataSource(DataSource o = null, bool addTableToDataSet = true, bool doNotAddToConnection = true)
        {
            try
            {
                // The key names the source DataSource #n, so callers that read a source from a
                // file rename it afterwards, as ReadRMSDSFileSet does. By default its table joins
                // dataSet and no server table is created; doNotAddToConnection false calls
                // AddDataSourceConnection, which flags it as a DMS table. idxReport is not
                // advanced by this overload.
                if (o == null) { o = new DataSource(this); }
                idxDataSourceKey++;
                o.Index = idxDataSourceKey;
                o.BaseProperties.Key = idxDataSourceKey;
                o.BaseProperties.CustomProperties["NAME"].Value = "DataSource #" + o.BaseProperties.Key;

                this.DataSources.Add(o);
                if (addTableToDataSet) { AddDataTable(o, o.dataTable); }
                if (!doNotAddToConnection) { AddDataSourceConnection(o); }

                return o;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// the primary route to get data sources
        /// does not include section tubes - 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataSource DataSource(string name)
        {
            try
            {
                // Project sources match case-insensitively on NAME. Section sources are then
                // matched on Name with exact case, so a null name skips the first loop and can
                // only match a section source whose Name is null.
                if (name != null)
                {
                    foreach (DataSource d in DataSources)
                    {
                        if (d.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                        {
                            return d;
                        }
                    }
                }

                // maybe what is being called for is a section tube file rather than one of the dataSources
                foreach (Section s in Layout.Sections)
                {
                    if (s.DataSource.Name == name)
                    {
                        return s.DataSource;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        public PhotoGroup PhotoGroup(string name)
        {
            try
            {
                // Case-insensitive match on NAME; null or unmatched names give null.
                if (name != null)
                {
                    foreach (PhotoGroup d in PhotoGroups)
                    {
                        if (d.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                        {
                            return d;
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public PhotoGroup AddPhotoGroup(PhotoGroup o = null, bool addTableToDataSet = true)
        {
            try
            {
                // Photo groups are numbered by idxPhotoGroupKey, do not advance idxReport, and by
                // default put their table into dataSet like data sources.
                if (o == null) { o = new PhotoGroup(this); }
                idxPhotoGroupKey++;
                o.Index = idxPhotoGroupKey;
                o.BaseProperties.Key = idxPhotoGroupKey;
                o.BaseProperties.CustomProperties["NAME"].Value = "PhotoGroup #" + o.BaseProperties.Key;
                this.PhotoGroups.Add(o);
                if (addTableToDataSet) { AddDataTable(o, o.dataTable); }
                return o;
            }
            catch
            {
                return null;
            }
        }

        public Legend Legend(string name)
        {
            try
            {
                // Any name starting with classify_ returns the cached classifying clone without
                // checking the rest of the name; other names match legends case-insensitively on
                // Name, which never finds the clone itself because it is not in Legends.
                if (name != null)
                {
                    if (name.StartsWith("classify_"))
                    {
                        return _classifyingLegend;
                    }
                    else
                    {
                        foreach (Legend l in Legends)
                        {
                            if (l.Name.ToUpper() == name.ToUpper())
                            {
                                return l;
                            }
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public ResultTable ResultTable(string name)
        {
            try
            {
                // Case-insensitive match on NAME over the result table list.
                if (name != null)
                {
                    foreach (ResultTable l in ResultTables)
                    {
                        if (l.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                        {
                            return l;
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public DataStructure DataStructure(string name)
        {
            try
            {
                // Searches the structures of project data sources, not the DataStructures list. A
                // null name throws on ToUpper and gives null.
                foreach (DataSource d in DataSources)
                {
                    if (d.dataStructure.Name.ToUpper() == name.ToUpper())
                    {
                        return d.dataStructure;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        public XLS XLS(string name)
        {
            try
            {
                // Case-insensitive match on NAME over the spreadsheets.
                foreach (XLS x in Spreadsheets)
                {
                    if (x.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return x;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public ChartSource ChartSource(string name)
        {
            try
            {
                // Data sources are searched before legends, so a source and a legend sharing a
                // name resolve to the source.
                foreach (DataSource d in DataSources)
                {
                    if (d.Name.ToUpper() == name.ToUpper())
                    {
                        return d;
                    }
                }

                foreach (Legend l in Legends)
                {
                    if (l.Name.ToUpper() == name.ToUpper())
                    {
                        return l;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public DWG Drawing(string name)
        {
            try
            {
                // Case-insensitive match on NAME over the drawings.
                foreach (DWG d in Drawings)
                {
                    if (d.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return d;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public Section Section(string name)
        {
            try
            {
                // Matches the NAME property case-insensitively against Layout.Sections.
                foreach (Section s in Layout.Sections)
                {
                    if (s.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return s;
                    }
                }

                return null;
            }
            catch
            {
                return null;

            }
        }

        public DOCX Document(string name)
        {
            try
            {
                // Case-insensitive match on NAME; RestoreAutomationDocSettings finds the Main
                // document this way.
                foreach (DOCX d in Documents)
                {
                    if (d.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return d;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public FileAttachment FileAttachment(string name)
        {
            try
            {
                foreach (FileAttachment f in Attachments)
                {
                    if (f.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return f;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public Chart Chart(string name)
        {
            try
            {
                foreach (Chart c in Charts)
                {
                    if (c.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return c;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public HealthDiagram HealthDiagram(string name)
        {
            try
            {
                foreach (HealthDiagram c in HealthDiagrams)
                {
                    if (c.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return c;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public MultiView2D MultiView2D(string name)
        {
            try
            {
                // Multi-views are owned by the layout, so this searches Layout.MultiView2Ds rather
                // than a project list.
                foreach (MultiView2D l in this.Layout.MultiView2Ds)
                {
                    if (l.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return l;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }


        public View2D View2D(string name)
        {
            try
            {
                // Expects a name of the form prefix:section:view, optionally followed by a bar and
                // more text, which is cut off first. Example: TSV:1:Top|x splits into TSV, 1 and
                // Top, so view Top of section 1 is returned. Fewer than three parts, an unknown
                // section or an unknown view all end in null.
                string[] a = name.Split(new char[] { '|' })[0].Split(new char[] { ':' });
                string sectionName = a[1];
                string viewName = a[2];
                Section s = this.Layout.Section(sectionName);
                return s.View(viewName);
            }
            catch
            {
                return null;
            }
        }

        public ModelView3D ModelView3D(string name)
        {
            try
            {
                // Case-insensitive match on NAME over the 3D views.
                foreach (ModelView3D l in ModelView3Ds)
                {
                    if (l.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return l;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public List<Counter> GetCounterList(string structureName)
        {
            // Exact, case-sensitive match on dataStructureName; GetMacroList(string) below ignores
            // case.
            List<Counter> l = new List<Counter>();
            foreach (Counter c in Counters)
            {
                if (c.dataStructureName == structureName) { l.Add(c); }
            }
            return l;
        }

        public List<string> GetColumnList(DataSource ds)
        {
            List<string> l = new List<string>();
            // Lists the visible entries of the structure's BaseProperties in index order; the
            // string overload lists DataProperties instead.
            foreach (var key in ds.dataStructure.BaseProperties.CustomPropertiesSortedByIndex())
            {
                if (!key.Value.Hidden)
                {
                    l.Add(key.Value.Name);
                }
            }

            return l;
        }

        public List<Macro> GetMacroList(string structureName)
        {
            List<Macro> l = new List<Macro>();
            foreach (Macro c in Macros)
            {
                // String.Compare with ignoreCase true, so S and s select the same macros.
                if (String.Compare(c.dataStructureName, structureName, true) == 0) { l.Add(c); }
            }
            return l;
        }


        public List<string> GetColumnList(string ds)
        {
            List<string> l = new List<string>();
            // The name must resolve through DataSource, since the result is used without a null
            // check; an unknown name throws NullReferenceException to the caller.
            foreach (var key in this.DataSource(ds).dataStructure.DataProperties.CustomPropertiesSortedByIndex())
            {
                if (!key.Value.Hidden)
                {
                    l.Add(key.Value.Name);
                }
            }

            return l;
        }

        public void WriteDataSourceMembers(DataSource ds, BinaryWriter t)
        {
            // Writes a count and then each counter, then a count and then each macro, limited to
            // those whose dataStructureName equals the source's structure name exactly.
            // ReadDataSourceMembers reads this same layout back.
            List<Counter> cntrs = new List<Counter>();
            foreach (Counter c in this.Counters)
            {
                if (c.dataStructureName == ds.dataStructure.Name)
                {
                    cntrs.Add(c);
                }
            }

            t.Write(cntrs.Count);
            foreach (Counter c in cntrs)
            {
                c.WriteToFile(t);
            }

            List<Macro> mcs = new List<Macro>();
            foreach (Macro m in this.Macros)
            {
                if (m.dataStructureName == ds.dataStructure.Name)
                {
                    mcs.Add(m);
                }
            }

            t.Write(mcs.Count);
            foreach (Macro m in mcs)
            {
                m.WriteToFile(t);
            }

        }

        public void ReadDataSourceMembers(DataSource ds, string newDSName, BinaryReader t)
        {
            // Each record is added through AddCounter or AddMacro without registry writes, so a
            // read record with the same name and structure as an existing one replaces it.
            int n = t.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                Counter counter = new Counter();
                counter.ReadFromFile(t);
                this.AddCounter(counter, false);
            }

            n = t.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                Macro macro = new Macro();
                macro.ReadFromFile(t);
                this.AddMacro(macro, false);
            }
        }

        /// <summary>
        /// page setup context functions follow
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public PageSetup AddPageSetup()
        {
            try
            {
                // The new setup gets its IndexKey through the overload below.
                PageSetup p = new PageSetup();

                return this.AddPageSetup(p);
            }
            catch
            {
                return null;
            }
        }

        public PageSetup AddPageSetup(PageSetup c)
        {
            try
            {
                // IndexKey takes the next idxPageSetup value; PageSetup(int) searches on it, and
                // keys are not reused after RemovePageSetup.
                this.idxPageSetup++;

                c.IndexKey = this.idxPageSetup;
                this.PageSetups.Add(c);
                return c;
            }
            catch
            {
                return null;
            }
        }

        public void RemovePageSetup(PageSetup c)
        {
            try
            {
                this.PageSetups.Remove(c);
            }
            catch
            {
            }
        }

        public PageSetup PageSetup(int indexKey)
        {
            // Linear search on IndexKey; null when no setup carries it.
            foreach (PageSetup c in this.PageSetups)
            {
                if (c.IndexKey == indexKey)
                {
                    return c;
                }
            }

            return null;
        }

        public PageSetup PageSetup(string name)
        {
            foreach (PageSetup c in this.PageSetups)
            {
                // Case-insensitive match on NAME; a null name throws to the caller since this
                // lookup has no try.
                if (c.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                {
                    return c;
                }
            }

            return null;
        }


        /// <summary>
        /// Counter context functions follow
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public Counter AddCounter()
        {
            try
            {
                // Builds an empty counter and registers it through the deduplicating overload
                // below.
                Counter c = new Counter();

                return this.AddCounter(c);
            }
            catch
            {
                return null;
            }
        }

        public DataTable SectionDataTableStructure()
        {
            // Creates a throwaway data source for a new section of Layout only to read the default
            // section structure table.
            return new DataSource(this, new Section(Layout)).dataStructure.GetDataSourceStructureTable(false);
        }

        public DataTable SectionDataTableStructure(DataSource ds)
        {
            // A null source falls back to the default section structure.
            if (ds == null) { return SectionDataTableStructure(); }
            return ds.dataStructure.GetDataSourceStructureTable(false);
        }


        public Counter AddCounter(Counter c, bool writeToFile = false)
        {
            try
            {
                // The same instance already listed is returned unchanged, without a new index. A
                // different counter with the same name and structure, compared without case, is
                // unregistered and removed, and the new one takes its place with the next
                // idxCounter. Example: adding Plugs for structure S while PLUGS for s exists
                // replaces the old counter. writeToFile true registers the new one in the machine
                // registry.
                Counter existing = null;
                foreach (Counter c1 in Counters)
                {
                    if (c1 == c) { return c1; }
                    if (c1.Name.ToUpper() == c.Name.ToUpper()
                        && c1.dataStructureName.ToUpper() == c.dataStructureName.ToUpper())
                    {
                        existing = c1;
                        break;
                    }
                }
                if (existing != null)
                {
                    new CounterRegistry().UnregisterStructure(existing);
                    Counters.Remove(existing);
                }
                this.idxCounter++;
                c.Index = this.idxCounter;
                this.Counters.Add(c);
                c.Symbol.UpdateShape();   //force the shape to update - was not working correctly without this
                if (writeToFile) { new CounterRegistry().RegisterStructure(c); }
                return c;
            }
            catch
            {
                return null;
            }
        }

        public void RemoveCounter(int index)
        {
            try
            {
                // An out-of-range index throws before anything changes, and the exception is
                // swallowed. Otherwise the counter is unregistered, removed, and stripped from
                // every data source by name.
                Counter c = this.Counters[index];
                new CounterRegistry().UnregisterStructure(c);
                this.Counters.RemoveAt(index);
                foreach (DataSource d in this.DataSources)
                {
                    d.RemoveCounter(c.Name);
                }
            }
            catch
            {
            }
        }



        public void RemoveCounter(Counter c)
        {
            try
            {
                // Unregisters the counter, removes it from the list and strips it from every data
                // source by name.
                new CounterRegistry().UnregisterStructure(c);
                Counters.Remove(c);
                foreach (DataSource d in this.DataSources)
                {
                    d.RemoveCounter(c.Name);
                }
            }
            catch
            {
            }

        }

        internal void RemoveAllReportVariableDataGroups(BaseProperties bp)
        {
            // For each DataGroup property of bp, removes the project data source it is bound to,
            // found by BoundDataSourceName; RemoveDataSource also drops that source's table from
            // dataSet.
            foreach (var x in bp.CustomProperties)
            {
                if (x.Value.Type == CustomProperty.PropertyType.DataGroup)
                {
                    this.RemoveDataSource(this.DataSource(x.Value.BoundDataSourceName));
                }
            }
        }

        public void RemoveCounter(string name)
        {
            try
            {
                foreach (Counter c in Counters)
                {
                    if (c.Name.ToUpper() == name.ToUpper())
                    {
                        new CounterRegistry().UnregisterStructure(c);
                        Counters.Remove(c);
                        foreach (DataSource d in this.DataSources)
                        {
                            d.RemoveCounter(c.Name);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public Counter Counter(string name)
        {
            try
            {
                // Case-insensitive match on the counter name only, ignoring the structure, so the
                // first counter of that name wins.
                foreach (Counter c in this.Counters)
                {
                    if (c.Name.ToUpper() == name.ToUpper())
                    {
                        return c;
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
        /// Macro context functions follow
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public Macro AddMacro()
        {
            try
            {
                // Builds an empty macro and registers it through the deduplicating overload below.
                Macro c = new Macro();
                return this.AddMacro(c);
            }
            catch
            {
                return null;
            }
        }

        public Macro AddMacro(Macro c, bool addToFile = false)
        {
            try
            {
                // Deduplicates exactly like AddCounter: the same instance is returned as is, and
                // one with the same name and structure, ignoring case, is unregistered and
                // replaced. addToFile true registers the new macro; otherwise its symbol shape is
                // refreshed instead.
                Macro existing = null;
                foreach (Macro c1 in Macros)
                {
                    if (c1 == c) { return c1; }
                    if (c1.Name.ToUpper() == c.Name.ToUpper()
                        && c1.dataStructureName.ToUpper() == c.dataStructureName.ToUpper())
                    {
                        existing = c1;
                        break;
                    }
                }
                if (existing != null)
                {
                    new MacroRegistry().UnregisterStructure(existing);
                    Macros.Remove(existing);
                }
                this.idxMacro++;
                c.Index = this.idxMacro;
                this.Macros.Add(c);
                if (addToFile)
                {
                    new MacroRegistry().RegisterStructure(c);
                }
                else
                {
                    c.Symbol.UpdateShape();   //force the shape to update - was not working correctly without this
                }

                return c;
            }
            catch
            {
                return null;
            }
        }

        public void RemoveMacro(int index)
        {
            try
            {
                // An out-of-range index throws before anything changes and is swallowed; otherwise
                // the macro is unregistered, removed and stripped from every data source by name.
                Macro m = this.Macros[index];
                new MacroRegistry().UnregisterStructure(m);
                this.Macros.RemoveAt(index);
                foreach (DataSource d in DataSources)
                {
                    d.RemoveMacro(m.Name);
                }
            }
            catch
            {
            }
        }


        public void RemoveMacro(Macro m)
        {
            try
            {
                // Unregisters the macro, removes it and strips it from every data source by name.
                new MacroRegistry().UnregisterStructure(m);
                Macros.Remove(m);
                foreach (DataSource d in DataSources)
                {
                    d.RemoveMacro(m.Name);
                }
            }
            catch
            {
            }

        }

        public void RemoveMacro(string name)
        {
            try
            {

                foreach (Macro m in this.Macros)
                {
                    if (m.Name.ToUpper() == name.ToUpper())
                    {
                        new MacroRegistry().UnregisterStructure(m);
                        this.Macros.Remove(m);
                        foreach (DataSource d in DataSources)
                        {
                            d.RemoveMacro(m.Name);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public Macro Macro(string name)
        {
            try
            {
                // Before returning a match, refreshes its Value from the classifying legend's
                // computed value for that macro name, so a classifying legend must exist for a
                // result; otherwise the read throws and null is returned.
                foreach (Macro m in this.Macros)
                {
                    if (m.Name.ToUpper() == name.ToUpper())
                    {
                        Legend l = this.ClassifyingLegend;
                        m.Value = l.GetMacroValue(m.Name);
                        return m;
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
        /// base object string which handles processing based upon the object passed to it
        /// used to copy ojects based upon child class
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <returns></returns>
        public BaseObject Duplicate(BaseObject sourceObject)
        {
            try
            {
                // Copies by writing the source to a memory stream and reading it into a fresh
                // object of the same type. Standard children are registered through AddBaseObject
                // first, so the copy owns a new key and default name; those and its index values
                // are saved before the read and put back after it, because the stream carries the
                // source's own. Views and multi-views are copied through their parents, 3D views
                // are refused, and other types or any failure give null.
                BaseObject o = null;

                if (sourceObject is DWG)
                {
                    o = new DWG(this);

                }
                else if (sourceObject is DOCX)
                {
                    o = new DOCX(this);

                }
                else if (sourceObject is XLS)
                {
                    o = new XLS(this);
                }
                else if (sourceObject is FileAttachment)
                {
                    o = new FileAttachment(this);
                }
                else if (sourceObject is DataSource)
                {
                    o = new DataSource(this);
                }
                else if (sourceObject is Chart)
                {
                    o = new Chart(this);
                }
                else if (sourceObject is View2D)
                {
                    // The copy is added to the source view's own section; its generated Name
                    // survives the read while ViewName becomes Copy of plus the source's ViewName.
                    View2D item = (View2D)sourceObject;
                    View2D newView = item.Section.AddView();
                    MemoryStream ms = new MemoryStream();
                    BinaryWriter t = new BinaryWriter(ms);
                    string newViewName = newView.Name;
                    item.WriteToFile(t);
                    ms.Position = 0;
                    BinaryReader f = new BinaryReader(ms);
                    newView.ReadFromFile(f);
                    t.Close();
                    f.Close();
                    ms.Close();
                    newView.Name = newViewName;
                    newView.ViewName = "Copy of " + item.ViewName;

                    return newView;

                }
                else if (sourceObject is MultiView2D)
                {
                    MultiView2D item = (MultiView2D)sourceObject;
                    // A new multi-view is added to the layout first so its generated name can be
                    // kept after the read, as for single views.
                    MultiView2D newMV2 = this.Layout.AddViewMulti2D(true);
                    string newMV2Name = newMV2.Name;
                    MemoryStream ms = new MemoryStream();
                    BinaryWriter t = new BinaryWriter(ms);
                    item.WriteToFile(t);
                    ms.Position = 0;
                    BinaryReader f = new BinaryReader(ms);
                    newMV2.ReadFromFile(f, false, false);
                    t.Close();
                    f.Close();
                    ms.Close();

                    newMV2.Name = newMV2Name;
                    newMV2.ViewName = "Copy of " + item.ViewName;

                    return newMV2;
                }
                else if (sourceObject is ModelView3D)
                {
                    // not allows in TubePro
                    return null;
                }

                if (o != null)
                {
                    MemoryStream ms = new MemoryStream();
                    BinaryWriter t = new BinaryWriter(ms);
                    sourceObject.WriteToFile(t);
                    // Registration happens after the source is written but before the read, so the
                    // Add method's numbering and default name are known when the stream is read
                    // back.
                    this.AddBaseObject(o);
                    int indexKey = o.Index;
                    int basePropIndex = o.BaseProperties.Index;
                    int basePropKey = o.BaseProperties.Key;
                    ms.Position = 0;
                    BinaryReader f = new BinaryReader(ms);
                    string newName = o.Name;
                    // The copy was written by this program, so it is read in the current format.
                    double versionRead = VersionOfFileBeingRead;
                    VersionOfFileBeingRead = AppFileVersion;
                    o.ReadFromFile(f);
                    VersionOfFileBeingRead = versionRead;
                    o.Name = newName;
                    t.Close();
                    f.Close();
                    ms.Close();
                    o.Index = indexKey;
                    o.BaseProperties.Index = basePropIndex;
                    o.BaseProperties.Key = basePropKey;
                    // Bound columns are restored for the copy's properties, then its own page
                    // images are dropped and rebuilt from the source's page image list rather than
                    // regenerated.
                    o.BaseProperties.RestoreBoundColumns();
                    o.DisposePageImages();
                    foreach (var i in sourceObject.PageImages)
                    {
                        o.PageImages.Add(new BaseObject.PageImage(i.Index, o, i.Image));
                    }
                    return o;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        public void AddBaseObject(BaseObject o)
        {
            // Routes to the matching Add method by runtime type. Types without a branch, such as
            // legends, result tables, health diagrams, photo groups and views, are ignored
            // silently.
            if (o is DWG)
            {
                AddDrawing("", (DWG)o);
            }
            else if (o is DOCX)
            {
                AddDocX("", null, (DOCX)o);
            }
            else if (o is XLS)
            {
                AddXLS("", null, (XLS)o);
            }
            else if (o is FileAttachment)
            {
                this.AddAttachment("", (FileAttachment)o);
            }
            else if (o is DataSource)
            {
                AddDataSource((DataSource)o);
            }
            else if (o is Chart)
            {
                AddChart((Chart)o);
            }

        }

        public void ReloadCounters()
        {
            // counter.xml holds all possibe counters - reload so that deletes from other actions are completely returned
            this.Counters = new CounterRegistry().ListAllCounters("");

            // reset the counters - this reverts any saved counter data stored so that the counter can be refreshed
            foreach (DataSource ds in this.DataSources)
            {
                ds.ResetCounters();
            }
        }

        public void ReloadMacros()
        {
            // reload all possible macros so that deletes from other actions are completely returned
            this.Macros = new MacroRegistry().ListAllMacros("");
            // After sorting, indexes are renumbered 0, 1, 2 in list order; idxMacro is left alone,
            // so a later AddMacro continues from its previous value.
            Macros.Sort();
            int n = 0;
            foreach (var m in Macros)
            {
                m.Index = n;
                n++;
            }

            // reset the macros - this reverts any saved macro data stored so that the macro can be refreshed
            foreach (DataSource ds in this.DataSources)
            {
                ds.ResetMacros();
            }
        }

        public List<string> ListActiveDataStructures()
        {
            try
            {
                // The section structure name comes first, then each distinct non-empty structure
                // name of the project data sources in list order.
                List<string> lOut = new List<string>();
                lOut.Add(_sectionDataStructureName);
                foreach (DataSource ds in this.DataSources)
                {
                    if (!lOut.Contains(ds.dataStructure.Name) && ds.dataStructure.Name != "")
                    {
                        lOut.Add(ds.dataStructure.Name);
                    }
                }

                return lOut;
            }
            catch
            {
                return null;
            }
        }

        public List<string> ListAllDataStructures()
        {
            try
            {
                // The registered import-structure templates follow the section structure name;
                // duplicates are not removed.
                TemplateRegistry tr = new TemplateRegistry();
                List<TemplateRegistry.RegTemplateEntry> l = new List<TemplateRegistry.RegTemplateEntry>();
                List<string> lOut = new List<string>();

                l = (tr.ListAllTemplates(TemplateRegistry.TemplateTypes.ImportStructure));
                lOut.Add(_sectionDataStructureName);
                foreach (TemplateRegistry.RegTemplateEntry t in l)
                {
                    lOut.Add(t.Name);
                }
                return lOut;
            }
            catch
            {
                return null;
            }
        }

        public List<string> ListBaseObjects(List<BaseObject> items)
        {
            try
            {
                // Names in list order; a null list or element throws and gives null.
                List<string> lOut = new List<string>();
                foreach (BaseObject b in items)
                {
                    lOut.Add(b.Name);
                }
                return lOut;
            }
            catch
            {
                return null;
            }
        }

        public void UpdateUI()
        {
            try
            {
                // Triggers a full main-form calculation only when the main form exists; failures
                // inside it are swallowed.
                if (frmMain.self != null)
                {
                    frmMain.self.Calculate(true, false, true, "");
                }
            }
            catch
            {

            }
        }

        public void Update2dOnScreenMap()
        {
            try
            {
                // Asks the main form, when present, to redraw defects on its 2D map; the polling
                // timer reaches the same form method directly.
                if (frmMain.self != null)
                {
                    frmMain.self.UpdateDefectOnScreen2dMap();
                }
            }
            catch { }
        }

        public void UpdateMainReport(bool skipGraphics = false)
        {
            try
            {
                // Word mode renders every document, Excel mode every spreadsheet, and Both
                // renders both. Afterwards every object is marked unchanged.
                if (MainReportMode != MainReportModeEnum.Excel)
                {
                    DOCX_ReportGenerator drg = new DOCX_ReportGenerator();
                    foreach (DOCX d in this.Documents)
                    {
                        drg.Render(d, this, skipGraphics);
                    }
                }
                if (MainReportMode != MainReportModeEnum.Word)
                {
                    foreach (XLS xls in this.Spreadsheets)
                    {
                        // A spreadsheet is marked stale when the project or its own properties
                        // have new values or any section's primary data changed, and is then fully
                        // recalculated before rendering.
                        if (this.BaseProperties.HasNewValue || xls.BaseProperties.HasNewValue || this.AnyDataSourceWasChanged) { xls.ReportImageUpToDate = false; }
                        xls.RenderControl.Document.CalculateFull();
                        XLS_ReportGenerator x = new XLS_ReportGenerator();
                        x.Render(xls, this, 0, false);
                    }
                }
                // Afterwards the project's image is marked current, its new-value flag cleared,
                // and ResetObjectsChanged marks every child current and clears their flags.
                ReportImageUpToDate = true;
                this.BaseProperties.HasNewValue = false;
                ResetObjectsChanged();
            }
            catch
            {

            }
        }

        public void UpdateAllReports(bool skipGraphics = false)
        {

            try
            {
                // force eppv reports to be updated to insure correct color of defects
                resetObjectsReportImageUpdated();   // important to set to update status so items update faithfully

                if (!skipGraphics)
                {
                    Layout.GeneratePageImages(false);

                    foreach (ModelView3D v in this.ModelView3Ds)
                    {
                        v.ReportImageWasUpdated = false;
                        v.CurrentInMainReport = false;
                        // A 3D view counts as up to date only when the layout geometry has not
                        // changed since the last reset.
                        v.ReportImageUpToDate = !this.Layout.GeometryChanged;
                    }
                }



                // spreadsheets need to be fully recalculated in light of new grid data

                foreach (XLS xls in this.Spreadsheets)
                {
                    if (this.BaseProperties.HasNewValue || xls.BaseProperties.HasNewValue || this.AnyDataSourceWasChanged) { xls.ReportImageUpToDate = false; }
                    xls.RenderControl.Document.CalculateFull();
                    XLS_ReportGenerator x = new XLS_ReportGenerator();
                    x.Render(xls, this, 0, false);
                }

                // drawings affect normal drawings used for photos
                foreach (DWG d in this.Drawings)
                {
                    // A drawing goes stale on new project or drawing property values, or when the
                    // layout geometry changed.
                    if (this.BaseProperties.HasNewValue || d.BaseProperties.HasNewValue || this.Layout.GeometryChanged) { d.ReportImageUpToDate = false; }
                    d.GeneratePageImages(skipGraphics);
                }



                resetObjectsReportCurrentInMain();
            }
            catch { }
        }

        /// <summary>
        /// resets status of report pages so change can potentially be detected
        /// - called before updates are done
        /// </summary>
        private void resetObjectsReportCurrentInMain()
        {
            // Runs after image updates. It clears data-changed and geometry flags, and every
            // object whose image was regenerated in this pass is marked as not current in the main
            // report; objects not regenerated keep their current state.
            try
            {
                // layout and views (graphic elements)
                foreach (Section s in this.Layout.Sections)
                {
                    foreach (DataSource dst in s.DataSources)
                    {
                        dst.DataChanged = false;
                    }
                    s.DataSource.DataChanged = false;
                }
                this.Layout.GeometryChanged = false;



                if (this.Layout.ReportImageWasUpdated) { this.Layout.CurrentInMainReport = false; }


                foreach (Legend l in Legends)
                {
                    l.DataChanged = false;
                    if (l.ReportImageWasUpdated)
                    {
                        l.CurrentInMainReport = false;
                    }
                }

                foreach (Section s in this.Layout.Sections)
                {
                    if (s.ReportImageWasUpdated)
                    {
                        s.CurrentInMainReport = false;
                    }
                }

                // draw
                foreach (DWG d in Drawings)
                {
                    if (d.ReportImageWasUpdated) { d.CurrentInMainReport = false; }
                }

                // spreadsheets
                foreach (XLS x in Spreadsheets)
                {
                    if (x.ReportImageWasUpdated) { x.CurrentInMainReport = false; }
                }

                // documents
                foreach (DOCX d in Documents)
                {
                    if (d.ReportImageWasUpdated) { d.CurrentInMainReport = false; }
                }


                // data sources
                foreach (DataSource d in this.DataSources)
                {
                    d.DataChanged = false;
                    if (d.ReportImageWasUpdated) { d.CurrentInMainReport = false; }
                }

                foreach (ModelView3D mv in ModelView3Ds)
                {
                    if (mv.ReportImageWasUpdated) { mv.CurrentInMainReport = false; }
                }

                foreach (Chart g in Charts)
                {
                    if (g.ReportImageWasUpdated) { g.CurrentInMainReport = false; }
                }

                foreach (MultiView2D m2 in this.Layout.MultiView2Ds)
                {
                    if (m2.ReportImageWasUpdated) { m2.CurrentInMainReport = false; }
                }

            }
            catch { }
        }


        /// <summary>
        /// report image has been updated does not tell us the report image is cureent
        /// - it just tells us its not current in the main document
        /// </summary>
        private void resetObjectsReportImageUpdated()
        {
            // Runs before image updates so only objects regenerated in this pass end up flagged.
            // 3D views marked ForceUpdate keep their updated flag, and charts are always made
            // fully stale, including their up-to-date and in-main flags.
            try
            {
                // layout and views (graphic elements)
                foreach (BaseObject l in Legends) { l.ReportImageWasUpdated = false; }

                foreach (Section s in this.Layout.Sections)
                {
                    s.ReportImageWasUpdated = false;

                    foreach (DataSource dst in s.DataSources)
                    {
                        dst.ReportImageWasUpdated = false;
                    }
                }

                // draw
                foreach (DWG d in Drawings) { d.ReportImageWasUpdated = false; }

                // spreadsheets
                foreach (XLS x in Spreadsheets) { x.ReportImageWasUpdated = false; }

                // documents
                foreach (DOCX d in Documents) { d.ReportImageWasUpdated = false; }

                // data sources
                foreach (DataSource d in this.DataSources) { d.ReportImageWasUpdated = false; }

                foreach (ModelView3D d in this.ModelView3Ds)
                {
                    if (!d.ForceUpdate) { d.ReportImageWasUpdated = false; }
                }

                foreach (Chart d in this.Charts)
                {
                    d.ReportImageWasUpdated = false;
                    d.CurrentInMainReport = false;
                    d.ReportImageUpToDate = false;
                }
            }
            catch { }
        }

        public void ResetObjectsReportImageUptoDate()
        {
            // Marks every image stale and sets each section's primary data as changed, which also
            // makes AnyDataSourceWasChanged return true until the flags are cleared.
            try
            {
                // layout and views (graphic elements)
                foreach (Legend l in Legends) { l.ReportImageUpToDate = false; }

                foreach (Section s in this.Layout.Sections)
                {
                    s.ReportImageUpToDate = false;
                    s.DataSource.ReportImageUpToDate = false;
                    s.DataSource.DataChanged = true;
                }

                // draw
                foreach (DWG d in Drawings) { d.ReportImageUpToDate = false; }

                // spreadsheets
                foreach (XLS x in Spreadsheets) { x.ReportImageUpToDate = false; }

                // documents
                foreach (DOCX d in Documents) { d.ReportImageUpToDate = false; }

                // data sources
                foreach (DataSource d in this.DataSources) { d.ReportImageUpToDate = false; }

                foreach (ModelView3D mc in ModelView3Ds) { mc.ReportImageUpToDate = false; }

                foreach (Chart c in this.Charts) { c.ReportImageUpToDate = false; c.CurrentInMainReport = false; }

            }
            catch { }
        }

        public void ResetObjectsChanged()
        {

            // Inverse of the reset above: clears HasNewValue on every child and on the layout,
            // component and project, marks their images up to date and not updated, and clears the
            // geometry flag and every section data source's changed flag.
            try
            {
                // layout and views (graphic elements)
                foreach (BaseObject l in ResultTables)
                {
                    l.BaseProperties.HasNewValue = false;
                    l.ReportImageUpToDate = true;
                    l.ReportImageWasUpdated = false;
                }

                foreach (Legend l in Legends)
                {
                    l.BaseProperties.HasNewValue = false;
                    l.DataChanged = false;
                    l.ReportImageUpToDate = true;
                    l.ReportImageWasUpdated = false;
                }

                foreach (Section s in this.Layout.Sections)
                {
                    s.BaseProperties.HasNewValue = false;
                    s.ReportImageUpToDate = true;

                    foreach (View2D v in s.Views)
                    {
                        s.ReportImageUpToDate = true;
                        s.ReportImageWasUpdated = false;
                    }
                }

                // draw
                foreach (DWG d in Drawings)
                {
                    d.BaseProperties.HasNewValue = false;
                    d.ReportImageUpToDate = true;
                    d.ReportImageWasUpdated = false;
                }

                // spreadsheets
                foreach (XLS x in Spreadsheets)
                {
                    x.BaseProperties.HasNewValue = false;
                    x.ReportImageUpToDate = true;
                    x.ReportImageWasUpdated = false;
                }


                // documents
                foreach (DOCX d in Documents)
                {
                    d.BaseProperties.HasNewValue = false;
                    d.ReportImageUpToDate = true;
                    d.ReportImageWasUpdated = false;
                }

                // data sources
                foreach (DataSource d in this.DataSources)
                {
                    d.BaseProperties.HasNewValue = false;
                    d.ReportImageUpToDate = true;
                    d.ReportImageWasUpdated = false;
                }

                foreach (ModelView3D mc in ModelView3Ds)
                {
                    mc.BaseProperties.HasNewValue = false;
                    mc.ReportImageUpToDate = true;
                    mc.ReportImageWasUpdated = false;
                }

                foreach (Chart c in this.Charts)
                {
                    c.BaseProperties.HasNewValue = false;
                    c.ReportImageUpToDate = true;
                    c.ReportImageWasUpdated = false;
                }

                foreach (MultiView2D m2 in this.Layout.MultiView2Ds)
                {
                    m2.BaseProperties.HasNewValue = false;
                    m2.ReportImageUpToDate = true;
                    m2.ReportImageWasUpdated = false;
                }

                this.Layout.BaseProperties.HasNewValue = false;
                this.Layout.Component.BaseProperties.HasNewValue = false;
                this.Layout.GeometryChanged = false;
                this.BaseProperties.HasNewValue = false;

                foreach (Section s in this.Layout.Sections)
                {
                    foreach (DataSource ds in s.DataSources)
                    {
                        ds.DataChanged = false;
                    }
                }
            }
            catch { }

        }

        public List<string> ListDataStructureColumns(string structureName)
        {
            // Columns of the first project source whose structure name matches exactly; null when
            // no source uses the structure.
            try
            {
                foreach (DataSource ds in this.DataSources)
                {
                    if (ds.dataStructure.Name == structureName)
                    {
                        return ds.dataStructure.GetColumnList();
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public List<BaseObject> ChartBaseObjects()
        {
            try
            {
                // Data sources followed by legends, in list order; these are the objects a chart
                // can draw from.
                List<BaseObject> l = new List<BaseObject>();
                foreach (DataSource ds in this.DataSources) { l.Add(ds); }
                foreach (Legend s in this.Legends) { l.Add(s); }
                return l;
            }
            catch
            {
                return null;
            }
        }

        public BaseObject BaseDocument(string name)
        {
            // Searches by Name, ignoring case, in this order: data sources, legends, documents,
            // spreadsheets, drawings, charts, health diagrams; the first hit wins.
            try
            {
                foreach (DataSource ds in this.DataSources)
                {
                    if (ds.Name.ToUpper() == name.ToUpper())
                    {
                        return ds;
                    }
                }

                foreach (Legend s in this.Legends)
                {
                    if (s.Name.ToUpper() == name.ToUpper())
                    {
                        return s;
                    }
                }

                foreach (DOCX d in this.Documents)
                {
                    if (d.Name.ToUpper() == name.ToUpper())
                    {
                        return d;
                    }
                }

                foreach (XLS x in this.Spreadsheets)
                {
                    if (x.Name.ToUpper() == name.ToUpper())
                    {
                        return x;
                    }
                }

                foreach (DWG d in this.Drawings)
                {
                    if (d.Name.ToUpper() == name.ToUpper())
                    {
                        return d;
                    }
                }

                foreach (Chart c in this.Charts)
                {
                    if (c.Name.ToUpper() == name.ToUpper())
                    {
                        return c;
                    }
                }

                foreach (HealthDiagram c in this.HealthDiagrams)
                {
                    if (c.Name.ToUpper() == name.ToUpper())
                    {
                        return c;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        public BaseObject BaseDocument(string name, string type)
        {
            try
            {
                // type is the short code stored in an object's TYPE property, and PRJ returns this
                // project. LEG maps to a result table, not a legend. A DAS name starting with
                // SECTION: is resolved inside that section: SECTION:1:rest looks up section 1 and
                // asks it for the data source under the full name. Unknown codes give null.
                switch (type)
                {
                    case "LEG":
                        return ResultTable(name);

                    case "CRE":
                        return CustomReport(name);

                    case "PGR":
                        return PhotoGroup(name);


                    case "TSV":
                        return this.View2D(name);

                    case "VM2":
                        return this.MultiView2D(name);

                    case "VM3":
                    case "SNP":
                        return this.ModelView3D(name);

                    case "DAS":
                        if (name.StartsWith("SECTION:"))
                        {
                            string[] p = name.Split(':');
                            return this.Layout.Section(p[1]).GetDataSource(name);
                        }

                        return this.DataSource(name);

                    case "DOC":
                        return this.Document(name);

                    case "XLS":
                        return this.XLS(name);

                    case "DWG":
                        return this.Drawing(name);

                    case "CRT":
                        return this.Chart(name);

                    case "FAT":
                        return this.FileAttachment(name);

                    case "HLT":
                        return this.HealthDiagram(name);

                    case "PRJ":
                        return this;

                    default:
                        return null;
                }
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// this is most likely just a temporary band-aid until the window/dialog restructure is replaced
        /// as it stands we need to remove the tag so that the grid does not save a reference
        /// </summary>
        /// <param name="gv"></param>
        public void RemoveDatasourceGridView(DevExpress.XtraGrid.Views.Grid.GridView gv)
        {
            // The grid view's Tag holds its data source, which is asked to forget the view; a
            // missing or foreign Tag throws and is ignored.
            try
            {
                ((DataSource)gv.Tag).RemoveGridView(gv);
            }
            catch
            {
            }
        }

        public void RemoveBaseObject(BaseObject o)  // used to cancel an add operation
        {
            // Type tests run in order. Most branches remove from the lists of Globals.Project,
            // while CustomReport and ModelView3D use this instance's lists. A View2D is removed
            // from its section by name and then from every multi-view and 3D view.
            try
            {
                if (o is XLS) { Globals.Project.Spreadsheets.Remove(o); }
                else if (o is PhotoGroup) { Globals.Project.PhotoGroups.Remove(o); }
                else if (o is DWG) { Globals.Project.Drawings.Remove(o); }
                else if (o is DataSource) { Globals.Project.DataSources.Remove(o); }
                else if (o is DOCX) { Globals.Project.Documents.Remove(o); }
                else if (o is Chart) { Globals.Project.Charts.Remove(o); }
                else if (o is HealthDiagram) { Globals.Project.HealthDiagrams.Remove(o); }
                else if (o is FileAttachment) { Globals.Project.Attachments.Remove(o); }
                else if (o is Legend) { Globals.Project.Legends.Remove(o); }
                else if (o is CustomReport) { this.CustomReports.Remove(o); }
                else if (o is ResultTable) { Globals.Project.ResultTables.Remove(o); }
                else if (o is View2D)
                {
                    Section s = ((View2D)o).Section;
                    View2D v = s.View(((View2D)o).Name);
                    s.RemoveView(v.Name);
                    this.Layout.RemoveView2DFromMultiViews(v);
                    this.RemoveView2DFromModel3DViews(v);
                }
                else if (o is MultiView2D)
                {
                    MultiView2D mv = (MultiView2D)o;
                    mv.Layout.RemoveMultiView2D(mv);
                }
                else if (o is ModelView3D)
                {
                    ModelView3D mv3d = (ModelView3D)o;
                    this.ModelView3Ds.Remove(mv3d);
                }
            }
            catch
            {
            }
        }

        public void RemoveView2DFromModel3DViews(View2D v)
        {
            try
            {
                // Each 3D view drops the model base registered under the view's name.
                foreach (ModelView3D m in this.ModelView3Ds)
                {
                    m.RemoveModelBase(v.Name);
                }
            }
            catch
            {
            }
        }
        // end child objects context

        // Counter functions - these handle interaction between data sources and counter groupings
        public Counter GetDataSourceCounter(DataSource ds, string counterName)
        {
            try
            {
                //  a counter will be registered in a group if its structure matches
                foreach (Counter c in this.Counters)
                {
                    if (c.dataStructureName == ds.dataStructure.Name
                        && c.Name == counterName)
                    {
                        return c;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        public Macro GetDataSourceMacro(DataSource ds, string macroName)
        {
            try
            {
                //  a macro will be registered in a group if its structure matches
                foreach (Macro c in this.Macros)
                {
                    if (c.dataStructureName == ds.dataStructure.Name
                        && c.Name == macroName)
                    {
                        return c;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        public List<Counter> GetCounterList(DataStructure ds)
        {
            // Exact match on the structure's Name.
            List<Counter> l = new List<Counter>();
            foreach (Counter c in Counters)
            {
                if (c.dataStructureName == ds.Name) { l.Add(c); }
            }
            return l;
        }

        public List<Macro> GetMacroList(DataStructure ds)
        {
            List<Macro> l = new List<Macro>();
            foreach (Macro c in Macros)
            {
                if (c.dataStructureName == ds.Name) { l.Add(c); }
            }
            return l;
        }

        // end counter functions

        public ModelView3D AddModelView3D(ModelView3D o = null)
        {
            try
            {
                // The shell render state is set on the first snapshot and on the view itself:
                // visible, white with alpha 55 out of 255. The first 3D view is named Default,
                // later ones ModelView3D #n. The component and every view not owned by a
                // multi-view become model bases, and the classifying legend is attached when any
                // legend exists. Expects at least one snapshot, and ReadFromFile reads each view
                // over the one created here.
                if (o == null) { o = new ModelView3D(this); }
                o.Snapshots[0].GetRenderState(Layout.Component.Shell).Visible = true;
                o.Snapshots[0].GetRenderState(Layout.Component.Shell).Color = Color.FromArgb(55, 255, 255, 255);
                RENREDOR.Plugins.TubePro.Classes.TubingComponent.Parts.Shell s = Layout.Component.Shell;
                o.GetRenderState(s, o.Snapshots[0]).Visible = true;
                o.GetRenderState(s, o.Snapshots[0]).Color = Color.FromArgb(55, 255, 255, 255);
                idxModelView3D++;
                o.Index = idxModelView3D;
                o.BaseProperties.Key = idxModelView3D;
                if (ModelView3Ds.Count == 0)
                {
                    o.BaseProperties.CustomProperties["NAME"].Value = "Default";
                }
                else
                {
                    o.BaseProperties.CustomProperties["NAME"].Value = "ModelView3D #" + o.BaseProperties.Key;
                }

                o.ViewName = o.Name;
                o.AddModelBase(Layout.Component);
                if (this.Legends.Count > 0) { o.Legend = this.ClassifyingLegend; }
                // need to add sections
                foreach (Section s1 in Layout.Sections)
                {
                    foreach (View2D v in s1.Views)
                    {
                        if (v.MultiView == null)
                        {
                            o.AddModelBase(v);
                        }
                    }
                }

                ModelView3Ds.Add(o);

                return o;
            }
            catch
            {
                return null;
            }
        }

        public void Reset3DModelViews()
        {
            // Replaces each 3D view's model states with a fresh dictionary and re-adds the
            // component and every standalone view, the same set AddModelView3D registers.
            foreach (ModelView3D mv in this.ModelView3Ds)
            {
                mv.ModelStates = new Dictionary<string, ModelView3D.ModelState>();
                mv.AddModelBase(Layout.Component);
                foreach (Section s1 in Layout.Sections)
                {
                    foreach (View2D v in s1.Views)
                    {
                        if (v.MultiView == null)
                        {
                            mv.AddModelBase(v);
                        }
                    }
                }
            }
        }

        public void RemoveMultiView2D(string name)
        {
            try
            {
                // Exact name match; with no match, Remove receives null and removes nothing.
                MultiView2D mv2d = null;
                foreach (MultiView2D m in Layout.MultiView2Ds)
                {
                    if (name == m.Name) { mv2d = m; break; }
                }
                this.Layout.MultiView2Ds.Remove(mv2d);
            }
            catch
            {
            }
        }

        public void RemoveModelView3D(string name)
        {
            try
            {
                // Exact name match on the 3D view list; with no match nothing is removed.
                ModelView3D m3d = null;
                foreach (ModelView3D m in ModelView3Ds)
                {
                    if (name == m.Name) { m3d = m; break; }
                }
                ModelView3Ds.Remove(m3d);
            }
            catch
            {
            }

        }
        // end section/view context

        // Utility functions
        public string SectionDataStructureName
        {
            get
            {
                return _sectionDataStructureName;
            }

            // Assignments are ignored, so the section structure name stays fixed.
            set
            {
                // reserved - you may not change this one
            }
        }

        public string GetCodeComment(string code)
        {
            // Reads a fixed template file under the user's Documents folder: the first line is
            // skipped, the second holds the entry count, and each further line is code;comment.
            // Example: with a line PLG;Plugged tube, code plg returns Plugged tube. An unknown
            // code, a missing file, a short file or an unreadable count all give null.
            try
            {
                string cd = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"MELREMEX.T6\Template Files\Default.cmt");
                // read the template
                using (TextReader tin = new StreamReader(cd))
                {
                    tin.ReadLine();
                    int cnt = Convert.ToInt32(tin.ReadLine());
                    for (int i = 0; i < cnt; i++)
                    {
                        var elements = tin.ReadLine().Split(new char[] { ';' });
                        if (elements[0].ToUpper() == code.ToUpper())
                        {
                            return elements[1];
                        }
                    }
                }

                return null;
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
                // Any existing file is deleted first, then the whole dataSet is exported; false on
                // any failure.
                if (File.Exists(filename)) { File.Delete(filename); }
                DataStructureHandling dsh = new DataStructureHandling();
                dsh.ExportDatasetToMDB(filename, this.dataSet);
                return true;
            }
            catch { return false; }
        }

        // these are groupings that can be placed inside reports

        public CustomReport CustomReport(string name)
        {
            try
            {
                // Case-insensitive match on NAME over the custom reports.
                foreach (CustomReport l in CustomReports)
                {
                    if (l.BaseProperties.CustomProperties["NAME"].Value.ToUpper() == name.ToUpper())
                    {
                        return l;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public CustomReport AddCustomReport(CustomReport o = null)
        {
            try
            {
                // Custom reports take both idxReport and their own idxCustomReport key.
                if (o == null) { o = new CustomReport(); }
                idxReport++;
                o.BaseProperties.Index = idxReport;
                idxCustomReport++;
                o.BaseProperties.Key = idxCustomReport;
                o.Index = idxCustomReport;
                o.BaseProperties.CustomProperties["NAME"].Value = "CustomReport #" + o.BaseProperties.Key;
                CustomReports.Add(o);
                return o;
            }
            catch
            {
                return null;
            }
        }
        public List<DataSource> DataSourcesSortedByViewIndex
        {
            get
            {
                try
                {
                    // Sorted by ViewIndex with ties kept in list order, hidden sources dropped;
                    // null on failure, such as an element that is not a DataSource.
                    return DataSources.Cast<DataSource>().OrderBy(entry => entry.ViewIndex).Where(entry => !entry.Hidden).ToList();
                }
                catch
                {
                    return null;
                }
            }
        }

        public void RemoveDataSource(DataSource ds)
        {
            try
            {
                // Removes both the source and its table from dataSet.
                DataSources.Remove(ds);
                dataSet.Tables.Remove(ds.dataTable);
            }
            catch
            {

            }
        }


        public void Calculate(bool calculateDataSourcesOnly = false, bool showWaitForm = true)
        {
            // Order: each source's own calculation, then every counter, then every macro, each run
            // only against sources whose structure name matches exactly. Legends scoped to [All
            // Tubes In Project] with changed data are then calculated over an empty tube list and
            // their flag cleared. Unless calculateDataSourcesOnly is set, bound properties and
            // legends are refreshed before the layout calculates and its new-value flag is
            // cleared.
            foreach (DataSource s in DataSources) { s.Calculate(); };

            foreach (DataSource ds in DataSources)
            {
                foreach (Counter cs in Counters)
                {
                    if (cs.dataStructureName == ds.dataStructure.Name)
                    {
                        cs.Calculate(ds);
                    }
                }
            }

            foreach (DataSource ds in DataSources)
            {
                foreach (Macro cs in Macros)
                {
                    if (cs.dataStructureName == ds.dataStructure.Name)
                    {
                        cs.Calculate(ds);
                    }
                }
            }

            foreach (Legend l in Legends)
            {
                if (l.BaseProperties.CustomProperties["DATA SOURCE"].Value == "[All Tubes In Project]" && l.DataChanged)
                {
                    List<Tube> allTubes = new List<Tube>();
                    l.Calculate(allTubes);
                    l.DataChanged = false;
                }
            }

            // need to make sure correct content is in these version for sizing of the legneds

            if (!calculateDataSourcesOnly) { CalculateAllPropeties(); }

            this.Layout.Calculate();
            this.Layout.BaseProperties.HasNewValue = false;
        }

        public void CalculateAllPropeties()
        {
            try
            {
                // Refreshes bound properties of sources and documents, then calculates and
                // refreshes the other legends, then calculates the classifying legend over all
                // layout tubes for the active inspection before refreshing its properties, and
                // finishes with charts, drawings and spreadsheets.
                foreach (DataSource ds in DataSources) { ds.BaseProperties.UpdateBoundProperties(); }
                foreach (DOCX d in Documents) { d.BaseProperties.UpdateBoundProperties(); }
                for (int i = 0; i < Legends.Count; i++)
                {
                    if ((Legend)Legends[i] != this.ClassifyingLegend)
                    {
                        ((Legend)Legends[i]).Calculate();
                        Legends[i].BaseProperties.UpdateBoundProperties();
                    }
                }
                // calculate the classifier
                if (this.Legends.Count > 0)
                {
                    ClassifyingLegend.Calculate(Layout.GetAllTubes(), this.Layout.ActiveInspectionIndex);
                    ClassifyingLegend.BaseProperties.UpdateBoundProperties();
                }

                foreach (Chart c in Charts) { c.BaseProperties.UpdateBoundProperties(); }
                foreach (DWG w in Drawings) { w.BaseProperties.UpdateBoundProperties(); }
                foreach (XLS x in Spreadsheets) { x.BaseProperties.UpdateBoundProperties(); }
            }
            catch { }
        }
        #region FileIO


        public void WriteRMSDSFileSet(string fileName)
        {
            try
            {
                // Layout: RMSFileVersion, the source count, each source, then the project
                // properties. Each source is written with DMS Table set to No and the previous
                // value restored afterwards, so the file holds a local copy even of server-backed
                // tables.
                using (BinaryWriter t = new BinaryWriter(File.Open(fileName, FileMode.Create)))
                {
                    t.Write(RMSFileVersion);

                    t.Write(DataSources.Count);
                    foreach (DataSource d in DataSources)
                    {
                        var isDmsTable = d.BaseProperties.CustomProperty("DMS Table", true).Value;
                        d.BaseProperties.CustomProperty("DMS Table", true).Value = "No";
                        d.WriteToFile(t, false);
                        d.BaseProperties.CustomProperty("DMS Table", true).Value = isDmsTable;
                    }

                    BaseProperties.WriteToFile(t, true, false);

                    t.Close();
                }

            }
            catch { }
        }

        public void ReadRMSDSFileSet(string fileName, bool readProperties)
        {
            try
            {
                // Reads the layout written by WriteRMSDSFileSet. The version is fixed at 1.05
                // during the read, whatever stamp the file carries, and set to 1.00 at the end. A
                // source whose name matches an existing one replaces it; AddDataSource renames it
                // to DataSource #n, so the read name is put back. With readProperties, every
                // non-reserved project property is removed before the file's properties are read.
                using (BinaryReader t = new BinaryReader(File.Open(fileName, FileMode.Open)))
                {
                    VersionOfFileBeingRead = 1.05;
                    var v = t.ReadDouble();

                    int iLen = t.ReadInt32();
                    for (int i = 0; i < iLen; i++)
                    {
                        DataSource d = new DataSource(this);
                        d.ReadFromFile(t);
                        var name = d.Name;
                        var old = this.DataSource(name);
                        if (old != null) { DataSources.Remove(old); }
                        AddDataSource(d);
                        d.Name = name;
                    }

                    if (readProperties)
                    {
                        List<CustomProperty> lDel = new List<CustomProperty>();
                        foreach (var x in BaseProperties.CustomProperties)
                        {
                            if (!x.Value.Reserved)
                            {
                                lDel.Add(x.Value);
                            }
                        }

                        foreach (var d in lDel)
                        {
                            BaseProperties.CustomProperties.Remove(d.Name.ToUpper());
                        }

                        BaseProperties.ReadFromFile(t);
                        BaseProperties.RestoreBoundColumns();
                    }

                    VersionOfFileBeingRead = 1.00;

                    t.Close();
                }

            }
            catch { }
        }

        public void SaveRMSPRPFile(string fileName)
        {
            // Writes only the project properties; unlike the reader, exceptions reach the caller.
            using (BinaryWriter t = new BinaryWriter(File.Open(fileName, FileMode.Create)))
            {
                BaseProperties.WriteToFile(t, false, false);
            }
        }

        public void ReadRMSPRPFile(string fileName, bool removeExisting)
        {
            try
            {
                // With removeExisting, every non-reserved project property is deleted first; keys
                // are the upper-cased names, hence the ToUpper. The file's properties are then
                // read and bound columns restored.
                if (removeExisting)
                {
                    List<CustomProperty> lDel = new List<CustomProperty>();

                    foreach (var x in BaseProperties.CustomProperties)
                    {
                        if (!x.Value.Reserved)
                        {
                            lDel.Add(x.Value);
                        }
                    }

                    foreach (var d in lDel)
                    {
                        BaseProperties.CustomProperties.Remove(d.Name.ToUpper());
                    }
                }

                using (BinaryReader t = new BinaryReader(File.Open(fileName, FileMode.Open)))
                {
                    BaseProperties.ReadFromFile(t);
                }

                BaseProperties.RestoreBoundColumns();

            }
            catch { }
        }

        public void LoadPVFFile(string fileName, bool removeExisting, SpreadsheetControl wb = null)
        {

            try
            {
                // Non-reserved properties are purged first as in ReadRMSPRPFile.
                if (removeExisting)
                {
                    List<CustomProperty> lDel = new List<CustomProperty>();

                    foreach (var x in BaseProperties.CustomProperties)
                    {
                        if (!x.Value.Reserved)
                        {
                            lDel.Add(x.Value);
                        }
                    }

                    foreach (var d in lDel)
                    {
                        BaseProperties.CustomProperties.Remove(d.Name.ToUpper());
                    }
                }

                // Text format: a skipped first line, an entry count, then six lines per entry:
                // name, table, cell reference, variable name, variable value and default. Only
                // entries whose table is blank, Job Information or Inspection Company Information,
                // and whose variable name is not EVAL, are kept as properties.
                TextReader t = new StreamReader(fileName);
                t.ReadLine();
                var lines = Convert.ToInt32(t.ReadLine());

                List<_pvf> groups = new List<_pvf>();
                // The list starts with a Job Information heading entry so that it is added as a
                // category ahead of the entries.
                _pvf g = new _pvf();
                g.name = "Job Information";
                g.tubevarname = "[HEADING]";
                groups.Add(g);

                for (int i = 0; i < lines; i++)
                {
                    _pvf p = new _pvf();
                    p.name = t.ReadLine();
                    p.table = t.ReadLine();
                    p.cellref = t.ReadLine();
                    p.tubevarname = t.ReadLine();
                    p.tubevarvalue = t.ReadLine();
                    p.defaultvalue = t.ReadLine();
                    if (p.table == "" || p.table.ToUpper() == "JOB INFORMATION" || p.table.ToUpper() == "INSPECTION COMPANY INFORMATION")
                    {
                        if (p.tubevarname.ToUpper() != "EVAL")
                        {
                            groups.Add(p);

                            // A cell reference such as Sheet1!B4 in the given spreadsheet receives
                            // a PRLX formula pointing back at this property, with spaces turned
                            // into underscores: Client Name becomes Client_Name, as does a project
                            // owner name with spaces. Cells that cannot be resolved are skipped.
                            if (wb != null && p.cellref != "")
                            {
                                // add the association to the excel spreadsheet
                                string formula = "=PRLX(\"" + BaseProperties.OwnerType() + "," + BaseProperties.OwnerName().Replace(" ", "_") + "!" + p.name.Replace(' ', '_') + "\")";
                                string[] t1 = p.cellref.Split(new char[] { '!' });
                                if (this.worksheetCellExists(wb, t1))
                                {
                                    wb.Document.Worksheets[t1[0]].Cells[t1[1]].Formula = formula;
                                }
                            }
                        }
                    }
                }

                // now add each group

                foreach (_pvf s in groups)
                {
                    CustomProperty c = new CustomProperty();
                    c.Name = s.name;
                    c.Caption = s.name;
                    if (s.tubevarname == "[HEADING]")
                    {
                        c.Type = CustomProperty.PropertyType.Category;
                    }
                    else
                    {
                        c.Type = CustomProperty.PropertyType.Text;
                    }
                    // Each entry becomes a text property, the heading a category;
                    // AddCustomProperty is called with false for each.
                    this.BaseProperties.AddCustomProperty(c, false);
                }

                // remove the hanging job information group
                this.BaseProperties.CustomProperties.Remove("JOB INFORMATION");


                t.Close();
            }
            catch
            {
            }
        }

        bool worksheetCellExists(SpreadsheetControl wb, string[] c)
        {
            try
            {
                // True only when both the worksheet named in c[0] and the cell c[1] resolve; any
                // exception, including a reference without a bar part, gives false.
                if (wb.Document.Worksheets[c[0]].Cells[c[1]] != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// One six-line entry of a PVF file; tubevarvalue and defaultvalue are read to advance the
        /// reader.
        /// </summary>
        class _pvf
        {

            public string name;
            public string table;
            public string cellref;
            public string tubevarname;
            public string tubevarvalue;
            public string defaultvalue;
        }



        public double ConvertPixelToUserUnit(double value)
        {
            try
            {
                // Dividing by 1 / ImageScale is multiplying by it; SI layouts then convert inches
                // to millimetres. Example: ImageScale 0.05 and 100 pixels give 100 / 20 = 5 units,
                // or 5 × 25.4 = 127 in SI.
                double iscl = 1.0 / this.ImageScale;
                if (this.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI)
                {
                    return value / iscl * 25.4;
                }
                else
                {
                    return value / iscl;
                }
            }
            catch
            {
                return 0;
            }
        }

        public double ConvertUserUnitToPixel(double value)
        {
            try
            {
                // 0.5 / ImageScale × 2 equals 1 / ImageScale, so this inverts the method above: 5
                // units at scale 0.05 give 100 pixels, and 127 in SI give 127 × 20 / 25.4 = 100.
                double iscl = 0.5 / this.ImageScale * 2;
                if (this.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI)
                {
                    return value * iscl / 25.4;
                }
                else
                {
                    return value * iscl;
                }
            }
            catch
            {
                return 0;
            }
        }

        public override void WriteToFile(string fileName)
        {
            BinaryWriter t = null;
            try
            {
                // An existing file is first copied to a fixed backup name in the user's Documents
                // folder, replacing the previous backup; failures here do not stop the save.
                try
                {
                    if (File.Exists(fileName))
                    {
                        if (File.Exists(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"BackUpAtSave.T6PRJ")))
                        {
                            File.Delete(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"BackUpAtSave.T6PRJ"));
                        }
                        // This is only intended for use where project is not brand new - therefore too many files would be left behind
                        File.Copy(fileName, Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"BackUpAtSave.T6PRJ"));
                    }
                }
                catch { }

                this.FileModificationDate = DateTime.Now;

                // Names ending in T6TPL are templates, and the flag is passed to each 3D view's
                // writer.
                bool tplCreate = fileName.ToUpper().EndsWith("T6TPL");

                // Runtime settings are copied into hidden project properties so they travel inside
                // the property block written below; ReadFromFile reads each one back from there
                // and recreates any that are missing.
                if (!this.BaseProperties.CustomPropertyExists("NumberFormattingSystem"))
                {
                    CustomProperty c = this.BaseProperties.AddCustomProperty("NumberFormattingSystem", CustomProperty.PropertyType.Number);
                    c.Hidden = true;
                    c.Visible = false;
                }

                this.BaseProperties.CustomProperty("NumberFormattingSystem", true).IValue = (int)this.NumberFormattingSystem;

                if (!this.BaseProperties.CustomPropertyExists("Magnifi ActiveSection Index"))
                {
                    CustomProperty c1 = this.BaseProperties.AddCustomProperty("Magnifi ActiveSection Index", CustomProperty.PropertyType.Number);
                    c1.Hidden = true;
                    c1.Visible = false;
                    c1.IValue = 0;
                }

                this.BaseProperties.CustomProperty("Magnifi ActiveSection Index", true).IValue = this.magActiveSectionIndex;

                this.BaseProperties.CustomProperty("MAP Row Number Interval", true).IValue = this.Map2DRowLineInterval;
                this.BaseProperties.CustomProperty("MAP Col Number Interval", true).IValue = this.Map2DColLineInterval;

                if (!this.BaseProperties.CustomPropertyExists("Main Report Format"))
                {
                    CustomProperty c8 = this.BaseProperties.AddCustomProperty("Main Report Format", CustomProperty.PropertyType.Text);
                    c8.Hidden = true;
                    c8.Visible = false;
                }
                if (this.MainReportMode == MainReportModeEnum.Word)
                {
                    this.BaseProperties.CustomProperty("Main Report Format", true).Value = "Word";
                }
                else if (this.MainReportMode == MainReportModeEnum.Excel)
                {
                    this.BaseProperties.CustomProperty("Main Report Format", true).Value = "Excel";
                }
                else
                {
                    this.BaseProperties.CustomProperty("Main Report Format", true).Value = "Word & Excel";
                }

                if (!this.BaseProperties.CustomPropertyExists("DetectionImageType"))
                {
                    CustomProperty c9 = this.BaseProperties.AddCustomProperty("DetectionImageType", CustomProperty.PropertyType.Text);
                    c9.Hidden = true;
                    c9.Visible = false;
                }
                if (this.DetectionImageType == DetectionImageTypeEnum.Photo)
                {
                    this.BaseProperties.CustomProperty("DetectionImageType", true).Value = "Photo";
                }
                else
                {
                    this.BaseProperties.CustomProperty("DetectionImageType", true).Value = "Drawing";
                }

                // View-to-multi-view links are stored by name on each view before the layout is
                // written, since references themselves are not saved.
                this.setMultiViewOwners();

                // always write the DMS tables to local files
                this.WriteDmsTablesToLocalFiles();

                // ensure dn table is up-to-date in the db

                using (var cn1 = this.GetDmsConnection)
                {
                    // GetDmsConnection gives null when no connection string is set or the server
                    // cannot be opened, so the save continues without server synchronisation.
                    if (cn1 != null)
                    {
                        this.SyncronizeDmsTables(cn1);
                    }
                }

                // now write for local
                t = new BinaryWriter(File.Open(fileName, FileMode.Create));

                // From here the order must match ReadFromFile section by section. Most groups are
                // the last-used key, a count and then the items, and later blocks carry the
                // version notes that the reader checks.
                t.Write(AppFileVersion);
                // Fixed marker after the version, in files of version 6.00 and above: readers
                // skip it only there.
                var signature = 1234;
                if (AppFileVersion >= 6.00) t.Write(signature);
                this.BaseProperties.WriteToFile(t, false, false);

                SectionUtilities.WriteString(t, this.CriticalDefectCodes);
                SectionUtilities.WriteString(t, this.NDDCodes);

                new TubeProUI.FileIO.SDS().Write(t, this);

                // The classifying legend is recalculated over all tubes before the layout is
                // written.
                if (this.Legends.Count > 0)
                {
                    this.ClassifyingLegend.Calculate(this.Layout.GetAllTubes());
                }

                this.Layout.WriteToFile(t);

                SectionUtilities.WriteString(t, Project.ImageUnit);

                t.Write(ImageScale);
                // ver 2.0
                t.Write(idxModelView3D);

                if (ModelView3Ds != null)
                {
                    t.Write(ModelView3Ds.Count);
                }
                else
                {
                    t.Write(0);
                }

                foreach (BaseObject o in ModelView3Ds) { ((ModelView3D)o).WriteToFile(t, tplCreate); }

                t.Write(idxDrawingKey);

                if (Drawings != null)
                {
                    t.Write(Drawings.Count);
                }
                else
                {
                    t.Write(0);
                }

                foreach (BaseObject o in Drawings) { ((DWG)o).WriteToFile(t,false);  }

                t.Write(idxChartKey);

                if (Charts != null)
                {
                    t.Write(Charts.Count);
                }
                else
                {
                    t.Write(0);
                }

                foreach (BaseObject o in Charts) { ((Chart)o).WriteToFile(t); }

                t.Write(idxDocumentKey);

                // The count includes the Main document but the loop starts at 1. Main is written
                // separately further down, and ReadFromFile skips index 0 in the same way.
                t.Write(this.Documents.Count);
                for (int i = 1; i < this.Documents.Count; i++)       // skip main
                {
                    this.Documents[i].WriteToFile(t);
                }

                t.Write(idxSpreadsheetKey);

                if (Spreadsheets != null)
                {
                    t.Write(Spreadsheets.Count);
                }
                else
                {
                    t.Write(0);
                }


                foreach (BaseObject o in Spreadsheets) { ((XLS)o).WriteToFile(t); }

                t.Write(idxDataSourceKey);

                if (this.DataSources != null)
                {
                    t.Write(this.DataSources.Count);
                }
                else
                {
                    t.Write(0);
                }
                foreach (DataSource ds in this.DataSources)
                {
                    // Each source's DMS flag is saved, possibly cleared by
                    // ForceCompleteDataSourceWrite for the write, and restored afterwards.
                    bool isTable = ds.IsDmsTable;

                    if (this.ForceCompleteDataSourceWrite) { ds.IsDmsTable = false; }

                    ds.WriteToFile(t, false);

                    ds.IsDmsTable = isTable;
                }

                t.Write(idxCounter);

                if (Counters != null)
                {
                    t.Write(Counters.Count);
                }
                else
                {
                    t.Write(0);
                }
                foreach (Counter c in Counters) { c.WriteToFile(t); }

                t.Write(idxMacro);

                if (Macros != null)
                {
                    t.Write(Macros.Count);
                }
                else
                {
                    t.Write(0);
                }
                foreach (Macro c in Macros) { c.WriteToFile(t); }

                t.Write(idxStructure);

                if (DataStructures != null)
                {
                    t.Write(DataStructures.Count);
                }
                else
                {
                    t.Write(0);
                }
                foreach (DataStructure c in DataStructures) { c.WriteToFile(t); }

                // page setups - ver 0.2

                t.Write(idxPageSetup);

                if (PageSetups != null)
                {
                    t.Write(PageSetups.Count);
                }
                else
                {
                    t.Write(0);
                }

                foreach (PageSetup c in PageSetups) { c.WriteToFile(t); }

                // attachments - ver 0.6

                t.Write(idxAttachmentKey);

                if (Attachments != null)
                {
                    t.Write(Attachments.Count);
                }
                else
                {
                    t.Write(0);
                }
                foreach (BaseObject c in Attachments) { ((FileAttachment)c).WriteToFile(t); }

                // legends - ver 0.8
                t.Write(idxLegendKey);
                t.Write(Legends.Count);
                foreach (BaseObject c in Legends) { ((Legend)c).WriteToFile(t); }

                t.Write(idxCustomReport);
                t.Write(CustomReports.Count);
                foreach (BaseObject c in CustomReports) { ((CustomReport)c).WriteToFile(t); }

                // into ver 1.02
                t.Write(idxPhotoGroupKey);
                t.Write(PhotoGroups.Count);
                foreach (PhotoGroup c in PhotoGroups) { c.WriteToFile(t); }

                // only write relations which will be stored in the database.
                this.writeRelations(t);

                // version 1.04
                if (this.Documents.Count > 0)
                {
                    // A 1 flags that the Main document follows; ReadFromFile reads it into
                    // Documents[0].
                    t.Write(1);
                    this.Documents[0].WriteToFile(t);
                }
                else
                {
                    t.Write(0);
                }

                // version 1.091
                this.Layout.Component.WriteExtraDataToFile(t, 0);

                t.Write(idxModelView3D);
                if (ModelView3Ds != null)
                {
                    t.Write(ModelView3Ds.Count);
                }
                else
                {
                    t.Write(0);
                }

                // write render states of the snapshots for the components
                foreach (ModelView3D m in this.ModelView3Ds)
                {
                    m.WriteTubesheetRenderStates(t, m.Snapshots[0].RenderStates);  // just write the updates made in the design view - the others are copies of that
                }

                // version 1.092
                foreach (BaseObject o in Legends) { ((Legend)o).WriteToFile(t, 1.5); }

                // version 1.093
                t.Write((Double)0);
                // Two placeholder doubles keep the 1.093 layout, followed by each section's grid
                // spacing and then each shape-layout section's original grid size, which the
                // reader keeps for RestorePostReadGridSizes.
                t.Write((Double)0);
                foreach (Section s in this.Layout.Sections)
                {
                    t.Write(s.GridXSpacing);
                    t.Write(s.GridYSpacing);
                }
                t.Write(this.ShapeLayout.Sections.Count);
                foreach (TubeProUI.ShapeLayout.ShapeSection sss in this.ShapeLayout.Sections)
                {
                    t.Write(sss.OriginalGridXSize);
                    t.Write(sss.OriginalGridYSize);
                }

                // 1.095
                foreach (Section s in this.Layout.Sections)
                {
                    s.WriteDataSources(t);
                }

                this.Layout.WriteInspections(t);

                // now write legend info

                foreach (var l in this.Legends)
                {
                    ((Legend)l).WriteToFile(t, 1.6);
                }

                // 1.098
                t.Write(this.HealthDiagrams.Count);
                foreach (var x in this.HealthDiagrams)
                {
                    ((HealthDiagram)x).WriteToFile(t);
                }

                // 1.101
                t.Write(this.PdfOrderPages.Count);
                // Each page-order list is written as an item count followed by name, index and
                // checked flag per item.
                foreach (var x in this.PdfOrderPages)
                {
                    t.Write(x.Pages.Count);
                    foreach (var p in x.Pages)
                    {
                        FileHandlingFunctions.WriteString(t, p.Name);
                        t.Write(p.Index);
                        t.Write(p.Checked);
                    }
                }

                // 1.103
                t.Write(this.ModelView3Ds.Count);
                foreach (var m3d in this.ModelView3Ds)
                {
                    ((ModelView3D)m3d).WriteSnapshots(t, 0);
                }


                // Extra legend data and component extra data 1 are written only by full-licence
                // builds.
                if (Program.IsFull55Version)
                {
                    foreach (var x in Legends)
                    {
                        ((Legend)x).WriteToFile(t, 1.7);
                    }

                    // write out some extra stuff in the component to save columns etc. in
                    this.Layout.Component.WriteExtraDataToFile(t, 1);
                }

                t.Write(this.ModelView3Ds.Count);
                foreach (var m3d in this.ModelView3Ds)
                {
                    ((ModelView3D)m3d).WriteSnapshots(t, 1);
                }

                // write grid info

                try
                {
                    // Grid view settings of every section data source; a failure here is swallowed
                    // so the sections after it are still written.
                    foreach (var sec in this.Layout.Sections)
                    {
                        foreach (var x in sec.DataSources)
                        {
                            x.WriteGridViewPropertiesToFile(t);
                        }
                    }
                }
                catch
                {
                }

                // more to come as we have saved a section layout here
                this.Layout.Component.WriteExtraDataToFile(t, 2);

                // result tables 2.002
                t.Write(this.ResultTables.Count);
                // Result tables are written as a count and each table, matching the reader's 2.002
                // block.
                foreach (var x in this.ResultTables)
                {
                    ((ResultTable)x).WriteToFile(t);
                }

                t.Write(this.ModelView3Ds.Count);
                foreach (var m3d in this.ModelView3Ds)
                {
                    ((ModelView3D)m3d).WriteSnapshots(t, 2);
                }


                t.Close();
            }
            catch
            {
                // The writer is closed and the exception rethrown, so callers see save failures,
                // unlike most methods in this class.
                if (t != null) { t.Close(); }
                throw;
            }
        }

        private void writeRelations(BinaryWriter t)
        {
            try
            {
                // Each relation stores its name, parent table and column, and child table and
                // column. Only the first column of each side is written, so readRelations rebuilds
                // every relation over one column pair.
                int n = this.dataSet.Relations.Count;
                t.Write(n);
                for (int i = 0; i < n; i++)
                {
                    var r = this.dataSet.Relations[i];
                    FileHandlingFunctions.WriteString(t, r.RelationName);
                    FileHandlingFunctions.WriteString(t, r.ParentTable.TableName);
                    FileHandlingFunctions.WriteString(t, r.ParentColumns[0].ColumnName);
                    FileHandlingFunctions.WriteString(t, r.ChildTable.TableName);
                    FileHandlingFunctions.WriteString(t, r.ChildColumns[0].ColumnName);
                }

            }
            catch
            {

            }
        }

        // reads a TubeLayout with TubePro 
        public string ReadFromFile(string fileName, bool loadTemplatesOnly)
        {
            // Forwards with keepExistingLayout false.
            return ReadFromFile(fileName, loadTemplatesOnly, false);
        }

        /// <summary>
        /// Holds the template's second grid view layout between a template read and
        /// RestoreViewGridsAfterTempalteLoad.
        /// </summary>
        private MemoryStream msGridRestore = new MemoryStream();

        public void RestoreViewGridsAfterTempalteLoad()
        {
            try
            {
                // Applies the stored layout to every section data source, rewinding the stream
                // before each use, then disposes it; a second call hits the disposed stream,
                // throws and does nothing.
                foreach (var sec in this.Layout.Sections)
                {
                    foreach (var x in sec.DataSources)
                    {
                        msGridRestore.Position = 0;
                        x.GridViews[1].RestoreLayoutFromStream(msGridRestore, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                    }
                }
                msGridRestore.Dispose();
            }
            catch
            {
            }
        }

        public string ReadFromFile(string fileName, bool loadTemplatesOnly, bool keepExistingLayout = false)
        {

            // Returns null on success, a message when the file is newer than this program, and an
            // empty string on any exception. In every case the finally block closes the reader,
            // makes this project Globals.Project and clears both read-progress flags.
            BinaryReader t = null;
            string x = "";
            try
            {
                this.ProjectFileReadInProgress = true;
                if (File.Exists(fileName))
                {
                    // An existing file is copied to a fixed backup name in the user's Documents
                    // folder before reading; backup failures are ignored.
                    try
                    {
                        if (File.Exists(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"BackUpAtOpen.T6PRJ")))
                        {
                            File.Delete(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"BackUpAtOpen.T6PRJ"));
                        }
                        // This is only intended for use where project is not brand new - therefore too many files would be left behind
                        File.Copy(fileName, Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"BackUpAtOpen.T6PRJ"));
                    }
                    catch { }
                }

                try
                {
                    this.FileCreationDate = System.IO.File.GetCreationTime(fileName);
                    this.FileModificationDate = System.IO.File.GetLastWriteTime(fileName);
                }
                catch
                {
                }


                t = new BinaryReader(File.Open(fileName, FileMode.Open));
                double fileVersion = t.ReadDouble();

                int major = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
                int minor = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor;
                int build = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision;
                // The program version is folded into one number as major + minor × 0.1 + revision
                // × 0.00001. Example: version 6.1 with revision 0 gives 6.1, so a 6.003 file
                // opens, while a file stamped 7.0 is refused with the message below.
                if (fileVersion > major + minor * 0.1 + build * 0.00001)
                {
                    return "The file you are trying to open was written with a later version of the program. Please contact your software vendor to upgrade to a later version." + "\n\nFile Version: " + fileVersion;
                }
                else
                {
                    if (fileVersion >= 6.00)
                    {
                        // Skips the marker integer that WriteToFile puts after the version in
                        // files of 6.00 or more.
                        int signature = t.ReadInt32();
                    }
                }

                this.VersionOfFileBeingRead = fileVersion;

                this.BaseProperties.ReadFromFile(t);

                // Older files may lack hidden settings added over time; each missing one is
                // created with its default so the reads below always find it. GridModeAllowed
                // defaults to true, but to false for files older than 6.0.
                if (!this.BaseProperties.CustomPropertyExists("GridModeAllowed"))
                {
                    CustomProperty x1 = this.BaseProperties.AddCustomProperty("GridModeAllowed", CustomProperty.PropertyType.Boolean);
                    x1.Hidden = true;
                    x1.Visible = false;
                    x1.Reserved = true;
                    x1.BoolValue = true;
                    if (this.VersionOfFileBeingRead < 6.0)
                    {
                        this.BaseProperties.CustomProperty("GridModeAllowed", true).BoolValue = false;
                    }
                }

                if (!this.BaseProperties.CustomPropertyExists("MAP Row Number Interval"))
                {
                    CustomProperty c = this.BaseProperties.AddCustomProperty("MAP Row Number Interval", CustomProperty.PropertyType.Number);
                    c.Hidden = true;
                    c.Visible = false;
                    c.IValue = 1;
                }

                if (!this.BaseProperties.CustomPropertyExists("MAP Col Number Interval"))
                {
                    CustomProperty c = this.BaseProperties.AddCustomProperty("MAP Col Number Interval", CustomProperty.PropertyType.Number);
                    c.Hidden = true;
                    c.Visible = false;
                    c.IValue = 1;
                }

                if (!this.BaseProperties.CustomProperties.ContainsKey("MAGNIFI REPORT FILE"))
                {
                    CustomProperty c = this.BaseProperties.AddCustomProperty("Magnifi Report File", CustomProperty.PropertyType.Text);
                    c.Hidden = true;
                    c.Visible = false;
                    c.Value = "Report.mdb";
                }

                this.Map2DRowLineInterval = this.BaseProperties.CustomProperty("MAP Row Number Interval", true).IValue;
                this.Map2DColLineInterval = this.BaseProperties.CustomProperty("MAP Col Number Interval", true).IValue;


                if (!this.BaseProperties.CustomPropertyExists("RowTubeFormat"))
                {
                    CustomProperty c = this.BaseProperties.AddCustomProperty("RowTubeFormat", CustomProperty.PropertyType.Number);
                    c.Hidden = true;
                    c.Visible = false;
                    c.IValue = (int)this.NumberingFormat;
                }

                this.NumberingFormat = (NumberingFormatEnum)this.BaseProperties.CustomProperty("RowTubeFormat", true).IValue;

                if (!this.BaseProperties.CustomPropertyExists("Magnifi ActiveSection Index"))
                {
                    CustomProperty c = this.BaseProperties.AddCustomProperty("Magnifi ActiveSection Index", CustomProperty.PropertyType.Number);
                    c.Hidden = true;
                    c.Visible = false;
                    c.IValue = 0;
                }

                if (!this.BaseProperties.CustomPropertyExists("Display Legend"))
                {
                    CustomProperty c1 = this.BaseProperties.AddCustomProperty("Display Legend", CustomProperty.PropertyType.Text);
                    c1.Hidden = true;
                    c1.Visible = false;
                }

                this.magActiveSectionIndex = this.BaseProperties.CustomProperty("Magnifi ActiveSection Index", true).IValue;

                // Main Report Format text maps back to the mode; unrecognised text, including an
                // empty value, gives Word.
                if (this.BaseProperties.CustomProperty("Main Report Format", true).Value == "Word")
                {
                    this.MainReportMode = MainReportModeEnum.Word;
                }
                else if (this.BaseProperties.CustomProperty("Main Report Format", true).Value == "Excel")
                {
                    this.MainReportMode = MainReportModeEnum.Excel;
                }
                else if (this.BaseProperties.CustomProperty("Main Report Format", true).Value == "Word & Excel")
                {
                    this.MainReportMode = MainReportModeEnum.Both;
                }
                else
                {
                    this.MainReportMode = MainReportModeEnum.Word;
                }

                if (!this.BaseProperties.CustomPropertyExists("DetectionImageType"))
                {
                    CustomProperty c = this.BaseProperties.AddCustomProperty("DetectionImageType", CustomProperty.PropertyType.Text);
                    c.Hidden = true;
                    c.Visible = false;
                    c.Value = "Photo";
                }

                if (this.BaseProperties.CustomProperty("DetectionImageType", true).Value == "Photo")
                {
                    this.DetectionImageType = DetectionImageTypeEnum.Photo;
                }
                else
                {
                    this.DetectionImageType = DetectionImageTypeEnum.Drawing;
                }

                // we do not want this moved forward
                this.BaseProperties.RemoveCustomProperty("Connection String");
                this.BaseProperties.RemoveCustomProperty("Connection Server");
                this.BaseProperties.RemoveCustomProperty("Connection Database");
                this.BaseProperties.RemoveCustomProperty("Connection User");
                this.BaseProperties.RemoveCustomProperty("Connection Password");

                // The stored integer is cast straight back, so values outside the enum pass
                // through unchanged.
                this.NumberFormattingSystem = (NumberFormattingSystemEnum)this.BaseProperties.CustomProperty("NumberFormattingSystem", true).IValue;

                Globals.SettingUpProjectTempalte = false;

                // The file's critical list replaces the default; DNT entries are deleted and the
                // doubled comma left behind is collapsed. Example: PLG,DNT,OBS becomes PLG,,OBS
                // and then PLG,OBS.
                this.CriticalDefectCodes = SectionUtilities.ReadString(t);
                this.CriticalDefectCodes = this.CriticalDefectCodes.Replace("DNT", "");
                this.CriticalDefectCodes = this.CriticalDefectCodes.Replace(",,", ",");
                this.NDDCodes = SectionUtilities.ReadString(t);



                Project p = null;




                // A normal read loads sample data and the layout into this project. A template
                // read builds a bare Project p, makes it Globals.Project for the duration, reads
                // into it, and then copies grid columns, grid layout and page header and footer
                // settings from p's first section data source onto each of this project's
                // sections.
                if (!loadTemplatesOnly)
                {
                    // normal file read
                    p = this;
                    new TubeProUI.FileIO.SDS().Read(t, this);
                    Layout.ReadFromFile(t);
                }
                else
                {
                    p = new Project(true);
                    Globals.Project = p;
                    p.ProjectFileReadInProgress = true;
                    p.VersionOfFileBeingRead = VersionOfFileBeingRead;
                    new TubeProUI.FileIO.SDS().Read(t, p);
                    foreach (Section s in this.Layout.Sections)
                    {
                        // This project's section views are emptied before p's layout is read
                        // against this layout.
                        s.Views = new List<View2D>();
                    }
                    p.Layout.ReadFromFile(t, this.Layout);

                    try
                    {
                        foreach (var sec in this.Layout.Sections)
                        {
                            // Columns present in the template's first grid but missing here are
                            // inserted from the template structure's property at that property's
                            // index.
                            foreach (GridColumn c in p.Layout.Sections[0].DataSources[0].GridViews[0].Columns)
                            {
                                if (sec.DataSources[0].GridViews[0].Columns.ColumnByName(c.Name) == null)
                                {
                                    var cp = p.Layout.Sections[0].DataSources[0].dataStructure.DataProperties.CustomProperty(c.FieldName, true);
                                    sec.DataSources[0].InsertColumn(cp, cp.Index, true);
                                }
                            }
                            // load layout from servere tube definition 0 for all others inorder to ensure all others have tht same columns and associated layout is placed in with the column feature
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // The template's first grid layout is copied through a memory
                                // stream and the section grid is rebound to its data table
                                // afterwards.
                                p.Layout.Sections[0].DataSources[0].GridViews[0].SaveLayoutToStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                                ms.Position = 0;
                                sec.DataSources[0].GridViews[0].RestoreLayoutFromStream(ms, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                                sec.DataSources[0].RenderControl.DataSource = sec.DataSources[0].dataTable;
                            }


                            sec.DataSource.BaseProperties.CustomProperty("PaperKind", true).IValue = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("PaperKind", true).IValue;
                            sec.DataSource.BaseProperties.CustomProperty("Page Landscape", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("Page Landscape", true).Value;
                            sec.DataSource.BaseProperties.CustomProperty("FooterTextType", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("FooterTextType", true).Value;
                            sec.DataSource.BaseProperties.CustomProperty("FooterTextHAlign", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("FooterTextHAlign", true).Value;
                            sec.DataSource.BaseProperties.CustomProperty("FooterTextVAlign", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("FooterTextVAlign", true).Value;
                            sec.DataSource.BaseProperties.CustomProperty("HeaderTextType", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("HeaderTextType", true).Value;
                            sec.DataSource.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value;
                            sec.DataSource.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value;


                            sec.DataSource.BaseProperties.CustomProperty("mgl", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("mgl", true).Value;
                            sec.DataSource.BaseProperties.CustomProperty("mgl", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("mgl", true).Value;
                            sec.DataSource.BaseProperties.CustomProperty("mgl", true).Value = p.Layout.Sections[0].DataSource.BaseProperties.CustomProperty("mgl", true).Value;
                        }
                    }
                    catch
                    {
                    }

                    // The template's second grid view layout is captured in msGridRestore and
                    // applied to every section data source now; RestoreViewGridsAfterTempalteLoad
                    // can apply it again later.
                    msGridRestore = new MemoryStream();
                    p.Layout.Sections[0].DataSources[0].GridViews[1].SaveLayoutToStream(msGridRestore, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                    foreach (Section s in this.Layout.Sections)
                    {
                        foreach (var ds in s.DataSources)
                        {
                            ds.RenderControl.DataSource = null;
                            msGridRestore.Position = 0;
                            ds.GridViews[1].RestoreLayoutFromStream(msGridRestore, DevExpress.Utils.OptionsLayoutBase.FullLayout);
                            ds.GridViews[1].Tag = ds;
                            ds.BaseProperties.CustomProperty("HeaderText", true).Value = p.Layout.Sections[0].DataSources[0].BaseProperties.CustomProperty("HeaderText", true).Value;
                            ds.BaseProperties.CustomProperty("FooterText", true).Value = p.Layout.Sections[0].DataSources[0].BaseProperties.CustomProperty("FooterText", true).Value;
                            ds.BaseProperties.CustomProperty("FooterTextType", true).Value = p.Layout.Sections[0].DataSources[0].BaseProperties.CustomProperty("FooterTextType", true).Value;
                            ds.BaseProperties.CustomProperty("FooterTextHAlign", true).Value = p.Layout.Sections[0].DataSources[0].BaseProperties.CustomProperty("FooterTextHAlign", true).Value;
                            ds.BaseProperties.CustomProperty("FooterTextVAlign", true).Value = p.Layout.Sections[0].DataSources[0].BaseProperties.CustomProperty("FooterTextVAlign", true).Value;
                            ds.BaseProperties.CustomProperty("HeaderTextType", true).Value = p.Layout.Sections[0].DataSources[0].BaseProperties.CustomProperty("HeaderTextType", true).Value;
                            ds.BaseProperties.CustomProperty("HeaderTextHAlign", true).Value = p.Layout.Sections[0].DataSources[0].BaseProperties.CustomProperty("HeaderTextHAlign", true).Value;
                            ds.BaseProperties.CustomProperty("HeaderTextVAlign", true).Value = p.Layout.Sections[0].DataSources[0].BaseProperties.CustomProperty("HeaderTextVAlign", true).Value;
                        }
                    }
                }

                if (this.VersionOfFileBeingRead >= 1.01)
                {
                    // The stored image unit string is read past and ignored; ImageScale is kept.
                    String sTemp = SectionUtilities.ReadString(t);  // should be ImageUnit
                    this.ImageScale = t.ReadDouble();
                }

                // Each group holds the saved last key, a count and the items. Items are created
                // through their Add methods, which advance the key from the saved value, and then
                // overwritten from the stream.
                idxModelView3D = t.ReadInt32();
                {
                    int iLen = t.ReadInt32();
                    // The list is replaced, so any 3D views made by the constructor are dropped
                    // before the file's views are added.
                    this.ModelView3Ds = new List<BaseObject>();
                    for (int i = 0; i < iLen; i++) { this.AddModelView3D().ReadFromFile(t); }
                }

                idxDrawingKey = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.Drawings = new List<BaseObject>();
                    for (int i = 0; i < iLen; i++)
                    {
                        // redundant list for speed -- no need to add as this is automatically done inside the read
                        DWG dd = this.AddDrawing();
                        dd.ReadFromFile(t, false, false, true);
                        // add a flag to legacy files which had larger line and text scales to a new setup to preserve quality of display
                        if (this.VersionOfFileBeingRead < 1.1)
                        {
                            dd.PerformLegacyScaling = true;
                        }
                    }
                }

                idxChartKey = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.Charts = new List<BaseObject>();
                    for (int i = 0; i < iLen; i++) { this.AddChart().ReadFromFile(t); }
                }

                // created by default
                if (this.Documents.Count == 0)
                {
                    // A Main document must exist at index 0 before the other documents are read,
                    // since the stream's document records start at index 1.
                    DOCX doc = this.AddDocX();
                    doc.Name = "Main";
                }

                // docx, if main, is created by default and must now be ignored
                idxDocumentKey = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    // Starts at 1 to mirror the writer, which counts Main but writes it later.
                    for (int i = 1; i < iLen; i++)
                    {
                        this.AddDocX().ReadFromFile(t);
                    }
                }

                idxSpreadsheetKey = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.Spreadsheets = new List<BaseObject>();
                    for (int i = 0; i < iLen; i++) { this.AddXLS().ReadFromFile(t); }
                }

                idxDataSourceKey = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.DataSources = new List<BaseObject>();
                    // addTableToDataSet is false, so these sources' tables are not added to
                    // dataSet by this call.
                    for (int i = 0; i < iLen; i++) { this.AddDataSource(null, false).ReadFromFile(t, false); }
                }

                idxCounter = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.Counters = new List<Counter>();
                    for (int i = 0; i < iLen; i++) { new Counter().ReadFromFile(t); } // assoc with this structure - caused a lot of problems in previous versions
                }

                idxMacro = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    for (int i = 0; i < iLen; i++) { new Macro().ReadFromFile(t); } // assoc with this structure - caused a lot of problems in previous versions
                }

                idxStructure = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.DataStructures = new List<DataStructure>();
                    // Structures are read over sources created by AddDataStructure, which numbers
                    // them as it goes.
                    for (int i = 0; i < iLen; i++) { this.AddDataStructure().ReadFromFile(t); }
                }

                // page setup added later with ver 0.220
                idxPageSetup = t.ReadInt32();
                {
                    int iLen = t.ReadInt32();
                    this.PageSetups = new List<PageSetup>();
                    for (int i = 0; i < iLen; i++) { this.AddPageSetup().ReadFromFile(t); }
                }

                // attachments - added later with ver 0.6
                idxAttachmentKey = t.ReadInt32();
                {
                    int iLen = t.ReadInt32();
                    this.Attachments = new List<BaseObject>();
                    for (int i = 0; i < iLen; i++) { this.AddAttachment("", null, false).ReadFromFile(t); }
                }


                // legends - ver 0.8
                idxLegendKey = t.ReadInt32();
                {
                    int iLen = t.ReadInt32();
                    Legends = new List<BaseObject>();
                    for (int i = 0; i < iLen; i++) { this.AddLegend((Legend)null, false).ReadFromFile(t); }
                }

                idxCustomReport = t.ReadInt32();
                {
                    int iLen = t.ReadInt32();
                    CustomReports = new List<BaseObject>();
                    for (int i = 0; i < iLen; i++) { this.AddCustomReport().ReadFromFile(t); }
                }

                if (this.VersionOfFileBeingRead >= 1.03)
                {
                    // photo groups
                    idxPhotoGroupKey = t.ReadInt32();
                    {
                        int iLen = t.ReadInt32();
                        PhotoGroups = new List<BaseObject>();
                        for (int i = 0; i < iLen; i++) { this.AddPhotoGroup().ReadFromFile(t); }
                    }
                }

                this.readRelations(t);

                // The machine registries receive the loaded counter and macro lists.
                new CounterRegistry().RegisterAllStructures(Counters);
                new MacroRegistry().RegisterAllStructures(Macros);

                // Very important to restore the data sources at this point so that we know which bound columns exist.
                // Otherwise, the bind function will not know which bound columns are not supposed to be saved later.
                // Bound columns may have been deleted during time invbetween after this is done before due to the table structure change

                foreach (DataSource ds in this.DataSources)
                {
                    ds.BaseProperties.RestoreBoundColumns();
                    ds.dataStructure.BaseProperties.RestoreBoundColumns();
                    ds.dataStructure.DataProperties.RestoreBoundColumns();
                    // Sources marked Shared are refilled from SharedData by table name, then each
                    // restores its saved layout.
                    if (ds.BaseProperties.CustomProperty("Shared", true).Value == "Yes")
                    {
                        this.SharedData.LoadDataSourceFromShared(ds, ds.dataTable.TableName, true);
                    }

                    ds.RestoreSaveLayout();
                }

                foreach (BaseObject o in Documents)
                {
                    ((DOCX)o).BaseProperties.RestoreBoundColumns();
                }

                foreach (BaseObject o in Drawings)
                {
                    ((DWG)o).BaseProperties.RestoreBoundColumns();
                }

                foreach (BaseObject o in Spreadsheets)
                {
                    ((XLS)o).BaseProperties.RestoreBoundColumns();
                }

                foreach (BaseObject o in Charts)
                {
                    ((Chart)o).BaseProperties.RestoreBoundColumns();
                }

                foreach (BaseObject o in Legends)
                {
                    ((Legend)o).BaseProperties.RestoreBoundColumns();
                }

                foreach (BaseObject o in CustomReports)
                {
                    ((CustomReport)o).BaseProperties.RestoreBoundColumns();
                }

                this.BaseProperties.RestoreBoundColumns();

                // View-source links are resolved only after all sources exist, since DataSource
                // looks them up by name.
                this.linkupDataSourceViews();


                // Flag written by the writer's Main document block; greater than 0 means the Main
                // document record follows.
                var drawingWasRead = t.ReadInt32();

                // read the main document last - really just for backward compatability
                if (drawingWasRead > 0)
                {
                    // all views also
                    if (this.Documents.Count == 0)
                    {
                        DOCX dd = new DOCX(this);
                        this.AddDocX("", null, dd);
                        dd.Name = "Main";
                    }

                    this.Documents[0].ReadFromFile(t);
                }

                // the later information is only relevant when ready the templates - this was unstable in the previous releases
                // read color meshing info
                if (this.VersionOfFileBeingRead >= 1.091)
                {
                    // Version-gated tail: each block below exists only in files at or above its
                    // version, and in template reads component and section data go into p rather
                    // than this project.
                    if (!loadTemplatesOnly)
                    {
                        this.Layout.Component.ReadExtraDataFromFile(t, 0);
                    }
                    else
                    {
                        p.VersionOfFileBeingRead = VersionOfFileBeingRead;
                        p.Layout.Component.ReadExtraDataFromFile(t, 0);
                    }

                    idxModelView3D = t.ReadInt32();
                    int snaps = t.ReadInt32();
                    // Render states are read for as many 3D views as the file recorded, so the
                    // view list read earlier must be at least that long.
                    for (int i = 0; i < snaps; i++) { ((ModelView3D)ModelView3Ds[i]).ReadTubesheetRenderStates(t); }
                }

                if (this.VersionOfFileBeingRead >= 1.092)
                {
                    foreach (BaseObject o in Legends) { ((Legend)o).ReadFromFile(t, 1.5); }
                }

                if (this.VersionOfFileBeingRead >= 1.093)
                {
                    // The two placeholder doubles written by WriteToFile are read and discarded.
                    var dmySPX = t.ReadDouble();  // this is left in so that ver 1.093 as well as ver 1.0 files are read
                    var dmySPY = t.ReadDouble();  // as less compatable items are only read when sections are more than 1 anyway
                    // now read
                    foreach (Section s in p.Layout.Sections)
                    {
                        s.GridXSpacing = t.ReadDouble();
                        s.GridYSpacing = t.ReadDouble();
                    }
                }

                // store the values - store later once the correct table is being worked on
                if (this.VersionOfFileBeingRead >= 1.094)
                {
                    // Shape-layout grid sizes are only stored here; RestorePostReadGridSizes
                    // applies them once the shape layout sections exist.
                    this.readShapeLayoutGridSizesX = new List<double>();
                    this.readShapeLayoutGridSizesY = new List<double>();

                    int sssCount = t.ReadInt32();

                    for (int i = 0; i < sssCount; i++)
                    {
                        this.readShapeLayoutGridSizesX.Add(t.ReadDouble());
                        this.readShapeLayoutGridSizesY.Add(t.ReadDouble());
                    }
                }

                if (this.VersionOfFileBeingRead >= 1.095)
                {
                    if (!loadTemplatesOnly)
                    {
                        foreach (Section s in this.Layout.Sections)
                        {
                            s.ReadDataSources(t);
                        }

                        this.Layout.ReadInspections(t);

                    }
                    else
                    {
                        foreach (Section s in p.Layout.Sections)
                        {
                            s.ReadDataSources(t);
                        }

                        p.Layout.ReadInspections(t);
                    }
                }

                // now read legend info

                if (this.VersionOfFileBeingRead >= 1.096)
                {
                    foreach (var l in this.Legends)
                    {
                        ((Legend)l).ReadFromFile(t, 1.6);
                    }
                }

                try
                {

                    // Views in files before 1.097 may have no legend; they get the classifying
                    // legend's name, which carries the classify_ prefix and so resolves through
                    // Legend to the cached clone.
                    if (this.VersionOfFileBeingRead < 1.097)
                    {
                        foreach (Section s in this.Layout.Sections)
                        {
                            foreach (View2D v in s.Views)
                            {
                                if (String.IsNullOrEmpty(v.BaseProperties.CustomProperty("Legend", true).Value))
                                {
                                    v.BaseProperties.CustomProperty("Legend", true).Value = this.ClassifyingLegend.Name;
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

                    if (this.VersionOfFileBeingRead >= 1.098)
                    {
                        // The file's health diagrams replace any created before the read.
                        this.HealthDiagrams = new List<BaseObject>();
                        int cnt1 = t.ReadInt32();
                        for (int i = 0; i < cnt1; i++)
                        {
                            this.AddHealthDiagram().ReadFromFile(t);
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    if (this.VersionOfFileBeingRead >= 1.101)
                    {
                        // The page-order lists written by WriteToFile replace the two made by the
                        // constructor.
                        this.PdfOrderPages = new List<PdfOrderPageList>();
                        var plistCnt = t.ReadInt32();
                        for (int i = 0; i < plistCnt; i++)
                        {
                            var listOfPages = new PdfOrderPageList();
                            this.PdfOrderPages.Add(listOfPages);
                            var itemCnt = t.ReadInt32();
                            for (int j = 0; j < itemCnt; j++)
                            {
                                var p1 = new PdfPageOrderItem();
                                listOfPages.Pages.Add(p1);
                                p1.Name = FileHandlingFunctions.ReadString(t);
                                p1.Index = t.ReadInt32();
                                p1.Checked = t.ReadBoolean();
                            }
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    // read back the snapshots- ver 1.103
                    if (this.VersionOfFileBeingRead >= 1.103)
                    {
                        var mdls = t.ReadInt32();
                        for (int i = 0; i < mdls; i++)
                        {
                            ((ModelView3D)ModelView3Ds[i]).ReadSnapshotsFromFile(t, 0);
                        }
                    }
                }
                catch
                {

                }

                // Extra legend data is read only by full-licence builds and only from files of
                // 1.106 or more.
                if (Program.IsFull55Version && this.VersionOfFileBeingRead >= 1.106)
                {
                    foreach (var l in Legends)
                    {
                        ((Legend)l).ReadFromFile(t, 1.7);
                    }
                }


                // try to restore view owners based upon tje loaded view and multiview data

                try
                {
                    // View-to-multi-view links are resolved from the stored names now that views
                    // and multi-views exist.
                    this.restoreMultiViewOwners();
                }
                catch { }

                if (Program.IsFull55Version && this.VersionOfFileBeingRead >= 1.107)
                {
                    if (!loadTemplatesOnly)
                    {
                        this.Layout.Component.ReadExtraDataFromFile(t, 1);
                    }
                    else
                    {
                        p.VersionOfFileBeingRead = VersionOfFileBeingRead;
                        p.Layout.Component.ReadExtraDataFromFile(t, 1);
                    }
                }

                // if the user selected a legend as new project template in the 4.5X version only, this is no longer set (v6 anad higher)
                if (String.IsNullOrEmpty(this.BaseProperties.CustomProperty("Display Legend", true).Value))
                {
                    // An empty Display Legend is filled with the first legend's name; with no
                    // legends the indexing throws and is ignored.
                    try
                    {
                        this.BaseProperties.CustomProperty("Display Legend", true).Value = this.Legends[0].Name;
                    }
                    catch { }
                }


                try
                {
                    // read back the snapshots- ver 1.108
                    if (this.VersionOfFileBeingRead >= 1.108)
                    {
                        var mdls = t.ReadInt32();
                        for (int i = 0; i < mdls; i++)
                        {
                            ((ModelView3D)ModelView3Ds[i]).ReadSnapshotsFromFile(t, 1);
                        }
                    }
                }
                catch
                {

                }

                // this is the last full 5.x release
                try
                {
                    if (this.VersionOfFileBeingRead >= 1.11)
                    {
                        if (!loadTemplatesOnly)
                        {
                            foreach (Section s in this.Layout.Sections)
                            {
                                foreach (var v in s.DataSources)
                                {
                                    v.ReadGridViewPropertiesFromFile(t);
                                }
                            }
                        }
                        else
                        {
                            foreach (Section s in p.Layout.Sections)
                            {
                                foreach (var v in s.DataSources)
                                {
                                    v.ReadGridViewPropertiesFromFile(t, this.Layout.Sections[0].DataSources[0]);
                                }
                            }
                        }
                    }

                    // re-populate the tube list to insure a valid tube list is available
                    foreach (Section s in this.Layout.Sections)
                    {
                        // For every file version, each section's tube list is rebuilt and each
                        // section data source is given grid view properties if it lacks them.
                        s.PopulateGetAllTubes();
                        foreach (var v in s.DataSources)
                        {
                            v.EnsureGridViewPropertiesExist();
                        }
                    }
                }
                catch
                {
                }

                if (this.VersionOfFileBeingRead >= 1.111)
                {
                    if (!loadTemplatesOnly)
                    {
                        this.Layout.Component.ReadExtraDataFromFile(t, 2);
                    }
                    else
                    {
                        p.Layout.Component.ReadExtraDataFromFile(t, 2);
                    }
                }

                // result tables
                if (this.VersionOfFileBeingRead >= 2.002)
                {
                    // The file's result tables replace those created earlier in the read.
                    this.ResultTables = new List<BaseObject>();
                    int cnt = t.ReadInt32();
                    for (int i = 0; i < cnt; i++)
                    {
                        AddResultTable().ReadFromFile(t);
                    }
                }

                //present day these objects do not exist
                if (this.VersionOfFileBeingRead < 2.002)
                {
                    // Files older than 2.002 have no result tables, so one is built per legend
                    // under the legend's name, initialised from that legend's older data and given
                    // page images, and the legend is marked stale.
                    foreach (Legend l in Legends)
                    {
                        var r = this.AddResultTable();
                        r.Legend = l;
                        r.Name = l.Name;
                        r.Description = l.Name;
                        l.ReportImageUpToDate = false;
                        r.InitLegacyLegendData(l);
                        r.GeneratePageImages(false);
                        l.ReportImageUpToDate = false;
                    }
                }

                try
                {
                    // read back the snapshots- ver 6.00
                    if (this.VersionOfFileBeingRead >= 6.00)
                    {
                        var mdls = t.ReadInt32();
                        for (int i = 0; i < mdls; i++)
                        {
                            ((ModelView3D)ModelView3Ds[i]).ReadSnapshotsFromFile(t, 2);
                        }
                    }
                }
                catch
                {

                }

                // x stays null to signal success to the caller.
                x = null;
            }
            catch (Exception)
            {
                x = "";
            }
            finally
            {
                if (t != null) { t.Close(); }
                Globals.Project = this;
                Globals.SettingUpProjectTempalte = false;
                ProjectFileReadInProgress = false;
            }
            return x;
        }

        private void loadDefaultMacros()
        {
        }

        private void restoreMultiViewOwners()
        {
            // Looks up each view's stored MultiViewName in the layout and sets v.MultiView only
            // when that multi-view exists.
            try
            {
                // due to rpoglems in an object pointing to something in a save data fiel - the view indexes are used to back callout the mulitview items that belong to a section
                foreach (var s in this.Layout.Sections)
                {
                    foreach (var v in s.Views)
                    {
                        if (v.BaseProperties.CustomProperty("MultiViewName", true).Value!=null && this.Layout.MultiView2D(v.BaseProperties.CustomProperty("MultiViewName", true).Value) != null)
                        {
                            v.MultiView = this.Layout.MultiView2D(v.BaseProperties.CustomProperty("MultiViewName", true).Value);
                        }
                    }
                }
            }
            catch { }
        }

        private void setMultiViewOwners()
        {
            // Stores the owning multi-view's name, or null, in a hidden reserved MultiViewName
            // property on each view, created on demand, so restoreMultiViewOwners can rebuild the
            // link after a read.
            try
            {
                // due to rpoglems in an object pointing to something in a save data fiel - the view indexes are used to back callout the mulitview items that belong to a section
                foreach (var s in this.Layout.Sections)
                {
                    foreach (var v in s.Views)
                    {
                        if (!v.BaseProperties.CustomPropertyExists("MultiViewName"))
                        {
                            CustomProperty c = v.BaseProperties.AddCustomProperty("MultiViewName", CustomProperty.PropertyType.Text);
                            c.Hidden = true;
                            c.Reserved = true;
                            c.Visible = false;
                        }

                        if (v.MultiView != null)
                        {
                            v.BaseProperties.CustomProperty("MultiViewName", true).Value = v.MultiView.Name;
                        }
                        else
                        {
                            v.BaseProperties.CustomProperty("MultiViewName", true).Value = null;
                        }
                    }
                }
            }
            catch { }
        }

        private List<double> readShapeLayoutGridSizesX = new List<double>();
        private List<double> readShapeLayoutGridSizesY = new List<double>();
        public void RestorePostReadGridSizes()
        {
            try
            {
                // Pairs the stored sizes with shape-layout sections by position, then resets grid
                // sizes using the first section's name. With more sections than stored sizes, the
                // indexing throws, later sections keep their sizes and the reset is skipped.
                int i = 0;
                foreach (var sz in this.ShapeLayout.Sections)
                {
                    sz.OriginalGridXSize = this.readShapeLayoutGridSizesX[i];
                    sz.OriginalGridYSize = this.readShapeLayoutGridSizesY[i];
                    i++;
                }

                this.ShapeLayout.ResetGridSizes(this.ShapeLayout.Sections[0].Name);
            }
            catch { }
        }

        private void linkupDataSourceViews()
        {
            // Any source with a non-empty ViewSource Name is linked to the source of that name and
            // asked to wire itself to it.
            foreach (DataSource ds in this.DataSources)
            {
                if (ds.BaseProperties.CustomProperty("ViewSource Name", true).Value != "" && ds.BaseProperties.CustomProperty("ViewSource Name", true).Value != null)
                {
                    ds.ViewSource = this.DataSource(ds.BaseProperties.CustomProperty("ViewSource Name", true).Value);
                    ds.LinkUpSourceView();
                }
            }
        }

        private void readRelations(BinaryReader t)
        {
            try
            {
                // Clears existing relations, then rebuilds each from table and column names:
                // tables are looked up in Globals.Project's dataSet and the relation is added to
                // this dataSet. A missing table or column throws and stops the remaining
                // relations.
                int n = t.ReadInt32();
                dataSet.Relations.Clear();
                for (int i = 0; i < n; i++)
                {
                    string relName = FileHandlingFunctions.ReadString(t);
                    string ptName = FileHandlingFunctions.ReadString(t);
                    string ptName1 = FileHandlingFunctions.ReadString(t);
                    string ctName = FileHandlingFunctions.ReadString(t);
                    string ctName1 = FileHandlingFunctions.ReadString(t);

                    DataColumn p = Globals.Project.dataSet.Tables[ptName].Columns[ptName1];
                    DataColumn c = Globals.Project.dataSet.Tables[ctName].Columns[ctName1];
                    DataRelation r = new DataRelation(relName, p, c);
                    dataSet.Relations.Add(r);
                }
            }
            catch
            {

            }
        }

        public bool AnyDataSourceWasChanged
        {
            get
            {
                // Checks only the primary data source of each section. The setter ignores the
                // value: any assignment clears every section's flag.
                foreach (var s in this.Layout.Sections)
                {
                    if (s.DataSource.DataChanged)
                    {
                        return true;
                    }
                }
                return false;
            }

            set
            {
                foreach (var s in this.Layout.Sections)
                {
                    s.DataSource.DataChanged = false;
                }
            }
        }

        public bool Terminate()
        {
            try
            {
                // Asks every open form to close; false if that throws.
                foreach (Form f in Application.OpenForms)
                {
                    f.Close();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Structure
        public void WriteToStructureFileBin(string fileName)
        {
            // Structure-only file for the server: version, project properties, then key, count and
            // items for data sources in connection form, counters, macros, structures and page
            // setups, then relations and a trailing zero long. setupServerConnections reads this
            // order back. Exceptions reach the caller.
            long iLen = 0;
            BinaryWriter t = new BinaryWriter(File.Open(fileName, FileMode.Create));
            t.Write(AppFileVersion);
            BaseProperties.WriteToFile(t, false, false);

            t.Write(idxDataSourceKey);
            t.Write(this.DataSources.Count);
            foreach (DataSource ds in DataSources) { ds.WriteToFileConnection(t); }

            t.Write(idxCounter);
            t.Write(Counters.Count);
            foreach (Counter c in Counters) { c.WriteToFile(t); }

            t.Write(idxMacro);
            t.Write(Macros.Count);
            foreach (Macro c in Macros) { c.WriteToFile(t); }

            t.Write(idxStructure);
            t.Write(DataStructures.Count);
            foreach (DataStructure c in DataStructures) { c.WriteToFile(t); }

            t.Write(idxPageSetup);
            t.Write(PageSetups.Count);
            foreach (PageSetup c in PageSetups) { c.WriteToFile(t); }

            this.writeRelations(t);

            t.Write(iLen);
            t.Close();
        }

        public bool OpenDmsServer()
        {
            try
            {
                // Opens the server, names the project after the database, takes
                // ProjectStructureData from the first row of DMSSYSPROJECTSETTINGS, writes it to a
                // temporary file and loads it through setupServerConnections. A null connection or
                // an empty settings table throws; the message goes to connectionInfoMessage and
                // false is returned.
                using (var cn1 = this.GetDmsConnection)
                {
                    if (cn1.State != ConnectionState.Open) { cn1.Open(); }
                    if (cn1.State == ConnectionState.Open)
                    {
                        this.Name = cn1.Database.ToString();
                        // load the xext for the version 5 file

                        SqlDataAdapter sda = new SqlDataAdapter(new SqlCommand("SELECT * FROM DMSSYSPROJECTSETTINGS", cn1));
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        byte[] structureData = (byte[])dt.Rows[0]["ProjectStructureData"];
                        string tempFile = Path.GetTempFileName();
                        BinaryWriter t = new BinaryWriter(File.Open(tempFile, FileMode.Create));
                        t.Write(structureData);
                        t.Close();

                        this.setupServerConnections(cn1, tempFile);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                this.connectionInfoMessage = ex.Message;
                return false;
            }
        }

        private void setupServerConnections(SqlConnection connection, string tempProjectFile)
        {
            try
            {
                // Events are cancelled for the whole load and re-enabled in finally. The file is
                // read in WriteToStructureFileBin order: sources load against the live connection
                // and are flagged as DMS tables, and counters and macros are added without
                // registry writes, then registered together. Bound columns are restored before
                // each view is set up, and view-source links come last.
                this._cancelEvents = true;
                BinaryReader t = new BinaryReader(File.Open(tempProjectFile, FileMode.Open));
                Double fileVer = t.ReadDouble();
                VersionOfFileBeingRead = fileVer;
                this.BaseProperties.ReadFromFile(t);
                // need to grab the last used ids, so the server knows what the next inserted table needs to be

                idxDataSourceKey = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.DataSources = new List<BaseObject>();
                    for (int i = 0; i < iLen; i++)
                    {
                        DataSource ds = this.AddDataSource(null, false);
                        ds.ReadFromFileConnection(t, connection);
                        ds.BaseProperties.CustomProperty("DMS Table", true).Value = "Yes";
                    }
                }

                idxCounter = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.Counters = new List<Counter>();
                    for (int i = 0; i < iLen; i++)
                    {
                        // we shouls not have structure localized!
                        Counter ct = new Counter();
                        ct.ReadFromFile(t);
                        this.AddCounter(ct, false);
                    }
                }

                idxMacro = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.Macros = new List<Macro>();
                    for (int i = 0; i < iLen; i++)
                    {
                        // we shouls not have structure localized!
                        Macro m = new Macro();
                        m.ReadFromFile(t);
                        this.AddMacro(m, false);
                    }
                }

                idxStructure = t.ReadInt32();

                {
                    int iLen = t.ReadInt32();
                    this.DataStructures = new List<DataStructure>();
                    for (int i = 0; i < iLen; i++) { this.AddDataStructure().ReadFromFile(t); }
                }

                // page setup added later with ver 0.220
                idxPageSetup = t.ReadInt32();
                {
                    int iLen = t.ReadInt32();
                    this.PageSetups = new List<PageSetup>();
                    for (int i = 0; i < iLen; i++) { this.AddPageSetup().ReadFromFile(t); }
                }

                this.readRelations(t);

                new CounterRegistry().RegisterAllStructures(Counters);
                new MacroRegistry().RegisterAllStructures(Macros);

                // Very important to restore the data sources at this point so that we know which bound columns exist.
                // Otherwise, the bind function will not know which bound columns are not supposed to be saved later.
                // Bound columns may have been deleted during time invbetween after this is done before due to the table structure change

                foreach (DataSource ds in this.DataSources)
                {
                    ds.BaseProperties.RestoreBoundColumns();
                    ds.dataStructure.BaseProperties.RestoreBoundColumns();
                    ds.dataStructure.DataProperties.RestoreBoundColumns();
                    ds.SetupView();
                }

                this.BaseProperties.RestoreBoundColumns();

                this.linkupDataSourceViews();

                t.Close();
            }
            catch
            {
            }
            finally
            {
                this._cancelEvents = false;
            }
        }

        public bool SaveProjectToServer()
        {
            try
            {
                // Writes the structure file to a temporary file and stores its bytes in
                // ProjectStructureData of the first settings row, adding an empty row when the
                // table has none, then sends the table to the server with events cancelled.
                this._cancelEvents = true;
                using (var cn2 = this.GetDmsConnection)
                {
                    if (cn2.State != ConnectionState.Open) { cn2.Open(); }
                    if (cn2.State == ConnectionState.Open)
                    {
                        // need to load the existing rows
                        SqlDataAdapter sda = new SqlDataAdapter(new SqlCommand("SELECT * FROM DMSSYSPROJECTSETTINGS", cn2));
                        DataTable dt = new DataTable();
                        sda.Fill(dt);

                        if (dt.Rows.Count == 0)
                        {
                            dt.Rows.Add(dt.NewRow());
                        }

                        string tempFile = Path.GetTempFileName();
                        this.WriteToStructureFileBin(tempFile);

                        // now transfer this into DB
                        byte[] ary = File.ReadAllBytes(tempFile);

                        dt.Rows[0]["ProjectStructureData"] = ary;

                        // create instance of the db structure handling and use it to create the node that will get saved
                        MsSqlHandling v5h = new MsSqlHandling();

                        v5h.UpdateSqlDataTable(cn2, dt, null);

                        cn2.Close();
                        return true;
                    }
                    else
                    {
                        cn2.Close();
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                this._cancelEvents = false;
            }
        }

        public bool UpdateDmsDataSources(SqlConnection cn)
        {
            try
            {
                // For every source flagged DMS Table Yes, calls CreateSQLTableConnection and then
                // UpdateSQLTableConnection on the given connection.
                foreach (DataSource ds in this.DataSources)
                {
                    if (ds.BaseProperties.CustomProperty("DMS Table", true).Value == "Yes")
                    {
                        ds.CreateSQLTableConnection(cn);
                        ds.UpdateSQLTableConnection(cn);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool AddDataSourceConnection(DataSource ds)
        {
            try
            {
                // The source is flagged as a DMS table before any connection attempt, so it keeps
                // the flag even when no server is reachable. The check uses the builder made from
                // server, database, user and password, while the connection itself comes from the
                // Connection String setting.
                this._cancelEvents = true;
                ds.BaseProperties.CustomProperty("DMS Table", true).Value = "Yes";
                if (this.ConnectionStringBuilder.ConnectionString != "")
                {
                    using (var cn1 = this.GetDmsConnection)
                    {
                        if (cn1.State != ConnectionState.Open) { cn1.Open(); }
                        if (cn1.State == ConnectionState.Open)
                        {
                            ds.CreateSQLTableConnection(cn1);
                            ds.UpdateSQLTableConnection(cn1);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                this._cancelEvents = false;
            }
        }

        public void UpdateDataSourceConnection(DataSource ds)
        {
            try
            {
                // Pushes a source to the server only when events are not cancelled, the last
                // connection attempt did not fall back to local, the source is flagged as a DMS
                // table and a connection string is set.
                if (!this._cancelEvents && !this.UsingLocalDMSConnection
                    && ds.BaseProperties.CustomProperty("DMS Table", true).Value == "Yes"
                    && this.DmsProperties.CustomProperty("Connection String", true).Value != "")
                {
                    using (var cn1 = this.GetDmsConnection)
                    {
                        if (cn1.State != ConnectionState.Open) { cn1.Open(); }
                        if (cn1.State == ConnectionState.Open)
                        {
                            ds.UpdateSQLTableConnection(cn1);
                        }
                        cn1.Close();
                    }
                }
            }
            catch
            {
            }
        }

        public bool InitalizeDmsInspectionConnection()
        {
            try
            {
                // The inspection table is named DMSSYST5Inspection_ plus the AIM Server Name
                // setting. If the project's DMSID parses and exists on the server, that row is
                // loaded. Otherwise a new id is taken from the server's next id plus one and a row
                // with it is sent: a next id of 41 stores DMSID 42. Returns false without a
                // connection string or an open connection.
                var s = this.DmsProperties.CustomProperty("Connection String", true).Value;
                var name = "DMSSYST5Inspection_" + this.DmsProperties.CustomProperty("AIM Server Name", true).Value;

                if (!string.IsNullOrEmpty(s) && s != "")
                {
                    using (var cn1 = this.GetDmsConnection)
                    {
                        if (cn1.State == ConnectionState.Open)
                        {
                            // create the data source for this
                            this.dmsInspectionDatasource = new DataSource(this);
                            this.dmsInspectionDatasource.Name = name;
                            this.dmsInspectionDatasource.BaseProperties.CustomProperty("NAME", true).Value = name;
                            this.dmsInspectionDatasource.dataTable.TableName = name;
                            this.dmsInspectionDatasource.dataStructure.Name = name;

                            this.dmsInspectionDatasource.LoadStructureFromConnection(cn1);
                            // to load or not - that is the question
                            int dmsId;
                            if (int.TryParse(this.BaseProperties.CustomProperty("DMSID", true).Value, out dmsId)
                                && this.dmsInspectionDatasource.IsValidDMSID(cn1, dmsId.ToString()))
                            {
                                this.dmsInspectionDatasource.LoadDataFromConnection(cn1, " WHERE ID=" + dmsId);
                            }
                            else
                            {
                                MsSqlHandling v5h = new MsSqlHandling();
                                var id = v5h.GetSqlNextID(cn1, "DMSSYSt5inspection_" + this.DmsProperties.CustomProperty("AIM Server Name", true).Value);
                                this.BaseProperties.CustomProperty("DMSID", true).Value = (id + 1).ToString();
                                DataRow dr = this.dmsInspectionDatasource.dataTable.NewRow();
                                dr["ID"] = Convert.ToInt32(this.BaseProperties.CustomProperty("DMSID", true).Value);
                                this.dmsInspectionDatasource.dataTable.Rows.Add(dr);

                                this.dmsInspectionDatasource.UpdateSQLTableConnection(cn1);
                            }
                            cn1.Close();
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public bool SubmitInspectionToDmsConnection()
        {
            try
            {
                // Runs only when Submit Inspection to DMS? is Yes. The inspection row is prepared,
                // the whole project is recalculated, the classifying legend is counted section by
                // section, the row is refreshed from the properties, and finally the row with the
                // project's DMSID is updated on the server.
                if (this.DmsProperties.CustomProperty("Submit Inspection to DMS?", true).Value == "Yes")
                {
                    if (!this.InitalizeDmsInspectionConnection()) { return false; }

                    // all values in the project will be submitted to ensure the most up-to-date information is posted
                    this.Calculate();

                    // Before submittting the data - we need to calculate the legend counts
                    if (this.Legends.Count > 0)
                    {
                        Legend l = this.ClassifyingLegend;
                        foreach (var s in this.Layout.Sections)
                        {
                            l.Calculate(s.GetAllTubes());
                        }
                    }

                    this.dmsInspectionDatasource.UpdateDataTableFromProperties();

                    var cStr = this.ConnectionStringBuilder.ConnectionString;
                    if (cStr != "" && !string.IsNullOrEmpty(cStr))
                    {
                        using (var cn1 = this.GetDmsConnection)
                        {
                            if (cn1.State == ConnectionState.Open)
                            {
                                return this.dmsInspectionDatasource.UpdateSQLRecordConnection(cn1, this.dmsInspectionDatasource.dataTable.Rows[0], " WHERE id = " + Convert.ToInt32(this.BaseProperties.CustomProperty("DMSID", true).Value));
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }
        }

        public SqlConnection GetDmsConnection
        {
            get
            {
                // Each read opens a new SqlConnection that the caller owns and must dispose, as
                // the using blocks here do. Returns null when the Connection String setting is
                // empty or opening fails, and records a failed or successful open in
                // UsingLocalDMSConnection.
                try
                {
                    var cString = this.DmsProperties.CustomProperty("Connection String", true).Value;
                    if (!string.IsNullOrEmpty(cString) && cString != "")
                    {
                        SqlConnection cn1 = new SqlConnection();
                        cn1.ConnectionString = cString;
                        cn1.Open();
                        if (cn1.State == ConnectionState.Open)
                        {
                            this.UsingLocalDMSConnection = false;
                            return cn1;
                        }
                        else
                        {
                            this.UsingLocalDMSConnection = true;
                        }
                    }
                    return null;
                }
                catch
                {
                    this.UsingLocalDMSConnection = true;
                    return null;
                }

            }
        }

        public void StoreDmsProperties()
        {
            // Saves the connection settings to the registry through SetEncryptedValue under fixed
            // names; InitDmsProperties reads the same names back.
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetEncryptedValue("connectionstring", this.DmsProperties.CustomProperty("Connection String", true).Value);
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetEncryptedValue("server", this.DmsProperties.CustomProperty("Connection Server", true).Value);
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetEncryptedValue("database", this.DmsProperties.CustomProperty("Connection Database", true).Value);
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetEncryptedValue("user", this.DmsProperties.CustomProperty("Connection User", true).Value);
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetEncryptedValue("pwd", this.DmsProperties.CustomProperty("Connection Password", true).Value);
            RENREDOR.Classes.Objects.Static.RegistryFunctions.SetEncryptedValue("aim server", this.DmsProperties.CustomProperty("AIM Server Name", true).Value);
        }

        public void InitDmsProperties()
        {
            // Adds the settings entries to DmsProperties and fills them from the registry; only
            // Connection String is hidden. Submit Inspection to DMS? is not stored, so it starts
            // empty for each project.
            this.DmsProperties.AddCustomProperty("Connection String", CustomProperty.PropertyType.Text).Hidden = true;
            this.DmsProperties.AddCustomProperty("Connection Server", CustomProperty.PropertyType.Text);
            this.DmsProperties.AddCustomProperty("Connection Database", CustomProperty.PropertyType.Text);
            this.DmsProperties.AddCustomProperty("Connection User", CustomProperty.PropertyType.Text);
            this.DmsProperties.AddCustomProperty("Connection Password", CustomProperty.PropertyType.Text);
            this.DmsProperties.AddCustomProperty("AIM Server Name", CustomProperty.PropertyType.Text);
            this.DmsProperties.AddCustomProperty("Submit Inspection to DMS?", CustomProperty.PropertyType.Text);

            this.DmsProperties.CustomProperty("Connection String", true).Value = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetDecryptedValue("connectionstring");
            this.DmsProperties.CustomProperty("Connection Server", true).Value = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetDecryptedValue("server");
            this.DmsProperties.CustomProperty("Connection Database", true).Value = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetDecryptedValue("database");
            this.DmsProperties.CustomProperty("Connection User", true).Value = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetDecryptedValue("user");
            this.DmsProperties.CustomProperty("Connection Password", true).Value = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetDecryptedValue("pwd");
            this.DmsProperties.CustomProperty("AIM Server Name", true).Value = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetDecryptedValue("aim server");
        }

        public SqlConnectionStringBuilder ConnectionStringBuilder
        {
            get
            {
                // Built anew on each read from the four separate settings; this class uses it only
                // to test whether settings exist, while connections use the Connection String
                // setting.
                var sb = new SqlConnectionStringBuilder()
                {
                    DataSource = this.DmsProperties.CustomProperty("Connection Server", true).Value,
                    InitialCatalog = this.DmsProperties.CustomProperty("Connection Database", true).Value,
                    UserID = this.DmsProperties.CustomProperty("Connection User", true).Value,
                    Password = this.DmsProperties.CustomProperty("Connection Password", true).Value
                };
                return sb;
            }
        }

        public bool LoadDataSourceConnection(DataSource ds)
        {
            try
            {
                // Loads the rows from the server, then refreshes the local copy of the table; a
                // null connection throws and gives false.
                using (var cn1 = this.GetDmsConnection)
                {
                    if (cn1.State == ConnectionState.Open)
                    {
                        ds.LoadDataFromConnection(cn1);
                        this.WriteDmsTableToLocalFile(ds);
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

        public bool TestDMSConnection()
        {
            try
            {
                // Opening happens inside GetDmsConnection; a null result throws on State and is
                // reported as false with the local flag set.
                using (var cn1 = this.GetDmsConnection)
                {
                    if (cn1.State == ConnectionState.Open)
                    {
                        this.UsingLocalDMSConnection = false;
                        return true;
                    }
                    else
                    {
                        this.UsingLocalDMSConnection = true;
                        return false;
                    }
                }
            }
            catch
            {
                this.UsingLocalDMSConnection = true;
                return false;
            }
        }

        public bool SaveViewerReport(string fileName)
        {
            try
            {
                // Viewer file layout: version, properties, Main document, layout, a flag with the
                // classifying legend and tube defect counts, then counted blocks of included
                // attachments, the first 3D view, drawings as WMF, spreadsheets as PDF, section
                // data sources as PDF and photo groups as PDF, then every legend and the layout's
                // report data. Each counted block counts items whose Include in Report? is Yes in
                // one pass and writes them in a second pass with the same test, so each count
                // matches its items.
                using (BinaryWriter t = new BinaryWriter(File.Open(fileName, FileMode.Create)))
                {
                    t.Write(AppFileVersion);

                    this.BaseProperties.WriteToFile(t, true, true);

                    ((DOCX)this.Documents[0]).WriteToFile(t);

                    if (this.Legends.Count > 0)
                    {
                        this.ClassifyingLegend.Calculate(this.Layout.GetAllTubes());
                    }
                    this.Layout.WriteToFile(t);

                    // save a classifying legend with the results
                    if (this.Legends.Count > 0)
                    {
                        Legend l = this.ClassifyingLegend;
                        t.Write(1);
                        l.WriteToFile(t);
                        // The legend is recalculated over all tubes before the examined and defect
                        // counts are written.
                        l.Calculate(this.Layout.GetAllTubes());
                        // save how many examined and how many with defects
                        this.Layout.WriteTubeDefects(t);
                    }
                    else
                    {
                        t.Write(0);
                    }
                    // write out all attachment that are set for inclusion
                    int addition = 0;
                    foreach (FileAttachment a in Attachments)
                    {
                        if (a.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes") { addition++; }
                    }
                    t.Write(addition);

                    foreach (FileAttachment a in Attachments)
                    {
                        if (a.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            a.WriteToFile(t);
                        }
                    }

                    // Flag 1 and the first 3D view whenever the list is non-null.
                    if (ModelView3Ds != null)
                    {
                        t.Write(1);
                        ModelView3Ds[0].WriteToFile(t);
                    }
                    else
                    {
                        t.Write(0);
                    }
                    // write out all drawings that are set for inclusion
                    addition = 0;
                    foreach (DWG d1 in Drawings)
                    {
                        if (d1.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes") { addition++; }
                    }
                    t.Write(addition);

                    foreach (DWG d1 in Drawings)
                    {
                        if (d1.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            SectionUtilities.WriteString(t, d1.Name);
                            SectionUtilities.WriteString(t, d1.Description);
                            d1.WriteWmfFile(t);
                        }
                    }
                    // write out all xls as pdf files that are set for inclusion
                    addition = 0;
                    foreach (XLS x2 in Spreadsheets)
                    {
                        if (x2.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes") { addition++; }
                    }
                    t.Write(addition);

                    foreach (XLS x2 in Spreadsheets)
                    {
                        if (x2.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            SectionUtilities.WriteString(t, x2.Name);
                            SectionUtilities.WriteString(t, x2.Description);
                            x2.WritePdfFile(t);
                        }
                    }
                    // write out all sections images as pdf files that are set for inclusion
                    addition = 0;
                    foreach (Section sec in this.Layout.Sections)
                    {
                        foreach (DataSource ds in sec.DataSources)
                        {
                            if (ds.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            {
                                addition++;
                            }
                        }
                    }
                    t.Write(addition);

                    foreach (Section sec in this.Layout.Sections)
                    {
                        for (int i = 0; i < sec.DataSources.Count; i++)
                        {
                            DataSource ds = sec.DataSources[i];
                            if (ds.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                            {
                                ds.RenderControl.BeginUpdate();
                                // A section's i-th data source is titled with the i-th
                                // inspection's name, so data sources and inspections are paired by
                                // position.
                                SectionUtilities.WriteString(t, "Section:" + sec.Name + " - " + this.Layout.Inspections[i].InspectionName);
                                SectionUtilities.WriteString(t, sec.Description);
                                // The grid filter and subreport are switched to show only rows
                                // with a code or a percentage in the Default subreport, and
                                // restored in the finally block even if the PDF write fails.
                                string defaultFilter = ds.GridViews[1].ActiveFilterString;
                                ds.GridViews[1].ActiveFilterString = "Not IsNullOrEmpty([Code]) Or [Percent] Is Not Null";
                                sec.ReportImageUpToDate = false;
                                var repName = ds.ActiveSubReport;
                                ds.ActiveSubReport = "Default";
                                ds.ReportImageUpToDate = false;

                                try
                                {
                                    ds.WritePdfFile(t);
                                }
                                finally
                                {
                                    ds.GridViews[1].ActiveFilterString = defaultFilter;
                                    ds.ActiveSubReport = repName;
                                    ds.RenderControl.EndUpdate();
                                }
                            }
                        }
                    }
                    // write out all timages as pdf files that are set for inclusion
                    addition = 0;
                    foreach (BaseObject dd in PhotoGroups)
                    {
                        if (((PhotoGroup)dd).BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes") { addition++; }
                    }
                    t.Write(addition);

                    foreach (PhotoGroup pg in PhotoGroups)
                    {
                        if (pg.BaseProperties.CustomProperty("Include in Report?", true).Value == "Yes")
                        {
                            SectionUtilities.WriteString(t, pg.Name);
                            SectionUtilities.WriteString(t, pg.Description);
                            pg.WritePdfFile(t);
                        }
                    }

                    //v3
                    t.Write(Legends.Count);
                    foreach (var l in Legends)
                    {
                        ((Legend)l).WriteToFile(t);
                    }

                    //v5
                    this.Layout.WriteToReportFile(t);

                    t.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SyncronizeDmsTables(SqlConnection cn)
        {
            try
            {
                // Synchronises every source flagged IsDmsTable over the one open connection.
                foreach (DataSource ds in this.DataSources)
                {
                    if (ds.IsDmsTable)
                    {
                        this.SyncronizeDmsTable(cn, ds);
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SyncronizeDmsTable(SqlConnection cn, DataSource ds)
        {
            try
            {
                // Rows with an ID up to LAST_DMS_ID are updated on the server, newer ones
                // inserted. Example: with LAST_DMS_ID 10, row 9 is updated and row 11 inserted.
                // The next server id then becomes LAST_DMS_ID and the local ID seed, and rows are
                // read back from the server. Without an open connection only a local copy is
                // written.
                if (cn.State == ConnectionState.Open)
                {
                    // update rows already on the server and insert the ones added since the last id

                    MsSqlHandling v5h = new MsSqlHandling();

                    int lastID = ds.BaseProperties.CustomProperty("LAST_DMS_ID", true).IValue;
                    foreach (System.Data.DataRow dr in ds.dataTable.Rows)
                    {
                        if ((int)dr["ID"] <= lastID)
                        {
                            v5h.UpdateSqlRecord(cn, dr, " WHERE ID=" + dr["ID"].ToString());
                        }
                        else if ((int)dr["ID"] > lastID)
                        {
                            v5h.InsertSqlRecord(cn, dr);
                        }
                    }

                    ds.BaseProperties.CustomProperty("LAST_DMS_ID", true).Value = v5h.GetSqlNextID(cn, ds.Name).ToString();
                    ds.dataTable.Columns["ID"].AutoIncrementSeed = ds.BaseProperties.CustomProperty("LAST_DMS_ID", true).IValue;
                    // and read back the data from DMS as there may have been some new calulcated fields 
                    ds.LoadDataFromConnection(cn);

                    return true;
                }
                else
                {
                    this.WriteDmsTableToLocalFile(ds);
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        public void WriteDmsTablesToLocalFiles()
        {
            try
            {
                foreach (DataSource ds in this.DataSources)
                {
                    if (ds.IsDmsTable)
                    {
                        // Each DMS source gets its local copy in turn.
                        this.WriteDmsTableToLocalFile(ds);
                    }
                }
            }
            catch
            {
            }
        }

        public void WriteDmsTableToLocalFile(DataSource ds)
        {
            try
            {
                // write it into the local temp folder
                string tempFile = Path.Combine(Globals.LOCAL_DMS_FOLDER, ds.Name + ".RMSDS");
                var va = ds.IsDmsTable;
                ds.IsDmsTable = false;
                ds.WriteToFile(tempFile);
                ds.IsDmsTable = va;
            }
            catch
            {
            }
        }

        public bool RestoreDmsTableFromLocalFile(DataSource ds)
        {
            try
            {
                // Reads the same file back; the source is renamed temp before the read.
                string tempFile = Path.Combine(Globals.LOCAL_DMS_FOLDER, ds.Name + ".RMSDS");
                ds.Name = "temp";
                ds.ReadFromFile(tempFile);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion Structure

        #region Integration

        public List<ShapeLayout.Shape> MagnifiSelectListedTubes(List<ShapeLayout.Shape> shapes)
        {
            // find tubes
            List<ShapeLayout.Shape> selectedShapes = new List<ShapeLayout.Shape>();
            // For each listed tube, every shape is checked: the shape's RowDirection picks which
            // row and tube numbers it is known by, and a shape matches when both equal the listed
            // ones, plus zone against section name in zone format. A tube listed twice adds its
            // shape twice. Requires _magnifi, and throws when it is null.
            this.MagnifiUseZoneFormat = this._magnifi.UsingZoneFormat(this.MagnifiFolder);

            foreach (var mt in this._magnifi.GetListedTubes(this.MagnifiFolder))
            {
                foreach (ShapeLayout.Shape s in shapes)
                {
                    int rn = 0, tn = 0;
                    switch (s.RowDirection)
                    {
                        case ShapeLayout.RowDirectionEnum.ByDirection:
                            rn = s.DirectedRowIndex; tn = s.DirectedTubeIndex;
                            break;

                        case ShapeLayout.RowDirectionEnum.Circular:
                            rn = s.CircRowIndex; tn = s.CircShapeIndex;
                            break;

                        case ShapeLayout.RowDirectionEnum.Ordered:
                            rn = s.OrderedRowIndex; tn = s.OrderedShapeIndex;
                            break;

                        // Grid tubes are numbered by their assigned row and tube, as Magnifi's folder
                        // description writes them.
                        case ShapeLayout.RowDirectionEnum.Grid:
                        case ShapeLayout.RowDirectionEnum.Assigned:
                            rn = s.AssignedRowIndex; tn = s.AssignedTubeIndex;
                            break;

                        case ShapeLayout.RowDirectionEnum.Horizontal:
                            rn = s.RowIndex; tn = s.RowTubeIndex;
                            break;

                        case ShapeLayout.RowDirectionEnum.Vertical:
                            rn = s.ColIndex; tn = s.ColTubeIndex;
                            break;
                    }

                    if (!this.MagnifiUseZoneFormat)
                    {
                        if (mt.RowIndex == rn && mt.TubeIndex == tn)
                        {
                            selectedShapes.Add(s);
                        }
                    }
                    else
                    {
                        if (mt.RowIndex == rn && mt.TubeIndex == tn && mt.Zone == s.SectionName)
                        {
                            selectedShapes.Add(s);
                        }
                    }
                }
            }

            return selectedShapes;
        }

        public bool IsMagnifiProject
        {
            set
            {
                // Stored as Yes or No in a hidden property created on first assignment; a missing
                // property reads as false.
                if (!this.BaseProperties.CustomProperties.ContainsKey("IS MAGNIFI PROJECT"))
                {
                    CustomProperty c = this.BaseProperties.AddCustomProperty("Is Magnifi Project", CustomProperty.PropertyType.YesNo);
                    c.Hidden = true;
                    c.Visible = false;
                }

                if (value)
                {
                    this.BaseProperties.CustomProperties["IS MAGNIFI PROJECT"].Value = "Yes";
                }
                else
                {
                    this.BaseProperties.CustomProperties["IS MAGNIFI PROJECT"].Value = "No";
                }
            }
            get
            {
                if (this.BaseProperties.CustomProperties.ContainsKey("IS MAGNIFI PROJECT") &&
                    this.BaseProperties.CustomProperties["IS MAGNIFI PROJECT"].Value == "Yes")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public string MagnifiFolder
        {
            set
            {
                // Kept in the registry, not the project file, so it is shared by all projects on
                // this machine. Setting it also repoints the monitored import structure's data
                // file when monitoring exists.
                try
                {
                    RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("MAGNIFI_REPORT_FOLDER", value);
                    if (this.magIstruc != null)
                    {
                        this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value = Path.Combine(value, this.MagnifiReportFile);
                    }
                }
                catch
                {
                }
            }
            get
            {

                return RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("MAGNIFI_REPORT_FOLDER");
            }
        }

        public string MagnifiReportFile
        {
            set
            {
                try
                {
                    // Stored in the project's hidden Magnifi Report File property, created on
                    // first assignment; the getter answers Report.MDB when the property is
                    // missing. Setting it also repoints the monitored data file.
                    if (!this.BaseProperties.CustomProperties.ContainsKey("MAGNIFI REPORT FILE"))
                    {
                        CustomProperty c = this.BaseProperties.AddCustomProperty("Magnifi Report File", CustomProperty.PropertyType.Text);
                        c.Hidden = true;
                        c.Visible = false;
                    }

                    this.BaseProperties.CustomProperties["MAGNIFI REPORT FILE"].Value = value;
                    if (this.magIstruc != null)
                    {
                        this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value = Path.Combine(this.MagnifiFolder, value);
                    }

                }
                catch
                {
                }
            }
            get
            {
                if (this.BaseProperties.CustomProperties.ContainsKey("MAGNIFI REPORT FILE"))
                {
                    return this.BaseProperties.CustomProperties["MAGNIFI REPORT FILE"].Value;
                }
                else
                {
                    return "Report.MDB";
                }
            }
        }

        public bool MagnifiSetupProject(string projectFolder)
        {
            try
            {

                // Stores the folder and creates the directory when missing; false on any failure.
                this.MagnifiFolder = projectFolder;
                if (!System.IO.Directory.Exists(this.MagnifiFolder))
                {
                    System.IO.Directory.CreateDirectory(this.MagnifiFolder);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public string MagnifiExecutablePath
        {
            set
            {
                RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("Magnifi", "Executable Path", value);
            }
            get
            {
                // Stored in the registry; an empty value is replaced by a built-in default path,
                // which is written back so later reads find it.
                string v = RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("Magnifi", "Executable Path");
                if (string.IsNullOrEmpty(v))
                {
                    v = @"C:\Program Files (x86)\Selrodex\Magnifi 4.8R20\Bin";
                    RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("Magnifi", "Executable Path", v);
                }

                return v;
            }
        }

        public bool MagnifiConnectionLoaded
        {
            set
            {
                // True creates the _magnifi helper if absent, false drops it; the getter reports
                // whether it exists.
                if (value)
                {
                    if (this._magnifi == null)
                    {
                        this._magnifi = new Magnifi();
                    }
                }
                else
                {
                    this._magnifi = null;
                }
            }
            get
            {
                return (this._magnifi != null);
            }
        }

        public void MagnifiUpdateGeometry(List<ShapeLayout.Shape> tubes)
        {
            // Creates the helper if needed, passes it the folder, project, tubes and zone setting,
            // then starts monitoring.
            if (this._magnifi == null)
            {
                this._magnifi = new Magnifi();
            }
            this._magnifi.UpdateGeometry(this.MagnifiFolder, this, tubes, this.MagnifiUseZoneFormat);
            this.MagnifiEnableMonitoring();
        }

        public bool MagnifiShowUI()
        {
            try
            {
                this._magnifi.StartMagnifi(MagnifiExecutablePath, MagnifiFolder);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void MagnifiDisableMonitoring()
        {
            try
            {
                // Only stops the timer; the open report connection and baseline stay as they are.
                this.tmMagnifi.Enabled = false;
            }
            catch
            {

            }
        }

        public void MagnifiEnableMonitoring()
        {
            try
            {
                // The size is reset to 0 and the timer started before the report file is checked,
                // so later ticks retry setup until the file exists. When it does, every section
                // imports the file with Replace, the connection stays open in magConn, the
                // Indication table is filled as the baseline, and the file's size and time are
                // recorded.
                this.magLastFileSize = 0;
                this.tmMagnifi.Interval = 5000;
                this.tmMagnifi.Enabled = true;
                this.magIstruc = new ImportStructure(RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("TubePro5DefaultMagnifiImportStructure31"));
                this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value = Path.Combine(this.MagnifiFolder, this.MagnifiReportFile);
                this.magIstruc.BaseProperties.CustomProperty("Connection String", true).Value = @"Provider=Microsoft.JET.OLEDB.4.0;data source=" + this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value + ";Jet OLEDB:Database Password=YOUR_DATABASE_PASSWORD";

                if (File.Exists(this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value))
                {
                    foreach (Section sec in this.Layout.Sections)
                    {
                        this.MagnifiUseZoneFormat = this._magnifi.UsingZoneFormat(this.MagnifiFolder);
                        sec.MatchSectionNamesOnImport = this.MagnifiUseZoneFormat;
                        sec.DataSource.ImportAndMergeDataFile(this.magIstruc, RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Replace);
                    }

                    this.magConn = new OleDbConnection(this.magIstruc.BaseProperties.CustomProperty("Connection String", true).Value);
                    this.magConn.Open();

                    this.magCmd = new OleDbCommand("Select * FROM [Indication]", this.magConn);
                    OleDbDataAdapter da = new OleDbDataAdapter(this.magCmd);
                    _magnifiTable = new DataTable();
                    da.Fill(_magnifiTable);
                    this.magLastFileSize = new FileInfo(this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value).Length;
                    this.magLastDate = new FileInfo(this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value).LastWriteTime;
                }
            }
            catch
            {
            }

        }

        public int MagnifiActiveSectionIndex
        {
            set
            {
                // No range check; MagnifiActiveSection returns null and polling stops importing
                // while the index is outside the section list.
                this.magActiveSectionIndex = value;
            }
            get
            {
                return this.magActiveSectionIndex;
            }
        }

        public Section MagnifiActiveSection
        {
            set
            {
                // Converts Section.Index, which counts from 1, to the zero-based list index: a
                // section with Index 2 stores 1.
                this.magActiveSectionIndex = (value.Index - 1);
            }
            get
            {
                try
                {
                    return this.Layout.Sections[this.magActiveSectionIndex];
                }
                catch
                {
                    return null;
                }
            }
        }

        private void TmMagnifi_Tick(object sender, EventArgs e)
        {
            try
            {
                // The main form is asked to redraw the 2D map only when the poll imported changed
                // data; the flag is then lowered.
                magnifiGetLatestData();
                if (magChangeWasMade)
                {
                    frmMain.self.UpdateDefectOnScreen2dMap();
                    this.magChangeWasMade = false;
                }
            }
            catch
            {

            }
        }

        public void MagnifiGetLatestData()
        {
            try
            {
                // Forces a refresh: with size -1 the file always looks changed, and the empty
                // baseline table never equals a filled one, so the active section is re-imported
                // whenever the report file exists.
                this.magLastFileSize = -1;
                this._magnifiTable = new DataTable();

                magnifiGetLatestData();
            }
            catch
            {
            }
        }

        private void magnifiGetLatestData()
        {
            try
            {
                // A size of 0 means setup never found the file, so setup is retried once it
                // appears.
                if (this.magLastFileSize == 0)
                {
                    if (File.Exists(this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value))
                    {
                        this.MagnifiEnableMonitoring();
                    }
                }
                // re-read the indication table only when the report file has changed
                if (File.Exists(this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value))
                {
                    var s = this.magIstruc.BaseProperties.CustomProperty("Data Filename", true).Value;
                    FileInfo fi = new FileInfo(s);
                    var fd = fi.LastWriteTime;
                    // The table is re-read only when the file's size or write time differs from
                    // the last read. It is imported into the active section only when its contents
                    // also differ from the baseline; the section is then marked changed and a copy
                    // of the new table becomes the baseline.
                    if (fi.Length != this.magLastFileSize || this.magLastDate != fd)
                    {
                        this.magLastDate = fd;
                        this.magLastFileSize = new FileInfo(s).Length;

                        this.magChangeWasMade = false;
                        OleDbDataAdapter da = new OleDbDataAdapter(this.magCmd);
                        DataTable dt = new DataTable();
                        da.Fill(dt);
                        this.magChangeWasMade = !tablesAreTheSame(_magnifiTable, dt);
                        if (magChangeWasMade)
                        {
                            Section sec = this.Layout.Sections[this.magActiveSectionIndex];
                            this.MagnifiUseZoneFormat = this._magnifi.UsingZoneFormat(this.MagnifiFolder);
                            sec.MatchSectionNamesOnImport = this.MagnifiUseZoneFormat;
                            sec.DataSource.ImportAndMergeDataFile(this.magIstruc, RENREDOR.Classes.Objects.DataSource.DataImportActionEnum.Replace);
                            sec.DataSource.DataChanged = true;
                            _magnifiTable = dt.Copy();
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private static bool tablesAreTheSame(DataTable tbl1, DataTable tbl2)
        {
            // Equal only when row and column counts match and every cell at the same position is
            // equal by Object.Equals, so reordered rows count as a change; DBNull equals DBNull.
            if (tbl1.Rows.Count != tbl2.Rows.Count || tbl1.Columns.Count != tbl2.Columns.Count)
                return false;

            for (int i = 0; i < tbl1.Rows.Count; i++)
            {
                for (int c = 0; c < tbl1.Columns.Count; c++)
                {
                    if (!Object.Equals(tbl1.Rows[i][c], tbl2.Rows[i][c]))
                        return false;
                }
            }
            return true;
        }

        private void _magnifiTable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // from the perspective of TubePRO, DataRowState.Added really means changed and Changed means deleted
            magnifiCheckChangedRow(e.Row);
        }

        private void magnifiCheckChangedRow(DataRow r)
        {
            try
            {
                // The section is found by the ZoneSG value of the indication row, and the section
                // row whose Entry equals DefectIndex receives the mapped values.
                Section sec = this.Layout.Section(r["ZoneSG"].ToString());
                if (sec != null)
                {
                    // find the row to be changed
                    DataRow[] rws = sec.DataSource.dataTable.Select("Entry =" + r["DefectIndex"].ToString());
                    if (rws.Length > 0)
                    {
                        new ImportStructureHandling().CopyMappedDataRow(this.magIstruc, sec, rws[0], r);
                    }
                    else
                    {
                        DataRow dr = sec.DataSource.dataTable.NewRow();
                        new ImportStructureHandling().CopyMappedDataRow(this.magIstruc, sec, dr, r);
                    }
                }
            }
            catch
            {

            }
        }

        public string MagnifiMagDataFileName(ShapeLayout.Shape st)
        {
            // Row and tube numbers are chosen as in MagnifiSelectListedTubes and zero-padded to
            // three digits: row 5, tube 12 gives 005012.magdata in MagnifiFolder. Numbers above
            // 999 are not cut, so they lengthen the name, and a RowDirection without a case leaves
            // both at 0.
            int rn = 0, tn = 0;
            switch (st.RowDirection)
            {
                case ShapeLayout.RowDirectionEnum.ByDirection:
                    rn = st.DirectedRowIndex; tn = st.DirectedTubeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Circular:
                    rn = st.CircRowIndex; tn = st.CircShapeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Ordered:
                    rn = st.OrderedRowIndex; tn = st.OrderedShapeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Grid:
                case ShapeLayout.RowDirectionEnum.Assigned:
                    rn = st.AssignedRowIndex; tn = st.AssignedTubeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Horizontal:
                    rn = st.RowIndex; tn = st.RowTubeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Vertical:
                    rn = st.ColIndex; tn = st.ColTubeIndex;
                    break;
            }

            string s = rn.ToString().PadLeft(3, '0') + tn.ToString().PadLeft(3, '0') + ".magdata";

            return Path.Combine(this.MagnifiFolder, s);
        }

        public string MagnifiMagDataFileNameZRC(ShapeLayout.Shape st)
        {
            // Same as the name above with the section name in front: section A, row 5, tube 12
            // gives A005012.magdata.
            int rn = 0, tn = 0;
            switch (st.RowDirection)
            {
                case ShapeLayout.RowDirectionEnum.ByDirection:
                    rn = st.DirectedRowIndex; tn = st.DirectedTubeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Circular:
                    rn = st.CircRowIndex; tn = st.CircShapeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Ordered:
                    rn = st.OrderedRowIndex; tn = st.OrderedShapeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Grid:
                case ShapeLayout.RowDirectionEnum.Assigned:
                    rn = st.AssignedRowIndex; tn = st.AssignedTubeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Horizontal:
                    rn = st.RowIndex; tn = st.RowTubeIndex;
                    break;

                case ShapeLayout.RowDirectionEnum.Vertical:
                    rn = st.ColIndex; tn = st.ColTubeIndex;
                    break;
            }

            string s = st.SectionName + rn.ToString().PadLeft(3, '0') + tn.ToString().PadLeft(3, '0') + ".magdata";

            return Path.Combine(this.MagnifiFolder, s);
        }

        public bool ShowMagnifiDataFile(ShapeLayout.Shape st)
        {
            // Picks the zone or plain file name from the helper's current format; false when that
            // file does not exist.
            this.MagnifiUseZoneFormat = this._magnifi.UsingZoneFormat(this.MagnifiFolder);
            string td;
            if (this.MagnifiUseZoneFormat)
            {
                td = this.MagnifiMagDataFileNameZRC(st);
            }
            else
            {
                td = this.MagnifiMagDataFileName(st);
            }

            if (File.Exists(td))
            {
                return this._magnifi.ShowDataFile(this.MagnifiExecutablePath, this.MagnifiFolder, td);
            }
            else
            {
                return false;
            }
        }


        #endregion

        public void InitLegends()
        {
            // core lists need to be initialized before the user defined section
            // because certain counter and macros may use them

            this.Counters = new CounterRegistry().ListAllCounters("");
            // macro support
            this.Macros = new MacroRegistry().ListAllMacros("");

            // Sets up counters, macros, a first symbol, the Default and Blank legends and the
            // default health diagram, like the constructor's default block but without result
            // tables or the Display Legend property.
            Symbol s = this.AddSymbol(GUI.Elements.Symbol.SymbolShape.Circle);
            s.Name = "Holes and Circles";
            s.Color = this.DefaultShapeColor;
            this.SelectedSymbol = s;

            Legend l = this.AddLegend(RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("TubePro5TubeSection:Legend"), null);
            l.BaseProperties.CustomProperty("Data Source", true).Value = "[All on the page]";
            l.Name = "Default";

            l = this.AddLegend((Legend)null, true);
            l.Name = "Blank";
            l.BaseItems = new List<Legend.BaseItem>();
            l.BaseProperties.CustomProperty("Data Source", true).Value = "[All on the page]";

            HealthDiagram d = AddHealthDiagram();
            d.Name = "Plugged Tube Ratio Diagram";
        }

        public void ResetLegends()
        {
            try
            {
                // The cached classifying clone is not in Legends, so its counts are reset
                // separately before those of every listed legend.
                if (this._classifyingLegend != null)
                {
                    this._classifyingLegend.ResetCounts();
                }
                foreach (Legend l in this.Legends)
                {
                    l.ResetCounts();
                }
            }
            catch { }
        }

        public Legend ClassifyingLegend
        {
            get
            {
                // Lazily builds and caches a clone: first from the legend named in Display Legend,
                // otherwise from the first legend that classifies and belongs to the active
                // inspection. The clone's name gets the classify_ prefix so Legend can find it,
                // and the cached object is never one of the Legends entries. Returns null when
                // nothing qualifies or cloning fails.
                try
                {
                    if (this._classifyingLegend != null)
                    {
                        return this._classifyingLegend;
                    }

                    if (this.BaseProperties.CustomPropertyExists("Display Legend") &&
                        this.Legend(this.BaseProperties.CustomProperty("Display Legend", true).Value) != null)
                    {
                        this._classifyingLegend = this.CloneLegend(this.Legend(this.BaseProperties.CustomProperty("Display Legend", true).Value));
                        this._classifyingLegend.Name = "classify_" + this._classifyingLegend.Name;
                        return this._classifyingLegend;
                    }

                    foreach (Legend l in this.Legends)
                    {
                        if (!l.IsNonClassifying && l.InspectionIndex == this.Layout.ActiveInspectionIndex)
                        {
                            this._classifyingLegend = this.CloneLegend(l);
                            this._classifyingLegend.Name = "classify_" + this._classifyingLegend.Name;
                            return this._classifyingLegend;
                        }
                    }
                    return null;
                }
                catch
                {
                    return null;
                }
            }

            set
            {
                try
                {
                    // Caches a new clone of value under the classify_ prefix, records value's name
                    // in Display Legend and marks the project's contents changed.
                    this._classifyingLegend = this.CloneLegend(value);
                    this._classifyingLegend.Name = "classify_" + this._classifyingLegend.Name;
                    this.BaseProperties.CustomProperty("Display Legend", true).Value = value.Name;
                    this.ContentsChanged = true;
                }
                catch
                {
                }
            }
        }

        private Legend _classifyingLegend = null;


        public override bool ContentsChanged
        {
            // Passes straight through to the base implementation.
            get
            {
                return base.ContentsChanged;
            }
            set
            {
                base.ContentsChanged = value;
            }
        }

        public Legend CloneLegend(Legend lorig)
        {
            // version of legend.Clone that works
            try
            {
                // Copies by writing the legend to a temporary .leg file and reading it into a new
                // legend bound to this project, then deleting that file; null on failure.
                Legend l1 = new Legend(this);
                string tempFile = Path.GetTempFileName() + ".leg";

                lorig.WriteToFile(tempFile);
                l1.ReadFromFile(tempFile);
                try { File.Delete(tempFile); }
                catch { }

                return l1;
            }
            catch
            {
                return null;
            }
        }

        public Legend CloneLegend(Legend lorig, Legend lcopy)
        {
            // version of legend.Clone that works
            try
            {
                // Same round trip as above, but reads into the given legend and returns it.
                string tempFile = Path.GetTempFileName() + ".leg";

                lorig.WriteToFile(tempFile);
                lcopy.ReadFromFile(tempFile);
                try { File.Delete(tempFile); }
                catch { }

                return lcopy;
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// One entry of a PDF page order: the page's name, its position and whether it is ticked.
        /// </summary>
        public class PdfPageOrderItem
        {
            public string Name;
            public int Index;
            public bool Checked;
        }

        public class PdfOrderPageList
        {
            public List<PdfPageOrderItem> Pages = new List<PdfPageOrderItem>();
        }

        /// <summary>
        /// Two lists by default, addressed by idxType; written and read as a count of lists, each
        /// with its items.
        /// </summary>
        public List<PdfOrderPageList> PdfOrderPages = new List<PdfOrderPageList>();

        public void SetPdfPageOrder(int idxType, string name, int index, bool isChecked)
        {
            try
            {
                // Appends even when the name is already present, and GetPdfPageOrder returns the
                // first match, so earlier entries win. An idxType out of range is ignored.
                var p = new PdfPageOrderItem();
                p.Name = name;
                p.Checked = isChecked;
                p.Index = index;

                this.PdfOrderPages[idxType].Pages.Add(p);
            }
            catch
            {
            }
        }

        public PdfPageOrderItem GetPdfPageOrder(int idxType, string name)
        {
            try
            {
                // Exact name match within the chosen list; null when none matches or idxType is
                // out of range.
                foreach (var x in this.PdfOrderPages[idxType].Pages)
                {
                    if (x.Name == name)
                    {
                        return x;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        public void ResetPdfPageOrder(int index)
        {
            try
            {
                // Replaces that list's pages with an empty list; an index out of range is ignored.
                this.PdfOrderPages[index].Pages = new List<PdfPageOrderItem>();
            }
            catch
            {
            }
        }

        /// <summary>
        /// convienience function to lower file sizes when writing this project frequently to a screen during updates
        /// </summary>
        public void ClearRenderStates()
        {
            try
            {
                // Empties the first snapshot's render states of each 3D view; WriteToFile writes
                // those states for every view, so the saved file shrinks.
                foreach (var model3d in this.ModelView3Ds)
                {
                    ((ModelView3D)model3d).Snapshots[0].RenderStates = new List<ModelView3D.RenderState>();
                }
            }
            catch
            {
            }
        }

    }
}
