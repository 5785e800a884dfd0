using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TubeProUI.DataSources.Forms.DataReportEditor
{
    /// <summary>
    /// Shows the picture of a report page that the data report editor renders for its preview.
    /// </summary>
    public class frmHeaderPreview : DevExpress.XtraEditors.XtraForm
    {
        private PictureBox picPage;

        public frmHeaderPreview()
        {
            picPage = new PictureBox();
            SuspendLayout();
            picPage.Dock = DockStyle.Fill;
            picPage.SizeMode = PictureBoxSizeMode.Zoom;
            picPage.BackColor = Color.White;
            ClientSize = new Size(640, 820);
            Controls.Add(picPage);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Report Preview";
            ResumeLayout(false);
        }

        /// <summary>
        /// Loads the picture from a copy of the file's bytes, so the file is not held open.
        /// A file that is missing or no picture leaves the page blank.
        /// </summary>
        public void SetImage(string path)
        {
            try
            {
                picPage.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch { }
        }
    }
}
