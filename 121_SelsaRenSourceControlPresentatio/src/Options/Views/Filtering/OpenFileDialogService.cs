/*
 * File-open dialog service tied to the given parent window; it adds nothing beyond
 * FileDialogService.
 */
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public class OpenFileDialogService : FileDialogService<OpenFileDialog>
    {
        public OpenFileDialogService(IWin32Window parent) : base(parent)
        {
        }
    }
}
