namespace TubeProUI.Forms.MapUI
{
    public partial class RowColSelectionControl : System.Windows.Forms.UserControl
    {
    }
}
