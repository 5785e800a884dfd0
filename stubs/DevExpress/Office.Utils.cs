// Stand-in for DevExpress DevExpress.Office.Utils (office image formats).
namespace DevExpress.Office.Utils
{
    public enum OfficeImageFormat { None, Bmp, Emf, Exif, Gif, Icon, Jpeg, MemoryBmp, Png, Tiff, Wmf }
}
