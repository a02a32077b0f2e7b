/*
 * A base for services that show a WinForms file dialog of type T, owned by a parent window, and
 * report the chosen path. Subclasses can adjust the dialog in PrepareDialog before it is shown.
 */
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain.Common;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public abstract class FileDialogService<T> : IGetFilePath where T : FileDialog, new()
    {
        private IWin32Window m_parent;

        protected FileDialogService(IWin32Window parent)
        {
            m_parent = parent;
        }

        public FileDialogResult GetFilePath()
        {
            var dialog = FiltersDialog<T>.Create();
            try
            {
                PrepareDialog(dialog);

                // Only an OK close counts as success. Any other result falls through to a failed
                // result, and the dialog is disposed on either path.
                if (dialog.ShowDialog(m_parent) == DialogResult.OK)
                {
                    return new FileDialogResult(true, dialog.FileName);
                }
            }
            finally
            {
                dialog?.Dispose();
            }

            return new FileDialogResultFailed();
        }

        protected virtual void PrepareDialog(T dialog)
        {
        }
    }
}
