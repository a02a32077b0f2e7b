/*
 * Names the kinds of work an Activity records. Each member carries a Description text, which
 * Activity.ToString reads through GetDescription.
 */
using System.ComponentModel;

namespace SelsaRen.Manage.Shared.Activities
{
    public enum ActionType
    {
        [Description("Server discovery")]
        ServerDiscovery,
        [Description("Health check")]
        HealthCheck,
        [Description("Snapshot")]
        Snapshot,
        [Description("Comparison")]
        Comparison,
        [Description("Documentation")]
        Documentation,
        [Description("FixSQL")]
        FixSql
    }
}
