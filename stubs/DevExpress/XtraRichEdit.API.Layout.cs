// Stand-in for DevExpress DevExpress.XtraRichEdit.API.Layout (the document's page layout: one page holding the whole body).
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit.API.Layout
{
    public class LayoutPage
    {
        internal LayoutPage(FixedRange _range)
        {
            MainContentRange = _range;
        }

        public FixedRange MainContentRange { get; }
    }

    public class DocumentLayout
    {
        private readonly Document m_Document;

        internal DocumentLayout(Document _document)
        {
            m_Document = _document;
        }

        /// <summary>
        /// Always one page here, unlike DevExpress, which counts the laid-out pages.
        /// </summary>
        public int GetPageCount()
        {
            return 1;
        }

        public LayoutPage GetPage(int _index)
        {
            return new LayoutPage(new FixedRange(0, m_Document.Range.Length));
        }
    }
}
