namespace RENREDOR.Forms.Editors
{
    partial class frmText
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SaveFileDialog cdlSave;
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FontDialog cdlFont;
        private System.Windows.Forms.CheckBox chkMultiLine;
        private DevExpress.XtraRichEdit.RichEditControl txtEdit;
        private DevExpress.XtraEditors.SimpleButton btnFont;
    }
}
