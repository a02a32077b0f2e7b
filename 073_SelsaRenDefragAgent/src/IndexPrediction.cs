using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// On a timer, fits the recorded statistics of each index and logs an alert for an index
    /// whose fragmentation or size is about to reach a limit.
    /// </summary>
    class IndexPrediction : IDisposable, IStatisticsUpdater
    {
        private readonly Timer m_timer;
        private readonly object m_stateLock = new object();
        private bool m_stopped = true;
        private readonly IDataContextFactory m_dataContextFactory;
        private readonly ISqlService m_sqlService;

        public IndexPrediction(IDataContextFactory dataContextFactory, ISqlService sqlService)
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
                await PredictAsync(CancellationToken.None);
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

        private async Task PredictAsync(CancellationToken cancellationToken)
        {
            using (var dataContext = m_dataContextFactory.Create())
            {
                var entries = await dataContext.IndexStatisticsEntries.ToArrayAsync(cancellationToken);
                var indices = await dataContext.Indices.ToDictionaryAsync(i => i.Id, cancellationToken);

                foreach (var group in entries.GroupBy(s => s.IndexId))
                {
                    Index index;
                    // A trend needs two points at least.
                    if (group.Count() < 2 || !indices.TryGetValue(group.Key, out index))
                    {
                        continue;
                    }

                    dataContext.ServiceLogEntries.AddRange(CreateAlerts(index, group));
                }
                await dataContext.SaveChangesAsync(cancellationToken);
            }
            await UpdateIntervalAsync(cancellationToken);
        }

        /// <summary>
        /// The alerts for one index from its statistics entries, oldest first.
        /// </summary>
        internal static IEnumerable<ServiceLogEntry> CreateAlerts(Index index, IEnumerable<IndexStatisticsEntry> statistics)
        {
            var dateFrag = statistics
                .OrderBy(s => s.DateTime)
                .Select(s => new DateFrag { Date = s.DateTime, Fragmentation = s.Fragmentation, Size = s.IndexSize })
                .ToList();
            var prediction = new Prediction(index, dateFrag);

            foreach (PredictionType type in Enum.GetValues(typeof(PredictionType)))
            {
                if (prediction.IsForAlert(type))
                {
                    yield return prediction.GenerateAlert(type);
                }
            }
        }

        public void Dispose()
        {
            this.m_timer.Elapsed -= this.UpdateAsync;
            this.Stop();
            this.m_timer.Dispose();
        }
    }
}
