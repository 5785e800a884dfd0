/*
 * Tests that drive frmMain's menu commands and the dialogs they open, answering each dialog the
 * way a user would. Each test first registers a handler with whenShown for the form it expects and
 * only then runs the command through menu, ribbon or a frmMain method, because the dialog is modal
 * and the handler is the only code that runs while it is up. A handler sets controls reached by
 * their field names through field, clicks buttons, and may register further handlers for message
 * boxes and file dialogs before the click that opens them. Once the command returns, the result is
 * read from Globals.Project. Helpers such as field, menu, pickFile, ribbon and mainWithGrid come
 * from Walk.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using devDept.Geometry;
using TubeProUI.DataSources.Forms;
using TubeProUI.Forms;
using TubeProUI.Forms.DrawingUI.Forms;
using TubeProUI.Forms.DrawingUI.Ruler;
using TubeProUI.Forms.Numbering;
using TubeProUI.Forms.SectionNumbering;
using TubeProUI.Forms.SelrodexFolderDialog;
using TubeProUI.Forms.SpreadsheetEditor;
using Xunit;
using static TubeProUI.Tests.Walk;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The main window's dialog commands, run from its menu: each dialog is answered once it is
    /// shown, as a user would, and the command's result is read from the project.
    /// </summary>
    public class FormsCommandsTests
    {
        /// <summary>
        /// Runs answer on the first shown form of type T, once.
        /// </summary>
        private static void whenShown<T>(Action<T> answer) where T : Form
        {
            // The predicate lets only forms of type T through, so the cast in the answer holds.
            Walk.whenShown(f => f is T, f => answer((T)f));
        }

        private static void click(Form f, string button)
        {
            // The button is looked up by the name of its field on the form, not by its caption, so
            // the name must match the declaration exactly.
            field<Button>(f, button).PerformClick();
        }

        // The text of a message box as Mono's WinForms shows it.
        private static string messageText(Form box)
        {
            // Every private string field of the box is joined with spaces in reflection order. The
            // tests only check that the result contains a phrase, because other string fields end
            // up in the text as well.
            return string.Join(" ", box.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(box)));
        }

        [Fact]
        public void RunSqlKeepsTheRowsTheFilterSelects()
        {
            DataTable t = new DataTable();
            t.Columns.Add("Depth", typeof(double));
            // Depths 10, 55 and 80; the filter "Depth > 50" should keep 55 and 80, in that order.
            foreach (double d in new[] { 10.0, 55.0, 80.0 }) t.Rows.Add(d);
            using (frmRunSql f = new frmRunSql())
            {
                f.DataTable = t;
                // The handler is registered before ShowDialog so that it runs while the modal
                // dialog is up; btnRun is expected to close the dialog with OK.
                whenShown<frmRunSql>(x => { field<Control>(x, "txtSql").Text = "Depth > 50"; click(x, "btnRun"); });
                Assert.Equal(DialogResult.OK, f.ShowDialog());
                Assert.Equal(new[] { 55.0, 80.0 }, f.DataTable.Rows.Cast<DataRow>().Select(r => (double)r["Depth"]));
            }
        }

        [Fact]
        public void AddCircularSectionAddsItsRings()
        {
            using (frmMain main = new frmMain())
            {
                // The handler is registered before the menu click that opens the dialog; the
                // section gets the name "Ring".
                whenShown<frmAddCircularSectionPerRow>(f => { f.SectionName = "Ring"; click(f, "btkOK"); });
                menu(main, "&Map", "Add &Circular Section...");

                // The dialog's default rows: the centre tube and a ring of five.
                Assert.Equal(6, Globals.Project.Layout.TubeCount);
                // The section is looked up by the name that was typed into the dialog.
                Assert.NotNull(Globals.Project.ShapeLayout.Section("Ring"));
            }
        }

        [Fact]
        public void TubesPerRowAddsTubesToARow()
        {
            using (frmMain main = mainWithGrid())
            {
                whenShown<frmTubesPerRow>(f =>
                {
                    // The count is written straight into the dialog's own table; with row 0 set to
                    // 6, the map is expected to end with 14 tubes.
                    field<DataTable>(f, "_dataTable").Rows[0]["count"] = 6;
                    click(f, "btnOK");
                });
                menu(main, "&Map", "&Tubes per Row...");

                Assert.Equal(14, Globals.Project.Layout.TubeCount);
            }
        }

        // Map > Tubes per Row with 6 tubes in row 1 and "six" in row 2: OK tells the user, keeps
        // the dialog open, and Cancel then leaves the map as it was.
        [Fact]
        public void TubesPerRowWithACountThatIsNoNumberChangesNothing()
        {
            using (frmMain main = mainWithGrid())
            {
                string message = null;
                DialogResult afterOK = DialogResult.None;
                whenShown<frmTubesPerRow>(f =>
                {
                    field<DataTable>(f, "_dataTable").Rows[0]["count"] = 6;
                    field<DataTable>(f, "_dataTable").Rows[1]["count"] = "six";
                    // This inner handler is registered before btnOK. It catches the message box
                    // that OK raises, keeps its text and closes the box, so the click can return.
                    Walk.whenShown(d => d.GetType().Name == "MessageBoxForm", d => { message = messageText(d); d.Close(); });
                    click(f, "btnOK");
                    // A DialogResult still at None after OK shows that the dialog stayed open.
                    // btnCancel then ends its modal loop, so the menu call returns.
                    afterOK = f.DialogResult;
                    click(f, "btnCancel");
                });
                menu(main, "&Map", "&Tubes per Row...");

                Assert.Equal(DialogResult.None, afterOK);
                Assert.Contains("format", message);
                // The 12 shapes the map started with remain, so Cancel applied nothing.
                Assert.Equal(12, Globals.Project.ShapeLayout.Shapes.Count);
            }
        }

        /// <summary>
        /// Map > Tubes per Row, Rows 3 to 4: the new row gets the last row's count of tubes, lined
        /// up under it in each alignment.
        /// </summary>
        [Fact]
        public void TubesPerRowAddsARow()
        {
            // Each alignment index runs in its own main window from mainWithGrid, so tube counts
            // do not build up from one run to the next.
            foreach (int align in new[] { 0, 1, 2 })
            {
                using (frmMain main = mainWithGrid())
                {
                    whenShown<frmTubesPerRow>(f =>
                    {
                        field<ComboBox>(f, "cmbAlign").SelectedIndex = align;
                        // Raising tRows to 4 adds one row; the map is expected to grow to 16
                        // tubes.
                        field<DevExpress.XtraEditors.TextEdit>(f, "tRows").Text = "4";
                        click(f, "btnApply");
                        click(f, "btnOK");
                    });
                    menu(main, "&Map", "&Tubes per Row...");

                    Assert.Equal(16, Globals.Project.Layout.TubeCount);
                    // Shapes are grouped by Y rounded to three places and ordered from the
                    // smallest Y. Each group becomes its sorted, rounded X values. Rounding keeps
                    // tiny float differences from splitting a row or mismatching its X values.
                    // rows[2] equal to rows[3] means the new row repeats the X positions of the
                    // row before it.
                    var rows = Globals.Project.ShapeLayout.Shapes.GroupBy(x => Math.Round(x.Y, 3)).OrderBy(g => g.Key).Select(g => g.Select(x => Math.Round(x.X, 3)).OrderBy(x => x)).ToList();
                    Assert.Equal(rows[2], rows[3]);
                }
            }
        }

        [Fact]
        public void WallThicknessSetsTheSectionsTubes()
        {
            using (frmMain main = mainWithGrid())
            {
                whenShown<frmTubeThickness>(f =>
                {
                    f.ObjectThickness = 0.25;
                    // With optApply at index 0, every shape in the layout is expected to take the
                    // 0.25 thickness.
                    field<DevExpress.XtraEditors.RadioGroup>(f, "optApply").SelectedIndex = 0;
                    click(f, "btnOK");
                });
                menu(main, "&Map", "&Wall Thickness...");

                Assert.All(Globals.Project.ShapeLayout.Shapes, s => Assert.Equal(0.25, s.Thickness));
            }
        }

        /// <summary>
        /// Map > Numbering Offset opened with nothing stored: the whole section is the choice,
        /// and OK sets where its numbers start.
        /// </summary>
        [Fact]
        public void NumberingOffsetFirstUseSetsTheSectionStart()
        {
            using (frmMain main = mainWithGrid())
            {
                // All three registry keys for the dialog are overwritten before it opens, so the
                // test does not depend on values saved by earlier runs.
                foreach (string set in new[] { "SectionSet", "SelectedRowsSet", "DirectionalSet" })
                    RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("frmAssignNumberingOffset" + set, "");
                whenShown<frmAssignNumberingOffset>(f =>
                {
                    // SectionRowNumber 5 is expected to become the RowStartNumber of every view in
                    // the active section.
                    f.SectionRowNumber = 5;
                    click(f, "btnOK");
                });
                menu(main, "&Map", "&Numbering Offset...");

                Assert.All(Globals.Project.Layout.ActiveSection.Views, v => Assert.Equal(5, v.RowStartNumber));
            }
        }

        [Fact]
        public void NumberingOffsetRenumbersTheSelectedRows()
        {
            using (frmMain main = mainWithGrid())
            {
                // Every shape is selected, so assigning to the selection as rows covers the whole
                // map.
                foreach (ShapeLayout.Shape s in Globals.Project.ShapeLayout.Shapes) s.Selected = true;
                whenShown<frmAssignNumberingOffset>(f =>
                {
                    f.AssignToSelectionAsRows = true;
                    f.ChangeRowNumbers = true;
                    f.ChangeTubeNumbers = true;
                    f.IncrementRows = true;
                    f.IncrementTubes = true;
                    f.RowsAreVertical = false;
                    f.SelectedRowNumber = 10;
                    f.SelectedColStartNumber = 5;
                    click(f, "btnOK");
                });
                menu(main, "&Map", "&Numbering Offset...");

                var shapes = Globals.Project.ShapeLayout.Shapes;
                // Twelve shapes, with rows counted up from 10 and tubes from 5, are expected to
                // give row numbers 10 to 12 and tube numbers 5 to 8: three rows of four tubes.
                Assert.Equal(Enumerable.Range(10, 3), shapes.Select(s => s.AssignedRowIndex).Distinct().OrderBy(i => i));
                Assert.Equal(Enumerable.Range(5, 4), shapes.Select(s => s.AssignedTubeIndex).Distinct().OrderBy(i => i));
            }
        }

        [Fact]
        public void RadialAlignmentNumbersRingsAroundTheClickedCentre()
        {
            using (frmMain main = new frmMain())
            {
                // This lays out a block of nine tubes, matching the later count of a centre, four
                // beside it and four corners. ApplyShapeLayout is then called so the main window
                // works on the new layout.
                Globals.Project.ShapeLayout.AddTubeArea(new Point3D(0, 0, 0), 3, 3, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
                main.ApplyShapeLayout();
                whenShown<frmRadialAlignment>(f => click(f, "btnOK"));
                menu(main, "&Map", "&Radial Alignment...");
                // After the notice's OK, the viewport waits in RadialAlignment mode for a centre
                // to be clicked; the AlignRadial call below does what that click would.
                Assert.Equal(TubeEditorViewport.EditModeEnum.RadialAlignment, main.vptMap.EditMode);

                var shapes = Globals.Project.ShapeLayout.Shapes;
                // Ordering the nine tubes by X, then Y, and taking index 4 picks the middle tube
                // of the 3 by 3 block.
                ShapeLayout.Shape middle = shapes.OrderBy(s => s.X).ThenBy(s => s.Y).ElementAt(4);
                main.AlignRadial(new Point2D(middle.X, middle.Y));

                // The centre tube, the four beside it and the four corners.
                Assert.Equal(3, shapes.Select(s => s.AssignedRowIndex).Distinct().Count());
            }
        }

        /// <summary>
        /// Map > Radial Alignment with "Dont show this again" checked: the notice stays hidden on
        /// every later use, the ones it closed itself on included.
        /// </summary>
        [Fact]
        public void RadialAlignmentNoticeStaysHiddenOnceDismissed()
        {
            using (frmMain main = new frmMain())
            {
                whenShown<frmRadialAlignment>(f =>
                {
                    field<DevExpress.XtraEditors.CheckEdit>(f, "chkDontShow").Checked = true;
                    click(f, "btnOK");
                });
                menu(main, "&Map", "&Radial Alignment...");
                // The second call has no handler registered for the notice, so the test relies on
                // the notice not showing this time.
                menu(main, "&Map", "&Radial Alignment...");
                try
                {
                    Assert.Equal("Yes", RENREDOR.Classes.Objects.Static.RegistryFunctions.GetValue("frmRadialAlignment:dontshow"));
                }
                finally
                {
                    // "No" is written back in finally, so the notice shows again for later tests
                    // and runs.
                    RENREDOR.Classes.Objects.Static.RegistryFunctions.SetValue("frmRadialAlignment:dontshow", "No");
                }
            }
        }

        /// <summary>
        /// Tools > Detection Symbol, Draw Shape Bitmap, then "..." picking a PNG: the symbol is
        /// drawn with that bitmap.
        /// </summary>
        [Fact]
        public void DetectionSymbolLoadsTheDisplayBitmap()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            // The bitmap is disposed once saved, so the editor can open the file.
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(24, 24)) b.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            using (frmMain main = new frmMain())
            {
                whenShown<frmShapeEditor>(f =>
                {
                    // Index 5 is taken as the Draw Shape Bitmap choice. The load button is clicked
                    // only if it is enabled, and the assertions then report whether the bitmap
                    // arrived.
                    field<DevExpress.XtraEditors.ImageComboBoxEdit>(f, "cmbDisplayType").SelectedIndex = 5;
                    Button load = field<Button>(f, "btnDisplayBitmap");
                    if (load.Enabled)
                    {
                        // The file dialog is matched by its title "Open" and answered with the
                        // temp PNG through pickFile.
                        Walk.whenShown(d => d.Text == "Open", d => pickFile(d, file));
                        load.PerformClick();
                    }
                    click(f, "btnOK");
                });
                menu(main, "&Tools", "Detection &Symbol...");

                Assert.Equal(GUI.Elements.Symbol.SymbolShape.Bitmap, Globals.Project.SelectedSymbol.DisplayShape);
                Assert.NotNull(Globals.Project.SelectedSymbol.DisplayBitmap);
            }
            // The temp file is deleted only after the main window is disposed.
            File.Delete(file);
        }

        // Tools > Detection Symbol with "ten" as the largest size: OK tells the user and keeps the
        // dialog open.
        [Fact]
        public void DetectionSymbolWithASizeThatIsNoNumberStaysOpen()
        {
            using (frmMain main = new frmMain())
            {
                string message = null;
                DialogResult afterOK = DialogResult.None;
                whenShown<frmShapeEditor>(f =>
                {
                    field<DevExpress.XtraEditors.CheckEdit>(f, "chkMaxWidth").Checked = true;
                    // "ten" goes into tMax with chkMaxWidth checked. OK is then expected to show a
                    // message containing "format" and to leave the dialog open.
                    field<DevExpress.XtraEditors.TextEdit>(f, "tMax").Text = "ten";
                    Walk.whenShown(d => d.GetType().Name == "MessageBoxForm", d => { message = messageText(d); d.Close(); });
                    click(f, "btnOK");
                    afterOK = f.DialogResult;
                    click(f, "btnCancel");
                });
                menu(main, "&Tools", "Detection &Symbol...");

                Assert.Equal(DialogResult.None, afterOK);
                Assert.Contains("format", message);
            }
        }

        // The drawing editor's top ruler with the mouse 100 pixels in: its mouse line stands 6
        // pixels on, as the side ruler's does for the mouse 100 pixels down.
        [Fact]
        public void HorizontalRulerDrawsTheMouseLineAsTheVerticalOneDoes()
        {
            using (WELRONEX.MetaDraw.MetaDraw md = new WELRONEX.MetaDraw.MetaDraw())
            using (HorizontalRuler top = new HorizontalRuler())
            using (VerticalRuler side = new VerticalRuler())
            using (System.Drawing.Bitmap across = new System.Drawing.Bitmap(400, 20))
            using (System.Drawing.Bitmap down = new System.Drawing.Bitmap(32, 400))
            {
                // The rulers share one drawing 400 pixels square. Each target bitmap matches its
                // ruler's size, so DrawToBitmap captures the whole ruler.
                md.Size = new System.Drawing.Size(400, 400);
                top.Size = new System.Drawing.Size(400, 20);
                side.Size = new System.Drawing.Size(32, 400);
                top.MD = md;
                side.MD = md;
                // Each ruler's view is updated before the mouse position is given.
                top.UpdateView();
                side.UpdateView();
                top.UpdateMousePosition(100);
                side.UpdateMousePosition(100);
                top.DrawToBitmap(across, new System.Drawing.Rectangle(0, 0, 400, 20));
                side.DrawToBitmap(down, new System.Drawing.Rectangle(0, 0, 32, 400));

                int gray = System.Drawing.Color.Gray.ToArgb();
                // This scans 32 pixels of column 2, starting at y 90, for the one gray pixel;
                // Single fails on none or on several. A hit at offset 16 gives 106, six pixels
                // past the mouse at 100.
                Assert.Equal(106, Enumerable.Range(0, 32).Single(y => down.GetPixel(2, y + 90).ToArgb() == gray) + 90);
                // The same check runs along row 10 of the top ruler, over 60 pixels from x 90, and
                // must also land on 106.
                Assert.Equal(106, Enumerable.Range(0, 60).Single(x => across.GetPixel(x + 90, 10).ToArgb() == gray) + 90);
            }
        }

        [Fact]
        public void ChartsAddNewMakesAChart()
        {
            using (frmMain main = new frmMain())
            {
                int count = Globals.Project.Charts.Count;
                whenShown<frmSelectView>(f =>
                {
                    // This handler is nested, so it waits for the editor that btnAddNew opens and
                    // closes it with OK at once by setting its DialogResult.
                    whenShown<RENREDOR.Forms.Editors.frmChartEditor>(e => e.DialogResult = DialogResult.OK);
                    click(f, "btnAddNew");
                });
                menu(main, "&Edit", "C&harts...");

                // The count was taken before the menu ran, so exactly one chart must have been
                // added.
                Assert.Equal(count + 1, Globals.Project.Charts.Count);
            }
        }

        // The chart editor's file name row: its button sets the open dialog up with the row's
        // file and the property's filter.
        [Fact]
        public void ChartFilenameRowButtonSetsUpTheOpenDialog()
        {
            using (frmMain main = new frmMain())
            {
                GUI.Chart chart = main.AddNewChart();
                // The property has the Filename type; Value gives the file and ExtraTag the filter
                // that the dialog is expected to pick up.
                GUI.CustomProperty picture = chart.BaseProperties.AddCustomProperty("Background Picture", GUI.CustomProperty.PropertyType.Filename);
                picture.Value = "boiler.png";
                picture.ExtraTag = "Pictures (*.png)|*.png";
                picture.GroupIndex = 1;
                string opens = null;
                whenShown<RENREDOR.Forms.Editors.frmChartEditor>(f =>
                {
                    DataGridView grid = field<DevExpress.XtraVerticalGrid.VGridControl>(f, "vgrActive");
                    // Each grid row's Tag leads to a BaseRow, and that row's Tag to the
                    // CustomProperty, which is matched by name. Cells[1] is the value cell whose
                    // editor carries the button.
                    grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(r => ((GUI.CustomProperty)((DevExpress.XtraVerticalGrid.Rows.BaseRow)r.Tag).Tag)?.Name == "Background Picture").Cells[1];
                    // The single visible ButtonEdit is the active cell's editor, and its one
                    // Button is the "..." that sets up cdlOpen.
                    grid.Controls.OfType<DevExpress.XtraEditors.ButtonEdit>().Single(c => c.Visible).Controls.OfType<Button>().Single().PerformClick();
                    OpenFileDialog open = field<OpenFileDialog>(f, "cdlOpen");
                    opens = open.FileName + " " + open.Filter;
                    // Closing the editor lets LaunchGalleryEditor return.
                    f.Close();
                });
                main.LaunchGalleryEditor(chart, false);

                Assert.Equal("boiler.png Pictures (*.png)|*.png", opens);
            }
        }

        // The chart editor's Open, given a file that holds no chart: the project gets no chart
        // from it, and the user is told.
        [Fact]
        public void ChartOpenOfAFileThatIsNoChartAddsNone()
        {
            // The file has the chart extension but only plain text inside.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".RMSCRT");
            File.WriteAllText(file, "no chart");
            using (frmMain main = new frmMain())
            {
                GUI.Chart chart = main.AddNewChart();
                string told = null;
                whenShown<RENREDOR.Forms.Editors.frmChartEditor>(f =>
                {
                    // Three handlers are nested in the order their forms appear. The "Open Chart"
                    // prompt is answered No. The Open file dialog then picks the file. Finally,
                    // the message box is read and closed. Each handler is registered before the
                    // action that shows its form.
                    Walk.whenShown(m => m.Text == "Open Chart", m =>
                    {
                        Walk.whenShown(d => d.Text == "Open", d =>
                        {
                            Walk.whenShown(b => b.GetType().Name == "MessageBoxForm", b => { told = messageText(b); b.Close(); });
                            pickFile(d, file);
                        });
                        // Any "&" is stripped, because the button caption may carry a mnemonic
                        // marker.
                        m.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "No").PerformClick();
                    });
                    ribbon(f, "Open");
                    f.Close();
                });
                main.LaunchGalleryEditor(chart, false);
                File.Delete(file);

                // Charts still holds only the chart made before the editor opened.
                Assert.Equal(new[] { chart }, Globals.Project.Charts);
                Assert.Contains("could not be opened", told);
            }
        }

        // The chart editor's Save to a folder that is not there: the user is told the chart was
        // not saved.
        [Fact]
        public void ChartSaveThatFailsIsReported()
        {
            // The path lies inside a GUID-named folder that is never created.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "chart.RMSCRT");
            using (frmMain main = new frmMain())
            {
                string told = null;
                whenShown<RENREDOR.Forms.Editors.frmChartEditor>(f =>
                {
                    Walk.whenShown(d => d.Text == "Save As", d =>
                    {
                        Walk.whenShown(m => m.GetType().Name == "MessageBoxForm", m => { told = messageText(m); m.Close(); });
                        // The save dialog's editable combo takes the full path as the file name,
                        // and then its Save button is pressed.
                        d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        d.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    });
                    ribbon(f, "&Save");
                    f.Close();
                });
                main.LaunchGalleryEditor(main.AddNewChart(), false);

                Assert.Contains("could not be saved", told);
            }
        }

        [Fact]
        public void LinkedCellVariableReadsTheCell()
        {
            using (frmMain main = new frmMain())
            {
                GUI.XLS xls = Globals.Project.XLS("Main");
                DevExpress.Spreadsheet.Cell cell = xls.RenderControl.ActiveWorksheet.Cells["B2"];
                // B2 of the Main sheet holds "Pilger", which the linked property must read back.
                cell.Value = "Pilger";
                whenShown<frmXlsLinkProperty>(f =>
                {
                    field<RadioButton>(f, "optNewProperty").Checked = true;
                    field<TextBox>(f, "txtName").Text = "Plant";
                    // The dialog creates a new property named Plant as linked text.
                    f.ListType = GUI.CustomProperty.PropertyType.XlsLinkedText;
                    click(f, "btnOK");
                });
                main.LinkXlsCell(xls, cell);

                string formula = Globals.Project.BaseProperties.CustomProperty("Plant", true).Formula;
                // GetLinkedCellValues resolves the property's formula back to the cell's text.
                Assert.Equal("Pilger", GUI.DocumentObjects.Reporting.XlsProjectProperties.GetLinkedCellValues(formula));
            }
        }

        [Fact]
        public void BackstagePagesShowTheOpenProject()
        {
            using (frmMain main = new frmMain())
            {
                main.NewProject();
                // After NewProject, the legend editor must show the same object as the project's
                // first legend.
                Assert.Same(Globals.Project.Legends[0], field<Forms.Backstage.LegendEditorControl>(main, "legendEditor").Legend);
                DevExpress.XtraTreeList.TreeList tree = field<DevExpress.XtraTreeList.TreeList>(field<Forms.Backstage.ReportVariablesControl>(main, "reportVariables"), "tvl");

                // A non-empty tree is checked first, because Assert.All would pass on no nodes at
                // all.
                Assert.NotEqual(0, tree.Nodes.Count);
                Assert.All(tree.Nodes, n => Assert.Same(Globals.Project.BaseProperties, ((GUI.CustomProperty)n.Tag).BaseProperties));
            }
        }

        [Fact]
        public void MapExportFromTheFolderDialogReadsBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            using (frmMain main = mainWithGrid())
            {
                whenShown<frmSelrodexFolderDialog>(f =>
                {
                    f.ProjectFolder = folder;
                    f.FileName = "layout";
                    field<DevExpress.XtraEditors.RadioGroup>(f, "optSelection").SelectedIndex = 2;
                    click(f, "btnOK");
                });
                // The Export item is reached by following the captions File, Export and MAP Tube
                // Layout through the menu strip.
                main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(x => x.Text == "&File").DropDownItems.OfType<ToolStripMenuItem>()
                    .First(x => x.Text == "&Export").DropDownItems.OfType<ToolStripMenuItem>().First(x => x.Text == "&MAP Tube Layout...").PerformClick();

                // A new project before the import ensures that the 12 tubes counted come from the
                // file alone.
                main.NewProject();
                main.ImportMap(Path.Combine(folder, "layout.MAP"));
                Assert.Equal(12, Globals.Project.Layout.TubeCount);
            }
            // The temp folder is removed with its contents after the window is disposed.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DataSourceEditorOfANewProjectStartsWithItsFirstDataSource()
        {
            using (frmMain main = new frmMain())
            {
                bool shown = false;
                whenShown<RENREDOR.Forms.DataSources.frmNewDataSource>(f =>
                {
                    // The name prompt is a plain form; its OK button is the accept button.
                    Walk.whenShown(x => x.GetType() == typeof(Form), x => ((Button)x.AcceptButton).PerformClick());
                    // The item tagged "EMPTY" is selected before OK.
                    field<ListView>(f, "lv").Items.Cast<ListViewItem>().First(x => (string)x.Tag == "EMPTY").Selected = true;
                    click(f, "btnOK");
                });
                // Reaching the editor is recorded and the editor is closed, so the button click
                // returns.
                whenShown<RENREDOR.Forms.Editors.frmDataSourceEditorMT>(f => { shown = true; f.Close(); });
                // From the Project Contents' Data Source Editor button, as a user reaches it.
                whenShown<Forms.Backstage.ProjectContents.frmProjectContents>(f =>
                {
                    field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(f, "wuiProjectContents").Controls.OfType<Button>().First(b => b.Text == "Data Source Editor").PerformClick();
                    f.Close();
                });
                menu(main, "&Edit", "Project &Contents...");

                // Exactly one data source must exist after the walk through the dialogs.
                Assert.Single(Globals.Project.DataSources);
                Assert.True(shown);
            }
        }

        [Fact]
        public void PhotoManagerOpensTheSameGroupAgain()
        {
            using (frmMain main = new frmMain())
            {
                int rows = -1;
                // The first opening is closed straight away.
                whenShown<frmPhotoManager>(f => f.Close());
                menu(main, "&Edit", "&Photo Manager...");
                // Rows reads -1 if the group's RenderControl was disposed when the first manager
                // closed. An answer of 0 therefore shows the same group still live with its empty
                // table.
                whenShown<frmPhotoManager>(f => { rows = f.DataSource.RenderControl.IsDisposed ? -1 : f.DataSource.dataTable.Rows.Count; f.Close(); });
                menu(main, "&Edit", "&Photo Manager...");

                Assert.Single(Globals.Project.PhotoGroups);
                Assert.Equal(0, rows);
            }
        }

        [Fact]
        public void MultiViewEditorLoadsTheViews()
        {
            using (frmMain main = mainWithGrid())
            {
                int items = 0;
                whenShown<Forms.ViewEditors.frmSectionMultiViewEditorEx>(f =>
                {
                    // The combo's items are counted before closing; the comment below names the
                    // two expected items.
                    items = field<DevExpress.XtraEditors.ComboBoxEdit>(f, "cmbSection").Properties.Items.Count;
                    f.Close();
                });
                main.LaunchGalleryEditor(Globals.Project.Layout.MultiView2Ds[0], false);

                // All Sections and the section's view.
                Assert.Equal(2, items);
            }
        }

        [Fact]
        public void DrawingsListsTheNewProjectsDrawing()
        {
            using (frmMain main = new frmMain())
            {
                int items = 0;
                // The items are counted and the dialog is cancelled, so the project stays as it
                // was.
                whenShown<frmSelectView>(f => { items = field<ListView>(f, "lvItems").Items.Count; click(f, "btnCancel"); });
                menu(main, "&Edit", "Dra&wings...");

                Assert.Equal(1, items);
            }
        }
    }
}
