/*
 * Thin wrapper over ISqlService for reading server resources and running scripts. Each method
 * forwards its arguments and cancellation token unchanged, logs any failure, and rethrows it as
 * DefragAgentException. Callers therefore catch one exception type, whatever the SQL layer threw.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.Properties;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Exceptions;

namespace SelsaRen.Defrag.Agent
{
	public class EnvironmentResourcesProvider : IEnvironmentResourcesProvider
	{
		private readonly ISqlService m_sqlService;

		public EnvironmentResourcesProvider(ISqlService sqlService)
		{
			// A null service is rejected here, so the methods below never check it.
			if (sqlService == null)
			{
				throw new ArgumentNullException(nameof(sqlService));
			}
			m_sqlService = sqlService;
		}

		/// <summary>
		/// Retrieve resource information for current server
		/// </summary>
		public async Task<EnvironmentResources> GetResourcesAsync(Server server, CancellationToken cancellationToken)
		{
			try
			{
				return await m_sqlService.GetEnviromentResourcesAsync(server, cancellationToken);
			}
			catch (Exception ex)
			{
				// server?.Name lets the log and message still be formatted when server is null.
				// The original exception is kept as the inner exception.
				Logger.Error(Resources.ErrorGettingEnviromentResources, server?.Name);
				throw new DefragAgentException(string.Format(Resources.ErrorGettingEnviromentResources, server?.Name), ex);
			}
		}

		public async Task<int> GetPageDensityAsync(Server server, Policy policy, CancellationToken cancellationToken)
		{
			try
			{
				return await m_sqlService.GetPageDensityAsync(server, policy, cancellationToken);
			}
			catch (Exception ex)
			{
				Logger.Error(Resources.ErrorGettingEnviromentResources, server?.Name);
				throw new DefragAgentException(string.Format(Resources.ErrorGettingEnviromentResources, server?.Name), ex);
			}
		}

		public async Task<int> GetTransactionLogUsageAsync(Server server, Policy policy, CancellationToken cancellationToken)
		{
			try
			{
				return await m_sqlService.GetTransactionLogUsageAsync(server, policy, cancellationToken);
			}
			catch (Exception ex)
			{
				Logger.Error(Resources.ErrorGettingEnviromentResources, server?.Name);
				throw new DefragAgentException(string.Format(Resources.ErrorGettingEnviromentResources, server?.Name), ex);
			}
		}

        /// <summary>
        /// The database id list is passed through as given. On failure the exception is only
        /// logged, and the DefragAgentException thrown carries no inner exception.
        /// </summary>
        public async Task<int> GetTransLogUsageAsync(Server server, System.Collections.Generic.List<int?> dataBasesId, CancellationToken cancellationToken)
        {
            try
            {
                return await m_sqlService.GetTransLogUsageAsync(server, dataBasesId, cancellationToken);
            }
            catch (Exception ex)
            {
                Logger.Error(Resources.ErrorGettingEnviromentResources, ex);
                throw new DefragAgentException(string.Format(Resources.ErrorGettingEnviromentResources, server?.Name));
            }
        }

        public async Task<bool> ExecuteScript(Server server,string script, CancellationToken cancellationToken)
        {
            try
            {
                await m_sqlService.ExecuteScript(server, script, cancellationToken);
                // Success returns true. Failure always throws, so false is never returned.
                return true;
            }
            catch (Exception ex)
            {
                // Uses a fixed message rather than a resource string, and the thrown exception has
                // no inner exception.
                Logger.Error("Cannot execute policy script", ex);
                throw new DefragAgentException("Cannot execute policy script");
            }


        }


    }
}
