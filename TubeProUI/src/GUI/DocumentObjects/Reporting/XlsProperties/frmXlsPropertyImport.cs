/*
 * Modal dialog that collects an Excel file path, a property template path and a list-import flag;
 * the caller reads them through Template, ExcelFile and LoadLists after ShowDialog. The recent
 * template paths, the last template and the flag are restored from registry values on load and
 * written back when Import is clicked.
 */
using RENREDOR.Classes.Objects.Static;
using System;
using System.Windows.Forms;

namespace GUI.DocumentObjects.Reporting.XlsProperties
{
    public partial class frmXlsPropertyImport : DevExpress.XtraEditors.XtraForm
    {
        public frmXlsPropertyImport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both browse buttons share cdlOpen, so each one resets Filter and FileName before showing
        /// it. The '*.XL*' pattern matches any extension starting with XL.
        /// </summary>
        private void btnBrowseExcel_Click(object sender, EventArgs e)
        {
            try
            {
                this.cdlOpen.Filter = "Excel Files (*.XL*)|*.XL*";
                this.cdlOpen.FileName = "";
                if (this.cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    this.txtXls.Text = this.cdlOpen.FileName;                    
                }
            }
            catch
            {
            }
        }

        private void btnBrowseTemplate_Click(object sender, EventArgs e)
        {
            try
            {
                this.cdlOpen.Filter = "Property Reference Files (*.T5PRF)|*.T5PRF";
                this.cdlOpen.FileName = "";
                if (this.cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    // Only sets the combo text; the chosen path is not added to the combo's items.
                    this.cmbP.Text = this.cdlOpen.FileName;
                }
            }
            catch
            {
            }
        }

        private void frmXlsPropertyImport_Load(object sender, EventArgs e)
        {
            try
            {
                // The recent-template list is stored as one ';'-joined string, and
                // RemoveEmptyEntries drops the empty piece left by the trailing ';' that
                // btnOK_Click writes. If a registry read throws, the rest of this method is
                // skipped and the controls keep their designer defaults, with the list box
                // checked.
                foreach (string s in RegistryFunctions.GetValue("MRUPropertyTemplates").Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    this.cmbP.Items.Add(s);
                }
                this.cmbP.Text = RegistryFunctions.GetValue("MRUPropertyTemplate");
                // The flag is checked only when the stored text is exactly 'Yes'.
                this.chkLists.Checked = RegistryFunctions.GetValue("MRUPropertyTemplateLists") == "Yes";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the combo's items as 'a;b;' and the current text under its own key, then sets
        /// DialogResult to OK, which closes the modal dialog. If a registry write throws,
        /// DialogResult is not set and the dialog stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string MRU = null;
                foreach (string s in cmbP.Items)
                {
                    MRU = MRU + s + ";";
                }
                RegistryFunctions.SetValue("MRUPropertyTemplates", MRU);
                RegistryFunctions.SetValue("MRUPropertyTemplate", cmbP.Text);
                string lists = this.chkLists.Checked ? "Yes" : "No";
                RegistryFunctions.SetValue("MRUPropertyTemplateLists", lists);

                this.DialogResult = DialogResult.OK;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns whatever the combo shows, typed or browsed; the path is not checked here.
        /// </summary>
        public string Template
        {
            get
            {
                return cmbP.Text;
            }
            set
            {
                cmbP.Text = value;
            }
        }

        public string ExcelFile
        {
            get
            {
                return txtXls.Text;
            }
            set
            {
                txtXls.Text = value;
            }
        }

        /// <summary>
        /// LoadXlsProperties uses this flag to decide whether list items are copied and formulas
        /// cleared.
        /// </summary>
        public bool LoadLists
        {
            get
            {
                return chkLists.Checked;
            }
            set
            {
                chkLists.Checked = value;
            }
        }

        /// <summary>
        /// The designer already gives btnCancel DialogResult.Cancel, and this handler sets the same
        /// result.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
