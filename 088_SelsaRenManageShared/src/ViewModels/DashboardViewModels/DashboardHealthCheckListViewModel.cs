/*
 * One health-check row for a dashboard list. It combines rule and check ids, severity and result
 * enums, an ignore flag and a bool named Checker. ServerId is nullable, so a row may carry no
 * server.
 */
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.ViewModels.DashboardViewModels
{
    public class DashboardHealthCheckListViewModel
    {
        public bool Checker { get; set; }

        public int Id { get; set; }

        public int? ServerId { get; set; }

        public string Description { get; set; }

        public HealthCheckSeverityEnum Severity { get; set; }

        public HealthCheckResultEnum Result { get; set; }

        public bool IsIgnored { get; set; }

        public string Name { get; set; }

        public int RuleId { get; set; }
    }
}
