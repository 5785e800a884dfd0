using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RENREDOR.Plugins.Controls
{
    /// <summary>
    /// Tree view helpers for the render-state trees of views, legends and tubing components.
    /// </summary>
    public static class TreeViewHelper
    {
        private const int TVIF_STATE = 0x8;
        private const int TVIS_STATEIMAGEMASK = 0xF000;
        private const int TV_FIRST = 0x1100;
        private const int TVM_SETITEM = TV_FIRST + 63;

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
        /// Hides the check box of one node of a tree view that shows check boxes (state image 0).
        /// Where the Windows tree control is not there to ask, the node keeps its check box.
        /// </summary>
        public static void hideCheck(TreeView tv, TreeNode node)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            TVITEM item = new TVITEM();
            item.hItem = node.Handle;
            item.mask = TVIF_STATE;
            item.stateMask = TVIS_STATEIMAGEMASK;
            item.state = 0;
            SendMessage(tv.Handle, TVM_SETITEM, IntPtr.Zero, ref item);
        }
    }
}
