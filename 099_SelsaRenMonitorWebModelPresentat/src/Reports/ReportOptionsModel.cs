/*
 * Options for one report, keyed by ReportId: lists of start and end dates and the selectable
 * items.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports
{
    public class ReportOptionsModel
    {
        public Guid ReportId { get; set; }

        /// <summary>
        /// Neither date list is initialised here, so both are null until a caller assigns them.
        /// </summary>
        public List<DateTimeOffset> StartDates { get; set; }
        public List<DateTimeOffset> EndDates { get; set; }
        public ViewForSelectElement ReportItems { get; set; }
    }
}
