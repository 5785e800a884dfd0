// Stand-in for DevExpress DevExpress.XtraBars.Navigation (navigation bars as plain controls).
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public enum ScrollBarMode { Default, Auto, Normal, Hidden }

    public class TileNavPane : Control
    {
    }

    public class OfficeNavigationBar : Control
    {
    }
}
