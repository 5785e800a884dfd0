/*
 * Binds the editors on this panel to the drawing object held in md. InitAllProperties copies the
 * object's text, font, style, colour, position, rotation and lock state into the controls. After
 * that, each control's change handler writes its one value back to the object. While the controls
 * are being filled, cancelEvents is held true so the handlers skip writing that same value back.
 * Every read or write runs with md.EventMask set to None and is then put back to whatever mask it
 * had before. Call InitAllProperties after assigning the object and before the user edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WELRONEX.MetaDraw;
using DevExpress.XtraEditors;

namespace NordeNix.Control.Style
{
    /// <summary>
    /// A user control for editing properties of a Text Object
    /// </summary>
    public class StyleText : StandardProperties
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Each editor mirrors one property of md, and its change handler is wired up in
        /// InitializeComponent.
        /// </summary>
        private ColorPickEdit clrFont;
        private CheckButton chkUnderline;
        private CheckButton chkItalic;
        private CheckButton chkBold;
        private FontEdit fntMain;
        private NumericUpDown udTop;
        private NumericUpDown udSize;
        private LabelControl labelControl38;
        private LabelControl labelControl39;
        private NumericUpDown udLeft;
        private CheckEdit chkLocked;
        private MemoEdit txt;
        private NumericUpDown udRotation;
        private LabelControl labelControl1;

        public StyleText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// mm is only passed on to InitUpDownUnits for the position boxes. The saved mask is put
        /// back after the try block, whether or not a step inside it throws.
        /// </summary>
        public void InitAllProperties(bool mm, MetaDraw _md)
        {
            this.md = _md;
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }

            try
            {
                // This is set before any control value changes, so the ValueChanged and
                // CheckedChanged handlers raised by the assignments below skip writing back.
                // udRotation's handler does not check it, so it reassigns the rotation it was just
                // given.
                cancelEvents = true;

                // Copy all properties to form control objects
                txt.Text = md.Text;  
                fntMain.SelectedItem = md.FontName;
                // NumericUpDown throws ArgumentOutOfRangeException for a value outside its
                // Minimum..Maximum, and udSize keeps the default 0 to 100. Such a font size jumps
                // to the catch and leaves every later control unchanged.
                udSize.Value = Convert.ToDecimal(md.FontSize);
                chkBold.Checked = md.FontBold;
                chkItalic.Checked = md.FontItalic;
                chkUnderline.Checked = md.FontUnderline;
                chkLocked.Checked = isLocked;
                // Editing is reset to All on every load, so an object that has been unlocked
                // regains full editing. Locking then subtracts the resize, size and move values
                // from that full set.
                md.EditFlags = EditFlags.All;
                if (chkLocked.Checked)
                {
                    md.EditFlags = md.EditFlags - (int)EditFlags.CanResize - (int)EditFlags.CanSize - (int)EditFlags.CanMove;
                }

                // The bounds are read once, and only Top and Left go to the boxes, passed to
                // InitUpDownUnits as raw bound values along with the mm flag.
                Rectangle r = md.ObjGetBounds();

                InitUpDownUnits(udTop, mm, r.Top);
                InitUpDownUnits(udLeft, mm, r.Left);
                clrFont.Color = md.TextColor;
                // udRotation only accepts -360 to 360, so a rotation outside that range throws
                // here and ends the copy early.
                udRotation.Value = Convert.ToDecimal(md.ObjRotation);
                cancelEvents = false;
            }
            catch
            {
                // The flag is cleared on failure too; otherwise every handler would keep skipping
                // its write until the next successful load.
                cancelEvents = false;
            }

            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        public void SetAllProperties()
        {
        }
 
        /// <summary>
        /// SelectedItem.ToString() gives the chosen font name. A null selection throws inside the
        /// try and is swallowed, leaving FontName as it was.
        /// </summary>
        private void fntMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    md.FontName = fntMain.SelectedItem.ToString();
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void chkBold_CheckedChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    md.FontBold = chkBold.Checked;
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void chkItalic_CheckedChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    md.FontItalic = chkItalic.Checked;
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void chkUnderline_CheckedChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    md.FontUnderline = chkUnderline.Checked;
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void clrFont_EditValueChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    md.TextColor = clrFont.Color;
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void udSize_ValueChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    // The value is narrowed to float for the object; the box has one decimal
                    // place, so 8.5 stays 8.5.
                    md.FontSize = (float)udSize.Value;
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void udTop_ValueChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    // Only Top changes; Left, Width and Height come from the current bounds, so
                    // the object moves without being resized. The box value is scaled by
                    // DrawingProperties.PaperUnitMultiplier and truncated toward zero, e.g. 2.75
                    // with a multiplier of 1440 gives 3960.
                    Rectangle re = md.ObjGetBounds();
                    var b = (int)(Convert.ToDouble(udTop.Value) * DrawingProperties.PaperUnitMultiplier);
                    md.ObjSetBounds(new Rectangle(re.Left,b, re.Width, re.Height));
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void udLeft_ValueChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    Rectangle re = md.ObjGetBounds();
                    // This mirrors the Top handler for the left edge, e.g. 10.3 with a multiplier
                    // of 57 gives 587.1, stored as 587.
                    var b = (int)(Convert.ToDouble(udLeft.Value) * DrawingProperties.PaperUnitMultiplier);
                    md.ObjSetBounds(new Rectangle(b, re.Top, re.Width, re.Height));
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void chkLocked_CheckedChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cancelEvents == false)
                {
                    // The lock is stored as the "locked" tag on the object and mirrored in
                    // EditFlags. It uses the same reset-then-subtract step as InitAllProperties,
                    // so both paths leave the same flags.
                    md.set_ObjTags("locked", chkLocked.Checked == true ? true : false);
                    md.EditFlags = EditFlags.All;
                    if (chkLocked.Checked)
                    {
                        md.EditFlags = md.EditFlags - (int)EditFlags.CanResize - (int)EditFlags.CanSize - (int)EditFlags.CanMove;
                    }
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void txt_EditValueChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // Text is only written back when the object is a Text object; for any other type,
                // typing in the box leaves the object untouched.
                if ((cancelEvents == false) && (md.ObjType == ObjectTypes.Text))
                {
                    md.Text = txt.Text;
                }
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        private void udRotation_ValueChanged(object sender, EventArgs e)
        {
            EventMasks em = EventMasks.All;
            if (md != null)
            {
                // Turn off EventMasks so we don't get recusive events.
                em = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // This writes whether or not cancelEvents is set, so it also runs while
                // InitAllProperties is loading and sets the rotation to the value just read.
                md.ObjRotation = (float)udRotation.Value;
            }
            catch { }
            // Turn on EventMasks now that we are done.
            if (md != null) md.EventMask = em;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Designer layout. The position, lock and rotation editors and their labels are created
        /// with Visible = false, so the visible controls are the text box, font list, style
        /// buttons, colour picker and size box. The decimal(int[]) values keep their scale and sign
        /// in the fourth element, which gives udSize a 0.5 step starting at 8.5 and gives
        /// udRotation a range of -360 to 360.
        /// </summary>
        private void InitializeComponent()
        {
            this.clrFont = new DevExpress.XtraEditors.ColorPickEdit();
            this.chkUnderline = new DevExpress.XtraEditors.CheckButton();
            this.chkItalic = new DevExpress.XtraEditors.CheckButton();
            this.chkBold = new DevExpress.XtraEditors.CheckButton();
            this.fntMain = new DevExpress.XtraEditors.FontEdit();
            this.udTop = new System.Windows.Forms.NumericUpDown();
            this.udSize = new System.Windows.Forms.NumericUpDown();
            this.labelControl38 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl39 = new DevExpress.XtraEditors.LabelControl();
            this.udLeft = new System.Windows.Forms.NumericUpDown();
            this.chkLocked = new DevExpress.XtraEditors.CheckEdit();
            this.txt = new DevExpress.XtraEditors.MemoEdit();
            this.udRotation = new System.Windows.Forms.NumericUpDown();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.clrFont.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fntMain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRotation)).BeginInit();
            this.SuspendLayout();
            // 
            // clrFont
            // 
            this.clrFont.EditValue = System.Drawing.Color.Black;
            this.clrFont.Location = new System.Drawing.Point(6, 110);
            this.clrFont.Name = "clrFont";
            this.clrFont.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.clrFont.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clrFont.Size = new System.Drawing.Size(137, 20);
            this.clrFont.TabIndex = 40;
            this.clrFont.EditValueChanged += new System.EventHandler(this.clrFont_EditValueChanged);
            // 
            // chkUnderline
            // 
            this.chkUnderline.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Underline);
            this.chkUnderline.Appearance.Options.UseFont = true;
            this.chkUnderline.Location = new System.Drawing.Point(122, 82);
            this.chkUnderline.Name = "chkUnderline";
            this.chkUnderline.Size = new System.Drawing.Size(75, 22);
            this.chkUnderline.TabIndex = 39;
            this.chkUnderline.Text = "Underline";
            this.chkUnderline.CheckedChanged += new System.EventHandler(this.chkUnderline_CheckedChanged);
            // 
            // chkItalic
            // 
            this.chkItalic.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Italic);
            this.chkItalic.Appearance.Options.UseFont = true;
            this.chkItalic.Location = new System.Drawing.Point(68, 82);
            this.chkItalic.Name = "chkItalic";
            this.chkItalic.Size = new System.Drawing.Size(48, 22);
            this.chkItalic.TabIndex = 38;
            this.chkItalic.Text = "Italic";
            this.chkItalic.CheckedChanged += new System.EventHandler(this.chkItalic_CheckedChanged);
            // 
            // chkBold
            // 
            this.chkBold.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.chkBold.Appearance.Options.UseFont = true;
            this.chkBold.Location = new System.Drawing.Point(6, 82);
            this.chkBold.Name = "chkBold";
            this.chkBold.Size = new System.Drawing.Size(56, 22);
            this.chkBold.TabIndex = 37;
            this.chkBold.Text = "Bold";
            this.chkBold.CheckedChanged += new System.EventHandler(this.chkBold_CheckedChanged);
            // 
            // fntMain
            // 
            this.fntMain.EditValue = "Segoe UI";
            this.fntMain.Location = new System.Drawing.Point(6, 56);
            this.fntMain.Name = "fntMain";
            this.fntMain.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fntMain.Size = new System.Drawing.Size(191, 20);
            this.fntMain.TabIndex = 36;
            this.fntMain.SelectedIndexChanged += new System.EventHandler(this.fntMain_SelectedIndexChanged);
            // 
            // udTop
            // 
            this.udTop.Location = new System.Drawing.Point(149, 139);
            this.udTop.Name = "udTop";
            this.udTop.Size = new System.Drawing.Size(48, 20);
            this.udTop.TabIndex = 35;
            this.udTop.Visible = false;
            this.udTop.ValueChanged += new System.EventHandler(this.udTop_ValueChanged);
            // 
            // udSize
            // 
            this.udSize.DecimalPlaces = 1;
            this.udSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.udSize.Location = new System.Drawing.Point(149, 110);
            this.udSize.Name = "udSize";
            this.udSize.Size = new System.Drawing.Size(48, 20);
            this.udSize.TabIndex = 34;
            this.udSize.Value = new decimal(new int[] {
            85,
            0,
            0,
            65536});
            this.udSize.ValueChanged += new System.EventHandler(this.udSize_ValueChanged);
            // 
            // labelControl38
            // 
            this.labelControl38.Appearance.Options.UseTextOptions = true;
            this.labelControl38.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl38.Location = new System.Drawing.Point(105, 141);
            this.labelControl38.Name = "labelControl38";
            this.labelControl38.Size = new System.Drawing.Size(23, 13);
            this.labelControl38.TabIndex = 33;
            this.labelControl38.Text = "Top:";
            this.labelControl38.Visible = false;
            // 
            // labelControl39
            // 
            this.labelControl39.Appearance.Options.UseTextOptions = true;
            this.labelControl39.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl39.Location = new System.Drawing.Point(9, 141);
            this.labelControl39.Name = "labelControl39";
            this.labelControl39.Size = new System.Drawing.Size(22, 13);
            this.labelControl39.TabIndex = 32;
            this.labelControl39.Text = "Left:";
            this.labelControl39.Visible = false;
            // 
            // udLeft
            // 
            this.udLeft.Location = new System.Drawing.Point(51, 139);
            this.udLeft.Name = "udLeft";
            this.udLeft.Size = new System.Drawing.Size(48, 20);
            this.udLeft.TabIndex = 42;
            this.udLeft.Visible = false;
            this.udLeft.ValueChanged += new System.EventHandler(this.udLeft_ValueChanged);
            // 
            // chkLocked
            // 
            this.chkLocked.Location = new System.Drawing.Point(6, 197);
            this.chkLocked.Name = "chkLocked";
            this.chkLocked.Properties.Caption = "Lock Position";
            this.chkLocked.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkLocked.Size = new System.Drawing.Size(172, 19);
            this.chkLocked.TabIndex = 44;
            this.chkLocked.Visible = false;
            this.chkLocked.CheckedChanged += new System.EventHandler(this.chkLocked_CheckedChanged);
            // 
            // txt
            // 
            this.txt.Dock = System.Windows.Forms.DockStyle.Top;
            this.txt.Location = new System.Drawing.Point(3, 3);
            this.txt.Name = "txt";
            this.txt.Size = new System.Drawing.Size(363, 50);
            this.txt.TabIndex = 45;
            this.txt.EditValueChanged += new System.EventHandler(this.txt_EditValueChanged);
            // 
            // udRotation
            // 
            this.udRotation.Location = new System.Drawing.Point(149, 165);
            this.udRotation.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.udRotation.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.udRotation.Name = "udRotation";
            this.udRotation.Size = new System.Drawing.Size(48, 20);
            this.udRotation.TabIndex = 113;
            this.udRotation.Visible = false;
            this.udRotation.ValueChanged += new System.EventHandler(this.udRotation_ValueChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.Location = new System.Drawing.Point(82, 167);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 13);
            this.labelControl1.TabIndex = 112;
            this.labelControl1.Text = "Rotation:";
            this.labelControl1.Visible = false;
            // 
            // StyleText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.udRotation);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.txt);
            this.Controls.Add(this.chkLocked);
            this.Controls.Add(this.udLeft);
            this.Controls.Add(this.clrFont);
            this.Controls.Add(this.chkUnderline);
            this.Controls.Add(this.chkItalic);
            this.Controls.Add(this.chkBold);
            this.Controls.Add(this.fntMain);
            this.Controls.Add(this.udTop);
            this.Controls.Add(this.udSize);
            this.Controls.Add(this.labelControl38);
            this.Controls.Add(this.labelControl39);
            this.Name = "StyleText";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(369, 258);
            ((System.ComponentModel.ISupportInitialize)(this.clrFont.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fntMain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRotation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
