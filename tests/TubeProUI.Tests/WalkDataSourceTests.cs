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
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string structureFile = RenredorClassesJobsTests.writeStructure(dir);
                File.WriteAllText(Path.Combine(dir, "a.csv"), "Row,Code\n1,PLG\n");
                var project = new TubeProUI.Project(false, true);
                Globals.Project = project;
                DataSource ds = project.AddDataSource();
                ds.LoadDataFromFile(Path.Combine(dir, "a.csv"), structureFile, DataSource.DataImportActionEnum.Replace);
                // The editor makes the views the first time it shows the source.
                ds.InitGridViews();

                var copy = Assert.IsType<DataSource>(project.Duplicate(ds));

                Assert.NotEqual(ds.Name, copy.Name);
                Assert.Equal("PLG", copy.dataTable.Rows[0]["Code"]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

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
                using (frmMain main = new frmMain())
                {
                    DataSource ds = loadCsv(dir, "Row,Code\n1,PLG\n2,OK\n");
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
                        whenShown(f => f is RENREDOR.Forms.Editors.frmAddCounter, f =>
                        {
                            field<TextBox>(f, "txtName").Text = "Plugged";
                            ((Button)f.AcceptButton).PerformClick();
                        });
                        field<ToolStripItem>(editor, "newCounterToolStripMenuItem").PerformClick();
                        editor.Close();
                    });
                    main.EditDataSource(ds, true);
                    main.Calculate(false, true, true, "Calculated");

                    Assert.Equal(ds.dataStructure.Name, Globals.Project.Counters.Single(c => c.Name == "Plugged").dataStructureName);
                    Assert.Equal("2", ds.GetCounterValue("Plugged"));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // The editor's Insert Column with a Formula column, then Edit > Calculate: the section's
        // rows hold the formula's result.
        [Fact]
        public void InsertedFormulaColumnIsCalculatedOnSectionData()
        {
            using (frmMain main = mainWithGrid())
            {
                DataSource ds = Globals.Project.Layout.Sections[0].DataSource;
                System.Data.DataRow row = ds.dataTable.Rows.Add();
                row["Percent"] = 20;
                // The section's grid, bound as the editor binds the project's sources.
                ds.RenderControl.DataSource = ds.dataTable;
                ds.RenderControl.MainView = ds.GridViews[0];
                whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                {
                    whenShown(f => f is RENREDOR.Forms.DataSources.frmCustomProperty, f =>
                    {
                        field<TextBox>(f, "txtName").Text = "Depth";
                        field<ComboBox>(f, "cboType").SelectedItem = "Formula";
                        field<TextBox>(f, "txtValue").Text = "=[Percent]";
                        ((Button)f.AcceptButton).PerformClick();
                    });
                    // The new column goes after the column clicked.
                    ds.GridViews[0].FocusedColumn = ds.GridViews[0].Columns.ColumnByFieldName("Percent");
                    ribbon(editor, "Insert");
                    editor.Close();
                });
                main.EditDataSource(ds, true);
                main.Calculate(false, true, true, "Calculated");

                Assert.Equal("20", row["Depth"].ToString());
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
                    DataSource ds = loadCsv(dir, "Row,Code\n1,PLG\n1,PLG\n2,OK\n1,PLG\n2,OK\n");
                    whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
                    {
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
    }
}
