// Stand-in for DevExpress DevExpress.XtraPrinting.Drawing (watermark directions).
namespace DevExpress.XtraPrinting.Drawing
{
    public enum DirectionMode { Horizontal, ForwardDiagonal, BackwardDiagonal, Vertical }
}
