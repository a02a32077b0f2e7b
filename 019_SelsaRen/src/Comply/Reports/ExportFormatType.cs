/*
 * Lists the file formats a report can be exported to.
 */
namespace SelsaRen.Comply.Reports
{
    public enum ExportFormatType
    {
        PDF,
        XLS,
        DOC,
        CSV
    }
}
