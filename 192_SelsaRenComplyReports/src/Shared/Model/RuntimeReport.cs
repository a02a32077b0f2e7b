/*
 * Adds nothing to ReportBase; its constructor only forwards the connection string and manager
 * context.
 */
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Reports.Shared.Model
{
    public class RuntimeReport<T> : ReportBase<T> where T : ReportDefinition
    {
        public RuntimeReport(string connectionString, ManagerContext managerContext)
            : base(connectionString, managerContext)
        {
        }
    }
}
