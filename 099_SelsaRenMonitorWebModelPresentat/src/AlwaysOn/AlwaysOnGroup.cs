/*
 * Identifies one availability group by Guid and name and records whether it is monitored.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AlwaysOnGroup
    {
        public Guid GroupId { get; set; }
        public string AvailabilityGroup { get; set; }
        public bool IsMonitored { get; set; }
    }
}
