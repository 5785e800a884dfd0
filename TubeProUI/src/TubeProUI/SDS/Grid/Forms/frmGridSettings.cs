/*
 * Dialog that gathers tube outer diameter, wall thickness and a tube grid layout, given either as
 * one of four angle patterns, as a pitch with a pattern picked from a combo, or as explicit
 * horizontal and vertical centre distances. Callers set the public properties, may call EditMode
 * or InitPatternUI to limit the choices, show the form, and read the values back after OK. All six
 * option CheckEdits share radio group 0 and the handler opt30_CheckedChanged, which syncs the
 * combo, recomputes pitch and horizontal distance through updatePitchValue and getColStep, and
 * enables the matching edits. Numeric getters parse the text fields on each read.
 */
using System;
using System.Threading;
using RENREDOR.Classes.Objects.Static;

namespace TubeProUI.SDS.Grid.Forms
{
	/// <summary>
	/// Pattern codes used across the form are 30, 45, 60 and 90 for the angle patterns and 1002 for
	/// explicit distances; getColStep and the row helpers also accept 1001.
	/// </summary>
	public class frmGridSettings : DevExpress.XtraEditors.XtraForm
	{
		#region Internal Variables
		private bool cancelEvents = false;
		/// <summary>
		/// Current unit flag, which picks "mm" or "in." for tagged labels and the decimal count in
		/// updatePitchValue. Load overwrites it from the project layout, so a value set through
		/// SIUnits before the form is shown is replaced at that point.
		/// </summary>
		private bool _SIUnits = false;
		private System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
		#endregion

		#region Designer Variables
		/// <summary>
		/// Container for designer components, released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cmbPitch;
		private DevExpress.XtraEditors.TextEdit tVert;
		private DevExpress.XtraEditors.TextEdit tHorz;
		private DevExpress.XtraEditors.TextEdit tPitch;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private DevExpress.XtraEditors.TextEdit txtThk;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.TextEdit txtOD;
		private DevExpress.XtraEditors.CheckEdit optDist;
		private DevExpress.XtraEditors.CheckEdit optPitch;
		private DevExpress.XtraEditors.CheckEdit opt90;
		private DevExpress.XtraEditors.CheckEdit opt45;
		private DevExpress.XtraEditors.CheckEdit opt60;
		private DevExpress.XtraEditors.PictureEdit pic90;
		private DevExpress.XtraEditors.PictureEdit pic45;
		private DevExpress.XtraEditors.PictureEdit pic60;
		private DevExpress.XtraEditors.PictureEdit pic30;
		private DevExpress.XtraEditors.CheckEdit opt30;
		#endregion

		#region Lifecycle Functions

		public frmGridSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// Only the decimal separator is copied from the current culture. The provider keeps
			// the invariant defaults for everything else.
			this.provider.NumberDecimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

		}

