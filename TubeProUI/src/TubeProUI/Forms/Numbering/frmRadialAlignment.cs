/*
 * Shows a one-time prompt before radial alignment and remembers a don't-show choice through
 * RegistryFunctions under the form name plus ":dontshow". When the stored value is Yes, Load
 * closes the form at once with DialogResult OK, so the caller proceeds without the prompt.
 */
using RENREDOR.Classes.Objects.Static;
using System;

namespace TubeProUI.Forms.Numbering
{
    public partial class frmRadialAlignment : DevExpress.XtraEditors.XtraForm
    {
        public frmRadialAlignment()
        {
            InitializeComponent();
        }

        private void frmRadialAlignment_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                RegistryFunctions.SetValue(this.Name + ":dontshow", this.chkDontShow.Checked ? "Yes" : "No");
            }
            catch { }
        }

        private void frmRadialAlignment_Load(object sender, EventArgs e)
        {
            if (RegistryFunctions.GetValue(this.Name + ":dontshow") == "Yes")
            {
                // The box must be ticked before Close, because closing runs FormClosing, which
                // writes the checkbox state back and would otherwise store No.
                this.chkDontShow.Checked = true;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch { }
        }
    }
}
