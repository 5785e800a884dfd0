using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;
using static TubeProUI.Tests.Walk;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The photo manager and the Report Variables tab, used from the main window as a user does:
    /// each dialog is answered once it is shown.
    /// </summary>
    public class WalkEditorsTests
    {
        /// <summary>
        /// Edit > Photo Manager, Add New twice, each time picking a PNG in the file dialog: each
        /// photo is a row with its picture (resized to 800) and file name, and Move Down on the
        /// first puts it after the second.
        /// </summary>
        [Fact]
        public void PhotoManagerAddsEachPhotoAsARowThatMovesDown()
        {
            string[] files = new[] { "a.png", "b.png" }.Select(n => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + n)).ToArray();
            foreach (string file in files)
                using (Bitmap b = new Bitmap(40, 30)) b.Save(file, ImageFormat.Png);
            using (frmMain main = new frmMain())
            {
                DataSources.PhotoGroup group = null;
                whenShown(f => f is Forms.frmPhotoManager, f =>
                {
                    group = ((Forms.frmPhotoManager)f).DataSource;
                    foreach (string file in files)
                    {
                        whenShown(d => d.Text == "Select File", d => pickFile(d, file));
                        ribbon(f, "Add New");
                    }
                    field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gridView1").FocusedRowHandle = 0;
                    ribbon(f, "Move Down");
                    f.Close();
                });
                menu(main, "&Edit", "&Photo Manager...");

                System.Data.DataRow[] rows = group.dataTable.Rows.Cast<System.Data.DataRow>().ToArray();
                Assert.Equal(new[] { files[1], files[0] }, rows.Select(r => r["Filename"]));
                Assert.All(rows, r => Assert.Equal(800, RENREDOR.Classes.Static.FileHandlingFunctions.ByteArrayToImage((byte[])r["Photo"]).Width));
            }
        }

        /// <summary>
        /// The data source editor's Macro Manager, Edit on a project macro (no legend), a prefix
        /// typed and then Cancel: the macro keeps what it had.
        /// </summary>
        /// <summary>
        /// A data source opened from the main window; its Macro Manager's Edit on macro opens the
        /// macro dialog, which answer works.
        /// </summary>
        private static void editInMacroManager(frmMain main, RENREDOR.Classes.Objects.Macro macro, Action<Form> answer)
        {
            whenShown(f => f is RENREDOR.Forms.Editors.frmDataSourceEditorMT, editor =>
            {
                whenShown(f => f is RENREDOR.Forms.Editors.frmMacroManager, m =>
                {
                    whenShown(f => f is RENREDOR.Forms.Editors.frmAddFormula, answer);
                    field<ListView>(m, "lvCounters").Items.Cast<ListViewItem>().Single(i => i.Tag == macro).Selected = true;
                    field<DevExpress.XtraEditors.SimpleButton>(m, "btnEdit").PerformClick();
                    m.Close();
                });
                ribbon(editor, "Macro Manager");
                editor.Close();
            });
            main.EditDataSource(Globals.Project.AddDataSource(), true);
        }

        [Fact]
        public void MacroEditCancelledKeepsTheMacro()
        {
            using (frmMain main = new frmMain())
            {
                RENREDOR.Classes.Objects.Macro macro = Globals.Project.AddMacro(new RENREDOR.Classes.Objects.Macro { Name = "Loss", Script = "1+1", FormatString = "0.00", PrefixString = "P" }, false);
                editInMacroManager(main, macro, f =>
                {
                    field<ComboBox>(f, "cmbPrefix").Text = "Q";
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnCancel").PerformClick();
                });

                Assert.Equal(new[] { "1+1", "0.00", "P" }, new[] { macro.Script, macro.FormatString, macro.PrefixString });
            }
        }

        /// <summary>
        /// The Macro Manager's Edit on a project macro (no legend): in the macro dialog, a project
        /// counter clicked after a built-in variable, then Edit, edits that counter; the format
        /// list's no-formatting entry, then OK, leaves the macro with no format.
        /// </summary>
        [Fact]
        public void MacroDialogEditsAProjectCounterAndTakesNoFormatting()
        {
            using (frmMain main = new frmMain())
            {
                RENREDOR.Classes.Objects.Macro macro = Globals.Project.AddMacro(new RENREDOR.Classes.Objects.Macro { Name = "Loss", Script = "1+1", FormatString = "0.00" }, false);
                RENREDOR.Classes.Objects.Counter counter = Globals.Project.AddCounter(new RENREDOR.Classes.Objects.Counter { Name = "Plugged", dataStructureName = Globals.Project.SectionDataStructureName });
                editInMacroManager(main, macro, f =>
                {
                    ListView counters = field<ListView>(f, "lvCounters");
                    counters.Items[0].Selected = true;
                    counters.Items[0].Selected = false;
                    counters.Items.Cast<ListViewItem>().Single(i => i.Text == "Plugged").Selected = true;
                    whenShown(c => c is RENREDOR.Forms.Editors.frmAddCounter, c =>
                    {
                        field<TextBox>(c, "txtCaption").Text = "Plugged tubes";
                        ((Button)c.AcceptButton).PerformClick();
                    });
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnEdit").PerformClick();
                    field<ComboBox>(f, "cmbFormat").SelectedItem = "(No Formatting)";
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                });

                Assert.Equal("Plugged tubes", counter.Caption);
                Assert.Equal("", macro.FormatString);
            }
        }

        /// <summary>
        /// The text dialog's Font button, size 20 picked, then OK: the dialog's font is the one
        /// picked.
        /// </summary>
        [Fact]
        public void TextFontIsTheFontPicked()
        {
            using (var f = new RENREDOR.Forms.Editors.frmText())
            {
                f.EnableFont();
                whenShown(x => x is RENREDOR.Forms.Editors.frmText, x =>
                {
                    whenShown(d => d.Text == "Font", d =>
                    {
                        ListBox sizes = d.Controls.OfType<ListBox>().First(l => l.Items.Contains("20"));
                        sizes.SelectedItem = "20";
                        d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    });
                    field<DevExpress.XtraEditors.SimpleButton>(x, "btnFont").PerformClick();
                    field<DevExpress.XtraEditors.SimpleButton>(x, "btnOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, f.ShowDialog());

                Assert.Equal(20f, f.TextFont.Size);
            }
        }

        private static IEnumerable<TreeListNode> all(TreeListNodes nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
        }

        /// <summary>
        /// The main window shown on its Report Variables tab.
        /// </summary>
        private static Forms.Backstage.ReportVariablesControl reportVariables(frmMain main)
        {
            main.Show();
            TabControl tabs = main.Controls.OfType<TabControl>().Single();
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "Report Variables");
            return field<Forms.Backstage.ReportVariablesControl>(main, "reportVariables");
        }

        /// <summary>
        /// The tab's Add button.
        /// </summary>
        private static void add(Forms.Backstage.ReportVariablesControl variables)
        {
            field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(variables, "wuiRight").Controls.OfType<Button>()
                .First(b => (string)((DevExpress.XtraBars.Docking2010.WindowsUIButton)b.Tag).Tag == "addtext").PerformClick();
        }

        /// <summary>
        /// The Report Variables tab: a value typed into a text variable's Value cell reaches the
        /// project's variable once the edit is left for another node.
        /// </summary>
        [Fact]
        public void ReportVariablesValueTypedInTheTreeReachesTheVariable()
        {
            using (frmMain main = new frmMain())
            {
                TreeList tree = field<TreeList>(reportVariables(main), "tvl");
                TreeListNode node = all(tree.Nodes).First(n => n.Tag is GUI.CustomProperty c && c.Type == GUI.CustomProperty.PropertyType.Text);

                node.EnsureVisible();
                // A click right of the variable's name, on its (empty) value.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.Right + 10, node.Bounds.Y + 2, 0);
                foreach (string handler in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { click });
                tree.Controls.OfType<DevExpress.XtraEditors.TextEdit>().Single().Text = "Pilger Plant";
                tree.FocusedNode = tree.Nodes[0];

                Assert.Equal("Pilger Plant", Globals.Project.BaseProperties.CustomProperty(((GUI.CustomProperty)node.Tag).Name, true).Value);
            }
        }

        /// <summary>
        /// The Report Variables tab: right after Add the new variable's name editor is open; a click
        /// on its value, landing on whatever lies under the mouse, moves the editor there, so the
        /// typed text is the value and the name stays.
        /// </summary>
        [Fact]
        public void ReportVariablesValueClickedAfterAddReachesTheNewVariable()
        {
            using (frmMain main = new frmMain())
            {
                Forms.Backstage.ReportVariablesControl variables = reportVariables(main);
                TreeList tree = field<TreeList>(variables, "tvl");
                whenShown(f => f is Forms.Backstage.ReportVariables.frmAddVariable, f =>
                {
                    field<DevExpress.XtraEditors.TextEdit>(f, "txtName").Text = "Unit";
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                });
                add(variables);
                TreeListNode node = tree.FocusedNode;

                // The button's down and up messages, as the window gets them (a mouse-down moves the focus first).
                Point at = new Point(node.Bounds.Right + 10, node.Bounds.Y + 2);
                Control under = tree.GetChildAtPoint(at) ?? tree;
                at = under.PointToClient(tree.PointToScreen(at));
                foreach (int message in new[] { 0x201, 0x202 })
                    typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(under, new object[] { Message.Create(under.Handle, message, (IntPtr)(message == 0x201 ? 1 : 0), (IntPtr)((at.Y << 16) | at.X)) });
                tree.Controls.OfType<DevExpress.XtraEditors.TextEdit>().Single().Text = "Unit 3 North";
                tree.FocusedNode = tree.Nodes[0];

                GUI.CustomProperty variable = (GUI.CustomProperty)node.Tag;
                Assert.Equal(new[] { "Unit", "Unit 3 North" }, new[] { variable.Caption, variable.Value });
            }
        }

        /// <summary>
        /// The Report Variables tab: a Formula variable added there (Add, type Other, then Formula)
        /// works out its operators as a spreadsheet does.
        /// </summary>
        [Fact]
        public void ReportVariablesFormulaVariableWorksOutItsOperators()
        {
            using (frmMain main = new frmMain())
            {
                Forms.Backstage.ReportVariablesControl variables = reportVariables(main);
                whenShown(f => f is Forms.Backstage.ReportVariables.frmAddVariable, f =>
                {
                    whenShown(p => p is RENREDOR.Forms.DataSources.frmCustomProperty, p =>
                    {
                        field<TextBox>(p, "txtName").Text = "Wall Loss";
                        field<ComboBox>(p, "cboType").SelectedItem = "Formula";
                        field<TextBox>(p, "txtValue").Text = "=0.28*55/100";
                        ((Button)p.AcceptButton).PerformClick();
                    });
                    field<DevExpress.XtraEditors.TextEdit>(f, "txtName").Text = "Wall Loss";
                    field<DevExpress.XtraEditors.RadioGroup>(f, "rgType").EditValue = 99;
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                });
                add(variables);

                Assert.Equal("0.154", Globals.Project.BaseProperties.CustomProperty("Wall Loss", false).Value);
            }
        }

        /// <summary>
        /// Project Contents, Edit on the main spreadsheet: closing its window works the report out
        /// once, and a formula reading a formula that reads a project variable (PRLX) shows that
        /// variable's worth, whatever order the cells were entered in.
        /// </summary>
        [Fact]
        public void SpreadsheetClosedWorksOutFormulasReadingFormulas()
        {
            using (frmMain main = new frmMain())
            {
                Globals.Project.BaseProperties.AddCustomProperty("Tubes", GUI.CustomProperty.PropertyType.Number).Value = "40";
                GUI.XLS xls = Globals.Project.Spreadsheets.Cast<GUI.XLS>().First(x => x.Name == "Main");
                DevExpress.Spreadsheet.Worksheet sheet = xls.RenderControl.Document.Worksheets[0];
                sheet.Cells["D1"].Formula = "=C1";
                sheet.Cells["C1"].Formula = "=B1*2";
                sheet.Cells["B1"].Formula = "=A1+1";
                sheet.Cells["A1"].Formula = "=PRLX(\"PRJ,Project!Tubes\")";
                whenShown(f => f is Forms.Backstage.ProjectContents.frmProjectContents, f =>
                {
                    DevExpress.XtraBars.Ribbon.GalleryControl gallery = field<DevExpress.XtraBars.Ribbon.GalleryControl>(f, "gcElements");
                    ListViewItem shown = gallery.Items.Cast<ListViewItem>().First(i => ((DevExpress.XtraBars.Ribbon.GalleryItem)i.Tag).Tag == xls);
                    typeof(DevExpress.XtraBars.Ribbon.GalleryControl).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gallery, new object[] { new MouseEventArgs(MouseButtons.Left, 1, shown.Bounds.X + 2, shown.Bounds.Y + 2, 0) });
                    whenShown(e => e.Controls.Contains(xls.RenderControl), e => e.Close());
                    field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(f, "wuiProjectContents").Controls.OfType<Button>()
                        .First(b => (string)((DevExpress.XtraBars.Docking2010.WindowsUIButton)b.Tag).Tag == "edit").PerformClick();
                });
                menu(main, "&Edit", "Project &Contents...");

                Assert.Equal(82.0, sheet.Cells["D1"].Value.NumericValue);
            }
        }
    }
}
