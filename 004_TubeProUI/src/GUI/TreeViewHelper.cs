using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RENREDOR.Plugins.Controls
{
    /// <summary>
    /// Tree view helpers of the project trees (views, legends, 3D models).
    /// </summary>
    public static class TreeViewHelper
    {
        private const int TVIF_STATE = 0x8;
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        private const int TVM_SETITEM = 0x1100 + 63;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref TVITEM lParam);

        /// <summary>
        /// Hides the check box of one node of a tree that shows check boxes. Only the Windows
        /// tree control can hide a single check box; elsewhere the node keeps it.
        /// </summary>
        public static void hideCheck(TreeView tvw, TreeNode node)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            TVITEM tvi = new TVITEM();
            tvi.hItem = node.Handle;
            tvi.mask = TVIF_STATE;
            tvi.stateMask = TVIS_STATEIMAGEMASK;
            tvi.state = 0;
            SendMessage(tvw.Handle, TVM_SETITEM, IntPtr.Zero, ref tvi);
        }
    }
}
