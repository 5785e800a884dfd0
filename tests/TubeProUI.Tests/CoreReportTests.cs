/*
 * Tests of the Assemble Main Report dialog (frmAssembleTmiReport) and of the main report. The
 * dialog's private handlers are reached by reflection through call. One test checks the page count
 * of the PDF the dialog writes, one checks what happens when the target file can't be saved, and
 * one checks that a document field is filled in when the report is in Word and Excel mode.
 */
using System;
using System.IO;
using System.Linq;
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
        /// Invokes a non-public instance method by name. GetMethod with no parameter types throws
        /// AmbiguousMatchException if the name is overloaded.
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

                // Called with 0, createReport returns the page count and writes no file, as the
                // next assert checks. Called again with that count, it writes the PDF, whose page
                // count must match.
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

        /// <summary>
        /// Create with a target that can't be written (its folder is gone) tells the user and
        /// leaves the dialog open instead of closing it as done.
        /// </summary>
        [Fact]
        public void AssembledMainReportThatCannotBeSavedIsReported()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "report.pdf");
            using (frmMain main = new frmMain())
            using (TMI.frmAssembleTmiReport f = new TMI.frmAssembleTmiReport())
            {
                f.Initialize(Globals.Project, Globals.Project.Document("Main"));
                call(f, "btnAll_Click", f, EventArgs.Empty);
                string told = null;
                // When Save As appears, the handler first sets a watcher for the next other window
                // (the message the dialog shows), which keeps that window's title and closes it.
                // It then types the path in a folder that doesn't exist into the editable combo
                // box and clicks Save.
                Walk.whenShown(d => d.Text == "Save As", d =>
                {
                    Walk.whenShown(m => m != f && m != d, m => { told = m.Text; m.Close(); });
                    d.Controls.OfType<System.Windows.Forms.ComboBox>().First(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown).Text = file;
                    d.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "Save").PerformClick();
                });
                call(f, "btnOK_Click", f, EventArgs.Empty);

                // The message title must be "Create PDF Report", and the dialog must not end with
                // OK.
                Assert.Equal("Create PDF Report", told);
                Assert.NotEqual(System.Windows.Forms.DialogResult.OK, f.DialogResult);
            }
        }

        /// <summary>
        /// A main report in Word and Excel brings its documents up to date as well as its
        /// spreadsheets.
        /// </summary>
        [Fact]
        public void MainReportInWordAndExcelRendersItsDocuments()
        {
            using (frmMain main = new frmMain())
            {
                // The Client property's value is what the DOCVARIABLE field in the RTF below
                // refers to (Project!Client). Its field result starts empty, so the value can only
                // appear if UpdateMainReport evaluates the field.
                Globals.Project.BaseProperties.AddCustomProperty("Client", GUI.CustomProperty.PropertyType.Text).Value = "ACME Power";
                GUI.DOCX doc = Globals.Project.Document("Main");
                doc.RenderControl.RtfText = @"{\rtf1 Client: {\field{\*\fldinst DOCVARIABLE CALC PRJ Project!Client}{\fldrslt }}}";
                Globals.Project.MainReportMode = Project.MainReportModeEnum.Both;

                Globals.Project.UpdateMainReport();

                Assert.Contains("ACME Power", doc.RenderControl.Document.Text);
            }
        }
    }
}
