/*
 * Tests for report content. They cover report variables resolved by Parsing from project
 * properties, legends, data sources and spreadsheet defined names, along with number formats,
 * filling of document and drawing fields, page images of documents, spreadsheets and custom
 * reports, image placeholders in rich-text reports, PDF output, legend tube classification, and
 * the sizes of legend and result-table pictures. Most tests start from a project with a "Client"
 * text property and make it Globals.Project. The report generators resolve variables against that
 * global, so tests that render set it first. The private helpers build shared fixtures: a client
 * project, a data-source-bound project variable, an "Appendix" document, and a legend fed with
 * inspection findings.
 */
using System.Drawing;
using System.Linq;
using System.Drawing.Imaging;
using GUI;
using GUI.Reporting;
using RENREDOR.Classes.Objects;
using Xunit;

namespace TubeProUI.Tests
{
    public class GuiReportingTests
    {
        private static Project ProjectWithClient()
        {
            var project = new Project(false, true);
            // Every test built on this helper can look for the value "ACME Power" under the
            // property name Client.
            project.BaseProperties.AddCustomProperty("Client", CustomProperty.PropertyType.Text).Value = "ACME Power";
            return project;
        }

        [Fact]
        public void ReportVariablesReadProjectPropertiesAndLegendCounts()
        {
            Project project = ProjectWithClient();
            Legend legend = project.AddLegend((Legend)null, false);
            legend.BaseProperties.CustomProperty("Name").Value = "Main";
            var parsing = new Parsing();

            // A path of the form PRJ\Project\name reads a project property by name. An unknown
            // name gives null, not an empty value.
            Assert.Equal("ACME Power", parsing.parseProjectVariable(project, "DOCVARIABLE \\PRJ\\Project\\Client", null).Value);
            Assert.Null(parsing.parseProjectVariable(project, "DOCVARIABLE \\PRJ\\Project\\Nothing", null));
            // The variable may also be wrapped in braces. LEGENDBASEITEM\Main\TUBE_COUNT reaches
            // the legend through the name set on its "Name" property and returns the layout's tube
            // count as text.
            Assert.Equal(project.Layout.TubeCount.ToString(),
                parsing.parseProjectVariable(project, "{DOCVARIABLE \\LEGENDBASEITEM\\Main\\TUBE_COUNT}", null).Value);
        }

        // A formula variable that reads a text variable works it out as a spreadsheet does.
        [Fact]
        public void FormulaVariableJoinsTextVariables()
        {
            CustomProperty label = ProjectWithClient().BaseProperties.AddCustomProperty("Label", CustomProperty.PropertyType.Formula);
            // In the formula, [Client] is replaced by the Client property's value and & joins the
            // two texts, so the result is "ACME Power" followed by " Ltd".
            label.Formula = "=[Client] & \" Ltd\"";

            Assert.Equal("ACME Power Ltd", label.Value);
        }

        // {DAS\source\Column[n]} reads record n, [MAX] the last record; underscores in the
        // path stand for spaces.
        [Fact]
        public void DataSourceVariablesReadTheIndexedRecord()
        {
            Project project = new Project(false, true);
            RENREDOR.Classes.Objects.DataSource ds = project.AddDataSource();
            // The source is named "Tube Data" with a space, while the variable paths below write
            // Tube_Data.
            ds.BaseProperties.CustomProperties["NAME"].Value = "Tube Data";
            ds.dataTable.Columns.Add("Code", typeof(string));
            ds.dataTable.Rows.Add("PLG");
            ds.dataTable.Rows.Add("OK");
            ds.dataTable.Rows.Add("CRK");
            var parsing = new Parsing();

            // Record indexes count from 0, so Code[1] is the second row, "OK". [MAX] is the last
            // row, "CRK", and a source name that is not found gives null.
            Assert.Equal("OK", parsing.parseProjectVariable(project, "DOCVARIABLE \\DAS\\Tube_Data\\Code[1]", null).Value);
            Assert.Equal("CRK", parsing.parseProjectVariable(project, "DOCVARIABLE \\DAS\\Tube_Data\\Code[MAX]", null).Value);
            Assert.Null(parsing.parseProjectVariable(project, "DOCVARIABLE \\DAS\\Nothing\\Code[1]", null));
        }

