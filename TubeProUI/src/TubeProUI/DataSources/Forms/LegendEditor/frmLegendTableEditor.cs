using System;
using System.Linq;
using System.Windows.Forms;

namespace TubeProUI.DataSources.Forms.LegendEditor
{
    /// <summary>
    /// Edits the column list of a legend's RTF table ("Rtf Table Columns"): one column name a line
    /// here, joined with semicolons in ColumnText.
    /// </summary>
    public class frmLegendTableEditor : DevExpress.XtraEditors.XtraForm
    {
        private TextBox txtColumns;
        private Button btnOk;
        private Button btnCancel;

        public frmLegendTableEditor()
        {
            txtColumns = new TextBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            txtColumns.Multiline = true;
            txtColumns.ScrollBars = ScrollBars.Vertical;
            txtColumns.SetBounds(12, 12, 260, 200);
            txtColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.SetBounds(116, 222, 75, 23);
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(197, 222, 75, 23);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ClientSize = new System.Drawing.Size(284, 257);
            Controls.Add(txtColumns);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Table Columns";
            ResumeLayout(false);
        }

        /// <summary>
        /// The column names joined with ';', in line order; blank lines are left out.
        /// </summary>
        public string ColumnText
        {
            get
            {
                return string.Join(";", txtColumns.Lines.Where(l => l.Trim().Length > 0).Select(l => l.Trim()));
            }
            set
            {
                txtColumns.Lines = (value ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
