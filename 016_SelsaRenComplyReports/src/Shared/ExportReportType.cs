/*
 * Common (0) and Custom (1). This is a distinct type from Shared.Cli.ExportReportType.
 */
namespace SelsaRen.Comply.Reports.Shared
{
    public enum ExportReportType
    {
        Common,
        Custom
    }
}
