/*
 * Opens the DevExpress folder picker and returns the chosen path. Before building the dialog,
 * ShowDialog always writes a default height and width, scaled for DPI, into the current user's
 * registry key for that dialog, so it opens at a known size. If the user cancels, the path passed
 * in comes back unchanged.
 */
using System;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using DevExpress.Utils.CommonDialogs;
using System.Windows.Forms;
using SelsaRen.Common.UI.Classes;

namespace SelsaRen.Manage.UI.Classes
{
    public class FolderBrowserHelper
    {
        /// <summary>
        /// Initializes the default dialog size in registry.
        /// </summary>
        public static void InitializeDefaultDialogSizeInRegistry()
        {
            // Any registry failure, such as denied access, is swallowed so the dialog still opens,
            // only without the stored size.
            try
            {
                RegistryKey subkey = Registry.CurrentUser.OpenSubKey(@"Software\Developer Express\Dialogs\FolderBrowserForm", true);
                if (subkey == null)
                    subkey = Registry.CurrentUser.CreateSubKey(@"Software\Developer Express\Dialogs\FolderBrowserForm");
                object formHeight = subkey.GetValue("FormHeight");
                // The height is rewritten when it is missing or parses to an integer other than
                // the DPI-scaled 380; a stored value that does not parse as an integer is left as
                // it is.
                if (formHeight == null || (int.TryParse(formHeight.ToString(), out int formHeightParsedValue) && formHeightParsedValue != HighDpi.GetSizeDpiScaled(380)))
                    subkey.SetValue("FormHeight", HighDpi.GetSizeDpiScaled(380));
                object formWidth = subkey.GetValue("FormWidth");
                if (formWidth == null || (int.TryParse(formWidth.ToString(), out int formWidthParsedValue) && formWidthParsedValue != HighDpi.GetSizeDpiScaled(340)))
                    subkey.SetValue("FormWidth", HighDpi.GetSizeDpiScaled(340));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="parentForm">The parent form.</param>
        /// <param name="previousPath">The previous path.</param>
        /// <param name="description">The description.</param>
        /// <param name="dialogStyle">The dialog style.</param>
        /// <returns></returns>
        public static string ShowDialog(IWin32Window parentForm, string previousPath = "", string description = "", FolderBrowserDialogStyle dialogStyle = FolderBrowserDialogStyle.Default)
        {
            InitializeDefaultDialogSizeInRegistry();
            
                using (XtraFolderBrowserDialog dialog = new XtraFolderBrowserDialog())
                {
                    dialog.Description = description;
                    dialog.SelectedPath = previousPath;
                    dialog.DialogStyle = dialogStyle;

                    if (dialog.ShowDialog(parentForm) == DialogResult.OK)
                    {
                        return dialog.SelectedPath;
                    }
                    else
                    {
                        // Cancel or close returns the path passed in, so callers can assign the
                        // result without checking it.
                        return previousPath;
                    }
                }
            
        }
    }
}