		protected override void Dispose(bool disposing)
		{
			// Designer-owned components are released only on explicit disposal, not from a
			// finalizer.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void frmGridSettings_Load(object sender, System.EventArgs e)
		{
			// Any exception while reading the layout or relabelling is swallowed, so the form
			// still opens with its designer labels.
			try
			{
				// The unit flag comes from the project layout, not from the SIUnits setter, so no
				// value conversion happens on load. Only the "in"-tagged unit labels are
				// relabelled.
				this._SIUnits = (Globals.Project.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI);

				// Loop through all the Labels and set them to display the correct units...
				foreach (System.Windows.Forms.Control C in this.groupControl2.Controls)
				{
					if (C is System.Windows.Forms.Label)
					{
						if (C.Tag != null && C.Tag.ToString() == "in")
						{
							C.Text = (this._SIUnits ? "mm" : "in.");
						}
					}
				}

				// The same relabelling runs for the Tube Dimensions group, whose OD and thickness
				// unit labels carry the tag.
				foreach (System.Windows.Forms.Control C in this.groupControl1.Controls)
				{
					if (C is System.Windows.Forms.Label)
					{
						if (C.Tag != null && C.Tag.ToString() == "in")
						{
							C.Text = (this._SIUnits ? "mm" : "in.");
						}
					}
				}
			}
			catch (Exception){ }
		}

		#endregion

		#region External Properties -- Manual

		/// <summary>
		/// Setting this relabels the tagged labels. When the flag changes, it also rescales every
		/// "in"-tagged TextEdit by 25.4: OD, thickness, pitch, horizontal and vertical.
		/// </summary>
		public bool SIUnits
		{
			get
			{
				return this._SIUnits;
			}
			set
			{
				bool ConversionNeeded = false;

				if (value != this._SIUnits){ConversionNeeded = true;}

				this._SIUnits = value;

				// Both groups are walked so the dimension fields and the geometry fields convert
				// together.
				foreach (DevExpress.XtraEditors.GroupControl G in new DevExpress.XtraEditors.GroupControl[] { this.groupControl2, this.groupControl1 })
				foreach (System.Windows.Forms.Control C in G.Controls)
				{
					if (C is System.Windows.Forms.Label)
					{
						if (C.Tag != null && C.Tag.ToString() == "in")
						{
							C.Text = (this._SIUnits ? "mm" : "in.");
						}
					}
					else if (C is DevExpress.XtraEditors.TextEdit)
					{
                        // Only values tagged "in" are scaled, and only when the unit set actually
                        // flips. Setting the same unit twice must not convert the numbers a second
                        // time. For example, 1.5 in becomes 38.10 mm and converts back to 1.5000
                        // in.
                        if (ConversionNeeded && C.Tag != null && C.Tag.ToString() == "in")
                        {
                            if (this._SIUnits)
                            {
                                // Millimetres keep two decimals and inches keep four. This matches
                                // the precision used by the TubeOD, WallThickness and Pitch
                                // setters.
                                C.Text = (HelperFunctions.sdbl(C.Text) * 25.4).ToString("0.00");
                            }
                            else
                            {
                                C.Text = (HelperFunctions.sdbl(C.Text) / 25.4).ToString("0.0000");
                            }
                        }
					}
				}
			}
		}

		/// <summary>
		/// Getter and setter touch only optPitch and optDist. Because these share radio group 0
		/// with the angle options, checking either one clears any checked angle option.
		/// </summary>
		public bool SpecifyByPitch
		{
			get
			{
				// This reads optDist, not optPitch. Any state other than "distances" counts as
				// pitch mode.
				return (!this.optDist.Checked);
			}
			set
			{
				this.optPitch.Checked = value;
				this.optDist.Checked = !value;
			}
		}

		public double Pitch
		{
			get
			{
				// A blank or unparsable field yields 0 rather than an exception. The same rule
				// applies to every numeric getter on this form.
				double tmpRtnVal = 0;
				try
				{
					// The angle options take priority over optDist and optPitch. While opt30 to
					// opt90 is checked, the pitch always follows the OD and anything typed in
					// tPitch is ignored.
					if (opt30.Checked || opt45.Checked || opt60.Checked || opt90.Checked)
					{
						// Example: an OD of 0.75 gives 0.9375. TubeOD is parsed again from txtOD
						// on each call.
						tmpRtnVal = this.TubeOD*1.25;
					}
					else if (optDist.Checked)
					{
						// In distance mode the pitch is the horizontal distance, so Pitch and
						// HorzDist return the same value.
						tmpRtnVal = Convert.ToDouble(this.tHorz.Text);
					}
					else
					{
						tmpRtnVal = Convert.ToDouble(this.tPitch.Text);
					}
				}
				catch{}

				return tmpRtnVal;
			}
			// The decimal count follows the project unit set, not _SIUnits. For example, 1.2
			// becomes "1.20" in SI and "1.2000" otherwise.
			set
			{
				if (Globals.Project.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI)
				{
					tPitch.Text = HelperFunctions.sdbl(value.ToString()).ToString("0.00");
				}
				else
				{
					tPitch.Text = HelperFunctions.sdbl(value.ToString()).ToString("0.0000");
				}
			}
		}

		public double VertDist
		{
			get
			{
				double tmpRtnVal = 0;
				try
				{
					tmpRtnVal = Convert.ToDouble(this.tVert.Text);
				}
				catch{}

				return tmpRtnVal;
			}
			set
			{
				// Unlike the Pitch setter, no rounding or fixed decimals are applied here or in
				// HorzDist.
				this.tVert.Text = value.ToString();
			}
		}

		public double HorzDist
		{
			get
			{
				double tmpRtnVal = 0;
				try
				{
					tmpRtnVal = Convert.ToDouble(this.tHorz.Text);
				}
				catch{}

				return tmpRtnVal;
			}
			set
			{
				this.tHorz.Text = value.ToString();
			}
		}

		/// <summary>
		/// Pattern is derived from the checked option rather than stored. An angle option wins,
		/// then optDist gives 1002, and otherwise the combo's selected item is converted.
		/// </summary>
		public int Pattern
		{
			get
			{
				int tmpRtnVal = 0;
				// A combo item that is not a whole number falls back to 30 through the catch. A
				// null item converts to 0 under Convert.ToInt32.
				try
				{
					if (opt30.Checked){tmpRtnVal = 30;}
					else if (opt45.Checked){tmpRtnVal = 45;}
					else if (opt60.Checked){tmpRtnVal = 60;}
					else if (opt90.Checked){tmpRtnVal = 90;}
					else if (optDist.Checked){tmpRtnVal = 1002;}
					else {tmpRtnVal = Convert.ToInt32(this.cmbPitch.SelectedItem);}
				}
				catch{tmpRtnVal = 30;};
                return tmpRtnVal;
			}
			// An unknown value checks no option, yet optPitch is still checked below because the
			// value is not 1002.
			set
			{
				switch (value)
				{
					// The combo index follows the item order 30, 45, 60, 90 loaded by the
					// designer. After EditMode has replaced the items, these indexes no longer
					// match that order.
					case 30:
						opt30.Checked = true;
						cmbPitch.SelectedIndex = 0;
						break;
					case 45:
						opt45.Checked = true;
						cmbPitch.SelectedIndex = 1;
						break;
					case 60:
						opt60.Checked = true;
						cmbPitch.SelectedIndex = 2;
						break;
					case 90:
						opt90.Checked = true;
                        // In rectangular edit mode the combo holds only "90", so index 3 would be
                        // out of range. Index 0 is used instead.
                        if (cmbPitch.Items.Count > 1)
                        {
                            cmbPitch.SelectedIndex = 3;
                        }
                        else
                        {
                            cmbPitch.SelectedIndex = 0;
                        }
						break;
					case 1002:
						optDist.Checked = true;
						break;
				}

				// Set the controls accordingly...
				if (value != 1002)
				{
					// Checking optPitch after an angle option leaves only optPitch checked in
					// radio group 0. The getter then reads the pattern back from the combo index
					// set above; for example, 45 selects index 1, which reads back as 45.
					optPitch.Checked = true;
				}

				tVert.Enabled = optDist.Checked;
				tHorz.Enabled = optDist.Checked;
				tPitch.Enabled = optPitch.Checked;
				cmbPitch.Enabled = optPitch.Checked;
			}
		}

		/// <summary>
		/// A rectangular layout enables only the 90° option and explicit distances. Otherwise only
		/// the 30°, 45° and 60° options are available.
		/// </summary>
		public void EditMode(bool rectMode)
		{
			// 30, 45 & 60 are disabled in 90-Deg tube mode.
			opt30.Enabled = !rectMode;
			opt60.Enabled = !rectMode;
			opt45.Enabled = !rectMode;
			opt90.Enabled = rectMode;

			pic30.Enabled = !rectMode;
			pic60.Enabled = !rectMode;
			pic45.Enabled = !rectMode;
			pic90.Enabled = rectMode;

			// Only the rect layout enables the distance option and its edits. The enabled state of
			// tPitch is left as it was.
			optDist.Enabled = rectMode;
			tHorz.Enabled = rectMode;
			tVert.Enabled = rectMode;

			// Refilling the combo makes any earlier SelectedIndex stale. In non-rect mode no item
			// ends up selected, so btnOK blocks until a pattern is chosen.
			cmbPitch.Items.Clear();
			if (rectMode)
			{
				cmbPitch.Items.Add("90");
				cmbPitch.SelectedIndex = 0;
			}
			else
			{
				cmbPitch.Items.Add("30");
				cmbPitch.Items.Add("45");
				cmbPitch.Items.Add("60");
			}
		}

		#endregion

		#region Tube Dimensions

		/// <summary>
		/// Changing the OD here or by typing does not refresh tPitch or tHorz. Those fields update
		/// only when the shared option handler runs.
		/// </summary>
		public double TubeOD
		{
			get
			{
				double tmpRtnVal = 0;
				try
				{
					tmpRtnVal = System.Convert.ToDouble(txtOD.Text);
				}
				catch{}

				return tmpRtnVal;
			}
			set
			{
				if (Globals.Project.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI)
				{
					txtOD.Text = HelperFunctions.sdbl(value.ToString()).ToString("0.00");
				}
				else
				{
					txtOD.Text = HelperFunctions.sdbl(value.ToString()).ToString("0.0000");
				}
			}
		}

		/// <summary>
		/// Read and written like TubeOD. No other value on the form is derived from it.
		/// </summary>
		public double WallThickness
		{
			get
			{
				double tmpRtnVal = 0;
				try
				{
					tmpRtnVal = Convert.ToDouble(this.txtThk.Text);
				}
				catch{}

				return tmpRtnVal;
			}
			set
			{
				if (Globals.Project.Layout.UnitSet == RENREDOR.TubePro.Classes.TubeLayout.UnitSetEnum.SI)
				{
					txtThk.Text = HelperFunctions.sdbl(value.ToString()).ToString("0.00");
				}
				else
				{
					txtThk.Text = HelperFunctions.sdbl(value.ToString()).ToString("0.0000");
				}
			}
		}
		#endregion

		/// <summary>
		/// Setting DialogResult closes a modally shown form. On the refusal path the form stays
		/// open with focus on the combo.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				// OK is refused in pitch mode while the combo has no selection. This can happen
				// after EditMode(false) clears the items.
				if (this.optPitch.Checked && this.cmbPitch.SelectedItem == null)
				{
					System.Windows.Forms.MessageBox.Show("Please specify a 'Tube Pattern'.", "'Tube Pattern' Missing!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
					this.cmbPitch.Focus();
				}
				else
				{
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
				}
			}
			catch{}
		}


