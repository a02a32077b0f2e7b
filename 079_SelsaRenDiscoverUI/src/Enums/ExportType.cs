/*
 * Names which report is being exported, choosing the default file-name prefix.
 */
namespace SelsaRen.Discover.UI.Enums
{
    public enum ExportType
    {
        ServerUsage = 0,
        Top10DatabasesBySize = 1
    }
}
