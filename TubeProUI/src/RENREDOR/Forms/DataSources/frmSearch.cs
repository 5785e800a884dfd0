/*
 * Collects search-and-replace settings for one DataSource. Initialize fills lstColumns from
 * ds.dataTable, and InitialColumn can then narrow the search to one column; it finds nothing to
 * match until Initialize has run. After the dialog closes, ExactMatch, DoReplace, SearchString,
 * ReplaceString and IncludedColumns read the controls' current state.
 */
namespace RENREDOR.Forms.DataSources
{
    using RENREDOR.Classes.Objects;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;

    using RENREDOR;

    /// <summary>
    /// Search and replace options dialog. Row 0 of lstColumns is always the "Select All" entry;
    /// real column names start at index 1.
    /// </summary>
    public class frmSearch : XtraForm
    {
        private IContainer components;
        private RadioButton optPhonetic;
        private RadioButton optExact;
        private Label label1;
        private CheckedListBox lstColumns;
        private Label label2;
        private TextBox tReplace;
        private CheckBox chkReplace;
        private TextBox tFind;
        private GroupControl groupControl1;
        private GroupControl groupControl2;
        private SimpleButton btnOK;
        private SimpleButton btnClose;

        public frmSearch()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the list for ds. Clear prevents duplicates on a repeat call, "Select All" goes
        /// in at index 0, and then one checked row is added per column in column order. If ds or
        /// its table is null, the exception is swallowed after "Select All" is added, leaving that
        /// single row.
        /// </summary>
        public void Initialize(DataSource ds)
        {
            try
            {
                this.lstColumns.Items.Clear();
                this.lstColumns.Items.Add("Select All", true);
                // Every column starts checked, so with no changes the search covers all columns.
                foreach (DataColumn column in ds.dataTable.Columns)
                {
                    this.lstColumns.Items.Add(column.ColumnName, true);
                }
            }
            catch
            {
            }
        }

