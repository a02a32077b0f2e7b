using System;
using System.Data;
using System.Linq;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// The console's event rows (006): the central sends the before/after changes beside the events; an event with changes
    /// shows them as its row details.
    /// </summary>
    public partial class EventView
    {
        /// <summary>
        /// Where the event came from (EventSources); the custom reports filter on it.
        /// </summary>
        [NotReplicated]
        public int EventSource { get; set; }

        /// <summary>
        /// The changes sent with the page of events; set by the console for every event of the page.
        /// </summary>
        [NotReplicated]
        public BeforeAfterDataSource BeforeAfterDataSource { get; set; }

        /// <summary>
        /// Whether the changes sent with this event's page hold any for this event.
        /// </summary>
        [NotReplicated]
        public bool IsBeforeAfterDetailsVisible
        {
            get { return BeforeAfterDataSource != null && BeforeAfterDataSource.BeforeAfterChanges != null && BeforeAfterDataSource.BeforeAfterChanges.Any(c => c.BeforeAfterEventId == Id); }
        }

        [NotReplicated]
        public DataTable BeforeAfterChanges
        {
            get
            {
                if (IsBeforeAfterDetailsVisible)
                {
                    return BeforeAfterDataSource.GetReportAfterData(Id, (OperationType)Operation.Value);
                }

                return null;
            }
        }

        public string GetRowDetailsAsString()
        {
            if (IsBeforeAfterDetailsVisible)
            {
                return BeforeAfterDataSource.GetBeforeAfterDataAsString();
            }

            return TextData + (IsAccessedObjectsListVisible ? Environment.NewLine + AccessedObjectsListText : "");
        }
    }
}
