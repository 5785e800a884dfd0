using System.Windows.Forms;

namespace TubeProForms
{
    /// <summary>
    /// Used to provide access to the results from static InputBox functions.
    /// </summary>
    public class InputBoxResult
    {
        /// <summary>
        /// The code returned to indicate the reason the InputBox closed.
        /// </summary>
        public DialogResult ReturnCode;
        /// <summary>
        /// The text entered in the InputBox.
        /// </summary>
        public string Text;
    }
}
