namespace SelsaRen.Audit.BeforeAfter.AppLogic.LegacyConversion
{
    /// <summary>
    /// Change to a row
    /// </summary>
    public class LegacyChangeData
    {
        /// <summary>
        /// Identifying key values of the row
        /// </summary>
        public string RowKey { get; set; }
        /// <summary>
        /// Name of column affected by the change
        /// </summary>
        public string Column { get; set; }
        /// <summary>
        /// Value before the change; null for inserts
        /// </summary>
        public string OldValue { get; set; }
        /// <summary>
        /// Value after the change; null for deletes
        /// </summary>
        public string NewValue { get; set; }
    }
}
