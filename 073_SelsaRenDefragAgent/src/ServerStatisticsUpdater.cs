/*
 * Periodically records memory, processor and disk usage for every stored server and deletes
 * statistics older than a configured age. StartAsync reads the interval setting and then starts a
 * timer. Each tick stops the timer, runs one collection pass, re-reads the interval and restarts
 * the timer only if Stop has not been called. The shared lock and stopped flag coordinate that
 * restart with Stop. Dispose detaches the handler before stopping and disposing the timer.
 */
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace SelsaRen.Defrag.Agent
{
    class ServerStatisticsUpdater : IDisposable, IStatisticsUpdater
    {
        private readonly Timer m_timer;
        private readonly object m_stateLock = new object();
        /// <summary>
        /// Starts true and becomes false only in StartAsync; the tick handler reads it under
        /// m_stateLock to decide whether to restart the timer.
        /// </summary>
        private bool m_stopped = true;
        private readonly IDataContextFactory m_dataContextFactory;
        private readonly ISqlService m_sqlService;

        public ServerStatisticsUpdater(IDataContextFactory dataContextFactory)
            : this(dataContextFactory, new SqlService())
        {
        }

        public ServerStatisticsUpdater(IDataContextFactory dataContextFactory, ISqlService sqlService)
        {
            m_dataContextFactory = dataContextFactory;
            m_sqlService = sqlService;

            m_timer = new Timer();
            m_timer.Elapsed += UpdateAsync;
        }

        public async Task StartAsync(CancellationToken cancellationToken)
        {
            await UpdateIntervalAsync(cancellationToken);
            lock (m_stateLock)
            {
                m_stopped = false;
                m_timer.Start();
            }
        }

        public void Stop()
        {
            lock (m_stateLock)
            {
                m_stopped = true;
                m_timer.Stop();
            }
        }

        private async Task UpdateIntervalAsync(CancellationToken cancellationToken)
        {
            using (var dataContext = m_dataContextFactory.Create())
            {
                // The interval is in seconds and defaults to 86400 (one day) when the setting is
                // missing or unparseable.
                var interval = await dataContext.Settings.TryGetValueAsync("ServerStatisticsUpdateInterval", int.TryParse, 86400, cancellationToken);
                // Values of zero or below also fall back to one day; for example, 3600 gives an
                // interval of 3,600,000 ms.
                m_timer.Interval = TimeSpan.FromSeconds(interval > 0 ? interval : 86400).TotalMilliseconds;
            }
        }

        private async void UpdateAsync(object source, ElapsedEventArgs e)
        {
            // Stopping first means the timer cannot fire another pass while this one is still
            // awaiting.
            m_timer.Stop();
            try
            {
                await UpdateServerStatisticsAsync(CancellationToken.None);
            }
            catch (Exception)
            {
            }
            // Restarting under the lock means that once Stop has set the flag, the timer stays
            // stopped.
            lock (m_stateLock)
            {
                if (!m_stopped)
                {
                    m_timer.Start();
                }
            }
        }

        private async Task UpdateServerStatisticsAsync(CancellationToken cancellationToken)
        {
            using (var dataContext = m_dataContextFactory.Create())
            {
                var servers = await dataContext.Servers.ToArrayAsync(cancellationToken);

                var now = DateTimeOffset.UtcNow;
                // Defaults to 2592000 seconds (30 days), so entries dated before now minus 30 days
                // become the removal cutoff.
                var removeInterval = await dataContext.Settings.TryGetValueAsync("RemoveStatisticsAfter", int.TryParse, 2592000, cancellationToken);
                var oldStatisticsInterval = now - TimeSpan.FromSeconds(removeInterval);

                foreach (var server in servers)
                {
                    // Each server is collected separately, so one server that fails adds no entry
                    // but the others are still recorded.
                    try
                    {
                        var r = await m_sqlService.GetEnviromentResourcesAsync(server, cancellationToken);
                        dataContext.ServerStatisticsEntries.Add(new ServerStatisticsEntry
                        {
                            DateTime = DateTimeOffset.UtcNow,
                            ServerId = server.Id,
                            MemoryUsage = r.MemoryUsage,
                            ProcessorLoad = r.ProcessorLoad,
                            HardDiskUsage = r.HardDiskUsage
                        });
                    }
                    catch (Exception)
                    {
                    }
                }
                // New entries are saved before old ones are queried, so the deletion pass works on
                // persisted data.
                await dataContext.SaveChangesAsync(cancellationToken);

                var oldItems = await dataContext.ServerStatisticsEntries.Where(s => s.DateTime < oldStatisticsInterval).ToArrayAsync(cancellationToken);
                dataContext.ServerStatisticsEntries.RemoveRange(oldItems);
                await dataContext.SaveChangesAsync(cancellationToken);
            }
            // Re-reading the interval lets a changed setting apply from the next tick; a failure
            // earlier in the pass skips this step.
            await UpdateIntervalAsync(cancellationToken);
        }

        public void Dispose()
        {
            this.m_timer.Elapsed -= this.UpdateAsync;
            // Stop sets the flag, so a pass that is still running will not restart the timer.
            this.Stop();
            this.m_timer.Dispose();
        }
    }
}
