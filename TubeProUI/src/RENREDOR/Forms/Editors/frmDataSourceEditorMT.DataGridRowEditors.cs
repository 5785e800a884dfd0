/*
 * Builds and tears down the in-place editor of a vertical-grid row each time a row becomes active,
 * picking a DevExpress repository item from the type of the custom property that matches the row's
 * field name. pr_ActiveLoadDataGridRow records the row in pr_currentRow and its property in
 * activeCustomProperty. The button, key and file handlers later read those two fields, so they act
 * on whatever row was loaded last. Editor buttons open a hyperlink, a text dialog or a file picker
 * through the shared cdlOpen dialog, and a chosen file can be stored in a column as bytes. The
 * rest shows dock panels and adds or edits counters and macros in the fields tree, rebuilding the
 * tree after each change.
 */
using DevExpress.XtraSpellChecker;
using RENREDOR.Classes.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TubeProUI;

namespace RENREDOR.Forms.Editors
{
    public partial class frmDataSourceEditorMT : DevExpress.XtraEditors.XtraForm
    {
        // Selected Columns tab

        private void pr_ActiveLoadDataGridRow(DevExpress.XtraVerticalGrid.Rows.EditorRow pr)
        {
            // Runs with the row that is becoming active. Every step sits inside a catch that
            // discards exceptions, so a failure part way through can leave pr_currentRow already
            // moved while the new row has no custom editor.
            try
            {
                // While _cancelEvents is set nothing happens: the previous row keeps its editor
                // and pr_currentRow is not moved, so the next call dismantles that older row
                // instead.
                if (!this._cancelEvents)
                {
                    IO.CollectActiveScreen(pr.Grid, 0);

                    // Before switching rows, the previous row's editor is dismantled. Editors
                    // created here keep the row's earlier editor in Tag, so that one is put back;
                    // any other row editor is cleared so the next focus builds a fresh one.
                    if (this.pr_currentRow != null)
                    {
                        // Restoring the kept editor returns the row to its look before it was
                        // focused; without this, each visited row would keep the focused-state
                        // editor built for it after focus moves on.
                        if ((this.pr_currentRow.Properties.RowEdit != null) &&
                            (this.pr_currentRow.Properties.RowEdit.Tag != null) &&
                            (this.pr_currentRow.Properties.RowEdit.Tag is DevExpress.XtraEditors.Repository.RepositoryItem))
                        {
                            this.pr_currentRow.Properties.RowEdit = this.pr_currentRow.Properties.RowEdit.Tag as DevExpress.XtraEditors.Repository.RepositoryItem;
                        }
                        else
                        {
                            this.pr_currentRow.Properties.RowEdit = null;
                        }
                    }

                    // The new row is remembered before its editor is built so the next call can
                    // dismantle it. activeCustomProperty is the value pr_ActiveEditButtonClicked
                    // and btn_Click read, so they act on the row loaded by the latest call.
                    this.pr_currentRow = pr;
                    this.activeCustomProperty = this._dataSource.dataStructure.DataProperties.CustomProperty(pr.Properties.FieldName, false);
                    GUI.CustomProperty cp = this.activeCustomProperty;
                    // Each case builds a fresh repository item. Types with no case, and cases
                    // whose guard fails, leave the row with whatever the reset above left: its
                    // restored earlier editor or none.
                    switch (cp.Type)
                    {
                        case (GUI.CustomProperty.PropertyType.Attachment):
                            DevExpress.XtraEditors.Repository.RepositoryItemImageEdit cpatt = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
                            // The row's current editor is kept in Tag so the reset at the start of
                            // the next call can put it back when another row gets focus.
                            cpatt.Tag = pr.Properties.RowEdit;
                            // The indexes below assume the new image edit already holds one button
                            // at index 0, so Plus, Delete and Search land at 1, 2 and 3 and get
                            // their tooltips in that order.
                            cpatt.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus));
                            cpatt.Buttons[1].ToolTip = "Load attachment";
                            cpatt.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete));
                            cpatt.Buttons[2].ToolTip = "Clear";
                            cpatt.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Search));
                            cpatt.Buttons[3].ToolTip = "Open";
                            // All buttons of this editor raise the one ButtonClick handler, with
                            // the pressed button passed in the event arguments.
                            cpatt.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnDSAttachment_Click);
                            cpatt.PopupSizeable = true;
                            cpatt.AutoHeight = true;
                            // Squeeze shrinks a large picture to fit the box but shows a small one
                            // at its own size.
                            cpatt.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
                            pr.Properties.RowEdit = cpatt;
                            break;

                        case (GUI.CustomProperty.PropertyType.Image):
                            // Image, check box, spin, font, date, date-time and time editors are
                            // built only for rows that are not read-only; a read-only row keeps
                            // the editor left by the reset.
                            if (pr.Properties.ReadOnly != true)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemImageEdit cpimg = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
                                // As with attachments, the earlier editor rides in Tag so it can
                                // be restored later.
                                cpimg.Tag = pr.Properties.RowEdit;
                                cpimg.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete));
                                cpimg.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus));
                                cpimg.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnA_Click);
                                cpimg.PopupSizeable = true;
                                cpimg.AutoHeight = true;
                                cpimg.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
                                pr.Properties.RowEdit = cpimg;
                            }
                            break;

                        case (GUI.CustomProperty.PropertyType.Checkbox):
                            if (pr.Properties.ReadOnly != true)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit cpchk = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
                                pr.Properties.RowEdit = cpchk;
                            }
                            break;

                        case (GUI.CustomProperty.PropertyType.UpDown):
                            if (pr.Properties.ReadOnly != true)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit cpnud = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
                                // The spin editor limits values to the range 5 through 144
                                // inclusive.
                                cpnud.MaxValue = 144;
                                cpnud.MinValue = 5;
                                pr.Properties.RowEdit = cpnud;
                            }
                            break;

                        case (GUI.CustomProperty.PropertyType.Font):
                            if (pr.Properties.ReadOnly != true)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemFontEdit cpf = new DevExpress.XtraEditors.Repository.RepositoryItemFontEdit();
                                pr.Properties.RowEdit = cpf;
                            }
                            break;

                        case (GUI.CustomProperty.PropertyType.BoundDataSourceSelector):
                            // The selector is built only when the project finds the bound data
                            // source; with an unknown name the row keeps the editor left by the
                            // reset.
                            RENREDOR.Classes.Objects.DataSource collectionSource = this._project.DataSource(cp.BoundDataSourceName);
                            if (collectionSource != null)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit cbds = this.IO.loadSearchGridRowListItems(cp, "");
                                // Row clicks inside the lookup's popup grid go to View_RowClickDS.
                                cbds.View.RowClick += this.View_RowClickDS;
                                DevExpress.XtraEditors.Controls.EditorButton cbdsb = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "...");
                                cbdsb.ToolTip = "Show Data Source Editor";
                                cbds.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbx_ButtonClick);
                                cbds.Buttons.Add(cbdsb);
                                // The data source is stored on the extra button's Tag, so it can
                                // be reached from the pressed button in cbx_ButtonClick's event
                                // arguments.
                                cbdsb.Tag = collectionSource;
                                pr.Properties.RowEdit = cbds;
                            }
                            break;

                        case (GUI.CustomProperty.PropertyType.Calculator):
                            DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit cpcalc = new DevExpress.XtraEditors.Repository.RepositoryItemCalcEdit();
                            // The numeric mask restricts the calculator's text to numbers.
                            cpcalc.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            pr.Properties.RowEdit = cpcalc;
                            break;

                        case (GUI.CustomProperty.PropertyType.Number):
                            // Number uses a plain masked text edit and shares the key handlers of
                            // the text editors, so Enter commits through pr_ActiveEditKeyPressed.
                            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit cpn = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                            cpn.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            cpn.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pr_ActiveEditKeyPressed);
                            cpn.EditValueChanged += new EventHandler(this.pr_ActiveEditValueChanged);
                            cpn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pr_ActiveEditKeyDown);
                            pr.Properties.RowEdit = cpn;
                            break;

                        case (GUI.CustomProperty.PropertyType.Text):
                        case (GUI.CustomProperty.PropertyType.Hyperlink):
                        case (GUI.CustomProperty.PropertyType.Filename):
                        case (GUI.CustomProperty.PropertyType.ButtonEdit):
                            // Text, Hyperlink, Filename and ButtonEdit share one button editor.
                            // What its button does is chosen later in pr_ActiveEditButtonClicked
                            // from activeCustomProperty; ButtonEdit has no case there, so its
                            // button does nothing.
                            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit cpb = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
                            cpb.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.pr_ActiveEditButtonClicked);
                            cpb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.pr_ActiveEditKeyPressed);
                            cpb.EditValueChanged += new EventHandler(this.pr_ActiveEditValueChanged);
                            cpb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pr_ActiveEditKeyDown);
                            // With no mask any text is accepted.
                            cpb.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                            // Tag holds the row itself, not a RepositoryItem, so the reset at the
                            // start of the next call clears this row's editor rather than
                            // restoring one.
                            cpb.Tag = pr;
                            pr.Properties.RowEdit = cpb;
                            break;

                        case (GUI.CustomProperty.PropertyType.DataSourceColumnList):
                            // The combo is filled by the loader from the property's BaseProperties
                            // and gets an extra "..." button whose Tag carries the bound data
                            // source for cbx_ButtonClick.
                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox cpdscl = this.IO.loadRowListItems(cp.BaseProperties, pr);
                            DevExpress.XtraEditors.Controls.EditorButton cpdsclb = new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "...");
                            cpdsclb.ToolTip = "Show Data Source Editor";
                            cpdscl.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbx_ButtonClick);
                            cpdscl.Buttons.Add(cpdsclb);
                            cpdsclb.Tag = Globals.Project.DataSource(cp.BoundDataSourceName);
                            pr.Properties.RowEdit = cpdscl;
                            break;

                        case (GUI.CustomProperty.PropertyType.List):
                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox cpl = this.IO.loadRowListItems(this.activeCustomProperty, pr);
                            cpl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pr_ActiveEditKeyDown);
                            cpl.Tag = cp;
                            break;

                        case (GUI.CustomProperty.PropertyType.AutoList):
                            // AutoList builds its choices from values already in the property's
                            // column, keeping the first occurrence of each in order: column values
                            // A, B, A, C give the items A, B, C. The Contains check scans the list
                            // on every value, so the work grows with the square of the number of
                            // distinct values.
                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox cpal = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                            cpal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pr_ActiveEditKeyDown);
                            cpal.Tag = cp;
                            List<string> items = new List<string>();
                            foreach (string d in DataSource.GetColumnValues(cp.Name, false, ""))
                            {
                                if (!items.Contains(d))
                                {
                                    items.Add(d);
                                }
                            }
                            cpal.Items.AddRange(items);
                            pr.Properties.RowEdit = cpal;
                            break;

                        case (GUI.CustomProperty.PropertyType.Date):
                            if (pr.Properties.ReadOnly != true)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemDateEdit cpd = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
                                // A non-empty NumberFormat becomes the edit mask and, through
                                // UseMaskAsDisplayFormat, the display too. The row's own format
                                // string is set as well, so the value looks the same when the
                                // editor is closed.
                                if ((cp.NumberFormat != "") && (cp.NumberFormat != null))
                                {
                                    cpd.EditMask = cp.NumberFormat;
                                    cpd.Mask.UseMaskAsDisplayFormat = true;
                                    pr.Properties.Format.FormatString = cp.NumberFormat;
                                }
                                else
                                {
                                    // With no format, the standard "d" specifier, the culture's
                                    // short date pattern, is used for editing, display and the row
                                    // alike.
                                    string format = "d";
                                    cpd.EditFormat.FormatString = format;
                                    cpd.DisplayFormat.FormatString = format;
                                    pr.Properties.Format.FormatString = format;
                                }
                                // Dte_Validating runs before the typed value leaves the editor and
                                // can cancel it.
                                cpd.Validating += new CancelEventHandler(this.Dte_Validating);
                                pr.Properties.RowEdit = cpd;
                            }
                            break;

                        case (GUI.CustomProperty.PropertyType.DateTime):
                            if (pr.Properties.ReadOnly != true)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemDateEdit cpdt = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
                                if ((cp.NumberFormat != "") && (cp.NumberFormat != null))
                                {
                                    // For date-time the custom format becomes the edit mask and
                                    // the row format; the editor's display format is left at its
                                    // default.
                                    cpdt.EditMask = cp.NumberFormat;
                                    pr.Properties.Format.FormatString = cp.NumberFormat;
                                }
                                else
                                {
                                    // "g" is the general pattern: short date followed by short
                                    // time.
                                    string format = "g";
                                    cpdt.EditFormat.FormatString = format;
                                    cpdt.DisplayFormat.FormatString = format;
                                    pr.Properties.Format.FormatString = format;
                                }
                                // The calendar popup lets the user pick a time as well as a date,
                                // and the DateTime format type makes the row's format string apply
                                // when the editor is closed.
                                cpdt.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
                                cpdt.CalendarDateEditing = true;
                                cpdt.Validating += new CancelEventHandler(this.Dte_Validating);
                                pr.Properties.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                                pr.Properties.RowEdit = cpdt;
                            }
                            break;

                        case (GUI.CustomProperty.PropertyType.Time):
                            if (pr.Properties.ReadOnly != true)
                            {
                                DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit cpt = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
                                if ((cp.NumberFormat != "") && (cp.NumberFormat != null))
                                {
                                    cpt.EditMask = cp.NumberFormat;
                                    pr.Properties.Format.FormatString = cp.NumberFormat;
                                    cpt.Mask.UseMaskAsDisplayFormat = true;
                                }
                                else
                                {
                                    // "t" is the culture's short time pattern.
                                    string format = "t";
                                    cpt.EditFormat.FormatString = format;
                                    cpt.DisplayFormat.FormatString = format;
                                    pr.Properties.Format.FormatString = format;
                                }
                                pr.Properties.Format.FormatType = DevExpress.Utils.FormatType.DateTime;
                                pr.Properties.RowEdit = cpt;
                            }
                            break;

                        case (GUI.CustomProperty.PropertyType.YesNo):
                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox cpyn = this.IO.loadRowListItems(this.activeCustomProperty, pr);
                            cpyn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pr_ActiveEditKeyDown);
                            break;

                        case (GUI.CustomProperty.PropertyType.Color):
                            // Only the web color palette is offered, and the color's text is shown
                            // as its integer value instead of a name.
                            DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit cpc = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
                            cpc.ShowWebColors = true;
                            cpc.ShowCustomColors = false;
                            cpc.ShowSystemColors = false;
                            cpc.ColorText = DevExpress.XtraEditors.Controls.ColorText.Integer;
                            pr.Properties.RowEdit = cpc;
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void pr_ActiveEditValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reacts only to a Plus button. The chosen file's whole content is stored as bytes in the
        /// active property's column, and its path is stored in a column named with the suffix
        /// Filename, so a property named Logo fills Logo and LogoFilename. Arguments of another
        /// type make the cast null, and the catch ends the click.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            try
            {
                if ((e as DevExpress.XtraEditors.Controls.ButtonPressedEventArgs).Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Plus)
                {
                    // Filter, name, selection mode and title are set each time because cdlOpen is
                    // shared with the file-name editor, which sets its own filter and starting
                    // name.
                    this.cdlOpen.Filter = "All files (*.*)|*.*";
                    this.cdlOpen.FileName = "";
                    this.cdlOpen.Multiselect = false;
                    this.cdlOpen.Title = "Select File";
                    if (this.cdlOpen.ShowDialog() == DialogResult.OK)
                    {
                        GUI.CustomProperty cp = this.activeCustomProperty;
                        // Set data source value
                        this._dataSource.SetColumnValue(cp.Name, System.IO.File.ReadAllBytes(this.cdlOpen.FileName));
                        this._dataSource.SetColumnValue(cp.Name + "Filename", this.cdlOpen.FileName);

                        // Refresh data source
                        this.grdData.MainView.UpdateCurrentRow();
                        // The grid row is committed and the record applied again before the
                        // document grid and preview refresh, so both read the values just stored.
                        this.SetActiveDSRecord(this._dataSource);

                        // Refresh preview image
                        this.vgrDoc.RefreshDataSource();
                        this.setPreviewImage();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Dispatches a button press in the shared button editor on the type of
        /// activeCustomProperty, so it relies on pr_ActiveLoadDataGridRow having run for the row
        /// being edited. The sender is the editor control, cast to TextEdit to read and write its
        /// text.
        /// </summary>
        protected virtual void pr_ActiveEditButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                GUI.CustomProperty cp = this.activeCustomProperty;
                switch (cp.Type)
                {
                    case (GUI.CustomProperty.PropertyType.Hyperlink):
                        // The editor's text goes to Process.Start, which starts it as a program or
                        // opens it as a document or address.
                        System.Diagnostics.Process.Start(((DevExpress.XtraEditors.TextEdit)sender).Text.ToString());
                        break;

                    case (GUI.CustomProperty.PropertyType.Text):
                        frmText f = new frmText();
                        // Posting first pushes anything typed into the grid before the dialog
                        // copies the text. After OK the edited text is written back and posted
                        // again so the grid value matches; Cancel leaves both untouched.
                        this.vgrDS.PostEditor();
                        DevExpress.XtraEditors.TextEdit s = (DevExpress.XtraEditors.TextEdit)sender;
                        f.EditText = s.Text;
                        f.ShowDialog();
                        if (f.DialogResult == DialogResult.OK)
                        {
                            s.Text = f.EditText;
                            this.vgrDS.PostEditor();
                        }
                        break;

                    case (GUI.CustomProperty.PropertyType.Filename):
                        DevExpress.XtraEditors.TextEdit st = (DevExpress.XtraEditors.TextEdit)sender;
                        this.cdlOpen.FileName = st.Text;
                        // The dialog's filter comes from the property's ExtraTag and it opens on
                        // the current text; cancelling keeps the old file name.
                        this.cdlOpen.Filter = cp.ExtraTag.ToString();
                        if (this.cdlOpen.ShowDialog() == DialogResult.OK)
                        {
                            st.Text = this.cdlOpen.FileName;
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Uses the same dispatch as pr_ActiveEditButtonClicked, but takes the property from the
        /// Tag of vgrDoc's focused row instead of activeCustomProperty, so it does not depend on
        /// the row-loading step. If the focused row is not an EditorRow, or its Tag is not a
        /// CustomProperty, the null reference is caught and the press does nothing.
        /// </summary>
        protected virtual void pr_DSEditButtonClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                GUI.CustomProperty cp = (this.vgrDoc.FocusedRow as DevExpress.XtraVerticalGrid.Rows.EditorRow).Tag as GUI.CustomProperty;
                switch (cp.Type)
                {
                    case (GUI.CustomProperty.PropertyType.Hyperlink):
                        System.Diagnostics.Process.Start(((DevExpress.XtraEditors.TextEdit)sender).Text.ToString());
                        break;

                    case (GUI.CustomProperty.PropertyType.Text):
                        frmText f = new frmText();
                        this.vgrDS.PostEditor();
                        DevExpress.XtraEditors.TextEdit s = (DevExpress.XtraEditors.TextEdit)sender;
                        f.EditText = s.Text;
                        f.ShowDialog();
                        if (f.DialogResult == DialogResult.OK)
                        {
                            s.Text = f.EditText;
                            this.vgrDS.PostEditor();
                        }
                        break;

                    case (GUI.CustomProperty.PropertyType.Filename):
                        DevExpress.XtraEditors.TextEdit st = (DevExpress.XtraEditors.TextEdit)sender;
                        this.cdlOpen.FileName = st.Text;
                        this.cdlOpen.Filter = cp.ExtraTag.ToString();
                        if (this.cdlOpen.ShowDialog() == DialogResult.OK)
                        {
                            st.Text = this.cdlOpen.FileName;
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Enter, character 13, copies the sender's text into the current row's value and marks the
        /// key handled, so the editor does not act on that Enter itself. All other keys pass
        /// through untouched.
        /// </summary>
        protected virtual void pr_ActiveEditKeyPressed(object sender, KeyPressEventArgs e)
        {
            try
            {
                char KeyAscii = e.KeyChar;
                if (KeyAscii == 13)
                {
                    TextBox tb = (TextBox)sender;
                    this.pr_currentRow.Properties.Value = tb.Text;
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        #region Docking

        /// <summary>
        /// Each view button only shows its dock panel; a panel that is already visible stays as it
        /// is, and none is hidden here.
        /// </summary>
        private void btnViewCharts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.dpChart.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
        }

        private void btnViewSelected_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.dpRow.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
        }

        private void btnViewMacros_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.dpMacro.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
        }

        private void btnPageSetup_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        #endregion Docking

        #region Fields Tab

        private void newCounterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The counter is added to the project before the tree is reloaded, so the new
                // node appears straight away.
                frmAddCounter f = new frmAddCounter(DataSource);
                // Cancelling the dialog adds nothing and leaves the tree as it was. The form is
                // given DataSource when it is created.
                if (f.ShowDialog() == DialogResult.OK)
                {
                    Globals.Project.AddCounter(f.Counter, false);
                    this.IO.pr_loadTreeNodes(this.tvFields, false, false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Follows the same order as adding a counter: the macro goes into the project first, then
        /// the fields tree is rebuilt so the new node appears.
        /// </summary>
        private void newMacroToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                frmAddFormula f = new frmAddFormula();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    Globals.Project.AddMacro(f.Macro, false);
                    this.IO.pr_loadTreeNodes(this.tvFields, false, false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Edits the object behind the selected tree node. Counters and macros are handed to their
        /// forms as the existing objects; on OK the tree is rebuilt and every report updated to
        /// pick up the changed definition, while Cancel refreshes nothing. The checks run in order,
        /// so a tag matching an earlier type never reaches a later branch. With no node selected,
        /// reading SelectedNode.Tag throws and the catch ends the click.
        /// </summary>
        private void tsbMacroEdit_Fields_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.tvFields.SelectedNode.Tag is CounterItem)
                {
                    Counter cc = ((CounterItem)this.tvFields.SelectedNode.Tag).counter;
                    frmAddCounter f = new frmAddCounter();
                    f.Counter = cc;
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        this.IO.pr_loadTreeNodes(this.tvFields, false, false);
                        Globals.Project.UpdateAllReports(false);
                    }
                }
                else if (this.tvFields.SelectedNode.Tag is MacroItem)
                {
                    Macro mm = ((MacroItem)this.tvFields.SelectedNode.Tag).macro;
                    frmAddFormula f = new frmAddFormula();
                    f.Macro = mm;
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        this.IO.pr_loadTreeNodes(this.tvFields, false, false);
                        Globals.Project.UpdateAllReports(false);
                    }
                }
                else if (this.tvFields.SelectedNode.Tag is GUI.BaseObject)
                {
                    // Other base objects open in the main window's gallery editor.
                    TubeProUI.frmMain.self.LaunchGalleryEditor((GUI.BaseObject)this.tvFields.SelectedNode.Tag, false);
                }

            }
            catch
            {
            }
        }

        #endregion Fields Tab
    }
}
