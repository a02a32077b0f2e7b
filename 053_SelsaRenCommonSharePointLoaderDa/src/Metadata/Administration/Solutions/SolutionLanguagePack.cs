using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions
{
    public class SolutionLanguagePack : PersistedBaseItem
    {
        internal SolutionLanguagePack(object spObject): base(spObject)
        {
        }

        /// <summary>
        /// Gets a list of servers in the farm where this solution is deployed (SPServer). Indicates where the solution is currently deployed or being deployed, not all servers that
        /// may be available in the farm to make these deployments.
        /// </summary>
        [Topology]
        public List<ServerMetadata> DeployedServers
        {
            // Only servers where the language pack is deployed or being deployed, not every server
            // in the farm.
            get; internal set;
        }

        /// <summary>
        /// Gets an enumerator of the SharePoint web applications where the language pack is currently deployed (SPWebApplication).
        /// </summary>
        [Topology]
        public List<WebApplicationMetadata> DeployedWebApplications
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the server-side SharePoint deployment state of the language pack (SPSolutionDeploymentState).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SolutionDeploymentState DeploymentState
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the job status. (<see cref="RunningJobStatus"/>)
        /// </summary>
        [Ignore]
        [ExcludeFromCodeCoverage]
        internal RunningJobStatus? JobStatus { get; set; }

        /// <summary>
        /// The last operation result of the language pack (SPSolution.LastDeploymentResult)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SolutionOperationResult LastOperationResult
        {
            get; internal set;
        }

        /// <summary>
        /// Short description of language pack file and solution descriptor (SPSolutionFile).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PersistedBaseItem SolutionFile
        {
            // Holds only the persisted base fields of the solution file.
            get; internal set;
        }

        /// <summary>
        /// The identifier of the solution that this language pack belongs to (SPSolution.ID)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public System.Guid SolutionId
        {
            get; internal set;
        }
    }
}
