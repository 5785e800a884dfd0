// Stand-in for DevExpress DevExpress.XtraGrid.Views.Layout.Modes (card arrangement bookkeeping).
namespace DevExpress.XtraGrid.Views.Layout.Modes
{
    public class CardArrangeCache
    {
    }
}
