using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TubeProUI.Tests.Walk;

namespace TubeProUI.Tests
{
    public class WalkDataReportTests
    {
        /// <summary>
        /// With no report layout stored in the registry, a new project's section data report
        /// prints the inspection columns of the default layout shipped with the program.
        /// </summary>
        [Fact]
        public void NewSectionDataReportPrintsTheInspectionColumns()
        {
            using (frmMain main = mainWithGrid())
            {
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
            using (frmMain main = mainWithGrid())
            {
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
                    ribbon(f, "Column List");
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                });
                menu(main, "&Edit", "Data &Report Editor...");

                Assert.False(listed);
                Assert.True(report.Columns.ColumnByFieldName("Offset Y pos").Visible);
            }
        }

        /// <summary>
        /// Edit > Data Report Editor on a report showing the maximum defects only: the editor
        /// checks Max Only, and OK keeps the report's filter.
        /// </summary>
        [Fact]
        public void DataReportEditorKeepsTheMaxOnlyFilter()
        {
            using (frmMain main = mainWithGrid())
            {
                DevExpress.XtraGrid.Views.Grid.GridView report = Globals.Project.Layout.Sections[0].DataSource.GridViews[1];
                report.ActiveFilterString = "[IsMaxDefect] = 'Yes'";
                whenShown(f => f is DataSources.Forms.frmDataReportViewEditor, f => field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick());
                menu(main, "&Edit", "Data &Report Editor...");

                Assert.Contains("IsMaxDefect", report.ActiveFilterString);
            }
        }

        /// <summary>
        /// Edit > Data Report Editor, Save PDF into a folder that is not there: the user is told
        /// the report was not exported, and the export's PDF flag is off again.
        /// </summary>
        [Fact]
        public void DataReportEditorSavePdfThatFailsIsReported()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName(), "report.PDF");
            using (frmMain main = mainWithGrid())
            {
                string told = null;
                whenShown(f => f is DataSources.Forms.frmDataReportViewEditor, f =>
                {
                    whenShown(d => d.Text == "Export PDF Report", d =>
                    {
                        whenShown(m => m.GetType().Name == "MessageBoxForm", m => { told = m.Text; m.Close(); });
                        d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        d.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    });
                    ribbon(f, "Save PDF");
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                });
                menu(main, "&Edit", "Data &Report Editor...");

                Assert.Equal("Save PDF", told);
                Assert.False(Globals.EXPORTING_TO_PDF);
            }
        }
    }
}
