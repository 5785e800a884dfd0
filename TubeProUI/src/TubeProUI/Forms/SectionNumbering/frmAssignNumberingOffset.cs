/*
 * Shows a dialog for choosing how tube numbering is offset: across the entire section with row and
 * column start numbers, for selected rows with optional row and tube changes, or for a directional
 * row with a row and tube number. Callers set and read public properties that wrap the editor
 * controls, and the integer getters parse the text with Convert.ToInt32, so empty or non-numeric
 * text throws FormatException. Load restores the last choices from registry keys prefixed with the
 * form's Name, replacing values a caller assigned before showing the form, and OK writes them
 * back. The option handler enables only the group for the active option, and the row and tube
 * check boxes further enable their own fields.
 */
using System;
using System.Windows.Forms;
using RENREDOR.Classes.Objects.Static;

namespace TubeProUI.Forms.SectionNumbering
{
    public partial class frmAssignNumberingOffset : Form
    {
        /// <summary>
        /// Parses the text box on every read, e.g. "12" gives 12.
        /// </summary>
        public int SectionRowNumber { get => Convert.ToInt32(tSectionRowStartNumber.Text.ToString()); set => tSectionRowStartNumber.Text = value.ToString(); }

        public int SectionColNumber { get => Convert.ToInt32(tSectionColStartNumber.Text.ToString()); set => tSectionColStartNumber.Text = value.ToString(); }

        /// <summary>
        /// Returns -1 when the row check box is cleared, so callers and the stored setting see -1
        /// rather than the typed number.
        /// </summary>
        public int SelectedRowNumber
        {
            get
            {
                if (chkRows.Checked)
                    return Convert.ToInt32(tSelectedRowStartNumber.Text.ToString());
                else
                    return -1;
            }
            set { tSelectedRowStartNumber.Text = value.ToString(); }
        }

        /// <summary>
        /// Same -1 rule as SelectedRowNumber, keyed on the tube check box.
        /// </summary>
        public int SelectedColStartNumber
        {
            get
            {
                if (chkColumns.Checked)
                    return Convert.ToInt32(tSelectedColStartNumber.Text.ToString());
                else
                    return -1;
            }
            set { tSelectedColStartNumber.Text = value.ToString(); }
        }

        public int DirectionalRowNumber
        {
            get { return Convert.ToInt32(tDirectionalRowNumber.Text.ToString()); }
            set { tDirectionalRowNumber.Text = value.ToString(); }
        }
        
        public int DirectionalTubeNumber
        {
            get { return Convert.ToInt32(tDirectionalTubeNumber.Text.ToString());  }
            set { tDirectionalTubeNumber.Text = value.ToString(); }
        }


        /// <summary>
        /// Always false; nothing on the form changes it.
        /// </summary>
        public bool ReverseOrder => false;

        /// <summary>
        /// The three option buttons share groupControl1, so checking one unchecks the others;
        /// passing false selects optSelected, not optDirectional.
        /// </summary>
        public bool AssignToSection
        {
            get
            {
                return optSection.Checked;
            }
            set
            {
                if (value)
                    optSection.Checked = true;
                else
                    optSelected.Checked = true;
            }
        }
        /// <summary>
        /// Passing false falls back to the entire-section option.
        /// </summary>
        public bool AssignToSelectionAsRows
        {
            get
            {
                return optSelected.Checked;
            }
            set
            {
                if (value)
                    optSelected.Checked = true;
                else
                    optSection.Checked = true;
            }
        }

        public bool AssignToDirectionalRow
        {
            get
            {
                return optDirectional.Checked;
            }
            set
            {
                if (value)
                    optDirectional.Checked = true;
                else
                    optSection.Checked = true;
            }
        }

        public frmAssignNumberingOffset()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared by all three option buttons and decides by sender identity, not by Checked, so
        /// the enabled state left behind comes from whichever call runs last; this relies on the
        /// newly checked button's call following those of the buttons it unchecks.
        /// </summary>
        private void optSelected_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                //Value is default entire section so start with processing this
                tSectionRowStartNumber.Enabled = sender == optSection;
                tSectionColStartNumber.Enabled = sender == optSection;
                // Choosing selected rows enables the row and tube fields even when chkRows or
                // chkColumns is cleared; the check box handlers only adjust them when those boxes
                // change.
                chkRows.Enabled = (sender == optSelected);
                tSelectedRowStartNumber.Enabled = (sender == optSelected);
                chkColumns.Enabled = (sender == optSelected);
                tSelectedColStartNumber.Enabled = (sender == optSelected);
                chkIncrementTubes.Enabled = (sender == optSelected);
                chkIncrementRows.Enabled = (sender == optSelected);
                
