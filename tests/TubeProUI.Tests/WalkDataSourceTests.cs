using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using Xunit;

namespace TubeProUI.Tests
{
    public class WalkDataSourceTests
    {
        // The editor's Import > Add & Append File: the chosen file's rows join the source's rows
        // (Import File replaces them, as ImportIntoAnExistingSourceReadsTheChosenFile tests).
        [Fact]
        public void AppendedTextImportKeepsTheSourcesRows()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string structureFile = Path.Combine(dir, "structure.txt");
                var istruc = new ImportStructure(false);
                istruc.BaseProperties.CustomProperty("Structure Type", true).Value = "TXT";
                istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value = ",";
                istruc.BaseProperties.CustomProperty("Data Start Row", true).Value = "1";
                istruc.dataProperties.AddCustomProperty("Row", GUI.CustomProperty.PropertyType.Number);
                istruc.dataProperties.AddCustomProperty("Tube", GUI.CustomProperty.PropertyType.Number);
                istruc.dataProperties.AddCustomProperty("Code", GUI.CustomProperty.PropertyType.Text);
                istruc.SaveStructureToFile(structureFile);
                File.WriteAllText(Path.Combine(dir, "a.csv"), "Row,Tube,Code\n2,1,PLG\n");
                File.WriteAllText(Path.Combine(dir, "b.csv"), "Row,Tube,Code\n1,3,OK\n");
                var ds = new DataSource(new TubeProUI.Project(true));
                ds.LoadDataFromFile(Path.Combine(dir, "a.csv"), structureFile, DataSource.DataImportActionEnum.Replace);

                var bt = new ImportStructure(structureFile);
                bt.BaseProperties.CustomProperty("Data Filename", true).Value = Path.Combine(dir, "b.csv");
                Assert.True(ds.ImportAndMergeDataFile(bt, DataSource.DataImportActionEnum.Append));

                Assert.Equal(new[] { "1|3|OK", "2|1|PLG" },
                    ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["Tube"] + "|" + r["Code"]).ToArray());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Duplicate (Project Contents, the data source editor): the copy holds the source's rows
        // under a new name.
        [Fact]
        public void DuplicatedDataSourceKeepsItsRows()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string structureFile = Path.Combine(dir, "structure.txt");
                var istruc = new ImportStructure(false);
                istruc.BaseProperties.CustomProperty("Structure Type", true).Value = "TXT";
                istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value = ",";
                istruc.BaseProperties.CustomProperty("Data Start Row", true).Value = "1";
                istruc.dataProperties.AddCustomProperty("Code", GUI.CustomProperty.PropertyType.Text);
                istruc.SaveStructureToFile(structureFile);
                File.WriteAllText(Path.Combine(dir, "a.csv"), "Code\nPLG\n");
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

        // The editor's Project Browser > New Counter: the counter named in the dialog joins the
        // project's counters.
        [Fact]
        public void NewCounterFromTheEditorJoinsTheProject()
        {
            using (frmMain main = new frmMain())
            {
                DataSource ds = Globals.Project.AddDataSource();
                EventHandler answer = null;
                answer = (s, e) =>
                {
                    var f = Application.OpenForms.OfType<RENREDOR.Forms.Editors.frmAddCounter>().FirstOrDefault(x => x.Visible);
                    if (f == null) return;
                    Application.Idle -= answer;
                    ((TextBox)typeof(RENREDOR.Forms.Editors.frmAddCounter).GetField("txtName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).Text = "Plugged";
                    ((Button)f.AcceptButton).PerformClick();
                };
                EventHandler click = null;
                click = (s, e) =>
                {
                    RENREDOR.Forms.Editors.frmDataSourceEditorMT editor = Globals.DataSourceEditor;
                    if (!editor.Visible) return;
                    Application.Idle -= click;
                    Application.Idle += answer;
                    ((ToolStripItem)editor.GetType().GetField("newCounterToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor)).PerformClick();
                    editor.Close();
                };
                Application.Idle += click;
                main.EditDataSource(ds, true);

                Assert.Contains(Globals.Project.Counters, c => c.Name == "Plugged");
            }
        }
    }
}
