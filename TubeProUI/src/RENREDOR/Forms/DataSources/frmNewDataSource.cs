/*
 * Dialog that adds one or more data sources to Globals.Project, chosen by tile type. On load it
 * adds the registered import structures and the project's shared tables to the designer's fixed
 * tiles. btnOK_Click, which also handles a double-click on the list, dispatches on the selected
 * item's Tag string to one helper per source kind. Each helper creates its sources in the project
 * and appends the kept ones to DataSources. It may also set showEditorAfterDisplay, and the caller
 * reads both fields together with dataTypeName after the dialog closes.
 */
using System;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using System.Drawing.Imaging;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlClient;
using DevExpress.Spreadsheet;
using RENREDOR.Classes.Objects.StructureHandling;
using GUI;
using RENREDOR.Forms.DataSources.SharedData;
using TubeProUI;
using TubeProForms;

namespace RENREDOR.Forms.DataSources
{
    public partial class frmNewDataSource : DevExpress.XtraEditors.XtraForm
    {
        private IO IO = new GUI.IO();
        /// <summary>
        /// Only NewProjectDataSource, both NewSharedDataSource overloads and
        /// NewSpreadsheetDataSource set this to true, and only after they succeed.
        /// </summary>
        public bool showEditorAfterDisplay = false;
        /// <summary>
        /// Every source kept during this dialog run is appended here after it has already been
        /// added to Globals.Project. NewDatabaseDataSource relies on this list to roll back its own
        /// additions; the DATASET path adds nothing to it.
        /// </summary>
        public List<DataSource> DataSources = new List<DataSource>();
        /// <summary>
        /// Lower-case key for the chosen tile, set before its helper runs, so it holds a value even
        /// when the helper fails or is cancelled. For an unrecognised Tag it holds the raw Tag
        /// text.
        /// </summary>
        public string dataTypeName = "";

        public frmNewDataSource()
        {
            InitializeComponent();         
        }

        /// <summary>
        /// Both lists share one try, so a failure while loading structures also skips the shared
        /// list.
        /// </summary>
        private void frmNewDataSource_ByType_Load(object sender, EventArgs e)
        {
            try
            {
                this.loadStructureList();
                this.loadSharedList();
            }
            catch { }
        }

        /// <summary>
        /// Clears the lvgTemplates group, then adds one item per registered DataSource template,
        /// with name and filename as subitems. Any exception ends the fill silently.
        /// </summary>
        private void loadTemplateList()
        {
            try
            {
                TemplateRegistry treg = new TemplateRegistry();
                List<TemplateRegistry.RegTemplateEntry> l = new List<TemplateRegistry.RegTemplateEntry>();
                l = treg.ListAllTemplates(TemplateRegistry.TemplateTypes.DataSource);
                lv.Groups["lvgTemplates"].Items.Clear();
                foreach (TemplateRegistry.RegTemplateEntry rte in l)
                {
                    ListViewItem lit = new ListViewItem(new string[] { rte.Name, rte.Filename }, "Template", lv.Groups["lvgTemplates"]);
                    lv.Items.Add(lit);
                }
            }
            catch { }
        }

