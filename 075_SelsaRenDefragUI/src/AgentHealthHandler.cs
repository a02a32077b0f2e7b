using System;
using System.Data.Entity;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Annotations;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Properties;

namespace SelsaRen.Defrag.UI
{
	/// <summary>
	/// Handles communication failures with the agent, and through IsHandledException also socket
	/// errors, by polling CheckExceptionAsync on the reconnect interval.
	/// </summary>
	internal class AgentHealthHandler : ExceptionHandler<CommunicationException>
	{
		public AgentHealthHandler(double reconnectIntervalSec)
			: base(reconnectIntervalSec, true)
		{
		}

		public event EventHandler Connected;
		public event EventHandler RepositoryError;
		public event EventHandler Disconnected;
		public event AgentLogEntryEventHandler NewLogEntry;

		/// <summary>
		/// MinValue marks that no poll has found an entry yet, so the first entry found sets the
		/// baseline without raising NewLogEntry.
		/// </summary>
		DateTimeOffset m_latestLogEntry = DateTimeOffset.MinValue;

		/// <summary>
		/// Checks if the exception is handled, ignores the exception if it isn't and starts the reconnect timer
		/// </summary>
		protected override bool IsHandledException(Exception ex)
		{
			return base.IsHandledException(ex) ||
				ex is SocketException;
		}

		/// <summary>
		/// This method checks for errors with the communication with the agent as well as Repository corruption asynchronously and fires
		/// appropriate events if it finds any
		/// </summary>
		protected override async Task<bool> CheckExceptionAsync()
		{
			// Connection status check
			AgentConfigurationError agentConfigurationStatus;
			try
			{
				using (var configurationService = Program.Services.ConfigurationServiceFactory.Create())
				{
					agentConfigurationStatus = await configurationService.CheckConfigurationAsync();
				}

				OnConnected();
			}
			catch (Exception)
			{
				// Host or service not found
				OnDisconnected();
				// Returning false keeps the failure state active so the next interval checks
				// again.
				return false;
			}

			// Repository error -> clear & reinstall - exception continues
			if (agentConfigurationStatus.HasFlag(AgentConfigurationError.RepositoryError))
			{
				OnRepositoryError();
				// The repository flag also returns false, so the failure state stays active until
				// the agent reports a healthy repository.
				return false;
			}

			try
			{
				using (var db = Program.Services.DataContextFactory.Create())
				{
					ServiceLogEntry entry =
						await
							db.ServiceLogEntries.Where(e => e.Seen == false && e.DateTime > m_latestLogEntry).OrderByDescending(e => e.DateTime)
								.FirstOrDefaultAsync();

					if (entry != null)
					{
						// Example: on the first poll the watermark is still MinValue, so the
						// latest entry only becomes the watermark. A newer entry on a later poll
						// raises the event.
						bool notifySubscribers = m_latestLogEntry > DateTimeOffset.MinValue;
						m_latestLogEntry = entry.DateTime;

						if (notifySubscribers)
						{
							OnNewLogEntry(entry);
						}
					}
				}
			}
			catch (System.Data.Entity.Core.EntityException)
			{
				// Repository query failures are ignored here
			}

			// True means the connection and repository are healthy, whether or not the log query
			// worked.
			return true;
		}

		/// <summary>
		/// Fires new log entry event parametrized with ServiceLogEntry
		/// </summary>
		protected virtual void OnNewLogEntry(ServiceLogEntry entry)
		{
			// Copied to a local first, so a handler removed on another thread between the null
			// check and the call cannot cause a null reference.
			AgentLogEntryEventHandler handler = NewLogEntry;

			if (handler != null)
			{
				handler(this, new AgentLogEntryEventArgs(entry));
			}
		}

		/// <summary>
		/// Fires connected event
		/// </summary>
		protected virtual void OnConnected()
		{
			EventHandler handler = Connected;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Fires disconnected event
		/// </summary>
		protected virtual void OnDisconnected()
		{
			EventHandler handler = Disconnected;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Fires repository error event
		/// </summary>
		protected virtual void OnRepositoryError()
		{
			EventHandler handler = RepositoryError;

			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}

    public class AgentLogEntryEventArgs : EventArgs
    {
        public AgentLogEntryEventArgs([NotNull] ServiceLogEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            Entry = entry;
        }

        public ServiceLogEntry Entry { get; private set; }
    }
}
