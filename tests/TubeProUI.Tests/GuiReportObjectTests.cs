/*
 * Round-trip and editor tests for the GUI's report objects. Most tests build an object, write it
 * through its WriteToFile method to a memory stream, a temp file or a whole project file, then
 * read it into a fresh object and compare fields. The later tests drive editor pieces directly: a
 * DevExpress property grid filled from a property set and collected back into it, the drawing
 * editor's line panel read through its private fields, paper size conversion, and MDTable's
 * conversions between drawing tables and spreadsheet workbooks. Some tests set the shared
 * TubeProUI.Globals.Project or create a frmMain, after which Globals.Project holds the project
 * that form works on.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using GUI;
using GUI.Elements;
using GUI.Views;
using Xunit;

namespace TubeProUI.Tests
{
    public class GuiReportObjectTests
    {
        [Fact]
        public void PageSetupIsSavedAndLoadedAgain()
        {
            var saved = new PageSetup();
            // Only LeftMargin and BottomMargin are changed; RightMargin is left alone so the later
            // check of 177 covers a margin the test never set.
            saved.LeftMargin = 500;
            saved.BottomMargin = 120;
            // The custom properties must already exist on a new PageSetup, because the test writes
            // their values without adding them first.
            saved.BaseProperties.CustomProperty("Location").Value = "Top";
            saved.BaseProperties.CustomProperty("Watermark Text").Value = "DRAFT";
            // The font is saved with its size and style, and the checks below read both back: 12
            // points and bold.
            saved.BaseProperties.CustomProperty("Watermark Font").Font = new Font("Arial", 12f, FontStyle.Bold);

            var stream = new MemoryStream();
            saved.WriteToFile(new BinaryWriter(stream));
            // The writer leaves the stream positioned at its end, so it is rewound before reading;
            // a BinaryReader started at the end would hit end of stream on its first read.
            stream.Position = 0;
            var loaded = new PageSetup();
            loaded.ReadFromFile(new BinaryReader(stream));

            Assert.Equal(500, loaded.LeftMargin);
            Assert.Equal(120, loaded.BottomMargin);
            // RightMargin was never assigned on either object, so 177 is whatever PageSetup gives
            // a margin nobody set, carried through the write and read.
            Assert.Equal(177, loaded.RightMargin);
            Assert.Equal("Top", loaded.BaseProperties.CustomProperty("Location").Value);
            Assert.Equal("DRAFT", loaded.BaseProperties.CustomProperty("Watermark Text").Value);
            Font font = loaded.BaseProperties.CustomProperty("Watermark Font").Font;
            Assert.Equal(12f, font.Size);
            Assert.True(font.Bold);
        }

        [Fact]
        public void SymbolIsSavedAndLoadedAgain()
        {
            // The shape is given to the constructor, while the loaded symbol is made with the
            // parameterless one, so the shape check proves the shape was read from the stream.
            var saved = new Symbol(Symbol.SymbolShape.Square);
            saved.Filled = false;
            saved.Name = "PLUG";
            saved.Text = "P";
            // The colour is compared with ToArgb below because Color equality also compares how a
            // colour was made, not only its channels.
            saved.Color = Color.FromArgb(255, 10, 20, 30);

            var stream = new MemoryStream();
            saved.WriteToFile(new BinaryWriter(stream));
            stream.Position = 0;
            var loaded = new Symbol();
            loaded.ReadFromFile(new BinaryReader(stream));

            Assert.Equal(Symbol.SymbolShape.Square, loaded.Shape);
            Assert.False(loaded.Filled);
            Assert.Equal("PLUG", loaded.Name);
            Assert.Equal("P", loaded.Text);
            Assert.Equal(saved.Color.ToArgb(), loaded.Color.ToArgb());
            // Visible is never set, so the check only requires that whatever value the saved
            // symbol has comes back unchanged.
            Assert.Equal(saved.Visible, loaded.Visible);
        }

        [Fact]
        public void LegendFileKeepsItsCountersAndMacros()
        {
            // A legend is created through its project, and the loaded legend below is built on the
            // same project before it reads the file.
            var project = new TubeProUI.Project(false, true);
            Legend saved = project.AddLegend((Legend)null, false);
            saved.Name = "Plugs";
            // The second argument to AddCounter and AddMacro becomes the item's Visible flag, as
            // the checks on BaseItems[0] and BaseItems[1] show: true for the counter, false for
            // the macro.
            saved.AddCounter(new RENREDOR.Classes.Objects.Counter { Name = "PLUGGED", Conditions = "Code = 'PLG'" }, true);
            saved.AddMacro(new RENREDOR.Classes.Objects.Macro { Name = "TWICE", Script = "[PLUGGED] * 2" }, false);
            // GetTempFileName creates an empty file; WriteToFile then replaces its contents, and
            // the finally block deletes it whether or not an assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                saved.WriteToFile(file);
                var loaded = new Legend(project);
                loaded.ReadFromFile(file);

                Assert.Equal("Plugs", loaded.Name);
                // Items must come back in the order they were added, counter first and macro
                // second, with their names intact.
                Assert.Equal(new[] { "PLUGGED", "TWICE" }, loaded.BaseItems.ConvertAll(b => b.Item.Name));
                Assert.Equal("Code = 'PLG'", ((RENREDOR.Classes.Objects.Counter)loaded.BaseItems[0].Item).Conditions);
                Assert.Equal("[PLUGGED] * 2", ((RENREDOR.Classes.Objects.Macro)loaded.BaseItems[1].Item).Script);
                Assert.True(loaded.BaseItems[0].Visible);
                Assert.False(loaded.BaseItems[1].Visible);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AttachedFileIsSavedAndLoadedWithItsContents()
        {
            string original = Path.GetTempFileName();
            string exported = Path.GetTempFileName();
            try
            {
                File.WriteAllText(original, "inspection notes");
                var project = new TubeProUI.Project(false, true);
                // The attachment is made with this project and the global is pointed at the same
                // one, so both routes lead to a single project.
                TubeProUI.Globals.Project = project;
                var saved = new FileAttachment(project);
                // LoadOriginalFile takes the file's contents and name; the source file can then be
                // deleted, because the checks read only the loaded copy.
                saved.LoadOriginalFile(original);
                var stream = new MemoryStream();
                saved.WriteToFile(new BinaryWriter(stream));
                stream.Position = 0;
                var loaded = new FileAttachment(project);
                loaded.ReadFromFile(new BinaryReader(stream));
                // ExportFile writes the attachment's stored bytes to a path. Reading that file
                // back proves the contents travelled through the stream, not just the name.
                loaded.ExportFile(exported);

                // Name keeps only the file name without its directory, as Path.GetFileName gives
                // it.
                Assert.Equal(Path.GetFileName(original), loaded.Name);
                Assert.Equal("inspection notes", File.ReadAllText(exported));
            }
            finally
            {
                File.Delete(original);
                File.Delete(exported);
            }
        }

        // The report objects of a project come back from its file: charts, custom reports,
        // drawings, documents, spreadsheets and the layout's views. (Result tables are in the
        // file only from version 2.002, which the unlicensed copy does not write.)
        [Fact]
        public void ReportObjectsComeBackFromTheProjectFile()
        {
            // A fresh GUID name avoids clashes with other runs; the extension is the one the
            // project file is saved under.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".T6PRJ");
            using (TubeProUI.frmMain main = new TubeProUI.frmMain())
            {
                // Creating frmMain sets Globals.Project, so the project the form will save is
                // picked up here.
                TubeProUI.Project saved = TubeProUI.Globals.Project;
                main.AddNewChart().Name = "Plugs by row";
                CustomReport report = main.AddCustomReport();
                report.Name = "Summary";
                report.RenderControl.Landscape = true;
                // The new project already holds a drawing, a spreadsheet, a layout section with a
                // view, a 2D multiview and a 3D model view. The lines below index [0] on each
                // without adding any.
                WELRONEX.MetaDraw.MetaDraw md = ((DWG)saved.Drawings[0]).RenderControl;
                // AddObject makes the new text object current, so the Text assignment on the next
                // line applies to it.
                md.AddObject(WELRONEX.MetaDraw.ObjectTypes.aText, 0, 0, 1000, 200);
                md.Text = "Cover";
                DOCX doc = saved.AddDocX();
                doc.Name = "Findings";
                doc.RenderControl.RtfText = @"{\rtf1 Tube 4 is cracked\par}";
                ((XLS)saved.Spreadsheets[0]).RenderControl.Document.Worksheets[0].Cells["B2"].Value = 42;
                saved.Layout.Sections[0].Views[0].BaseProperties.CustomProperty("Left Text Prefix").Value = "R";
                ((MultiView2D)saved.Layout.MultiView2Ds[0]).ViewName = "Overview";
                ((ModelView3D)saved.ModelView3Ds[0]).AddSnapshot();
                // The project is saved through the form, not through Project directly.
                main.SaveProject(file);

                var opened = new TubeProUI.Project(true);
                // ReadFromFile returns null when it succeeds; any other return value fails the
                // test.
                Assert.Null(opened.ReadFromFile(file, false));

                Assert.Equal("Plugs by row", Assert.Single(opened.Charts).Name);
                var openedReport = (CustomReport)Assert.Single(opened.CustomReports);
                Assert.Equal("Summary", openedReport.Name);
                Assert.True(openedReport.RenderControl.Landscape);
                WELRONEX.MetaDraw.MetaDraw openedMd = ((DWG)opened.Drawings[0]).RenderControl;
                // After loading, the drawing's current object is not the text, so the test selects
                // the first object before reading its Text.
                openedMd.Current = WELRONEX.MetaDraw.ObjHandle.ObjAllFirst;
                openedMd.ObjMove(WELRONEX.MetaDraw.ObjMove.ObjMoveFirstAll);
                Assert.Equal("Cover", openedMd.Text);
                // The new project already held a document named "Main"; "Findings" follows it, so
                // the document list keeps its order through save and load.
                Assert.Equal(new[] { "Main", "Findings" }, opened.Documents.Select(d => d.Name).ToArray());
                Assert.Contains("Tube 4 is cracked", ((DOCX)opened.Documents[1]).RenderControl.RtfText);
                // The cell value is compared through ToString, since the loaded value is a
                // spreadsheet cell value and not the int that was written.
                Assert.Equal("42", ((XLS)opened.Spreadsheets[0]).RenderControl.Document.Worksheets[0].Cells["B2"].Value.ToString());
                Assert.Equal("R", opened.Layout.Sections[0].Views[0].BaseProperties.CustomProperty("Left Text Prefix").Value);
                Assert.Equal("Overview", ((MultiView2D)opened.Layout.MultiView2Ds[0]).ViewName);
                // Two snapshots are expected after a single AddSnapshot call.
                Assert.Equal(2, ((ModelView3D)opened.ModelView3Ds[0]).Snapshots.Count);
            }
            // The file is deleted after the form is disposed.
            File.Delete(file);
        }

        // The editors show an object's properties in a grid and take the edited values back.
        [Fact]
        public void ValueEditedInThePropertyGridIsCollectedBack()
        {
            Legend legend = new TubeProUI.Project(false, true).AddLegend((Legend)null, false);
            var grid = new DevExpress.XtraVerticalGrid.VGridControl();
            var io = new GUI.IO();
            // LoadActiveScreen fills the grid from the property set. Each row that stands for a
            // property carries that CustomProperty in its Tag.
            io.LoadActiveScreen(legend.BaseProperties, grid);
            // Only the child rows of the top-level rows are searched, and Single fails if "Number
            // of Rows" is missing or appears twice.
            DevExpress.XtraVerticalGrid.Rows.BaseRow row = grid.Rows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>()
                .SelectMany(r => r.ChildRows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>())
                .Single(r => ((CustomProperty)r.Tag).Name == "Number of Rows");
            // A new legend starts with 5 rows, and the grid shows the value as text.
            Assert.Equal("5", row.Properties.Value);

            row.Properties.Value = "7";
            // CollectActiveScreen reads every tagged row back into its property, so the edit
            // reaches the legend without any other call.
            io.CollectActiveScreen(grid);

            Assert.Equal("7", legend.BaseProperties.CustomProperty("Number of Rows").Value);
        }

        // Selecting a dash-dot-dot line in the drawing editor shows its style in the line panel,
        // and the panel goes on to show the line's direction lock.
        [Fact]
        public void LinePanelShowsADashDotDotLine()
        {
            using (var md = new WELRONEX.MetaDraw.MetaDraw())
            using (var properties = new NordeNix.Control.LorleVoProperties())
            {
                md.CreateControl();
                // The properties control follows the drawing through MD and reads the current
                // object when it is told the selection changed.
                properties.MD = md;
                md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Line, 100, 100, 900, 100);
                md.LineStyle = WELRONEX.MetaDraw.LineStyle.mdDashDotDot;
                // The tag applies to the line just added, because AddObject left it current; a
                // value of 2 is expected to select the third direction option.
                md.set_ObjTags("linedirection", 2);

                // Only the SelectionChanged notice makes the panel reread the current object.
                // Without it, the panel's controls keep whatever they showed before.
                properties.NotifyChange(new WELRONEX.MetaDraw.ChangeEventArgs(WELRONEX.MetaDraw.ChangeType.SelectionChanged));

                // The panel and its controls are private fields, reached by reflection. If any of
                // the names styleLine1, cmbLineType or optDirection is renamed, GetField returns
                // null and the test throws a NullReferenceException.
                object panel = typeof(NordeNix.Control.LorleVoProperties).GetField("styleLine1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(properties);
                Func<string, object> field = name => typeof(NordeNix.Control.Style.StyleLine).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                Assert.Equal("Dash Dot Dot", ((DevExpress.XtraEditors.ImageComboBoxEdit)field("cmbLineType")).Text);
                Assert.Equal(2, ((DevExpress.XtraEditors.RadioGroup)field("optDirection")).SelectedIndex);
            }
        }

        // A5 paper is given in inches (at Letter size), so its unit multiplier is the inch one:
        // the size in twips is the size in its unit times that multiplier.
        [Fact]
        public void A5PaperSizeInTwipsIsItsSizeTimesItsUnitMultiplier()
        {
            var sizes = new NordeNix.Control.Style.SupportClasses.PaperSizes();

            // The second argument chooses the result's unit: false gives the size in the paper's
            // own unit, true gives it in twips.
            Tuple<double, double> inUnits = sizes.PaperSize((int)System.Drawing.Printing.PaperKind.A5, false);
            Tuple<double, double> inTwips = sizes.PaperSize((int)System.Drawing.Printing.PaperKind.A5, true);

            Assert.Equal("in", sizes.UnitString((int)System.Drawing.Printing.PaperKind.A5));
            // The width in twips must equal the width in inches times the multiplier exactly, with
            // no rounding between the two calls.
            Assert.Equal(inTwips.Item1, inUnits.Item1 * sizes.PaperUnitMultiplier(System.Drawing.Printing.PaperKind.A5));
        }

        // A table dropped from the drawing toolbox is a group of bordered cells at the drop point.
        [Fact]
        public void ToolboxTableIsAGroupOfBorderedCells()
        {
            var md = new WELRONEX.MetaDraw.MetaDraw();
            md.CreateControl();

            // The table is built at (300, 200) with 1.0 by 1.0 cells in a 2 by 3 grid. The bounds
            // check below puts the first coordinate on Y and the second on X.
            WELRONEX.MetaDraw.ObjHandle table = new MDTable().GenerateMDTableFromCoords(md, 300, 200, 1.0, 1.0, 2, 3);

            md.Current = table;
            Assert.Equal(true, md.get_ObjTags("TABLE"));
            Rectangle bounds = md.ObjGetBounds(WELRONEX.MetaDraw.CoordType.ctLogical);
            // Point takes X then Y, so (200, 300) is the drop point given above in the other
            // order.
            Assert.Equal(new Point(200, 300), bounds.Location);
            int cells = 0, lines = 0;
            // ObjMoveChild steps into the group's first child, and ObjMoveNext walks its siblings
            // until Current falls to ObjAllNull or below.
            md.ObjMove(WELRONEX.MetaDraw.ObjMove.ObjMoveChild);
            while (md.Current > WELRONEX.MetaDraw.ObjHandle.ObjAllNull)
            {
                if (md.ObjType == WELRONEX.MetaDraw.ObjectTypes.otString) cells++;
                if (md.ObjType == WELRONEX.MetaDraw.ObjectTypes.otLine) lines++;
                md.ObjMove(WELRONEX.MetaDraw.ObjMove.ObjMoveNext);
            }
            Assert.Equal(6, cells);
            // The 2 by 3 grid gives 6 string cells, each with its own four border lines, so 6 × 4
            // = 24 lines.
            Assert.Equal(6 * 4, lines);
        }

        // A table of an older drawing keeps each cell's borders as a bit mask: a cell with the
        // left border alone gets no right border in the workbook.
        [Fact]
        public void DrawnTableCellWithTheLeftBorderAloneHasNoRightBorder()
        {
            var md = new WELRONEX.MetaDraw.MetaDraw();
            md.CreateControl();
            // With the main container current and opened, the group is added at the top level;
            // opening the group in turn places the string inside it.
            md.Current = WELRONEX.MetaDraw.ObjHandle.MainContainer;
            md.ObjOpened = true;
            md.AddObject(WELRONEX.MetaDraw.ObjectTypes.otGroup, 0, 0, 1440, 1440);
            WELRONEX.MetaDraw.ObjHandle table = md.Current;
            // This table is marked the older way, by an IsTable tag on a group of cells, not by
            // the TABLE tag the toolbox writes.
            md.set_ObjTags("IsTable", true);
            md.ObjOpened = true;
            md.AddObject(WELRONEX.MetaDraw.ObjectTypes.otString, 0, 0, 1440, 1440);
            // The cell's col and row tags count from 1, and the check below reads the cell back at
            // worksheet position [0, 0].
            md.set_ObjTags("col", 1);
            md.set_ObjTags("row", 1);
            // A Border mask of 1 stands for the left border alone, so the workbook cell gets a
            // thin left edge and no right edge.
            md.set_ObjTags("Border", 1);
            // GenerateXLSTableFromMD works on the drawing's current object, so the group is made
            // current again after the cell was added.
            md.Current = table;
            var sc = new DevExpress.XtraSpreadsheet.SpreadsheetControl();

            // The top and left outputs are not needed for these checks.
            new MDTable().GenerateXLSTableFromMD(md, sc, out int top, out int left);

            DevExpress.Spreadsheet.Borders borders = sc.ActiveWorksheet.Cells[0, 0].Borders;
            Assert.Equal(DevExpress.Spreadsheet.BorderLineStyle.Thin, borders.LeftBorder.LineStyle);
            Assert.Equal(DevExpress.Spreadsheet.BorderLineStyle.None, borders.RightBorder.LineStyle);
        }

        // A table keeps its workbook in the drawing; the workbook read back from the drawing
        // holds the table's cells.
        [Fact]
        public void TableWorkbookComesBackFromTheDrawing()
        {
            var md = new WELRONEX.MetaDraw.MetaDraw();
            md.CreateControl();
            var sc = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            sc.ActiveWorksheet.Cells[0, 0].Value = "Tube 4";
            // The table handle that is returned is made current, because GenerateXLSTableFromMD
            // reads back from the current object.
            md.Current = new MDTable().GenerateMDTableFromXLS(md, sc, 300, 200);
            var read = new DevExpress.XtraSpreadsheet.SpreadsheetControl();

            new MDTable().GenerateXLSTableFromMD(md, read, out int top, out int left);

            Assert.Equal("Tube 4", read.ActiveWorksheet.Cells[0, 0].DisplayText);
        }
    }
}
