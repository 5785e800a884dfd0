/*
 * Lets a user pick a tube layout and reports it back as numbers. The six radio buttons in
 * groupControl2 are mutually exclusive, and whichever one is checked decides what Pitch and
 * Pattern return. The Pattern setter first calls EditMode to enable either the angled or the
 * rectangular options and refill the angle combo, then checks the matching radio button and
 * selects a combo index. SIUnits relabels the inch-tagged labels and rewrites the three
 * inch-tagged text boxes when the unit system changes. TubeOD, which the standard patterns use, is
 * left as given. The getters parse text with the current culture and return a fixed fallback
 * instead of throwing, and OK or Cancel raise ClickedOK or ClickedCancel so the host can read the
 * results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

#region DevExpress Namespaces
using DevExpress.XtraEditors;
#endregion

namespace TubeProUI.SDS.Grid.Forms
{
    /// <summary>
    /// User control for choosing a tube layout: one of four standard angle patterns, a pitch with a
    /// pattern angle, or separate horizontal and vertical centre distances.
    /// </summary>
    public class MelremexPitchAndPattern : System.Windows.Forms.UserControl
    {
        private System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
        /// <summary>
        /// Read only by the Pitch getter when one of the four standard options is checked. The
        /// SIUnits setter never rescales it, so Pitch returns 1.25 times it in whatever unit it was
        /// assigned.
        /// </summary>
        public double TubeOD = 0.75;
        public MelremexPitchAndPattern()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Copies the current culture's decimal separator so the formatter matches what the
            // user types, but this provider is never passed to the Convert calls below.
            this.provider.NumberDecimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }

        bool cancelEvents;

        bool _SIUnits;
        /// <summary>
        /// Setting a new value rewrites the text boxes in place. Values loaded before the switch
        /// are therefore converted, and values loaded after it are taken as already being in the
        /// new unit.
        /// </summary>
        public bool SIUnits
        {
            get { return _SIUnits; }
            set
            {
                // Conversion runs only on a real change of units, so setting SIUnits twice to the
                // same value leaves the numbers alone while the unit labels are still refreshed.
                bool ShouldConvert = false;

                // Only convert if changed.
                if (value != _SIUnits)
                {
                    ShouldConvert = true;
                }
                // The field is stored before the loop because both the label branch and the
                // conversion branch below read _SIUnits, not value.
                _SIUnits = value;

                //update all fields tagged with inch units.
                foreach (Control c in groupControl2.Controls)
                {
                    if (c is System.Windows.Forms.Label)
                    {
                        if ((c.Tag != null))
                        {
                            if (c.Tag.ToString() == "in")
                            {
                                // Only labels tagged "in" are relabelled; every other label keeps
                                // its text in both unit systems.
                                c.Text = _SIUnits == false ? "in." : "mm";
                            }
                        }
                    }
                    else if (c is DevExpress.XtraEditors.TextEdit)
                    {
                        // In the designer code, the TextEdits tagged "in" are exactly tPitch,
                        // tHorz and tVert, so these three boxes are the only values converted.
                        if (ShouldConvert)
                        {
                            if ((c.Tag != null))
                            {
                                if (c.Tag.ToString() == "in")
                                {
                                    if (_SIUnits == true)
                                    {
                                        // Inches to millimetres, kept to two decimals: 1.5 in
                                        // becomes 38.10 mm.
                                        c.Text = (RENREDOR.Classes.Objects.Static.HelperFunctions.sdbl(c.Text) * 25.4).ToString("0.00");
                                    }
                                    else
                                    {
                                        // Millimetres back to inches with four decimals, so 38.10
                                        // mm returns to 1.5000 in and a round trip loses little
                                        // precision.
                                        c.Text = (RENREDOR.Classes.Objects.Static.HelperFunctions.sdbl(c.Text) / 25.4).ToString("0.0000");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool SpecifyByPitch
        {
            // True whenever the distance option is off, so with neither pitch nor distance checked
            // this still reports pitch mode.
            get { return !this.optDist.Checked; }
            set
            {
                // All six radio buttons share groupControl2, so checking one clears the others.
                // Setting this to true therefore also clears any checked standard angle option,
                // which changes what Pitch and Pattern return next.
                this.optPitch.Checked = value;
                this.optDist.Checked = !value;
            }
        }

        /// <summary>
        ///  Enables the pitch or distance inputs depending on the selected option.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optPitch_CheckedChanged(object sender, System.EventArgs e)
        {
            this.tVert.Enabled = optDist.Checked;
            this.tHorz.Enabled = optDist.Checked;
            this.tPitch.Enabled = optPitch.Checked;
            this.cmbPitch.Enabled = optPitch.Checked;
        }

        /// <summary>
        /// Defines what the actual pitch is after hitting OK
        /// </summary>
        public double Pitch
        {
            get
            {
                try
                {
                    // Any standard angle pattern ignores the typed pitch and uses 1.25 x TubeOD:
                    // 0.75 gives 0.9375. This value does not follow the SIUnits setting.
                    if ((this.opt30.Checked | this.opt45.Checked | this.opt60.Checked | this.opt90.Checked))
                    {
                        return (TubeOD * 1.25);
                    }
                    else if (this.optDist.Checked)
                    {
                        // In distance mode the horizontal distance stands in as the pitch; the
                        // vertical one is read through VertDist.
                        return Convert.ToDouble(tHorz.Text);
                    }
                    else
                    {
                        return Convert.ToDouble(tPitch.Text);
                    }
                }
                catch
                {
                    // Unparseable text yields 0 rather than an exception, so callers must treat 0
                    // as no valid pitch.
                    return 0;
                }
            }
            set
            {
                // Writes only the pitch box. While a standard option is checked, the getter still
                // returns 1.25 x TubeOD, so an assigned value is read back only in pitch mode.
                this.tPitch.Text = value.ToString();
            }
        }

        /// <summary>
        /// Parses tVert with the current culture, and an empty or non-numeric box gives 0. Unlike
        /// Pitch, it reads the box whichever option is checked.
        /// </summary>
        public double VertDist
        {
            get
            {
                try
                {
                    return Convert.ToDouble(tVert.Text);
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                this.tVert.Text = value.ToString();
            }
        }

        /// <summary>
        /// Parses the same way as VertDist. When optDist is checked, Pitch returns this same value.
        /// </summary>
        public double HorzDist
        {
            get
            {
                try
                {
                    return Convert.ToDouble(tHorz.Text);
                }
                catch
                {
                    return 0;
                }
            }
            set { tHorz.Text = value.ToString(); }
        }

        /// <summary>
        /// Defines what the actual pattern is after hitting OK
        /// </summary>
        public int Pattern
        {
            get
            {
                try
                {
                    // Only one radio button in the group can be checked at a time, so the order of
                    // these tests does not change the result.
                    if (this.opt30.Checked)
                    {
                        return 30;
                    }
                    else if (this.opt45.Checked)
                    {
                        return 45;
                    }
                    else if (this.opt60.Checked)
                    {
                        return 60;
                    }
                    else if (this.opt90.Checked)
                    {
                        return 90;
                    }
                    else if (this.optDist.Checked)
                    {
                        // 1002 marks centre-distance mode, not an angle; the Pattern setter
                        // accepts the same code.
                        return 1002;
                    }
                    else
                    {
                        // With no standard option and no distance mode, the angle comes from the
                        // combo text; a missing selection falls through to the catch and gives 30.
                        return Convert.ToInt32(cmbPitch.SelectedItem);
                    }
                }
                catch
                {
                    // Convert.ToInt32 turns a null object into 0 without throwing. An empty combo
                    // selection therefore returns 0, and this fallback of 30 is reached only for
                    // an item that is not integer text.
                    return 30;
                }
            }
            set
            {
                // Values other than 30, 45, 60, 90 and 1002 are ignored and leave the current
                // selection unchanged.
                switch (value)
                {
                    case 30:
                        EditMode(false);
                        this.opt30.Checked = true;
                        // EditMode has just refilled the combo, so index 0 here is "30" and index
                        // 2 is "60".
                        cmbPitch.SelectedIndex = 0;
                        break;
                    case 45:
                        EditMode(false);
                        this.opt45.Checked = true;
                        cmbPitch.SelectedIndex = 1;
                        break;
                    case 60:
                        EditMode(false);
                        this.opt60.Checked = true;
                        cmbPitch.SelectedIndex = 2;
                        break;
                    case 90:
                        EditMode(true);
                        this.opt90.Checked = true;
                        // In rectangular mode the combo holds only "90", so index 0 is the sole
                        // valid choice.
                        cmbPitch.SelectedIndex = 0;
                        break;
                    case 1002:
                        EditMode(true);
                        optDist.Checked = true;
                        // After EditMode the combo holds only "90", and selecting it means a later
                        // switch to optPitch still has an item, which btnOK requires.
                        cmbPitch.SelectedIndex = 0;
                        break;
                }
            }
        }

        /// <summary>
        /// Switches between angled patterns (30, 45, 60) and rectangular layouts (90 or centre
        /// distances), and rebuilds the combo so it offers only angles valid for that mode. The
        /// previous combo selection is cleared.
        /// </summary>
        public void EditMode(bool rectMode)
        {
            opt30.Enabled = !rectMode;
            opt60.Enabled = !rectMode;
            opt45.Enabled = !rectMode;
            opt90.Enabled = rectMode;
            optDist.Enabled = rectMode;
            // Only tHorz and tVert follow the mode. optPitch, tPitch and cmbPitch are not touched,
            // so pitch entry stays available in both modes, limited to the angles loaded below.
            tHorz.Enabled = rectMode;
            tVert.Enabled = rectMode;
            // Each Pattern setter branch selects an index right after calling this. Any other
            // caller leaves the combo with no selection, which btnOK rejects while pitch mode is
            // checked.
            cmbPitch.Items.Clear();
            if (rectMode)
            {
                cmbPitch.Items.Add("90");
            }
            else
            {
                cmbPitch.Items.Add("30");
                cmbPitch.Items.Add("45");
                cmbPitch.Items.Add("60");
            }
        }

        /// <summary>
        /// Handles click action on OK button:
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {            
            // Only pitch mode is validated. With a standard option or distance mode checked,
            // ClickedOK is raised whatever the text boxes hold, so a non-numeric distance reaches
            // the host as 0 through HorzDist or VertDist.
            try
            {
                // Blocks OK while pitch mode is active and no pattern angle is selected.
                if ((this.optPitch.Checked == true & this.cmbPitch.SelectedItem == null))
                {
                    // The designer list starts with no selection, so this warning also appears
                    // when a user checks pitch mode and presses OK without opening the combo.
                    MessageBox.Show("Please specify a 'Tube Pattern'.", "'Tube Pattern' Missing!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    this.cmbPitch.Focus();
                }
                else
                {
                    // Invoke with no subscriber throws; the empty catch then swallows it, so OK
                    // does nothing.
                    ClickedOK.Invoke(this, System.EventArgs.Empty);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles action on Cancel button:
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Unlike OK, this has no catch, so a missing ClickedCancel subscriber raises an
            // exception.
            ClickedCancel.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Raised with this control as the sender once the pitch-mode check passes, or at once when
        /// any other option is checked.
        /// </summary>
        public event EventHandler ClickedOK;

        /// <summary>
        /// Raised by btnCancel with no validation and no change to the inputs.
        /// </summary>
        public event EventHandler ClickedCancel;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The child controls themselves are disposed by base.Dispose through the Controls
            // collection. The components container is only for non-visual components.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.label15 = new System.Windows.Forms.Label();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.opt90 = new System.Windows.Forms.RadioButton();
            this.opt45 = new System.Windows.Forms.RadioButton();
            this.opt60 = new System.Windows.Forms.RadioButton();
            this.opt30 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.optPitch = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.optDist = new System.Windows.Forms.RadioButton();
            this.label14 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbPitch = new System.Windows.Forms.ComboBox();
            this.tVert = new DevExpress.XtraEditors.TextEdit();
            this.tHorz = new DevExpress.XtraEditors.TextEdit();
            this.tPitch = new DevExpress.XtraEditors.TextEdit();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tVert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tHorz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPitch.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.label15);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Controls.Add(this.opt90);
            this.groupControl2.Controls.Add(this.opt45);
            this.groupControl2.Controls.Add(this.opt60);
            this.groupControl2.Controls.Add(this.opt30);
            this.groupControl2.Controls.Add(this.label1);
            this.groupControl2.Controls.Add(this.label2);
            this.groupControl2.Controls.Add(this.optPitch);
            this.groupControl2.Controls.Add(this.label12);
            this.groupControl2.Controls.Add(this.optDist);
            this.groupControl2.Controls.Add(this.label14);
            this.groupControl2.Controls.Add(this.label3);
            this.groupControl2.Controls.Add(this.label13);
            this.groupControl2.Controls.Add(this.label4);
            this.groupControl2.Controls.Add(this.cmbPitch);
            this.groupControl2.Controls.Add(this.tVert);
            this.groupControl2.Controls.Add(this.tHorz);
            this.groupControl2.Controls.Add(this.tPitch);
            this.groupControl2.Location = new System.Drawing.Point(3, 3);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(357, 308);
            this.groupControl2.TabIndex = 23;
            this.groupControl2.Text = "Geometry";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(43, 171);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(282, 13);
            this.label15.TabIndex = 40;
            this.label15.Text = "Center-to-center distance of 1.25 x tube outer diameter.\r\n";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(16, 24);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(138, 13);
            this.labelControl1.TabIndex = 39;
            this.labelControl1.Text = "Standard Tube Patterns:";
            
            // 
            // opt90
            // 
            this.opt90.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.opt90.Image = global::TubeProUI.Properties.Resources._90degb1;
            this.opt90.Location = new System.Drawing.Point(265, 43);
            this.opt90.Name = "opt90";
            this.opt90.Size = new System.Drawing.Size(70, 115);
            this.opt90.TabIndex = 38;
            this.opt90.UseVisualStyleBackColor = true;
            // 
            // opt45
            // 
            this.opt45.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.opt45.Image = global::TubeProUI.Properties.Resources._45degb1;
            this.opt45.Location = new System.Drawing.Point(187, 43);
            this.opt45.Name = "opt45";
            this.opt45.Size = new System.Drawing.Size(70, 115);
            this.opt45.TabIndex = 37;
            this.opt45.UseVisualStyleBackColor = true;
            // 
            // opt60
            // 
            this.opt60.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.opt60.Image = global::TubeProUI.Properties.Resources._60degb1;
            this.opt60.Location = new System.Drawing.Point(104, 43);
            this.opt60.Name = "opt60";
            this.opt60.Size = new System.Drawing.Size(70, 115);
            this.opt60.TabIndex = 36;
            this.opt60.UseVisualStyleBackColor = true;
            // 
            // opt30
            // 
            this.opt30.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.opt30.Checked = true;
            this.opt30.Image = global::TubeProUI.Properties.Resources._30degb1;
            this.opt30.Location = new System.Drawing.Point(16, 43);
            this.opt30.Name = "opt30";
            this.opt30.Size = new System.Drawing.Size(70, 115);
            this.opt30.TabIndex = 35;
            this.opt30.TabStop = true;
            this.opt30.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(39, 274);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Horizontal:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(185, 274);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Vertical:";
            // 
            // optPitch
            // 
            this.optPitch.AutoSize = true;
            this.optPitch.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.optPitch.Location = new System.Drawing.Point(16, 199);
            this.optPitch.Name = "optPitch";
            this.optPitch.Size = new System.Drawing.Size(167, 17);
            this.optPitch.TabIndex = 10;
            this.optPitch.Text = "Specify Pitch and Pattern";
            this.optPitch.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(157, 225);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(19, 13);
            this.label12.TabIndex = 21;
            this.label12.Tag = "in";
            this.label12.Text = "in.";
            // 
            // optDist
            // 
            this.optDist.AutoSize = true;
            this.optDist.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.optDist.Location = new System.Drawing.Point(16, 248);
            this.optDist.Name = "optDist";
            this.optDist.Size = new System.Drawing.Size(165, 17);
            this.optDist.TabIndex = 13;
            this.optDist.Text = "Specify Center Distances";
            this.optDist.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(306, 274);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(19, 13);
            this.label14.TabIndex = 23;
            this.label14.Tag = "in";
            this.label14.Text = "in.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(39, 225);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Pitch:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(157, 274);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(19, 13);
            this.label13.TabIndex = 22;
            this.label13.Tag = "in";
            this.label13.Text = "in.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(185, 225);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Pattern:";
            // 
            // cmbPitch
            // 
            this.cmbPitch.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPitch.FormattingEnabled = true;
            this.cmbPitch.Items.AddRange(new object[] {
            "30",
            "45",
            "60",
            "90"});
            this.cmbPitch.Location = new System.Drawing.Point(256, 222);
            this.cmbPitch.Name = "cmbPitch";
            this.cmbPitch.Size = new System.Drawing.Size(69, 21);
            this.cmbPitch.TabIndex = 12;
            // 
            // tVert
            // 
            this.tVert.EditValue = "1.5";
            this.tVert.Location = new System.Drawing.Point(256, 271);
            this.tVert.Name = "tVert";
            this.tVert.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tVert.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tVert.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.tVert.Properties.MaskSettings.Set("mask", "####0.0###");
            this.tVert.Size = new System.Drawing.Size(50, 20);
            this.tVert.TabIndex = 15;
            this.tVert.Tag = "in";
            // 
            // tHorz
            // 
            this.tHorz.EditValue = "1.5";
            this.tHorz.Location = new System.Drawing.Point(104, 271);
            this.tHorz.Name = "tHorz";
            this.tHorz.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tHorz.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tHorz.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.tHorz.Properties.MaskSettings.Set("mask", "####0.0###");
            this.tHorz.Size = new System.Drawing.Size(51, 20);
            this.tHorz.TabIndex = 14;
            this.tHorz.Tag = "in";
            // 
            // tPitch
            // 
            this.tPitch.EditValue = "1.5";
            this.tPitch.Location = new System.Drawing.Point(105, 222);
            this.tPitch.Name = "tPitch";
            this.tPitch.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.tPitch.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.tPitch.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.tPitch.Properties.MaskSettings.Set("mask", "####0.0###");
            this.tPitch.Size = new System.Drawing.Size(50, 20);
            this.tPitch.TabIndex = 11;
            this.tPitch.Tag = "in";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(285, 317);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 26;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(204, 317);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 25;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // MelremexPitchAndPattern
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupControl2);
            this.Name = "MelremexPitchAndPattern";
            this.Size = new System.Drawing.Size(365, 345);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tVert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tHorz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tPitch.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// SIUnits scans only the direct children of this group, so a tagged control moved into
        /// another container would no longer be relabelled or converted.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private System.Windows.Forms.Label label15;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// These six radio buttons sit directly in groupControl2 and form a single exclusive group,
        /// with opt30 checked at start-up.
        /// </summary>
        private System.Windows.Forms.RadioButton opt90;
        private System.Windows.Forms.RadioButton opt45;
        private System.Windows.Forms.RadioButton opt60;
        private System.Windows.Forms.RadioButton opt30;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton optPitch;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RadioButton optDist;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Holds the pattern angle as text, not the pitch. Its designer items are replaced whenever
        /// EditMode runs.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbPitch;
        /// <summary>
        /// These three boxes use a numeric mask and start at 1.5, which is read as inches while
        /// SIUnits is false.
        /// </summary>
        private TextEdit tVert;
        private TextEdit tHorz;
        private TextEdit tPitch;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
    }
}
