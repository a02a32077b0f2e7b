using SelsaRen.Audit.Shared.Event;

namespace SelsaRen.Audit.Reports.Shared
{
    /// <summary>
    /// One event source of a report's simple filter and whether it is chosen, as 021's
    /// reports screen shows it.
    /// </summary>
    public class EventSourceParameterItem
    {
        public EventSources EventSource { get; set; }

        public bool IsSelected { get; set; }

        public string EventSourceName => EventSource.ToString();
    }
}
