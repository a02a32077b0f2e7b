using System;
using System.Collections.Generic;
using SelsaRen.Audit.Shared.Event;

namespace SelsaRen.Audit.Reports.Shared
{
    /// <summary>
    /// The event source values of the report filter.
    /// </summary>
    public class EventSourceParameterValue
    {
        public List<EventSourceParameterItem> EventSourceItems { get; set; } = new List<EventSourceParameterItem>();

        /// <summary>
        /// The event source named by the text (its name, in any case).
        /// </summary>
        public static EventSources EnumFromText(string text)
        {
            return (EventSources)Enum.Parse(typeof(EventSources), text, true);
        }
    }
}
