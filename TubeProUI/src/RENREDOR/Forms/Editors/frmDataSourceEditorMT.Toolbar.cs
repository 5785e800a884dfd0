/*
 * Handles the toolbar and menu events of the data source editor form: removing tree items,
 * opening, saving and exporting data sources, switching tabs, renaming, removing and duplicating
 * data sources, page setup, editing images and the clipboard for fields of the active record, and
 * adding custom properties. Most handlers work on the form's current data source, reached through
 * the DataSource property or the _dataSource field, and on Globals.Project. They then refresh the
 * views: the tree tvFields through IO.pr_loadTreeNodes, the property grids vgrMain and vgrDoc
 * through IO.LoadActiveScreen, and the record views grdData and vgrDS. Page settings and
 * orientation are kept as string custom properties on the data source's BaseProperties and are
 * read back when the page setup dialog opens. Image fields move between the data source and the
 * editors as byte arrays, converted with ByteArrayToImage and ImageToByteArray.
 */
using DevExpress.Office.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.Static;
using RENREDOR.Classes.Static;
using RENREDOR.Forms.DataSources;
using RENREDOR.Forms.Editors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.XtraVerticalGrid.Events;
using System.Runtime.CompilerServices;
using TubeProUI;
using TubeProForms;

namespace RENREDOR.Forms.Editors
{
    public partial class frmDataSourceEditorMT : DevExpress.XtraEditors.XtraForm
    {
        #region Common Methods
        #region Toolbar - Macro Events
        /// <summary>
        /// Asks for confirmation, then removes the object behind the selected tree node according
        /// to the type of its Tag, and reloads vgrMain from the project's properties. CounterItem
        /// and MacroItem are checked first, then CustomProperty, and BaseObject last as the general
        /// case. A tag that matches none of them is left in place, but the grid still reloads. Any
        /// exception, for example from having no selected node, is swallowed.
        /// </summary>
        private void tsbMacroDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to remove: " + tvFields.SelectedNode.Text, "Remove?",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // A custom property is removed from its owner, the object of the node above
                    // it; any other object goes through RemoveBaseObject.
                    if (tvFields.SelectedNode.Tag is CounterItem)
                    {
                        // A counter node carries a wrapper item, and the project's Counters list
                        // holds the wrapped counter, so the wrapped object is what gets removed.
                        var item = (CounterItem)tvFields.SelectedNode.Tag;
                        var cntr = item.counter;
                        Globals.Project.Counters.Remove(cntr);
                    }
                    else if (tvFields.SelectedNode.Tag is MacroItem)
                    {
                        // This follows the same pattern as counters: the wrapped macro is taken
                        // out of the project's Macros list.
                        var item = (MacroItem)tvFields.SelectedNode.Tag;
                        var macro = item.macro;
                        Globals.Project.Macros.Remove(macro);
                    }
                    else if (tvFields.SelectedNode.Tag is GUI.CustomProperty)//Remove the custom property
                    {
                        GUI.BaseObject owner = null;//the base obj to remove the custom property from

                        if (tvFields.SelectedNode.Parent != null)
                        {
                            // The parent node's Tag is cast to BaseObject. A parent whose tag is
                            // of another type throws here, and the empty catch handles it.
                            owner = (GUI.BaseObject)tvFields.SelectedNode.Parent.Tag;
                        }

                        var cp = (GUI.CustomProperty)tvFields.SelectedNode.Tag;
                        // The removal goes by name, so the property's Name must match the entry
                        // held in the owner's BaseProperties.
                        owner.BaseProperties.RemoveCustomProperty(cp.Name);
                    }
                    else if (tvFields.SelectedNode.Tag is GUI.BaseObject)
                    {
                        Globals.Project.RemoveBaseObject((GUI.BaseObject)tvFields.SelectedNode.Tag);
                    }
                    // The reload runs after each branch, so vgrMain reflects the project's
                    // properties after the removal.
                    IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        /// <summary>
        /// Opens the macro manager modally. The tree and grids are not reloaded here after it
        /// closes.
        /// </summary>
        private void tsbShowMacroManager_Click(object sender, EventArgs e)
        {
            try
            {
                var frm = new frmMacroManager();
                frm.ShowDialog();
            }
            catch
            {
                //Do Nothing
            }
        }
        #endregion

