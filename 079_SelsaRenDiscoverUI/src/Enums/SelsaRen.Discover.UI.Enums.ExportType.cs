namespace SelsaRen.Discover.UI.Enums
{
    /// <summary>
    /// Specifies the report to be exported
    /// </summary>
    public enum ExportType
    {
        /// <summary>
        /// Server Usage
        /// </summary>
        ServerUsage,
        /// <summary>
        /// Top 10 Database by Size
        /// </summary>
        Top10DatabasesBySize,
        /// <summary>
        /// All Registed Objects
        /// </summary>
        AllRegisteredObjects
    }
}