        // A project variable picked from a data source: its columns are report variables of
        // the record the variable points at.
        private static CustomProperty PlantVariable(Project project)
        {
            // The global is set before the bound property is built, so both use the same project.
            Globals.Project = project;
            RENREDOR.Classes.Objects.DataSource plants = project.AddDataSource();
            plants.Name = "Plants";
            plants.dataTable.Columns.Add("Row", typeof(string));
            plants.dataTable.Columns.Add("Code", typeof(string));
            plants.dataTable.Columns.Add("Size", typeof(string));
            plants.dataTable.Rows.Add("1", "PLG", "1.5");
            // BoundColumnNames lists the bound columns separated by semicolons, which gives the
            // property one bound column each for Row, Code and Size.
            CustomProperty plant = project.BaseProperties.AddCustomProperty(new CustomProperty { Name = "Plant", Type = CustomProperty.PropertyType.BoundDataSourceSelector, BoundDataSourceName = "Plants", BoundColumnNames = "Row;Code;Size" });
            // Record 0 is the only row: Row 1, Code PLG, Size 1.5.
            plant.BoundRecordIndex = 0;
            return plant;
        }

        // Move Up and Move Down on a column of a picked variable swap it with its neighbour.
        [Fact]
        public void PickedVariablesColumnMovesPastItsNeighbour()
        {
            Project project = new Project(false, true);
            CustomProperty plant = PlantVariable(project);
            CustomProperty code = plant.BoundColumns.Single(c => c.BoundColumnName == "Code");

            // Passing true moves Code one place down: Row, Code, Size becomes Row, Size, Code.
            project.BaseProperties.ReindexBoundProperties(code, true);
            Assert.Equal(new[] { "Row", "Size", "Code" }, plant.BoundColumnsSortByIndex.Select(c => c.BoundColumnName));

            // Without the flag, each call moves Code one place up: Row, Size, Code becomes Row,
            // Code, Size, then Code, Row, Size.
            project.BaseProperties.ReindexBoundProperties(code);
            project.BaseProperties.ReindexBoundProperties(code);
            Assert.Equal(new[] { "Code", "Row", "Size" }, plant.BoundColumnsSortByIndex.Select(c => c.BoundColumnName));
        }

