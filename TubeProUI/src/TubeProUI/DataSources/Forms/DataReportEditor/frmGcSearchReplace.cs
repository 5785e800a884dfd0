/*
 * Provides a find-and-replace dialog for whichever grid view the main form currently has active.
 * Loading fills the column chooser from that view's columns and restores the dialog's position and
 * its find and replace histories from registry values keyed by the form name. Each button goes
 * through searchReplace to doSearchReplace, which compares whole cell display text to the find
 * text and can overwrite matching cells. The searchFromFocused flag carries state between clicks,
 * deciding where the next single search starts. Closing the form writes the position and histories
 * back.
 */
using System;
using System.Windows.Forms;

using RENREDOR.Classes.Objects.Static;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace TubeProUI.DataSources.Forms.DataReportEditor {
    /// <summary>
    /// Summary description for frmGcSearchReplace.
    /// </summary>
    public class frmGcSearchReplace : DevExpress.XtraEditors.XtraForm  {
        /// <summary>
        /// Column name shown in the column chooser on load; set by the constructor.
        /// </summary>
        private string initialColumn;
        /// <summary>
        /// Set after a search finds nothing, so the next single search starts at the focused row
        /// instead of the row after it. Cleared on any match.
        /// </summary>
        private bool searchFromFocused;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit cmbFind;
        private DevExpress.XtraEditors.ComboBoxEdit cmbReplace;
        private DevExpress.XtraEditors.ComboBoxEdit cmbColumns;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton btnReplaceAll;
        private DevExpress.XtraEditors.SimpleButton btnReplaceNext;
        private DevExpress.XtraEditors.SimpleButton btnFind;

        /// <summary>
        /// Only stores the column; the Load handler applies it once the chooser has been filled.
        /// </summary>
        public frmGcSearchReplace(string initCol) {
            initialColumn = initCol;
            InitializeComponent();
        }

        void simpleButton1_Click(object sender, EventArgs e) {
            // Close raises FormClosing, so the position and histories are saved on this path too.
            this.Close();
        }

        /// <summary>
        /// Read from the main form on every access, so searches act on the grid that is active at
        /// that moment.
        /// </summary>
        GridView view {
            get {
                return TubeProUI.frmMain.self.ActiveDataSourceGridView;
            }
        }

        private void frmGcSearchReplace_Load(object sender, EventArgs e) {
            // A non-numeric saved position makes Convert.ToInt32 throw, and the catch then
            // silently skips the rest of the loading.
            try {
                cmbColumns.Properties.Items.Clear();
                // Index 0 is this entry, so every field name sits one above its position in
                // view.Columns; searchReplace subtracts 1 to undo the shift.
                cmbColumns.Properties.Items.Add("All Columns");
                foreach (GridColumn column in view.Columns)
                    cmbColumns.Properties.Items.Add(column.FieldName);

                cmbColumns.Text = initialColumn;

                string top, left, value;
                left = RegistryFunctions.GetValue(this.Name + "left");
                top = RegistryFunctions.GetValue(this.Name + "top");
                if (!string.IsNullOrEmpty(left))
                    this.Left = Convert.ToInt32(left);
                if (!string.IsNullOrEmpty(top))
                    this.Top = Convert.ToInt32(top);

                value = RegistryFunctions.GetValue(this.Name + "Find");
                if (!string.IsNullOrEmpty(value))
                    cmbFind.Properties.Items.AddRange(value.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries));

                value = RegistryFunctions.GetValue(this.Name + "Replace");
                if (!string.IsNullOrEmpty(value))
                    cmbReplace.Properties.Items.AddRange(value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            
            }
            catch
            {
            }
        }

        private void btnReplaceNext_Click(object sender, EventArgs e) {
            try {
                searchReplace(cmbColumns.SelectedIndex, cmbFind.Text, cmbReplace.Text, true, false);
            }
            catch
            {
            }
        }

        private void btnReplaceAll_Click(object sender, EventArgs e) {
            try {
                searchReplace(cmbColumns.SelectedIndex, cmbFind.Text, cmbReplace.Text, true, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns the chooser index into a column position. "All Columns" (0) becomes -1, and no
        /// selection (-1) becomes -2; doSearchReplace treats any negative value as all columns.
        /// </summary>
        private void searchReplace(int column, string find, string replace, bool doreplace, bool replaceAll) {
            try {

                //if "All Columns" is selected, column is -1 and every column is searched, row by row
                doSearchReplace(column - 1, find, replace, doreplace, replaceAll);   //-1 because 0 is All Columns and first column is index 1
            }
            catch
            {
            }
        }

        private void doSearchReplace(int column, string find, string replace, bool doreplace, bool replaceAll) {
            // Both texts join the histories before searching, even when nothing matches. Find
            // passes an empty replace text, which is dropped again on reload.
            if (!cmbFind.Properties.Items.Contains(find))
                cmbFind.Properties.Items.Add(find);
            if (!cmbReplace.Properties.Items.Contains(replace))
                cmbReplace.Properties.Items.Add(replace);

            string findMacro = find;
            string replaceMacro = replace;

            int total = 0;
            // A single find or replace starts after the focused row, so repeated clicks step
            // forward, or at the focused row itself after a search found nothing. Replace All
            // starts at the first row. For example, with row 4 focused, Next scans from 5 and
            // All scans from 0.
            int index = view.FocusedRowHandle;
            if (replaceAll)
                index = 0;
            else if (!searchFromFocused)
                index++;

            total = view.DataRowCount;

            bool found = false;
            // A single search ends after the row holding the first match; Replace All runs through
            // every row and replaces each match.
            for (int i = index; i <= total && (replaceAll || !found); i++) {
                foreach (GridColumn col in view.Columns) {
                    // A non-negative column is a position in view.Columns, matching the order of
                    // the names added at load.
                    if (column >= 0 && col != view.Columns[column])
                        continue;

                    // Compares the formatted display text, not the stored value, so a date matches
                    // only in its displayed form.
                    object val = view.GetRowCellDisplayText(i, col);

                    //if for some reason dates, etc come up empty, we dont want to crash, we just want to move on
                    if (val.ToString() == "")
                        continue;

                    // Ordinal whole-cell equality: "abc" matches "abc" but not "xabc" or "ABC".
                    if (val.ToString() == findMacro) {
                        found = true;
                        searchFromFocused = false;

                        if (doreplace)
                            view.SetRowCellValue(i, col, replaceMacro);

                        // Under Replace All, focus ends on the last matched row.
                        view.FocusedRowHandle = i;
                        if (!replaceAll) {
                            view.ClearSelection();
                            view.SelectRow(i);
                            view.SelectCell(i, col);
                            view.Focus();        //without this, the highlight doesnt appear
                            // Leaves the column loop; found then stops the row loop.
                            break;
                        }
                    }
                }
            }

            //if not found, select 0 again; the next search starts at row 0 itself
            if (!found) {
                searchFromFocused = true;
                view.SelectRow(0);
                // Math.Max maps -1 and -2 to the first column so the cell selection has a valid
                // column.
                view.SelectCell(0, view.Columns[Math.Max(column, 0)]);
                view.FocusedRowHandle = view.GetRowHandle(0);
            }

        }

        private void btnFind_Click(object sender, EventArgs e) {
            try {
                // An empty replace text with doreplace false leaves cells unchanged and only moves
                // the focus.
                searchReplace(cmbColumns.SelectedIndex, cmbFind.Text, "", false, false);
            }
            catch
            {
            }
        }

        private void frmGcSearchReplace_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                string value;
                RegistryFunctions.SetValue(this.Name + "top", this.Top.ToString());
                RegistryFunctions.SetValue(this.Name + "left", this.Left.ToString());

                value = null;
                // Each item gets a trailing semicolon, so "a" and "b" become "a;b;". With no items
                // the value stays null.
                foreach (var item in cmbFind.Properties.Items)
                    value += item.ToString() + ";";
                RegistryFunctions.SetValue(this.Name + "Find", value);

                value = null;
                foreach (var item in cmbReplace.Properties.Items)
                    value += item.ToString() + ";";
                RegistryFunctions.SetValue(this.Name + "Replace", value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            // The base form disposes the child controls added in InitializeComponent.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            cmbFind = new DevExpress.XtraEditors.ComboBoxEdit();
            cmbReplace = new DevExpress.XtraEditors.ComboBoxEdit();
            cmbColumns = new DevExpress.XtraEditors.ComboBoxEdit();
            simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            btnReplaceAll = new DevExpress.XtraEditors.SimpleButton();
            btnReplaceNext = new DevExpress.XtraEditors.SimpleButton();
            btnFind = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)cmbFind.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbReplace.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbColumns.Properties).BeginInit();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(11, 11);
            labelControl1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(24, 13);
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Find:";
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(10, 44);
            labelControl2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(65, 13);
            labelControl2.TabIndex = 1;
            labelControl2.Text = "Replace with:";
            // 
            // labelControl3
            // 
            labelControl3.Location = new System.Drawing.Point(11, 73);
            labelControl3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(39, 13);
            labelControl3.TabIndex = 2;
            labelControl3.Text = "Column:";
            // 
            // cmbFind
            // 
            cmbFind.Location = new System.Drawing.Point(83, 10);
            cmbFind.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            cmbFind.Name = "cmbFind";
            cmbFind.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cmbFind.Size = new System.Drawing.Size(310, 20);
            cmbFind.TabIndex = 3;
            // 
            // cmbReplace
            // 
            cmbReplace.Location = new System.Drawing.Point(83, 39);
            cmbReplace.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            cmbReplace.Name = "cmbReplace";
            cmbReplace.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cmbReplace.Size = new System.Drawing.Size(310, 20);
            cmbReplace.TabIndex = 4;
            // 
            // cmbColumns
            // 
            cmbColumns.Location = new System.Drawing.Point(83, 71);
            cmbColumns.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            cmbColumns.Name = "cmbColumns";
            cmbColumns.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cmbColumns.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cmbColumns.Size = new System.Drawing.Size(310, 20);
            cmbColumns.TabIndex = 5;
            // 
            // simpleButton1
            // 
            simpleButton1.Location = new System.Drawing.Point(312, 98);
            simpleButton1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new System.Drawing.Size(81, 24);
            simpleButton1.TabIndex = 6;
            simpleButton1.Text = "Close";
            simpleButton1.Click += simpleButton1_Click;
            // 
            // btnReplaceAll
            // 
            btnReplaceAll.Location = new System.Drawing.Point(226, 98);
            btnReplaceAll.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btnReplaceAll.Name = "btnReplaceAll";
            btnReplaceAll.Size = new System.Drawing.Size(81, 24);
            btnReplaceAll.TabIndex = 7;
            btnReplaceAll.Text = "Replace &All";
            btnReplaceAll.Click += btnReplaceAll_Click;
            // 
            // btnReplaceNext
            // 
            btnReplaceNext.Location = new System.Drawing.Point(141, 98);
            btnReplaceNext.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btnReplaceNext.Name = "btnReplaceNext";
            btnReplaceNext.Size = new System.Drawing.Size(81, 24);
            btnReplaceNext.TabIndex = 8;
            btnReplaceNext.Text = "&Replace Next";
            btnReplaceNext.Click += btnReplaceNext_Click;
            // 
            // btnFind
            // 
            btnFind.Location = new System.Drawing.Point(11, 98);
            btnFind.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btnFind.Name = "btnFind";
            btnFind.Size = new System.Drawing.Size(81, 24);
            btnFind.TabIndex = 9;
            btnFind.Text = "&Find";
            btnFind.Click += btnFind_Click;
            // 
            // frmGcSearchReplace
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(402, 129);
            Controls.Add(btnFind);
            Controls.Add(btnReplaceNext);
            Controls.Add(btnReplaceAll);
            Controls.Add(simpleButton1);
            Controls.Add(cmbColumns);
            Controls.Add(cmbReplace);
            Controls.Add(cmbFind);
            Controls.Add(labelControl3);
            Controls.Add(labelControl2);
            Controls.Add(labelControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            IconOptions.ShowIcon = false;
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            Name = "frmGcSearchReplace";
            ShowInTaskbar = false;
            Text = "Search & Replace";
            FormClosing += frmGcSearchReplace_FormClosing;
            Load += frmGcSearchReplace_Load;
            ((System.ComponentModel.ISupportInitialize)cmbFind.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbReplace.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbColumns.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
