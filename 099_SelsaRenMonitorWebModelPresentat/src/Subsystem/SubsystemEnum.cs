/*
 * Subsystem kinds have explicit, non-contiguous values 1, 2, 3, 6, 8 and 9, each with a display
 * Description. From ServerOverview at 10 the values run on implicitly, ending with WmiPerfCounters
 * at 22, and these have no Description.
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem
{
    public enum SubsystemEnum
    {
        [Description("System")]
        System = 1,

        [Description("SQL Server")]
        SQLServer = 2,

        [Description("Database")]
        Database = 3,

        [Description("Query")]
        Query = 6,

        [Description("Wait stats")]
        Waits = 8,

        [Description("Indexes")]
        Indexes = 9,
        ServerOverview = 10,
        QueryActivity,
        ClusterManagement,
        Clustering,
        DatabaseMail,
        DatabaseUsage,
        Instrumentation,
        Processes,
        Resources,
        SqlServerStatus,
        Volumes,
        Windows,
        WmiPerfCounters
    }
}
