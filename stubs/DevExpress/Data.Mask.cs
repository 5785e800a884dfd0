// Stand-in for DevExpress DevExpress.Data.Mask (mask manager kinds named in mask settings).
namespace DevExpress.Data.Mask
{
    public class NumericMaskManager
    {
    }
}
