using System;
using System.Collections.Generic;
using SelsaRen.Audit.Shared.Reports;
using SelsaRen.Audit.Shared.Types.Entities;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Carries one page of events for a report. The reply also holds the total count, the page
    /// actually returned, and the request that was sent.
    /// </summary>
    [Serializable]
    public class CommReportEventsListMessage : CommMessageBase
    {
        /// <summary>
        /// The request is kept so the reply can be matched to the page the client asked for.
        /// </summary>
        public CommReportEventsListMessage(PagedReportDataRequest pagedReportDataRequest)
        {
            // ResultingPageNumber can differ from the page asked for, so read the page from the
            // reply, not from this request.
            PagedReportDataRequest = pagedReportDataRequest;
        }

        /// <summary>
        /// Initializes the <see cref="CommReportEventsListMessage"/>
        /// </summary>
        public CommReportEventsListMessage()
        {
        }

        /// <summary>
        /// List of event records
        /// </summary>
        public List<EventView> Events { get; set; }

        /// <summary>
        /// Total number of events for the given report criteria
        /// </summary>
        public long TotalCount { get; set; }

        /// <summary>
        /// The actual page number which the server has returned the events for
        /// </summary>
        public int ResultingPageNumber { get; set; }

        /// <summary>
        /// List of before/after records for selected events
        /// </summary>
        public List<BeforeAfterChangeView> Changes { get; set; }

        /// <summary>
        /// The original <see cref="PagedReportDataRequest"/> send by the client
        /// </summary>
        public PagedReportDataRequest PagedReportDataRequest { get; set; }
    }
}
