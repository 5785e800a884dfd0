// Stand-in for FileDialogExtenders (FileDialogControlBase, FileDialogPlaces, Win32Types): the add-on panel's settings for an open-file dialog, kept on a plain WinForms OpenFileDialog; the Win32 hooking that embeds the panel inside the Windows dialog is not here.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Win32Types
{
    public enum FolderViewMode
    {
        Thumbnails
    }
}

namespace FileDialogExtenders
{
    public enum AddonWindowLocation
    {
        Bottom
    }

    /// <summary>
    /// A panel shown with an open-file dialog (MSDialog); derived panels set the dialog up in
    /// OnPrepareMSDialog.
    /// </summary>
    public class FileDialogControlBase : UserControl
    {
        public delegate void PathChangedEventHandler(IWin32Window sender, string filePath);

        public event PathChangedEventHandler EventFolderNameChanged;
        public event CancelEventHandler EventClosingDialog;

        public OpenFileDialog MSDialog { get; } = new OpenFileDialog();

        public string FileDlgInitialDirectory
        {
            get { return MSDialog.InitialDirectory; }
            set { MSDialog.InitialDirectory = value; }
        }

        public string FileDlgCaption
        {
            get { return MSDialog.Title; }
            set { MSDialog.Title = value; }
        }

        public string FileDlgFilter
        {
            get { return MSDialog.Filter; }
            set { MSDialog.Filter = value; }
        }

        public int FileDlgFilterIndex
        {
            get { return MSDialog.FilterIndex; }
            set { MSDialog.FilterIndex = value; }
        }

        public Win32Types.FolderViewMode FileDlgDefaultViewMode { get; set; }
        public bool FileDlgEnableOkBtn { get; set; } = true;
        public string FileDlgOkCaption { get; set; } = "&Open";
        public AddonWindowLocation FileDlgStartLocation { get; set; } = AddonWindowLocation.Bottom;

        protected virtual void OnPrepareMSDialog()
        {
        }
    }

    public static class FileDialogPlaces
    {
        /// <summary>
        /// Adds the folder paths among the places to the dialog's side bar; special-folder numbers
        /// name Windows shell folders and are skipped.
        /// </summary>
        public static void SetPlaces(FileDialog dialog, object[] places)
        {
            foreach (object place in places)
            {
                if (place is string path)
                {
                    dialog.CustomPlaces.Add(path);
                }
            }
        }
    }
}
