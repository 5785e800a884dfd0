// Stand-in for DevExpress DevExpress.XtraPdfViewer (the PDF viewer: keeps the document's file; shows nothing).
using System.IO;
using System.Windows.Forms;

namespace DevExpress.XtraPdfViewer
{
    public enum PdfNavigationPaneVisibility { Default, Hidden, Visible, Collapsed, Minimized }

    public enum PdfNavigationPanePageVisibility { Default, All, Bookmarks, Pages, Attachments }

    public class PdfViewer : Control
    {
        public PdfNavigationPanePageVisibility NavigationPanePageVisibility { get; set; }
        public PdfNavigationPaneVisibility NavigationPaneInitialVisibility { get; set; }
        public bool AllowCommentReplies { get; set; } = true;
        public float ZoomFactor { get; set; } = 100;
        public int PageCount { get; private set; }

        public void LoadDocument(string _path)
        {
            PageCount = 1;
        }

        public void LoadDocument(Stream _stream)
        {
            PageCount = 1;
        }
    }
}
