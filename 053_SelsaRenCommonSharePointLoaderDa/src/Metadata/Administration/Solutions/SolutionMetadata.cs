using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions
{
    /// <summary>
    /// Provides access to the properties of SPSolution
    /// </summary>
    public class SolutionMetadata : PersistedBaseItem
    {
        /// <summary>
        /// Internal reference to the wrapped SPSolution, shared with JobStatus below.
        /// </summary>
        internal SPSolution spSolution;

        // Internal constructor
        internal SolutionMetadata(object spObject) : base(spObject)
        {
            // Kept so JobStatus can read live job state. It is null when the wrapped object is not
            // an SPSolution.
            spSolution = spObject as SPSolution;
        }

        /// <summary>
        /// Gets a Boolean value that returns whether this solution contains a policy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public bool ContainsCasPolicy
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets a list of servers in the farm where this solution is deployed (SPServer). Indicates where the solution is currently deployed or being deployed, not all servers that
        /// may be available in the farm to make these deployments.
        /// </summary>
        [Topology]
        public List<ServerMetadata> DeployedServers
        {
            get; internal set;
        }

        /// <summary>
        /// Gets a list of SharePoint web applications where the solution is currently deployed or being deployed.
        /// </summary>
        [Topology]
        public List<WebApplicationMetadata> DeployedWebApplications
        {
            get; internal set;
        }

        /// <summary>
        /// Gets the server-side SharePoint deployment state of the solution.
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
        internal RunningJobStatus? JobStatus
        {
            // Computed on every read from the live solution, so the value can differ between
            // reads.
            get
            {
                // JobStatus is read only when a job exists. Otherwise the status is null rather
                // than a default enum value.
                if (spSolution != null && spSolution.JobExists)
                {
                    try
                    {
                        var jobStatusAsType = typeof(RunningJobStatus);
                        var jobStatus = spSolution.JobStatus;
                        // The SharePoint status is mapped to RunningJobStatus by name, ignoring
                        // case. A name with no match throws and ends up as null.
                        return (RunningJobStatus?)System.Enum.Parse(jobStatusAsType, jobStatus.ToString(), true);
                    }
#pragma warning disable S2486
                    catch
                    {
                        // Nothing bad happens here, it will return null
                    }
#pragma warning restore S2486
                }

                return null;
            }
        }

        /// <summary>
        /// Gets a list of SharePoint language packs deployed in the solution.
        /// </summary>
        [Topology]
        public List<SolutionLanguagePack> LanguagePacks
        {
            get; internal set;
        }

        /// <summary>
        /// The last operation result of the solution (SPSolution.LastDeploymentResult)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SolutionOperationResult LastOperationResult
        {
            get; internal set;
        }

        /// <summary>
        /// Short description of wsp file and solution descriptor (SPSolutionFile).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PersistedBaseItem SolutionFile
        {
            get; internal set;
        }

        /// <summary>
        /// The identifier of the solution (SPSolution.ID)
        /// </summary>
        [ExcludeFromCodeCoverage]
        public System.Guid SolutionId
        {
            get; internal set;
        }
    }
}