        private void lstColumns_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                // Ticking or clearing "Select All" copies its new state to every column row. A
                // column literally named "Select All" would also trigger this.
                if (this.lstColumns.Items[e.Index].ToString() == "Select All")
                {
                    // ItemCheck fires before the state changes, so e.NewValue is used rather than
                    // reading the item back.
                    for (int i = 1; i < this.lstColumns.Items.Count; i++)
                    {
                        // Each SetItemCheckState raises ItemCheck again for row i; that row is not
                        // "Select All", so the handler returns without going deeper. Example:
                        // clearing "Select All" over columns A, B and C unchecks rows 1 to 3.
                        this.lstColumns.SetItemCheckState(i, e.NewValue);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Exact is the default; false means phonetic matches are included.
        /// </summary>
        public bool ExactMatch => this.optExact.Checked;

        /// <summary>
        /// ReplaceString is returned whatever this says, so callers check DoReplace before using
        /// it.
        /// </summary>
        public bool DoReplace => this.chkReplace.Checked;

        /// <summary>
        /// Returned as typed, with no trimming, and it may be empty.
        /// </summary>
        public string SearchString => this.tFind.Text;

        public string ReplaceString => this.tReplace.Text;

        /// <summary>
        /// Index 0 is skipped so a column name never matches the "Select All" row. Only the first
        /// match is checked; clearing "Select All" first clears every column, so the search
        /// covers that column alone.
        /// </summary>
        public void InitialColumn(string columnName)
        {
            try
            {
                // Example: with columns A, B and C all checked, InitialColumn("B") matches at i =
                // 2 and leaves only B checked, so IncludedColumns returns [B]. With no match, the
                // checks are left as they were.
                for (int i = 1; i < this.lstColumns.Items.Count; i++)
                {
                    if (this.lstColumns.Items[i].ToString() == columnName)
                    {
                        this.lstColumns.SetItemChecked(0, false);
                        // Must follow the line above; in the reverse order, the "Select All"
                        // cascade would clear this row too.
                        this.lstColumns.SetItemChecked(i, true);
                        break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns column names in list order, excluding "Select All". The list is empty if nothing
        /// is checked, and null only if reading the list throws.
        /// </summary>
        public List<string> IncludedColumns
        {
            get
            {
                try
                {
                    List<string> list = new List<string>();
                    for (int i = 1; i < this.lstColumns.Items.Count; i++)
                    {
                        if (this.lstColumns.GetItemChecked(i))
                        {
                            list.Add(this.lstColumns.Items[i].ToString());
                        }
                    }
                    return list;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// InitializeComponent never assigns components, so it stays null and only base.Dispose
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK and Close shut the form through their DialogResult properties, so neither needs a
        /// click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.optPhonetic = new RadioButton();
            this.optExact = new RadioButton();
            this.label1 = new Label();
            this.lstColumns = new CheckedListBox();
            this.label2 = new Label();
            this.tReplace = new TextBox();
            this.chkReplace = new CheckBox();
            this.tFind = new TextBox();
            this.groupControl1 = new GroupControl();
            this.groupControl2 = new GroupControl();
            this.btnOK = new SimpleButton();
            this.btnClose = new SimpleButton();
            ((ISupportInitialize) this.groupControl1).BeginInit();
            this.groupControl1.SuspendLayout();
            ((ISupportInitialize) this.groupControl2).BeginInit();
            this.groupControl2.SuspendLayout();
            base.SuspendLayout();
            this.optPhonetic.AutoSize = true;
            this.optPhonetic.Location = new Point(11, 0x39);
            this.optPhonetic.Name = "optPhonetic";
            this.optPhonetic.Size = new Size(0x93, 0x11);
            this.optPhonetic.TabIndex = 3;
            this.optPhonetic.TabStop = true;
            this.optPhonetic.Text = "Include Phonetic Matches";
            this.optPhonetic.UseVisualStyleBackColor = true;
            this.optExact.AutoSize = true;
            this.optExact.Checked = true;
            this.optExact.Location = new Point(11, 0x22);
            this.optExact.Name = "optExact";
            this.optExact.Size = new Size(0x9e, 0x11);
            this.optExact.TabIndex = 2;
            this.optExact.TabStop = true;
            this.optExact.Text = "Include Only Exact Matches";
            this.optExact.UseVisualStyleBackColor = true;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 80);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x66, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Columns to Include:";
            this.lstColumns.FormattingEnabled = true;
            this.lstColumns.Location = new Point(11, 0x60);
            this.lstColumns.Name = "lstColumns";
            this.lstColumns.Size = new Size(440, 116);
            this.lstColumns.TabIndex = 0;
            this.lstColumns.ItemCheck += new ItemCheckEventHandler(this.lstColumns_ItemCheck);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(9, 0x1c);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1f, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Find:";
            this.tReplace.Location = new Point(12, 0x5c);
            this.tReplace.Name = "tReplace";
            this.tReplace.Size = new Size(440, 0x15);
            this.tReplace.TabIndex = 2;
            this.chkReplace.AutoSize = true;
            this.chkReplace.CheckAlign = ContentAlignment.MiddleRight;
            this.chkReplace.Location = new Point(10, 0x48);
            this.chkReplace.Name = "chkReplace";
            this.chkReplace.Size = new Size(0x5b, 0x11);
            this.chkReplace.TabIndex = 1;
            this.chkReplace.Text = "Replace with:";
            this.chkReplace.UseVisualStyleBackColor = true;
            this.tFind.Location = new Point(12, 0x2c);
            this.tFind.Name = "tFind";
            this.tFind.Size = new Size(440, 0x15);
            this.tFind.TabIndex = 0;
            this.groupControl1.Controls.Add(this.label2);
            this.groupControl1.Controls.Add(this.tReplace);
            this.groupControl1.Controls.Add(this.tFind);
            this.groupControl1.Controls.Add(this.chkReplace);
            this.groupControl1.Location = new Point(2, 2);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new Size(0x1cf, 0x77);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "Search";
            this.groupControl2.Controls.Add(this.optPhonetic);
            this.groupControl2.Controls.Add(this.optExact);
            this.groupControl2.Controls.Add(this.lstColumns);
            this.groupControl2.Controls.Add(this.label1);
            this.groupControl2.Location = new Point(3, 0x7f);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new Size(0x1ce, 0xe0);
            this.groupControl2.TabIndex = 8;
            this.groupControl2.Text = "Options";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(0x135, 0x165);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x4b, 0x17);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(390, 0x165);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x4b, 0x17);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1d3, 0x17d);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.groupControl2);
            base.Controls.Add(this.groupControl1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmSearch";
            base.ShowInTaskbar = false;
            this.Text = "Search & Replace";
            ((ISupportInitialize) this.groupControl1).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((ISupportInitialize) this.groupControl2).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            base.ResumeLayout(false);
        }

    }
}
