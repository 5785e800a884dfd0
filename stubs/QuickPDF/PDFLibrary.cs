// Stand-in for the QuickPDF ActiveX library (QuickPDFAX0716.PDFLibrary): the members PDFImport calls; PdfPig reads the PDF.
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Graphics.Operations;

[assembly: InternalsVisibleTo("PDFImport.Tests")]

namespace QuickPDFAX0716
{
    public class PDFLibrary
    {
        // No key unlocks this stand-in. Only a test, in its own process, sets this flag; the
        // programs that use the library cannot see it.
        internal static bool UnlockedForTests;

        /// <summary>
        /// The library's licence check: 1 when the key unlocks the library, else 0. The stand-in
        /// accepts no key.
        /// </summary>
        public int UnlockKey(string LicenseKey)
        {
            return 0;
        }

        /// <summary>
        /// The content stream of a page (page numbers start at 1) as text in PDF operator
        /// syntax, one operation a line. A locked library returns an empty string.
        /// </summary>
        public string ExtractFilePageContent(string InputFileName, string Password, int Page)
        {
            if (!UnlockedForTests)
                return "";

            using (PdfDocument document = PdfDocument.Open(InputFileName, new ParsingOptions { Password = Password }))
            using (MemoryStream content = new MemoryStream())
            {
                foreach (IGraphicsStateOperation operation in document.GetPage(Page).Operations)
                    operation.Write(content);
                return Encoding.ASCII.GetString(content.ToArray());
            }
        }
    }
}
