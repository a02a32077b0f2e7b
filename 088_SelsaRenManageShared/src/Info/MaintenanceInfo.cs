/*
 * Holds whether a maintenance entry is active, its type, and its date range.
 */
using System;

namespace SelsaRen.Manage.Shared.Info
{
   public class MaintenanceInfo
    {
        public bool Active { get; set; }

        public SelsaRen.Manage.Shared.Enums.MaintenanceType MaintenanceType { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }
    }
}