        /// <summary>
        /// Tags come from the designer (DATABASE, DMS, RMSD, RMST, DATASET, XLS, EMPTY, FILE,
        /// SOCRATA, SHARED) and from the load methods (STRUCTURE, SHAREDDS). Only the first
        /// selected item is read.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With no selection, SelectedItems[0] throws instead of returning null, so the
                // catch absorbs it and this method sets no DialogResult.
                if (lv.SelectedItems[0] != null)
                {
                    if (lv.SelectedItems[0].Tag.ToString() == "DATABASE")
                    {
                        this.dataTypeName = "database";
                        this.NewDatabaseDataSource();
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "DMS")
                    {
                        this.dataTypeName = "dms";
                        this.OpenDMSTable();
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "RMSD")
                    {
                        this.dataTypeName = "rmsd";
                        this.OpenDataSourceFile(false);
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "RMST")
                    {
                        this.dataTypeName = "rmst";
                        this.OpenDataSourceFile(true);
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "DATASET")
                    {
                        this.dataTypeName = "dataset";
                        this.OpenDataSetFile();
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "XLS")
                    {
                        this.dataTypeName = "spreadsheet";
                        this.NewSpreadsheetDataSource();
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "Blank" || lv.SelectedItems[0].Tag.ToString() == "EMPTY")
                    {
                        this.dataTypeName = "empty";
                        this.NewProjectDataSource("", "Datasource");
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "FILE")
                    {
                        this.dataTypeName = "structure";
                        this.OpenProjectDataSource();
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "STRUCTURE")
                    {
                        this.dataTypeName = "structure";
                        // SubItems[1].Tag holds the structure filename set by loadStructureList,
                        // and Text is the display name. For example, a template named "Pipe"
                        // yields a source first named "Pipe#" plus its index.
                        this.NewProjectDataSource(lv.SelectedItems[0].SubItems[1].Tag.ToString(), lv.SelectedItems[0].Text);
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "PROJECT")
                    {
                        this.dataTypeName = "project";
                        this.NewProjectDataSource(lv.SelectedItems[0].SubItems[1].Tag.ToString(), lv.SelectedItems[0].Text);
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "SOCRATA")
                    {
                        // Only the type name is recorded; no source is created on this branch.
                        this.dataTypeName = "socrata";
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "SHARED")
                    {
                        this.dataTypeName = "shared";
                        this.NewSharedDataSource();
                    }
                    else if (lv.SelectedItems[0].Tag.ToString() == "SHAREDDS")
                    {
                        this.dataTypeName = "sharedds";                        
                        // SubItems[1].Tag is the shared table name stored by loadSharedList.
                        this.NewSharedDataSource(lv.SelectedItems[0].SubItems[1].Tag.ToString());
                    }
                    else
                    {
                        this.dataTypeName = lv.SelectedItems[0].Tag.ToString();
                    }
                    // Reached whenever the chosen helper returns normally, including when the user
                    // cancelled its inner dialog, since most helpers swallow their own errors.
                    // DataSources may therefore be empty even on OK. Only OpenDataSourceFile
                    // rethrows, which skips this line.
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch { }
        }

        /// <summary>
        /// Reads an .RMSDS file, or an .RMSDT template when loadTemplate is true, into a new
        /// project source. The source is registered before reading, so the catch removes it again
        /// unless it was already recorded, and then rethrows to btnOK_Click.
        /// </summary>
        private void OpenDataSourceFile(bool loadTemplate)
        {
            DataSource ds = null;
            try
            {
                if (!loadTemplate)
                {
                    this.cdlOpen.Filter = "RMS Data Source Files (*.RMSDS)|*.RMSDS";
                }
                else
                {
                    this.cdlOpen.Filter = "RMS Data Source Templates (*.RMSDT)|*.RMSDT";
                }
                this.cdlOpen.Title = "Open Data Source";
                DialogResult dr = cdlOpen.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    ds = Globals.Project.AddDataSource(null, true, true);
                    ds.ReadFromFile(cdlOpen.FileName, loadTemplate);                    
                    ds.SetupView();
                    
                    this.DataSources.Add(ds);
                }
            }
            catch
            {
                if (ds != null && !this.DataSources.Contains(ds))
                    Globals.Project.RemoveDataSource(ds);
                throw;
            }
        }

