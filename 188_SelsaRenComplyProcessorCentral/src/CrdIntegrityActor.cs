/*
 * Runs an integrity check over the CRD database and lets callers poll for the tampered entities it
 * finds. StartIntegrity writes an audit event, cancels any earlier run, resets the shared state,
 * subscribes to the new ProgressDispatcher's events and hands it to
 * ComplyDbManager.CheckDataIntegrity. The dispatcher's detection event appends entities to a
 * locked buffer. Each ProcessDataIntegrity call drains that buffer, adds its size to a running
 * total and writes the finished audit event once the dispatcher reports Done. When processing
 * finishes, a tampering alert is raised if anything was found.
 */
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Processor.Central
{
    public class CrdIntegrityActor : WorkerActor<CentralManagerActor>
    {
        /// <summary>
        /// Stays null until the first start, so StopIntegrity can tell whether a check was ever
        /// started; the shown code never sets it back to null.
        /// </summary>
        private ProgressDispatcher m_progressDispatcher;

        private const string DETECTED_TAMPERED_ENTITES_TEXT = "Found {0} tampered entities.";
        private const string NO_TAMPERED_ENTITES_TEXT = "No tampered entities detected.";
        /// <summary>
        /// Shared by the detection handler and the poll, and also used as their lock object.
        /// </summary>
        private List<TamperedEntity> m_tamperedEnteties = new List<TamperedEntity>();

        /// <summary>
        /// Sum of entities drained by polls since the last start, kept so the final audit message
        /// covers every poll and not just the last one.
        /// </summary>
        private long m_totalTamperedEntites;
        
        public CrdIntegrityActor(CentralManagerActor centralManagerActor) : base(centralManagerActor) { }

        public Task<long> StartIntegrity()
        {
            return Invoke(() =>
            {
                ManagerActor.WriteEvent(AuditEventType.IntegrityCheckStarted);
                return StartIntegrityCheck();
            });
        }

        public Task StopIntegrity()
        {
            return Invoke(() =>
            {
                StopIntegrityCheck();
                ManagerActor.WriteEvent(AuditEventType.IntegrityCheckCancel);
            });
        }

        public Task<Tuple<List<TamperedEntity>, long, bool>> ProcessDataIntegrity()
        {
            return Invoke(() =>
            {
                List<TamperedEntity> readList;
                lock (m_tamperedEnteties)
                {
                    readList = new List<TamperedEntity>(m_tamperedEnteties);
                    long processedCount = m_progressDispatcher.Processed;
                    bool done = m_progressDispatcher.Done;
                    // The count is added before Clear below; for example, polls that drain 2 and
                    // then 3 entities give 5, so the finish message reads "Found 5 tampered
                    // entities."
                    m_totalTamperedEntites += m_tamperedEnteties.Count;
                    if (m_progressDispatcher.Done)
                    {
                        string message = m_totalTamperedEntites > 0 ? string.Format(DETECTED_TAMPERED_ENTITES_TEXT, m_totalTamperedEntites) : NO_TAMPERED_ENTITES_TEXT;
                        ManagerActor.WriteEvent(AuditEventType.IntegrityCheckFinished, message);
                    }
                    m_tamperedEnteties.Clear();
                    return Tuple.Create(readList, processedCount, done);
                }
            });

        }

        private long StartIntegrityCheck()
        {
            if (m_progressDispatcher != null)
            {
                m_progressDispatcher.Cancel = true;
                ManagerActor.WriteErrorEvent("CrdIntegrity check is started twice. First call is canceled.");
            }

            m_tamperedEnteties.Clear();
            m_totalTamperedEntites = 0;
            m_progressDispatcher = new ProgressDispatcher();
            m_progressDispatcher.TamperedEntityDetected += progressDispatcher_TamperedEntityDetected;
            m_progressDispatcher.ProcessingFinished += m_progressDispatcher_ProcessingFinished;
            var comply = new ComplyDbManager(ManagerActor.CrdConnectionString, null);
            comply.CheckDataIntegrity(m_progressDispatcher);
            // TotalCount is read only after CheckDataIntegrity has returned.
            return m_progressDispatcher.TotalCount;
        }

        private void StopIntegrityCheck()
        {
            // Only a check that was never started fails here; a finished check still has a
            // dispatcher, so stopping it just sets Cancel.
            if (m_progressDispatcher == null) throw new CrdIntegrityException("Cannot stop Integrity Check because it is not started.");
            m_progressDispatcher.Cancel = true;
        }

        void progressDispatcher_TamperedEntityDetected(object sender, TamparedEntityEventArgs e)
        {
            lock (m_tamperedEnteties)
            {
                m_tamperedEnteties.Add(e.Entity);
            }
        }

        /// <summary>
        /// Records already drained by polls and records not yet polled when this fires both count
        /// toward the alert.
        /// </summary>
        void m_progressDispatcher_ProcessingFinished(object sender, EventArgs e)
        {
            if (m_totalTamperedEntites > 0 || m_tamperedEnteties.Count > 0)
            {
                ManagerActor.AlertsCentralActor.TamperingDetected();
            }
        }
    }
}
