using DevExpress.XtraRichEdit.API.Native;
using System.Linq;
using System.Windows.Forms;
using TubeProUI;

namespace RENREDOR.Forms.Editors
{
    public partial class frmText : DevExpress.XtraEditors.XtraForm
    {


        public frmText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the font size in points for displaying and arranging text in the user interface.
        /// </summary>
        public float TextFontSize
        {
            get
            {
                try
                {
                    // Falls back to 8 points if the appearance font cannot be read.
                    return txtEdit.Appearance.Text.Font.SizeInPoints;
                }
                catch
                {
                    // This is the same fallback size, used whenever reading fails.
                    return 8;
                }
            }
            set
            {
                try
                {
                    // The size is applied to every character in the document range, so it must be
                    // set after the text; text added later does not pick it up from here.
                    CharacterProperties cp = txtEdit.Document.BeginUpdateCharacters(txtEdit.Document.Range);
                    cp.FontSize = value;
                    txtEdit.Document.EndUpdateCharacters(cp);
                    txtEdit.Appearance.Text.Font = new System.Drawing.Font(txtEdit.Appearance.Text.Font.FontFamily, value, txtEdit.Appearance.Text.Font.Style);
                }
                catch { }
            }
        }

        /// <summary>
        /// Gets or sets the text color for displaying text in the RichEditControl.
        /// </summary>
        public System.Drawing.Color TextColor
        {
            get
            {
                try
                {
                    return txtEdit.Appearance.Text.ForeColor;
                }
                catch
                {
                    // Black is the fallback colour if the appearance cannot be read.
                    return System.Drawing.Color.Black;
                }
            }
            set
            {
                try
                {
                    txtEdit.Appearance.Text.ForeColor = value;
                }
                catch { }
            }
        }


        /// <summary>
        /// Gets or sets the text content of the edit control and sets MultiLine if necessary.
        /// </summary>
        public string EditText
        {
            get
            {
                // Only one trailing Environment.NewLine is dropped, so "abc\r\n" gives "abc" and
                // "abc\r\n\r\n" gives "abc\r\n".
                if (txtEdit.Text.EndsWith(System.Environment.NewLine))
                {
                    return txtEdit.Text.Remove(txtEdit.Text.Length - System.Environment.NewLine.Length);
                }
                else
                {
                    return txtEdit.Text;
                }


            }
            set
            {
                txtEdit.Text = value;
                // Text containing '\r' or '\n' turns Multiline on, but text without them never
                // turns it off; a prior true setting stays. A null value throws here after the
                // control has been given it.
                if (value.Contains('\n') || value.Contains('\r'))
                {
                    MultiLine = true;
                }
            }
        }

        /// <summary>
        /// Gets the size of the text for display, measuring the current text,  using the font of the edit  control.
        /// </summary>
        public System.Drawing.SizeF TextSize
        {
            get
            {
                try
                {
                    // Measuring uses the appearance font (the one chosen with the Font button or
                    // given through TextFont) and EditText without the trailing newline;
                    // single-pixel measurement units result from MeasureText returning a Size.
                    return (System.Drawing.SizeF)TextRenderer.MeasureText(EditText , txtEdit.Appearance.Text.Font);
                }
                catch
                {
                    // An empty SizeF (0 by 0) is returned when measuring fails.
                    return new System.Drawing.SizeF();
                }

            }

        }

        /// <summary>
        /// Gets or sets whether the font button is visible.
        /// </summary>
        public bool ShowFont
        {
            // Get.
            get
            {
                // Return visibility
                return btnFont.Visible;
            }

            // Set.
            set
            {
                // Set visibility.
                btnFont.Visible = value;
            }
        }

