using DevExpress.XtraEditors;

namespace TubeProUI
{
        /// <summary>
        /// Uses win API to set the default printer because 
        /// the framework cannot be relied upon to consistently
        /// set the printer default
        /// </summary>
        public static class PrinterClass
        {
                /// <summary>
                /// Returns false on failure; with SetLastError set, Marshal.GetLastWin32Error gives
                /// the reason. CharSet.Auto selects the wide entry point on current Windows.
                /// </summary>
                [System.Runtime.InteropServices.DllImport("winspool.drv", EntryPoint = "SetDefaultPrinter", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
                public static extern bool SetDefaultPrinter(string Printer);
        }
}
