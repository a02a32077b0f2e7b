/*
 * Two constant message texts, one for no data in a time range and one for an unavailable query.
 */
namespace SelsaRen.Monitor.Reporting.Consts
{
    public static class Messages
    {
        public const string NoData = "No data for the selected time range";
        public const string ReportQueryUnavailable = "Query not available";
    }
}