        /// <summary>
        /// Handles the OK button click event.
        /// </summary>
        private void btnOK_Click ( object sender, System.EventArgs e )
        {
            // Ok
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the Cancel button click event.
        /// </summary>
        private void btnCancel_Click ( object sender, System.EventArgs e )
        {
            // Cancel.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Makes Font button visible.
        /// </summary>
        public void EnableFont ()
        {
            // Show Font button
            btnFont.Visible = true;
            // Enabled is set as well because a font button may have been disabled before being
            // shown.
            btnFont.Enabled = true;
        }


        /// <summary>
        /// Gets or sets the text font.
        /// </summary>
        public System.Drawing.Font TextFont
        {
            // Get.
            get
            {
                return txtEdit.Appearance.Text.Font;
            }

            // Set.
            set
            {
                // Giving a font enables the Font button but does not make it visible; ShowFont or
                // EnableFont does that.
                btnFont.Enabled = true;
                txtEdit.Appearance.Text.Font = value;
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the chkMultiLine control.
        /// </summary>
        private void chkMultiLine_CheckedChanged ( object sender, System.EventArgs e )
        {
            if (chkMultiLine.Checked)
            {
                // With Multiline checked the OK button gets DialogResult.None, so its Click
                // handler alone closes the form; this keeps the same rule as the MultiLine setter.
                btnOK.DialogResult = DialogResult.None;
            }
            else
            {
                btnOK.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Gets or sets whether the multiline is checked.
        /// </summary>
        public bool MultiLine
        {
            // Get
            get
            {
                // Text that already contains a line break counts as multi-line even when the box
                // is unchecked, so callers get true for "a\r\nb" either way.
                if (EditText.ToString().Contains('\n') || EditText.ToString().Contains('\r'))
                {
                    return true;
                }
                // Return checked state.
                return chkMultiLine.Checked;
            }

            // Set.
            set
            {
                // Set check state.
                chkMultiLine.Checked = value;
                if (value)
                {
                    // The same OK button rule as in chkMultiLine_CheckedChanged is applied here,
                    // since setting Checked to the value it already holds raises no CheckedChanged
                    // event.
                    btnOK.DialogResult = DialogResult.None;
                }
                else
                {
                    btnOK.DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>Handles the KeyPress event of the txtEdit control.</summary>
        private void txtEdit_KeyPress ( object sender, KeyPressEventArgs e )
        {

        }

        /// <summary>Handles the KeyDown event of the txtEdit control.</summary>
        private void txtEdit_KeyDown ( object sender, KeyEventArgs e )
        {
            // Check the code.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // If it's not multi-line.
                    if (!chkMultiLine.Checked)
                    {
                        // Done!
                        e.SuppressKeyPress = true;
                        // Any line break already typed is stripped so that confirming single-line
                        // text never returns more than one line.
                        txtEdit.Text = txtEdit.Text.Replace(System.Environment.NewLine, "");
                        // Enter confirms only when Multiline is unchecked; when it is checked the
                        // key is left alone and adds a new line.
                        DialogResult = DialogResult.OK;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the Load event of the frmText control.
        /// </summary>
        private void frmText_Load ( object sender, System.EventArgs e )
        {
            try
            {
                // Spell checking uses the shared checker from Globals; any failure here is
                // ignored, so the dialog still opens without it.
                txtEdit.SpellChecker = Globals.SpellCheck;
                txtEdit.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Handles the Click event of the btnFont control.
        /// </summary>
        private void btnFont_Click_1 ( object sender, System.EventArgs e )
        {
            try
            {
                // The dialog opens with the current appearance font and colour, so cancelling it
                // leaves both unchanged.
                cdlFont.Font = txtEdit.Appearance.Text.Font;
                cdlFont.ShowColor = true;
                cdlFont.Color = txtEdit.Appearance.Text.ForeColor;

                // If it was OK.
                if (cdlFont.ShowDialog() == DialogResult.OK)
                {
                    // Set the text's font.
                    txtEdit.Appearance.Text.Font = cdlFont.Font;
                    txtEdit.Appearance.Text.ForeColor = cdlFont.Color;
                    // Applying the size again through TextFontSize writes it into the document's
                    // characters as well as the appearance font.
                    TextFontSize = cdlFont.Font.Size;
                }

                // Stay on this form.
                DialogResult = DialogResult.None;

            }
            catch { }
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Release all external resources and close.
        /// </summary>
        protected override void Dispose ( bool disposing )
        {
            // If disposing and still have usable components..
            if (disposing && (components != null))
            {
                // Dispose components.
                components.Dispose();
            }

            base.Dispose(disposing);
        }



        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            cdlSave = new System.Windows.Forms.SaveFileDialog();
            cdlOpen = new System.Windows.Forms.OpenFileDialog();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            btnFont = new DevExpress.XtraEditors.SimpleButton();
            chkMultiLine = new System.Windows.Forms.CheckBox();
            txtEdit = new DevExpress.XtraRichEdit.RichEditControl();
            cdlFont = new System.Windows.Forms.FontDialog();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Dock = System.Windows.Forms.DockStyle.Right;
            btnOK.Location = new System.Drawing.Point(291, 222);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(71, 22);
            btnOK.TabIndex = 2;
            btnOK.Text = "OK";
            btnOK.Click += btnOK_Click;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            btnCancel.Location = new System.Drawing.Point(371, 222);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(71, 22);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "Cancel";
            btnCancel.Click += btnCancel_Click;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 5;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            tableLayoutPanel1.Controls.Add(btnFont, 0, 1);
            tableLayoutPanel1.Controls.Add(btnOK, 3, 1);
            tableLayoutPanel1.Controls.Add(btnCancel, 4, 1);
            // chkMultiLine and btnFont are both placed in cell (0, 1); the layout panel moves one
            // of them to the next free cell.
            tableLayoutPanel1.Controls.Add(chkMultiLine, 0, 1);
            tableLayoutPanel1.Controls.Add(txtEdit, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // The bottom row keeps a fixed 28 pixels for the buttons while the editor row takes
            // the rest.
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel1.Size = new System.Drawing.Size(445, 247);
            tableLayoutPanel1.TabIndex = 4;
            // 
            // btnFont
            // 
            btnFont.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnFont.Location = new System.Drawing.Point(83, 222);
            btnFont.Name = "btnFont";
            btnFont.Size = new System.Drawing.Size(71, 22);
            btnFont.TabIndex = 4;
            btnFont.Text = "Font";
            btnFont.ToolTip = "Set font for the text";
            btnFont.Click += btnFont_Click_1;
            // 
            // chkMultiLine
            // 
            chkMultiLine.AutoSize = true;
            chkMultiLine.Dock = System.Windows.Forms.DockStyle.Fill;
            chkMultiLine.Location = new System.Drawing.Point(3, 222);
            chkMultiLine.Name = "chkMultiLine";
            chkMultiLine.Size = new System.Drawing.Size(74, 22);
            chkMultiLine.TabIndex = 1;
            chkMultiLine.Text = "&Multiline";
            chkMultiLine.UseVisualStyleBackColor = true;
            chkMultiLine.CheckedChanged += chkMultiLine_CheckedChanged;
            // 
            // txtEdit
            // 
            txtEdit.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
            // The editor spans all five columns of the top row.
            tableLayoutPanel1.SetColumnSpan(txtEdit, 5);
            txtEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            txtEdit.LayoutUnit = DevExpress.XtraRichEdit.DocumentLayoutUnit.Pixel;
            txtEdit.Location = new System.Drawing.Point(3, 3);
            txtEdit.Name = "txtEdit";
            txtEdit.Size = new System.Drawing.Size(439, 213);
            txtEdit.TabIndex = 0;
            txtEdit.KeyDown += txtEdit_KeyDown;
            txtEdit.KeyPress += txtEdit_KeyPress;
            // 
            // frmText
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            // Escape triggers btnCancel.
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(445, 247);
            Controls.Add(tableLayoutPanel1);
            IconOptions.ShowIcon = false;
            Name = "frmText";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Edit Text";
            Load += frmText_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
