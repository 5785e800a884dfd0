/*
 * Lets the user enter a wall thickness and choose whether it applies to every tube in the section
 * or only to the selected ones. The callers set and read Unit, ObjectThickness and SectionName.
 * The radio choice is saved in the registry when OK is pressed and read back in Load, so each new
 * dialog opens with the last choice made.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using RENREDOR.Classes.Objects.Static;

namespace TubeProUI.Forms
{
    public partial class frmTubeThickness : DevExpress.XtraEditors.XtraForm
    {
        public frmTubeThickness()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Saved under the form name plus "editvalue", the same key Load reads; a failed
                // write is ignored and the dialog still closes with OK.
                RegistryFunctions.SetValue(this.Name + "editvalue", this.optApply.EditValue.ToString());
            }
            catch
            {
            }
            this.DialogResult = DialogResult.OK;
        }

        public string Unit
        {
            get { return cmbShapeUnit.Text; }
            set { cmbShapeUnit.Text = value; }
        }

        public double ObjectThickness
        {
            get
            {
                try
                {
                    // If the conversion throws, the thickness reads as 1.
                    return HelperFunctions.sdbl(tShapeSize.Text);
                }
                catch
                {
                    return 1;
                }
            }
            set { tShapeSize.Text = value.ToString(); }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        public bool ApplyToAll
        {
            get
            {
                try
                {
                    // Value 0 is the first radio item; a null EditValue converts to 0 and so
                    // counts as apply-to-all.
                    return Convert.ToInt32(this.optApply.EditValue) == 0;
                }
                catch { return true; }
            }
        }

        private void frmTubeThickness_Load(object sender, EventArgs e)
        {
            try
            {
                var t = RegistryFunctions.GetValue(this.Name + "editvalue");
                if (!string.IsNullOrEmpty(t))
                {
                    // A stored value that is not a number throws here and is ignored, leaving the
                    // designer default of 0.
                    this.optApply.EditValue = Convert.ToInt32(t);
                }
            }
            catch
            {
            }
        }

        public string SectionName
        {
            set
            {
                // Only the caption of item 0 changes; its value stays 0, so ApplyToAll is
                // unaffected.
                this.optApply.Properties.Items[0].Description = "Apply to Section: [" + value + "]";
            }
        }
    }
}
