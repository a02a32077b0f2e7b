namespace SelsaRen.Comply.Reports.Shared
{
    /// <summary>
    /// The console's reports (006) read their rows from the central: a report there opens no repository connection.
    /// </summary>
    public abstract partial class ReportBase<T>
    {
        internal ReportBase()
        {
        }
    }
}
