/*
 * Pairs a dotless file extension with a file-dialog filter in "description|*.ext" form; both stay
 * settable after construction.
 */
namespace SelsaRen.Comply.Reports
{
    public class ExportFormat
    {
        public string Extension { get; set; }
        public string FileDialogFilter { get; set; }

        public ExportFormat(string extension, string fileDialogFilter)
        {
            Extension = extension;
            FileDialogFilter = fileDialogFilter;
        }
    }
}
