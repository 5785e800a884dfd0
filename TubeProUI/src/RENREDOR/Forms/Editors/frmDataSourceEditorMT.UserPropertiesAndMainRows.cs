/*
 * Handles the toolbar buttons and grid events for user-defined custom properties, which appear in
 * two vertical grids: vgrDoc, backed by the data source, and vgrMain, backed by the project. The
 * edit, delete, move-up and move-down handlers each serve both grids. Each one picks the grid and
 * the owning object from the button that raised the event, then acts on the focused row's
 * CustomProperty. It then rebuilds the grid with IO.LoadActiveScreen and refreshes the field tree.
 * When the focused row in vgrMain changes, pr_MainLoadVRow puts back the previous row's editor and
 * builds a type-specific repository editor for the new row. Most handlers discard every exception,
 * so failures produce no message.
 */
using DevExpress.Spreadsheet;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using GUI;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Reporting;
using RENREDOR.Forms.DataSources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TubeProUI;

namespace RENREDOR.Forms.Editors
{
    public partial class frmDataSourceEditorMT : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared by both edit buttons. It opens frmCustomProperty on the focused property. If the
        /// dialog returns OK, it replaces the stored property with the edited one while keeping its
        /// old index and bound order.
        /// </summary>
        private void tsbUserPropEdit_Click(object sender, EventArgs e)
        {
            try
            {
                frmCustomProperty frmCr = new frmCustomProperty();
                // These captions are the type choices the dialog offers; the order and spelling
                // are passed through unchanged.
                frmCr.SetTypeList(new string[] { "Text", "List", "Number", "Formula", "Data Record", "Date", "Auto Increment Number", "Category Heading", "Picture", "Data Group", "Data Group Selector", "Yes/No", "DateTime", "Time", "File Attachment", "Hyperlink", "Checkbox", "Color", "Parameter", "Point", "Project Macro", "Project Property", "Project Legend", "Data Source Column Value List", "Data Source Group (5.x)", "XLS Linked List", "XLS Linked Text", "XLS Linked Field" });

                DevExpress.XtraVerticalGrid.VGridControl vg;
                BaseObject bo;
                // Only tsbDocPropEdit selects the document grid and the data source; any other
                // sender, including the main-grid button, falls through to vgrMain and the
                // project.
                if (sender == this.tsbDocPropEdit)
                {
                    vg = this.vgrDoc;
                    bo = this._dataSource;
                }
                else
                {
                    vg = this.vgrMain;
                    bo = Globals.Project;
                }

                string rowname = "";
                rowname = vg.FocusedRow.Name;
                // The lookup uses the upper-cased row name. Its result only decides which branch
                // below runs: a found property is still replaced by the focused row's Tag in the
                // else branch. A category row carries no property in its Tag, so its first child
                // row stands in for it.
                GUI.CustomProperty cp = bo.BaseProperties.CustomProperty(rowname.ToUpper(), false);
                if (cp == null && vg.FocusedRow is DevExpress.XtraVerticalGrid.Rows.CategoryRow)
                    cp = (GUI.CustomProperty)vg.FocusedRow.ChildRows[0].Tag;
                else
                    cp = (GUI.CustomProperty)vg.FocusedRow.Tag;
                if (cp != null)
                {
                    // The index and the bound order list are captured before the dialog because
                    // the property is removed and re-added below. That would otherwise lose its
                    // position and its place among bound properties; both are written back onto
                    // the new instance afterwards.
                    int idx = cp.Index;
                    int[] ol = cp.BaseProperties.GetBoundOrderList(cp);
                    frmCr.CustomProperty = cp;
                    frmCr.DialogCaption = "Edit Property";
                    if (frmCr.ShowDialog() == DialogResult.OK)
                    {
                        // Grid values are written back into the properties before the collection
                        // changes, so pending cell edits are carried into the reloaded grid.
                        IO.CollectActiveScreen(vg);
                        // Removal uses the upper-cased old name, matching the key form used in the
                        // lookup above. If AddCustomProperty returns null, the old property is
                        // already gone and the grid is not reloaded.
                        bo.BaseProperties.CustomProperties.Remove(cp.Name.ToUpper());
                        cp = bo.BaseProperties.AddCustomProperty(frmCr.CustomProperty);
                        if (cp != null)
                        {
                            cp.Index = idx;
                            cp.BaseProperties.SetBoundOrderList(cp, ol);
                            IO.LoadActiveScreen(bo.BaseProperties, vg);
                            IO.pr_loadTreeNodes(tvFields);
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Confirms with the user, then removes the focused row's property by name and rebuilds the
        /// grid and field tree. The property comes straight from the row's Tag. On a category row,
        /// cp.Caption is reached with a null reference, so the catch ends the handler before
        /// anything is removed.
        /// </summary>
        private void tsbUserPropDelete_Click(object sender, EventArgs e)
        {
            try
            {
                BaseObject bo;
                DevExpress.XtraVerticalGrid.VGridControl vg;
                if (sender == this.tsbDocPropDelete)
                {
                    vg = this.vgrDoc;
                    bo = this._dataSource;
                }
                else
                {
                    vg = this.vgrMain;
                    bo = Globals.Project;
                }

                string rowname = vg.FocusedRow.Name;
                int idx = vg.FocusedRow.Index;

                GUI.CustomProperty cp = (GUI.CustomProperty)vg.FocusedRow.Tag;
                // Answering No leaves the properties and the grid untouched.
                if (MessageBox.Show("Are you sure you want to Remove the property: '" + cp.Caption + "'?", "Remove Property?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    bo.BaseProperties.RemoveCustomProperty(cp.Name);
                    IO.LoadActiveScreen(bo.BaseProperties, vg);
                    IO.pr_loadTreeNodes(tvFields);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Moves the focused property one step up in the property order, then rebuilds the tree and
        /// grid and refocuses the moved row. Grid values are collected first, so pending edits
        /// survive the rebuild.
        /// </summary>
        private void tsbUserPropMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                BaseObject bo;
                DevExpress.XtraVerticalGrid.VGridControl vg;
                if (sender == this.tsbDocPropUp)
                {
                    vg = this.vgrDoc;
                    bo = this._dataSource;
                }
                else
                {
                    vg = this.vgrMain;
                    bo = Globals.Project;
                }

                IO.CollectActiveScreen(vg);
                DevExpress.XtraVerticalGrid.Rows.BaseRow br = vg.FocusedRow;
                GUI.CustomProperty cp =  (GUI.CustomProperty)br.Tag;
                bool isCategory = false;
                // For a category row, its first child's property is moved, and isCategory makes
                // the move skip over bound properties as a block.
                if (cp == null && br is DevExpress.XtraVerticalGrid.Rows.CategoryRow)
                {
                    cp = (GUI.CustomProperty)br.ChildRows[0].Tag;
                    isCategory = true;
                }
                // A property at index 0 is already first, so nothing happens.
                if (cp.Index > 0)
                {
                    int nextIndex = 0;
                    // Category rows, bound data source selectors and ordinary properties all take
                    // the index of the nearest unbound property above (true means upward). For
                    // example, a property at 5 whose nearest unbound neighbour above is at 3 gets
                    // index 3. A bound data-column value keeps its index here;
                    // ReindexBoundProperties on the project reorders it within its bound group
                    // instead.
                    if (isCategory || cp.Type == CustomProperty.PropertyType.BoundDataSourceSelector)
                        nextIndex = cp.BaseProperties.NextPropertyNotBound(cp, true).Index;
                    else if (cp.IsBoundDataColumnValue)
                    {
                        nextIndex = cp.Index;
                        Globals.Project.BaseProperties.ReindexBoundProperties(cp);
                    }
                    else
                        nextIndex = cp.BaseProperties.NextPropertyNotBound(cp, true).Index;
                    cp.Index = nextIndex;
                    // ReindexProperties renumbers the other properties around cp's new index so
                    // the order stays contiguous.
                    bo.BaseProperties.ReindexProperties(cp);
                    IO.pr_loadTreeNodes(tvFields);
                    IO.LoadActiveScreen(bo.BaseProperties, vg);
                    // This assumes grid row positions match property indices after the reload. If
                    // the row at nextIndex is a category row, the cast to EditorRow throws. The
                    // catch then skips only the refocus, because the reload has already run.
                    br = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vg.Rows[nextIndex];
                    if (br != null)
                        vg.FocusedRow = br;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Mirror of the move-up handler: it moves the focused property one step down, with the
        /// extra true argument selecting the downward direction in ReindexBoundProperties and
        /// ReindexProperties.
        /// </summary>
        private void tsbUserPropMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                BaseObject bo;
                DevExpress.XtraVerticalGrid.VGridControl vg;
                if (sender == this.tsbDocPropDown)
                {
                    vg = this.vgrDoc;
                    bo = this._dataSource;
                }
                else
                {
                    vg = this.vgrMain;
                    bo = Globals.Project;
                }
                IO.CollectActiveScreen(vg);
                DevExpress.XtraVerticalGrid.Rows.BaseRow br = vg.FocusedRow;
                int idx = br.Index;

                GUI.CustomProperty cp = (GUI.CustomProperty)br.Tag;
                bool isCategory = false;
                if (cp == null && br is DevExpress.XtraVerticalGrid.Rows.CategoryRow)
                {
                    cp = (GUI.CustomProperty)br.ChildRows[0].Tag;
                    isCategory = true;
                }
                // Only properties whose index is below the collection count are moved.
                // NextPropertyNotBound with false picks the nearest unbound property below, so for
                // example a property at 2 with an unbound neighbour at 4 moves to 4.
                if (cp.Index < bo.BaseProperties.CustomProperties.Count)
                {
                    int nextIndex = 0;
                    if (isCategory || cp.Type == CustomProperty.PropertyType.BoundDataSourceSelector)
                        nextIndex = cp.BaseProperties.NextPropertyNotBound(cp, false).Index;
                    else if (cp.IsBoundDataColumnValue)
                    {
                        nextIndex = cp.Index;
                        Globals.Project.BaseProperties.ReindexBoundProperties(cp, true);
                    }
                    else
                        nextIndex = cp.BaseProperties.NextPropertyNotBound(cp, false).Index;
                    cp.Index = nextIndex;
                    bo.BaseProperties.ReindexProperties(cp, true);
                    IO.pr_loadTreeNodes(tvFields);
                    IO.LoadActiveScreen(bo.BaseProperties, vg);
                    // The same row-position assumption as in the move-up handler applies; a
                    // category row at nextIndex ends the handler in the catch after the grid is
                    // already rebuilt.
                    br = (DevExpress.XtraVerticalGrid.Rows.EditorRow)vg.Rows[nextIndex];
                    if (br != null)
                        vg.FocusedRow = br;
                }

            }
            catch (Exception)
            {
            }
        }

        private void tsbInsertTextElement_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// While _cancelEvents is false, every cell edit in the main grid is written back into the
        /// project properties and DataSource is recalculated. Setting the flag to true suppresses
        /// both. This handler has no try block, so exceptions from the collect or the calculation
        /// propagate.
        /// </summary>
        private void vgrMain_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            if (_cancelEvents==false)
            {
                IO.CollectActiveScreen(vgrMain);
                DataSource.Calculate();
            }
        }

        /// <summary>
        /// Records the focused row as the current row when the grid gains focus, so pr_MainLoadVRow
        /// can later restore its editor. A focused category row fails the EditorRow cast, leaving
        /// pr_currentRow unchanged.
        /// </summary>
        private void vgrMain_Enter(object sender, EventArgs e)
        {
            try
            {
                this.pr_currentRow = (DevExpress.XtraVerticalGrid.Rows.EditorRow)this.vgrMain.FocusedRow;
            }
            catch
            {

            }
        }

        private void vgrMain_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e)
        {
            try
            {
                // Only editor rows get an editor built; a category row fails the cast and is
                // ignored.
                DevExpress.XtraVerticalGrid.Rows.EditorRow pr = (DevExpress.XtraVerticalGrid.Rows.EditorRow)e.Row;
                pr_MainLoadVRow(pr);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Swaps in a type-specific editor for the newly focused row after first restoring the
        /// previous row. The editors built for attachments and images store the row's prior RowEdit
        /// in their Tag so it can be put back here. The DataGroupSelector combo keeps a
        /// CustomProperty in its Tag instead.
        /// </summary>
        private void pr_MainLoadVRow(DevExpress.XtraVerticalGrid.Rows.EditorRow pr)
        {
            try
            {
                // Grid values are collected before editors are swapped, so a value typed into the
                // outgoing editor is kept.
                IO.CollectActiveScreen(this.vgrMain);

                // Restoring the previous row has three outcomes. A Tag holding a RepositoryItem is
                // put back as the editor. A null Tag clears RowEdit so the row reverts to the grid
                // default. A non-editor Tag, such as the DataGroupSelector combo's CustomProperty,
                // leaves the built editor on that row.
                if (this.pr_currentRow != null && this.pr_currentRow.Properties.RowEdit != null)
                {
                    if (this.pr_currentRow.Properties.RowEdit.Tag != null)
                    {
                        if (this.pr_currentRow.Properties.RowEdit.Tag is DevExpress.XtraEditors.Repository.RepositoryItem)
                            this.pr_currentRow.Properties.RowEdit = (DevExpress.XtraEditors.Repository.RepositoryItem)this.pr_currentRow.Properties.RowEdit.Tag;
                    }
                    else
                        this.pr_currentRow.Properties.RowEdit = null;
                }
                this.pr_currentRow = pr;

                // A row whose Tag is null fails at cp.Type, and the catch leaves the row with
                // whatever editor it had.
                GUI.CustomProperty cp = (GUI.CustomProperty)pr.Tag;
                switch (cp.Type)
                {
                    case GUI.CustomProperty.PropertyType.Attachment:
                        // Attachments get an image editor regardless of ReadOnly. The Buttons[1]
                        // to Buttons[3] indexing relies on the new editor already holding one
                        // button at index 0, so the three added buttons land at 1, 2 and 3.
                        DevExpress.XtraEditors.Repository.RepositoryItemImageEdit riAttachment = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
                        riAttachment.Tag = pr.Properties.RowEdit;
                        riAttachment.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus));
                        riAttachment.Buttons[1].ToolTip = "Load attachment";
                        riAttachment.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete));
                        riAttachment.Buttons[2].ToolTip = "Clear";
                        riAttachment.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.OpenInDropDownWindow));
                        riAttachment.Buttons[3].ToolTip = "Open";

                        // btnPRAttachment_Click receives all button presses for this editor and
                        // tells Load, Clear and Open apart.
                        riAttachment.ButtonClick += new
                      DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnPRAttachment_Click);
                        riAttachment.PopupSizeable = true;
                        riAttachment.AutoHeight = true;
                        riAttachment.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
                        pr.Properties.RowEdit = riAttachment;
                        break;
                    case GUI.CustomProperty.PropertyType.Image:
                        // Editable image rows get Delete and Plus buttons handled by btn_Click.
                        // Read-only image rows keep their existing editor.
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemImageEdit riImage = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
                            riImage.Tag = pr.Properties.RowEdit;
                            riImage.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete));
                            riImage.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus));

