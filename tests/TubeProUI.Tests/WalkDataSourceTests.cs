using System.IO;
using System.Linq;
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
    }
}
