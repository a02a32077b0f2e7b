namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records
{
    /// <summary>
    /// Rows of the trigger's inserted or deleted table, read one at a time.
    /// </summary>
    public interface IRecordSource
    {
        /// <summary>
        /// The next row, or null after the last one.
        /// </summary>
        RecordWrapper NextRecord();

        int RecordCount();
    }
}
