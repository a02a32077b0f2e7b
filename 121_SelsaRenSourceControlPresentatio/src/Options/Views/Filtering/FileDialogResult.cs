/*
 * Carries the outcome of asking for a file path: whether it succeeded and, if so, the chosen path.
 */
namespace SelsaRen.SourceControl.Presentation.Options.Views.Filtering
{
    public class FileDialogResult
    {
        public FileDialogResult(bool success, string filePath)
        {
            Success = success;
            FilePath = filePath;
        }

        public string FilePath { get; }

        public bool Success { get; }
    }

    public class FileDialogResultFailed : FileDialogResult
    {
        /// <summary>
        /// A failure always carries an empty path, never null.
        /// </summary>
        public FileDialogResultFailed() : base(false, string.Empty)
        {
        }
    }
}
