/*
 * Checks CRD database rows for tampering through a ProgressDispatcher and hands results out in
 * batches. StartIntegrity writes a start event and runs the check against the central connection
 * string or a given data source, while the dispatcher's event handler collects detected entities
 * under a lock. ProcessDataIntegrity returns and clears the entities gathered since its last call,
 * keeps a running total, and writes a tampering event once the dispatcher reports done. When
 * processing finishes and alerts were requested, the run's entities are compared by row hash with
 * those kept from earlier runs to decide whether to raise a tampering alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Processor.Central
{
    [Serializable]
    public class CrdIntegrityException : Exception
    {
        public CrdIntegrityException() : base() { }
        public CrdIntegrityException(string message) : base(message) { }
    }

    public class CrdIntegrityActor : WorkerActor<CentralManagerActor>
    {
        /// <summary>
        /// Filled with the running total kept in m_totalTamperedEntites.
        /// </summary>
        private const string DETECTED_TAMPERED_ENTITES_TEXT = "Found {0} tampered entities.";
        private const string NO_TAMPERED_ENTITES_TEXT = "No tampered entities detected.";

        #region Variables

        /// <summary>
        /// Null until the first start; each later start cancels the previous dispatcher and
        /// replaces it.
        /// </summary>
        private ProgressDispatcher m_progressDispatcher;
        /// <summary>
        /// Sum of the batch sizes handed out by ProcessDataIntegrity since the last start.
        /// </summary>
        private long m_totalTamperedEntites;

        /// <summary>
        /// Entities not yet handed out by ProcessDataIntegrity; this list is also the lock object
        /// that guards it and m_runTamperedEnteties.
        /// </summary>
        private List<TamperedEntity> m_tamperedEnteties = new List<TamperedEntity>();
        /// <summary>
        /// Entities kept across runs and matched by RowHash, so repeated detections can be told
        /// apart from new ones.
        /// </summary>
        private List<TamperedEntity> m_oldTamperedEnteties = new List<TamperedEntity>();
        /// <summary>
        /// Every entity detected in the current run; ProcessDataIntegrity does not clear it.
        /// </summary>
        private List<TamperedEntity> m_runTamperedEnteties = new List<TamperedEntity>();

        private bool m_ignoreOld;
        private bool m_raiseAlert;
        

        #endregion

        #region Integrity Checking

        public CrdIntegrityActor(CentralManagerActor centralManagerActor)
            : base(centralManagerActor)
        {
            
        }

        /// <summary>
        /// The task's result is the dispatcher's TotalCount, read after CheckDataIntegrity returns.
        /// </summary>
        public System.Threading.Tasks.Task<long> StartIntegrity(DataSource dataSource = null, bool raiseAlert = false, bool ignoreOld = false)
        {
            return Invoke(() =>
           {
               ManagerActor.WriteEvent(AuditEventType.IntegrityStarted);

               return StartIntegrityCheck(dataSource, raiseAlert, ignoreOld);
           });
        }

        public System.Threading.Tasks.Task StopIntegrity()
        {
            return Invoke(() =>
                {
                    StopIntegrityCheck();

                    ManagerActor.WriteEvent(AuditEventType.IntegrityStopped);
                });
        }

        public System.Threading.Tasks.Task<Tuple<List<TamperedEntity>, long, bool>> ProcessDataIntegrity()
        {
            return Invoke(() =>
                {
                    lock (m_tamperedEnteties)
                    {
                        var result = new List<TamperedEntity>(m_tamperedEnteties);
                        var processed = m_progressDispatcher.Processed;
                        var done = m_progressDispatcher.Done;
                        // Example: batches of 3 and then 2 give a total of 5, so the final event
                        // reads "Found 5 tampered entities."; a total of 0 gives the no-tampering
                        // text.
                        m_totalTamperedEntites += m_tamperedEnteties.Count;
                        // Written on every call in which Done is true, not just the first.
                        if (m_progressDispatcher.Done)
                        {
                            string tamperEntitesDetectedMessage = m_totalTamperedEntites > 0 ? string.Format(DETECTED_TAMPERED_ENTITES_TEXT,m_totalTamperedEntites) : NO_TAMPERED_ENTITES_TEXT;
                            ManagerActor.WriteEvent(AuditEventType.TamperingDetected, tamperEntitesDetectedMessage);
                        }
                        // Cleared after the copy, so each entity is returned by exactly one call.
                        m_tamperedEnteties.Clear();
                        
                        return Tuple.Create(result, processed, done);
                    }
                });
        }

        private long StartIntegrityCheck(DataSource dataSource = null, bool raiseAlert = false, bool ignoreOld = false)
        {
            // A second start cancels the running dispatcher and logs an error, then continues with
            // a fresh dispatcher.
            if (m_progressDispatcher != null)
            {
                m_progressDispatcher.Cancel = true;
                ManagerActor.WriteErrorEvent("CrdIntegrity check is started twice. First call is canceled.");

                LogHelper.Log("CrdIntegrity check is started twice. First call is canceled.");
            }

            m_raiseAlert = raiseAlert;
            m_ignoreOld = ignoreOld;

            m_tamperedEnteties.Clear();
            lock (m_tamperedEnteties)
            {
                m_runTamperedEnteties.Clear();
            }
            m_totalTamperedEntites = 0;

            m_progressDispatcher = new ProgressDispatcher();
            m_progressDispatcher.TamperedEntityDetected += progressDispatcher_TamperedEntityDetected;
            
            m_progressDispatcher.ProcessingFinished -= m_progressDispatcher_ProcessingFinished;
            m_progressDispatcher.ProcessingFinished += m_progressDispatcher_ProcessingFinished;

            string connectionString = ManagerActor.CrdConnectionString;

            // An explicit data source replaces the central database as the target.
            if (dataSource != null)
            {
                connectionString = dataSource.ConnectionString;
            }
            try
            {
            var dbManager = new ComplyDbManager(connectionString, false);
            
                dbManager.CheckDataIntegrity(m_progressDispatcher);
            }
            catch (Exception)
            {
                // On any failure, a missing database is reported as an ArgumentException naming
                // the database and server; otherwise the original exception is rethrown.
                if (!SqlServerObjectHelper.DatabaseExists(connectionString))
                {
                    var serverName = SqlServerObjectHelper.ExtractServerName(connectionString);
                    var dbName = SqlServerObjectHelper.ExtractDatabaseName(connectionString);
                    throw new ArgumentException("Database {0} is not present on server '{1}'. Please check the server '{1}' for more information.".With(dbName,serverName));
                }
                throw;
            }
            return m_progressDispatcher.TotalCount;
        }


        private void StopIntegrityCheck()
        {
            // Stopping before any start throws CrdIntegrityException; after a start it only sets
            // Cancel.
            if (m_progressDispatcher == null)
            {
                throw new CrdIntegrityException("Cannot stop Integrity Check because it is not started.");
            }

            m_progressDispatcher.Cancel = true;
        }

        private void progressDispatcher_TamperedEntityDetected(object sender, TamparedEntityEventArgs e)
        {
            lock (m_tamperedEnteties)
            {
                m_tamperedEnteties.Add(e.Entity);
                m_runTamperedEnteties.Add(e.Entity);
            }
        }

        void m_progressDispatcher_ProcessingFinished(object sender, EventArgs e)
        {
            // Alerts only when requested for this run and the run found at least one entity.
            if (m_raiseAlert && m_runTamperedEnteties.Count > 0)
            {
                // Walks backwards so Remove does not skip items; old entities whose RowHash is
                // absent from this run are dropped.
                for (int i = m_oldTamperedEnteties.Count - 1; i >= 0; i--)
                {
                    if (!m_runTamperedEnteties.Any(te => te.RowHash.SequenceEqual(m_oldTamperedEnteties[i].RowHash)))
                    {
                        m_oldTamperedEnteties.Remove(m_oldTamperedEnteties[i]);
                    }
                }

                bool newTamperedEntitesDetected = false;
                foreach (TamperedEntity te in m_runTamperedEnteties)
                {
                    // Example: old {A,B} and run {B,C}: A is dropped and C is added as new, so the
                    // alert is raised even with ignoreOld; a run of {B} alone finds nothing new,
                    // and ignoreOld then suppresses the alert.
                    if (!m_oldTamperedEnteties.Any(te2 => te2.RowHash.SequenceEqual(te.RowHash)))
                    {
                        m_oldTamperedEnteties.Add(te);
                        newTamperedEntitesDetected = true;
                    }
                }

                // Without ignoreOld, any tampering in the run raises the alert.
                if (m_ignoreOld && !newTamperedEntitesDetected)
                {
                    return;
                }


                ManagerActor.AlertsCentralActor.ProcessTamperingDetectedMessage();
            }
        }

        #endregion
    }
}