                            riImage.ButtonClick += new
                              DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btn_Click);
                            riImage.PopupSizeable = true;
                            riImage.AutoHeight = true;
                            riImage.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
                            pr.Properties.RowEdit = riImage;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.Checkbox:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.Calculator:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
                            // Both the calculator and number editors use a numeric mask, so
                            // non-numeric typing is rejected in the cell.
                            editor.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.Number:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                            editor.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.Text:
                    case GUI.CustomProperty.PropertyType.Hyperlink:
                    case GUI.CustomProperty.PropertyType.Filename:
                    case GUI.CustomProperty.PropertyType.ButtonEdit:
                        if (pr.Properties.ReadOnly != true)
                        {
                            // Text, hyperlink, filename and button-edit rows share one button
                            // editor whose click, key-press and key-down events go to the pr_Main
                            // handlers.
                            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                            editor.ButtonClick += new
                             DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(pr_MainEditButtonClicked);
                            editor.KeyPress += new KeyPressEventHandler(pr_MainEditKeyPressed);
                            editor.KeyDown += new KeyEventHandler(pr_MainEditKeyDown);
                            editor.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                            pr.Properties.RowEdit = editor;
                            // A value containing an RTF header hides the text box so the raw
                            // markup is not shown for typing. A null Value throws here, after the
                            // editor is already assigned, and the catch ends the method.
                            if (cp.Value.Contains("{\\rtf"))
                                editor.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.DataSourceColumnList:
                        // The combo is filled from the project properties. Its added "..." button
                        // carries the data source named by BoundDataSourceName in its Tag, for
                        // cbx_ButtonClick to open. This editor is built even for read-only rows.
                        DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbx1 = IO.loadRowListItems(Globals.Project.BaseProperties, pr);
                        EditorButton btn = new EditorButton(ButtonPredefines.Glyph, "...", -1, true, true, false, DevExpress.Utils.HorzAlignment.Far, null);
                        btn.ToolTip = "Show Data Source Editor";
                        cbx1.ButtonClick += new
                          DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(cbx_ButtonClick);
                        cbx1.Buttons.Add(btn);
                        btn.Tag = Globals.Project.DataSource(cp.BoundDataSourceName);
                        pr.Properties.RowEdit = cbx1;
                        break;
                    case GUI.CustomProperty.PropertyType.List:
                        // For lists, only loadRowListItems is called; RowEdit is not assigned in
                        // this method.
                        DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbx1x = IO.loadRowListItems(Globals.Project.BaseProperties, pr);
                        break;
                    case GUI.CustomProperty.PropertyType.Date:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemDateEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
                            // A non-empty NumberFormat becomes both the edit mask and the row's
                            // display format. Otherwise the .NET standard format "d" shows the
                            // culture's short date pattern.
                            if (cp.NumberFormat != "" && cp.NumberFormat != null)
                            {
                                editor.EditMask = cp.NumberFormat;
                                editor.Mask.UseMaskAsDisplayFormat = true;
                                pr.Properties.Format.FormatString = cp.NumberFormat;
                            }
                            else
                            {
                                string f = "d";
                                editor.EditFormat.FormatString = f;
                                editor.DisplayFormat.FormatString = f;
                                pr.Properties.Format.FormatString = f;
                            }
                            pr.Properties.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.DateTime:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemDateEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
                            if (cp.NumberFormat != "" && cp.NumberFormat != null)
                            {
                                editor.EditMask = cp.NumberFormat;
                                pr.Properties.Format.FormatString = cp.NumberFormat;
                            }
                            else
                            {
                                // Without a custom format, "g" shows the culture's short date plus
                                // short time. Calendar time editing is switched on so both parts
                                // can be picked.
                                string f = "g";
                                editor.EditFormat.FormatString = f;
                                editor.DisplayFormat.FormatString = f;
                                pr.Properties.Format.FormatString = f;
                            }
                            editor.Mask.UseMaskAsDisplayFormat = true;
                            pr.Properties.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                            editor.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
                            editor.CalendarDateEditing = true;
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.Time:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
                            if (cp.NumberFormat != "" && cp.NumberFormat != null)
                            {
                                editor.EditMask = cp.NumberFormat;
                                pr.Properties.Format.FormatString = cp.NumberFormat;
                                editor.Mask.UseMaskAsDisplayFormat = true;
                            }
                            else
                            {
                                // Without a custom format, "t" shows the culture's short time
                                // pattern.
                                string f = "t";
                                editor.EditFormat.FormatString = f;
                                editor.DisplayFormat.FormatString = f;
                                pr.Properties.Format.FormatString = f;
                            }
                            pr.Properties.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.YesNo:
                        // Yes/No rows, like lists, only call loadRowListItems; RowEdit is not
                        // assigned here.
                        DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbxYN = IO.loadRowListItems(Globals.Project.BaseProperties, pr);
                        break;
                    case GUI.CustomProperty.PropertyType.Color:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
                            // ColorText.Integer makes the color picker show and accept the color
                            // as an integer value.
                            editor.ColorText = ColorText.Integer;
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.UpDown:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
                            // The spin editor limits entered values to the range 5 to 144.
                            editor.MaxValue = 144;
                            editor.MinValue = 5;
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.Font:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemFontEdit editor = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
                            pr.Properties.RowEdit = editor;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.DataGroupSelector:
                        // The combo hides its text box and turns off autocomplete, so only listed
                        // items can be chosen. Its Tag holds the property for
                        // cbx_SelectedIndexChanged. That non-editor Tag also makes the restore
                        // step above leave this combo in place when focus moves on.
                        DevExpress.XtraEditors.Repository.RepositoryItemComboBox cbx5 = IO.LoadDataGroupSelectorItems(cp, pr);
                        cbx5.SelectedIndexChanged += new EventHandler(this.cbx_SelectedIndexChanged);
                        cbx5.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                        cbx5.AutoComplete = false;
                        cbx5.Tag = cp;
                        pr.Properties.RowEdit = cbx5;
                        break;
                    case GUI.CustomProperty.PropertyType.BoundDataSourceSelector:
                        // A grid lookup with its text box disabled, plus two glyph buttons tagged
                        // "new" and "delete". A single cbx_ButtonClick subscription serves both,
                        // so the handler tells them apart by Tag.
                        DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit cbx4 = IO.loadGridRowListItems(cp, "");
                        pr.Properties.RowEdit = cbx4;
                        cbx4.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        EditorButton btn4 = new EditorButton(ButtonPredefines.Glyph, null, -1, true, true, false, DevExpress.Utils.HorzAlignment.Far, null);
                        btn4.Tag = "new";
                        btn4.ImageOptions.SvgImage = TubeProUI.Properties.Resources.NewBtn;
                        btn4.ImageOptions.SvgImageSize = new Size(18, 18);
                        cbx4.ButtonClick += new
                          DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(cbx_ButtonClick);
                        cbx4.Buttons.Add(btn4);
                        btn4 = new EditorButton(ButtonPredefines.Glyph, null, -1, true, true, false, DevExpress.Utils.HorzAlignment.Far, null);
                        btn4.Tag = "delete";
                        btn4.ImageOptions.SvgImage = TubeProUI.Properties.Resources.DeleteBtn;
                        btn4.ImageOptions.SvgImageSize = new Size(18, 18);
                        cbx4.Buttons.Add(btn4);
                        // Clicks on rows in the lookup's popup grid go to View_RowClick.
                        cbx4.View.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(View_RowClick);
                        break;
                }

            }
            catch
            {

            }
        }

        private void cbx_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
        }
    }
}
