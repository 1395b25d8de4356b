using System;
using System.Windows.Interop;
using Microsoft.Win32;
using Belrilio.Interop;

namespace Belrilio.UI
{
    /// <summary>
    /// Opens the edit dialogs as modal windows owned by the host's window.
    /// </summary>
    internal static class EditDialogs
    {
        /// <summary>
        /// The rows after OK, null after Cancel.
        /// </summary>
        internal static AttEditResEntry[]? ShowEditAttsDialog(IntPtr hwndParent, string[] names)
        {
            var window = new EditAttsWindow(names);
            var interopHelper = new WindowInteropHelper(window);
            interopHelper.Owner = hwndParent;
            return window.ShowDialog() == true ? window.Result : null;
        }

        /// <summary>
        /// The names the files take in the archive, then the .zip path; (null, null) when either
        /// dialog is cancelled.
        /// </summary>
        internal static (AttEditResEntry[]?, string?) ShowZipAttsDialog(IntPtr hwndParent, string[] names)
        {
            var res = ShowEditAttsDialog(hwndParent, names);
            if (res == null) return (null, null);

            var saveDialog = new SaveFileDialog
            {
                Filter = "Zip archives (*.zip)|*.zip",
                DefaultExt = ".zip",
                AddExtension = true
            };
            return saveDialog.ShowDialog() == true ? (res, saveDialog.FileName) : (null, null);
        }
    }
}
