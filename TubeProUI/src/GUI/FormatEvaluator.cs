using System.Drawing;
using System.Windows.Forms;
using GUI.Views;
using DevExpress.XtraGrid;

namespace GUI
{
    public class FormatEvaluator
    {

		//Provides a curent condition description for exaple "All values " this can be appended by our mod and displayed in the legend
		public string Name;
		//The expresion for the fornating we use a very simple if structure
		public string Condition;
		//Where do we set values in the grid
		//Text
		public bool SetBold;
		/// <summary>
		/// Each Set flag chooses which property this rule applies to a matching cell; the values
		/// used are the fields below.
		/// </summary>
		public bool SetTextColor;
		public bool SetBackColor;
		public bool SetAllInRow;
		public bool SetText;

		/// <summary>
		/// Replacement text, used only when SetText is true.
		/// </summary>
		public string SetToText;
		public bool Active = true;
		public Color TextColor = Color.Black;
		public Color BackColor = Color.Transparent;
	}
}