                tDirectionalTubeNumber.Enabled = (sender == optDirectional);
                tDirectionalRowNumber.Enabled = (sender == optDirectional);

                lSectionR.Enabled = sender == optSection;
                lSectionT.Enabled = sender == optSection;
                lSelectedR.Enabled = (sender == optSelected);
                lSelectedT.Enabled = (sender == optSelected);
                // rdoRowDir is never disabled here, so the row direction stays editable in every
                // mode.
                rdoTubes.Enabled = sender == optSelected;
                rdoRows.Enabled = sender == optSelected;
                lDirectionalR.Enabled = (sender == optDirectional);
                lDirectionalT.Enabled = (sender == optDirectional);
            }
            catch { }
        }

        public bool ChangeRowNumbers
        {
            get
            {
                return chkRows.Checked;
            }
            set
            {
                chkRows.Checked = value;
            }
        }

        public bool ChangeTubeNumbers
        {
            get
            {
                return chkColumns.Checked;
            }
            set
            {
                chkColumns.Checked = value;
            }
        }

        public bool IncrementTubes
        {
            get
            {
                return chkIncrementTubes.Checked;
            }
            set
            {
                chkIncrementTubes.Checked = value;
            }
        }

        public bool IncrementRows
        {
            get
            {
                return chkIncrementRows.Checked;
            }
            set
            {
                chkIncrementRows.Checked = value;
            }
        }

        /// <summary>
        /// Also runs when Load or the ChangeRowNumbers setter changes the box, which can enable
        /// these fields while another option is active.
        /// </summary>
        private void chkRows_CheckedChanged(object sender, EventArgs e)
        {
            chkIncrementRows.Enabled = chkRows.Checked;
            tSelectedRowStartNumber.Enabled = chkRows.Checked;
        }

        private void chkColumns_CheckedChanged(object sender, EventArgs e)
        {
            tSelectedColStartNumber.Enabled = chkColumns.Checked;
            chkIncrementTubes.Enabled = chkColumns.Checked;
        }

        /// <summary>
        /// Index 1 means the second item whatever caption it currently shows; see
        /// rdoRowDir_SelectedIndexChanged.
        /// </summary>
        public bool RowsBottomToTop
        {
            get { return rdoRows.SelectedIndex == 1; }
            set { rdoRows.SelectedIndex = value ? 1 : 0; }
        }

        public bool TubesRightToLeft
        {
            get { return rdoTubes.SelectedIndex == 1; }
            set { rdoTubes.SelectedIndex = value ? 1 : 0; }
        }

        /// <summary>
        /// Flags are stored as "Yes"/"No" and choices as index strings. If a number getter throws,
        /// e.g. "abc" in the section row field, the keys already written keep their new values, the
        /// rest are skipped, and DialogResult stays unset so the dialog remains open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                RegistryFunctions.SetValue(Name + "SectionSet", (optSection.Checked ? "Yes" : "No"));
                RegistryFunctions.SetValue(Name + "SelectedRowsSet", (optSelected.Checked ? "Yes" : "No")); 
                RegistryFunctions.SetValue(Name + "DirectionalSet", (optDirectional.Checked ? "Yes" : "No"));
                RegistryFunctions.SetValue(Name + "ChangeRowSet", (chkRows.Checked ? "Yes" : "No"));
                RegistryFunctions.SetValue(Name + "ChangeColSet", (chkColumns.Checked ? "Yes" : "No"));
                RegistryFunctions.SetValue(Name + "IncrementTubes", (chkIncrementTubes.Checked ? "Yes" : "No"));
                RegistryFunctions.SetValue(Name + "IncrementRows", (chkIncrementRows.Checked ? "Yes" : "No"));
                RegistryFunctions.SetValue(Name + "RowOrder", rdoRows.SelectedIndex.ToString()); 
                RegistryFunctions.SetValue(Name + "TubeOrder",rdoTubes.SelectedIndex.ToString());
                RegistryFunctions.SetValue(Name + "RowDirection", rdoRowDir.SelectedIndex.ToString());
                RegistryFunctions.SetValue(Name + "SectionRowNumber", SectionRowNumber.ToString());
                RegistryFunctions.SetValue(Name + "SectionColNumber", SectionColNumber.ToString()); 
                RegistryFunctions.SetValue(Name + "SelectedRowNumber", SelectedRowNumber.ToString());
                RegistryFunctions.SetValue(Name + "SelectedColStartNumber", SelectedColStartNumber.ToString());
                RegistryFunctions.SetValue(Name + "DirectionalRowNumber", DirectionalRowNumber.ToString());
                RegistryFunctions.SetValue(Name + "DirectionalTubeNumber", DirectionalTubeNumber.ToString()); 

                // Setting DialogResult closes the modal dialog; Cancel closes through btnCancel's
                // own DialogResult.
                DialogResult = DialogResult.OK;
            }
            catch { }
        }

        /// <summary>
        /// Any exception stops the restore at that step and keeps the designer defaults for
        /// everything after it.
        /// </summary>
        private void frmAssignNumberingOffset_Load(object sender, EventArgs e)
        {
            try
            {
                string Value = RegistryFunctions.GetValue(Name + "SectionSet");
                // Only a stored "Yes" acts here. Assigning false below to an unchecked button
                // changes nothing, so if every option flag is not "Yes", optSection from the
                // designer stays checked.
                if (Value == "Yes") optSection.Checked = true;
                Value = RegistryFunctions.GetValue(Name + "SelectedRowsSet");
                optSelected.Checked = Value == "Yes";
                Value = RegistryFunctions.GetValue(Name + "DirectionalSet");
                optDirectional.Checked = Value == "Yes";

                Value = RegistryFunctions.GetValue(Name + "ChangeRowSet");
                chkRows.Checked = Value == "Yes";
                Value = RegistryFunctions.GetValue(Name + "ChangeColSet");
                chkColumns.Checked = Value == "Yes";
                Value = RegistryFunctions.GetValue(Name + "IncrementTubes");
                chkIncrementTubes.Checked = Value == "Yes";
                Value = RegistryFunctions.GetValue(Name + "IncrementRows");
                chkIncrementRows.Checked = Value == "Yes";

                Value = RegistryFunctions.GetValue(Name + "RowOrder");
                // Empty values are skipped so the designer's index 0 remains; a non-numeric value
                // throws and ends the restore.
                if (!string.IsNullOrEmpty(Value)) rdoRows.SelectedIndex = Convert.ToInt32(Value);
                Value = RegistryFunctions.GetValue(Name + "TubeOrder");
                if (!string.IsNullOrEmpty(Value)) rdoTubes.SelectedIndex = Convert.ToInt32(Value);
                Value = RegistryFunctions.GetValue(Name + "RowDirection");
                if (!string.IsNullOrEmpty(Value)) rdoRowDir.SelectedIndex = Convert.ToInt32(Value);

                // Convert.ToInt32 gives 0 for a null string but throws on an empty one, so these
                // lines can either show 0 or end the restore.
                SectionRowNumber = Convert.ToInt32(RegistryFunctions.GetValue(Name + "SectionRowNumber"));
                SectionColNumber = Convert.ToInt32(RegistryFunctions.GetValue(Name + "SectionColNumber"));
                // A stored -1 from a cleared row check box comes back as "-1" in the text box.
                SelectedRowNumber = Convert.ToInt32(RegistryFunctions.GetValue(Name + "SelectedRowNumber"));
                SelectedColStartNumber = Convert.ToInt32(RegistryFunctions.GetValue(Name + "SelectedColStartNumber"));
                DirectionalRowNumber = Convert.ToInt32(RegistryFunctions.GetValue(Name + "DirectionalRowNumber"));
                // Only the directional numbers are raised to a minimum of 1, e.g. a stored 0 or -1
                // becomes 1.
                if (DirectionalRowNumber < 1) DirectionalRowNumber = 1;
                DirectionalTubeNumber = Convert.ToInt32(RegistryFunctions.GetValue(Name + "DirectionalTubeNumber"));
                if (DirectionalTubeNumber < 1) DirectionalTubeNumber = 1;
            }
            catch { }
        }

        public bool RowsAreVertical
        {
            get { return rdoRowDir.SelectedIndex == 1; }
            set { rdoRowDir.SelectedIndex = value ? 1 : 0; }
        }

        /// <summary>
        /// Also runs when Load changes the direction index. Only captions swap; item values stay,
        /// so with vertical rows rdoRows index 1 reads "Right to Left" while RowsBottomToTop still
        /// returns true.
        /// </summary>
        private void rdoRowDir_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdoRowDir.SelectedIndex == 0)
                {
                    rdoRows.Properties.Items[0].Description = "Top to Bottom";
                    rdoRows.Properties.Items[1].Description = "Bottom to Top";
                    rdoTubes.Properties.Items[0].Description = "Left to Right";
                    rdoTubes.Properties.Items[1].Description = "Right to Left";
                }
                else
                {
                    rdoTubes.Properties.Items[0].Description = "Top to Bottom";
                    rdoTubes.Properties.Items[1].Description = "Bottom to Top";
                    rdoRows.Properties.Items[0].Description = "Left to Right";
                    rdoRows.Properties.Items[1].Description = "Right to Left";
                }
            }
            catch { }
        }
    }
}
