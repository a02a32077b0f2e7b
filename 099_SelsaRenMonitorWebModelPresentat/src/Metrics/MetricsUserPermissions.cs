/*
 * Carries a list of MetricsViewModel entries to update, together with a user Guid.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Shared.Classes;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class MetricsUserPermissions
    {
        public List<MetricsViewModel> MetricsUpdateList { set; get; }
        public Guid UserId { get; set; }
    }
}