        /// <summary>
        /// Passes the chosen .DATASET file straight to the project, with the Yes/No answer deciding
        /// whether stored project properties are read too. Nothing is appended to DataSources, and
        /// any error is swallowed.
        /// </summary>
        private void OpenDataSetFile()
        {
            try
            {
                this.cdlOpen.Filter = "RMS Data Source File Set (*.DATASET)|*.DATASET";
                this.cdlOpen.FileName = "*.DATASET";
                this.cdlOpen.Title = "Open Data Set";
                DialogResult dr = cdlOpen.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    DialogResult ds = MessageBox.Show("Do you want to add any Project Properties stored in the data set?", "Read Properties?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (ds == DialogResult.Yes)
                    {
                        Globals.Project.ReadRMSDSFileSet(cdlOpen.FileName, true);
                    }
                    else
                    {
                        Globals.Project.ReadRMSDSFileSet(cdlOpen.FileName, false);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// One "Name (*.ext)|*.ext" pair is built per registered import structure and joined with
        /// "|". For example, entries A/csv and B/txt give "A (*.csv)|*.csv|B (*.txt)|*.txt". With
        /// no entries the filter is empty.
        /// </summary>
        private void OpenProjectDataSource()
        {
            try
            {
                TemplateRegistry tmpr = new TemplateRegistry();
                List<TemplateRegistry.RegTemplateEntry> l = tmpr.ListAllTemplates(TemplateRegistry.TemplateTypes.ImportStructure);
                this.cdlOpen.Filter = "";
                String filter = "";
                for (int i = 0; i < l.Count; i++)
                {
                    filter += l[i].Name + " (*." + l[i].FileExt + ")|*." + l[i].FileExt;
                    if (i < l.Count - 1)
                    {
                        filter += "|";
                    }
                }
                this.cdlOpen.Filter = filter;
                this.cdlOpen.Title = "Open Data Source";
                DialogResult dr = cdlOpen.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    DataSource ds = Globals.Project.AddDataSource(null, true, true);
                    // FilterIndex is 1-based, so FilterIndex - 1 selects the structure file
                    // registered for the filter the user picked.
                    ds.LoadDataFromFile(cdlOpen.FileName, l[cdlOpen.FilterIndex - 1].Filename, DataSource.DataImportActionEnum.Replace);
                    ds.SetupView();
                    this.DataSources.Add(ds);
                }
            }
            catch { }
        }

        /// <summary>
        /// Creates the source, names it name#Index and loads the structure file; the EMPTY tile
        /// passes "". The user then edits the name. Cancelling removes the source from
        /// Globals.Project.DataSources and leaves this form's list unchanged.
        /// </summary>
        private void NewProjectDataSource(String structureFilename, String name)
        {
            try
            {
                DataSource ds = Globals.Project.AddDataSource(null, true, true);
                ds.Name = name + "#" + ds.Index;
                ds.LoadDataStructureFromFile(structureFilename);

                InputBoxResult ibr = InputBox.Show("Data Source Name:", "New Data Source", ds.Name);
                if (ibr.ReturnCode == DialogResult.OK)
                {
                    ds.Name = ibr.Text;
                }
                else
                {
                    Globals.Project.DataSources.Remove(ds);
                    return;
                }

                this.showEditorAfterDisplay = true;
                ds.SetupView();
                this.DataSources.Add(ds);
            }
            catch { }
        }

        /// <summary>
        /// Lets the user pick a shared table, loads it into a new project source and marks it with
        /// the custom property Shared = "Yes". An empty DatasourceName keeps the name given by
        /// AddDataSource. A cancelled picker creates nothing.
        /// </summary>
        private void NewSharedDataSource()
        {
            try
            {
                frmSharedDataSource f = new frmSharedDataSource();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    DataSource ds = Globals.Project.AddDataSource(null, true, true);
                    if (f.DatasourceName != "")
                        ds.Name = f.DatasourceName;
                    Globals.Project.SharedData.LoadDataSourceFromShared(ds, f.TableName, false);
                    ds.BaseProperties.CustomProperty("Shared", true).Value = "Yes";
                    this.DataSources.Add(ds);
                    ds.SetupView();
                    this.showEditorAfterDisplay = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Same load and marking as the overload above, but for a table already chosen from the
        /// Shared group, with no picker and no rename.
        /// </summary>
        private void NewSharedDataSource(String tableName)
        {
            try
            {
                DataSource ds = Globals.Project.AddDataSource(null, true, true);
                Globals.Project.SharedData.LoadDataSourceFromShared(ds, tableName, false);
                ds.BaseProperties.CustomProperty("Shared", true).Value = "Yes";
                this.DataSources.Add(ds);
                ds.SetupView();
                this.showEditorAfterDisplay = true;
            }
            catch { }
        }

        /// <summary>
        /// After a file is chosen, frmImportXLSDS builds an ImportStructure from it. The new source
        /// loads from that structure and is renamed only if DSName is non-empty. The structure
        /// itself is saved as FileName + ".ISTPL", labelled "[XLS Import]" and registered.
        /// </summary>
        private void NewSpreadsheetDataSource()
        {
            try
            {
                TemplateRegistry tmpr = new TemplateRegistry();
                this.cdlOpen.Filter = "Excel Files (*.XL*;*.CSV)|*.XL*;*.CSV";
                this.cdlOpen.Title = "Import Excel File";
                DialogResult dr = cdlOpen.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    frmImportXLSDS frm = new frmImportXLSDS(cdlOpen.FileName);
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        ImportStructure istruc = frm.istruc;
                        if (istruc != null)
                        {
                            DataSource ds = Globals.Project.AddDataSource(null, true, true);
                            
                            ds.LoadDataFromImportStructure(istruc);
                            if (frm.DSName != "")
                                ds.BaseProperties.CustomProperties["NAME"].Value = frm.DSName;
                            // CustomProperty with true creates Filename if it is missing; the save
                            // call two lines below reads the same property back as its path.
                            istruc.TemplateProperties.CustomProperty("Filename", true).Value = frm.FileName + ".ISTPL";
                            istruc.TemplateProperties.CustomProperties["NAME"].Value = istruc.Name + " [XLS Import]";
                            istruc.SaveStructureToFile(istruc.TemplateProperties.CustomProperty("Filename", true).Value);
                            istruc.RegisterStructure();
                            ds.SetupView();
                            this.DataSources.Add(ds);
                            this.showEditorAfterDisplay = true;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// frm.tableName is split on ';' and empty segments are skipped. For example, "A;;B;"
        /// creates sources A and B, each named after its table. firstAdded records the list length
        /// on entry, so the catch can undo exactly this call's work. It first removes a half-loaded
        /// source not yet listed, then walks back from the end to firstAdded, removing each source
        /// from both the project and the list.
        /// </summary>
        private bool NewDatabaseDataSource()
        {
            int firstAdded = this.DataSources.Count;
            DataSource ds = null;
            try
            {
                frmDatabaseTableImport frm = new frmDatabaseTableImport();
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (String s in frm.tableName.Split(';'))
                    {
                        if (s != "")
                        {
                            ds = Globals.Project.AddDataSource(null, true, true);
                            ImportStructureHandling istrHandle = new ImportStructureHandling();
                            // A false return is turned into an exception so the rollback in the
                            // catch runs for every table added so far.
                            if (!ds.LoadDataFromDatabase(frm.ConnectionString, istrHandle.GetSelectionString(s, frm.selectString), s, frm.aliasColumns))
                                throw new InvalidOperationException("The table " + s + " could not be loaded.");

                            ds.Name = s;
                            ds.SetupView();
                            this.DataSources.Add(ds);
                        }
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                if (ds != null && !this.DataSources.Contains(ds))
                    Globals.Project.RemoveDataSource(ds);
                for (int i = this.DataSources.Count - 1; i >= firstAdded; i--)
                {
                    Globals.Project.RemoveDataSource(this.DataSources[i]);
                    this.DataSources.RemoveAt(i);
                }
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the Data Structures group. It starts with an Empty item tagged EMPTY, then adds
        /// one STRUCTURE item per registered import structure, storing its filename in
        /// SubItems[1].Tag for btnOK_Click.
        /// </summary>
        private void loadStructureList()
        {
            try
            {
                TemplateRegistry tmpr = new TemplateRegistry();
                lv.Groups["lvgNew"].Items.Clear();

                ListViewItem lit2;
                lit2 = new ListViewItem(new string[] { "Empty", "EMPTY" }, "Template", lv.Groups["lvgNew"]);
                lit2.Tag = "EMPTY";
                lit2.Text = "Empty";
                lv.Items.Add(lit2);

                List<TemplateRegistry.RegTemplateEntry> l = tmpr.ListAllTemplates(TemplateRegistry.TemplateTypes.ImportStructure);
                foreach (TemplateRegistry.RegTemplateEntry rte in l)
                {
                    ListViewItem lit = new ListViewItem(new string[] { rte.Name, rte.Filename }, "Template", lv.Groups["lvgNew"]);
                    lit.Tag = "STRUCTURE";
                    lit.SubItems[0].Tag = "STRUCTURE";
                    lit.SubItems[1].Tag = rte.Filename;
                    lv.Items.Add(lit);
                }
            }
            catch { }
        }

        /// <summary>
        /// One SHAREDDS item per table in the project's shared data, using the table name both as
        /// text and as SubItems[1].Tag.
        /// </summary>
        private void loadSharedList()
        {
            try
            {
                TemplateRegistry tmpr = new TemplateRegistry();
                lv.Groups["lvgShared"].Items.Clear();
                List<String> l = Globals.Project.SharedData.GetTableList();
                foreach (String s in l)
                {
                    ListViewItem lit = new ListViewItem(new string[] { s, s }, "flag", lv.Groups["lvgShared"]);
                    lit.Tag = "SHAREDDS";
                    lit.SubItems[0].Tag = "SHAREDDS";
                    lit.SubItems[1].Tag = s;
                    lv.Items.Add(lit);
                }
            }
            catch { }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void lv_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// frmLoadDMSTable supplies the connection and the selected tables. One open SqlConnection
        /// creates every table's source, and each source is also written to a local file. The
        /// connection string, server, database, user, password and AIM server name are then saved
        /// in the project's DMS properties and persisted. An exception at any step, including Open,
        /// skips those property writes, while sources added before the failure stay in DataSources.
        /// </summary>
        private void OpenDMSTable()
        {
            try
            {
                frmLoadDMSTable LoadTable = new frmLoadDMSTable();
                if (LoadTable.ShowDialog() == DialogResult.OK)
                {
                    using (SqlConnection connection = new SqlConnection(LoadTable.ConnectionStringBuilder.ToString()))
                    {
                        connection.Open();
                        if (connection.State == ConnectionState.Open)
                        {
                            foreach (var item in LoadTable.TableNames)
                            {
                                DataSource ds = Globals.Project.AddDataSource(connection, item);
                                ds.SetupView();
                                this.DataSources.Add(ds);
                                Globals.Project.WriteDmsTableToLocalFile(ds);
                            }
                        }
                    }

                    //store DMS into local Project Properties of that Project, cache it on project properties
                    Globals.Project.DmsProperties.CustomProperty("Connection String", true).Value = LoadTable.ConnectionStringBuilder.ConnectionString;
                    Globals.Project.DmsProperties.CustomProperty("Connection Server", true).Value = LoadTable.ConnectionStringBuilder.DataSource;
                    Globals.Project.DmsProperties.CustomProperty("Connection Database", true).Value = LoadTable.ConnectionStringBuilder.InitialCatalog;
                    Globals.Project.DmsProperties.CustomProperty("Connection User", true).Value = LoadTable.ConnectionStringBuilder.UserID;
                    Globals.Project.DmsProperties.CustomProperty("Connection Password", true).Value = LoadTable.ConnectionStringBuilder.Password;
                    Globals.Project.DmsProperties.CustomProperty("AIM Server Name", true).Value = LoadTable.AimName;
                    Globals.Project.StoreDmsProperties();
                }
            }
            catch
            {
            }
        }
    }
}
