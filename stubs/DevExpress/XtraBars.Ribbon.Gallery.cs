// Stand-in for DevExpress DevExpress.XtraBars.Ribbon.Gallery (gallery option names).
namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum ItemCheckMode { None, SingleCheck, SingleRadio, Multiple, SingleCheckInGroup, SingleRadioInGroup }

    public enum CheckDrawMode { Default, ImageAndText, OnlyImage, Selection }

    public enum ShowScrollBar { Auto, Show, Hide }

    public enum GalleryItemAutoSizeMode { Default, None, Vertical, Both }
}
