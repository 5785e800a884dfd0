/*
 * Dialog that asks for a single name; the caller reads GroupName after ShowDialog returns OK.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace TubeProUI.Forms.Backstage.ReportVariables
{
    public partial class frmAddSimple : DevExpress.XtraEditors.XtraForm
    {
        public string GroupName
        {
            get
            {
                return txtName.Text;
            }
        }

        public frmAddSimple()
        {
            InitializeComponent();
        }

        private void btnOK_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // An empty name leaves DialogResult unset, so the dialog stays open until text is
                // entered or Cancel is pressed.
                if (!string.IsNullOrEmpty(txtName.Text))
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
