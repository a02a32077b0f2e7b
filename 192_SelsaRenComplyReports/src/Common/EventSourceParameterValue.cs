namespace SelsaRen.Comply.Reports.Common
{
    using System.Collections.Generic;
    using System.Linq;
    using SelsaRen.Comply.Shared.Event;

    /// <summary>
    /// An event source the custom reports' "Event source" condition offers (006), checked or not.
    /// </summary>
    public class EventSourceParameterItem
    {
        public EventSources EventSource { get; set; }

        public bool IsSelected { get; set; }

        public string EventSourceName
        {
            get { return EventSource.ToString(); }
        }
    }

    /// <summary>
    /// The event sources a report filters on (016's design on the built EventSources): all but the internal one start
    /// checked; without showInternal the internal one is left out.
    /// </summary>
    public class EventSourceParameterValue
    {
        public EventSourceParameterValue(bool showInternal)
        {
            EventSourceItems = GetItems();
            if (!showInternal)
            {
                EventSourceItems.Remove(EventSourceItems.FirstOrDefault(i => i.EventSource == EventSources.Internal));
            }
        }

        public List<EventSourceParameterItem> EventSourceItems { get; set; }

        public IEnumerable<EventSources> SelectedEventSources
        {
            get { return EventSourceItems.Where(i => i.IsSelected).Select(i => i.EventSource); }
        }

        /// <summary>
        /// The source named eventSourceText (as EventSourceName shows it).
        /// </summary>
        public static EventSources EnumFromText(string eventSourceText)
        {
            return GetItems().First(esi => esi.EventSourceName == eventSourceText).EventSource;
        }

        private static List<EventSourceParameterItem> GetItems()
        {
            return new[] { EventSources.Trace, EventSources.Internal, EventSources.BeforeAfter }
                .Select(es => new EventSourceParameterItem { IsSelected = es != EventSources.Internal, EventSource = es }).ToList();
        }
    }
}