        #region Toolbar - Datasource
        /// <summary>
        /// Shows the new data source dialog. On OK, InitializeDataSources runs for the project, and
        /// the first entry of the dialog's DataSources becomes the current data source.
        /// </summary>
        private void btnNew_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var frm = new frmNewDataSource();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    InitializeDataSources(Globals.Project);
                    // If the dialog's list is empty, this index throws after InitializeDataSources
                    // has already run, and the catch swallows the error.
                    DataSource = frm.DataSources[0];
                }
                // Setting DialogResult back to None keeps this modal editor open after the toolbar
                // action. Any other value would close it.
                this.DialogResult = DialogResult.None;
            }
            catch
            {
                //Do Nothing
            }
        }

        /// <summary>
        /// Opens either a single data source file or a data source file set, depending on the
        /// filter the user chooses in the dialog.
        /// </summary>
        private void btnOpen_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // FilterIndex is 1-based, so index 1 is the single file entry and index 2 is the
                // file set.
                cdlOpen.Filter = "SOLRITRA Data Source Files (*.RMSDS)|*.RMSDS" +
                    "|SOLRITRA Data Source File Set (*.DATASET)|*.DATASET";

                cdlOpen.FileName = "*.RMSDS";
                cdlOpen.Title = "Open Data Source";

                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    if (cdlOpen.FilterIndex == 1)
                    {
                        // The data source is added to the project first and then filled from the
                        // file, so the tab rebuild below finds it. A file that cannot be read takes
                        // it out again.
                        var ds = Globals.Project.AddDataSource(null, true, true);
                        try
                        {
                            ds.ReadFromFile(cdlOpen.FileName, (cdlOpen.FilterIndex == 2));
                        }
                        catch
                        {
                            // The rethrow reaches the outer catch, which swallows it. A failed
                            // read therefore takes the added data source out again and shows no
                            // message.
                            Globals.Project.RemoveDataSource(ds);
                            throw;
                        }
                        // SetupView, the list rebuild and the switch of the current data source
                        // run only after a successful read.
                        ds.SetupView();
                        InitializeDataSources(Globals.Project);
                        DataSource = ds;
                    }
                    else
                    {
                        // For a file set, the user decides whether the project properties stored
                        // in it are read as well. The bool passed to ReadRMSDSFileSet carries that
                        // answer.
                        if (MessageBox.Show("Do you want to add any Project Properties stored in the data set?", "Read Properties?",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            Globals.Project.ReadRMSDSFileSet(cdlOpen.FileName, true);
                        }
                        else
                        {
                            Globals.Project.ReadRMSDSFileSet(cdlOpen.FileName, false);
                        }
                        // After a file set is read through the project, the data source list, the
                        // field tree and the project grid are all reloaded, not only the current
                        // data source's view.
                        InitializeDataSources(Globals.Project);
                        IO.pr_loadTreeNodes(tvFields, false, false);
                        IO.LoadActiveScreen(Globals.Project.BaseProperties, vgrMain, 0, false);
                    }
                }
                else
                {
                    // A cancelled dialog keeps the editor open.
                    this.DialogResult = DialogResult.None;
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        /// <summary>
        /// Saves or exports according to the chosen filter index. Unlike the other handlers here,
        /// it shows failures to the user with the exception message.
        /// </summary>
        private void btnSave_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Filter index mapping: 1 is a data source file, 2 a template, 3 a file set of the
                // whole project, 4 one table to Access, 5 all tables to Access, and 6 to 8 are
                // exports of gridView1. Indices 1 and 2 reach the final else.
                cdlSave.Filter = "SOLRITRA Data Source File (*.RMSDS)|*.RMSDS" +
                    "|SOLRITRA Data Source Template (*.RMSDT)|*.RMSDT" +
                    "|SOLRITRA Data Source File Set (*.DATASET)|*.DATASET" +
                    "|Access (Single Table) (*.MDB)|*.MDB" +
                    "|Access (All Tables) (*.MDB)|*.MDB" +
                    "|Microsoft Excel File (*.XLS)|*.XLS" +
                    "|PDF File (*.PDF|*.PDF" +
                    "|CSV File (*.CSV|*.CSV";

                // The suggested file name comes from the data source's name. A null DataSource
                // throws here, and the error is reported by the catch below.
                cdlSave.FileName = DataSource.Name + ".RMSDS";
                cdlSave.Title = "Save Data Source File";
                cdlSave.DefaultExt = "RMSDS";
                if (cdlSave.ShowDialog() == DialogResult.OK)
                {
                    if (cdlSave.FilterIndex == 3)
                    {
                        // The file set is written from Globals.Project, not from the current data
                        // source alone.
                        Globals.Project.WriteRMSDSFileSet(cdlSave.FileName);
                    }
                    else if (cdlSave.FilterIndex == 4)
                    {
                        DataSource.WriteDatatableToMDB(cdlSave.FileName);
                    }
                    else if (cdlSave.FilterIndex == 5)
                    {
                        Globals.Project.WriteDatatableToMDB(cdlSave.FileName);
                    }
                    else if (cdlSave.FilterIndex == 6)
                    {
                        // The Excel, PDF and CSV exports are produced by the grid view, so they
                        // take the view's content rather than reading the data table directly.
                        gridView1.ExportToXls(cdlSave.FileName);//Excel
                    }
                    else if (cdlSave.FilterIndex == 7)
                    {
                        gridView1.ExportToPdf(cdlSave.FileName);//PDF
                    }
                    else if (cdlSave.FilterIndex == 8)
                    {
                        gridView1.ExportToCsv(cdlSave.FileName);//CSV
                    }
                    else
                    {
                        // "DMS Table" is forced to "No" only while the file is written, then
                        // restored. For example, a value of "Yes" is written to the file as "No"
                        // and then set back to "Yes" in memory. If WriteToFile throws, the restore
                        // line is skipped and the value stays "No".
                        var dsTableValue = DataSource.BaseProperties.CustomProperty("DMS Table", true).Value;
                        DataSource.BaseProperties.CustomProperty("DMS Table", true).Value = "No";
                        DataSource.WriteToFile(cdlSave.FileName, (cdlSave.FilterIndex == 2));//2 = Template
                        DataSource.BaseProperties.CustomProperty("DMS Table", true).Value = dsTableValue;
                    }
                }
                else
                {
                    this.DialogResult = DialogResult.None;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("The data source could not be exported: " + ex.Message, "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Tabs
        private void tbMain_Selected(object sender, TabControlEventArgs e)
        {
            try
            {
                // Each tab's Tag holds the DataSource it shows. A Tag of another type makes the
                // cast throw, and the error is swallowed, so the current data source stays
                // unchanged.
                DataSource = (DataSource)tbMain.SelectedTab.Tag;
            }
            catch
            {
                //Do Nothing
            }
        }
        #endregion

        #region Dialog General Actions
        private void btnProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void btnClose_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Setting DialogResult to OK closes the modal editor. Answering No leaves it open.
            if (MessageBox.Show("Are you sure you want to close the editor?", "Close Editor?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.DialogResult = DialogResult.OK;
            }
        }
        #endregion

        #region Toolbar - Data Sources
        /// <summary>
        /// After confirmation, removes the current data source from the project, reloads the field
        /// tree and the data source list, and selects the first data source that remains.
        /// </summary>
        private void btnRemoveDS_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Are you sure you want to Remove the Data Source '" + DataSource.Name + "' from the project?", "Remove Data Source?",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Globals.Project.RemoveDataSource(DataSource);
                    // The backing field is cleared directly, so the removed data source is no
                    // longer current, even when the project has none left to select.
                    _dataSource = null;
                    IO.pr_loadTreeNodes(tvFields, false, false);
                    InitializeDataSources(Globals.Project);
                    // With no data sources left, _dataSource stays null. Later handlers that use
                    // it then throw into their empty catch blocks.
                    if (Globals.Project.DataSources.Count > 0)
                    {
                        DataSource = (DataSource)Globals.Project.DataSources[0];
                    }
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        private void btnRename_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The input box is prefilled with the current name. Cancel or an empty entry
                // leaves the name unchanged.
                var inp = InputBox.Show("Enter new name for [" + DataSource.Name + "]: ", "Rename Datasource", DataSource.Name);
                if (inp.ReturnCode == DialogResult.OK)
                {
                    if (inp.Text != "")
                    {
                        DataSource.Name = inp.Text;

                        // The tree is reloaded, and the selected tab's caption takes the new name.
                        // The selected tab is taken to be the one showing the current data source.
                        IO.pr_loadTreeNodes(tvFields, false, false);
                        tbMain.SelectedTab.Text = DataSource.Name;
                    }
                }
            }
            catch
            {
                //Do Nothing
            }
        }
        #endregion

        #region Toolbar - DataSource Layout
        private void btnDSProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void btnPageLandscape_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// The portrait and landscape checks are kept opposite to each other, and setOri writes the
        /// resulting orientation to the data source.
        /// </summary>
        private void chkPageLandscape_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            chkPagePortait.Checked = !chkPageLandscape.Checked;
            setOri();
        }

        private void chkPagePortait_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            chkPageLandscape.Checked = !chkPagePortait.Checked;
            setOri();
        }

        /// <summary>
        /// Stores the orientation as "Yes" or "No" in "Page Landscape", the same key
        /// ShowPageSetupDialog reads and writes, and sets ReportImageUpToDate to false.
        /// </summary>
        private void setOri()
        {
            if (chkPageLandscape.Checked)
            {
                DataSource.BaseProperties.CustomProperty("Page Landscape", true).Value = "Yes";
            }
            else
            {
                DataSource.BaseProperties.CustomProperty("Page Landscape", true).Value = "No";
            }
            _dataSource.ReportImageUpToDate = false;
        }

        private void btnPageSetupDialog_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowPageSetupDialog();
        }

        /// <summary>
        /// Uses an off-screen RichEditControl document to host the DevExpress page setup dialog.
        /// The data source's stored margins, paper kind, size and orientation are loaded into the
        /// document's first section. ShowPagePaperSetupFormCommand then shows the dialog, and the
        /// section's values are written back as strings to the same custom properties.
        /// </summary>
        public void ShowPageSetupDialog()
        {
            try
            {
                var rec = new DevExpress.XtraRichEdit.RichEditControl();
                // The unit is set to inches before any margin or size is assigned, so the stored
                // numbers are taken as inches.
                rec.Document.Unit = DevExpress.Office.DocumentUnit.Inch;
                rec.Document.Sections[0].Margins.Left = 0;
                rec.Document.Sections[0].Margins.Top = 0;
                rec.Document.Sections[0].Margins.Right = 0;
                rec.Document.Sections[0].Margins.Bottom = 0;

                // The page defaults to portrait, and it becomes landscape only if "Page Landscape"
                // holds exactly "Yes".
                rec.Document.Sections[0].Page.Landscape = false;

                if (_dataSource.BaseProperties.CustomProperty("mgl", true).Value != null)
                {
                    // Stored values are strings. sdbl converts them to double before the cast to
                    // float.
                    rec.Document.Sections[0].Margins.Left = (float)_dataSource.BaseProperties.CustomProperty("mgl", true).Value.sdbl();
                }
                if (_dataSource.BaseProperties.CustomProperty("mgr", true) != null)
                {
                    rec.Document.Sections[0].Margins.Right = (float)_dataSource.BaseProperties.CustomProperty("mgr", true).Value.sdbl();
                }
                if (_dataSource.BaseProperties.CustomProperty("mgt", true) != null)
                {
                    rec.Document.Sections[0].Margins.Top = (float)_dataSource.BaseProperties.CustomProperty("mgt", true).Value.sdbl();
                }
                if (_dataSource.BaseProperties.CustomProperty("mgb", true) != null)
                {
                    rec.Document.Sections[0].Margins.Bottom = (float)_dataSource.BaseProperties.CustomProperty("mgb", true).Value.sdbl();
                }
                if (_dataSource.BaseProperties.CustomProperty("PaperKind", true) != null)
                {
                    // The paper kind is stored as the integer value of
                    // System.Drawing.Printing.PaperKind and is cast back to the enum here.
                    rec.Document.Sections[0].Page.PaperKind = (PaperKind)Convert.ToInt32(_dataSource.BaseProperties.CustomProperty("PaperKind", true).Value);
                }
                if (_dataSource.BaseProperties.CustomProperty("paperWidth", true) != null)
                {
                    // Width and height are applied only when the stored value is positive. A
                    // stored "0" leaves the size that the paper kind gives.
                    if (Convert.ToSingle(_dataSource.BaseProperties.CustomProperty("paperWidth", true).Value) > 0)
                    {
                        rec.Document.Sections[0].Page.Width = (float)_dataSource.BaseProperties.CustomProperty("paperWidth", true).Value.sdbl();
                    }
                }
                if (_dataSource.BaseProperties.CustomProperty("paperHeight", true) != null)
                {
                    if (Convert.ToSingle(_dataSource.BaseProperties.CustomProperty("paperHeight", true).Value) > 0)
                    {
                        rec.Document.Sections[0].Page.Height = (float)_dataSource.BaseProperties.CustomProperty("paperHeight", true).Value.sdbl();
                    }
                }
                if (_dataSource.BaseProperties.CustomProperty("Page Landscape", true) != null)
                {
                    if (_dataSource.BaseProperties.CustomProperty("Page Landscape", true).Value == "Yes")
                    {
                        rec.Document.Sections[0].Page.Landscape = true;
                    }
                }

                DevExpress.Utils.Commands.Command c = new DevExpress.XtraRichEdit.Commands.ShowPagePaperSetupFormCommand(rec);
                // Execute shows the dialog modally. The section is then read back and written out,
                // whether or not the user changed anything.
                c.Execute();
                var kind = rec.Document.Sections[0].Page.PaperKind;
                var ls = rec.Document.Sections[0].Page.Landscape;

                float h = 0;
                float w = 0;

                // ReportImageUpToDate is set to false before the new values are written.
                _dataSource.ReportImageUpToDate = false;

                // In landscape, w takes Page.Height and h takes Page.Width. For example, with
                // Width 11 and Height 8.5, paperWidth is stored as 8.5 and paperHeight as 11.
                if (ls)
                {
                    w = rec.Document.Sections[0].Page.Height;
                    h = rec.Document.Sections[0].Page.Width;
                }
                else
                {
                    h = rec.Document.Sections[0].Page.Height;
                    w = rec.Document.Sections[0].Page.Width;
                }

                float left = rec.Document.Sections[0].Margins.Left;
                float top = rec.Document.Sections[0].Margins.Top;
                float right = rec.Document.Sections[0].Margins.Right;
                float bottom = rec.Document.Sections[0].Margins.Bottom;
                // The values are written to the same keys read above, so the next time the dialog
                // opens it starts from them.
                _dataSource.BaseProperties.CustomProperty("mgl", true).Value = left.ToString();
                _dataSource.BaseProperties.CustomProperty("mgr", true).Value = right.ToString();
                _dataSource.BaseProperties.CustomProperty("mgt", true).Value = top.ToString();
                _dataSource.BaseProperties.CustomProperty("mgb", true).Value = bottom.ToString();
                // The enum is stored as its integer text, which matches the Convert.ToInt32 read
                // above.
                _dataSource.BaseProperties.CustomProperty("PaperKind", true).Value = Convert.ToInt32(kind).ToString();
                _dataSource.BaseProperties.CustomProperty("paperWidth", true).Value = w.ToString();
                _dataSource.BaseProperties.CustomProperty("paperHeight", true).Value = h.ToString();
                if (ls)
                {
                    _dataSource.BaseProperties.CustomProperty("Page Landscape", true).Value = "Yes";
                }
                else
                {
                    _dataSource.BaseProperties.CustomProperty("Page Landscape", true).Value = "No";
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Toolbar - DataSource Row
        private void btnDataSourceRowMoveUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Acts only when the active record is not the first one. It then refreshes the
                // data source's RenderControl.
                if (_dataSource.ActiveRecordIndex > 0)
                {
                    var dr = _dataSource.dataTable.Rows[_dataSource.ActiveRecordIndex];
                    _dataSource.RenderControl.RefreshDataSource();
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        private void btnDataSourceRowMoveDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The condition is Count - 2. For example, with 5 rows the branch runs only for
                // ActiveRecordIndex 0, 1 or 2.
                if (_dataSource.ActiveRecordIndex < _dataSource.dataTable.Rows.Count - 2)
                {
                    var dr = _dataSource.dataTable.Rows[_dataSource.ActiveRecordIndex];
                    _dataSource.RenderControl.RefreshDataSource();
                }
            }
            catch
            {
                //Do Nothing
            }
        }
        #endregion

        #region Toolbar - Advanced
        /// <summary>
        /// After confirmation, Project.Duplicate creates a copy. A null result leaves everything as
        /// it was.
        /// </summary>
        private void btnDuplicate_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (MessageBox.Show("Do you want to make a New Copy of: '" + DataSource.Name + "'?", "Duplicate Datasoure",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    var cp = Globals.Project.Duplicate(DataSource);
                    if (cp != null)
                    {
                        // The copy's name gets " - Copy of " and the source name appended. For
                        // example, if a copy of "A" comes back named "A", it becomes "A - Copy of
                        // A".
                        cp.Name = cp.Name + " - Copy of " + DataSource.Name;
                        InitializeDataSources(Globals.Project);
                        // InitializeDataSources runs before the copy becomes the current data
                        // source.
                        DataSource = (DataSource)cp;
                    }
                }
            }
            catch
            {
                //Do Nothing
            }
        }
        #endregion

        #region Image
        private void btnImgEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs only for the ellipsis button of the image editor. The image bytes in the
                // active property's column at the focused grid row are passed to the main form's
                // image editor, and the edited image is stored back as bytes.
                if (((DevExpress.XtraEditors.Controls.ButtonPressedEventArgs)e).Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                {
                    var CP = activeCustomProperty;
                    // ActiveRecordIndex is set to currentRowIndex both before the read and before
                    // the write, so both refer to the row in focus.
                    _dataSource.ActiveRecordIndex = currentRowIndex;
                    var img = _dataSource.GetColumnValueB(CP.Name).ByteArrayToImage();

                    _dataSource.ActiveRecordIndex = currentRowIndex;
                    _dataSource.SetColumnValue(CP.Name, TubeProUI.frmMain.self.EditImage((Bitmap)img).ImageToByteArray());
                    // The grid's active editor is refreshed and reset, and the current row is
                    // updated, so grdData shows the new image. SetActiveDSRecord and the vgrDS
                    // refresh then bring the record grid in line.
                    grdData.MainView.ActiveEditor.Refresh();
                    grdData.MainView.ActiveEditor.Reset();
                    grdData.MainView.UpdateCurrentRow();
                    SetActiveDSRecord(_dataSource);
                    vgrDS.RefreshDataSource();
                    vgrDS.ActiveEditor.Reset();
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        private void btnImgOpen_Click(object sender, EventArgs e)
        {
            try
            {
                // Follows the same steps as btnImgEdit_Click, except that ActiveRecordIndex is set
                // only once, before the read.
                if (((DevExpress.XtraEditors.Controls.ButtonPressedEventArgs)e).Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                {
                    var CP = activeCustomProperty;
                    _dataSource.ActiveRecordIndex = currentRowIndex;
                    var img = _dataSource.GetColumnValueB(CP.Name).ByteArrayToImage();
                    _dataSource.SetColumnValue(CP.Name, TubeProUI.frmMain.self.EditImage((Bitmap)img).ImageToByteArray());
                    grdData.MainView.ActiveEditor.Refresh();
                    grdData.MainView.ActiveEditor.Reset();
                    grdData.MainView.UpdateCurrentRow();
                    SetActiveDSRecord(_dataSource);
                    vgrDS.RefreshDataSource();
                    vgrDS.ActiveEditor.Reset();
                }
            }
            catch
            {
                //Do Nothing
            }
        }
        #endregion


        #region AmDesignCS
        private void btnImportManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Opens the import structure manager modally. Nothing is reloaded here after it
                // closes.
                var frm = new frmImportStructureManager();
                frm.ShowDialog();
            }
            catch
            {
                //Do Nothing
            }
        }

        private void btnPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Unlike the other handlers here, this method has no try block. An exception, for
            // example from having no active property, is not caught in it.
            var gridType = activeCustomProperty.Type;

            if (gridType == GUI.CustomProperty.PropertyType.Image)
            {
                // With no image on the clipboard there is nothing to paste into an image field.
                var image = Clipboard.GetImage();
                if (image == null)
                    return;
                _dataSource.SetColumnValue(activeCustomProperty.Name, image.ImageToByteArray());
                ((RepositoryItemImageEdit)pr_currentRow.Properties.RowEdit).Images = _dataSource.GetColumnValueB(activeCustomProperty.Name).ByteArrayToImage();
                grdData.MainView.UpdateCurrentRow();
                SetActiveDSRecord(_dataSource);
                vgrDS.RefreshDataSource();
            }
            else
            {
                // A text field takes the clipboard text as it is. With no text on the clipboard,
                // Clipboard.GetText returns an empty string, and that empty string is stored.
                _dataSource.SetColumnValue(activeCustomProperty.Name, Clipboard.GetText());
                grdData.MainView.UpdateCurrentRow();
                SetActiveDSRecord(_dataSource);
                vgrDS.RefreshDataSource();
            }
        }
        private void btnCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var gridType = activeCustomProperty.Type;

                // An image field puts its stored bytes on the clipboard as an image. Any other
                // field puts its text value on the clipboard.
                if (gridType == GUI.CustomProperty.PropertyType.Image)
                {
                    Clipboard.SetImage(_dataSource.GetColumnValueB(activeCustomProperty.Name).ByteArrayToImage());
                }
                else
                {
                    Clipboard.SetText(_dataSource.GetColumnValue(activeCustomProperty.Name));
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        private void textFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each add-field menu handler passes its own property type. addToDoc is true only when
            // the sender is the tsmAddDocField item for that type, and any other sender adds the
            // field to the project.
            AddUserProperty(GUI.CustomProperty.PropertyType.Text, (ToolStripMenuItem)sender == tsmAddDocFieldText);
        }

        /// <summary>
        /// Adds a field from a name alone, without the property dialog. A name that already exists
        /// is refused with a message. For the image-with-comment type, two properties are created:
        /// an Image named as typed, and a Text property with " (Comment)" appended at the next
        /// index. For example, "Weld" gives "Weld" at index i and "Weld (Comment)" at i+1.
        /// </summary>
        private void AddUserPropertyNoDialog(GUI.CustomProperty.PropertyType type, bool addToDoc)
        {
            try
            {
                GUI.BaseObject owner;
                DevExpress.XtraVerticalGrid.VGridControl grd;

                // addToDoc picks the target: vgrDoc with the current data source, or vgrMain with
                // the project.
                if (addToDoc)
                {
                    grd = vgrDoc;
                    owner = _dataSource;
                }
                else
                {
                    grd = vgrMain;
                    owner = Globals.Project;
                }

                var myInputBox = InputBox.Show("Field Name:", "Add Field");
                if (myInputBox.Text != "")
                {
                    if (owner.BaseProperties.NameExists(myInputBox.Text))
                    {
                        MessageBox.Show("A property with with name already exists! Please choose another name.", "Name Exists",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // IO.CollectActiveScreen runs on the target grid before the properties
                        // change and before LoadActiveScreen reloads that grid below.
                        IO.CollectActiveScreen(grd, 0);

                        int index = 0;

                        var focusedRow = grd.FocusedRow;
                        GUI.CustomProperty cp = null;
                        if (focusedRow != null)
                        {
                            // The focused row's Tag is cast to CustomProperty. A Tag of another
                            // type throws, and the catch swallows the error.
                            cp = (GUI.CustomProperty)focusedRow.Tag;
                        }

                        if (cp != null)
                        {
                            // The new field goes after the focused property, or at Count - 1 when
                            // nothing is focused. For example, with focus on Index 3 the new index
                            // is 4, and with no focus and 10 properties it is 9.
                            index = cp.Index + 1;
                        }
                        else
                        {
                            index = owner.BaseProperties.CustomProperties.Count - 1;
                        }

                        if (type == GUI.CustomProperty.PropertyType.tempImageAndComment)
                        {
                            var tempCP = new GUI.CustomProperty();
                            tempCP.Type = GUI.CustomProperty.PropertyType.Image;
                            tempCP.Name = myInputBox.Text;
                            tempCP.Caption = myInputBox.Text;
                            tempCP.Index = index;
                            owner.BaseProperties.AddCustomProperty(tempCP);

                            tempCP = new GUI.CustomProperty();
                            tempCP.Type = GUI.CustomProperty.PropertyType.Text;
                            tempCP.Name = myInputBox.Text + " (Comment)";
                            tempCP.Caption = tempCP.Name;
                            tempCP.Index = index + 1;
                            owner.BaseProperties.AddCustomProperty(tempCP);
                        }
                        else
                        {
                            var ncp = new GUI.CustomProperty();
                            ncp.Type = type;
                            ncp.Name = myInputBox.Text;
                            ncp.Caption = myInputBox.Text;
                            ncp.Index = index;
                            owner.BaseProperties.AddCustomProperty(ncp);
                        }

                        // The target grid and the field tree are reloaded so the new field appears
                        // in both.
                        IO.LoadActiveScreen(owner.BaseProperties, grd);
                        IO.pr_loadTreeNodes(tvFields, false, false);
                    }
                }
            }
            catch
            {
                //Do Nothing
            }
        }

        private void numberFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(GUI.CustomProperty.PropertyType.Number, (ToolStripMenuItem)sender == tsmAddDocFieldNumber);
        }

        private void imageFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(GUI.CustomProperty.PropertyType.Image, (ToolStripMenuItem)sender == tsmAddDocFieldImage);
        }

        private void imageWithCommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(GUI.CustomProperty.PropertyType.tempImageAndComment, (ToolStripMenuItem)sender == tsmAddDocFieldImageComment);
        }

        private void videoFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(GUI.CustomProperty.PropertyType.Video, (ToolStripMenuItem)sender == tsmAddDocFieldVideo);
        }

        private void yesNoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(GUI.CustomProperty.PropertyType.YesNo, (ToolStripMenuItem)sender == tsmAddDocFieldYesNo);
        }

        private void categoryHeadingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(GUI.CustomProperty.PropertyType.Category, (ToolStripMenuItem)sender == tsmAddDocFieldCat);
        }

        private void otherTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddUserProperty(GUI.CustomProperty.PropertyType.None, (ToolStripMenuItem)sender == tsmAddDocFieldOther);
        }

        /// <summary>
        /// Uses the same target choice and index rule as AddUserPropertyNoDialog, but the property
        /// comes from frmCustomProperty, which is preset with the type and the caption "Add
        /// Property".
        /// </summary>
        private void AddUserProperty(GUI.CustomProperty.PropertyType type, bool addToDoc)
        {
            try
            {
                GUI.BaseObject owner;
                DevExpress.XtraVerticalGrid.VGridControl grd;

                if (addToDoc)
                {
                    grd = vgrDoc;
                    owner = _dataSource;
                }
                else
                {
                    grd = vgrMain;
                    owner = Globals.Project;
                }

                // The grid is collected before the dialog opens, so it happens even when the user
                // cancels.
                IO.CollectActiveScreen(grd, 0);

                var frm = new frmCustomProperty();
                frm.PropertyType = type;
                frm.DialogCaption = "Add Property";
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    var item = frm.CustomProperty;
                    // A duplicate name is refused with a message and nothing is added. The dialog
                    // is not reopened.
                    if (owner.BaseProperties.NameExists(item.Name))
                    {
                        MessageBox.Show("A property with with name already exists! Please choose another name.", "Name Exists",
                              MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        if (item != null)
                        {
                            int index = 0;

                            var focusedRow = grd.FocusedRow;
                            // A focused row whose Tag is a CustomProperty gives its Index + 1. A
                            // focused row with a null Tag, or no focused row, gives Count - 1. For
                            // example, with 6 properties and no focus, the index is 5.
                            if (focusedRow != null)
                            {
                                var cp = (GUI.CustomProperty)focusedRow.Tag;
                                if (cp != null)
                                {
                                    index = cp.Index + 1;
                                }
                                else
                                {
                                    index = owner.BaseProperties.CustomProperties.Count - 1;
                                }
                            }
                            else
                            {
                                index = owner.BaseProperties.CustomProperties.Count - 1;
                            }

                            // The position travels inside the property itself, so the index must
                            // be set before AddCustomProperty is called.
                            item.Index = index;
                            owner.BaseProperties.AddCustomProperty(item);

                            IO.LoadActiveScreen(owner.BaseProperties, grd);
                            IO.pr_loadTreeNodes(tvFields, false, false);
                        }
                    }
                }
            }
            catch
            {
                //Do Nothing
            }
        }
        #endregion
        #endregion
    }
}
