/*
 * Serializable message built around a PagedReportDataRequest. It also holds lists of EventView and
 * BeforeAfterChangeView items, a total count and a resulting page number. The constructor sets
 * only the request, so the lists stay null and the numbers zero until their setters run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportEventsListMessage : CommMessageBase
    {
        public CommReportEventsListMessage(PagedReportDataRequest pagedReportDataRequest)
        {
            PagedReportDataRequest = pagedReportDataRequest;
        }

        public CommReportEventsListMessage()
        {
            
        }

        public PagedReportDataRequest PagedReportDataRequest { get; set; }

        public List<EventView> Events { get; set; }
        public List<BeforeAfterChangeView> Changes { get; set; }

        public long TotalCount { get; set; }

        public int ResultingPageNumber { get; set; }
    }
}
