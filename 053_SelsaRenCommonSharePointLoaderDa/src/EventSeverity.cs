namespace SelsaRen.Common.SharePointLoader.Data
{
    /// <summary>
    /// Holds the severity of a problem met while reading a setting (BaseError.EventType).
    /// </summary>
    public static class DiagnosticsService
    {
        public enum EventSeverity
        {
            Error,
            Warning
        }
    }
}
