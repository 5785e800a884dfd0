/*
 * Each test drives a report-side editor through the main window. It registers with whenShown a
 * match for the form it expects and an action to run on it, opens the form by menu,
 * LaunchGalleryEditor or ShowDialog, and asserts once that call returns. Actions register further
 * whenShown handlers before pressing a button, so the confirmation or message box that button
 * raises is answered. Private controls and handlers are reached by name through field and
 * reflection, so renaming a designer field or handler breaks the test. Values read inside an
 * action go into locals declared outside it, and the asserts read them after the dialog is gone.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using Xunit;
using static TubeProUI.Tests.Walk;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The report side's editors, walked from the main window as a user does: each dialog is
    /// answered once it is shown.
    /// </summary>
    public class WalkReportTests
    {
        /// <summary>
        /// Delete: the Blank legend is clicked in the contents gallery, the Remove? box is answered
        /// Yes, and the legend must then be gone from the project.
        /// </summary>
        [Fact]
        public void ProjectContentsDeleteRemovesTheClickedItem()
        {
            using (frmMain main = new frmMain())
            {
                // First throws if no legend is named Blank, so the test needs a new project to
                // hold one.
                GUI.BaseObject blank = Globals.Project.Legends.Cast<GUI.BaseObject>().First(r => r.Name == "Blank");
                whenShown(f => f is Forms.Backstage.ProjectContents.frmProjectContents, f =>
                {
                    GalleryControl gallery = field<GalleryControl>(f, "gcElements");
                    // Each gallery entry is a ListViewItem whose Tag is a GalleryItem, and that
                    // item's Tag is the project object itself, matched here by reference.
                    ListViewItem shown = gallery.Items.Cast<ListViewItem>().First(i => ((GalleryItem)i.Tag).Tag == blank);
                    // Two pixels in from the item's top-left corner puts the click inside the item
                    // rather than on its border.
                    System.Drawing.Point p = new System.Drawing.Point(shown.Bounds.X + 2, shown.Bounds.Y + 2);
                    // OnMouseClick is protected on Control, so it is invoked through reflection to
                    // stand in for a real click.
                    typeof(GalleryControl).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gallery, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
                    // Registered before the delete button is pressed, so the handler is in place
                    // when the confirmation appears.
                    whenShown(m => m.Text == "Remove?", m => m.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
                    field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(f, "wuiProjectContents").Controls.OfType<Button>()
                        .First(b => (string)((DevExpress.XtraBars.Docking2010.WindowsUIButton)b.Tag).Tag == "delete").PerformClick();
                    // The action closes the contents form itself once the delete has run, so the
                    // menu command can finish before the assertion.
                    f.Close();
                });
                menu(main, "&Edit", "Project &Contents...");

                Assert.DoesNotContain(blank, Globals.Project.Legends.Cast<GUI.BaseObject>());
            }
        }

        /// <summary>
        /// Duplicate: the count of 2 holds only if the new project had no charts before AddNewChart
        /// added one, so one copy makes two.
        /// </summary>
        [Fact]
        public void ProjectContentsDuplicateCopiesTheClickedItem()
        {
            using (frmMain main = new frmMain())
            {
                // The chart added here is the object the gallery click must find by reference.
                GUI.Chart chart = main.AddNewChart();
                whenShown(f => f is Forms.Backstage.ProjectContents.frmProjectContents, f =>
                {
                    GalleryControl gallery = field<GalleryControl>(f, "gcElements");
                    ListViewItem shown = gallery.Items.Cast<ListViewItem>().First(i => ((GalleryItem)i.Tag).Tag == chart);
                    typeof(GalleryControl).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gallery, new object[] { new MouseEventArgs(MouseButtons.Left, 1, shown.Bounds.X + 2, shown.Bounds.Y + 2, 0) });
                    whenShown(m => m.Text == "Duplicate", m => m.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
                    field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(f, "wuiProjectContents").Controls.OfType<Button>()
                        .First(b => (string)((DevExpress.XtraBars.Docking2010.WindowsUIButton)b.Tag).Tag == "duplicate").PerformClick();
                    f.Close();
                });
                menu(main, "&Edit", "Project &Contents...");

                Assert.Equal(2, Globals.Project.Charts.Count);
            }
        }

        /// <summary>
        /// With no gallery item clicked, each of the two buttons must raise a message box. The test
        /// records the boxes' captions in the order the buttons are pressed, so Duplicate comes
        /// before Remove Item.
        /// </summary>
        [Fact]
        public void ProjectContentsDuplicateAndDeleteWithNothingClickedSaySo()
        {
            using (frmMain main = new frmMain())
            {
                var told = new System.Collections.Generic.List<string>();
                whenShown(f => f is Forms.Backstage.ProjectContents.frmProjectContents, f =>
                {
                    var buttons = field<DevExpress.XtraBars.Docking2010.WindowsUIButtonPanel>(f, "wuiProjectContents").Controls.OfType<Button>();
                    foreach (string button in new[] { "duplicate", "delete" })
                    {
                        // A new handler is registered before each press and closes its box, so the
                        // second press is not left behind an open box from the first.
                        whenShown(m => m.GetType().Name == "MessageBoxForm", m => { told.Add(m.Text); m.Close(); });
                        buttons.First(b => (string)((DevExpress.XtraBars.Docking2010.WindowsUIButton)b.Tag).Tag == button).PerformClick();
                    }
                    f.Close();
                });
                menu(main, "&Edit", "Project &Contents...");

                Assert.Equal(new[] { "Duplicate", "Remove Item" }, told);
            }
        }

        /// <summary>
        /// The chart editor's Chart Properties tab: its update button redraws the preview from the
        /// tab's values, as the Series tab's does.
        /// </summary>
        [Fact]
        public void ChartPropertiesUpdateRedrawsThePreview()
        {
            using (frmMain main = new frmMain())
            {
                // Default is neither value the test expects, so if the action never runs or the
                // update changes nothing, the assert against False fails.
                DevExpress.Utils.DefaultBoolean legend = DevExpress.Utils.DefaultBoolean.Default;
                whenShown(f => f is RENREDOR.Forms.Editors.frmChartEditor, f =>
                {
                    // The search covers top rows and their direct children only, each parent put
                    // before its own children. Every row tried before the match must carry a
                    // CustomProperty in its Tag, or reading Name on a null Tag throws.
                    field<DevExpress.XtraVerticalGrid.VGridControl>(f, "vgrActive").Rows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>().SelectMany(r => r.ChildRows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>().Prepend(r))
                        .First(r => ((GUI.CustomProperty)r.Tag).Name == "Legend Visible").Properties.Value = "No";
                    field<ToolStripButton>(f, "btnUpdateActive").PerformClick();
                    // ct is the editor's preview chart, so its legend visibility shows whether the
                    // tab's value reached the preview.
                    legend = ((RENREDOR.Forms.Editors.frmChartEditor)f).ct.Legend.Visibility;
                    f.Close();
                });
                // The action above runs while the chart editor is shown for the newly added chart.
                main.LaunchGalleryEditor(main.AddNewChart(), false);

                Assert.Equal(DevExpress.Utils.DefaultBoolean.False, legend);
            }
        }

        /// <summary>
        /// Chart Properties: Title Visible picked Yes in its list, a title typed into the Text cell
        /// is posted once by the update button, and the preview shows it.
        /// </summary>
        [Fact]
        public void ChartPropertiesTypedTitleIsShown()
        {
            using (frmMain main = new frmMain())
            {
                string title = null;
                whenShown(f => f is RENREDOR.Forms.Editors.frmChartEditor, f =>
                {
                    // The vertical grid is driven here as a DataGridView: each row's Tag is a
                    // BaseRow, and that row's Tag is the CustomProperty.
                    DataGridView grid = field<DevExpress.XtraVerticalGrid.VGridControl>(f, "vgrActive");
                    // The null-conditional lets rows without a property be skipped instead of
                    // throwing.
                    Func<string, DataGridViewRow> row = name => grid.Rows.Cast<DataGridViewRow>().First(r => ((GUI.CustomProperty)((DevExpress.XtraVerticalGrid.Rows.BaseRow)r.Tag).Tag)?.Name == name);
                    // Making the Title Visible cell current before its combo value is set mirrors
                    // a user picking from the list.
                    grid.CurrentCell = row("Title Visible").Cells[1];
                    ((DataGridViewComboBoxCell)row("Title Visible").Cells[1]).Value = "Yes";
                    // Moving the current cell to Title Text takes focus off the combo cell.
                    grid.CurrentCell = row("Title Text").Cells[1];
                    // BeginEdit opens an editing control, and text put into it is still
                    // uncommitted. The update button therefore has to post it, once, for the title
                    // to appear.
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = "Boiler 3 wall loss";
                    field<ToolStripButton>(f, "btnUpdateActive").PerformClick();
                    // Titles[0] throws if the preview chart has no title, so this read also checks
                    // that Title Visible took effect.
                    title = ((RENREDOR.Forms.Editors.frmChartEditor)f).ct.Titles[0].Text;
                    f.Close();
                });
                main.LaunchGalleryEditor(main.AddNewChart(), false);

                Assert.Equal("Boiler 3 wall loss", title);
            }
        }
    
        /// <summary>
        /// The multi-view editor opens on its All Sections page: an edit there reaches the view on
        /// OK, and Cancel reads the view back as it was.
        /// </summary>
        [Fact]
        public void MultiViewEditorAppliesOnOkAndRestoresOnCancel()
        {
            // The loop order matters. Cancel runs first and must leave the value at its starting
            // "No". OK then sets "Yes". With OK first, the Cancel pass would restore "Yes" and the
            // "No" check would fail.
            using (frmMain main = mainWithGrid())
            {
                GUI.Views.MultiView2D mv = (GUI.Views.MultiView2D)Globals.Project.Layout.MultiView2Ds[0];
                foreach (string button in new[] { "btnCancel", "btnOK" })
                {
                    whenShown(f => f is Forms.ViewEditors.frmSectionMultiViewEditorEx, f =>
                    {
                        // The grid for the open page is kept in the selected tab's Tag. If that
                        // Tag is not a VGridControl, the as cast gives null and the next line
                        // throws.
                        DevExpress.XtraVerticalGrid.VGridControl grid = field<DevExpress.XtraTab.XtraTabControl>(f, "tbMain").SelectedTabPage.Tag as DevExpress.XtraVerticalGrid.VGridControl;
                        grid.Rows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>().SelectMany(r => r.ChildRows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>().Prepend(r))
                            .First(r => ((GUI.CustomProperty)r.Tag).Name == "Highlight Selected Tubes").Properties.Value = "Yes";
                        // The form's cell-change handler is called directly with the grid and null
                        // args, so the form takes in a value that was set in code rather than
                        // typed.
                        f.GetType().GetMethod("vgMain_CellValueChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { grid, null });
                        field<DevExpress.XtraEditors.SimpleButton>(f, button).PerformClick();
                    });
                    main.LaunchGalleryEditor(mv, false);

                    Assert.Equal(button == "btnOK" ? "Yes" : "No", mv.BaseProperties.CustomProperty("Highlight Selected Tubes").Value);
                    // Single checks that neither pass adds or drops a view in the multi-view.
                    Assert.Single(mv.Views);
                }
            }
        }

        /// <summary>
        /// An edit on a section's General page of the multi-view editor keeps the view's tube
        /// interval colour and its last tube numbering.
        /// </summary>
        [Fact]
        public void MultiViewEditorSectionEditKeepsTheViewsOtherSettings()
        {
            using (frmMain main = mainWithGrid())
            {
                GUI.Views.MultiView2D mv = (GUI.Views.MultiView2D)Globals.Project.Layout.MultiView2Ds[0];
                GUI.Views.View2D view = mv.Views.ElementAt(0).Value.View;
                // The colour and last-tube flag are set on both the view's fields and its matching
                // custom properties. Whichever source the editor writes back from, red and Yes are
                // the values it must keep.
                view.TubeIntervalColor = System.Drawing.Color.Red;
                view.TubeAddNumberForLastTube = true;
                view.BaseProperties.CustomProperty("Tube Interval Color").Value = "Red";
                view.BaseProperties.CustomProperty("Add Number For Last Tube?").Value = "Yes";
                view.BaseProperties.CustomProperty("Add Number for Last Row?").Value = "Yes";
                whenShown(f => f is Forms.ViewEditors.frmSectionMultiViewEditorEx, f =>
                {
                    // Index 1 moves the editor off its first entry, so the Row Interval edit lands
                    // on one section's page.
                    field<DevExpress.XtraEditors.ComboBoxEdit>(f, "cmbSection").SelectedIndex = 1;
                    DevExpress.XtraTab.XtraTabControl tabs = field<DevExpress.XtraTab.XtraTabControl>(f, "tbMain");
                    tabs.SelectedTabPage = field<DevExpress.XtraTab.XtraTabPage>(f, "tbxGeneral");
                    DevExpress.XtraVerticalGrid.VGridControl grid = tabs.SelectedTabPage.Tag as DevExpress.XtraVerticalGrid.VGridControl;
                    grid.Rows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>().SelectMany(r => r.ChildRows.Cast<DevExpress.XtraVerticalGrid.Rows.BaseRow>().Prepend(r))
                        .First(r => ((GUI.CustomProperty)r.Tag).Name == "Row Interval").Properties.Value = "2";
                    f.GetType().GetMethod("vgMain_CellValueChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { grid, null });
                    field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                });
                main.LaunchGalleryEditor(mv, false);

                // Row Interval 2 reaching the view shows that the section edit was applied.
                Assert.Equal(2, view.RowNumberInterval);
                // Colors are compared by ARGB because Color equality also compares names, and a
                // red built from ARGB values would not equal the named Color.Red.
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), view.TubeIntervalColor.ToArgb());
                Assert.True(view.TubeAddNumberForLastTube);
            }
        }
    
        /// <summary>
        /// The Data Report Editor shows the report's printed columns, and its OK hands its layout
        /// (here Show All Rows' empty filter) to the section's report, also when its heading was
        /// left empty.
        /// </summary>
        [Fact]
        public void DataReportEditorOkAppliesShowAllRowsToTheReport()
        {
            using (frmMain main = mainWithGrid())
            {
                RENREDOR.Classes.Objects.DataSource ds = Globals.Project.Layout.Sections[0].DataSource;
                // Starts true so that, if the action never runs, Assert.False fails instead of
                // passing.
                bool shown = true;
                using (DataSources.Forms.frmDataReportViewEditor f = new DataSources.Forms.frmDataReportViewEditor())
                {
                    f.rptDataSource = ds;
                    // The match is this editor instance only, not any form of its type.
                    whenShown(x => x == f, x =>
                    {
                        // The report's helper columns are set not to print, so the editor hides them.
                        shown = field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gridViewRpt").Columns.ColumnByFieldName("Offset Y pos").Visible;
                        // Checking Show All Rows is expected to clear the report view's filter,
                        // which the assert below reads back as an empty string.
                        field<DevExpress.XtraBars.BarCheckItem>(f, "chkShowAllRows").Checked = true;
                        field<DevExpress.XtraEditors.SimpleButton>(f, "btnOK").PerformClick();
                    });
                    // ShowDialog is owned by the main window, and the asserts run once it returns.
                    f.ShowDialog(main);
                }

                Assert.False(shown);
                Assert.Equal("", ds.GridViews[1].ActiveFilterString);
            }
        }
    
        /// <summary>
        /// Focusing row 0 and moving it down swaps it with the next row: a, b, c becomes b, a, c,
        /// and the last row stays put.
        /// </summary>
        [Fact]
        public void PhotoManagerDownMovesTheFocusedPhotoOneDown()
        {
            using (frmMain main = new frmMain())
            {
                DataSources.PhotoGroup group = Globals.Project.AddPhotoGroup(null, true);
                group.InitializeTable();
                string[] files = { "a.png", "b.png", "c.png" };
                // The three names fill the Filename column starting at row 0, in array order.
                group.SetMultipleRowValues(0, "Filename", files);
                whenShown(f => f is Forms.frmPhotoManager, f =>
                {
                    field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gridView1").FocusedRowHandle = 0;
                    // The handler is invoked with null event args, so it must not read them.
                    f.GetType().GetMethod("btnImageDown_ItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, null });
                    f.Close();
                });
                menu(main, "&Edit", "&Photo Manager...");

                Assert.Equal(new[] { "b.png", "a.png", "c.png" }, group.dataTable.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["Filename"]));
            }
        }

        /// <summary>
        /// Paging to another card in the photo manager's card view pans the card area once.
        /// </summary>
        [Fact]
        public void PhotoManagerCardChangePansOnce()
        {
            using (frmMain main = new frmMain())
            {
                DataSources.PhotoGroup group = Globals.Project.AddPhotoGroup(null, true);
                group.InitializeTable();
                group.SetMultipleRowValues(0, "Filename", new[] { "a.png", "b.png", "c.png" });
                // Starts at -1 so that, if the action never runs, the assert against 1 fails.
                int pans = -1;
                whenShown(f => f is Forms.frmPhotoManager, f =>
                {
                    DevExpress.XtraGrid.GridControl cards = field<DevExpress.XtraGrid.GridControl>(f, "grdDetail");
                    field<TabControl>(f, "tbMain").SelectedTab = field<TabPage>(f, "tpgDetail");
                    // Invalidations caused by switching to the card tab are processed here, before
                    // counting starts at zero.
                    Application.DoEvents();
                    pans = 0;
                    // Each invalidation of the card grid is counted as one pan.
                    cards.Invalidated += (s, e) => pans++;
                    // Moving to the second record pages to another card, and the following
                    // DoEvents lets its repaint requests arrive before the form closes.
                    field<DevExpress.XtraGrid.Views.Layout.LayoutView>(f, "lvDetail").VisibleRecordIndex = 1;
                    Application.DoEvents();
                    f.Close();
                });
                menu(main, "&Edit", "&Photo Manager...");

                Assert.Equal(1, pans);
            }
        }

        /// <summary>
        /// The photo manager's Save as an Access table that could not be written tells the user.
        /// </summary>
        [Fact]
        public void PhotoManagerFailedSaveIsReported()
        {
            using (frmMain main = new frmMain())
            {
                DataSources.PhotoGroup group = Globals.Project.AddPhotoGroup(null, true);
                group.InitializeTable();
                group.SetMultipleRowValues(0, "Filename", new[] { "a.png" });
                // A GUID name in the temp folder keeps runs from sharing a file.
                string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".MDB");
                bool told = false;
                whenShown(f => f is Forms.frmPhotoManager, f =>
                {
                    // The save dialog and the error box share a caption. The inner match excludes
                    // the dialog itself (m != d), so only a second form with that caption counts
                    // as being told.
                    whenShown(d => d.Text == "Save Data Source File", d =>
                    {
                        whenShown(m => m.Text == "Save Data Source File" && m != d, m => { told = true; m.Close(); });
                        // The fixed-list combo gets its second entry and the editable combo gets
                        // the path, then Save is pressed.
                        d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDownList).SelectedIndex = 1;
                        d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        d.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    });
                    f.GetType().GetMethod("btnSave_ItemClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, null });
                    f.Close();
                });
                menu(main, "&Edit", "&Photo Manager...");
                // File.Delete does nothing when no file exists, so cleanup works whether or not
                // the save wrote anything.
                System.IO.File.Delete(file);

                Assert.True(told);
            }
        }
    }
}
