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
    /// <summary>
    /// Reads the fragmentation and size of every index in the repository on a timer and keeps
    /// them as statistics entries, then deletes entries older than the retention setting.
    /// </summary>
    class IndexStatisticsUpdater : IDisposable, IStatisticsUpdater
    {
        private readonly Timer m_timer;
        private readonly object m_stateLock = new object();
        private bool m_stopped = true;
        private readonly IDataContextFactory m_dataContextFactory;
        private readonly ISqlService m_sqlService;

        public ScanDensity ScanDensity { get; set; }

        public IndexStatisticsUpdater(IDataContextFactory dataContextFactory, ISqlService sqlService)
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
                var interval = await dataContext.Settings.TryGetValueAsync("IndexStatisticsUpdateInterval", int.TryParse, 86400, cancellationToken);
                m_timer.Interval = TimeSpan.FromSeconds(interval > 0 ? interval : 86400).TotalMilliseconds;
            }
        }

        private async void UpdateAsync(object source, ElapsedEventArgs e)
        {
            m_timer.Stop();
            try
            {
                await UpdateIndexStatisticsAsync(CancellationToken.None);
            }
            catch (Exception)
            {
            }
            lock (m_stateLock)
            {
                if (!m_stopped)
                {
                    m_timer.Start();
                }
            }
        }

        private async Task UpdateIndexStatisticsAsync(CancellationToken cancellationToken)
        {
            using (var dataContext = m_dataContextFactory.Create())
            {
                var indices = await dataContext.Indices
                    .Include(i => i.Table.Database.Server)
                    .ToArrayAsync(cancellationToken);

                var now = DateTimeOffset.UtcNow;
                var removeInterval = await dataContext.Settings.TryGetValueAsync("RemoveStatisticsAfter", int.TryParse, 2592000, cancellationToken);
                var oldStatisticsInterval = now - TimeSpan.FromSeconds(removeInterval);

                foreach (var index in indices)
                {
                    // An index that can't be read this time is skipped; the others are still
                    // recorded.
                    try
                    {
                        await m_sqlService.RefreshIndexAsync(index, cancellationToken, ScanDensity);
                        dataContext.IndexStatisticsEntries.Add(new IndexStatisticsEntry
                        {
                            IndexId = index.Id,
                            DateTime = now,
                            Fragmentation = index.Fragmentation,
                            IndexSize = index.IndexSize,
                            Pages = index.Pages
                        });
                    }
                    catch (Exception)
                    {
                    }
                }
                await dataContext.SaveChangesAsync(cancellationToken);

                var oldItems = await dataContext.IndexStatisticsEntries.Where(s => s.DateTime < oldStatisticsInterval).ToArrayAsync(cancellationToken);
                dataContext.IndexStatisticsEntries.RemoveRange(oldItems);
                await dataContext.SaveChangesAsync(cancellationToken);
            }
            await UpdateIntervalAsync(cancellationToken);
        }

        public void Dispose()
        {
            this.m_timer.Elapsed -= this.UpdateAsync;
            this.Stop();
            this.m_timer.Dispose();
        }
    }
}
