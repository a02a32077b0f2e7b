/*
 * Lists the report export formats PDF, XLS, DOC and CSV, with PDF as zero.
 */
namespace SelsaRen.Audit.UI.Shared.Classes
{
    public enum ExportFormatType
    {
        PDF = 0,
        XLS,
        DOC,
        CSV
    }
}
