// Stand-in for DevExpress DevExpress.Office (document units).
namespace DevExpress.Office
{
    public enum DocumentUnit { Document, Inch, Millimeter, Centimeter, Point }
}
