using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using GUI;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Objects.Static;

namespace TubeProUI.DataSources.Forms.DataReportEditor
{
    /// <summary>
    /// Edits the page header and footer of a data source's report (its HeaderText and FooterText
    /// properties) on a page sized from the data source's page settings. OK writes them back.
    /// </summary>
    public class frmHeaderEditor : DevExpress.XtraEditors.XtraForm
    {
        private DataReportEditorControl editor;
        private Panel pnlButtons;
        private Button btnOk;
        private Button btnCancel;
        private DataSource _dataSource;

        public frmHeaderEditor()
        {
            editor = new DataReportEditorControl();
            pnlButtons = new Panel();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();
            editor.Dock = DockStyle.Fill;
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 36;
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.SetBounds(516, 6, 75, 23);
            btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(597, 6, 75, 23);
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pnlButtons.Controls.Add(btnOk);
            pnlButtons.Controls.Add(btnCancel);
            ClientSize = new System.Drawing.Size(684, 600);
            Controls.Add(editor);
            Controls.Add(pnlButtons);
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Header and Footer";
            ResumeLayout(false);
        }

        /// <summary>
        /// Assigning a data source loads its header and footer text and lays the editors out on
        /// its page: margins and paper size are kept in inches, the editor works in twips.
        /// </summary>
        public DataSource DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                BaseProperties bp = _dataSource.BaseProperties;
                float pw = inches(bp, "paperWidth", 8.5f);
                float ph = inches(bp, "paperHeight", 11f);
                if (bp.CustomProperty("Page Landscape", true).Value == "Yes")
                {
                    float t = pw;
                    pw = ph;
                    ph = t;
                }
                PaperKind pk = PaperKind.Letter;
                int kind;
                if (int.TryParse(bp.CustomProperty("PaperKind", true).Value, out kind))
                    pk = (PaperKind)kind;
                editor.SizeUI(inches(bp, "mgl", 0) * 1440, inches(bp, "mgr", 0) * 1440, inches(bp, "mgt", 0) * 1440, inches(bp, "mgb", 0) * 1440, pk, pw * 1440, ph * 1440, 0, 0);
                editor.Header.RtfText = bp.CustomProperty("HeaderText", true).Value ?? "";
                editor.Footer.RtfText = bp.CustomProperty("FooterText", true).Value ?? "";
                editor.UpdateCalculatedValues();
            }
        }

        private static float inches(BaseProperties bp, string name, float missing)
        {
            double v = HelperFunctions.sdbl(bp.CustomProperty(name, true).Value);
            return v > 0 ? (float)v : missing;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                _dataSource.BaseProperties.CustomProperty("HeaderText", true).Value = editor.Header.RtfText;
                _dataSource.BaseProperties.CustomProperty("FooterText", true).Value = editor.Footer.RtfText;
                // The report is drawn again with the new header and footer.
                _dataSource.ReportImageUpToDate = false;
            }
            catch { }
        }
    }
}
