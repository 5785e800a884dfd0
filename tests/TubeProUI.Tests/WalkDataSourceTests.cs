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
