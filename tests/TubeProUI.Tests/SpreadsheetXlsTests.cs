using System.IO;
using System.Linq;
using RENREDOR.Classes.Objects;
using Xunit;

namespace TubeProUI.Tests
{
    public class SpreadsheetXlsTests
    {
        // New Data Source from a user's Excel 97 file: the spreadsheet control loads the .xls by
        // name, and the rows under the heading fill the new source.
        [Fact]
        public void NewDataSourceReadsAnExcel97File()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
            var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
            var sheet = book.CreateSheet("Data");
            object[,] cells = { { "Row", "Tube No", "Code" }, { 1.0, 3.0, "PLG" }, { 2.0, 5.0, "OK" } };
            for (int r = 0; r < 3; r++)
            {
                var row = sheet.CreateRow(r);
                for (int c = 0; c < 3; c++)
                {
                    if (cells[r, c] is string text)
                        row.CreateCell(c).SetCellValue(text);
                    else
                        row.CreateCell(c).SetCellValue((double)cells[r, c]);
                }
            }
            using (var stream = File.Create(file))
                book.Write(stream);
            try
            {
                var columns = new System.Collections.Generic.List<int> { 1, 2, 3 };
                var heading = new RENREDOR.Classes.Objects.StructureHandling.ImportStructureHandling.ColumnRange { Page = 0, TopRowIndex = 0, Columns = columns };
                var data = new RENREDOR.Classes.Objects.StructureHandling.ImportStructureHandling.ColumnRange { Page = 0, TopRowIndex = 1, Columns = columns };
                ImportStructure istruc = new RENREDOR.Classes.Objects.StructureHandling.XLSImportHandling().CreateImportStructure(file, heading, data, "book", file);

                DataSource created = new TubeProUI.Project(true).AddDataSource(null, true, true);
                Assert.True(created.LoadDataFromImportStructure(istruc));
                Assert.Equal(new[] { "1|3|PLG", "2|5|OK" },
                    created.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["TubeNo"] + "|" + r["Code"]).ToArray());
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
