/*
 * Dialog for defining a report variable by name and type, with an item list shown only for the
 * List type. Choosing a radio item fires rgType_SelectedIndexChanged, which resizes the form and
 * group to reveal or hide txtList. Callers read Caption, PropertyType and ListValues after an OK
 * result, which is given only once a name is entered.
 */
using System;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TubeProUI.Forms.Backstage.ReportVariables
{
    public partial class frmAddVariable : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Within this form, set only by btnAdvanced_Click.
        /// </summary>
        public bool AdvancedMode;

        public frmAddVariable()
        {
            InitializeComponent();
        }

        public GUI.CustomProperty.PropertyType PropertyType
        {
            // The radio items store int values, such as 0 for Text and 99 for Other, which are
            // cast straight to the enum.
            get
            {
                return (GUI.CustomProperty.PropertyType)rgType.EditValue;
            }

            set
            {
                rgType.EditValue = (int)value;
            }
        }

        public string Caption
        {
            get
            {
                return txtName.Text;
            }
        }

        public GUI.CustomProperty DataGroupProperty { get; set; }

        public string ListValues
        {
            // Lines become semicolon-separated, so "A\r\nB" returns "A;B"; the setter reverses
            // this.
            get
            {
                return txtList.Text.Replace("\r\n", ";");
            }

            set
            {
                txtList.Text = value.Replace(";", "\r\n");
            }
        }

        internal bool EnableGroupOnly
        {
            set
            {
                if (value == true)
                {
                    // Index 6 is the seventh radio item, "Other" (value 99); passing false leaves
                    // the selection unchanged.
                    rgType.SelectedIndex = 6;
                    rgType.Enabled = false;
                }
            }
        }

        private void btnOK_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Without a name, DialogResult stays unset and the dialog remains open.
                if (!string.IsNullOrEmpty(txtName.Text))
                {
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                }
            }
            catch (Exception)
            {

            }
        }

        private void btnCancel_Click(System.Object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void frmAddVariable_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                this.txtName.Focus();
            }
            catch (Exception)
            {

            }
        }

        private void rgType_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if ((GUI.CustomProperty.PropertyType)rgType.EditValue == GUI.CustomProperty.PropertyType.List)
            {
                txtList.Visible = true;
                // These sizes move the buttons below the list so the taller group fits; the else
                // branch restores the designer's button tops and group height.
                btnOK.Top = 277;
                btnCancel.Top = 277;
                this.Height = 345;
                grpSettings.Height = 260;
            }
            else
            {
                txtList.Visible = false;
                btnOK.Top = 158;
                btnCancel.Top = 158;
                this.Height = 229;
                grpSettings.Height = 141;
            }
        }

        private void btnAdvanced_Click(System.Object sender, System.EventArgs e)
        {
            AdvancedMode = true;
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
