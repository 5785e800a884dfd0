using System.Drawing;
using System.Windows.Forms;

namespace TubeProForms
{
    /// <summary>
    /// Asks the user for one line of text.
    /// </summary>
    public static class InputBox
    {
        /// <summary>
        /// Shows a modal box with the prompt, a text box holding defaultResponse, and OK and Cancel.
        /// A cancelled box gives an empty Text.
        /// </summary>
        public static InputBoxResult Show(string prompt, string title, string defaultResponse = "")
        {
            using (Form form = new Form())
            {
                Label lblPrompt = new Label();
                TextBox txtInput = new TextBox();
                Button btnOK = new Button();
                Button btnCancel = new Button();

                form.Text = title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(360, 110);

                lblPrompt.Text = prompt;
                lblPrompt.SetBounds(10, 10, 340, 20);
                txtInput.Text = defaultResponse;
                txtInput.SetBounds(10, 35, 340, 20);
                btnOK.Text = "OK";
                btnOK.DialogResult = DialogResult.OK;
                btnOK.SetBounds(194, 72, 75, 25);
                btnCancel.Text = "Cancel";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.SetBounds(275, 72, 75, 25);

                form.Controls.AddRange(new Control[] { lblPrompt, txtInput, btnOK, btnCancel });
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;

                InputBoxResult result = new InputBoxResult();
                result.ReturnCode = form.ShowDialog();
                result.Text = result.ReturnCode == DialogResult.OK ? txtInput.Text : "";
                return result;
            }
        }
    }
}
