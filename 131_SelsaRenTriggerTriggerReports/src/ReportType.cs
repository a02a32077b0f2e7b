namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// The three reports on the audited data: every change, changes summed up, and schema (DDL) changes
    /// </summary>
    public enum ReportType
    {
        Standard,
        Aggregate,
        Ddl
    }
}
