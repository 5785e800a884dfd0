using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace TubeProUI.Tests
{
    public class WalkDataReportTests
    {
        private static void whenShown(Func<Form, bool> which, Action<Form> answer)
        {
            EventHandler h = null;
            h = (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && which(x));
                if (f == null) return;
                Application.Idle -= h;
                answer(f);
            };
            Application.Idle += h;
        }

        /// <summary>
        /// With no report layout stored in the registry, a new project's section data report
        /// prints the inspection columns of the default layout shipped with the program.
        /// </summary>
        [Fact]
        public void NewSectionDataReportPrintsTheInspectionColumns()
        {
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                DevExpress.XtraGrid.Views.Grid.GridView report = Globals.Project.Layout.Sections[0].DataSource.GridViews[1];

                Assert.Equal("", RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("TubePro5TubeSection2:TubeInspectionReport56"));
                Assert.Equal(new[] { "Entry", "Section", "Row", "Tube", "Percent", "Code" },
                    report.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Take(6).Select(c => c.FieldName));
                Assert.DoesNotContain(report.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>(), c => c.Visible && (c.FieldName == "Offset Y pos" || c.FieldName == "IsMaxDefect"));
            }
        }

        /// <summary>
        /// Edit > Data Report Editor, Column List: the report's columns are listed by caption,
        /// checked as shown; checking a column the report hides shows it, and OK keeps it shown.
        /// </summary>
        [Fact]
        public void DataReportEditorColumnListShowsAHiddenColumnAgain()
        {
            using (frmMain main = new frmMain())
            {
                Globals.Project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                DevExpress.XtraGrid.Views.Grid.GridView report = Globals.Project.Layout.Sections[0].DataSource.GridViews[1];
                bool listed = true;
                whenShown(f => f is DataSources.Forms.frmDataReportViewEditor, f =>
                {
                    whenShown(c => c.Controls.OfType<CheckedListBox>().Any(), c =>
                    {
                        CheckedListBox list = c.Controls.OfType<CheckedListBox>().Single();
                        int hidden = list.FindStringExact(report.Columns.ColumnByFieldName("Offset Y pos").GetCaption());
                        listed = list.GetItemChecked(hidden);
                        list.SetItemChecked(hidden, true);
                        c.Close();
                    });
                    f.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>()
                        .SelectMany(m => m.DropDownItems.OfType<ToolStripItem>()).First(i => i.Text == "Column List").PerformClick();
                    ((DevExpress.XtraEditors.SimpleButton)f.GetType().GetField("btnOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).PerformClick();
                });
                main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(x => x.Text == "&Edit").DropDownItems.OfType<ToolStripMenuItem>()
                    .First(x => x.Text == "Data &Report Editor...").PerformClick();

                Assert.False(listed);
                Assert.True(report.Columns.ColumnByFieldName("Offset Y pos").Visible);
            }
        }
    }
}
