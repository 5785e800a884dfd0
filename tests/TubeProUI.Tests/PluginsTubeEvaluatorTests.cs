/*
 * Tests for TubeEvaluator's text parsing, its legend matching of data rows and its critical-code
 * check, plus a section's full reset of its data rows. Each test builds its own evaluator or
 * project, so nothing is shared between them.
 */
using System;
using System.Data;
using System.Linq;
using RENREDOR.Classes.Objects;
using RENREDOR.Plugins.TubePro.Classes;
using Xunit;

namespace TubeProUI.Tests
{
    public class PluginsTubeEvaluatorTests
    {
        // A finding's location and extent: from the cursor text (the extent passed in is then not
        // used), a tube sheet reference, a plain number, or nothing.
        [Fact]
        public void DefectLocationAndLengthReadCursorTextReferencesAndNumbers()
        {
            // No critical codes, legend or table: only the text parsing is used here.
            var evaluator = new TubeEvaluator("", null, null);
            string cursor = "Position: 12.5 in. Cursor Length: 2.25 in.";

            Assert.Equal(12.5, evaluator.DefectLocation(cursor), 6);
            Assert.Equal(2.25, evaluator.DefectLength(cursor, "9"), 6);
            // From a tube sheet reference only the offset after the plus sign is read.
            Assert.Equal(30, evaluator.DefectLocation("TS1+30"), 6);
            Assert.Equal(42.5, evaluator.DefectLocation("42.5"), 6);
            Assert.Equal(0, evaluator.DefectLocation(""), 6);
            // With a plain number as the cursor text, the length comes from the extent passed in;
            // an empty extent gives 0.
            Assert.Equal(0, evaluator.DefectLength("10", ""), 6);
            Assert.Equal(3, evaluator.DefectLength("10", "3"), 6);
        }

        [Fact]
        public void DataRowTakesTheLegendItemWhoseConditionItMeets()
        {
            var legend = new GUI.Legend(new Project(true));
            // With the base items cleared, the two counters added next sit at indices 0 and 1.
            legend.BaseItems.Clear();
            legend.AddCounter(new Counter { Name = "Over40", Conditions = "[Percent] > 40" }, true);
            legend.AddCounter(new Counter { Name = "Under20", Conditions = "[Percent] < 20" }, true);
            var table = new DataTable();
            table.Columns.Add("Percent", typeof(double));
            var evaluator = new TubeEvaluator("", legend, table);

            // 55 meets "[Percent] > 40" (index 0), 10 meets "[Percent] < 20" (index 1), and 30
            // meets neither, giving -1.
            Assert.Equal(0, evaluator.CategorizeDataRow(Row(table, 55), null));
            Assert.Equal(1, evaluator.CategorizeDataRow(Row(table, 10), null));
            Assert.Equal(-1, evaluator.CategorizeDataRow(Row(table, 30), null));
        }

        private static DataRow Row(DataTable table, double percent)
        {
            DataRow row = table.NewRow();
            row["Percent"] = percent;
            table.Rows.Add(row);
            return row;
        }

        // A full reset of a section's data: each tube keeps one fresh row, its old row (with
        // its finding) replaced and not kept beside the new one.
        [Fact]
        public void FullResetLeavesOneFreshRowPerTube()
        {
            var project = new Project(true);
            // The tube area is 2 rows of 3 tubes, so the section holds 6 tubes.
            project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 2, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            var section = project.Layout.Sections[0];
            // The first population without a reset gives each tube a row; one row then gets a
            // finding.
            section.PopulateAllRows(false);
            section.DataSource.dataTable.Rows[0]["Percent"] = 40;

            section.PopulateAllRows(true);

            DataRow[] rows = section.DataSource.dataTable.Rows.Cast<DataRow>().ToArray();
            // 2 × 3 = 6 rows, so no old row is left beside a fresh one.
            Assert.Equal(6, rows.Length);
            Assert.All(rows, r => Assert.Equal(DBNull.Value, r["Percent"]));
        }

        [Fact]
        public void OnlyListedDefectCodesAreCritical()
        {
            // Critical codes are given as one comma-separated list.
            var evaluator = new TubeEvaluator("HOLE,CRK", null, null);

            Assert.True(evaluator.IsCriticalCode("CRK"));
            Assert.False(evaluator.IsCriticalCode("DNT"));
        }
    }
}
