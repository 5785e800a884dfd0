/*
 * Lets the user edit a result table's settings in a property grid while a rendered preview of the
 * table updates beside it. Assigning ResultTable fills the grid from the table's base properties
 * and draws the first preview. When a grid row gets focus, an editor is chosen for it from the
 * property's type and name. Cell edits, list choices, the Enter key, the font dialog and the text
 * dialogs all lead to showPreview, which copies grid values back into the properties, recalculates
 * the legend and reloads the picture. Double-clicking a heading in the preview retypes the
 * description, symbol or quantity heading, and OK copies the grid back once more before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GUI;
using RENREDOR.Forms.Editors;
using TubeProUI.DataSources.Forms.LegendEditor;
using DevExpress.XtraEditors.Repository;
using TubeProForms;

namespace TubeProUI.Forms.ReportTable
{
    /// <summary>
    /// ResultTable must be assigned before the form is used, because the handlers and showPreview
    /// read _resultTable without checking it for null.
    /// </summary>
    public class frmResultTableEditor : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        public DevExpress.XtraVerticalGrid.VGridControl vgrMain;
        /// <summary>
        /// Preview canvas that receives the generated image and answers double-clicks on headings.
        /// </summary>
        public WELRONEX.MetaDraw.MetaDraw md;

        private Legend _legend;
        /// <summary>
        /// Property of the row that last got focus; txtButton_Click chooses its dialog from this
        /// property's name.
        /// </summary>
        private GUI.CustomProperty activeProp;
        private GUI.ResultTable _resultTable;
        /// <summary>
        /// Moves values between the property collection and the grid, always on band 0 in this
        /// form.
        /// </summary>
        private GUI.IO IO = new IO();
        /// <summary>
        /// Row set in pr_MainLoadVRow and read by btn_Click to find the property that the font
        /// dialog edits.
        /// </summary>
        private DevExpress.XtraVerticalGrid.Rows.EditorRow pr_currentRow = null;
        /// <summary>
        /// Setting this loads the grid and draws the preview at once, so vgrMain must already
        /// exist; the constructor creates it.
        /// </summary>
        public ResultTable ResultTable
        {
            get { return _resultTable; }
            set
            {
                _resultTable = value;
                // The grid is filled before the preview because showPreview reads the grid back
                // into the properties before it draws.
                IO.LoadActiveScreen(_resultTable.BaseProperties, vgrMain, 0, false);
                showPreview();
            }
        }

        public frmResultTableEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any committed cell change redraws the preview; a failure leaves the previous picture in
        /// place.
        /// </summary>
        private void vgrMain_CellValueChanged(object sender, DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs e)
        {
            try
            {
                showPreview();
            }
            catch
            {
            }

        }


        /// <summary>
        /// Only editor rows get a custom editor; other row kinds, such as category rows, are passed
        /// over.
        /// </summary>
        private void vgrMain_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e)
        {
            try
            {
                if (e.Row is DevExpress.XtraVerticalGrid.Rows.EditorRow)
                {
                    DevExpress.XtraVerticalGrid.Rows.EditorRow row = ((DevExpress.XtraVerticalGrid.Rows.EditorRow)e.Row);
                    pr_MainLoadVRow(row);
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Copies pending grid values into the properties, then gives the row an editor that
        /// matches its property type; types with no case here keep the grid's default editor.
        /// </summary>
        private void pr_MainLoadVRow(DevExpress.XtraVerticalGrid.Rows.EditorRow pr)
        {
            try
            {
                pr_currentRow = pr;
                // Collecting first means list contents built below see current values, e.g. the
                // "Max Defect Sorting Column" list uses the Data Structure chosen moments ago.
                IO.CollectActiveScreen(vgrMain, 0);
                // The row's Tag is expected to hold its CustomProperty; if it does not, the cast
                // throws and the catch leaves the row's editor unchanged.
                GUI.CustomProperty prop = (GUI.CustomProperty)pr.Tag;
                activeProp = prop;
                GUI.CustomProperty.PropertyType t = prop.Type;

                switch (t)
                {
                    case GUI.CustomProperty.PropertyType.Text:
                        break;
                    case GUI.CustomProperty.PropertyType.Number:
                        // Read-only rows keep their default editor so they cannot be typed into.
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit txtn = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
                            txtn.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
                            // Pressing Enter in a number cell refreshes the preview without
                            // waiting for the cell to lose focus.
                            txtn.KeyDown += new System.Windows.Forms.KeyEventHandler(Txtn_KeyDown);

                            pr.Properties.RowEdit = txtn;
                        }

                        break;
                    case GUI.CustomProperty.PropertyType.Boolean:
                        break;
                    case GUI.CustomProperty.PropertyType.Image:
                        break;
                    case GUI.CustomProperty.PropertyType.List:
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemComboBox item;

                            switch (prop.Name)
                            {
                                // The list starts with "[Active]", followed by each inspection
                                // name in layout order; showPreview passes the chosen text to the
                                // legend as its inspection name.
                                case "Database":
                                    item = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                    item.Items.Add("[Active]");
                                    foreach (TubeProUI.DataSources.Inspection tsd in Globals.Project.Layout.Inspections)
                                    {
                                        item.Items.Add(tsd.InspectionName);
                                    }
                                    break;
                                case "Data Structure":
                                    item = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                    // Offers the project's active data structures, whose chosen
                                    // value later drives the sorting column list.
                                    item.Items.AddRange(Globals.Project.ListActiveDataStructures());
                                    break;
                                case "Max Defect Sorting Column":
                                    item = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                    // The column list is built from the "Data Structure" value on
                                    // _resultTable.
                                    item.Items.AddRange(Globals.Project.ListDataStructureColumns(this._resultTable.BaseProperties.CustomProperty("Data Structure", true).Value));
                                    break;
                                case "Data Source":
                                    item = IO.loadRowDataSourceListItems(prop, pr, "TubePro5TubeSection");
                                    break;
                                case "Inspection":
                                    item = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                    item.Items.Add("[Active]");
                                    foreach (TubeProUI.DataSources.Inspection tsd in Globals.Project.Layout.Inspections)
                                    {
                                        item.Items.Add(tsd.InspectionName);
                                    }
                                    break;
                                case "Legend":
                                    item = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
                                    foreach (GUI.Legend legend in Globals.Project.Legends)
                                    {
                                        item.Items.Add(legend.Name);
                                    }
                                    break;

                                default:
                                    item = IO.loadRowListItems(prop, pr);
                                    break;
                            }

                            // The tag links the combo editor back to the property it edits.
                            item.Tag = prop;
                            item.KeyDown += new System.Windows.Forms.KeyEventHandler(Txtn_KeyDown);
                            // Disabling the text editor limits the cell to the listed entries, so
                            // free text cannot be entered.
                            item.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                            // Picking an entry redraws the preview immediately rather than when
                            // the cell value is committed.
                            item.SelectedIndexChanged += new EventHandler(cbx_SelectedIndexChanged);
                            pr.Properties.RowEdit = item;
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.Category:
                        break;
                    case GUI.CustomProperty.PropertyType.Date:
                        break;
                    case GUI.CustomProperty.PropertyType.Color:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit cdt = new DevExpress.XtraEditors.Repository.RepositoryItemColorPickEdit();
                            // The colour is shown and stored as an integer value in the cell.
                            cdt.ColorText = DevExpress.XtraEditors.Controls.ColorText.Integer;

                            pr.Properties.RowEdit = cdt;
                        }

                        break;
                    // Hyperlink and pass/fail rows share one button editor whose button opens a
                    // text dialog through txtButton_Click.
                    case GUI.CustomProperty.PropertyType.Hyperlink:
                    case GUI.CustomProperty.PropertyType.PassFail:
                        if (pr.Properties.ReadOnly != true)
                        {
                            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btn = new RepositoryItemButtonEdit();
                            btn.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtButton_Click);
                            btn.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
                            btn.KeyDown += new System.Windows.Forms.KeyEventHandler(Txtn_KeyDown);

                            pr.Properties.RowEdit = btn;
                            // Buttons[0] is the editor's default button, the one the user clicks
                            // to open the dialog.
                            btn.Buttons[0].ToolTip = "Click to open editor";
                        }
                        break;
                    case GUI.CustomProperty.PropertyType.Formula:
                        break;
                    case GUI.CustomProperty.PropertyType.YesNo:
                        RepositoryItemComboBox cbo = IO.loadRowListItems(prop, pr);
                        cbo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
                        cbo.KeyDown += new System.Windows.Forms.KeyEventHandler(Txtn_KeyDown);
                        break;
                    case GUI.CustomProperty.PropertyType.Font:
                        if (pr.Properties.ReadOnly != true)
                        {                            
                            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit btn = new RepositoryItemButtonEdit();
                            // The edit box is read-only, so a font can only be changed through the
                            // dialog opened by the button.
                            btn.ReadOnly = true;
                            btn.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btn_Click);                            

                            pr.Properties.RowEdit = btn;
                        }
                        break;
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Handles the font button; it uses pr_currentRow to find the property, so it relies on the
        /// row having been focused first.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            try
            {
                // Reacts only to the ellipsis button; other button kinds are ignored.
                if (((DevExpress.XtraEditors.Controls.ButtonPressedEventArgs)e).Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                {
                    GUI.CustomProperty prop = (GUI.CustomProperty)pr_currentRow.Tag;
                    // Only a property named "Font" opens the dialog; any other name does nothing.
                    switch (prop.Name)
                    {
                        case "Font":
                            cdlFont.Font = prop.Font;
                            if (cdlFont.ShowDialog() == DialogResult.OK)
                            {
                                prop.Font = cdlFont.Font;
                                ((DevExpress.XtraEditors.ButtonEdit)sender).Text = prop.Font.Name + ", " + prop.Font.Size;
                                showPreview();
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// A list selection change redraws the preview.
        /// </summary>
        private void cbx_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                showPreview();
            }
            catch
            {
            }

        }
        /// <summary>
        /// Shared by several editors: pressing Enter refreshes the preview, other keys are ignored.
        /// </summary>
        private void Txtn_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                {
                    showPreview();
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Opens a text dialog for the focused button row; the row's value changes only when the
        /// dialog returns OK.
        /// </summary>
        private void txtButton_Click(object sender, EventArgs e)
        {
            try
            {
                // "Rtf Table Columns" gets the legend table column editor; every other property
                // gets the plain text editor.
                switch (activeProp.Name)
                {
                    case "Rtf Table Columns":
                        // Posting the editor commits text typed in the cell so the dialog starts
                        // from what the user sees.
                        this.vgrMain.PostEditor();
                        DevExpress.XtraEditors.TextEdit txt = (DevExpress.XtraEditors.TextEdit)sender;
                        frmLegendTableEditor ed1 = new TubeProUI.DataSources.Forms.LegendEditor.frmLegendTableEditor();
                        ed1.ColumnText = txt.Text;

                        if (ed1.ShowDialog() == DialogResult.OK)
                        {
                            txt.Text = ed1.ColumnText;
                        }

                        break;
                    default:
                        frmText ed = new frmText();
                        this.vgrMain.PostEditor();
                        DevExpress.XtraEditors.TextEdit txt1 = (DevExpress.XtraEditors.TextEdit)sender;
                        ed.EditText = txt1.Text;

                        if (ed.ShowDialog() == DialogResult.OK)
                        {
                            txt1.Text = ed.EditText;
                        }

                        break;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Enter in the grid itself also redraws the preview.
        /// </summary>
        private void vgrMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Enter)
                {
                    showPreview();
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// Set while a preview is being built; handlers fired by the refresh see it and return
        /// instead of starting a nested refresh.
        /// </summary>
        private bool _showingPreview = false;
        /// <summary>
        /// Copies grid values into the properties, recalculates the legend for the chosen
        /// inspection, renders the table to an image and loads it into md.
        /// </summary>
        private void showPreview()
        {
            if (!_showingPreview)
            {
                try
                {
                    _showingPreview = true;
                    IO.CollectActiveScreen(this.vgrMain, 0);
                    // Uses the first layout section, so the layout needs at least one section or
                    // the refresh stops here without drawing.
                    Globals.Project.Layout.Sections[0].GeometryWasUpdated = true;
                    // The legend's inspection follows the "Database" property, which may hold the
                    // "[Active]" entry from its list.
                    _resultTable.Legend.InspectionName = _resultTable.BaseProperties.CustomProperty("Database", true).Value;
                    _resultTable.Legend.Calculate();

                    GUI.Reporting.ResultTableReportGenerator gen = new GUI.Reporting.ResultTableReportGenerator();

                    md.LoadPicture(gen.GetImage(_resultTable), WELRONEX.MetaDraw.PictureSource.PicFromObject);
                    // Starts from the default edit flags and removes object editing and page
                    // background sizing and moving, so the preview cannot be rearranged.
                    md.EditFlags = WELRONEX.MetaDraw.EditFlags.AllDefaultEditFlags;
                    md.EditFlags = (WELRONEX.MetaDraw.EditFlags)((int)md.EditFlags - (int)WELRONEX.MetaDraw.EditFlags.ObjectEdit);
                    md.EditFlags = (WELRONEX.MetaDraw.EditFlags)((int)md.EditFlags - (int)WELRONEX.MetaDraw.EditFlags.PageBgIsSizeable);
                    md.EditFlags = (WELRONEX.MetaDraw.EditFlags)((int)md.EditFlags - (int)WELRONEX.MetaDraw.EditFlags.PageBgIsMovable);

                }
                catch
                {
                }
                // Reset after the catch so a failed refresh does not block later refreshes.
                _showingPreview = false;
            }
            
        }

        /// <summary>
        /// Lets the user retype a column heading by double-clicking it in the preview.
        /// </summary>
        private void md_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                String valueDefault = null;
                String valueTitle = null;

                // Acts only when the click lands on an editable object.
                if (md.ObjectsHitTest(new System.Drawing.Point(e.X, e.Y), WELRONEX.MetaDraw.HitTestFlags.HitTestEdit) > 0)
                {
                    // The tag checks run in a fixed order, description, then symbol, then
                    // quantity, and the first match decides which property is edited.
                    if (md.get_ObjTags("HEAD_DESC_TEXT") != null)
                    {
                        valueDefault = _resultTable.BaseProperties.CustomProperty("Description Text", true).Value;
                        valueTitle = "Description";
                    }
                    else if (md.get_ObjTags("HEAD_SYMBOL_TEXT") != null)
                    {
                        valueDefault = _resultTable.BaseProperties.CustomProperty("Symbol Text", true).Value;
                        valueTitle = "Symbol";
                    }
                    else if (md.get_ObjTags("HEAD_QTY_TEXT") != null)
                    {
                        valueDefault = _resultTable.BaseProperties.CustomProperty("Quantity Text", true).Value;
                        valueTitle = "Quantity";
                    }

                    // When the property holds no text, no prompt is shown and the heading cannot
                    // be edited this way.
                    if (!string.IsNullOrEmpty(valueDefault))
                    {
                        InputBoxResult result = InputBox.Show("Enter new value for: " + valueTitle, valueTitle + " Text", valueDefault);
                        if (result.ReturnCode == System.Windows.Forms.DialogResult.OK)
                        {
                            // Sets the text of the object under the mouse first; setObjectText
                            // then updates every object carrying the same tag.
                            this.md.Text = result.Text;

                            // The same tag order is used again to write the new text to the
                            // matching property.
                            if (md.get_ObjTags("HEAD_DESC_TEXT") != null)
                            {
                                _resultTable.BaseProperties.CustomProperty("Description Text", true).Value = result.Text;
                                setObjectText("HEAD_DESC_TEXT", result.Text);
                            }
                            else if (md.get_ObjTags("HEAD_SYMBOL_TEXT") != null)
                            {
                                _resultTable.BaseProperties.CustomProperty("Symbol Text", true).Value = result.Text;
                                setObjectText("HEAD_SYMBOL_TEXT", result.Text);
                            }
                            else if (md.get_ObjTags("HEAD_QTY_TEXT") != null)
                            {
                                _resultTable.BaseProperties.CustomProperty("Quantity Text", true).Value = result.Text;
                                setObjectText("HEAD_QTY_TEXT", result.Text);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Walks every object whose start tag matches and gives each one the same text, so repeated
        /// headings stay in step.
        /// </summary>
        private void setObjectText(string tag, string text)
        {
            // Positions the search at start tags before finding the first match.
            md.Current = WELRONEX.MetaDraw.ObjHandle.ObjStartTag;
            md.FindObjectTags(tag, "", (WELRONEX.MetaDraw.FindTagsFlags.FindStartTags | WELRONEX.MetaDraw.FindTagsFlags.FindFirst));
            // The loop stops once Current is no longer above the Valid handle, which happens after
            // the last match.
            while (md.Current > WELRONEX.MetaDraw.ObjHandle.Valid)
            {
                md.Text = text;
                md.FindObjectTags(tag, "", (WELRONEX.MetaDraw.FindTagsFlags.FindStartTags | WELRONEX.MetaDraw.FindTagsFlags.FindNext));
            }
        }
        private void frmResultTableEditor_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the grid into the properties one last time so an edit still open in a cell is
        /// kept when the dialog closes with OK.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.IO.CollectActiveScreen(this.vgrMain, 0);
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void md_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the components container, which owns the tooltip, before the base form cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Lays the form out as a two-column table: the parameter grid in a fixed 297-pixel column,
        /// the preview filling the rest, and a 33-pixel button row below; the grid and canvas
        /// events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.vgrMain = new DevExpress.XtraVerticalGrid.VGridControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.md = new WELRONEX.MetaDraw.MetaDraw();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cdlFont = new System.Windows.Forms.FontDialog();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vgrMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.md)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(86, 1);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(167, 1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.vgrMain);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(3, 3);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(291, 420);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Parameters";
            // 
            // vgrMain
            // 
            this.vgrMain.BandsInterval = 1;
            this.vgrMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.vgrMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vgrMain.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.BandsView;
            this.vgrMain.Location = new System.Drawing.Point(2, 21);
            this.vgrMain.Name = "vgrMain";
            this.vgrMain.OptionsView.FixedLineWidth = 1;
            this.vgrMain.RecordWidth = 94;
            this.vgrMain.RowHeaderWidth = 106;
            this.vgrMain.Size = new System.Drawing.Size(287, 397);
            this.vgrMain.TabIndex = 13;
            this.vgrMain.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.vgrMain_FocusedRowChanged);
            this.vgrMain.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.vgrMain_CellValueChanged);
            this.vgrMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.vgrMain_KeyDown);
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.md);
            this.groupControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl4.Location = new System.Drawing.Point(300, 3);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(505, 420);
            this.groupControl4.TabIndex = 5;
            this.groupControl4.Text = "Preview";
            // 
            // md
            // 
            this.md.AllowDrop = true;
            this.md.BackColor = System.Drawing.Color.White;
            this.md.Dock = System.Windows.Forms.DockStyle.Fill;
            this.md.Location = new System.Drawing.Point(2, 21);
            this.md.Name = "md";
            this.md.PicBorderColor = System.Drawing.Color.White;
            this.md.Size = new System.Drawing.Size(501, 397);
            this.md.TabIndex = 3;
            this.md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.valBottom;
            this.toolTip1.SetToolTip(this.md, "Double click on a heading to edit text.");
            this.md.WarningForUnsupportedOperatingSystem = false;
            this.md.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.md_MouseDoubleClick);
            this.md.MouseMove += new System.Windows.Forms.MouseEventHandler(this.md_MouseMove);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 297F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80.51576F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupControl4, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90.88398F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(808, 459);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(560, 429);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(245, 27);
            this.panel1.TabIndex = 0;
            // 
            // frmResultTableEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(808, 459);
            this.Controls.Add(this.tableLayoutPanel1);
            this.IconOptions.SvgImage = global::TubeProUI.Properties.Resources.showlegend10;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmResultTableEditor";
            this.Text = "Result Table Editor";
            this.Load += new System.EventHandler(this.frmResultTableEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vgrMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.md)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// One font dialog is reused for every font edit; btn_Click loads it with the property's
        /// current font before showing it.
        /// </summary>
        private System.Windows.Forms.FontDialog cdlFont;


    }
}
