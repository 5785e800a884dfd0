/*
 * Each test drives the program as a user would, through the Walk helpers, and most of the work
 * happens inside whenShown handlers. A handler is registered before the call that opens a form,
 * and it runs on Application.Idle once a matching form is visible. A nested handler is registered
 * before the command that opens the next dialog, and each handler closes or accepts its form so
 * the outer call can return. Tests that need files make a fresh temp folder, or a temp file, and
 * delete it in finally. Assertions then read Globals.Project or the data sources after the editor
 * has closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using Xunit;
using static TubeProUI.Tests.Walk;

namespace TubeProUI.Tests
{
    public class WalkDataSourceTests
    {
        // Duplicate (Project Contents, the data source editor): the copy holds the source's rows
        // under a new name.
        [Fact]
        public void DuplicatedDataSourceKeepsItsRows()
        {
            // A random name under the temp path is used as a folder name, so each run works in its
            // own empty folder; it is deleted with everything in it at the end.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // writeStructure writes a structure file into dir and returns its path, which
                // LoadDataFromFile needs to read the CSV's Row and Code fields.
                string structureFile = RenredorClassesJobsTests.writeStructure(dir);
                File.WriteAllText(Path.Combine(dir, "a.csv"), "Row,Code\n1,PLG\n");
                var project = new TubeProUI.Project(false, true);
                // This test builds its own project instead of opening frmMain, and it sets that
                // project as the global one, so Globals.Project and the local variable are the
                // same object.
                Globals.Project = project;
                DataSource ds = project.AddDataSource();
                // With Replace, the table holds just the CSV's one row, whose Code is PLG.
                ds.LoadDataFromFile(Path.Combine(dir, "a.csv"), structureFile, DataSource.DataImportActionEnum.Replace);
                // The editor makes the views the first time it shows the source.
                ds.InitGridViews();

                // Assert.IsType fails if Duplicate returns null or any other type, and otherwise
                // returns the copy already cast to DataSource.
                var copy = Assert.IsType<DataSource>(project.Duplicate(ds));

                Assert.NotEqual(ds.Name, copy.Name);
                // Rows[0] exists only if the rows were copied, so an empty copy fails here with an
                // exception rather than a mismatch.
                Assert.Equal("PLG", copy.dataTable.Rows[0]["Code"]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Writes csv to a.csv in dir, adds a new source to Globals.Project and fills it from that
        /// file with a freshly written structure. Globals.Project must already be set, so callers
        /// create frmMain first. A second call in the same folder would overwrite a.csv.
        /// </summary>
        private static DataSource loadCsv(string dir, string csv)
        {
            File.WriteAllText(Path.Combine(dir, "a.csv"), csv);
            DataSource ds = Globals.Project.AddDataSource();
            ds.LoadDataFromFile(Path.Combine(dir, "a.csv"), RenredorClassesJobsTests.writeStructure(dir), DataSource.DataImportActionEnum.Replace);
            return ds;
        }

        // The editor's Project Browser > New Counter: the counter named in the dialog joins the
        // project's counters on the source's structure, so Edit > Calculate counts its rows.
        [Fact]
        public void NewCounterFromTheEditorCountsTheSourcesRows()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                // frmMain is created before loadCsv because loadCsv adds its source to
                // Globals.Project.
                using (frmMain main = new frmMain())
                {
                    DataSource ds = loadCsv(dir, "Row,Code\n1,PLG\n2,OK\n");
                    // Registered before EditDataSource opens the editor; the handler drives the
                    // editor and closes it, and only then does EditDataSource return.
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
                        // Registered before the menu click below, because that click opens the Add
                        // Counter dialog and this handler has to answer it.
                        whenShown(f => f is RENREDOR.Forms.Editors.frmAddCounter, f =>
                        {
                            // field reads a private instance field by reflection, so the name must
                            // match exactly; otherwise GetField returns null and the test throws.
                            field<TextBox>(f, "txtName").Text = "Plugged";
                            ((Button)f.AcceptButton).PerformClick();
                        });
                        // The editor is closed only after this click returns, so the counter
                        // dialog has been accepted by then.
                        field<ToolStripItem>(editor, "newCounterToolStripMenuItem").PerformClick();
                        editor.Close();
                    });
                    main.EditDataSource(ds, true);
                    // Calculate runs after the editor has closed, so the counter it evaluates is
                    // the one the dialog added.
                    main.Calculate(false, true, true, "Calculated");

                    // Single throws unless exactly one counter is named Plugged, so a duplicate
                    // counter also fails the test.
                    Assert.Equal(ds.dataStructure.Name, Globals.Project.Counters.Single(c => c.Name == "Plugged").dataStructureName);
                    // The CSV has two rows and the expected count is 2, as a string, because
                    // GetCounterValue is compared as text.
                    Assert.Equal("2", ds.GetCounterValue("Plugged"));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Edit > Section Data shows the active section's rows in the editor: a number and a code
        // typed into a row reach the section's data, Insert Column adds a Formula column after
        // the cell clicked, and Edit > Calculate fills it.
        [Fact]
        public void InsertedFormulaColumnIsCalculatedOnSectionData()
        {
            using (frmMain main = mainWithGrid())
            {
                // The project's own source is listed first; the section's page is the one shown.
                Globals.Project.AddDataSource();
                // An empty row is added straight to the section's table, and only Nominal Wall is
                // set here; Percent and Code come from the editor below.
                System.Data.DataRow row = Globals.Project.Layout.Sections[0].DataSource.dataTable.Rows.Add();
                row["Nominal Wall"] = 0.28;
                whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                {
                    whenShown(f => f is RENREDOR.Forms.DataSources.frmCustomProperty, f =>
                    {
                        field<TextBox>(f, "txtName").Text = "Depth";
                        field<ComboBox>(f, "cboType").SelectedItem = "Formula";
                        field<TextBox>(f, "txtValue").Text = "=[Nominal Wall]*[Percent]/100";
                        ((Button)f.AcceptButton).PerformClick();
                    });
                    // The grid is taken as the first control of the selected tab page of the
                    // editor's private tbMain.
                    DataGridView grid = (DataGridView)field<TabControl>(editor, "tbMain").SelectedTab.Controls[0];
                    // Cells are matched by DataPropertyName, which is the table's column name;
                    // Single throws if no cell, or more than one, is bound to that name.
                    Func<string, DataGridViewCell> cell = name => grid.Rows[0].Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == name);
                    grid.CurrentCell = cell("Percent");
                    // BeginEdit shows the editing control so the text can be typed into it; moving
                    // CurrentCell on the next lines ends that edit and commits 55.
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "55";
                    grid.CurrentCell = cell("Code");
                    // The Code cell is edited through a DevExpress ButtonEdit placed on the grid,
                    // and only the visible one belongs to the current cell.
                    grid.Controls.OfType<DevExpress.XtraEditors.ButtonEdit>().Single(c => c.Visible).Text = "PLG";
                    // Percent is made current again so that Insert places the new column after it.
                    grid.CurrentCell = cell("Percent");
                    // Insert opens the custom property dialog, which the handler registered above
                    // answers.
                    ribbon(editor, "Insert");
                    editor.Close();
                });
                // Section Data opens the editor on the section's page; both menu commands run one
                // after the other once the editor has closed.
                menu(main, "&Edit", "S&ection Data...");
                menu(main, "&Edit", "&Calculate");

                Assert.Equal("PLG", row["Code"]);
                // Worked through: 0.28 × 55 / 100 = 0.154. It is compared as a string so the test
                // does not depend on the column's numeric type.
                Assert.Equal("0.154", row["Depth"].ToString());
            }
        }

        // Edit > Calculate works out a formula column that joins a text column and a string
        // literal.
        [Fact]
        public void FormulaColumnWithAStringLiteralIsCalculated()
        {
            using (frmMain main = mainWithGrid())
            {
                DataSource ds = Globals.Project.Layout.Sections[0].DataSource;
                // Inserting at Columns.Count appends the column at the end; & in the formula joins
                // text, so PLG becomes "PLG mm".
                ds.InsertColumn("Label", ds.dataTable.Columns.Count, GUI.CustomProperty.PropertyType.Formula).Formula = "=[Code] & \" mm\"";
                System.Data.DataRow row = ds.dataTable.Rows.Add();
                row["Code"] = "PLG";
                menu(main, "&Edit", "&Calculate");

                Assert.Equal("PLG mm", row["Label"]);
            }
        }

        // Insert Column on a project's source: the grid is bound again with the new column and
        // still shows the source's rows.
        [Fact]
        public void InsertedColumnKeepsTheRowsShown()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                using (frmMain main = new frmMain())
                {
                    DataSource ds = loadCsv(dir, "Row,Code\n1,PLG\n2,OK\n");
                    // Set inside the handler, so it stays 0 if the editor never opened.
                    int rowsShown = 0;
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
                        whenShown(f => f is RENREDOR.Forms.DataSources.frmCustomProperty, f =>
                        {
                            field<TextBox>(f, "txtName").Text = "Depth";
                            field<ComboBox>(f, "cboType").SelectedItem = "Number";
                            ((Button)f.AcceptButton).PerformClick();
                        });
                        DataGridView grid = (DataGridView)field<TabControl>(editor, "tbMain").SelectedTab.Controls[0];
                        // A current cell is set so that Insert has a position to insert the column
                        // at.
                        grid.CurrentCell = grid.Rows[0].Cells[0];
                        ribbon(editor, "Insert");
                        // Counted after Insert has rebound the grid and before the editor closes.
                        rowsShown = grid.Rows.Count;
                        editor.Close();
                    });
                    main.EditDataSource(ds, true);

                    // 2 is the number of data rows in the CSV.
                    Assert.Equal(2, rowsShown);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // The editor's Rows > Remove Duplicates, with the Find Duplicates dialog's columns: each
        // set of equal rows keeps its first row.
        [Fact]
        public void RemoveDuplicatesKeepsOneRowOfEach()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                using (frmMain main = new frmMain())
                {
                    // Five rows: PLG three times and OK twice. Keeping the first of each leaves
                    // PLG then OK, in order of first appearance.
                    DataSource ds = loadCsv(dir, "Row,Code\n1,PLG\n1,PLG\n2,OK\n1,PLG\n2,OK\n");
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
                        // The Find Duplicates dialog is accepted with its columns as shown,
                        // without any change.
                        whenShown(f => f is RENREDOR.Forms.Editors.DataSourceEdit.frmFindDuplicates, f => ((Button)f.AcceptButton).PerformClick());
                        ribbon(editor, "Remove Duplicates");
                        editor.Close();
                    });
                    main.EditDataSource(ds, true);

                    Assert.Equal(new[] { "PLG", "OK" }, ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Code"].ToString()));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // The editor's Load, given a file that holds no data source: the project keeps the data
        // sources it had, and once saved it opens again.
        [Fact]
        public void LoadOfAFileThatIsNoDataSourceAddsNone()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                using (frmMain main = new frmMain())
                {
                    DataSource ds = loadCsv(dir, "Row,Code\n1,PLG\n");
                    // The file has the data source extension, but its content is plain text that
                    // holds no data source.
                    string file = Path.Combine(dir, "b.RMSDS");
                    File.WriteAllText(file, "no data source");
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
                        // pickFile first opens the test's own folder and then types the file, so
                        // the dialog's start folder does not matter.
                        whenShown(f => f.Text == "Open Data Source", f => pickFile(f, file));
                        ribbon(editor, "Load");
                        editor.Close();
                    });
                    main.EditDataSource(ds, true);

                    // Assert.Equal compares the items of the sequences, so this fails if Load
                    // added a source or removed ds.
                    Assert.Equal(new[] { ds }, Globals.Project.DataSources);
                    Globals.Project.WriteToFile(Path.Combine(dir, "p.T6PRJ"));
                    Assert.Null(new Project(true).ReadFromFile(Path.Combine(dir, "p.T6PRJ"), false));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Import & Append > File on a source of the Outside type, a file picked: there is no
        // import structure to read it with, and the user is told the import failed.
        [Fact]
        public void FileImportThatFailsIsReported()
        {
            // GetTempFileName creates an empty file, so the picked file exists but holds nothing
            // to import.
            string file = Path.GetTempFileName();
            try
            {
                using (frmMain main = new frmMain())
                {
                    DataSource ds = Globals.Project.AddDataSource();
                    ds.DataSourceType = DataSource.DataSourceTypeConstants.Outside;
                    bool reported = false;
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
                        whenShown(f => f.Text == "Import Data - Add & Append", f =>
                        {
                            // Registered inside the import dialog's handler, before pickFile
                            // presses Open, because the failure message appears only after the
                            // file is picked.
                            whenShown(m => m.Text == "Import Data", m =>
                            {
                                reported = true;
                                // The first button is pressed, whatever its label, just to close
                                // the message.
                                m.Controls.OfType<Button>().First().PerformClick();
                            });
                            pickFile(f, file);
                        });
                        // A DevExpress bar item is clicked through its first link, which is how
                        // the ribbon button is pressed here.
                        field<DevExpress.XtraBars.BarButtonItem>(editor, "btnDataSourceImportAddFile").Links.First().PerformClick();
                        editor.Close();
                    });
                    main.EditDataSource(ds, true);

                    Assert.True(reported);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        // The editor's Paste on a picture field while the clipboard holds text: nothing is pasted
        // and the field keeps its picture.
        [Fact]
        public void PasteWithNoPictureKeepsThePicture()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                using (frmMain main = new frmMain())
                {
                    DataSource ds = loadCsv(dir, "Row,Code\n1,PLG\n");
                    ds.InsertColumn("Photo", ds.dataTable.Columns.Count, GUI.CustomProperty.PropertyType.Image);
                    // A 4 by 4 bitmap turned into bytes; the same array is compared with the
                    // field's value after the paste.
                    byte[] picture = RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(new System.Drawing.Bitmap(4, 4));
                    ds.dataTable.Rows[0]["Photo"] = picture;
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
                        DataGridView grid = (DataGridView)field<TabControl>(editor, "tbMain").SelectedTab.Controls[0];
                        grid.CurrentCell = grid.Rows[0].Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "Photo");
                        // Editing is begun on the picture cell so that Paste acts on that field
                        // while the clipboard holds only text.
                        grid.BeginEdit(true);
                        Clipboard.SetText("PLG");
                        field<DevExpress.XtraBars.BarButtonItem>(editor, "btnPaste").Links.First().PerformClick();
                        editor.Close();
                    });
                    main.EditDataSource(ds, true);

                    // xUnit compares byte arrays element by element, so any change to the stored
                    // picture fails the test.
                    Assert.Equal(picture, ds.dataTable.Rows[0]["Photo"]);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // The editor's Export as CSV into a folder that is not there: the user is told the data
        // was not written.
        [Fact]
        public void ExportThatFailsIsReported()
        {
            // Only the file name is random; its folder is never created, so the save cannot
            // succeed.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "a.CSV");
            using (frmMain main = new frmMain())
            {
                string told = null;
                whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                {
                    whenShown(d => d.Text == "Save Data Source File", d =>
                    {
                        whenShown(m => m.GetType().Name == "MessageBoxForm", m => { told = m.Text; m.Close(); });
                        d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = 7;
                        d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        d.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    });
                    ribbon(editor, "Export");
                    editor.Close();
                });
                main.EditDataSource(Globals.Project.AddDataSource(), true);

                // The caption of the message box that was shown is compared, and it is null if no
                // message box appeared.
                Assert.Equal("Export", told);
            }
        }

        // The editor's field tree: a project variable picked, then Delete report field answered
        // Yes, takes the variable out of the project.
        [Fact]
        public void DeletedReportFieldLeavesTheProject()
        {
            using (frmMain main = new frmMain())
            {
                // Plant is added as a text property of the project before the editor opens, so it
                // can be found in the field tree.
                Globals.Project.BaseProperties.AddCustomProperty("Plant", GUI.CustomProperty.PropertyType.Text);
                whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                {
                    // Closing the Macro Manager lists the project's fields in the tree.
                    whenShown(f => f is RENREDOR.Forms.Editors.frmMacroManager, f => f.Close());
                    ribbon(editor, "Macro Manager");
                    TreeView tree = ((RENREDOR.Forms.Editors.frmDataSourceEditorMT)editor).tvFields;
                    // The first root's children and their children are searched, two levels deep;
                    // First throws if no node's tag is the Plant property.
                    tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>()))
                        .First(n => n.Tag is GUI.CustomProperty c && c.Name == "Plant");
                    // "&" is removed before the text is compared, because a button caption may
                    // carry a mnemonic marker.
                    whenShown(m => m.Text == "Remove?", m => m.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick());
                    field<ToolStripButton>(editor, "tsbMacroDelete").PerformClick();
                    editor.Close();
                });
                main.EditDataSource(Globals.Project.AddDataSource(), true);

                Assert.DoesNotContain("Plant", Globals.Project.BaseProperties.CustomProperties.Values.Select(c => c.Name));
            }
        }

        // The editor's Search dialog given a first column to search once its list is filled:
        // that column alone is searched.
        [Fact]
        public void SearchInitialColumnNarrowsTheSearch()
        {
            using (frmMain main = mainWithGrid())
            using (var search = new RENREDOR.Forms.DataSources.frmSearch())
            {
                // Initialize fills the column list from the section's source, and InitialColumn is
                // called after it.
                search.Initialize(Globals.Project.Layout.Sections[0].DataSource);
                search.InitialColumn("Code");

                Assert.Equal(new[] { "Code" }, search.IncludedColumns);
            }
        }

        // Edit > Search and Replace on the source open in the editor, All Columns: Replace Next,
        // clicked until nothing is left to find, replaces every match, the first row's included.
        [Fact]
        public void ReplaceNextReplacesEveryMatch()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                using (frmMain main = new frmMain())
                {
                    DataSource ds = loadCsv(dir, "Row,Code\n1,PLG\n2,OK\n3,PLG\n");
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
                        whenShown(f => f is DataSources.Forms.DataReportEditor.frmGcSearchReplace, f =>
                        {
                            field<DevExpress.XtraEditors.ComboBoxEdit>(f, "cmbFind").Text = "PLG";
                            field<DevExpress.XtraEditors.ComboBoxEdit>(f, "cmbReplace").Text = "OK";
                            // Worked through: rows 1 and 3 hold PLG, so two clicks replace them
                            // and the third click finds nothing left to replace.
                            for (int i = 0; i < 3; i++)
                                field<DevExpress.XtraEditors.SimpleButton>(f, "btnReplaceNext").PerformClick();
                            f.Close();
                        });
                        // The main window's menu is used while the editor is open, and the Search
                        // and Replace handler above answers the dialog that appears.
                        menu(main, "&Edit", "&Search and Replace...");
                        editor.Close();
                    });
                    main.EditDataSource(ds, true);

                    // All three rows read OK, so the first row's match was replaced too.
                    Assert.Equal(new[] { "OK", "OK", "OK" }, ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Code"].ToString()));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
