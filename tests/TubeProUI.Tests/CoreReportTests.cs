using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace TubeProUI.Tests
{
    /// <summary>
    /// Reports > Assemble Main Report: the checked pages of the main report are written and joined
    /// into one PDF.
    /// </summary>
    public class CoreReportTests
    {
        /// <summary>
        /// Reaches the form's private methods by name. The arguments must match the parameters in
        /// count and type, as Invoke checks them.
        /// </summary>
        private static object call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        [Fact]
        public void AssembledMainReportHoldsEveryCheckedPage()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            using (frmMain main = new frmMain())
            using (TMI.frmAssembleTmiReport f = new TMI.frmAssembleTmiReport())
            {
                f.Initialize(Globals.Project, Globals.Project.Document("Main"));
                call(f, "btnAll_Click", f, EventArgs.Empty);

                // With 0 pages createReport only counts: it returns the page total and writes no
                // file, as the next assertion checks. The second call, given that total, writes
                // the PDF whose page count must match it.
                int pages = (int)call(f, "createReport", file, 0);
                Assert.False(File.Exists(file));
                call(f, "createReport", file, pages);

                Assert.True(pages > 0);
                using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(file))
                {
                    Assert.Equal(pages, pdf.NumberOfPages);
                }
            }
            File.Delete(file);
        }
    }
}
