using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Supplies the load and log figures that decide whether a policy may run on a server now,
    /// before any index work starts.
    /// </summary>
    public interface IEnvironmentResourcesProvider
    {
        /// <summary>
        /// Check server CPU, HDD and RAM
        /// </summary>
        /// <returns>Task</returns>
        Task<EnvironmentResources> GetResourcesAsync(Server server, CancellationToken cancellationToken);

        /// <summary>
        /// Check number of pages
        /// </summary>
        /// <returns>Task<int></returns>
        Task<int> GetPageDensityAsync(Server server, Policy policy, CancellationToken cancellationToken);

        /// <summary>
        /// Check transaction log usage
        /// </summary>
        /// <returns>Task<int></returns>
        Task<int> GetTransactionLogUsageAsync(Server server, Policy policy, CancellationToken cancellationToken);

        /// <summary>
        /// Execute script on server
        /// </summary>
        /// <returns>Task<bool></returns>
        Task<bool> ExecuteScript(Server server, string script, CancellationToken cancellationToken);
    }
}
