/*
 * Common (0) and Custom (1). This is a distinct type from Shared.ExportReportType.
 */
namespace SelsaRen.Comply.Reports.Shared.Cli
{
    public enum ExportReportType
    {
        Common,
        Custom
    }
}