        // A picked record's number, written with a dot, reads as the same number on a machine
        // whose decimal separator is a comma, as its text does.
        [Fact]
        public void PickedVariablesNumberReadsTheSameInACommaCulture()
        {
            Project project = new Project(false, true);
            CustomProperty size = PlantVariable(project).BoundColumns.Single(c => c.BoundColumnName == "Size");
            size.Value = "1.5"; // as the property grid sets it, into the record
            // The thread's culture is saved and restored in finally, so the German culture set
            // below does not affect later tests on the same thread.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // In de-DE the comma is the decimal separator. Parsing "1.5" with the current
                // culture would not give 1.5, so DValue must read the stored text in a way that
                // does not depend on the culture.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");

                Assert.Equal(1.5, size.DValue);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SpreadsheetNamedCellsAreReportVariables()
        {
            Project project = new Project(false, true);
            XLS xls = project.AddXLS();
            var book = xls.RenderControl.Document;
            book.Worksheets[0].Cells["B2"].Value = 42;
            book.Worksheets[0].Cells["B3"].Value = true;
            // Defined names use the sheet!$col$row form. They are defined as Total and Passed,
            // while the variable below asks for TOTAL, so the lookup must ignore letter case.
            book.DefinedNames.Add("Total", book.Worksheets[0].Name + "!$B$2");
            book.DefinedNames.Add("Passed", book.Worksheets[0].Name + "!$B$3");
            var parsing = new Parsing();

            Assert.Equal("42", parsing.parseProjectVariable(project, "DOCVARIABLE \\DEFNAME\\" + xls.Name + "\\TOTAL", null).Value);
            // A boolean cell's value comes out as "Yes", not as True.
            Assert.Equal("Yes", parsing.parseProjectVariable(project, "DOCVARIABLE \\DEFNAME\\" + xls.Name + "\\Passed", null).Value);
        }

        [Fact]
        public void NumbersAreFormattedAsFractionsPercentsAndLetters()
        {
            var parsing = new Parsing();
            // 2.3 is 18.4 eighths, which rounds to 18/8 and is shown as 2 ¼. Half of sixteen
            // sixteenths is likewise shown as ½.
            Assert.Equal("2 ¼", parsing.FormatNumber("1/8", "2.3"));
            Assert.Equal("1 ½", parsing.FormatNumber("1/16", "1.5"));
            // 2.99 is 23.92 eighths, which rounds to 24/8. The whole part becomes 3 and the
            // leftover fraction is written as 0/1.
            Assert.Equal("3 0/1", parsing.FormatNumber("1/8", "2.99"));
            // The sign is kept in front of a zero whole part.
            Assert.Equal("-0 ½", parsing.FormatNumber("1/16", "-0.5"));
            Assert.Equal("12.5%", parsing.FormatNumber("1.0%", "0.125"));
            // Letter numbering counts like spreadsheet columns, so A to Z are 1 to 26 and 28 is
            // AB. The doubled-letter style instead gives 27 as AA and 28 as BB.
            Assert.Equal("AB", parsing.FormatNumber("AA, AB, AC...", "28"));
            Assert.Equal("BB", parsing.FormatNumber("AA, BB, CC...", "28"));
            Assert.Equal("MCMXCIV", parsing.FormatNumber("IVX (Roman)", "1994"));
            // Input that is not a number comes back unchanged.
            Assert.Equal("x", parsing.FormatNumber("IVX (Roman)", "x"));
        }

        [Fact]
        public void DocumentVariablesAreFilledFromTheProject()
        {
            Project project = ProjectWithClient();
            Globals.Project = project;
            project.AddLegend((Legend)null, false).Name = "Main";
            // The field instructions name the owner type, the owner and the variable after "!".
            // Each {\fldrslt old} result is replaced by the value that was found.
            string rtf = @"{\rtf1 Client: {\field{\*\fldinst DOCVARIABLE CALC PRJ Project!Client}{\fldrslt old}}\par "
                + @"Tubes: {\field{\*\fldinst DOCVARIABLE BASEITEM Active Main!TUBE_COUNT}{\fldrslt old}}\par}";
            var docx = new DOCX(project);
            docx.RenderControl.RtfText = rtf;
            // The last argument is passed as true here but left out in the placeholder tests
            // below.
            new DOCX_ReportGenerator().Render(docx, project, true);
            string filled = docx.RenderControl.RtfText;
            Assert.True(filled.Contains(@"Project!Client}{\fldrslt ACME Power}"), filled);
            Assert.True(filled.Contains(@"Main!TUBE_COUNT}{\fldrslt " + project.Layout.TubeCount + "}"), filled);
            // The word "old" must not be left in any field result once both fields are filled.
            Assert.DoesNotContain("old", filled);
        }

        // A data report's header and footer are RTF whose variables are filled as it prints.
        [Fact]
        public void DataReportHeaderVariablesAreFilledFromTheProject()
        {
            Project project = ProjectWithClient();
            Globals.Project = project;
            string rtf = @"{\rtf1 Client: {\field{\*\fldinst DOCVARIABLE CALC PRJ Project!Client}{\fldrslt old}}\par}";

            // ParseRTF fills the fields of an RTF string and returns the new text, without any
            // DOCX object.
            string filled = new DOCX_ReportGenerator().ParseRTF(project, rtf);

            Assert.True(filled.Contains(@"Project!Client}{\fldrslt ACME Power}"), filled);
        }

        [Fact]
        public void DocumentReportGetsOnePageImagePerPage()
        {
            Project project = ProjectWithClient();
            Globals.Project = project;
            var docx = new DOCX(project);
            // The printing stand-in breaks pages every 60 lines.
            var rtf = new System.Text.StringBuilder(@"{\rtf1 ");
            // With a page break every 60 lines, 70 lines fill one page and spill onto a second.
            for (int i = 1; i <= 70; i++) rtf.Append("Line " + i + @"\par ");
            docx.RenderControl.RtfText = rtf.Append("}").ToString();

            docx.GeneratePageImages();

            Assert.Equal(2, docx.PageImages.Count);
            // Each page is kept as a vector Metafile, not as a bitmap.
            Assert.All(docx.PageImages, page => Assert.IsType<Metafile>(page.Image));
        }

        // A spreadsheet report's PRLX cells show the project's values once its pages are made.
        [Fact]
        public void SpreadsheetReportCellsShowProjectValues()
        {
            Project project = ProjectWithClient();
            Globals.Project = project;
            XLS xls = project.AddXLS();
            var sheet = xls.RenderControl.Document.Worksheets[0];
            // The PRLX function takes one text argument with the owner type and the
            // owner!variable, in the same form as the document fields.
            sheet.Cells["C3"].Formula = "=PRLX(\"PRJ,Project!Client\")";

            // The cell's display text is checked only after GeneratePageImages, which is the step
            // that calculates the PRLX cells.
            xls.GeneratePageImages(false);

            Assert.Equal("ACME Power", sheet.Cells["C3"].DisplayText);
            Assert.Single(xls.PageImages);
        }

        // Measuring a print area for its page leaves a hidden (zero-height) row's value in place.
        [Fact]
        public void SpreadsheetPrintAreaKeepsTheValuesOfHiddenRows()
        {
            Globals.Project = new Project(false, true);
            XLS xls = Globals.Project.AddXLS();
            var sheet = xls.RenderControl.Document.Worksheets[0];
            sheet.Cells["A1"].Value = "shown";
            sheet.Cells["A2"].Value = "hidden";
            // Rows are indexed from 0, so Rows[1] is row 2, the cell A2 that holds "hidden".
            sheet.Rows[1].Height = 0;
            // The print area is set through the defined name _xlnm.Print_Area over A1:B3, which
            // takes in the hidden row.
            sheet.DefinedNames.Add("_xlnm.Print_Area", sheet.Name + "!$A$1:$B$3");

            xls.GeneratePageImages(false);

            Assert.Equal("hidden", sheet.Cells["A2"].DisplayText);
        }

        [Fact]
        public void CustomReportPagesFollowTheLandscapeSetting()
        {
            Globals.Project = new Project(false, true);
            CustomReport report = Globals.Project.AddCustomReport();
            report.GeneratePageImages();
            Image portrait = Assert.Single(report.PageImages).Image;
            Assert.True(portrait.Height > portrait.Width);

            // The second argument to CustomProperty is passed as true here, unlike the other
            // lookups in this file.
            report.BaseProperties.CustomProperty("Page Landscape", true).Value = "Yes";
            // The report is marked as out of date before it is drawn again, which is how the
            // second GeneratePageImages produces the landscape page checked below.
            report.ReportImageUpToDate = false;
            report.GeneratePageImages();
            Image landscape = Assert.Single(report.PageImages).Image;
            Assert.True(landscape.Width > landscape.Height);
        }

        // A project with a client, made the current one, holding the document "Appendix" with
        // the given text.
        private static DOCX currentProjectsAppendix(string rtf)
        {
            Project project = ProjectWithClient();
            Globals.Project = project;
            DOCX appendix = project.AddDocX();
            appendix.Name = "Appendix";
            appendix.RenderControl.RtfText = rtf;
            return appendix;
        }

        // A picture placeholder in the main report ("TYPE|name|first|last") is replaced by the
        // object's pages; every page after the first is marked temporary ("TMP:").
        [Fact]
        public void MainReportPutsTheObjectsPagesAtItsPlaceholder()
        {
            var rtf = new System.Text.StringBuilder(@"{\rtf1 ");
            for (int i = 1; i <= 70; i++) rtf.Append("Line " + i + @"\par ");
            DOCX appendix = currentProjectsAppendix(rtf.Append("}").ToString());
            Project project = Globals.Project;
            var main = new DOCX(project);
            main.RenderControl.RtfText = @"{\rtf1 See below\par}";
            var document = main.RenderControl.Document;
            // The placeholder is a 10 by 10 bitmap, and its Uri holds the object type, the
            // object's name and two page numbers, separated by |.
            document.Images.Insert(document.Range.End, new Bitmap(10, 10)).Uri = "DOC|Appendix|-1|0";

            new DOCX_ReportGenerator().Render(main, project);

            // The 70-line appendix has two pages. The first keeps the placeholder's Uri, and the
            // second is inserted after it with the TMP: prefix.
            Assert.Equal(new[] { "DOC|Appendix|-1|0", "TMP:DOC|Appendix|-1|0" },
                document.Images.Get(document.Range).Cast<DevExpress.XtraRichEdit.API.Native.DocumentImage>().Select(i => i.Uri).ToArray());
        }

        // An object shown in the header and in the body is drawn afresh in both.
        [Fact]
        public void ObjectInHeaderAndBodyIsDrawnInBoth()
        {
            DOCX appendix = currentProjectsAppendix(@"{\rtf1 Appendix\par}");
            Project project = Globals.Project;
            var main = new DOCX(project);
            main.RenderControl.RtfText = @"{\rtf1 See below\par}";
            var document = main.RenderControl.Document;
            // The header's document is opened with BeginUpdateHeader and committed with
            // EndUpdateHeader before the body gets its own copy of the placeholder.
            var header = document.Sections[0].BeginUpdateHeader();
            header.Images.Insert(header.Range.End, new Bitmap(10, 10)).Uri = "DOC|Appendix|1|1";
            document.Sections[0].EndUpdateHeader(header);
            document.Images.Insert(document.Range.End, new Bitmap(10, 10)).Uri = "DOC|Appendix|1|1";

            new DOCX_ReportGenerator().Render(main, project);

            // Both placeholders, in the header and in the body, must end up holding Metafile
            // pages, not the 10 by 10 bitmap.
            Assert.IsType<Metafile>(Assert.Single(header.Images.Get(header.Range)).Image.NativeImage);
            Assert.IsType<Metafile>(Assert.Single(document.Images.Get(document.Range)).Image.NativeImage);
        }

        // An object shown in the data report editor's header and footer is drawn afresh in both.
        [Fact]
        public void ObjectInDataReportHeaderAndFooterIsDrawnInBoth()
        {
            DOCX appendix = currentProjectsAppendix(@"{\rtf1 Appendix\par}");
            var editor = new TubeProUI.DataSources.Forms.DataReportEditor.DataReportEditorControl();
            foreach (var re in new[] { editor.Header, editor.Footer })
                re.Document.Images.Insert(re.Document.Range.End, new Bitmap(10, 10)).Uri = "DOC|Appendix|1|1";

            // UpdateCalculatedValues is the call that draws the objects into the editor's header
            // and footer.
            editor.UpdateCalculatedValues();

            Assert.IsType<Metafile>(Assert.Single(editor.Header.Document.Images).Image.NativeImage);
            Assert.IsType<Metafile>(Assert.Single(editor.Footer.Document.Images).Image.NativeImage);
            // After the editor has drawn the object, the appendix is not flagged as current in the
            // main report.
            Assert.False(appendix.CurrentInMainReport);
        }

        // A data source image placeholder ("DAI|source|column|n") is replaced by the record's image.
        [Fact]
        public void DataSourceImagePlaceholderIsReplacedByTheImage()
        {
            Project project = ProjectWithClient();
            Globals.Project = project;
            RENREDOR.Classes.Objects.DataSource ds = project.AddDataSource();
            ds.BaseProperties.CustomProperties["NAME"].Value = "Photos";
            // The column is inserted at position 0 with the Image type, and the row below stores
            // the picture as a byte array in that column.
            ds.InsertColumn("Photo", 0, CustomProperty.PropertyType.Image);
            ds.dataTable.Rows.Add(new object[] { RENREDOR.Classes.Static.FileHandlingFunctions.ImageToByteArray(new Bitmap(20, 30)) });
            var main = new DOCX(project);
            var document = main.RenderControl.Document;
            // The placeholder names the source, the column and record 0.
            document.Images.Insert(document.Range.End, new Bitmap(10, 10)).Uri = "DAI|Photos|Photo|0";

            new DOCX_ReportGenerator().Render(main, project);

            var image = Assert.Single(document.Images.Get(document.Range));
            // The 20 by 30 picture from the record replaces the 10 by 10 placeholder, as its
            // original size shows.
            Assert.Equal(new SizeF(20, 30), image.OriginalSize);
        }

        // Printing to PDF writes page numbers into the printed copy only.
        [Fact]
        public void PrintToPdfKeepsTheDocumentsPageFields()
        {
            Project project = ProjectWithClient();
            Globals.Project = project;
            var docx = new DOCX(project);
            docx.RenderControl.RtfText = @"{\rtf1 Body\par}";
            var header = docx.RenderControl.Document.Sections[0].BeginUpdateHeader();
            header.AppendText("Page ");
            // A PAGE field follows the text "Page " in the header.
            header.Fields.Create(header.Range.End, "PAGE");
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".pdf");

            docx.PrintToPdf(file, 1, 1, 3, 5);

            // The header's own text is still just "Page " after printing, so the page number was
            // not written into the document.
            Assert.Equal("Page ", header.Text);
            System.IO.File.Delete(file);
        }

