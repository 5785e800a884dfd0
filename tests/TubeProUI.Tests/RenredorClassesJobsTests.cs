using System.IO;
using System.Linq;
using devDept.Geometry;
using RENREDOR.Classes.Objects;
using Xunit;

namespace TubeProUI.Tests
{
    public class RenredorClassesJobsTests
    {
        // A text import structure (comma delimited, one header line) with a number and a text
        // column, saved to a file the way the structure editor saves it.
        internal static string writeStructure(string dir, bool withTube = false)
        {
            string structureFile = Path.Combine(dir, "structure.txt");
            var istruc = new ImportStructure(false);
            istruc.BaseProperties.CustomProperty("Structure Type", true).Value = "TXT";
            istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value = ",";
            istruc.BaseProperties.CustomProperty("Data Start Row", true).Value = "1";
            istruc.dataProperties.AddCustomProperty("Row", GUI.CustomProperty.PropertyType.Number);
            if (withTube)
            {
                istruc.dataProperties.AddCustomProperty("Tube", GUI.CustomProperty.PropertyType.Number);
            }
            istruc.dataProperties.AddCustomProperty("Code", GUI.CustomProperty.PropertyType.Text);
            istruc.SaveStructureToFile(structureFile);
            return structureFile;
        }

        private static DataSource importData(string data)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string dataFile = Path.Combine(dir, "data.csv");
                File.WriteAllText(dataFile, data);
                var ds = new DataSource(new TubeProUI.Project(true));
                Assert.True(ds.LoadDataFromFile(dataFile, writeStructure(dir), DataSource.DataImportActionEnum.Replace));
                return ds;
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // The text import, and the editor's Import button: a source built from an import structure
        // (its Number columns typed as numbers) lists the structure templates, and the chosen
        // file's rows replace the source's rows; Add & Append File keeps them and adds the file's.
        [Fact]
        public void ImportIntoAnExistingSourceReadsTheChosenFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string structureFile = writeStructure(dir, true);
                File.WriteAllText(Path.Combine(dir, "a.csv"), "Row,Tube,Code\n1,1,PLG\n");
                File.WriteAllText(Path.Combine(dir, "b.csv"), "Row,Tube,Code\n2,5,CRK\n1,3,OK\n");
                var ds = new DataSource(new TubeProUI.Project(true));
                ds.LoadDataFromFile(Path.Combine(dir, "a.csv"), structureFile, DataSource.DataImportActionEnum.Replace);
                Assert.Equal(DataSource.DataSourceTypeConstants.ImportStructure, ds.DataSourceType);
                Assert.Equal(typeof(double), ds.dataTable.Columns["Row"].DataType);

                var bt = new ImportStructure(structureFile);
                bt.BaseProperties.CustomProperty("Data Filename", true).Value = Path.Combine(dir, "b.csv");
                Assert.True(ds.ImportAndMergeDataFile(bt, DataSource.DataImportActionEnum.Replace));

                Assert.Equal(new[] { "1|3|OK", "2|5|CRK" },
                    ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["Tube"] + "|" + r["Code"]).ToArray());

                bt.BaseProperties.CustomProperty("Data Filename", true).Value = Path.Combine(dir, "a.csv");
                Assert.True(ds.ImportAndMergeDataFile(bt, DataSource.DataImportActionEnum.Append));

