using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Shared.Packages
{
    /// <summary>
    /// The event fields the console's custom reports filter on besides the captured ones (006): where the event came from
    /// and the data source (repository) it is read from. Not packed: nothing captured fills them.
    /// </summary>
    public partial class AuditEvent
    {
        public EventSources EventSource { get; set; }

        public string DataSourceName { get; set; }
    }
}
