/*
 * Lists the file formats a report can be exported to.
 */
namespace SelsaRen.Discover.UI.Enums
{
    public enum ExportFormat
    {
        Pdf = 0,
        Image = 1,
        Html = 2,
        Csv = 3,
        Xls = 4
    }
}
