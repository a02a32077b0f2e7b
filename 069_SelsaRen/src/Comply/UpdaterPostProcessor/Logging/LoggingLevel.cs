/*
 * Severity thresholds where higher is more severe; NoLogging's maximum value blocks every level.
 */
namespace SelsaRen.Comply.UpdaterPostProcessor.Logging
{
    public enum LoggingLevel
    {
        NoLogging = int.MaxValue,
        All       = 0,
        Trace     = 1,
        Debug     = 2,
        Information     = 3,
        Warning   = 4,
        Error     = 5,
        Fatal     = 6
    }
}
