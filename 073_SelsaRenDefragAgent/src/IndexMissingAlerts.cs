/*
 * Periodically records missing-index alerts in the service log. StartAsync reads the interval
 * setting and starts a timer. Each Elapsed event stops the timer, asks the object info provider
 * for missing indexes and saves one informational log entry per index. It then re-reads the
 * interval and restarts the timer unless Stop was called meanwhile. m_stateLock ties m_stopped to
 * timer start and stop, so a pass finishing after Stop cannot restart the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;

namespace SelsaRen.Defrag.Agent
{
    public class IndexMissingAlerts : IStatisticsUpdater, IDisposable
    {
        private readonly System.Timers.Timer m_timer;
        private readonly object m_stateLock = new object();
        /// <summary>
        /// Starts true, so a pass that ends before StartAsync runs, or after Stop, leaves the timer
        /// off.
        /// </summary>
        private bool m_stopped = true;
        private readonly IDataContextFactory m_dataContextFactory;
        private readonly ISqlObjectInfoProvider m_sqlObjectInfoProvider;

        public ScanDensity ScanDensity { get; set; }

        /// <summary>
        /// Builds a SqlObjectInfoProvider from the SQL service and the same context factory.
        /// </summary>
        public IndexMissingAlerts(IDataContextFactory dataContextFactory, ISqlService sqlService) : this(dataContextFactory, new SqlObjectInfoProvider(sqlService, dataContextFactory))
        {
        }

        public IndexMissingAlerts(IDataContextFactory dataContextFactory, ISqlObjectInfoProvider sqlObjectInfoProvider)
        {
            m_sqlObjectInfoProvider = sqlObjectInfoProvider;
            m_dataContextFactory = dataContextFactory;
            m_timer = new System.Timers.Timer();
            m_timer.Elapsed += UpdateAsync;
        }

        /// <summary>
        /// The interval is loaded before the lock is taken, so a failing settings read throws here
        /// and the timer is never started.
        /// </summary>
        public async Task StartAsync(CancellationToken cancellationToken)
        {
            await UpdateTimerIntervalAsync(cancellationToken);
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

        /// <summary>
        /// Unhooking the handler first stops later Elapsed events from starting new passes; a pass
        /// already running still reaches the restart check, where m_stopped blocks it.
        /// </summary>
        public void Dispose()
        {
            m_timer.Elapsed -= UpdateAsync;
            Stop();
            m_timer.Dispose();
        }

        /// <summary>
        /// Nothing awaits an async void event handler, so failures must be caught and logged here
        /// rather than allowed to escape.
        /// </summary>
        private async void UpdateAsync(object source, ElapsedEventArgs e)
        {
            try
            {
                // Stopping first keeps a slow pass from overlapping the next Elapsed event; a pass
                // that throws is logged and the timer is started again for the next pass.
                m_timer.Stop();
                await UpdateMissingAlertsAsync(CancellationToken.None, ScanDensity);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
            lock (m_stateLock)
            {
                if (!m_stopped)
                {
                    m_timer.Start();
                }
            }
        }

        private async Task UpdateTimerIntervalAsync(CancellationToken cancellationToken)
        {
            using (IDataContext db = m_dataContextFactory.Create())
            {
                // Example: a stored 300 becomes 300000 ms; 86400 seconds, one day, is the fallback
                // passed to the lookup.
                var interval = await db.Settings.TryGetValueAsync("IndexStatisticsUpdateInterval",
                    int.TryParse, 86400, cancellationToken);
                // Timer.Interval must be positive, so a stored zero or negative value uses the default.
                m_timer.Interval = TimeSpan.FromSeconds(interval > 0 ? interval : 86400).TotalMilliseconds;
            }
        }

        private async Task UpdateMissingAlertsAsync(CancellationToken cancellationToken, ScanDensity scanDensity)
        {
            await GetAlerts(cancellationToken);
            // Re-reading after each pass lets a changed setting take effect on the next restart
            // without calling StartAsync again.
            await UpdateTimerIntervalAsync(cancellationToken);
        }

        private async Task GetAlerts(CancellationToken cancellationToken)
        {
            List<ServiceLogEntry> Alerts = new List<ServiceLogEntry>();
            using (IDataContext db = m_dataContextFactory.Create())
            {

                // All entries are added as one batch and saved once; an empty result still calls
                // SaveChangesAsync with nothing added.
                IList<MissingIndex> indexes = await m_sqlObjectInfoProvider.GetMissingIndexes(cancellationToken);
                foreach (MissingIndex i in indexes)
                {
                    Alerts.Add(GenerateAlert(i));
                }

                db.ServiceLogEntries.AddRange(Alerts);
                await db.SaveChangesAsync();
            }
        }

        private ServiceLogEntry GenerateAlert(MissingIndex index)
        {
            // The resource message is filled with database, schema, table, impact and script, in
            // that order.
            return new ServiceLogEntry
            {
                Policy = "index",
                Description = "Missing index",
                Level = ServiceLogEntryLevel.Info,
                Message = string.Format(Properties.Resources.MissingIndexAlert, index.Database, index.Schema, index.Table, index.Impact, index.Script),
                Seen = false
            };
        }
    }
}
