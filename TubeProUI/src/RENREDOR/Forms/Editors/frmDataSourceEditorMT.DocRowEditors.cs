/*
 * Builds an in-place editor for a vertical-grid row each time the row becomes active, and reacts
 * when a choice is made in one of the combo-box editors. pr_ActiveLoadDocRow reads the row's
 * GUI.CustomProperty from its Tag, picks a DevExpress repository item for that property type and
 * wires the item's events to handlers on this form. It also stores the row in pr_currentRow, and
 * cbx_SelectedIndexChanged later reads the property from that field rather than from its sender.
 * So the activation path must run for a row before a selection in that row's combo box is handled.
 * Both methods swallow every exception, so a failure leaves things at whatever point the steps
 * before it reached.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Design;
using RENREDOR.Classes.Objects;
using RENREDOR.Forms.Editors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid.Rows;
using TubeProUI;

namespace RENREDOR.Forms.Editors
{
    public partial class frmDataSourceEditorMT : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Replaces pr.Properties.RowEdit with an editor that matches the row's property type,
        /// unless _cancelEvents is set, in which case nothing changes. Types with no case here, and
        /// rows a case declines (read-only, missing data source, unmatched name), keep whatever
        /// editor they already had.
        /// </summary>
        private void pr_ActiveLoadDocRow(DevExpress.XtraVerticalGrid.Rows.EditorRow pr)
        {
            try
            {
                if (!_cancelEvents)
                {
                    // IO.CollectActiveScreen runs on the row's grid before the row is recorded and
                    // its editor replaced, so it sees the screen as it was before the new editor
                    // was attached.
                    IO.CollectActiveScreen(pr.Grid, 0); 
                    // Remembered for cbx_SelectedIndexChanged, which has no other way to reach the
                    // property behind the combo box that raised the event.
                    pr_currentRow = pr;
                    // A Tag that is not a CustomProperty throws here, and the empty catch leaves
                    // the row untouched.
                    GUI.CustomProperty cp = (GUI.CustomProperty)pr.Tag;
                    switch (cp.Type)
                    {
                        // This case has no read-only check, so attachment rows get this editor
                        // even when the row is read-only.
                        case GUI.CustomProperty.PropertyType.Attachment:
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemImageEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
                                // Keeps the editor being replaced on the new repository item's
                                // Tag.
                                rep.Tag = pr.Properties.RowEdit;
                                rep.Buttons.Add(new EditorButton(ButtonPredefines.Plus));
                                // The image editor already has its own button at index 0, so the
                                // Plus button added above sits at index 1, Delete at 2 and
                                // OpenInNewWindow at 3; these tooltip indexes depend on that add
                                // order.
                                rep.Buttons[1].ToolTip = "Load attachment";
                                rep.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
                                rep.Buttons[2].ToolTip = "Clear";
                                rep.Buttons.Add(new EditorButton(ButtonPredefines.OpenInNewWindow));
                                rep.Buttons[3].ToolTip = "Open";
                                // All three added buttons raise the one ButtonClick event, so
                                // btnPRAttachment_Click has to tell them apart by the button that
                                // was clicked.
                                rep.ButtonClick += btnPRAttachment_Click;
                                rep.PopupSizeable = true;
                                rep.AutoHeight = true;
                                rep.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                                pr.Properties.RowEdit = rep;
                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Image:
                            {
                                // ReadOnly is a bool, so this test means "not read-only";
                                // read-only image rows keep their current editor.
                                if (pr.Properties.ReadOnly != true)
                                {
                                    DevExpress.XtraEditors.Repository.RepositoryItemImageEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
                                    // As with attachments, the previous editor is kept on Tag.
                                    // Delete and Plus are added in that order and report through
                                    // btnA_Click.
                                    rep.Tag = pr.Properties.RowEdit;
                                    rep.Buttons.Add(new EditorButton(ButtonPredefines.Delete));
                                    rep.Buttons.Add(new EditorButton(ButtonPredefines.Plus));
                                    rep.ButtonClick += btnA_Click;
                                    rep.PopupSizeable = true;
                                    rep.AutoHeight = true;
                                    rep.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
                                    pr.Properties.RowEdit = rep;
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Checkbox:
                            {
                                if (pr.Properties.ReadOnly != true)
                                {
                                    pr.Properties.RowEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.UpDown:
                            {
                                if (pr.Properties.ReadOnly != true)
                                {
                                    DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
                                    // The spinner accepts 5 through 144 inclusive.
                                    rep.MaxValue = 144;
                                    rep.MinValue = 5;
                                    pr.Properties.RowEdit = rep;
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Font:
                            {
                                if (pr.Properties.ReadOnly != true)
                                {
                                    pr.Properties.RowEdit = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.BoundDataSourceSelector:
                            {
                                // Looks up the data source named by the property; when the lookup
                                // returns null the row keeps its existing editor.
                                RENREDOR.Classes.Objects.DataSource ds = Globals.Project.DataSource(cp.BoundDataSourceName);
                                if (ds != null)
                                {
                                    // The lookup editor is filled by IO.loadGridRowListItems, and
                                    // a click on a row in its drop-down grid goes to
                                    // View_RowClickDoc.
                                    DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit rep = IO.loadGridRowListItems(cp, "");
                                    rep.View.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(View_RowClickDoc);
                                    // Ellipsis button aligned to the far side of the editor. Its
                                    // Tag carries the data source, so cbx_ButtonClick can tell
                                    // which data source the click refers to.
                                    var button = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "...", -1, true, true, false, DevExpress.Utils.HorzAlignment.Far, null, null, null, null);
                                    button.ToolTip = "Show Data Source Editor";
                                    rep.ButtonClick += cbx_ButtonClick;
                                    rep.Buttons.Add(button);
                                    button.Tag = ds;
                                    pr.Properties.RowEdit = rep;
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Calculator:
                            {
                                // Calculator and Number rows both use a numeric mask. The
                                // calculator adds a pop-up calculator, while the Number editor is
                                // a plain text box that also routes key presses to
                                // pr_ActiveEditKeyDown.
                                DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
                                rep.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                                pr.Properties.RowEdit = rep;
                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Number:
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                                rep.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                                rep.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_ActiveEditKeyDown);
                                pr.Properties.RowEdit = rep;
                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Text:
                        case GUI.CustomProperty.PropertyType.Hyperlink:
                        case GUI.CustomProperty.PropertyType.Filename:
                        case GUI.CustomProperty.PropertyType.ButtonEdit:
                            {
                                // Free-text style rows share one button editor. Its button, key
                                // and value-change events all go to the pr_ActiveEdit handlers.
                                DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                                rep.ButtonClick += pr_ActiveEditButtonClicked;
                                rep.KeyPress += new System.Windows.Forms.KeyPressEventHandler(pr_ActiveEditKeyPressed);
                                rep.EditValueChanged += pr_ActiveEditValueChanged;
                                rep.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_ActiveEditKeyDown);
                                // No mask, so any text can be typed.
                                rep.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                                // The Tag here holds the grid row itself, while the list cases
                                // below put the CustomProperty on Tag.
                                rep.Tag = pr;
                                pr.Properties.RowEdit = rep;
                                break;
                            }

                        case GUI.CustomProperty.PropertyType.DataSourceColumnList:
                            {
                                // The column list is built by IO.loadRowListItems from the
                                // property's BaseProperties. The ellipsis button carries the bound
                                // data source in its Tag, as in the selector case above.
                                DevExpress.XtraEditors.Repository.RepositoryItemComboBox rep = IO.loadRowListItems(cp.BaseProperties, pr);
                                var button = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "...", -1, true, true, false, DevExpress.Utils.HorzAlignment.Far, null, null, null, null);
                                button.ToolTip = "Show Data Source Editor";
                                rep.ButtonClick += cbx_ButtonClick;
                                rep.Buttons.Add(button);
                                // There is no null check on this lookup, so the button's Tag is
                                // null when no data source has that name.
                                button.Tag = Globals.Project.DataSource(cp.BoundDataSourceName);
                                pr.Properties.RowEdit = rep;
                                break;
                            }

                        case GUI.CustomProperty.PropertyType.List:
                            {
                                // List rows are told apart by display name; a null name is treated
                                // as an empty string and falls through to the default branch.
                                switch (cp.Name ?? "")
                                {
                                    case "Result Table (Max Indications)":
                                        {
                                            // Only this name passes the project's Legends to
                                            // IO.loadRowListItems. Every list branch sends
                                            // SelectedIndexChanged to cbx_SelectedIndexChanged and
                                            // tags the item with the property.
                                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox rep = IO.loadRowListItems(Globals.Project.Legends, cp, pr);
                                            rep.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_ActiveEditKeyDown);
                                            rep.SelectedIndexChanged += cbx_SelectedIndexChanged;
                                            rep.Tag = cp;
                                            break;
                                        }

                                    case "Report Type":
                                        {
                                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox rep2 = IO.loadRowListItems(cp, pr);
                                            rep2.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_ActiveEditKeyDown);
                                            rep2.SelectedIndexChanged += cbx_SelectedIndexChanged;
                                            rep2.Tag = cp;
                                            break;
                                        }

                                    case "Custom Report":
                                        {
                                            // This branch builds its item list here and assigns it
                                            // to the row itself, rather than going through
                                            // IO.loadRowListItems.
                                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox rep2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                            pr.Properties.RowEdit = rep2;
                                            // Typing is disabled, so the value can only be one of
                                            // the listed entries.
                                            rep2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                                            // "[None]" is added first, so report n in
                                            // CustomReports appears at index n. For example, with
                                            // three reports, picking the second one gives
                                            // SelectedIndex 2, and cbx_SelectedIndexChanged stores
                                            // that index as-is in BoundRecordIndex.
                                            rep2.Items.Add("[None]");
                                            foreach (GUI.CustomReport cr in Globals.Project.CustomReports)
                                            {
                                                rep2.Items.Add(cr.Name);
                                            }

                                            rep2.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_ActiveEditKeyDown);
                                            rep2.SelectedIndexChanged += cbx_SelectedIndexChanged;
                                            rep2.Tag = cp;
                                            DevExpress.XtraEditors.Controls.EditorButton button = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "...", -1, true, true, false, DevExpress.Utils.HorzAlignment.Far, null, null, null, null);
                                            button.ToolTip = "Show Custom Report Editor";
                                            // Unlike the data source ellipsis buttons, this one
                                            // reports to cbx_DSEditButtonClick and carries nothing
                                            // in its Tag.
                                            rep2.ButtonClick += cbx_DSEditButtonClick;
                                            rep2.Buttons.Add(button);
                                            break;
                                        }

                                    default:
                                        {
                                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox rep2 = IO.loadRowListItems(cp, pr);
                                            rep2.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_ActiveEditKeyDown);
                                            rep2.SelectedIndexChanged += cbx_SelectedIndexChanged;
                                            rep2.Tag = cp;
                                            break;
                                        }
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.AutoList:
                            {
                                // Offers the distinct values already present in this form's data
                                // source column that has the property's name, while still allowing
                                // free typing.
                                DevExpress.XtraEditors.Repository.RepositoryItemComboBox rep = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                rep.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_ActiveEditKeyDown);
                                rep.Tag = cp;
                                List<string> vals = new List<string>();
                                foreach (string val in this.DataSource.GetColumnValues(cp.Name))
                                {
                                    // Removes duplicates and keeps first-seen order; column values
                                    // "A", "B", "A" give the items "A", "B". Each Contains call
                                    // scans the list, so the cost grows with the square of the
                                    // number of distinct values.
                                    if (!vals.Contains(val))
                                    {
                                        vals.Add(val);
                                    }
                                }

                                rep.Items.AddRange(vals);
                                pr.Properties.RowEdit = rep;
                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Date:
                            {
                                if (pr.Properties.ReadOnly != true)
                                {
                                    DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
                                    // The non-short-circuit & evaluates both comparisons. A null
                                    // or empty NumberFormat goes to the default branch.
                                    if (cp.NumberFormat != "" & cp.NumberFormat != null)
                                    {
                                        // A custom format becomes the edit mask.
                                        // UseMaskAsDisplayFormat makes the editor show values
                                        // through that mask, and the same string is written to the
                                        // row's own format.
                                        rep.EditMask = cp.NumberFormat;
                                        rep.Mask.UseMaskAsDisplayFormat = true;
                                        pr.Properties.Format.FormatString = cp.NumberFormat;
                                    }
                                    else
                                    {
                                        // "d" is the .NET standard short-date pattern. It is
                                        // applied to the editor's edit and display formats and to
                                        // the row format, so all three agree.
                                        string dateSpec = "d";
                                        rep.EditFormat.FormatString = dateSpec;
                                        rep.DisplayFormat.FormatString = dateSpec;
                                        pr.Properties.Format.FormatString = dateSpec;
                                    }

                                    pr.Properties.RowEdit = rep;
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.DateTime:
                            {
                                if (pr.Properties.ReadOnly != true)
                                {
                                    DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
                                    if (cp.NumberFormat != "" & cp.NumberFormat != null)
                                    {
                                        // Here a custom format sets only the mask and the row
                                        // format. The display-format flag used by the Date and
                                        // Time cases is not set.
                                        rep.EditMask = cp.NumberFormat;
                                        pr.Properties.Format.FormatString = cp.NumberFormat;
                                    }
                                    else
                                    {
                                        // "g" is the .NET general pattern: short date plus short
                                        // time.
                                        string dateSpec = "g";
                                        rep.EditFormat.FormatString = dateSpec;
                                        rep.DisplayFormat.FormatString = dateSpec;
                                        pr.Properties.Format.FormatString = dateSpec;
                                    }

                                    // Enables both the date part and the time part in the calendar
                                    // drop-down.
                                    rep.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
                                    rep.CalendarDateEditing = true;
                                    pr.Properties.RowEdit = rep;
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Time:
                            {
                                if (pr.Properties.ReadOnly != true)
                                {
                                    DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
                                    if (cp.NumberFormat != "" & cp.NumberFormat != null)
                                    {
                                        rep.EditMask = cp.NumberFormat;
                                        pr.Properties.Format.FormatString = cp.NumberFormat;
                                        // The Time case also shows values through the custom mask.
                                        rep.Mask.UseMaskAsDisplayFormat = true;
                                    }
                                    else
                                    {
                                        // "t" is the .NET short-time pattern.
                                        string dateSpec = "t";
                                        rep.EditFormat.FormatString = dateSpec;
                                        rep.DisplayFormat.FormatString = dateSpec;
                                        pr.Properties.Format.FormatString = dateSpec;
                                    }

                                    pr.Properties.RowEdit = rep;
                                }

                                break;
                            }

                        case GUI.CustomProperty.PropertyType.YesNo:
                            {
                                // The list comes from IO.loadRowListItems, and only key-down
                                // handling is attached here. No selection handler or Tag is set,
                                // so cbx_SelectedIndexChanged is not wired by this case.
                                DevExpress.XtraEditors.Repository.RepositoryItemComboBox rep3 = IO.loadRowListItems(cp, pr);
                                rep3.KeyDown += new System.Windows.Forms.KeyEventHandler(pr_ActiveEditKeyDown);
                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Color:
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
                                // Only the web-colors palette is shown. The chosen color is
                                // displayed as its integer value.
                                rep.ShowWebColors = true;
                                rep.ShowCustomColors = false;
                                rep.ShowSystemColors = false;
                                rep.ColorText = DevExpress.XtraEditors.Controls.ColorText.Integer;
                                pr.Properties.RowEdit = rep;
                                break;
                            }

                        case GUI.CustomProperty.PropertyType.Parameter:
                            {
                                // Only these two parameter names get a button editor; all other
                                // parameter rows keep their current editor. The non-short-circuit
                                // | evaluates both comparisons.
                                if (cp.Name == "Socrata Endpoint" | cp.Name == "Socrata Resource")
                                {
                                    DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rep = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                                    // A new button editor already holds one default button at
                                    // index 0, which is re-labelled and turned into an open-window
                                    // button instead of adding a second one.
                                    rep.Buttons[0].ToolTip = "Load Structure from file";
                                    rep.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.OpenInNewWindow;
                                    rep.ButtonClick += pr_DSEditButtonClicked;
                                    pr.Properties.RowEdit = rep;
                                }

                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles a selection change in the combo-box editors wired above. It works on the
        /// property of pr_currentRow, not on the sender's Tag, so it relies on pr_ActiveLoadDocRow
        /// having run for the row being edited. Any exception skips the DataChanged and
        /// ReportImageUpToDate updates at the end.
        /// </summary>
        private void cbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                GUI.CustomProperty cp = (GUI.CustomProperty)(pr_currentRow.Tag);
                DevExpress.XtraEditors.ComboBoxEdit cbx = (DevExpress.XtraEditors.ComboBoxEdit)sender;
                // Every property type first stores the raw selected index; the branches below may
                // overwrite it.
                cp.BoundRecordIndex = cbx.SelectedIndex;
                if (cp.Type == GUI.CustomProperty.PropertyType.DataGroupSelector)
                {
                    // Items that are not GUI.IO.ValueMatch, and a null selection, leave only the
                    // index update from above.
                    if (cbx.SelectedItem is GUI.IO.ValueMatch)
                    {
                        GUI.IO.ValueMatch item = (GUI.IO.ValueMatch)cbx.SelectedItem;
                        if (item != null)
                        {
                            RENREDOR.Classes.Objects.DataSource ds = _project.DataSource(cp.BoundParentProperty.BoundDataSourceName);
                            // RowIndex -1 marks the entry that creates a new record. A new bound
                            // row is added, and the parent property takes the data source's active
                            // index as it stands after the add.
                            if (item.RowIndex == -1)
                            {
                                ds.AddNewBoundRow();
                                cp.BoundParentProperty.BoundRecordIndex = ds.ActiveRecordIndex;
                                IO.UpdateBoundScreenRows(vgrMain, cp.BoundParentProperty);
                            }
                            else
                            {
                                // For an existing record, the property, its parent and the data
                                // source's active record all move to the item's row, and the
                                // item's value becomes the property value before the bound rows
                                // are redrawn.
                                cp.BoundRecordIndex = item.RowIndex;
                                cp.BoundParentProperty.BoundRecordIndex = item.RowIndex;
                                ds.ActiveRecordIndex = cp.BoundParentProperty.BoundRecordIndex;
                                cp.Value = item.Value;
                                IO.UpdateBoundScreenRows(vgrMain, cp.BoundParentProperty);
                            }

                            // The row's parent must be a category row; its caption is rebuilt from
                            // the new selection. Any other parent type throws here and the catch
                            // swallows it.
                            DevExpress.XtraVerticalGrid.Rows.CategoryRow parentRow = (DevExpress.XtraVerticalGrid.Rows.CategoryRow)pr_currentRow.ParentRow;
                            parentRow.Properties.Caption = IO.GetBoundSelectorCaption(cp);
                        }
                    }
                }
                else if (cp.Type == GUI.CustomProperty.PropertyType.BoundDataSourceSelector)
                {
                    IO.UpdateBoundScreenRows(vgrMain, cp);
                }
                else if (cp.Type == GUI.CustomProperty.PropertyType.DataRecord)
                {
                    // The data source name is the property name with spaces removed, so "Main
                    // Record" looks up "MainRecord". A null lookup throws and is swallowed.
                    RENREDOR.Classes.Objects.DataSource ds2 = _project.DataSource(cp.Name.Replace(" ", ""));
                    ds2.ActiveRecordIndex = cbx.SelectedIndex;
                    IO.SetActiveDSRecord(ds2, vgrMain);
                    // Runs after SetActiveDSRecord, so the screen is gathered once the grid shows
                    // the new active record.
                    IO.CollectActiveScreen(vgrMain, 0);
                }
                else if (cp.Type == GUI.CustomProperty.PropertyType.XlsLinkedList)
                {
                    // Convert.ToString turns a null selection into an empty string, so the value
                    // is cleared and the linked-field fill below is skipped.
                    cp.Value = Convert.ToString(cbx.SelectedItem);
                    if (!string.IsNullOrEmpty(Convert.ToString(cbx.SelectedItem)))
                    {
                        IO.PopulateXlsLinkedFields(vgrMain, cp);
                        IO.UpdateScreenValues(vgrMain, 0);
                    }
                }

                // Reached only when nothing above threw. It marks the data source as changed and
                // its report image as out of date.
                _dataSource.DataChanged = true;
                _dataSource.ReportImageUpToDate = false;
            }
            catch
            {
            }
        }
    }
}
