/*
 * Chart kinds a report can draw: line, bar or pie.
 */
namespace SelsaRen.Monitor.Reporting.Model
{
    public enum ChartType
    {
        Line,
        Bar,
        Pie
    }
}
