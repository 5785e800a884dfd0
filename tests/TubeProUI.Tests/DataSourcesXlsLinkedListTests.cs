/*
 * Tests ConvertXlsLinkedList, which replaces spreadsheet-linked list and field properties with a
 * "Group:" data-group property backed by a data table. Each test fills a sheet named "Data" in a
 * workbook named Book1, which the formulas address as Book1:Data!cell. It then checks the rows of
 * the group's table: one row per distinct list value, with a ParentID of −1 when there is no
 * parent row.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GUI;
using TubeProUI.DataSources;
using Xunit;

namespace TubeProUI.Tests
{
    public class DataSourcesXlsLinkedListTests
    {
        [Fact]
        public void LinkedListBecomesADataGroupWithOneRowPerDistinctSheetValue()
        {
            Project p = new Project(true);
            Globals.Project = p;
            XLS book = p.AddXLS();
            book.BaseProperties.CustomProperties["NAME"].Value = "Book1";
            var sheet = book.RenderControl.Document.Worksheets.Add("Data");
            string[,] cells = { { "Pilger", "1" }, { "Texas", "2" }, { "Pilger", "3" } };
            // Rows 1 to 3 of the zero-based cell index are A2:B4, which is where the formulas
            // start.
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 2; c++)
                    sheet.Cells[r + 1, c].SetValue(cells[r, c]);

            // As a project file leaves them: the list's bound column unresolved, the field bound
            // to the list by name.
            CustomProperty list = p.BaseProperties.AddCustomProperty("Plants", CustomProperty.PropertyType.XlsLinkedList);
            list.Formula = "Book1:Data!A2";
            list.BoundColumns = new List<CustomProperty> { null };
            CustomProperty field = p.BaseProperties.AddCustomProperty("Unit", CustomProperty.PropertyType.XlsLinkedField);
            field.Formula = "Book1:Data!B2";
            field.BoundColumnName = "Plants";

            // Both source properties are removed and replaced by the group, whose
            // BoundDataSourceName names both its data source and the column that holds the list
            // values.
            new ConvertXlsLinkedList().ConvertProject(p);

            Assert.False(p.BaseProperties.CustomPropertyExists("Plants"));
            Assert.False(p.BaseProperties.CustomPropertyExists("Unit"));
            CustomProperty group = p.BaseProperties.CustomProperty("Group:Plants", false);
            Assert.Equal(CustomProperty.PropertyType.DataGroup, group.Type);
            DataTable table = p.DataSource(group.BoundDataSourceName).dataTable;
            // Pilger appears twice but gives one row, keeping the Unit from its first occurrence
            // (1, not 3); with no parent list, each ParentID is −1.
            Assert.Equal(new[] { "Pilger|1|-1", "Texas|2|-1" },
                table.Rows.Cast<DataRow>().Select(r => r[group.BoundDataSourceName] + "|" + r["Unit"] + "|" + r["ParentID"]));
        }

        [Fact]
        public void FilteredListRowWithoutAParentRowGetsNoParent()
        {
            Project p = new Project(true);
            Globals.Project = p;
            XLS book = p.AddXLS();
            book.BaseProperties.CustomProperties["NAME"].Value = "Book1";
            var sheet = book.RenderControl.Document.Worksheets.Add("Data");
            string[,] cells = { { "FR", "Paris" }, { "DE", "Berlin" } };
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 2; c++)
                    sheet.Cells[r + 1, c].SetValue(cells[r, c]);
            // The countries list starts a row lower, so Paris's country has no row in it.
            CustomProperty countries = p.BaseProperties.AddCustomProperty("Countries", CustomProperty.PropertyType.XlsLinkedList);
            countries.Formula = "Book1:Data!A3";
            countries.BoundColumns = new List<CustomProperty> { null };
            // Converting Countries first gives Group:Countries, whose table holds the single row
            // DE; Cities is then bound to that group.
            new ConvertXlsLinkedList().ConvertProject(p);
            CustomProperty cities = p.BaseProperties.AddCustomProperty("Cities", CustomProperty.PropertyType.XlsLinkedList);
            cities.Formula = "Book1:Data!B2";
            cities.BoundColumns = new List<CustomProperty> { p.BaseProperties.CustomProperty("Group:Countries", false) };

            new ConvertXlsLinkedList().ConvertProject(p);

            CustomProperty group = p.BaseProperties.CustomProperty("Group:Cities", false);
            // Paris's country FR is not in the countries table, so its ParentID is −1; Berlin gets
            // 0, the parent value for DE, which is that table's only row.
            Assert.Equal(new[] { "Paris|-1", "Berlin|0" },
                p.DataSource(group.BoundDataSourceName).dataTable.Rows.Cast<DataRow>().Select(r => r[group.BoundDataSourceName] + "|" + r["ParentID"]));
        }
    }
}