		/// <summary>
		/// Cancel returns without checking any field.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// This only acts when limitUI is true. It calls EditMode first because that call rebuilds
		/// the combo items the indexes below rely on.
		/// </summary>
		internal void InitPatternUI(bool limitUI)
		{
			// With limitUI false the form keeps whatever options and combo items the caller set.
			if (limitUI)
			{
				// Pattern is read before EditMode empties the combo, because in pitch mode it
				// comes from the combo's selected item.
				switch (this.Pattern)
				{
					case 30:
						// 30deg triangle...
						EditMode(false);
						// Checking optPitch clears the angle option in radio group 0. If its state
						// changes, it runs the shared handler, which rewrites tPitch from the OD.
						optPitch.Checked = true;
						// After EditMode(false) the items are 30, 45 and 60, so indexes 0 to 2
						// match the pattern.
						cmbPitch.SelectedIndex = 0;
						break;
					case 45:
						EditMode(false);
						optPitch.Checked = true;
						cmbPitch.SelectedIndex = 1;
						break;
					case 60:
						EditMode(false);
						// 60deg triangle...
						optPitch.Checked = true;
						cmbPitch.SelectedIndex = 2;
						break;
					case 90:
						EditMode(true);
						optPitch.Checked = true;
						cmbPitch.SelectedIndex = 0;
						break;
					case 1002:
						// Distance-based...
						EditMode(true);
						optDist.Checked = true;
						// In rect mode the combo holds a single "90" item, so only index 0 is
						// valid.
						cmbPitch.SelectedIndex = 0;
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// All six option CheckEdits share this handler. It keeps the combo, the derived pitch and
		/// the enabled state of the edits in step with whichever option is checked.
		/// </summary>
		private void opt30_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The first checked angle option picks the combo entry. With optPitch or optDist
				// checked, no angle option is checked and the combo is left alone.
				if (opt30.Checked)
				{
					cmbPitch.SelectedIndex = 0;
				}
				else if (opt60.Checked)
				{
					cmbPitch.SelectedIndex = 2;
				}
				else if (opt45.Checked)
				{
					cmbPitch.SelectedIndex = 1;
				}
				else if (opt90.Checked)
				{
                    if (cmbPitch.Items.Count > 1)
                    {
                        cmbPitch.SelectedIndex = 3;
                    }
                    else
                    {
                        cmbPitch.SelectedIndex = 0;
                    }
				}

				// With explicit distances the user's horizontal value must not be overwritten, so
				// no recomputation happens.
				if (!optDist.Checked)
				{
					updatePitchValue();
				}
				
				// Distance edits are enabled only with optDist, and the pitch edit and combo only
				// with optPitch. In an angle mode all four are disabled.
				tVert.Enabled = optDist.Checked;
				tHorz.Enabled = optDist.Checked;
				tPitch.Enabled = optPitch.Checked;
				cmbPitch.Enabled = optPitch.Checked;
			}
			catch{}
		}

		/// <summary>
		/// Fills tPitch with 1.25 times the OD and tHorz with the column step for the current
		/// pattern. For 30° and an OD of 0.75 in, tPitch is 0.9375 and tHorz is 2·cos 30°·0.9375 ≈
		/// 1.6238.
		/// </summary>
		private void updatePitchValue()
		{
			try
			{
				string formatStr = "0";

				// The decimal count here follows _SIUnits, whereas the property setters follow the
				// project unit set.
				if (this._SIUnits)
				{
					formatStr = "0.00";
				}
				else
				{
					formatStr = "0.0000";
				}

				this.tPitch.Text = (this.TubeOD * 1.25).ToString(formatStr);
				// Pattern must be read before Pitch here. In any of the four angle modes Pitch
				// returns TubeOD·1.25 and ignores the text just written to tPitch. For example, OD
				// 0.75 in gives a pitch of 0.9375.
				this.tHorz.Text = this.getColStep(this.Pattern, this.Pitch).ToString(formatStr);
			}
			catch{}
		}

		private void txtOD_EditValueChanged(object sender, System.EventArgs e)
		{
		}

		#region Shared Functions
		/// <summary>
		/// For 90 and the distance codes the column step is the pitch itself. For any other code it
		/// is 2·cos(angle)·pitch, so with a pitch of 1.0, 60° gives 1.0 and 30° gives 1.73205.
		/// </summary>
		private double getColStep(int tubePattern, double tubePitch)
		{
			if (tubePattern == 90)
			{
				return tubePitch;
			}
			else if (tubePattern == 1001 || tubePattern == 1002)
			{
				return tubePitch;
			}
			else
			{
				// The result is rounded to 5 decimals so repeated trigonometric results stay
				// stable in the text fields.
				return Math.Round(2 * Math.Cos(tubePattern * Math.PI / 180) * tubePitch, 5);
			}
		}
		/// <summary>
		/// Square (90) and distance (1002) layouts have no row offset.
		/// </summary>
		private double getRowOffset(int tubePattern, double tubePitch)
		{
			if (tubePattern == 90)
			{
				return 0;
			}
			else if (tubePattern == 1001)
			{
				// For 1001 the rows are shifted by half the pitch.
				return tubePitch / 2;
			}
			else if (tubePattern == 1002)
			{
				return 0;
			}
			else
			{
				// The row offset is half the column step. For example, 30° with a 1.0 pitch gives
				// 0.86603.
				return Math.Round(2 * Math.Cos(tubePattern * Math.PI / 180) * tubePitch / 2, 5);
			}
		}
		/// <summary>
		/// The square layout steps rows by the pitch, and the distance codes step them by the
		/// separate vertical distance.
		/// </summary>
		private double getRowStep(int tubePattern, double tubePitch, double vertPitch)
		{
			if (tubePattern == 90)
			{
				return tubePitch;
			}
			else if (tubePattern == 1001 || tubePattern == 1002)
			{
				return vertPitch;
			}
			else
			{
				// For example, 60° with a 1.0 pitch gives a row step of sin 60° ≈ 0.86603.
				return Math.Round(Math.Sin(tubePattern * Math.PI / 180) * tubePitch, 5);
			}
		}
		#endregion

		private void cmbPitch_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void pic30_Click(object sender, System.EventArgs e)
		{
			// Pattern codes 30, 45 and 60 give a triangular layout, so getColStep works it out
			// from the pitch. For example, a 45° pattern with a 1.0 pitch gives 2·cos(45°)·1.0 ≈
			// 1.41421.
			opt30.Checked = true;
		}

		/// <summary>
		/// Each picture click checks its option, which runs the shared option handler just like
		/// clicking the option itself.
		/// </summary>
		private void pic60_Click(object sender, System.EventArgs e)
		{
			opt60.Checked = true;
		}

		private void pic45_Click(object sender, System.EventArgs e)
		{
			opt45.Checked = true;
		}

		private void pic90_Click(object sender, System.EventArgs e)
		{
			opt90.Checked = true;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer defaults are opt30 checked, OD 0.75, thickness 0.0625, pitch and both distances
		/// 1.5, and a combo holding 30, 45, 60 and 90 with nothing selected. Every length field and
		/// each unit label is tagged "in" so that SIUnits and Load can find it.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.optDist = new DevExpress.XtraEditors.CheckEdit();
			this.optPitch = new DevExpress.XtraEditors.CheckEdit();
			this.opt90 = new DevExpress.XtraEditors.CheckEdit();
			this.opt45 = new DevExpress.XtraEditors.CheckEdit();
			this.opt60 = new DevExpress.XtraEditors.CheckEdit();
			this.pic90 = new DevExpress.XtraEditors.PictureEdit();
			this.pic45 = new DevExpress.XtraEditors.PictureEdit();
			this.pic60 = new DevExpress.XtraEditors.PictureEdit();
			this.pic30 = new DevExpress.XtraEditors.PictureEdit();
			this.opt30 = new DevExpress.XtraEditors.CheckEdit();
			this.label15 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cmbPitch = new System.Windows.Forms.ComboBox();
			this.tVert = new DevExpress.XtraEditors.TextEdit();
			this.tHorz = new DevExpress.XtraEditors.TextEdit();
			this.tPitch = new DevExpress.XtraEditors.TextEdit();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.txtThk = new DevExpress.XtraEditors.TextEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtOD = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optDist.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optPitch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opt90.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opt45.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opt60.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pic90.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pic45.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pic60.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pic30.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.opt30.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tVert.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tHorz.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tPitch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtThk.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOD.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(270, 372);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(189, 372);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 12;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.optDist);
			this.groupControl2.Controls.Add(this.optPitch);
			this.groupControl2.Controls.Add(this.opt90);
			this.groupControl2.Controls.Add(this.opt45);
			this.groupControl2.Controls.Add(this.opt60);
			this.groupControl2.Controls.Add(this.pic90);
			this.groupControl2.Controls.Add(this.pic45);
			this.groupControl2.Controls.Add(this.pic60);
			this.groupControl2.Controls.Add(this.pic30);
			this.groupControl2.Controls.Add(this.opt30);
			this.groupControl2.Controls.Add(this.label15);
			this.groupControl2.Controls.Add(this.label1);
			this.groupControl2.Controls.Add(this.label2);
			this.groupControl2.Controls.Add(this.label12);
			this.groupControl2.Controls.Add(this.label14);
			this.groupControl2.Controls.Add(this.label3);
			this.groupControl2.Controls.Add(this.label13);
			this.groupControl2.Controls.Add(this.label4);
			this.groupControl2.Controls.Add(this.cmbPitch);
			this.groupControl2.Controls.Add(this.tVert);
			this.groupControl2.Controls.Add(this.tHorz);
			this.groupControl2.Controls.Add(this.tPitch);
			this.groupControl2.Location = new System.Drawing.Point(3, 72);
			this.groupControl2.Name = "groupControl2";
			this.groupControl2.Padding = new System.Windows.Forms.Padding(5);
			this.groupControl2.Size = new System.Drawing.Size(342, 294);
			this.groupControl2.TabIndex = 22;
			this.groupControl2.Text = "Geometry";
			// 
			// optDist
			// 
			this.optDist.Location = new System.Drawing.Point(9, 239);
			this.optDist.Name = "optDist";
			this.optDist.Properties.Caption = "Specify Center Distances";
			this.optDist.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Custom;
			this.optDist.Properties.FullFocusRect = true;
			this.optDist.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.optDist.Properties.ImageOptions.ImageChecked = global::TubeProUI.Properties.Resources._30degb1;
			this.optDist.Properties.RadioGroupIndex = 0;
			this.optDist.Size = new System.Drawing.Size(158, 22);
			this.optDist.TabIndex = 60;
			this.optDist.TabStop = false;
			this.optDist.CheckedChanged += new System.EventHandler(this.opt30_CheckedChanged);
			// 
			// optPitch
			// 
			this.optPitch.Location = new System.Drawing.Point(9, 190);
			this.optPitch.Name = "optPitch";
			this.optPitch.Properties.Caption = "Specify Pitch and Pattern";
			this.optPitch.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Custom;
			this.optPitch.Properties.FullFocusRect = true;
			this.optPitch.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.optPitch.Properties.ImageOptions.ImageChecked = global::TubeProUI.Properties.Resources._30degb1;
			this.optPitch.Properties.RadioGroupIndex = 0;
			this.optPitch.Size = new System.Drawing.Size(158, 22);
			this.optPitch.TabIndex = 59;
			this.optPitch.TabStop = false;
			this.optPitch.CheckedChanged += new System.EventHandler(this.opt30_CheckedChanged);
			// 
			// opt90
			// 
			this.opt90.Location = new System.Drawing.Point(254, 135);
			this.opt90.Name = "opt90";
			this.opt90.Properties.Caption = "checkEdit4";
			this.opt90.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Custom;
			this.opt90.Properties.FullFocusRect = true;
			this.opt90.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.opt90.Properties.ImageOptions.ImageChecked = global::TubeProUI.Properties.Resources._30degb1;
			this.opt90.Properties.RadioGroupIndex = 0;
			this.opt90.Size = new System.Drawing.Size(75, 22);
			this.opt90.TabIndex = 58;
			this.opt90.TabStop = false;
			this.opt90.CheckedChanged += new System.EventHandler(this.opt30_CheckedChanged);
			// 
			// opt45
			// 
			this.opt45.Location = new System.Drawing.Point(173, 135);
			this.opt45.Name = "opt45";
			this.opt45.Properties.Caption = "checkEdit3";
			this.opt45.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Custom;
			this.opt45.Properties.FullFocusRect = true;
			this.opt45.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.opt45.Properties.ImageOptions.ImageChecked = global::TubeProUI.Properties.Resources._30degb1;
			this.opt45.Properties.RadioGroupIndex = 0;
			this.opt45.Size = new System.Drawing.Size(75, 22);
			this.opt45.TabIndex = 57;
			this.opt45.TabStop = false;
			this.opt45.CheckedChanged += new System.EventHandler(this.opt30_CheckedChanged);
			// 
			// opt60
			// 
			this.opt60.Location = new System.Drawing.Point(92, 135);
			this.opt60.Name = "opt60";
			this.opt60.Properties.Caption = "checkEdit2";
			this.opt60.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Custom;
			this.opt60.Properties.FullFocusRect = true;
			this.opt60.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.opt60.Properties.ImageOptions.ImageChecked = global::TubeProUI.Properties.Resources._30degb1;
			this.opt60.Properties.RadioGroupIndex = 0;
			this.opt60.Size = new System.Drawing.Size(75, 22);
			this.opt60.TabIndex = 56;
			this.opt60.TabStop = false;
			this.opt60.CheckedChanged += new System.EventHandler(this.opt30_CheckedChanged);
			// 
			// pic90
			// 
			this.pic90.EditValue = global::TubeProUI.Properties.Resources._90degb1;
			this.pic90.Location = new System.Drawing.Point(254, 33);
			this.pic90.Name = "pic90";
			this.pic90.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
			this.pic90.Size = new System.Drawing.Size(75, 96);
			this.pic90.TabIndex = 55;
			this.pic90.Click += new System.EventHandler(this.pic90_Click);
			// 
			// pic45
			// 
			this.pic45.EditValue = global::TubeProUI.Properties.Resources._45degb1;
			this.pic45.Location = new System.Drawing.Point(173, 33);
			this.pic45.Name = "pic45";
			this.pic45.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
			this.pic45.Size = new System.Drawing.Size(75, 96);
			this.pic45.TabIndex = 54;
			this.pic45.Click += new System.EventHandler(this.pic45_Click);
			// 
			// pic60
			// 
			this.pic60.EditValue = global::TubeProUI.Properties.Resources._60degb1;
			this.pic60.Location = new System.Drawing.Point(92, 33);
			this.pic60.Name = "pic60";
			this.pic60.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
			this.pic60.Size = new System.Drawing.Size(75, 96);
			this.pic60.TabIndex = 53;
			this.pic60.Click += new System.EventHandler(this.pic60_Click);
			// 
			// pic30
			// 
			this.pic30.EditValue = global::TubeProUI.Properties.Resources._30degb1;
			this.pic30.Location = new System.Drawing.Point(11, 33);
			this.pic30.Name = "pic30";
			this.pic30.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
			this.pic30.Size = new System.Drawing.Size(75, 96);
			this.pic30.TabIndex = 52;
			this.pic30.Click += new System.EventHandler(this.pic30_Click);
			// 
			// opt30
			// 
			this.opt30.EditValue = true;
			this.opt30.Location = new System.Drawing.Point(11, 135);
			this.opt30.Name = "opt30";
			this.opt30.Properties.Caption = "checkEdit1";
			this.opt30.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Custom;
			this.opt30.Properties.FullFocusRect = true;
			this.opt30.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.opt30.Properties.ImageOptions.ImageChecked = global::TubeProUI.Properties.Resources._30degb1;
			this.opt30.Properties.RadioGroupIndex = 0;
			this.opt30.Size = new System.Drawing.Size(73, 22);
			this.opt30.TabIndex = 51;
			this.opt30.CheckedChanged += new System.EventHandler(this.opt30_CheckedChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(42, 162);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(293, 13);
			this.label15.TabIndex = 40;
			this.label15.Text = "Center-to-center distance of 1.25 x tube outer diameter.\r\n";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(38, 265);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Horizontal:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(198, 265);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(47, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Vertical:";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(162, 216);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(20, 13);
			this.label12.TabIndex = 21;
			this.label12.Tag = "in";
			this.label12.Text = "in.";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(305, 265);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(20, 13);
			this.label14.TabIndex = 23;
			this.label14.Tag = "in";
			this.label14.Text = "in.";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(59, 216);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Pitch:";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(162, 265);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(20, 13);
			this.label13.TabIndex = 22;
			this.label13.Tag = "in";
			this.label13.Text = "in.";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(197, 216);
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
			this.cmbPitch.Location = new System.Drawing.Point(250, 213);
			this.cmbPitch.Name = "cmbPitch";
			this.cmbPitch.Size = new System.Drawing.Size(69, 21);
			this.cmbPitch.TabIndex = 8;
			this.cmbPitch.SelectedIndexChanged += new System.EventHandler(this.cmbPitch_SelectedIndexChanged);
			// 
			// tVert
			// 
			this.tVert.EditValue = "1.5";
			this.tVert.Location = new System.Drawing.Point(250, 262);
			this.tVert.Name = "tVert";
			this.tVert.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tVert.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.tVert.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.tVert.Properties.MaskSettings.Set("mask", "####0.0###");
			this.tVert.Size = new System.Drawing.Size(50, 20);
			this.tVert.TabIndex = 11;
			this.tVert.Tag = "in";
			// 
			// tHorz
			// 
			this.tHorz.EditValue = "1.5";
			this.tHorz.Location = new System.Drawing.Point(105, 262);
			this.tHorz.Name = "tHorz";
			this.tHorz.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tHorz.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.tHorz.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.tHorz.Properties.MaskSettings.Set("mask", "####0.0###");
			this.tHorz.Size = new System.Drawing.Size(51, 20);
			this.tHorz.TabIndex = 10;
			this.tHorz.Tag = "in";
			// 
			// tPitch
			// 
			this.tPitch.EditValue = "1.5";
			this.tPitch.Location = new System.Drawing.Point(105, 213);
			this.tPitch.Name = "tPitch";
			this.tPitch.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.tPitch.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.tPitch.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.tPitch.Properties.MaskSettings.Set("mask", "####0.0###");
			this.tPitch.Size = new System.Drawing.Size(51, 20);
			this.tPitch.TabIndex = 7;
			this.tPitch.Tag = "in";
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.label7);
			this.groupControl1.Controls.Add(this.label8);
			this.groupControl1.Controls.Add(this.txtThk);
			this.groupControl1.Controls.Add(this.label5);
			this.groupControl1.Controls.Add(this.label6);
			this.groupControl1.Controls.Add(this.txtOD);
			this.groupControl1.Location = new System.Drawing.Point(3, 4);
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Size = new System.Drawing.Size(342, 62);
			this.groupControl1.TabIndex = 25;
			this.groupControl1.Text = "Tube Dimensions";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(306, 35);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(20, 13);
			this.label7.TabIndex = 27;
			this.label7.Tag = "in";
			this.label7.Text = "in.";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(187, 35);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(60, 13);
			this.label8.TabIndex = 25;
			this.label8.Text = "Thickness:";
			// 
			// txtThk
			// 
			this.txtThk.EditValue = "0.0625";
			this.txtThk.Location = new System.Drawing.Point(249, 32);
			this.txtThk.Name = "txtThk";
			this.txtThk.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtThk.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtThk.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.txtThk.Properties.MaskSettings.Set("mask", "####0.0###");
			this.txtThk.Size = new System.Drawing.Size(51, 20);
			this.txtThk.TabIndex = 1;
			this.txtThk.Tag = "in";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(156, 35);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(20, 13);
			this.label5.TabIndex = 24;
			this.label5.Tag = "in";
			this.label5.Text = "in.";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(12, 35);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(82, 13);
			this.label6.TabIndex = 22;
			this.label6.Text = "Diameter (OD):";
			// 
			// txtOD
			// 
			this.txtOD.EditValue = "0.75";
			this.txtOD.Location = new System.Drawing.Point(99, 32);
			this.txtOD.Name = "txtOD";
			this.txtOD.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtOD.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtOD.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
			this.txtOD.Properties.MaskSettings.Set("mask", "####0.0###");
			this.txtOD.Size = new System.Drawing.Size(51, 20);
			this.txtOD.TabIndex = 0;
			this.txtOD.Tag = "in";
			this.txtOD.EditValueChanged += new System.EventHandler(this.txtOD_EditValueChanged);
			// 
			// frmGridSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(349, 399);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupControl2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGridSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Grid Settings";
			this.Load += new System.EventHandler(this.frmGridSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			this.groupControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.optDist.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optPitch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opt90.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opt45.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opt60.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pic90.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pic45.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pic60.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pic30.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.opt30.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tVert.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tHorz.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tPitch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			this.groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtThk.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOD.Properties)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
