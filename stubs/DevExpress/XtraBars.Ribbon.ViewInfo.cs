// Stand-in for DevExpress DevExpress.XtraBars.Ribbon.ViewInfo (what a point of a gallery falls on).
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public enum RibbonHitTest { None, Item, GalleryItem, PageHeader, PageGroup }

    public class RibbonHitInfo
    {
        public RibbonHitTest HitTest { get; set; }
        public GalleryItem GalleryItem { get; set; }
    }
}
