/*
 * Kinds of chart axis scale: default, numeric, date-time or categories.
 */
namespace SelsaRen.Monitor.Reporting.Model
{
    public enum AxisType
    {
        Default,
        Numbers,
        DateTime,
        Categories
    }
}