                Assert.Equal(new[] { "1|1|PLG", "1|3|OK", "2|5|CRK" },
                    ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["Tube"] + "|" + r["Code"]).ToArray());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // The editor's JSON web service import: the URL goes in as the structure's data file and
        // each object of the answer becomes a row, its keys the columns (existing ones keep their type).
        [Fact]
        public void JsonImportAppendsOneRowPerObject()
        {
            var ds = importData("Row,Code\n1,PLG\n");
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            File.WriteAllText(file, "[{\"Row\":2,\"Code\":\"OK\",\"Tube No\":\"7\"},{\"Row\":3.5,\"Code\":null}]");
            try
            {
                var istruc = new ImportStructure();
                istruc.BaseProperties.CustomProperty("Structure Type", true).Value = "JSON";
                istruc.DataFilename = new System.Uri(file).AbsoluteUri;
                Assert.True(ds.ImportAndMergeDataFile(istruc, DataSource.DataImportActionEnum.Append));
            }
            finally
            {
                File.Delete(file);
            }

            Assert.Equal(new[] { "1|PLG|", "2|OK|7", "3.5||" },
                ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}|{1}|{2}", r["Row"], r["Code"], r["Tube No"])).ToArray());
            Assert.Equal(typeof(double), ds.dataTable.Columns["Row"].DataType);
        }

        [Fact]
        public void CounterCountsMatchingRowsAndMacroCalculatesFromIt()
        {
            var ds = importData("Row,Code\n1,PLG\n2,OK\n3,PLG\n");

            var counter = new Counter();
            counter.Name = "PLUGGED";
            counter.Conditions = "Code = 'PLG'";
            counter.Calculate(ds);
            Assert.Equal("2", ds.GetCounterValue("PLUGGED"));

            var macro = new Macro();
            macro.Name = "TWICE";
            macro.Script = "[PLUGGED] * 2";
            macro.Calculate(ds);
            Assert.Equal(4, macro.Result);
            Assert.Equal("4", ds.GetMacroValue("TWICE"));
        }

        // On a machine whose culture writes a decimal comma, a macro still works from a counter's
        // fractional value.
        [Fact]
        public void MacroCalculatesFromAFractionalCounterUnderADecimalComma()
        {
            var ds = importData("Row,Code\n2,PLG\n3,PLG\n");
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                new Counter { Name = "MEANROW", ReturnType = Counter.ReturnTypeConstants.AVERAGE, ReturnColumnName = "Row" }.Calculate(ds);
                var macro = new Macro { Name = "TWICE", Script = "[MEANROW] * 2" };
                macro.Calculate(ds);
                Assert.Equal(5, macro.Result);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // Runs body and then puts the macro and counter registries back as they were.
        private static void withRegistryFiles(System.Action body)
        {
            string[] files = { "Macros.XINI", "Counters.XINI" };
            string[] saved = files.Select(f => Path.Combine(TubeProUI.Globals.APP_SETTINGS_PATH, f)).Select(f => File.Exists(f) ? File.ReadAllText(f) : null).ToArray();
            try
            {
                body();
            }
            finally
            {
                for (int i = 0; i < files.Length; i++)
                {
                    string file = Path.Combine(TubeProUI.Globals.APP_SETTINGS_PATH, files[i]);
                    if (saved[i] == null)
                    {
                        File.Delete(file);
                    }
                    else
                    {
                        File.WriteAllText(file, saved[i]);
                    }
                }
            }
        }

        // Counters and macros saved to their registries are what every new project lists (macros
        // per data structure when asked); an unregistered one is gone, and a registry saved
        // empty lists none.
        [Fact]
        public void RegisteredCountersAndMacrosAreListedByNewProjects()
        {
            withRegistryFiles(() =>
            {
                var registry = new RENREDOR.Classes.Objects.StructureHandling.MacroRegistry();
                var counters = new RENREDOR.Classes.Objects.StructureHandling.CounterRegistry();
                registry.RegisterAllStructures(new System.Collections.Generic.List<Macro>());
                counters.RegisterAllStructures(new System.Collections.Generic.List<Counter>());
                Assert.Empty(new TubeProUI.Project(false).Macros);

                var half = new Macro { Name = "HALF", Script = "[PLUGGED] / 2", dataStructureName = "Other" };
                registry.RegisterStructure(new Macro { Name = "TWICE", Script = "[PLUGGED] * 2" });
                registry.RegisterStructure(half);
                counters.RegisterStructure(new Counter { Name = "PLUGGED", Conditions = "Code = 'PLG'" });
                var project = new TubeProUI.Project(false);
                Assert.Equal(new[] { "HALF", "TWICE" }, project.Macros.Select(m => m.Name).ToArray());
                Assert.Equal("Code = 'PLG'", Assert.Single(project.Counters, c => c.Name == "PLUGGED").Conditions);
                Assert.Equal("[PLUGGED] / 2", Assert.Single(registry.ListAllMacros("Other")).Script);

                registry.UnregisterStructure(half);
                Assert.Equal(new[] { "TWICE" }, registry.ListAllMacros().Select(m => m.Name).ToArray());
            });
        }

        // Registering into a registry file of an older version (counters 1.0d, macros 1.0b)
        // keeps its entry and lists every newly registered one as registered.
        [Fact]
        public void RegisteringIntoAnOlderRegistryFileListsEveryEntry()
        {
            withRegistryFiles(() =>
            {
                File.WriteAllText(Path.Combine(TubeProUI.Globals.APP_SETTINGS_PATH, "Macros.XINI"), "Registered Macros: 1.0b\n0\nOLD\nTrue\nOld\n[A]\n\n0\nTubePro5TubeSection\n\n\n\n0\n\n-16777216\nFalse\n");
                File.WriteAllText(Path.Combine(TubeProUI.Globals.APP_SETTINGS_PATH, "Counters.XINI"), "Registered Counters: 1.0d\n0\nOLD\nTrue\nOld\nTubePro5TubeSection\n0\n\nCode = 'OLD'\n0\n\n-16777216\nTrue\nFalse\n");
                var macros = new RENREDOR.Classes.Objects.StructureHandling.MacroRegistry();
                var counters = new RENREDOR.Classes.Objects.StructureHandling.CounterRegistry();
                foreach (string name in new[] { "NEW1", "NEW2" })
                {
                    Assert.True(macros.RegisterStructure(new Macro { Name = name, Script = "[A] * 2" }));
                    Assert.True(counters.RegisterStructure(new Counter { Name = name, Conditions = "Code = 'PLG'" }));
                }

                Assert.Equal(new[] { "NEW1|[A] * 2", "NEW2|[A] * 2", "OLD|[A]" }, macros.ListAllMacros().Select(m => m.Name + "|" + m.Script).ToArray());
                Assert.Equal(new[] { "NEW1|Code = 'PLG'", "NEW2|Code = 'PLG'", "OLD|Code = 'OLD'" }, counters.ListAllCounters().Select(c => c.Name + "|" + c.Conditions).ToArray());
            });
        }

        // A saved import structure, once registered, is what the editor's Import lists; the
        // Import Manager's Remove takes it off the list again.
        [Fact]
        public void RegisteredImportStructureIsListedUntilRemoved()
        {
            string file = TubeProUI.Globals.APP_SETTINGS_PATH + "Templates.XINI";
            string saved = File.Exists(file) ? File.ReadAllText(file) : null;
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string structureFile = writeStructure(dir);
                var registry = new RENREDOR.Classes.Objects.StructureHandling.TemplateRegistry();
                var type = RENREDOR.Classes.Objects.StructureHandling.TemplateRegistry.TemplateTypes.ImportStructure;
                Assert.True(new ImportStructure(structureFile).RegisterStructure());

                var entry = registry.ListAllTemplates(type).Single(t => t.Filename == structureFile);
                Assert.Equal("TXT", entry.FileExt);
                Assert.True(registry.UnregisterStructure(entry));
                Assert.DoesNotContain(registry.ListAllTemplates(type), t => t.Filename == structureFile);
            }
            finally
            {
                Directory.Delete(dir, true);
                if (saved == null)
                {
                    File.Delete(file);
                }
                else
                {
                    File.WriteAllText(file, saved);
                }
            }
        }

        // The import structure editor's Save with two columns of one name: the error is shown
        // and the structure file keeps the columns it held. Once the names differ, Save writes
        // the edit and each column keeps the settings the editor does not show.
        [Fact]
        public void SavingClashingColumnNamesKeepsTheStructureFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string structureFile = writeStructure(dir);
                var istruc = new ImportStructure(structureFile);
                istruc.dataProperties.CustomProperty("Code").DefinesImportDataSourceName = true;
                System.Data.DataTable columns = istruc.GetStructureEditTable();
                columns.Rows[1][0] = columns.Rows[0][0];
                Walk.whenShown(f => f.GetType().Name == "MessageBoxForm", f => f.Close());
                istruc.SaveStructureToFile(structureFile);

                Assert.Equal(new[] { "Row", "Code" }, new ImportStructure(structureFile).dataProperties.CustomProperties.Values.Select(c => c.Name).ToArray());

                columns.Rows[1][0] = "Code";
                columns.Rows[1][2] = "Code";
                istruc.SaveStructureToFile(structureFile);
                GUI.CustomProperty code = new ImportStructure(structureFile).dataProperties.CustomProperty("Code", false);
                Assert.Equal("Code", code.BoundColumnName);
                Assert.True(code.DefinesImportDataSourceName);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // The data source editor's search: plain search finds the text, phonetic search also
        // finds the spellings that sound alike, and replace rewrites the matching words.
        [Fact]
        public void SearchFindsTextAndWhatSoundsAlike()
        {
            var ds = importData("Row,Code\n1,Smith weld\n2,Smyth\n3,Jones\n");
            var utility = new RENREDOR.Classes.Objects.DataSources.Utility();
            var columns = new System.Collections.Generic.List<string> { "Code" };

            Assert.Equal(new[] { 0 }, utility.ListSearchRecords(ds, "smith", "", columns, false, false));
            Assert.Equal(new[] { 0, 1 }, utility.ListSearchRecords(ds, "Smith", "", columns, true, false));

            Assert.Equal(new[] { 0, 1 }, utility.ListSearchRecords(ds, "Smith", "Brown", columns, true, true));
            Assert.Equal("Brown weld", ds.dataTable.Rows[0]["Code"]);
            Assert.Equal("Jones", ds.dataTable.Rows[2]["Code"]);
        }

        // The Excel import, into an existing source (the editor) or a new one (New Data Source):
        // the heading row names the columns (spaces dropped) and the rows under it fill them up
        // to the first empty row.
        [Fact]
        public void SpreadsheetImportReadsTheRowsUnderItsHeading()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            var book = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            string[,] cells = { { "Row", "Tube No", "Code" }, { "1", "3", "PLG" }, { "2", "5", "OK" } };
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                    book.Document.Worksheets[0].Cells[r, c].SetValue(cells[r, c]);
            book.SaveDocument(file, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
            try
            {
                var ds = importData("Row,Code\n9,OLD\n");
                var columns = new System.Collections.Generic.List<int> { 1, 2, 3 };
                var heading = new RENREDOR.Classes.Objects.StructureHandling.ImportStructureHandling.ColumnRange { Page = 0, TopRowIndex = 0, Columns = columns };
                var data = new RENREDOR.Classes.Objects.StructureHandling.ImportStructureHandling.ColumnRange { Page = 0, TopRowIndex = 1, Columns = columns };
                ImportStructure istruc = new RENREDOR.Classes.Objects.StructureHandling.XLSImportHandling().CreateImportStructure(file, heading, data, "book", file);

                Assert.True(ds.ImportAndMergeDataFile(istruc, DataSource.DataImportActionEnum.Replace));
                Assert.Equal(new[] { "1|3|PLG", "2|5|OK" },
                    ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["TubeNo"] + "|" + r["Code"]).ToArray());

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

        private static string writeBook(object[,] cells)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            var book = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            for (int r = 0; r < cells.GetLength(0); r++)
                for (int c = 0; c < cells.GetLength(1); c++)
                    book.Document.Worksheets[0].Cells[r, c].SetValue(cells[r, c]);
            book.SaveDocument(file, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
            return file;
        }

        private static ImportStructure bookStructure(string file)
        {
            var columns = new System.Collections.Generic.List<int> { 1, 2 };
            var heading = new RENREDOR.Classes.Objects.StructureHandling.ImportStructureHandling.ColumnRange { Page = 0, TopRowIndex = 0, Columns = columns };
            var data = new RENREDOR.Classes.Objects.StructureHandling.ImportStructureHandling.ColumnRange { Page = 0, TopRowIndex = 1, Columns = columns };
            return new RENREDOR.Classes.Objects.StructureHandling.XLSImportHandling().CreateImportStructure(file, heading, data, "book", file);
        }

        // The Excel import on a machine whose culture writes a decimal comma: a number cell keeps
        // its value.
        [Fact]
        public void SpreadsheetImportKeepsFractionsUnderADecimalComma()
        {
            string file = writeBook(new object[,] { { "Row", "Code" }, { 2.5, "PLG" } });
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                var ds = importData("Row,Code\n9,OLD\n");
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                Assert.True(ds.ImportAndMergeDataFile(bookStructure(file), DataSource.DataImportActionEnum.Replace));
                Assert.Equal(2.5, Assert.Single(ds.dataTable.Rows.Cast<System.Data.DataRow>())["Row"]);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        // Add & Append File of a second workbook: the reported value mapping (here with a DEFAULT
        // pair) turns the new rows' values; the rows already mapped keep theirs.
        [Fact]
        public void AppendedSpreadsheetMapsOnlyItsOwnRows()
        {
            string first = writeBook(new object[,] { { "Row", "Code" }, { 1, "PLG" } });
            string second = writeBook(new object[,] { { "Row", "Code" }, { 2, "OK" } });
            try
            {
                var ds = importData("Row,Code\n9,OLD\n");
                ds.dataStructure.DataProperties.CustomProperty("Code", false).ReportedValue = "PLG=Plugged;DEFAULT=Other";
                Assert.True(ds.ImportAndMergeDataFile(bookStructure(first), DataSource.DataImportActionEnum.Replace));
                Assert.True(ds.ImportAndMergeDataFile(bookStructure(second), DataSource.DataImportActionEnum.Append));

                Assert.Equal(new[] { "1|Plugged", "2|Other" },
                    ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["Code"]).ToArray());
            }
            finally
            {
                File.Delete(first);
                File.Delete(second);
            }
        }

        // The editor's Save and Open: a data source file brings the source back with its rows; a
        // template (opened by New Data Source) brings its columns only.
        [Fact]
        public void SavedDataSourceOpensWithItsRowsAndATemplateWithItsColumns()
        {
            var ds = importData("Row,Code\n1,PLG\n2,OK\n");
            // The editor showing the source has made its grid views.
            ds.GridView("Editor");
            string file = Path.GetTempFileName();
            try
            {
                ds.WriteToFile(file, false);
                DataSource opened = new TubeProUI.Project(true).AddDataSource(null, true, true);
                opened.ReadFromFile(file, false);

                Assert.Equal(new[] { "1|PLG", "2|OK" },
                    opened.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["Code"]).ToArray());
                Assert.Equal(GUI.CustomProperty.PropertyType.Number, opened.dataStructure.DataProperties.CustomProperty("Row", false).Type);

                ds.WriteToFile(file, true);
                DataSource template = new TubeProUI.Project(true).AddDataSource(null, true, true);
                template.ReadFromFile(file, true);
                Assert.Empty(template.dataTable.Rows);
                Assert.Equal(typeof(double), template.dataTable.Columns["Row"].DataType);
                Assert.True(template.dataTable.Columns.Contains("Code"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // Open reads only the types a data source's table holds: a saved table that holds
        // another (here a Guid column) is refused, and the opened source gets none of it.
        [Fact]
        public void OpeningATableThatHoldsAnotherTypeIsRefused()
        {
            var ds = importData("Row,Code\n1,PLG\n");
            ds.GridView("Editor");
            ds.dataTable.Columns.Add("Id", typeof(System.Guid));
            ds.dataTable.Rows[0]["Id"] = System.Guid.NewGuid();
            string file = Path.GetTempFileName();
            try
            {
                ds.WriteToFile(file, false);
                DataSource opened = new TubeProUI.Project(true).AddDataSource(null, true, true);
                opened.ReadFromFile(file, false);

                Assert.False(opened.dataTable.Columns.Contains("Id"));
                Assert.Empty(opened.dataTable.Rows);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A spreadsheet's data source lookup (PRLX "DS"): the value of the row that matches, the
        // nearest row below (MIN) or above (MAX), or the straight line between the two (LINEAR).
        [Fact]
        public void LookupFindsMatchingNearestOrInterpolatedValues()
        {
            var ds = importData("Row,Code\n2,10\n3,20\n5,60\n");
            var pair = new System.Collections.Generic.List<ColumnPair> { new ColumnPair { colName = "Row", colValue = "4" } };

            Assert.Equal("40", ds.GetColumnValue("Code", "LINEAR", pair));
            Assert.Equal("20", ds.GetColumnValue("Code", "MIN", pair));
            Assert.Equal("60", ds.GetColumnValue("Code", "MAX", pair));
            pair[0].colValue = "3";
            Assert.Equal("20", ds.GetColumnValue("Code", "VALUE", pair));

            // A range of columns named by their x values (captioned otherwise): the straight
            // line between the two columns around the position, read in the selected row.
            foreach (string x in new[] { "2", "3", "4" })
            {
                ds.dataTable.Columns.Add(x, typeof(double)).Caption = "Pos " + x;
            }
            ds.dataTable.Rows[1]["2"] = 10.0;
            ds.dataTable.Rows[1]["3"] = 20.0;
            ds.dataTable.Rows[1]["4"] = 40.0;
            string range = ds.dataTable.Columns.IndexOf("2") + "-" + ds.dataTable.Columns.IndexOf("4");
            var rowAndPosition = new System.Collections.Generic.List<ColumnPair> { new ColumnPair { colName = "Row", colValue = "3" }, new ColumnPair { colValue = "2.5" } };
            Assert.Equal("15", ds.GetColumnValue(range, "LINEAR", rowAndPosition));
            // With a blank value the first pair's name is the row filter itself.
            rowAndPosition[0] = new ColumnPair { colName = "Row = 3" };
            Assert.Equal("15", ds.GetColumnValue(range, "LINEAR", rowAndPosition));
        }

        // The editor's join: the new source holds the columns of both and, with exact duplicates
        // skipped, each row once; side by side, the second source's rows fill the same rows.
        [Fact]
        public void JoinedSourceHoldsTheRowsOfBoth()
        {
            var first = importData("Row,Code\n1,PLG\n2,OK\n");
            var second = importData("Row,Code\n2,OK\n3,CRK\n");
            var utility = new RENREDOR.Classes.Objects.DataSources.Utility();

            DataSource joined = utility.MergeDataSources("All", false, first, second, true, false);
            Assert.Equal(new[] { "1|PLG", "2|OK", "3|CRK" },
                joined.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["Code"]).ToArray());
            DataSource sideBySide = utility.MergeDataSources("All", true, first, second, false, false);
            Assert.Equal(new[] { "2|OK", "3|CRK" },
                sideBySide.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["Code"]).ToArray());
        }

        // Find Duplicates marks the rows whose chosen columns match another row, exactly or by
        // sound.
        [Fact]
        public void DuplicatesAreFoundExactlyOrBySound()
        {
            var ds = importData("Row,Code\n1,Smith\n2,Jones\n3,Smyth\n");
            var utility = new RENREDOR.Classes.Objects.DataSources.Utility();
            var columns = new System.Collections.Generic.List<string> { "Code" };

            Assert.Empty(utility.ListDuplicateRecords(ds, columns, false));
            Assert.Equal(new[] { 0, 2 }, utility.ListDuplicateRecords(ds, columns, true));
        }

        // Edit Column on a data source selector: picking more columns of the looked-up source
        // adds them to the source being edited and leaves the looked-up source's columns alone.
        [Fact]
        public void SelectorPickingMoreColumnsKeepsTheLookedUpSource()
        {
            var project = new TubeProUI.Project(true);
            TubeProUI.Globals.Project = project;
            try
            {
                var plants = importData("Row,Code\n1,PLG\n");
                project.AddDataSource(plants);
                plants.Name = "Plants";
                var tubes = project.AddDataSource();
                var selector = new GUI.CustomProperty { Name = "Plant", Type = GUI.CustomProperty.PropertyType.BoundDataSourceSelector, BoundDataSourceName = "Plants", BoundColumnNames = "Row;" };
                tubes.InsertColumn(selector, 0);

                selector.BoundColumnNames = "Row;Code;";
                tubes.UpdateBoundColumns(selector);

                Assert.Equal(new[] { "Row", "Code" }, plants.dataTable.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "Row", "Code" }, selector.BoundColumns.Where(c => !c.Hidden).Select(c => c.BoundColumnName));
            }
            finally
            {
                TubeProUI.Globals.Project = null;
            }
        }

        // A new bar chart of a column groups the column's values and counts them: one point a
        // distinct value, in the order of first appearance.
        [Fact]
        public void BarChartOfAColumnCountsEachValue()
        {
            var ds = importData("Row,Code\n1,PLG\n2,OK\n3,PLG\n");
            ds.Name = "Tubes";
            var project = new TubeProUI.Project(true);
            project.AddDataSource(ds);
            var chart = new GUI.Chart(project);
            new GUI.Elements.ChartSetup().NewBarChart(chart, ds, "Code");

            // The chart finds its data source through the open project.
            TubeProUI.Globals.Project = project;
            try
            {
                new RENREDOR.Classes.Reporting.CRT_ReportGenerator().CreateChart(chart, chart.RenderControl);
            }
            finally
            {
                TubeProUI.Globals.Project = null;
            }

            var series = Assert.Single(chart.RenderControl.Series.Cast<DevExpress.XtraCharts.Series>());
            Assert.Equal(new[] { "PLG (2)", "OK (1)" }, series.Points.Cast<DevExpress.XtraCharts.SeriesPoint>().Select(p => p.Argument).ToArray());
            Assert.Equal(new[] { 2.0, 1.0 }, series.Points.Cast<DevExpress.XtraCharts.SeriesPoint>().Select(p => p.Values[0]).ToArray());
        }

        // The tube layout is built from the shape editor's shapes: a tube area of 3 rows of 4
        // tubes, 1.5 apart, becomes one section of 3 rows of 4 tubes at the same spacing.
        [Fact]
        public void TubeAreaShapesBecomeRowsOfTubes()
        {
            var project = new TubeProUI.Project(true);
            project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();

            project.Layout.Populate(project.ShapeLayout);

            var section = Assert.Single(project.Layout.Sections);
            Assert.Equal(3, section.Rows.Count);
            Assert.All(section.Rows, r => Assert.Equal(4, r.Tubes.Count));
            Assert.Equal(12, project.Layout.TubeCount);
            Assert.Equal(new[] { 0.0, 1.5, 3.0, 4.5 }, section.Rows[0].Tubes.Select(t => System.Math.Round(t.X, 6)).ToArray());
        }

        // Inspection results imported into a section (MultiView TXT columns) go onto its tubes in
        // row and tube order, with the wall loss worked out from the percent and a column typed
        // Feet converted to inches once and an offset in millimetres to inches; a column bound to
        // nothing, a result with neither percent nor remaining wall, a remaining wall for a code
        // whose nominal wall is not kept, or an empty offset text stops no import; a result for a
        // tube the section lacks is left out.
        [Fact]
        public void InspectionImportPutsResultsOnTheSectionsTubes()
        {
            var project = new TubeProUI.Project(true);
            project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            DataSource ds = project.Layout.Sections[0].DataSource;
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                var istruc = new ImportStructure(true);
                istruc.BaseProperties.CustomProperty("Data Start Row", true).Value = "0";
                GUI.CustomProperty od = istruc.dataProperties.AddCustomProperty("OD", GUI.CustomProperty.PropertyType.Feet, 1);
                od.ColumnIndex = "19";
                od.BoundColumnName = "Tube O.D.";
                GUI.CustomProperty rw = istruc.dataProperties.AddCustomProperty("RW", GUI.CustomProperty.PropertyType.Text, 1);
                rw.ColumnIndex = "16";
                rw.BoundColumnName = "Remaining Wall";
                GUI.CustomProperty nw = istruc.dataProperties.AddCustomProperty("NW", GUI.CustomProperty.PropertyType.Number, 1);
                nw.ColumnIndex = "17";
                nw.BoundColumnName = "Nominal Wall";
                GUI.CustomProperty offset = istruc.dataProperties.AddCustomProperty("Offset", GUI.CustomProperty.PropertyType.Text, 1);
                offset.ColumnIndex = "18";
                offset.BoundColumnName = "Offset Y pos";
                istruc.SaveStructureToFile(Path.Combine(dir, "mv.txt"));
                File.WriteAllText(Path.Combine(dir, "results.txt"),
                    "1,Section 1,1,2,0.5,0,,ID,PLG,1,TS1,2,0.5,,,0.06,0.1,,0.5\n" +
                    "1,Section 1,3,2,0.5,0,,ID,DNT,1,TS1,2,0.5,,,,,,0.5\n" +
                    "1,Section 1,2,3,1.2,90,45,ID,PLG,1,TS1,1.5,0.5,,,,,25.4,0.25\n" +
                    "1,Section 1,1,1,0.5,0,20,ID,DNT,1,TS1,2,0.5,,,,,,0.5\n" +
                    "1,Section 1,9,9,0.5,0,20,ID,DNT,1,TS1,2,0.5,,,,,,0.5\n");
                var bt = new ImportStructure(Path.Combine(dir, "mv.txt"));
                bt.DataFilename = Path.Combine(dir, "results.txt");
                // A column bound to nothing, as a structure file older than bound columns leaves it.
                bt.dataProperties.CustomProperty("Entry").BoundColumnName = null;

                Assert.True(ds.ImportAndMergeDataFile(bt, DataSource.DataImportActionEnum.Replace));

                Assert.Equal(new[] { "1|1|DNT|0.02|6|0.08|", "1|2|PLG||6|0.06|", "2|3|PLG|0.045|3|0.055|1", "3|2|DNT||6||" },
                    ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4}|{5}|{6}", r["Row"], r["Tube"], r["Code"], r["Actual Wall Loss"], r["Tube O.D."], r["Remaining Wall"], r["Offset Y pos"])).ToArray());

                // A result the import cannot read (a remaining wall that is no number) stops it,
                // and the import says it failed.
                File.WriteAllText(Path.Combine(dir, "results.txt"), "1,Section 1,1,3,0.5,0,,ID,PLG,1,TS1,2,0.5,,,n/a,,,0.5\n");
                Assert.False(ds.ImportAndMergeDataFile(bt, DataSource.DataImportActionEnum.Append));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // A scan line imported into a section on its own: a blank field whose column repeats the
        // previous row's value takes it from the line imported before.
        [Fact]
        public void ScanLineRepeatsThePreviousLinesValueInABlankField()
        {
            var project = new TubeProUI.Project(true);
            project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            DataSource ds = project.Layout.Sections[0].DataSource;
            ds.DataSourceType = DataSource.DataSourceTypeConstants.Scan;
            var istruc = new ImportStructure(false);
            istruc.BaseProperties.CustomProperty("Data Column Delimiter", true).Value = ",";
            string[] fields = { "Row", "Tube", "Code" }, targets = { "Row", "Col", "Code" };
            for (int i = 0; i < fields.Length; i++)
            {
                GUI.CustomProperty field = istruc.dataProperties.AddCustomProperty(fields[i], i < 2 ? GUI.CustomProperty.PropertyType.Number : GUI.CustomProperty.PropertyType.Text);
                field.ColumnIndex = (i + 1).ToString();
                field.BoundColumnName = targets[i];
            }
            istruc.dataProperties.CustomProperty("Code").RepeatPreviousRowValue = true;

            Assert.True(ds.ImportDataRow(istruc, "1,2,PLG"));
            Assert.True(ds.ImportDataRow(istruc, "1,3,"));

            Assert.Equal(new[] { "1|2|PLG", "1|3|PLG" },
                ds.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => r["Row"] + "|" + r["Tube"] + "|" + r["Code"]).ToArray());
        }

        // Switching the unit set (boiler tube manager, component settings) scales the section,
        // nozzle and boiler tube-end lengths from inches to millimetres and back.
        [Fact]
        public void UnitSwitchScalesLengthsToMillimetresAndBack()
        {
            var project = new TubeProUI.Project(true);
            project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 2, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            var component = project.Layout.Component;
            var section = project.Layout.Sections[0];
            section.Rows[0].SteamSide_TubeEnd.BendRadius = 2;
            double od = section.TubeOD, nozzle = component.Nozzles[0].ID;

            project.Layout.UnitSet = RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI;
            component.ConvertUnits(project.Layout.UnitSet);
            Assert.Equal(od * 25.4, section.TubeOD, 6);
            Assert.Equal(nozzle * 25.4, component.Nozzles[0].ID, 6);
            Assert.Equal(50.8, section.Rows[0].SteamSide_TubeEnd.BendRadius, 6);

            project.Layout.UnitSet = RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.English;
            component.ConvertUnits(project.Layout.UnitSet);
            Assert.Equal(od, section.TubeOD, 6);
            Assert.Equal(2, section.Rows[0].SteamSide_TubeEnd.BendRadius, 6);
        }

        // Switching the unit set scales the section's inspection lengths from inches to
        // millimetres and back.
        [Fact]
        public void UnitSwitchScalesInspectionLengthsToMillimetresAndBack()
        {
            var project = new TubeProUI.Project(true);
            project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 2, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            System.Data.DataTable table = project.Layout.Sections[0].DataSource.dataTable;
            table.Rows.Add()["Tube O.D."] = 2.0;

            project.Layout.UnitSet = RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI;
            Assert.Equal(50.8, (double)table.Rows[0]["Tube O.D."], 6);
            project.Layout.UnitSet = RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.English;
            Assert.Equal(2.0, (double)table.Rows[0]["Tube O.D."], 6);
        }

        // Applying the component settings keeps the header boxes' height and depth.
        [Fact]
        public void ComponentSettingsKeepTheHeaderBoxSizes()
        {
            var component = new TubeProUI.Project(true).Layout.Component;
            double height = component.RearEnd.HeaderBox.Height, depth = component.RearEnd.HeaderBox.Depth, frontHeight = component.FrontEnd.HeaderBox.Height;

            component.ApplyProperties();

            Assert.Equal(height, component.RearEnd.HeaderBox.Height);
            Assert.Equal(depth, component.RearEnd.HeaderBox.Depth);
            Assert.Equal(frontHeight, component.FrontEnd.HeaderBox.Height);
        }

        // The boiler tube manager keeps each row's tube end bends in a boiler file: Cancel and
        // Load read back what Save (or opening the manager) wrote.
        [Fact]
        public void BoilerFileRestoresTheRowsTubeEnds()
        {
            var project = new TubeProUI.Project(true);
            project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 2, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            project.ShapeLayout.Organize();
            project.Layout.Populate(project.ShapeLayout);
            var section = project.Layout.Sections[0];
            var row = section.Rows[1];
            row.SteamSide_TubeEnd.TubeEndType = RENREDOR.TubePro.Classes.Row.BoilerTubeEndType.SwageTwoBend_Steam;
            row.SteamSide_TubeEnd.BendRadius = 4.5;
            row.MudSide_TubeEnd.AngleB = 30;
            string file = Path.GetTempFileName();
            try
            {
                section.WriteBoilerFile(file);
                row.SteamSide_TubeEnd.TubeEndType = RENREDOR.TubePro.Classes.Row.BoilerTubeEndType.StraightOneBend_Steam;
                row.SteamSide_TubeEnd.BendRadius = 1;
                row.MudSide_TubeEnd.AngleB = 0;

                section.ReadBoilerFile(file);
            }
            finally
            {
                File.Delete(file);
            }

            Assert.Equal(RENREDOR.TubePro.Classes.Row.BoilerTubeEndType.SwageTwoBend_Steam, row.SteamSide_TubeEnd.TubeEndType);
            Assert.Equal(4.5, row.SteamSide_TubeEnd.BendRadius);
            Assert.Equal(30, row.MudSide_TubeEnd.AngleB);
        }
    }
}
