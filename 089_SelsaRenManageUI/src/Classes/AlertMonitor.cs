using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Filters;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Common.UI.Classes;
using System.Media;

namespace SelsaRen.Manage.UI.Classes
{
    public class AlertMonitor
    {
        private static readonly Lazy<AlertMonitor> m_instance = new Lazy<AlertMonitor>(() => new AlertMonitor());

        private static object m_lock = new object();

        public AlertMonitor()
        {
            m_currentFilter = new AlertFilter()
            {
                LastNDays = ManageOptions.Instance.FilterDays
            };

            Alerts = new List<Alert>();
            // The timer ticks every 10 seconds and fires Elapsed on a thread-pool thread.
            m_timer.Interval = TimeSpan.FromSeconds(10).TotalMilliseconds;
            m_timer.Elapsed += m_timer_Elapsed;
            m_soundPlayer = new SoundPlayer();
        }

        /// <summary>
        /// Invokes when new alerts arrive after refresh
        /// </summary>
        public event Action OnNewAlerts;

        /// <summary>
        /// Gets the current instance of the alert monitor.
        /// </summary>
        /// <value>
        /// The current instance of the alert.
        /// </value>
        public static AlertMonitor Instance => m_instance.Value;

        /// <summary>
        /// List of alerts fetched
        /// </summary>
        public List<Alert> Alerts { get; private set; }

        /// <summary>
        /// Gets or sets current filter for the alerts
        /// </summary>
        public AlertFilter Filter
        {
            get { return m_currentFilter; }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Changing the filter starts a manual refresh without awaiting it, so Alerts may
                // still hold the old results when the setter returns.
                m_currentFilter = value;
                ApplyFilter();
            }
        }

        /// <summary>
        /// Gets or sets value to play sounds over new alerts.
        /// </summary>
        /// <value>
        /// <c>true</c> if should play sounds on alerts; otherwise, <c>false</c>.
        /// </value>
        public bool PlaySounds { get; set; }

        /// <summary>
        /// Refreshes alerts
        /// </summary>
        /// <param name="autoRefresh">if set to <c>true</c> [automatic refresh].</param>
        public async Task RefreshAlerts(bool autoRefresh = false)
        {
            await Task.Run(() =>
            {
                lock (m_lock)
                {
                    try
                    {
                        //if already refreshing, skip this one
                        if (m_refreshing)
                        {
                            // The flag is cleared before the lock is released, so a refresh that
                            // waited for the lock does not find it set here.
                            return;
                        }

                        m_refreshing = true;
                        // The fetch runs while holding the lock, so a slow call blocks every other
                        // refresh until it returns.
                        List<Alert> alerts = XController.Instance.GetAlerts(m_currentFilter);

                        //new alert arrived -> play a sound
                        if (autoRefresh && alerts.Count > Alerts.Count)
                        {
                            if (PlaySounds)
                            {
                                // Only the count is compared, so an auto refresh that returns the
                                // same number of different alerts does not update the list or
                                // raise the event.
                                m_soundPlayer.Play();
                            }
                            // Clearing the flag here makes the block below publish the new list,
                            // the same way a manual refresh does.
                            autoRefresh = false;
                        }

                        //raise an event and change alert list only when manually refreshing, or there are new alerts in auto refresh
                        if (!autoRefresh)
                        {
                            Alerts = alerts;
                            // Raised on a thread-pool thread, so handlers that touch controls must
                            // marshal back to the UI thread.
                            OnNewAlerts?.Invoke();
                        }
                    }
                    catch (Exception ex)
                    {
                        Telemetry.Instance.Exception(ex);
                        Logger.Exception(ex);
                    }
                    finally
                    {
                        // Cleared while the lock is still held, so the next refresh waiting for it
                        // fetches with the current filter.
                        m_refreshing = false;
                    }
                }
            });
        }

        public async void Start()
        {
            if (m_timer.Enabled)
            {
                m_timer.Stop();
            }
            // Stopping first restarts the 10 second countdown, so the timer's next tick does not
            // land right after this immediate refresh.
            m_timer.Start();
            await RefreshAlerts();
        }

        public void Stop() => m_timer.Stop();

        private async void m_timer_Elapsed(object sender, ElapsedEventArgs e) => await RefreshAlerts(true);

        private async void ApplyFilter() => await RefreshAlerts();

        private AlertFilter m_currentFilter; //current filter (object)
        private bool m_refreshing = false; //refreshing in progress flag
        private SoundPlayer m_soundPlayer = null; // SP for sound alerts
        private Timer m_timer = new Timer(); //refreshing timer
    }
}
