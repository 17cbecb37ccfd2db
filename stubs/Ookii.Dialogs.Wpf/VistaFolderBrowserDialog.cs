/*
 * Stand-in for Ookii.Dialogs.Wpf's VistaFolderBrowserDialog: hands on to the Windows Forms
 * FolderBrowserDialog (which shows the Vista-style folder picker), owned by the given WPF window.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace Ookii.Dialogs.Wpf
{
    public class VistaFolderBrowserDialog
    {
        public string SelectedPath { get; set; } = string.Empty;

        /// <summary>True when a folder was chosen; false when the dialog was cancelled.</summary>
        public bool? ShowDialog(Window owner)
        {
            using var dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = SelectedPath };
            var result = owner == null
                ? dialog.ShowDialog()
                : dialog.ShowDialog(new Win32Window(new WindowInteropHelper(owner).Handle));
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            SelectedPath = dialog.SelectedPath;
            return true;
        }

        private sealed class Win32Window : System.Windows.Forms.IWin32Window
        {
            public Win32Window(IntPtr handle) => Handle = handle;

            public IntPtr Handle { get; }
        }
    }
}
