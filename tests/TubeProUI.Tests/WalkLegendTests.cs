using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GUI;
using Microsoft.Win32;
using Xunit;
using static TubeProUI.Tests.Walk;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The project's legends walked from the main window: Edit > New Legend and the Legends tab's
    /// import, each dialog answered once it is shown.
    /// </summary>
    public class WalkLegendTests
    {
        [Fact]
        public void NewLegendIsListedOnTheLegendsTab()
        {
            using (frmMain main = new frmMain())
            {
                whenShown(f => f is RENREDOR.Forms.Editors.frmLegendEditor, f => field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick());
                menu(main, "&Edit", "New &Legend...");

                Forms.Backstage.LegendEditorControl editor = field<Forms.Backstage.LegendEditorControl>(main, "legendEditor");
                DevExpress.XtraEditors.ComboBoxEdit list = field<DevExpress.XtraEditors.ComboBoxEdit>(editor, "cmbLegends");
                Assert.Equal(Globals.Project.Legends.Select(l => l.Name), list.Properties.Items.Cast<object>().Select(x => x.ToString()));
                Assert.Equal(editor.Legend.Name, list.Text);
                Assert.Equal(3, Globals.Project.Legends.Count);
            }
        }

        /// <summary>
        /// The legend editor's add list: a counter unticked there leaves the legend's list, so OK
        /// keeps it out of the legend.
        /// </summary>
        [Fact]
        public void CounterUntickedInTheAddListLeavesTheLegend()
        {
            using (frmMain main = new frmMain())
            {
                Legend legend = Globals.Project.Legends.Cast<Legend>().First(l => l.Name == "Blank");
                legend.AddCounter(Globals.Project.AddCounter(new RENREDOR.Classes.Objects.Counter { Name = "PLUGGED", Conditions = "[Code] = 'PLG'" }), true);
                whenShown(f => f is RENREDOR.Forms.Editors.frmLegendEditor, f =>
                {
                    field<ListView>(f, "lvAdd").Items.Cast<ListViewItem>().Single(i => ((RENREDOR.Classes.Objects.BaseVariable)i.Tag).Name == "PLUGGED").Checked = false;
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                });

                Assert.True(main.EditLegend(legend));
                Assert.DoesNotContain(legend.BaseItems, i => i.Item.Name == "PLUGGED");
            }
        }

        /// <summary>
        /// A legend imported on the Legends tab is the one a new project starts its Default legend
        /// from.
        /// </summary>
        [Fact]
        public void ImportedLegendBecomesANewProjectsDefault()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".RMSLEG");
            try
            {
                using (frmMain main = new frmMain())
                {
                    Globals.Project.Legends.Cast<Legend>().First(l => l.Name == "Blank").WriteToFile(file);
                    whenShown(f => f.Text == "Open", f => pickFile(f, file));
                    // The tab's Import button (the main window is not shown, so its buttons take no clicks).
                    typeof(Forms.Backstage.LegendEditorControl).GetMethod("btnOpen_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(field<Forms.Backstage.LegendEditorControl>(main, "legendEditor"), new object[] { null, null });
                    main.NewProject();

                    Legend l = (Legend)Globals.Project.Legends[0];
                    Assert.Equal("Default", l.Name);
                    Assert.Equal(file, l.BaseProperties.CustomProperty("Filename").Value);
                }
            }
            finally
            {
                // The import keeps the file in the registry; later tests' projects start without it.
                Registry.CurrentUser.OpenSubKey(@"Software\TubePro", true)?.DeleteValue("TubePro5TubeSection:Legend", false);
                File.Delete(file);
            }
        }

        /// <summary>
        /// The Default legend's file can no longer be read (here it holds no legend): a new
        /// project still starts, with its Default legend.
        /// </summary>
        [Fact]
        public void NewProjectStartsWhenItsDefaultLegendFileIsUnreadable()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".RMSLEG");
            try
            {
                using (frmMain main = new frmMain())
                {
                    File.WriteAllText(file, "no legend");
                    RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("TubePro5TubeSection:Legend", file);
                    main.NewProject();

                    Assert.Equal(new[] { "Default", "Blank" }, Globals.Project.Legends.Select(l => l.Name));
                }
            }
            finally
            {
                Registry.CurrentUser.OpenSubKey(@"Software\TubePro", true)?.DeleteValue("TubePro5TubeSection:Legend", false);
                File.Delete(file);
            }
        }

        /// <summary>
        /// A file that is no legend, imported on the Legends tab: the import says it failed and
        /// leaves the project's legends as they were.
        /// </summary>
        [Fact]
        public void ImportOfAFileThatIsNoLegendAddsNoLegend()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".RMSLEG");
            try
            {
                using (frmMain main = new frmMain())
                {
                    File.WriteAllText(file, "no legend");
                    string[] names = Globals.Project.Legends.Select(l => l.Name).ToArray();
                    bool told = false;
                    whenShown(f => f.Text == "Open", f =>
                    {
                        whenShown(m => m.Text == "Import Failed", m => { told = true; m.Close(); });
                        pickFile(f, file);
                    });
                    Forms.Backstage.LegendEditorControl editor = field<Forms.Backstage.LegendEditorControl>(main, "legendEditor");
                    typeof(Forms.Backstage.LegendEditorControl).GetMethod("btnOpen_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { null, null });

                    Assert.True(told);
                    Assert.Equal(names, Globals.Project.Legends.Select(l => l.Name));
                    Assert.Equal(names, field<DevExpress.XtraEditors.ComboBoxEdit>(editor, "cmbLegends").Properties.Items.Cast<object>().Select(x => x.ToString()));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A legend's inspected length is the tubes it counts times the tube length, in miles for
        /// a layout in inches: a tube with a finding the legend does not count is left out.
        /// </summary>
        [Fact]
        public void LegendLengthInspectedIsItsOwnTubesInMiles()
        {
            using (frmMain main = mainWithGrid())
            {
                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections[0];
                section.TubeLength = 63360;
                foreach (object[] finding in new[] { new object[] { 1, 1, "PLG" }, new object[] { 1, 2, "PLG" }, new object[] { 2, 3, "DNT" } })
                {
                    System.Data.DataRow row = section.DataSource.dataTable.NewRow();
                    row["Row"] = finding[0];
                    row["Tube"] = finding[1];
                    row["Code"] = finding[2];
                    section.DataSource.dataTable.Rows.Add(row);
                }
                Legend legend = Globals.Project.AddLegend((Legend)null, false);
                legend.AddCounter(new RENREDOR.Classes.Objects.Counter { Name = "PLUGGED", Conditions = "[Code] = 'PLG'" }, true);
                legend.Calculate(section.GetAllTubes());

                Assert.Equal("2.0", legend.GetTubeCounterValue("LEGEND_LENGTH_INSPECTED"));
            }
        }
    }
}
