using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// The values of a filter the report queries take
    /// </summary>
    public static class ReportFilterItemExtensions
    {
        /// <summary>
        /// The checked values of the filter
        /// </summary>
        public static ICollection<string> ExtractStringCollection(this IEnumerable<ReportFilterItem> items)
        {
            return items.Where(i => i.Checked).Select(i => i.Item).ToList();
        }
    }
}
