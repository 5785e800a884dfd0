/*
 * Provides a modal dialog that creates or edits one macro: its name, caption, script text, number
 * format, prefix, suffix, symbol and colors. A caller can pass a legend to the constructor and can
 * set Macro before showing the dialog. The Macro setter fills the controls and, if there is no
 * legend, takes the macro's Owner, so Load then builds the counter list from that legend or from
 * the project's counters. Edits to the script, format, prefix or suffix call showSample, which
 * briefly writes the edits into the macro, asks the legend for the formatted value and then puts
 * the old values back. Counters enter the script as bracketed names, either by double-click or by
 * dragging them into the editor, and OK writes every field into the macro and registers it again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DevExpress.Office.Utils;


using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.StructureHandling;
using TubeProUI;

namespace RENREDOR.Forms.Editors
{
	/// <summary>
	/// Handlers share two fields: _macro, the object being edited, and _legend, which evaluates
	/// samples and supplies counters.
	/// </summary>
	public class frmAddFormula : DevExpress.XtraEditors.XtraForm
	{
        /// <summary>
        /// Created on the first DragOver that reaches a document position, then reused to paint the
        /// drop marker over rtfEx.
        /// </summary>
        private System.Drawing.Graphics richEditGraphics;

        private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		
		/// <summary>
		/// Null until the constructor sets it or the Macro setter takes the macro's Owner. Both
		/// showSample and loadCounterList branch on it.
		/// </summary>
		private GUI.Legend _legend = null;
		/// <summary>
		/// Stays null for a new macro until btnOK_Click creates one. Until then showSample's access
		/// throws inside its outer catch, and the sample label keeps its text.
		/// </summary>
		private RENREDOR.Classes.Objects.Macro _macro = null;
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.SimpleButton btnSave;
		private DevExpress.XtraEditors.SimpleButton simpleButton1;
		private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraRichEdit.RichEditControl rtfEx;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListView lvCounters;
        private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ComboBox cmbFormat;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox cmbSuffix;
        private System.Windows.Forms.ComboBox cmbPrefix;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.SimpleButton btnSymbol;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lSample;
        private System.Windows.Forms.TextBox txtCaption;
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraEditors.ColorEdit clrShape;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private DevExpress.XtraEditors.CheckEdit chkFilled;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbShape;
		private System.Windows.Forms.CheckBox chkNonClass;
		private DevExpress.XtraEditors.ColorEdit clrValue;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.ComboBox txtShape;

        #region - Method/s -
		/// <summary>
		/// Without a legend, the counter list falls back to the project's counters for the active
		/// section data structure.
		/// </summary>
		public frmAddFormula()
		{
			// Creates and wires every control, which the Macro setter needs because it writes
			// straight into them.
			InitializeComponent();
        }
		/// <summary>
		/// The legend must be set before Load runs, because loadCounterList picks its source from
		/// _legend.
		/// </summary>
		public frmAddFormula(GUI.Legend l)
		{
			// Stored before the controls exist. Load, showSample and the Macro setter read it
			// later.
			_legend = l;
			InitializeComponent();
        }
		/// <summary>
		/// Runs after the Macro setter when the caller sets Macro before ShowDialog, so the list
		/// reflects the final _legend.
		/// </summary>
		private void frmAddFormula_Load(object sender, System.EventArgs e)
		{
            // populate counter list
            loadCounterList();
            // Removes the suffix presets that InitializeComponent added, so the suffix drop-down
            // opens empty.
            loadSuffixList();
		    loadShapes();
        }
        /// <summary>
        /// Shows the current edits formatted by the legend without committing them to the macro.
        /// </summary>
        private void showSample()
        {
            // The outer catch covers a null _macro, as for a new macro, in which case nothing is
            // written.
            try
            {
                // apply the edited values temporarily to evaluate the sample, then restore them
                string origCaption = _macro.Caption;
                string origScript = _macro.Script;
                string origFormat = _macro.FormatString;
                string origPrefix = _macro.PrefixString;
                string origSuffix = _macro.SuffixString;

                _macro.Caption = txtCaption.Text;
                _macro.Script = rtfEx.Text;
                // "(No Formatting)" is the display text for an empty FormatString; the Macro
                // setter maps it back the same way.
                if (cmbFormat.Text == "(No Formatting)")
                {
                    _macro.FormatString = "";
                }
                else
                {
                    _macro.FormatString = cmbFormat.Text;
                }
                // Prefix and suffix are copied exactly as typed, with no display-text mapping like
                // the one used for the format.
                _macro.PrefixString = cmbPrefix.Text;
                _macro.SuffixString = cmbSuffix.Text;

                // Without a legend, or when the script cannot be evaluated yet, this throws; the
                // sample text then stays as it was and the edits are still taken back below.
                try { lSample.Text = _legend.GetMacroValue(_macro.Name); } catch { }

                // The edited fields are put back in the same order they were saved. For example,
                // with FormatString "0.00" stored and "0.0" picked, the sample uses "0.0" and
                // FormatString is "0.00" again afterwards.
                _macro.Caption = origCaption;
                _macro.Script = origScript;
                _macro.FormatString = origFormat;
                _macro.PrefixString = origPrefix;
                _macro.SuffixString = origSuffix;

            }
            catch { }
        }
        private void loadShapes()
        {
        }
        /// <summary>
        /// Commits the dialog fields into the macro and re-registers it. Any exception is swallowed
        /// and the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // If the registry or the symbol setup throws, DialogResult is not set, and the macro
            // may already hold some of the new values.
            try
            {

                // An empty name leaves the dialog open without changing anything.
                if (txtName.Text == "")
                    return;

                // An existing macro is taken out of the registry before its Name changes, so no
                // entry remains under the old name.
                if (_macro == null)
                    _macro = new RENREDOR.Classes.Objects.Macro();
                else
                    new MacroRegistry().UnregisterStructure(_macro);

                _macro.Name = txtName.Text;
                _macro.Caption = txtCaption.Text;
                _macro.Script = rtfEx.Text;

                // Unregisters again, now that Name holds the new text, before RegisterStructure
                // runs at the end. For a new macro this is the first registry call.
                new MacroRegistry().UnregisterStructure(_macro);

                if (cmbFormat.Text == "(No Formatting)")
                {
                    _macro.FormatString = "";
                }
                else
                {
                    _macro.FormatString = cmbFormat.Text;
                }
                _macro.PrefixString = cmbPrefix.Text;
                _macro.SuffixString = cmbSuffix.Text;

                // The shape is cast from the combo index, so the cmbShape item order must match
                // the SymbolShape values 0 to 16.
                _macro.Symbol = new GUI.Elements.Symbol()
                {
                    Shape = (GUI.Elements.Symbol.SymbolShape)cmbShape.SelectedIndex,
                    Text = txtShape.Text,
                    Color = clrShape.Color
                };
                // UpdateShape runs before Filled is assigned.
                _macro.Symbol.UpdateShape();
                _macro.Symbol.Filled = chkFilled.Checked;
                _macro.NonClassifying = chkNonClass.Checked;
                // clrValue becomes the macro's TextColor, separate from the symbol's own color.
                _macro.TextColor = clrValue.Color;

                // Registration comes after every field is set, so the registry receives the
                // finished macro.
                new MacroRegistry().RegisterStructure(_macro);

                // Setting DialogResult closes a modal dialog; the caller reads the result through
                // Macro.
                this.DialogResult = DialogResult.OK;
            }
            catch { }
		}
        /// <summary>
        /// Read after ShowDialog. After OK it is the macro that btnOK_Click filled, which for a new
        /// dialog is the instance it created. Otherwise it is whatever was set, or null.
        /// </summary>
        public Macro Macro
        {
            get
            {
                try
                {
                    return _macro;
                }
                catch { return null; }
            }
            // Loads an existing macro into the controls and switches the title to edit mode. It
            // needs a non-null value, and the controls must already exist.
            set
            {

                _macro = value;
                this.Text = "Edit Macro";
                txtName.Text = _macro.Name;
                txtCaption.Text = _macro.Caption;
                // Setting rtfEx.Text and the combo texts below raises their TextChanged handlers.
                // As a result, showSample runs several times while only some controls are filled;
                // the restore inside it keeps the macro unchanged each time.
                rtfEx.Text = _macro.Script;
                // An empty FormatString is shown as "(No Formatting)"; btnOK_Click and showSample
                // map it back to an empty string.
                if (_macro.FormatString == "")
                {
                    cmbFormat.Text = "(No Formatting)";
                }
                else
                {
                    cmbFormat.Text = _macro.FormatString;
                }
                cmbPrefix.Text = _macro.PrefixString;
                cmbSuffix.Text = _macro.SuffixString;
                chkNonClass.Checked = _macro.NonClassifying;
                // Filled is read only from an existing symbol; without one the check box is
                // cleared.
                chkFilled.Checked = _macro.Symbol != null && _macro.Symbol.Filled;
                // With no symbol, the shape controls keep their designer defaults.
                if (_macro.Symbol != null)
                {
                    // This is the inverse of the index-to-enum cast in btnOK_Click.
                    cmbShape.SelectedIndex = (int)_macro.Symbol.Shape;
                    txtShape.Text = _macro.Symbol.Text;
                    clrShape.Color = _macro.Symbol.Color;
                }
                clrValue.Color = _macro.TextColor;

                // A dialog opened without a legend takes the macro's owner, so the sample and
                // counter list use that legend.
                if (_legend == null)
                    _legend = _macro.Owner;

                // This last call evaluates the sample with every control filled and _legend
                // settled.
                showSample();
            }
        }
        /// <summary>
        /// Returns the plain document text, or an empty string if the editor throws.
        /// </summary>
        private string generateEvaluationString()
		{
			try
			{
                return this.rtfEx.Document.Text;
            }
			catch
			{
				return "";
			}
        }
        private void generateDisplayString(string expression)
        {

        }

        #endregion

        #region - Event/s -

        private void btnAdd_Click(object sender, System.EventArgs e)
        {

            try
            {

                // A dialog with no Counter assigned, used to create a new one.
                frmAddCounter f = new frmAddCounter();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // The second argument is passed as true; the list is then rebuilt so the new
                    // counter appears.
                    Globals.Project.AddCounter(f.Counter, true);
                    // With a legend set, the rebuilt list comes from _legend.BaseItems, so the new
                    // project counter appears only if the legend contains it.
                    loadCounterList();
                }


            }
            catch { }
            
        }
        private void cmdRun_Click(object sender, System.EventArgs e)
        {
            GUI.Parsing lParsing = new GUI.Parsing();

            // The script is parsed against the project and terminated with ";" before CS-Script
            // evaluates it as an expression.
            object lobj = CSScriptLibrary.CSScript.Evaluator.Evaluate(lParsing.parseScript(Globals.Project, rtfEx.Text) + ";");
            MessageBox.Show("result:" + lobj);


            
        }
        private void rtfEx_Click(object sender, System.EventArgs e)
        {

        }
        private void cmbDataStructure_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            loadCounterList();
        }
        private void lvCounters_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {

                // Built-in variables carry no Tag, so Edit is disabled for them. With no selection
                // the index throws and the button keeps its state.
                btnEdit.Enabled = lvCounters.SelectedItems[0].Tag != null;
            }
            catch { }
        }
        /// <summary>
        /// Inserts the item text in square brackets at the caret, e.g. TUBECOUNT becomes
        /// "[TUBECOUNT]".
        /// </summary>
        private void insertField(System.Windows.Forms.ListViewItem itm)
        {
            try
            {
                // check for special variables here, if not, do normal counter insertion
                switch (itm.Text)
                {
                    // The special variable names currently take the same insertion as ordinary
                    // counters.
                    case "TUBECOUNT":
                    case "TOTAL":
                    case "COUNT":

                    case "LEGENDTOTAL":
                    case "LEGEND TOTAL":
                    case "LEGEND_TOTAL":

                    case "LEGENDTUBECOUNT":
                    case "LEGENDCOUNT":

                    case "LEGEND_NUMINSP":
                    case "LEGEND_NUMBERINSPECTED":
                    case "LEGEND_INSPECTED":
                    case "LEGENDINSPECTED":
                    case "INSPECTED":
                    case "NUMINSP":
                    case "NUMBERINSPECTED":
                        
                        rtfEx.Document.InsertText(rtfEx.Document.CaretPosition, "[" + itm.Text + "]");

                        break;
                    default:
                        rtfEx.Document.InsertText(rtfEx.Document.CaretPosition, "[" + itm.Text + "]");
                        break;
                }
            }
            catch { }

        }
        private void lvCounters_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            try
            {
                // The ListViewItem itself is the drag payload; rtfEx_DragDrop reads it back by its
                // type's full name.
                DoDragDrop(e.Item, DragDropEffects.Copy);
            }
            catch { }
        }
        private void lvCounters_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                // SelectedItems[0] throws when the double-click leaves nothing selected, and the
                // catch ignores it.
                insertField(lvCounters.SelectedItems[0]);
            }
            catch { }
        }
        private void rtfEx_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Passing false turns off format conversion, so only data stored under exactly
                // this type name is accepted.
                if (e.Data.GetDataPresent(typeof(ListViewItem).FullName, false))
                {
                    insertField((System.Windows.Forms.ListViewItem)e.Data.GetData(typeof(ListViewItem).FullName));
                }
            }
            catch { }

        }
        private void rtfEx_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only copy drags, set in DragEnter, draw the insertion marker.
            if (e.Effect != DragDropEffects.Copy)
                return;
            // The mouse position is converted from screen to client pixels and then to document
            // units before hit testing.
            Point pt = Units.PixelsToDocuments(rtfEx.PointToClient(Control.MousePosition), rtfEx.DpiX, rtfEx.DpiY);
            // Null means the point maps to no document position; the caret then stays where it was
            // and no marker is drawn.
            DevExpress.XtraRichEdit.API.Native.DocumentPosition position = rtfEx.GetPositionFromPoint(pt);
            if (position == null)
                return;
            // Converted back to pixels because the marker is painted through a client-area
            // Graphics, not in document units.
            Rectangle druler = Units.DocumentsToPixels(rtfEx.GetBoundsFromPosition(position), rtfEx.DpiX, rtfEx.DpiY);
            // Moving the caret here makes the drop insert at the pointer, because insertField
            // writes at CaretPosition.
            rtfEx.Document.CaretPosition = position;

            // The Graphics object is created once and reused on every DragOver.
            if (richEditGraphics == null)
            {
                this.richEditGraphics = rtfEx.CreateGraphics();
            }
            // Keeps the left edge and height of the caret rectangle but narrows it to a 2-pixel
            // bar. For example, bounds at X=40 with width 7 become a bar from 40 to 42.
            druler.Width = 2;
            // The refresh erases the previous marker before the 2-pixel blue bar is drawn at the
            // new position.
            rtfEx.Refresh();
            this.richEditGraphics.FillRectangle(Brushes.Blue, druler);
            // Keeps the caret, and with it the marker, in view while the pointer drags near the
            // editor's edge.
            rtfEx.ScrollToCaret();
        }
        private void rtfEx_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            try
            {
                // Every drag that enters the editor is offered Copy, whatever its data. DragOver
                // then draws for it, and DragDrop filters by type.
                e.Effect = DragDropEffects.Copy;
            }
            catch { }
        }

        private void cmdRun_Click_1(object sender, EventArgs e)
        {

        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                frmAddCounter f = new frmAddCounter();
                // The Tag is a project Counter (no legend) or a legend BaseItem wrapping a
                // Counter. A built-in has no Tag, throws and is ignored.
                f.Counter = lvCounters.SelectedItems[0].Tag as Counter ?? (Counter)((GUI.Legend.BaseItem)lvCounters.SelectedItems[0].Tag).Item;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // The list is rebuilt only on OK, so a cancelled edit leaves it untouched.
                    loadCounterList();
                }
            }
            catch { }
        }
        private void loadSuffixList()
        {
            cmbSuffix.Items.Clear();
        }
        /// <summary>
        /// Rebuilds the list: five built-in variables first, then either the legend's counter items
        /// (tagged with BaseItem) or the project counters for the current section structure (tagged
        /// with Counter).
        /// </summary>
        private void loadCounterList()
        {
            try
            {
                // Clearing first lets the method run again after a counter is added or edited, or
                // after the data structure changes.
                lvCounters.Items.Clear();
                // The list view is switched from the designer's Details view to List.
                lvCounters.View = View.List;

                // built-in variables
                lvCounters.Items.Add(new ListViewItem(new string[] { "TUBECOUNT" }));
                lvCounters.Items.Add(new ListViewItem(new string[] { "INSPECTED" }));
                lvCounters.Items.Add(new ListViewItem(new string[] { "INSPECTED_LENGTH" }));
                lvCounters.Items.Add(new ListViewItem(new string[] { "LEGEND_TUBECOUNT" }));
                lvCounters.Items.Add(new ListViewItem(new string[] { "LEGEND_INSPECTED" }));
                
                // legend lookup
                if (_legend == null)
                {
                    // global lookup using the active datasource name
                    foreach (Counter c in Globals.Project.Counters)
                    {
                        // Only counters of the project's current section structure are listed. For
                        // example, with section structure "A", a counter whose dataStructureName
                        // is "B" is skipped.
                        if (c.dataStructureName == Globals.Project.SectionDataStructureName)
                        {
                            lvCounters.Items.Add(new ListViewItem(new string[] { c.Caption })).Tag = c;
                        }
                    }
                }
                else
                {
                    foreach (GUI.Legend.BaseItem bi in _legend.BaseItems)
                    {
                        // Base items of other types are skipped. The Tag holds the BaseItem rather
                        // than its Counter, and btnEdit_Click unwraps it.
                        if (bi.Item.BaseType == BaseVariable.BaseTypeEnum.Counter)
                            lvCounters.Items.Add(new ListViewItem(new string[] { bi.Item.Caption })).Tag = bi;
                    }
                }
   
            }
            catch { }
        }

    

    #endregion

        private void btnSymbol_Click(object sender, EventArgs e)
        {
            try
            {
                // A temporary editor hosts the symbol dialog; whatever text the dialog inserts
                // there is appended to the suffix.
                DevExpress.XtraRichEdit.RichEditControl rtfExTemp = new DevExpress.XtraRichEdit.RichEditControl();
                // If the temporary editor is still empty after the command, the suffix stays
                // unchanged.
                new DevExpress.XtraRichEdit.Commands.ShowSymbolFormCommand(rtfExTemp).Execute();
                cmbSuffix.Text = cmbSuffix.Text + rtfExTemp.Text;
            }
            catch { }
        }

        private void cmbSuffix_SelectedIndexChanged(object sender, EventArgs e)
        {
          
        }
        private void updateSample()
        {
          
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog without writing to _macro or the
            // registry.
            this.DialogResult = DialogResult.Cancel;
        }
        private void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an item also changes Text, so cmbFormat_TextChanged calls showSample as
            // well.
            showSample();
        }

        private void cmbPrefix_TextChanged(object sender, EventArgs e)
        {
            showSample();
        }

        private void cmbSuffix_TextChanged(object sender, EventArgs e)
        {
            showSample();
        }

        private void rtfEx_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit of the script, so each keystroke evaluates the macro through the
            // legend.
            showSample();
        }

        private void cmbFormat_TextChanged(object sender, EventArgs e)
        {
            showSample();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {

        }

        #region - Windows Form Designer generated code -
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns imageList1 and toolTip1. The controls in Controls are released by
			// base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddFormula));
            this.clrValue = new DevExpress.XtraEditors.ColorEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.chkNonClass = new System.Windows.Forms.CheckBox();
            this.cmbShape = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.chkFilled = new DevExpress.XtraEditors.CheckEdit();
            this.clrShape = new DevExpress.XtraEditors.ColorEdit();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtCaption = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.lSample = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnSymbol = new DevExpress.XtraEditors.SimpleButton();
            this.cmbSuffix = new System.Windows.Forms.ComboBox();
            this.cmbPrefix = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbFormat = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.label5 = new System.Windows.Forms.Label();
            this.lvCounters = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.rtfEx = new DevExpress.XtraRichEdit.RichEditControl();
            this.label3 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.txtShape = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.clrValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFilled.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrShape.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clrValue
            // 
            this.clrValue.EditValue = System.Drawing.Color.Empty;
            this.clrValue.Location = new System.Drawing.Point(367, 341);
            this.clrValue.Name = "clrValue";
            this.clrValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clrValue.Size = new System.Drawing.Size(114, 20);
            this.clrValue.TabIndex = 41;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(364, 325);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 13);
            this.label2.TabIndex = 42;
            this.label2.Text = "Value Color - Legend:";
            // 
            // chkNonClass
            // 
            this.chkNonClass.AutoSize = true;
            this.chkNonClass.Location = new System.Drawing.Point(387, 50);
            this.chkNonClass.Margin = new System.Windows.Forms.Padding(2);
            this.chkNonClass.Name = "chkNonClass";
            this.chkNonClass.Size = new System.Drawing.Size(99, 17);
            this.chkNonClass.TabIndex = 40;
            this.chkNonClass.Text = "Not in Legend";
            this.toolTip1.SetToolTip(this.chkNonClass, "Report Only: Not visible in Legend, does not classify tubes.");
            this.chkNonClass.UseVisualStyleBackColor = true;
            // 
            // cmbShape
            // 
            this.cmbShape.Location = new System.Drawing.Point(18, 341);
            this.cmbShape.Name = "cmbShape";
            this.cmbShape.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbShape.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("None", "0", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Circle", "1", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Square", "2", 7),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Cross", "3", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("ImageRegion", "4", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Triangle", "5", 13),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Pentagon", "6", 9),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Star", "7", 12),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Octagon", "8", 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Hexagon", "9", 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Half Vert Circle", "10", 14),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Half Horz Circle", "11", 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Quarter Circle", "12", 10),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Double Quarter Circle", "13", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Circle In Rectangle", "14", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Circle In Circle", "15", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Cross In Circle", "16", 15)});
            this.cmbShape.Properties.SmallImages = this.imageList1;
            this.cmbShape.Size = new System.Drawing.Size(132, 20);
            this.cmbShape.TabIndex = 39;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "circle.png");
            this.imageList1.Images.SetKeyName(1, "circleincircle.png");
            this.imageList1.Images.SetKeyName(2, "circleinrect.png");
            this.imageList1.Images.SetKeyName(3, "cross.png");
            this.imageList1.Images.SetKeyName(4, "doublequartercircle.png");
            this.imageList1.Images.SetKeyName(5, "hexagon.png");
            this.imageList1.Images.SetKeyName(6, "horzhalfcircle.png");
            this.imageList1.Images.SetKeyName(7, "none.png");
            this.imageList1.Images.SetKeyName(8, "octagon.png");
            this.imageList1.Images.SetKeyName(9, "pentagon.png");
            this.imageList1.Images.SetKeyName(10, "quarterCircle.png");
            this.imageList1.Images.SetKeyName(11, "rect.png");
            this.imageList1.Images.SetKeyName(12, "star.png");
            this.imageList1.Images.SetKeyName(13, "triangle.png");
            this.imageList1.Images.SetKeyName(14, "verthalfcircle.png");
            this.imageList1.Images.SetKeyName(15, "crossincircle.png");
            // 
            // chkFilled
            // 
            this.chkFilled.Location = new System.Drawing.Point(19, 366);
            this.chkFilled.Margin = new System.Windows.Forms.Padding(2);
            this.chkFilled.Name = "chkFilled";
            this.chkFilled.Properties.Caption = "Filled";
            this.chkFilled.Size = new System.Drawing.Size(121, 19);
            this.chkFilled.TabIndex = 38;
            // 
            // clrShape
            // 
            this.clrShape.EditValue = System.Drawing.Color.Empty;
            this.clrShape.Location = new System.Drawing.Point(247, 341);
            this.clrShape.Name = "clrShape";
            this.clrShape.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clrShape.Size = new System.Drawing.Size(114, 20);
            this.clrShape.TabIndex = 11;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(248, 325);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(73, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = "Shape Color:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(157, 325);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(62, 13);
            this.label11.TabIndex = 35;
            this.label11.Text = "Shape Text";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(16, 325);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(42, 13);
            this.label12.TabIndex = 34;
            this.label12.Text = "Shape:";
            // 
            // txtCaption
            // 
            this.txtCaption.Location = new System.Drawing.Point(197, 48);
            this.txtCaption.Name = "txtCaption";
            this.txtCaption.Size = new System.Drawing.Size(185, 22);
            this.txtCaption.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(194, 32);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(104, 13);
            this.label9.TabIndex = 33;
            this.label9.Text = "Caption (optional):";
            // 
            // lSample
            // 
            this.lSample.AutoSize = true;
            this.lSample.Location = new System.Drawing.Point(104, 295);
            this.lSample.Name = "lSample";
            this.lSample.Size = new System.Drawing.Size(28, 13);
            this.lSample.TabIndex = 31;
            this.lSample.Text = "0.00";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 295);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(87, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "Display Sample:";
            // 
            // btnSymbol
            // 
            this.btnSymbol.Location = new System.Drawing.Point(388, 92);
            this.btnSymbol.Name = "btnSymbol";
            this.btnSymbol.Size = new System.Drawing.Size(27, 22);
            this.btnSymbol.TabIndex = 5;
            this.btnSymbol.Text = "@";
            this.btnSymbol.ToolTip = "Insert Symbol";
            this.btnSymbol.Click += new System.EventHandler(this.btnSymbol_Click);
            // 
            // cmbSuffix
            // 
            this.cmbSuffix.FormattingEnabled = true;
            this.cmbSuffix.Items.AddRange(new object[] {
            "0",
            "0.0",
            "0.00",
            "0.000",
            "0.0000",
            "0.00000",
            "0.000000",
            "1/2",
            "1/4",
            "1/8",
            "1/16",
            "1/32",
            "1/64",
            "1/128",
            "1/XX",
            "(No Format)"});
            this.cmbSuffix.Location = new System.Drawing.Point(290, 92);
            this.cmbSuffix.Name = "cmbSuffix";
            this.cmbSuffix.Size = new System.Drawing.Size(92, 21);
            this.cmbSuffix.TabIndex = 4;
            this.cmbSuffix.SelectedIndexChanged += new System.EventHandler(this.cmbSuffix_SelectedIndexChanged);
            this.cmbSuffix.TextChanged += new System.EventHandler(this.cmbSuffix_TextChanged);
            // 
            // cmbPrefix
            // 
            this.cmbPrefix.FormattingEnabled = true;
            this.cmbPrefix.Items.AddRange(new object[] {
            "0",
            "0.0",
            "0.00",
            "0.000",
            "0.0000",
            "0.00000",
            "0.000000",
            "1/2",
            "1/4",
            "1/8",
            "1/16",
            "1/32",
            "1/64",
            "1/128",
            "1/XX",
            "(No Format)"});
            this.cmbPrefix.Location = new System.Drawing.Point(197, 92);
            this.cmbPrefix.Name = "cmbPrefix";
            this.cmbPrefix.Size = new System.Drawing.Size(85, 21);
            this.cmbPrefix.TabIndex = 3;
            this.cmbPrefix.TextChanged += new System.EventHandler(this.cmbPrefix_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(287, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(39, 13);
            this.label7.TabIndex = 29;
            this.label7.Text = "Suffix:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(194, 76);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(38, 13);
            this.label6.TabIndex = 28;
            this.label6.Text = "Prefix:";
            // 
            // cmbFormat
            // 
            this.cmbFormat.FormattingEnabled = true;
            this.cmbFormat.Items.AddRange(new object[] {
            "(No Formatting)",
            "0",
            "0.0",
            "0.00",
            "0.000",
            "0.0000",
            "0.00000",
            "0.000000",
            "1/2",
            "1/4",
            "1/8",
            "1/16",
            "1/32",
            "1/64",
            "1/128",
            "1/X...",
            "1%",
            "1.0%",
            "1.00%",
            "1.000%",
            "AA, AB, AC...",
            "AA, BB, CC...",
            "IVX (Roman)"});
            this.cmbFormat.Location = new System.Drawing.Point(19, 92);
            this.cmbFormat.Name = "cmbFormat";
            this.cmbFormat.Size = new System.Drawing.Size(165, 21);
            this.cmbFormat.TabIndex = 2;
            this.cmbFormat.SelectedIndexChanged += new System.EventHandler(this.cmbFormat_SelectedIndexChanged);
            this.cmbFormat.TextChanged += new System.EventHandler(this.cmbFormat_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 76);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 26;
            this.label4.Text = "Number Format:";
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(333, 290);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(71, 22);
            this.btnEdit.TabIndex = 9;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.ToolTip = "Edit selected counter";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(208, 122);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 13);
            this.label5.TabIndex = 24;
            this.label5.Text = "Available Counters:";
            // 
            // lvCounters
            // 
            this.lvCounters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvCounters.FullRowSelect = true;
            this.lvCounters.HideSelection = false;
            this.lvCounters.Location = new System.Drawing.Point(210, 139);
            this.lvCounters.Name = "lvCounters";
            this.lvCounters.Size = new System.Drawing.Size(271, 145);
            this.lvCounters.TabIndex = 7;
            this.toolTip1.SetToolTip(this.lvCounters, "Double click or drag/drop counter to formula window.");
            this.lvCounters.UseCompatibleStateImageBehavior = false;
            this.lvCounters.View = System.Windows.Forms.View.Details;
            this.lvCounters.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvCounters_ItemDrag);
            this.lvCounters.SelectedIndexChanged += new System.EventHandler(this.lvCounters_SelectedIndexChanged);
            this.lvCounters.DoubleClick += new System.EventHandler(this.lvCounters_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 200;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(410, 290);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(71, 22);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "New";
            this.btnAdd.ToolTip = "Add a new counter";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // rtfEx
            // 
            this.rtfEx.ActiveViewType = global::DevExpress.XtraRichEdit.RichEditViewType.Simple;
            this.rtfEx.LayoutUnit = global::DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            this.rtfEx.Location = new System.Drawing.Point(19, 139);
            this.rtfEx.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.rtfEx.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rtfEx.Name = "rtfEx";
            this.rtfEx.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.rtfEx.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
            this.rtfEx.Size = new System.Drawing.Size(185, 145);
            this.rtfEx.TabIndex = 6;
            this.rtfEx.TextChanged += new System.EventHandler(this.rtfEx_TextChanged);
            this.rtfEx.Click += new System.EventHandler(this.rtfEx_Click);
            this.rtfEx.DragDrop += new System.Windows.Forms.DragEventHandler(this.rtfEx_DragDrop);
            this.rtfEx.DragEnter += new System.Windows.Forms.DragEventHandler(this.rtfEx_DragEnter);
            this.rtfEx.DragOver += new System.Windows.Forms.DragEventHandler(this.rtfEx_DragOver);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 123);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Script/Formula:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(19, 48);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(165, 22);
            this.txtName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(423, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(71, 22);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(346, 402);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(71, 22);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(76, 402);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 22);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "&Save";
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Enabled = false;
            this.simpleButton1.Location = new System.Drawing.Point(2, 402);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(68, 22);
            this.simpleButton1.TabIndex = 12;
            this.simpleButton1.Text = "&Open";
            this.simpleButton1.Visible = false;
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.txtShape);
            this.groupControl1.Controls.Add(this.clrValue);
            this.groupControl1.Controls.Add(this.label1);
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.txtName);
            this.groupControl1.Controls.Add(this.chkNonClass);
            this.groupControl1.Controls.Add(this.label3);
            this.groupControl1.Controls.Add(this.cmbShape);
            this.groupControl1.Controls.Add(this.rtfEx);
            this.groupControl1.Controls.Add(this.chkFilled);
            this.groupControl1.Controls.Add(this.btnAdd);
            this.groupControl1.Controls.Add(this.lvCounters);
            this.groupControl1.Controls.Add(this.clrShape);
            this.groupControl1.Controls.Add(this.label5);
            this.groupControl1.Controls.Add(this.label10);
            this.groupControl1.Controls.Add(this.btnEdit);
            this.groupControl1.Controls.Add(this.label11);
            this.groupControl1.Controls.Add(this.label4);
            this.groupControl1.Controls.Add(this.label12);
            this.groupControl1.Controls.Add(this.cmbFormat);
            this.groupControl1.Controls.Add(this.txtCaption);
            this.groupControl1.Controls.Add(this.label6);
            this.groupControl1.Controls.Add(this.label9);
            this.groupControl1.Controls.Add(this.label7);
            this.groupControl1.Controls.Add(this.lSample);
            this.groupControl1.Controls.Add(this.cmbPrefix);
            this.groupControl1.Controls.Add(this.label8);
            this.groupControl1.Controls.Add(this.cmbSuffix);
            this.groupControl1.Controls.Add(this.btnSymbol);
            this.groupControl1.Location = new System.Drawing.Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(492, 394);
            this.groupControl1.TabIndex = 16;
            this.groupControl1.Text = "Macro Information";
            // 
            // txtShape
            // 
            this.txtShape.FormattingEnabled = true;
            this.txtShape.Location = new System.Drawing.Point(156, 341);
            this.txtShape.Name = "txtShape";
            this.txtShape.Size = new System.Drawing.Size(85, 21);
            this.txtShape.TabIndex = 43;
            // 
            // frmAddFormula
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 428);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.simpleButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddFormula";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Macro Editor";
            this.Load += new System.EventHandler(this.frmAddFormula_Load);
            ((System.ComponentModel.ISupportInitialize)(this.clrValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFilled.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrShape.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

     
    }
}