        // A document written to a PDF file gives a file that starts as a PDF does.
        [Fact]
        public void DocumentWrittenToPdfFileIsAPdf()
        {
            Project project = ProjectWithClient();
            Globals.Project = project;
            var docx = new DOCX(project);
            docx.RenderControl.RtfText = @"{\rtf1 Body\par}";
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".pdf");

            docx.WriteToPdfFile(file, null);

            // A PDF file starts with the four ASCII bytes %PDF.
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(System.IO.File.ReadAllBytes(file), 0, 4));
            System.IO.File.Delete(file);
        }

        // The findings (row, tube, code) put in the section's inspection data, and a new legend
        // counting the plugged ones.
        private static Legend pluggedLegendOf(RENREDOR.TubePro.Classes.Section section, params object[][] findings)
        {
            // The findings go into the section's own inspection table, whose Row, Tube and Code
            // columns must already exist.
            System.Data.DataTable table = section.DataSource.dataTable;
            foreach (object[] finding in findings)
            {
                System.Data.DataRow row = table.NewRow();
                row["Row"] = finding[0];
                row["Tube"] = finding[1];
                row["Code"] = finding[2];
                table.Rows.Add(row);
            }
            Legend legend = Globals.Project.AddLegend((Legend)null, false);
            // The legend has a single counter, PLUGGED, which matches findings whose Code is PLG.
            legend.AddCounter(new Counter { Name = "PLUGGED", Conditions = "[Code] = 'PLG'" }, true);
            return legend;
        }

        // The legend classifies each tube of a section by the inspection findings at its row and
        // tube number, and counts the tubes of each item.
        [Fact]
        public void LegendClassifiesTheTubesOfTheInspection()
        {
            using (frmMain main = new frmMain())
            {
                // This adds a 3 by 4 tube area named "Section 1". ApplyShapeLayout then turns the
                // shape layout into Layout.Sections.
                Globals.Project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections[0];
                // Two findings are PLG, at row 1 tube 2 and row 2 tube 3. The third, a DNT at row
                // 3 tube 1, matches no counter.
                Legend legend = pluggedLegendOf(section, new object[] { 1, 2, "PLG" }, new object[] { 2, 3, "PLG" }, new object[] { 3, 1, "DNT" });

                legend.Calculate(section.GetAllTubes());

                // The counter's value comes back as text: two plugged tubes.
                Assert.Equal("2", legend.GetCounterValue("PLUGGED", false));
                // Classification 0 marks tubes matched by the legend's first item, the PLUGGED
                // counter, and only the two PLG positions should have it.
                Assert.Equal(new[] { "1,2", "2,3" }, section.GetAllTubes().Where(t => t.Classification == 0).Select(t => t.RowIndex + "," + t.TubeIndex).ToArray());
            }
        }

        // A section numbered by assigned rows and tubes (as a TMI project's): a finding whose row
        // lies outside the layout is left out, and the findings after it still classify their
        // tubes.
        [Fact]
        public void LegendClassifiesTheTubesAfterAFindingOutsideTheLayout()
        {
            using (frmMain main = Walk.mainWithGrid())
            {
                RENREDOR.TubePro.Classes.Section section = Globals.Project.Layout.Sections[0];
                // With Assigned direction, findings are matched by each tube's assigned numbers.
                // The loop copies the layout numbers into them so that the finding positions still
                // line up.
                section.RowDirection = RENREDOR.TubePro.Classes.Section.DirectionEnum.Assigned;
                foreach (RENREDOR.TubePro.Classes.Tube t in section.GetAllTubes())
                {
                    t.AssignedRowIndex = t.RowIndex;
                    t.AssignedTubeIndex = t.TubeIndex;
                }
                // Row 9 is outside the layout. It comes before the 2,3 finding, which must still
                // classify its tube.
                Legend legend = pluggedLegendOf(section, new object[] { 9, 1, "PLG" }, new object[] { 2, 3, "PLG" });

                legend.Calculate(section.GetAllTubes());

                Assert.Equal(new[] { "2,3" }, section.GetAllTubes().Where(t => t.Classification == 0).Select(t => t.RowIndex + "," + t.TubeIndex).ToArray());
            }
        }

        [Fact]
        public void LegendPictureGrowsWithItsItems()
        {
            Legend legend = new Project(false, true).AddLegend((Legend)null, false);
            legend.Vertical = true;
            legend.AddCounter(new Counter { Name = "PLUGGED" }, true);
            Image one = new LegendReportGenerator().GetImage(legend);
            legend.AddCounter(new Counter { Name = "SHIELDED" }, true);
            Image two = new LegendReportGenerator().GetImage(legend);

            Assert.NotNull(one);
            // In a vertical legend each added item makes the picture taller.
            Assert.True(two.Height > one.Height);
        }

        // A horizontal legend starts a new column after NumRows + 1 items; the picture must hold
        // every column, not the first one alone, and the rows under the header (from 550 twips
        // down, 250 each; 15 twips a pixel).
        [Fact]
        public void HorizontalLegendPictureHoldsAllItsColumns()
        {
            Legend legend = new Project(false, true).AddLegend((Legend)null, false);
            legend.Vertical = false;
            // With NumRows at 1, a column holds two items, so the third counter starts a second
            // column.
            legend.NumRows = 1;
            legend.AddCounter(new Counter { Name = "PLUGGED" }, true);
            Image oneColumn = new LegendReportGenerator().GetImage(legend);
            legend.AddCounter(new Counter { Name = "SHIELDED" }, true);
            legend.AddCounter(new Counter { Name = "CRACKED" }, true);
            Image twoColumns = new LegendReportGenerator().GetImage(legend);

            // Two columns must be wider than one and a half single-column pictures.
            Assert.True(twoColumns.Width > oneColumn.Width * 3 / 2, oneColumn.Width + " " + twoColumns.Width);
            // The header takes 550 twips and each of the two rows 250, which is 1050 twips, or at
            // least 70 pixels at 15 twips a pixel.
            Assert.True(twoColumns.Height * 15 >= 550 + 2 * 250, twoColumns.Height.ToString());
        }

        // Nothing is counted in an empty project, so "Display Only Counted Items" leaves every
        // block empty; the auto-sized picture is still drawn, only narrower.
        [Fact]
        public void ResultTablePictureLeavesOutUncountedItemsWhenAsked()
        {
            Project project = new Project(false, true);
            Legend legend = project.AddLegend((Legend)null, false);
            legend.AddCounter(new Counter { Name = "PLUGGED" }, true);
            legend.AddCounter(new Counter { Name = "SHIELDED" }, true);
            ResultTable table = project.AddResultTable(new ResultTable(project, legend));
            table.BaseProperties.CustomProperty("Column Sizing").Value = "Auto";
            table.BaseProperties.CustomProperty("Display Only Counted Items").Value = "No";
            // Changing a property does not redraw the table. The image is marked out of date
            // before each GeneratePageImages.
            table.ReportImageUpToDate = false;
            table.GeneratePageImages();
            Image all = table.PageImages[0].Image;
            table.BaseProperties.CustomProperty("Display Only Counted Items").Value = "Yes";
            table.ReportImageUpToDate = false;
            table.GeneratePageImages();
            Image counted = table.PageImages[0].Image;
            Assert.Single(table.PageImages);
            // Leaving out the uncounted items empties every block, so the picture drawn with "Yes"
            // comes out narrower than the one with "No".
            Assert.True(all.Width > counted.Width);
        }

        // With fixed column sizing each block is "Column Width" inches wide, and the picture holds
        // every block and the row under the header (from 550 twips down, 250 a row).
        [Fact]
        public void FixedWidthResultTablePictureHoldsAllItsBlocks()
        {
            Project project = new Project(false, true);
            Legend legend = project.AddLegend((Legend)null, false);
            legend.AddCounter(new Counter { Name = "PLUGGED" }, true);
            legend.AddCounter(new Counter { Name = "SHIELDED" }, true);
            var table = new ResultTable(project, legend);
            table.BaseProperties.CustomProperty("Display Only Counted Items").Value = "No";
            table.BaseProperties.CustomProperty("Column Sizing").Value = "Fixed";
            table.BaseProperties.CustomProperty("Column Width").Value = "3";
            table.BaseProperties.CustomProperty("Number of Blocks").Value = "2";

            Image image = new ResultTableReportGenerator().GetImage(table);

            // Two blocks of 3 inches each at 96 pixels an inch come to at least 576 pixels.
            Assert.True(image.Width >= 2 * 3 * 96, image.Width.ToString());
            // The header plus one row is 800 twips, which is at least 54 pixels at 15 twips a
            // pixel.
            Assert.True(image.Height * 15 >= 550 + 250, image.Height.ToString());
        }

        // With auto sizing each block is followed by its gap and widened to hold the symbol
        // header: two blocks of one row are twice as wide as one block of both rows, and a longer
        // symbol header widens the picture.
        [Fact]
        public void AutoWidthResultTablePictureHoldsAllItsBlocks()
        {
            Project project = new Project(false, true);
            Legend legend = project.AddLegend((Legend)null, false);
            legend.AddCounter(new Counter { Name = "PLUGGED", Caption = "Plugged" }, true);
            legend.AddCounter(new Counter { Name = "PLUGGED2", Caption = "Plugged" }, true);
            var table = new ResultTable(project, legend);
            table.BaseProperties.CustomProperty("Display Only Counted Items").Value = "No";
            table.BaseProperties.CustomProperty("Column Sizing").Value = "Auto";
            table.BaseProperties.CustomProperty("Number of Blocks").Value = "1";
            Image oneBlock = new ResultTableReportGenerator().GetImage(table);
            table.BaseProperties.CustomProperty("Number of Blocks").Value = "2";
            Image twoBlocks = new ResultTableReportGenerator().GetImage(table);
            // The longer symbol header widens every block, so the whole picture gets wider.
            table.BaseProperties.CustomProperty("Symbol Text").Value = "Symbol of the finding";
            Image wideHeader = new ResultTableReportGenerator().GetImage(table);

            // With two items, one block holds both rows and two blocks hold one row each. The
            // widths are allowed to differ by 2 pixels from exact doubling to cover rounding.
            Assert.InRange(twoBlocks.Width, 2 * oneBlock.Width - 2, 2 * oneBlock.Width + 2);
            Assert.True(wideHeader.Width > twoBlocks.Width, twoBlocks.Width + " " + wideHeader.Width);
        }

        // A legend column width of 0 sizes a vertical table to its widest caption.
        [Fact]
        public void VerticalResultTableWithAutoWidthFitsItsCaptions()
        {
            Project project = new Project(false, true);
            Legend legend = project.AddLegend((Legend)null, false);
            legend.AddCounter(new Counter { Name = "PLUGGED" }, true);
            var table = new ResultTable(project, legend);
            legend.Vertical = true;
            // The legend's settings change after the table is built and before GetImage, which
            // reads them when it draws.
            legend.ColumnWidth = 0;

            Image image = new ResultTableReportGenerator().GetImage(table);

            // The width must be at least 1 pixel and at most 4 inches at 96 pixels an inch, which
            // is 384 pixels.
            Assert.InRange(image.Width, 1, 4 * 96);
        }

        [Fact]
        public void ResultTableCopyKeepsItsLegendAndSettings()
        {
            Project project = new Project(false, true);
            Legend legend = project.AddLegend((Legend)null, false);
            legend.Name = "Tubes";
            ResultTable table = project.AddResultTable(new ResultTable(project, legend));
            table.BaseProperties.CustomProperty("Number of Blocks").Value = "3";
            table.BaseProperties.CustomProperty("QTY Color").Color = Color.Red;

            ResultTable copy = table.Clone();

            // The copy points to the same Legend object, not a copy of it.
            Assert.Same(legend, copy.Legend);
            Assert.Equal("3", copy.BaseProperties.CustomProperty("Number of Blocks").Value);
            // The colours are compared through ToArgb, since Color equality also looks at how a
            // colour was named.
            Assert.Equal(Color.Red.ToArgb(), copy.BaseProperties.CustomProperty("QTY Color").Color.ToArgb());
        }

        [Fact]
        public void DrawingReportGetsItsPageImage()
        {
            Project project = ProjectWithClient();
            var dwg = new DWG(project);
            dwg.RenderControl.AddObject(WELRONEX.MetaDraw.ObjectTypes.aText, 0, 0, 1000, 200);
            // The tag is set on the text object just added, which AddObject left current.
            dwg.RenderControl.set_ObjTags("DOCVARIABLE", "Client");

            dwg.GeneratePageImages(true);

            Assert.Single(dwg.PageImages);
            Assert.NotNull(dwg.PageImages[0].Image);
        }

        [Fact]
        public void DrawingTextTagsAreFilledFromTheProjectAndLegend()
        {
            Project project = ProjectWithClient();
            Legend legend = project.AddLegend((Legend)null, false);
            legend.Name = "Main";
            var dwg = new DWG(project);
            WELRONEX.MetaDraw.MetaDraw md = dwg.RenderControl;
            var plain = md.AddObject(WELRONEX.MetaDraw.ObjectTypes.aText, 0, 0, 1000, 200);
            // The text is filled from the Client variable of the project named in the OWNERTYPE
            // and OWNERNAME tags.
            md.set_ObjTags("DOCVARIABLE", "Client");
            md.set_ObjTags("OWNERTYPE", "PRJ");
            md.set_ObjTags("OWNERNAME", "Project");
            var placeholder = md.AddObject(WELRONEX.MetaDraw.ObjectTypes.aText, 0, 300, 1000, 500);
            // With empty owner tags, the text is used as a template and [Client] inside it is
            // replaced, giving "Site of ACME Power".
            md.set_ObjTags("DOCVARIABLE", "Site of [Client]");
            md.set_ObjTags("OWNERTYPE", "");
            md.set_ObjTags("OWNERNAME", "");
            var count = md.AddObject(WELRONEX.MetaDraw.ObjectTypes.aText, 0, 600, 1000, 800);
            md.set_ObjTags("DOCVARIABLE", "TUBE_COUNT");
            // COUNTER and LEGEND_NAME send the variable to the legend "Main", so TUBE_COUNT gives
            // the layout's tube count.
            md.set_ObjTags("COUNTER", "1");
            md.set_ObjTags("LEGEND_NAME", "Main");

            new MD_ReportGenerator().Render(dwg, project, null, true);

            // Each handle returned by AddObject is made current again, because Text reads the
            // current object.
            md.Current = plain;
            Assert.Equal("ACME Power", md.Text);
            md.Current = placeholder;
            Assert.Equal("Site of ACME Power", md.Text);
            md.Current = count;
            Assert.Equal(project.Layout.TubeCount.ToString(), md.Text);
        }
    }
}
