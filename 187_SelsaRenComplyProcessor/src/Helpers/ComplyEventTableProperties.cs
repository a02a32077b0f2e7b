namespace SelsaRen.Comply.Processor.Helpers
{
    /// <summary>
    /// COMPLy_EventData values.
    /// </summary>
    internal static class ComplyEventTableProperties
    {
        /// <summary>
        /// The column count
        /// </summary>
        internal const int COLUMN_COUNT = 38;
    }
}
