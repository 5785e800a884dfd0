using System.Linq;
using Xunit;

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
    }
}
