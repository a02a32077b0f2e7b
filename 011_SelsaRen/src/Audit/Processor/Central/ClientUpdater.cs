/*
 * Starts a background agent update for an instance address while letting only one update run per
 * address at a time. ScheduleClientUpdate checks the id, claims the address in the shared
 * dictionary and starts UpdateClient on a task. UpdateClient waits, then runs
 * PermanentAgentInstaller, logs the result and gives up the claim in finally.
 */
using SelsaRen.Audit.Shared.Communication;
using System;
using System.Collections.Concurrent;
using SelsaRen.Common.Logging;
using SelsaRen.Ssc.Communication;
using SelsaRen.Ssc.Installer;
using Server = SelsaRen.Audit.Shared.Ssc.AuditingInstanceInstaller;

namespace SelsaRen.Audit.Processor.Central
{
    public class ClientUpdater
    {
        /// <summary>
        /// Milliseconds to wait before each update starts: 5 * 1000 = 5000, which is five seconds.
        /// </summary>
        const int UPDATE_WAIT_DURATION = 5 * 1000;

        private static readonly Lazy<ClientUpdater> m_instance = new Lazy<ClientUpdater>(() => new ClientUpdater());

        /// <summary>
        /// Keys are the addresses with an update in progress; only the keys matter, and each value
        /// added is 1.
        /// </summary>
        private ConcurrentDictionary<string, byte> m_updatingInstances;

        private ClientUpdater()
        {
            m_updatingInstances = new ConcurrentDictionary<string, byte>();
        }

        public static ClientUpdater Instance { get { return m_instance.Value; } }

        public void ScheduleClientUpdate(AuditingCommunicationId id)
        {
            if (null == id)
            {
                Logger.Error("Unknown client connected for update");
                return;
            }
            if (null == id.FullInstanceName)
            {
                Logger.Error("Missing full instance name for update: {0}", id);
                return;
            }
            string fullSqlAddress = id.FullInstanceName.FullName;
            if (string.IsNullOrWhiteSpace(fullSqlAddress))
            {
                Logger.Error("Missing full instance name (full name) for update: {0}", id);
                return;
            }
            // TryAdd returns false if the address is already claimed, so a repeat request during a
            // run is dropped, not queued.
            if (!m_updatingInstances.TryAdd(fullSqlAddress, 1))
            {
                return;
            }
            // The caller returns at once; UpdateClient catches its own exceptions.
            System.Threading.Tasks.Task.Run(() => UpdateClient(fullSqlAddress));
        }

        private void UpdateClient(string fullSqlAddress)
        {
            try
            {
                System.Threading.Thread.Sleep(UPDATE_WAIT_DURATION);

                RemoteAgent remoteAgent = Server.GetRemoteAgentForCopyOnly(fullSqlAddress);
                PermanentAgentInstaller installer = new PermanentAgentInstaller(fullSqlAddress, remoteAgent);
                if (!installer.UpdateAgent())
                {
                    Logger.Error("Updating client {0} failed", fullSqlAddress);
                    return;
                }
                Logger.Error("Client {0} successfully updated", fullSqlAddress);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            finally
            {
                // Runs after success, failure or exception, so a later request for this address
                // can start a new update.
                Helper.TryRemove(m_updatingInstances, fullSqlAddress);
            }
        }
    }
}
