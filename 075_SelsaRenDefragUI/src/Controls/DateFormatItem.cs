/*
 * Pairs display text with a separate value string; both start null until set.
 */
namespace SelsaRen.Defrag.UI.Controls
{
    public class DateFormatItem
    {
        public string Display { get; set; }
        public string Value { get; set; }
    }
}
