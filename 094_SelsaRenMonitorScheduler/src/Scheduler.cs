/*
 * Runs the measurement schedule as a singleton with two long-running loops, which Start launches
 * after initializing the cache and database manager. The main loop keeps a list of scheduled
 * measurements sorted by due time and rebuilds it whenever RefreshConfig has raised the refresh
 * counter. On each pass it takes the head; if that entry is due, it is moved to its next slot and
 * run on a pool task unless its previous run is still going. The second loop sends delayed alert
 * emails and fires the report callback every five seconds. Tester lets a test mode replace
 * measured values with scripted sequences read from watched files.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Core.Measurements;
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Monitor.Scheduler
{
	public class Scheduler : ISchedular
	{
		public delegate bool ScheduleReportsDelegate(DateTimeOffset lastCheckedTime);

		private const int DATABASE_UPDATE_PERIOD = 30000;
		private const int MAX_THREAD_WAIT = 100;
		private const int MAX_THREADS_USED = 15000;
		private static readonly Lazy<Scheduler> m_instance = new Lazy<Scheduler>(() => new Scheduler());

		public static Scheduler Instance => m_instance.Value;

		public static ScheduleReportsDelegate ScheduleReportsCallBack = null;


		private readonly CancellationTokenSource m_mainLoopCancel = new CancellationTokenSource();
		private readonly CancellationTokenSource m_schedulerLoop = new CancellationTokenSource();
		/// <summary>
		/// Soft cap on running measurement tasks. It is reset to 5 on every schedule rebuild and
		/// raised by 5, up to MAX_THREADS_USED, whenever the main loop finds more tasks running
		/// than this. It starts at 0, but Start queues a refresh, so the first pass sets it.
		/// </summary>
		private int m_maximumThreadUsed;
		/// <summary>
		/// Kept sorted by ScheduleTime and read, reordered and replaced only on the main loop
		/// thread; other threads ask for changes through m_refreshConfig instead.
		/// </summary>
		private List<ScheduledMeasurement> m_measurementSchedule = new List<ScheduledMeasurement>();
		private long m_currentthreads;
		/// <summary>
		/// Count of pending refresh requests. Each main loop pass that sees it non-zero rebuilds
		/// the schedule and removes one request, so three RefreshConfig calls lead to three
		/// rebuilds on consecutive passes.
		/// </summary>
		private long m_refreshConfig;
		private DateTimeOffset m_lastCheckedTime = DateTimeOffset.Now;
		private DateTimeOffset m_lastLogTime = DateTimeOffset.Now;
		private static object m_lock = new object();

		private Scheduler()
		{
		}

		/// <summary>
		/// The flagged cache parts are reloaded at once, but the schedule itself is only rebuilt by
		/// the next main loop pass.
		/// </summary>
		public void RefreshConfig(Dirty flag)
		{
			MonitorCache.Cache.ReloadDirty(flag);
			Interlocked.Increment(ref m_refreshConfig);
		}

		public void Start()
		{
			Initialize();

			// Dirty.All sets every bit, which marks all cache parts for reload on the first pass.
			RefreshConfig(Dirty.All);

			// Both loops block in Thread.Sleep, so they are started LongRunning to get dedicated
			// threads rather than occupying pool threads.
			Task.Factory.StartNew(MainLoop, m_mainLoopCancel.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
			Task.Factory.StartNew(SchedulerLoop, m_schedulerLoop.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
		}

		private void SchedulerLoop()
		{
			while (!m_schedulerLoop.Token.IsCancellationRequested)
			{
				//Send next email if it is time
				CrdBridge.Instance.SendDelayedAlertEmail();

				//execute report schedule by calling paren delegate
				ScheduleReportsCallback(m_lastCheckedTime);

				// Set after the callback returns, so the next callback receives this pass's time
				// and covers the interval since then.
				m_lastCheckedTime = DateTimeOffset.Now;

				Thread.Sleep(1000 * 5);//5s
			}
		}

        public void Stop()
		{
			// Cancellation stops each loop only at its next check; measurement tasks already
			// started are not cancelled.
			m_mainLoopCancel.Cancel();
			m_schedulerLoop.Cancel();
		}

		private void Initialize()
		{
			Logger.Info("Initializing Central repository database:{0} on {1} Port:{2}", ExternalInfo.Instance.MonitorDatabaseName, ExternalInfo.Instance.MonitorServerName, ExternalInfo.Instance.Port);
			PocoTableNameResolver.Init();

			MonitorCache.Cache.Initialize();
			MonitorDatabaseManager.Instance.Start(DATABASE_UPDATE_PERIOD);
		}
        
		private void MainLoop()
		{
			while (!m_mainLoopCancel.Token.IsCancellationRequested)
			{
				try
				{
					if ((DateTimeOffset.Now - m_lastLogTime).Minutes >= 30)
					{
						Logger.Info($"Main loop ping Metrics: {m_measurementSchedule.Count}");
						m_lastLogTime = DateTimeOffset.Now;
					}

					// A pending refresh is applied first, so the head taken below reflects the
					// latest configuration.
					UpdateConfig();

					if (m_measurementSchedule.Count == 0)
					{
						Thread.Sleep(MAX_THREAD_WAIT);
						continue;
					}

					var measurement = m_measurementSchedule.FirstOrDefault();
					if (measurement == null)
						continue;

					var timeNow = DateTime.Now;

					// When the head is not due yet, the loop waits at most one second and starts
					// again, so a new refresh request is picked up without waiting out the whole
					// gap.
					if (measurement.ScheduleTime > timeNow)
					{
						Thread.Sleep(Math.Min((measurement.ScheduleTime - timeNow).Milliseconds, 1000));
						continue;
					}

					// Rescheduling happens before the enabled, throttle and busy checks, so a
					// measurement skipped by any of them waits for its next period instead of
					// being retried at once.
					RescheduleMeasurement(measurement);

					bool checkAlert = false;
					if (!CrdBridge.Instance.MonitoringEnabled(measurement.Measurement.Config.Source, out checkAlert))
						continue;

					// The pause only slows launching; after the cap is raised, the measurement is
					// still started. Example: with a cap of 5 and 6 tasks running, the loop pauses
					// 100 ms and raises the cap to 10.
					if (m_currentthreads > m_maximumThreadUsed)
					{
						Thread.Sleep(MAX_THREAD_WAIT);
						Logger.Info("Maximum threads reached: {0}", m_currentthreads);

						IncreaseMaxThreads();
					}

					// If a run for this measurement is still in progress, this slot is dropped.
					// The counter is raised here on the loop thread, before the task starts, so
					// the next pass already sees it.
					if (measurement.m_processing > 0)
						continue;

					Interlocked.Increment(ref measurement.m_processing);
					Task.Factory.StartNew(() =>
					{
						Interlocked.Increment(ref m_currentthreads);
						PerformMeasurement(measurement, checkAlert);
						Interlocked.Decrement(ref m_currentthreads);
					});

				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
		}

		/// <summary>
		/// Exceptions from the report callback are discarded so the scheduler loop keeps running.
		/// </summary>
		private void ScheduleReportsCallback(DateTimeOffset m_lastCheckedTime)
		{
			try
			{
				if (ScheduleReportsCallBack != null)
				{
					ScheduleReportsCallBack(m_lastCheckedTime);
				}
			}
			catch
            {

            }
		}

		/// <summary>
		/// Each stage has its own handling. If measuring throws, result stays null but is still
		/// handed to the database manager and, when alerting applies, to the alerter. The last step
		/// releases m_processing so later slots of this measurement can run.
		/// </summary>
		private void PerformMeasurement(ScheduledMeasurement measurement, bool alertingEnabled)
		{
			ResultBase result = null;
			try
			{
				result = measurement.Measurement.PerformMeasurment();
				// In test mode this may overwrite the measured value before it is stored and
				// checked for alerts.
				Tester.Instance.HandleValueTester(result);
			}
			catch (Exception ex)
			{
				Logger.Error("A measurement {0} for source: {1} has thrown an exception: {2}",
					measurement.Measurement.Desc.Name, measurement.Measurement.Config.Source.Name, ex.Message);
			}

			try
			{
				MonitorDatabaseManager.Instance.AddResult(result);
			}
			catch (Exception ex)
			{
				//just log
				Logger.Exception(ex);
			}

			// Alerting needs both the bridge's per-source answer, taken on the main loop, and the
			// measurement's own AlertEnabled setting.
			if (alertingEnabled && measurement.Measurement.Config.AlertEnabled)
			{
                Alerter.Instance.CheckAlert(result);
			}

			Interlocked.Decrement(ref measurement.m_processing);
		}

		/// <summary>
		/// Removes the head, advances its time by one period and inserts it before the first entry
		/// due at the same time or later, which keeps the list sorted. Example: with times 10, 20,
		/// 30, a head at 10 and a period of 15, the list becomes 20, 25, 30.
		/// </summary>
		private void RescheduleMeasurement(ScheduledMeasurement measurement)
		{
			m_measurementSchedule.RemoveAt(0);

			//reschedule
			measurement.UpdateSchedule();

			var count = 0;
			foreach (var scheduledMeasurement in m_measurementSchedule)
			{
				if (scheduledMeasurement.CompareTo(measurement) >= 0)
				{
					m_measurementSchedule.Insert(count, measurement);
					return;
				}
				count++;
			}

			m_measurementSchedule.Add(measurement);
		}

		private void ResetMaxThreads()
		{
			m_maximumThreadUsed = 5;
		}

		private void IncreaseMaxThreads()
		{
			m_maximumThreadUsed += 5;

			m_maximumThreadUsed = Math.Min(m_maximumThreadUsed, MAX_THREADS_USED);
		}

		/// <summary>
		/// Builds a new list in the order the bridge returns configs and reuses the existing entry
		/// with the same Id. A reused entry keeps its schedule time unless its period changed, and
		/// entries whose Id is no longer returned are dropped.
		/// </summary>
		private bool UpdateConfig()
		{
            if (m_refreshConfig == 0)
                return false;

            Logger.Info("Config has been updated.");

            try
			{
				// The thread cap starts again from 5 after every rebuild.
				ResetMaxThreads();

				var newConfig = CrdBridge.Instance.GetConfigs();

				var result = new List<ScheduledMeasurement>();
				foreach (var requestedMeasurement in newConfig)
				{
					var activeMeasurement = m_measurementSchedule.FirstOrDefault(active => active.Measurement != null && requestedMeasurement != null && active.Measurement.Id == requestedMeasurement.Id);

					if (activeMeasurement == null)
						activeMeasurement = new ScheduledMeasurement();

					activeMeasurement.UpdateConfig(requestedMeasurement);

					result.Add(activeMeasurement);
				}

				m_measurementSchedule = new List<ScheduledMeasurement>(result);

				// Sort uses CompareTo, so the list is ordered by ScheduleTime, and new or
				// re-periodized entries fall according to their random start offsets.
				m_measurementSchedule.Sort();

				return true;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			finally
			{
				// Exactly one pending request is removed per pass, whether the rebuild succeeded
				// or threw.
				Interlocked.Decrement(ref m_refreshConfig);
			}

			return true;
		}

        public bool IsServerUnderMaintenance(Guid serverId)
        {
            return CrdBridge.Instance.IsServerUnderMaintenance(serverId);
        }

        public bool TestSnmpTrap(MonitorSnmpSettings snmpSettings)
        {
            return Alerter.Instance.TestSnmpTrap(snmpSettings);
        }

        public bool TestAlertAction(MonitorAlertAction action, out string errors, string[] paramValues, Guid? sourceId)
        {
            return Alerter.Instance.TestAlertAction(action, out errors, paramValues, sourceId);
        }

        public string ReplaceCommand(string command, string[] actionTags, string[] actionTagValues)
        {
            return Alerter.Instance.ReplaceCommand(command, actionTags, actionTagValues);
        }

        public void ResetAlertCounter()
        {
            Alerter.Instance.ResetAlertCounter();
        }
    }
	/// <summary>
	/// Test-mode helper: each registered test holds a queue of values for one source and
	/// measurement. These values replace the Value of successive SimpleResult results for that pair
	/// until the queue is empty.
	/// </summary>
	public class Tester
    {
        private static readonly Lazy<Tester> m_instance = new Lazy<Tester>(() => new Tester());

        /// <summary>
        /// Equality and hashing use only SourceId and MeasurmentId. A key built from a result
        /// therefore finds the stored test for the same pair, and adding a second test for that
        /// pair replaces the first.
        /// </summary>
        public class TestInstanceKey
        {
            internal Guid SourceId { get; set; }
            internal Guid MeasurmentId { get; set; }
            internal string SourceName { get; set; }
            internal string MeasurmentName { get; set; }
            internal bool HasStarted { get; set; }
            internal Queue<double> TestValuesSequence { get; set; }

            public override bool Equals(object obj)
            {
                var other = obj as TestInstanceKey;
                if (other == null)
                    return false;

                return other.SourceId == this.SourceId && other.MeasurmentId == this.MeasurmentId;
            }

            public override int GetHashCode()
            {
                return this.SourceId.GetHashCode() + this.MeasurmentId.GetHashCode();
            }

            /// <summary>
            /// Returns null once the queue is empty, which makes the caller drop the test. A test
            /// with three values therefore overrides three results, and the fourth keeps its
            /// measured value.
            /// </summary>
            public double? GetNexValue()
            {
                if (!HasStarted)
                {
                    Logger.Info("Test has STARTED  Source[{0}]  Metric[{1}]", SourceName, MeasurmentName);
                    HasStarted = true;
                }

                if (!TestValuesSequence.Any())
                {
                    Logger.Info("Test has ENDED  Source[{0}]  Metric[{1}]", SourceName, MeasurmentName);
                    return null;
                }
                else
                    return TestValuesSequence.Dequeue();
            }

            /// <summary>
            /// Lookup-only key: it carries no queue or names and is used just to find the stored
            /// test.
            /// </summary>
            public static TestInstanceKey CreateKey(ResultBase result)
            {
                return new TestInstanceKey
                {
                    SourceId = result.Config.Source.Id,
                    MeasurmentId = result.Config.MeasurmentDesc.Id,
                };
            }

            public static TestInstanceKey CreateKey(string sourceName,
                                                    string metricName,
                                                    MonitorMeasurementConfig config,
                                                    List<string> values)
            {
                var key = new TestInstanceKey
                {
                    SourceId = config.SourceId,
                    MeasurmentId = config.MeasurementId,
                    TestValuesSequence = new Queue<double>(),
                    SourceName = sourceName,
                    MeasurmentName = metricName,
                    HasStarted = false
                };

                // Unparsable entries other than L, M and H stay 0.0, because TryParse sets its out
                // value to zero on failure. Example: the values 32, H, x become 32, the high
                // threshold and 0.
                foreach (var item in values)
                {
                    var value = 0.0;
                    if (!double.TryParse(item, out value))
                    {
                        //check for reserved terms
                        if (item == "L")
                            value = (double)config.AlertThresholdValueLow;
                        else if (item == "M")
                            value = (double)config.AlertThresholdValueMedium;
                        else if (item == "H")
                            value = (double)config.AlertThresholdValueHigh;
                    }

                    key.TestValuesSequence.Enqueue(value);
                }

                return key;
            }
        }

        /// <summary>
        /// Each key maps to itself, so a lookup with a thin key from a result returns the stored
        /// instance that owns the value queue.
        /// </summary>
        private Dictionary<TestInstanceKey, TestInstanceKey> m_activeTests = new Dictionary<TestInstanceKey, TestInstanceKey>();

        public static Tester Instance => m_instance.Value;

        private Tester()
        {
            // The file handler is registered when Instance is first created.
            FolderWatcher.Instance.OnNewTestDetected = new Action<string>((content) =>
            {
                ParseContent(content);
            });
        }

        private void ParseContent(string content)
        {
            // For the line "x[Src] for Metric[Metric] [1 2]", splitting on both brackets gives 7
            // parts: the source is at index 1, the metric after "for" at index 2 and the values at index 5.
            var values = content.Split('[', ']');
            if (values == null || values.Length != 7)
            {
                Logger.Error("Failed to load test : {0}", content);
            }

            //"20161108-12_08_43:  Testing Scheduler[Source name] for SQL CPU utilization[Metric] [32 82 89]",
            //"20161108-12_08_43:  Testing Scheduler[Source name] for Network response time[Metric] [32 82 56 56 56 342]",

            try
            {
                var sourceName = values[1];
                // For " for SQL CPU utilization", Trim, Substring(4) and Trim give "SQL CPU
                // utilization". Splitting "32 82 89" gives three strings; repeated spaces would
                // add empty entries that become 0.0.
                var metricName = values[2].Trim().Substring("for ".Length).Trim();
                var testValues = values[5].Split(' ');
                var seq = testValues.ToList();
                AddTest(sourceName, metricName, seq);
            }
            catch (Exception)
            {
                Logger.Error("Failed to parse test : {0}", content);
            }
        }

        public void InitTest()
        {
        }

        internal void HandleValueTester(ResultBase result)
        {
            // Returns at once unless test mode is on and a test is registered, so normal runs only
            // pay for this check.
            if (!ServiceOptions.Instance.TestModeEnabled || m_activeTests.Count == 0)
                return;

            if (result == null)
                return;

            try
            {
                // The dynamic cast picks the HandleValue overload by runtime type. Only
                // SimpleResult has one, so other result types throw a binder exception, which the
                // empty catch discards, and keep their measured value.
                HandleValue((dynamic)result);
            }
            catch { }
        }

        private void HandleValue(SimpleResult result)
        {
            var currentKey = TestInstanceKey.CreateKey(result);

            if (!m_activeTests.ContainsKey(currentKey))
            {
                return;
            }

            var value = ActiveTestGetValue(currentKey);
            if (!value.HasValue)
            {
                return;
            }
            result.Value = value;
        }

        private double? ActiveTestGetValue(TestInstanceKey key)
        {
            var testValues = m_activeTests[key];
            var value = testValues.GetNexValue();
            if (!value.HasValue)
            {
                // Removing the finished test lets HandleValueTester return early again once no
                // tests remain.
                m_activeTests.Remove(key);
                return null;
            }

            Logger.Info("Test is RUNNING  Source[{0}]  Metric[{1}] Value[{2}]", testValues.SourceName, testValues.MeasurmentName, value);
            return value;
        }

        /// <summary>
        /// Resolves names through the cache in this order: the first source with the name, its
        /// direct children by ParentId, the first measurement with the name, and then the first
        /// config for that measurement on the source or a child. If a name has no match, the
        /// following dereference throws, and the exception is logged below.
        /// </summary>
        public void AddTest(string sourceName, string metricName, List<string> values)
        {
            try
            {
                var sources = MonitorCache.Cache.MonitorSources.Values;
                var source = sources.Where(p => p.Name == sourceName).FirstOrDefault();
                var childs = sources.Where(p => p.ParentId == source.Id).ToList();
                var metric = MonitorCache.Cache.Measurments.Values.Where(p => p.Name == metricName).FirstOrDefault();
                var configs = MonitorCache.Cache.Configs.Values.ToList().Where(p => p.MeasurementId == metric.Id).Where(p => p.SourceId == source.Id || childs.Any(c => c.Id == p.SourceId)).FirstOrDefault();

                var key = TestInstanceKey.CreateKey(sourceName, metricName, configs, values);

                m_activeTests[key] = key;
                Logger.Info("Test succesfully ADDED  Source[{0}]  Metric[{1}]", sourceName, metricName);
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to add test Source[{0}]  Metric[{1}]", sourceName, metricName);
                Logger.Exception(ex);
            }
        }
    }
}
