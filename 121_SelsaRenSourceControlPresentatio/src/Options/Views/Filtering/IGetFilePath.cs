/*
 * Asks for a file path and returns the outcome as a FileDialogResult.
 */
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public interface IGetFilePath
    {
        FileDialogResult GetFilePath();
    }
}
