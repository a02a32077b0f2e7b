namespace SelsaRen.Monitor.Shared.Classes
{
    /// <summary>
    /// How a custom report item shows its metric.
    /// </summary>
    public enum ReportShowAsType
    {
        LineGraph,
        StackedAreaGraph,
        StackedBarGraph,
        Table
    }
}
