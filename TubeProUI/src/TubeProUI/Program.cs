using System;
using System.IO;
using System.Windows.Forms;
using TubeProLicensing;
using TubeProLicensing.API;

namespace TubeProUI
{
    /// <summary>
    /// The program's start and its process-wide flags. The licence flags are asked of the
    /// licensing module on each read; without a licence the program runs as a trial copy.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Set by Project(bypassInit, automatedUI) when a project is built for automation; the
        /// code then leaves out the dialogs it would otherwise show.
        /// </summary>
        public static bool AutomatedUI = false;

        public static bool IsFull
        {
            get { return LicenseCheck.IsLicensed(LicenseFeature.Full); }
        }

        public static bool IsFull55Version
        {
            get { return LicenseCheck.IsLicensed(LicenseFeature.Full55); }
        }

        public static bool IsBoilerEnabled
        {
            get { return LicenseCheck.IsLicensed(LicenseFeature.Boiler); }
        }

        public static bool IsTrial
        {
            get { return !IsFull; }
        }

        public static string VersionTitle
        {
            get { return "TubePro " + VersionConstant.Major + "." + VersionConstant.Minor + "." + VersionConstant.Release; }
        }

        /// <summary>
        /// Appends the message and the exception to the report file; with showMessage the user is
        /// told where the report was written.
        /// </summary>
        public static void WriteErrorReport(Exception ex, string message, string reportPath, bool showMessage)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(reportPath));
                File.AppendAllText(reportPath, DateTime.Now + " " + VersionTitle + Environment.NewLine + message + Environment.NewLine + ex + Environment.NewLine + Environment.NewLine);

                if (showMessage && !AutomatedUI)
                {
                    MessageBox.Show(message + Environment.NewLine + ex.Message + Environment.NewLine + "A report was written to " + reportPath, VersionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
            }
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Number properties are shown with this machine's decimal separator.
            Globals.NumberDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            Application.Run(new frmMain());
        }
    }
}
