/*
 * Two boolean switches for resolving, plus an email profile Guid that is Guid.Empty when unset.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class AlertOptionsViewModel
    {
        public bool ForceCommentsOnResolve { get; set; }

        public bool GenerateReportOnResolve { get; set; }

        public Guid EmailProfile { get; set; }
    }
}
