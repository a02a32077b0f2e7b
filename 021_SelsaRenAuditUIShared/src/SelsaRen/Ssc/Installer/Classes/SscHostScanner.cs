using SelsaRen.Common.Logging;
using SelsaRen.Ssc.Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SelsaRen.Ssc.Installer.Classes
{
    /// <summary>
    /// Finds the SelsaRen hosts of the network (UDP discovery) and the SQL Server instances each
    /// host reports; ServiceFound is raised after each host is read and once more when the scan ends.
    /// </summary>
    public class SscHostScanner
    {
        private static readonly Lazy<SscHostScanner> s_instance = new Lazy<SscHostScanner>(() => new SscHostScanner());
        private readonly object m_lock = new object();
        private readonly List<string> m_sqlServers = new List<string>();
        private volatile bool m_scanInProgress;

        public static SscHostScanner Instance => s_instance.Value;

        public event Action<bool> ServiceFound;

        public bool ScanInProgress => m_scanInProgress;

        public IEnumerable<string> SqlServers
        {
            get
            {
                lock (m_lock)
                    return m_sqlServers.ToList();
            }
        }

        /// <summary>
        /// Starts a scan unless one is running; with synchronous set it runs on the calling thread.
        /// </summary>
        public void StartScan(bool synchronous)
        {
            lock (m_lock)
            {
                if (m_scanInProgress)
                    return;
                m_scanInProgress = true;
                m_sqlServers.Clear();
            }
            if (synchronous)
                Scan();
            else
                new Thread(Scan) { IsBackground = true, Name = "SscHostScanner" }.Start();
        }

        private void Scan()
        {
            try
            {
                foreach (string host in SscController.FindServices().Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    try
                    {
                        List<string> instances = new SscController(host).GetInstalledSqlServerInstances() ?? new List<string>();
                        lock (m_lock)
                            m_sqlServers.AddRange(instances.Where(i => !m_sqlServers.Contains(i, StringComparer.OrdinalIgnoreCase)));
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e);
                    }
                    ServiceFound?.Invoke(false);
                }
            }
            finally
            {
                m_scanInProgress = false;
                ServiceFound?.Invoke(true);
            }
        }
    }
}
