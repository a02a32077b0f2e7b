/*
 * Polls on a 30-second timer and exposes whether the repository connection is available as a
 * bindable property. StartChecking creates the timer on first use and starts it; StopChecking
 * stops it. Each tick stops polling once the current node's database has no mapping or
 * RepositoryConnectionAvailable is true. A static helper reports general internet reachability by
 * opening a web request.
 */
using System;
using System.ComponentModel;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    public class RepositoryConnectionChecker : INotifyPropertyChanged, IRepositoryConnectionChecker
    {
        private System.Timers.Timer m_repoConnectionChecker;
        /// <summary>
        /// Starts true, so a tick that runs before anyone sets it false stops the timer at once.
        /// </summary>
        private bool m_repoConnectionAvailable = true;         

        public event PropertyChangedEventHandler PropertyChanged;

        public bool RepositoryConnectionAvailable
        {
            get
            {
                return m_repoConnectionAvailable;
            }
            set
            {
                // PropertyChanged is raised on every set, even when the value does not change.
                m_repoConnectionAvailable = value;
                OnPropertyChanged("RepositoryConnectionAvailable");
            }
        }

        /// <summary>
        /// Check for internet connectivity
        /// </summary>
        /// <returns></returns>
        public static bool CheckInternetConnectivity()
        {
            try
            {
                // With no network interface up, no request is made and false is returned.
                // Otherwise, opening a response stream counts as connected; the cache is bypassed
                // and no proxy is used, so neither can answer in place of the remote host.
                if (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                {
                    using (var wClient = new System.Net.WebClient())
                    {
                        wClient.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                        wClient.Proxy = null;
                        using (wClient.OpenRead("https://mail.google.com"))
                        {
                        }
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                SelsaRen.SourceControl.SC.LogHelper.LogException("CheckInternetConnectivity - Unable to connect to the internet", ex);
            }

            return false;
        }
        
            #region Repository connection check
        public void StartChecking()
        {
            SetupTimer();

            // SetupTimer runs first so the timer exists, and the Enabled check keeps repeated
            // calls from restarting it.
            if (m_repoConnectionChecker != null && !m_repoConnectionChecker.Enabled)
            {
                m_repoConnectionChecker.Start();
            }
        }

        public void StopChecking()
        {
            if (m_repoConnectionChecker != null && m_repoConnectionChecker.Enabled)
            {
                m_repoConnectionChecker.Stop();
            }
        }

        private void SetupTimer()
        {
            if (m_repoConnectionChecker == null)
            {
                // System.Timers.Timer raises Elapsed on a thread-pool thread, so the tick handler
                // runs off the UI thread.
                m_repoConnectionChecker = new System.Timers.Timer { Interval = 30000 };
                m_repoConnectionChecker.Elapsed += RepoConnectionCheckerOnTick;
            }
        }

        void RepoConnectionCheckerOnTick(object sender, EventArgs eventArgs)
        {
            var ctx = new SsmsNodeContext(SsmsManager.CurrentNodeInfo);
            if (WrapperContainer.GetDatabaseMapping(ctx.Server, ctx.Database) == null)
            {
                m_repoConnectionChecker.Stop();
            }

            if (RepositoryConnectionAvailable)
            {
               // If connection available is true stop checking ..
                m_repoConnectionChecker.Stop();
    
            }
        }

        #endregion

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied first, so a handler removed on another thread between the
            // check and the call cannot leave null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
