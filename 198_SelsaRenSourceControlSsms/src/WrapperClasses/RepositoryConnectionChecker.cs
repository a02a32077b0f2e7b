/*
 * Tracks whether the source-control repository is reachable and raises PropertyChanged whenever
 * that flag is assigned. StartChecking creates a 30-second System.Timers.Timer once and starts it.
 * Each tick looks up the database mapping of the current Object Explorer node and stops the timer
 * when there is no mapping or the flag is already true. The tick never changes the flag itself. A
 * separate static method tests general internet access.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControlUI.UI;
using Timer = System.Timers.Timer;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    public class RepositoryConnectionChecker : INotifyPropertyChanged
    {
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
#endregion
        
        #region Members
        /// <summary>
        /// Starts true, so the repository counts as reachable until something sets it false.
        /// </summary>
        private bool m_repoConnectionAvailable = true;
        private Timer m_repoConnectionChecker;
        #endregion

        public bool RepositoryConnectionAvailable
        {
            get { return m_repoConnectionAvailable; }
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                m_repoConnectionAvailable = value;
                OnPropertyChanged("RepositoryConnectionAvailable");
            }
        }

        public static bool CheckInternetConnectivity()
        {
            try
            {
                // When no network interface is up, no request is made and the method returns
                // false.
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    using (var client = new WebClient())
                    {
                        // Bypasses the cache and uses no proxy, so true means a direct request
                        // succeeded; any exception is logged and yields false.
                        client.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                        client.Proxy = null;

                        using (var stream = client.OpenRead("https://mail.google.com"))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SC.LogHelper.LogException("CheckInternetConnectivity - Unable to connect to the internet", ex);
            }
            return false;
        }

        #region Methods
        public void StartChecking()
        {
            // Repeated calls reuse the same timer, and Start is skipped while it is already
            // running.
            SetupTimer();
            if (m_repoConnectionChecker != null
                && !m_repoConnectionChecker.Enabled)
            {
                m_repoConnectionChecker.Start();
            }
        }

        public void StopChecking()
        {
            if (m_repoConnectionChecker != null
                && m_repoConnectionChecker.Enabled)
            {
                m_repoConnectionChecker.Stop();
            }
        }
        #endregion
        #region Implementation
        private void SetupTimer()
        {
            if (m_repoConnectionChecker == null)
            {
                // Interval is in milliseconds: 30000 gives one tick every 30 seconds.
                m_repoConnectionChecker = new Timer {Interval = 30000};
                m_repoConnectionChecker.Elapsed += RepoConnectionCheckerOnTick;
            }
        }

        private void RepoConnectionCheckerOnTick(object sender, EventArgs eventArgs)
        {
            // No SynchronizingObject is set, so Elapsed runs on a thread-pool thread, not the UI
            // thread.
            SsmsNodeContext nodeContext = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
            DatabaseMappingInfo dbMapping =
                WrapperContainer.GetDatabaseMapping(nodeContext.Server, nodeContext.Database);

            if (dbMapping == null)
            {
                m_repoConnectionChecker.Stop();
            }

            if (RepositoryConnectionAvailable)
            {
                m_repoConnectionChecker.Stop();
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
