using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.ViewModels;

namespace SelsaRen.Manage.Agent.Classes
{
    public class HealthManager
    {
        private ConcurrentQueue<HealthCheckViewModel> m_health = new ConcurrentQueue<HealthCheckViewModel>();
        private object m_lock = new object();

        /// <summary>
        /// Default constructor
        /// </summary>
        public HealthManager()
        {
            
        }

        //singleton thread safe initialization
        private static readonly Lazy<HealthManager> m_instance = new Lazy<HealthManager>(() => new HealthManager());

        //singleton backing
        /// <summary>
        /// Singleton for health manager
        /// </summary>
        public static HealthManager Instance
        {
            // Lazy gives one shared instance, so every caller uses the same retry queue and lock.
            get
            {
                return m_instance.Value;
            }
        }

        /// <summary>
        /// Path for the file holding health checks that could not be saved
        /// </summary>
        private string HealthPath
        {
            get
            {
                // Health checks that could not be stored are kept in this file in the agent folder
                // for a later retry.
                return Path.Combine(Shared.Classes.Utils.AgentFolder, "health.dat");
            }
        }


	    /// <summary>
        /// Executes the health check job
        /// </summary>
        /// <param name="healthCommand"></param>
        public void HealthJob(CommandInfo healthCommand)
        {

            //get command
            HealthCommand command = healthCommand as HealthCommand;

            foreach (var health in command.Results)
            {
                SaveHealth(health);
            }
        }

        /// <summary>
        /// Save health asynchronously in db, if failed serialize in agent home dir for retry on next start
        /// </summary>
        /// <param name="healthCheck"></param>
        public async void SaveHealth(HealthCheckViewModel healthCheck)
        {
            // The save runs on a worker task and callers cannot await it, so results may be stored
            // in any order.
            await Task.Factory.StartNew(() =>
            {
                try
                {
                    MainManager.Instance.CentralRepository.AddHealthCheck(healthCheck);
                }
                catch (Exception)
                {
                    // A failed save is queued and the whole queue is rewritten to disk, so the
                    // file keeps every unsaved check from this run.
                    m_health.Enqueue(healthCheck);
                    SaveHealth();
                }
            });
        }

        /// <summary>
        /// Save health
        /// </summary>
        private void SaveHealth()
        {
            try
            {                
                // The lock keeps concurrent failures from writing or deleting the file at the same
                // time.
                lock (m_lock)
                {
                    if (!m_health.IsEmpty)
                    {
                        GenericDataContractSerializer.SerializeEncrypted(m_health, HealthPath);
                    }
                    else
                    {
                        // An empty queue means nothing is waiting, so a leftover file is removed.
                        if (File.Exists(HealthPath))
                        {
                            File.Delete(HealthPath);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Exception(e);
            }
        }
    }
}
