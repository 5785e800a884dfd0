/*
 * Dialog for picking where a column's data is duplicated. The caller fills the list with Initalize
 * from a DataSource, then shows the form. Once OK is returned, either from the OK button or a
 * double-click, the caller reads SelectedColumn.
 */
using System;
using System.Windows.Forms;
using RENREDOR.Classes.Objects;
using System.Drawing.Imaging;
using System.Collections.Generic;

namespace RENREDOR.Forms.DataSources
{
    public partial class frmCopyColumn : DevExpress.XtraEditors.XtraForm
    {
        public frmCopyColumn()
        {
            InitializeComponent();
        }

        private void frmCopyColumn_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The list is rebuilt each call. "Copy to clipboard" is always first, then every column of
        /// ds except columnName. An exception from GetColumnList is swallowed, which leaves only
        /// the clipboard entry.
        /// </summary>
        public void Initalize(String columnName, DataSource ds)
        {
            try
            {
                lstColumns.Items.Clear();
                lstColumns.Items.Add("Copy to clipboard");
                List<String> l = ds.GetColumnList();
                foreach(String s in l)
                {
                    if (s!= columnName)
                        lstColumns.Items.Add(s);
                }
            }
            catch { }
        }

        public String SelectedColumn
        {
            get
            {
                try
                {
                    // With nothing selected, SelectedItem is null and ToString throws, so the
                    // getter returns "". Callers must treat an empty string as no choice.
                    return lstColumns.SelectedItem.ToString();
                }
                catch { return ""; }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// Accepts the current selection exactly as the OK button does.
        /// </summary>
        private void lstColumns_DoubleClick(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
