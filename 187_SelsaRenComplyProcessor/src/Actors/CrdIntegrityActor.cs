/*
 * Runs the CRD data integrity check on central. A start message cancels any running dispatcher,
 * clears both lists, subscribes a new ProgressDispatcher and hands it to
 * ComplyDbManager.CheckDataIntegrity. The dispatcher's TamperedEntityDetected event adds each
 * entity to the polled list and the run list. Each ProcessDataIntegrityDataMessage poll copies and
 * clears the polled list, reports progress and writes a finished event once the dispatcher is
 * done. ProcessingFinished sends a TamperingDetectedMessage with the run list. The lock on
 * m_tamperedEnteties guards both lists in the event handlers and the poll.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Common.Logging;

#endregion // Namespaces

namespace SelsaRen.Comply.Processor.Actors
{
    #region CrdIntegrityActor

    internal sealed class CrdIntegrityActor :
        SqlServerConnectingActor,
        SelsaRen.Shared.Engine.IVisitor<StartStopDataIntegrityMessage>,
        SelsaRen.Shared.Engine.IVisitor<ProcessDataIntegrityDataMessage>
    {
        #region Constant Fields

        /// <summary>
        /// Takes the total count of tampered entities found over the run.
        /// </summary>
        private const string DETECTED_TAMPERED_ENTITES_TEXT = "Found {0} tampered entites.";
        private const string NO_TAMPERED_ENTITES_TEXT = "No tampered entites detected.";

        #endregion // Constant Fields

        #region Instance Fields

        /// <summary>
        /// Null until the first start; stopping while it is null throws.
        /// </summary>
        private ProgressDispatcher m_progressDispatcher;
        /// <summary>
        /// Entities found since the last poll; cleared on each poll.
        /// </summary>
        private List<TamperedEntity> m_tamperedEnteties = new List<TamperedEntity>();
        /// <summary>
        /// Every entity found in the current run; cleared only when a new run starts.
        /// </summary>
        private List<TamperedEntity> m_runTamperedEnteties = new List<TamperedEntity>();

        #endregion // Instance Fields

        #region Constructor & Destructor

        internal CrdIntegrityActor(
            ComplyProcessor processor,
            Configuration config)
			: base(processor, ActorType.CrdIntegrityActor, ActorCategory.CentralComply, config)
		{
		}

        #endregion // Constructor & Destructor

        #region Internal Properties

        override protected string ConfiguredConnectionString
		{
			get 
			{
				return this.CrdConnectionString;
			}
		}

        override protected string DefaultDatabaseName 
		{
			get 
			{
				return "tempdb";
			}
		}

        #endregion // Internal Properties

        #region Public Methods

        #region IVisitor<StartStopIntegrityMessage> Members

        /// <summary>
        /// Start or stop Integrity process.
        /// </summary>
        /// <param name="visited">Data for messag processing.</param>
		public void Visit(StartStopDataIntegrityMessage visited)
        {
            // The started event is written only after StartIntegrityCheck returns, which includes
            // the CheckDataIntegrity call.
            if (visited.Start)
            {
                this.StartIntegrityCheck(visited);
                this.WriteEvent(AuditEventType.IntegrityCheckStarted);
            }
            else
            {
                this.StopIntegrityCheck();
                this.WriteEvent(AuditEventType.IntegrityCheckCancel);
            }
        }

        #endregion // IVisitor<StartStopIntegrityMessage> Members

        #region IVisitor<ProcessTamperedDataMessage> Members

        /// <summary>
        /// Processed tampered entities.
        /// </summary>
        /// <param name="visited">Data for message processing.</param>
		public void Visit(ProcessDataIntegrityDataMessage visited)
        {
            // Requires that a check has been started; m_progressDispatcher is read without a null
            // check.
            lock (this.m_tamperedEnteties)
            {
                // A copy goes into the message, so the Clear below doesn't empty what the caller
                // receives.
                visited.TamparedEntites = new List<TamperedEntity>(this.m_tamperedEnteties);
                visited.ProcessedObjects = this.m_progressDispatcher.Processed;
                visited.Finished = this.m_progressDispatcher.Done;

                if (this.m_progressDispatcher.Done)
                {
                    // The run list holds every entity found across polls, since the polled list
                    // only holds the newest ones.
                    int totalTampered = this.m_runTamperedEnteties.Count;
                    // For example, three entities over the run give "Found 3 tampered entites."
                    // with success false; none give the no-tampering text with success true.
                    string allTampered = (totalTampered > 0) ? string.Format(DETECTED_TAMPERED_ENTITES_TEXT, totalTampered) : NO_TAMPERED_ENTITES_TEXT;
                    this.WriteEvent(AuditEventType.IntegrityCheckFinished, textData: allTampered, success: totalTampered == 0);
                }

                // Emptied after each poll, so the next poll returns only newly found entities.
                this.m_tamperedEnteties.Clear();
            }
        }

        #endregion // IVisitor<ProcessTamperedDataMessage> Members

        #region TamperedEntityDetected event handler

        /// <summary>
        /// Store tampered entity.
        /// </summary>
        /// <param name="sender">Object sender.</param>
        /// <param name="e">Event arguments.</param>
        private void progressDispatcher_TamperedEntityDetected(
            object sender,
            TamparedEntityEventArgs e)
        {
            lock (this.m_tamperedEnteties)
            {
                this.m_tamperedEnteties.Add(e.Entity);
                this.m_runTamperedEnteties.Add(e.Entity);
            }
        }

        #endregion // TamperedEntityDetected event handler

        #endregion Public Methods

        #region Message handlers

        /// <summary>
        /// These overrides are empty and don't call the base handlers, so this actor ignores these
        /// messages.
        /// </summary>
        protected override void StartActorMessageReceived(StartActorMessage message)
        {
        }

        protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
        {
        }

        protected override void ExceptionMessageReceived(ExceptionMessage message)
        {
        }

        protected override void StopActorMessageReceived(StopActorMessage message)
        {
        }

        protected override void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
        {
        }

        #endregion // Message handlers

        #region PrivateHelperMethods

        /// <summary>
        /// Start CRD Integrity checking.
        /// </summary>
        /// <param name="visited">Data for messag processing.</param>
        private void StartIntegrityCheck(StartStopDataIntegrityMessage visited)
        {
            // A second start cancels the first run and records an error event before starting
            // over.
            if (this.m_progressDispatcher != null)
            {
                this.m_progressDispatcher.Cancel = true;

                WriteErrorEvent("CrdIntegrity check is started twice. First call is canceled.");
            }

            this.m_tamperedEnteties.Clear();
            this.m_runTamperedEnteties.Clear();

            // Each run gets its own dispatcher and its own handler subscriptions.
            this.m_progressDispatcher = new ProgressDispatcher();
            this.m_progressDispatcher.TamperedEntityDetected += new EventHandler<TamparedEntityEventArgs>(this.progressDispatcher_TamperedEntityDetected);
            this.m_progressDispatcher.ProcessingFinished += new EventHandler(m_progressDispatcher_ProcessingFinished);

            ComplyDbManager manager = new ComplyDbManager(this.CrdConnectionString);
            manager.CheckDataIntegrity(this.m_progressDispatcher);

            // TotalCount is read after CheckDataIntegrity returns and is passed back to the sender
            // through the start message.
            visited.TotalObjectsToInspect = this.m_progressDispatcher.TotalCount;
        }

        /// <summary>
        /// Copies the run list under the lock and sends it outside the lock, only when at least one
        /// entity was found.
        /// </summary>
        void m_progressDispatcher_ProcessingFinished(object sender, EventArgs e)
        {
            List<TamperedEntity> found;
            lock (this.m_tamperedEnteties)
                found = new List<TamperedEntity>(this.m_runTamperedEnteties);

            if (found.Count > 0)
            {
                // A copy of every entity found over the whole run is read under the lock.
                SendMessage(new TamperingDetectedMessage(found));
            }
        }

        /// <summary>
        /// Stop CRD Integrity checking.
        /// </summary>
        private void StopIntegrityCheck()
        {
            // Stopping without a prior start throws out of Visit, so no cancel event is written.
            if (this.m_progressDispatcher == null)
                throw new CrdIntegrityException("Cannot stop Integrity Check because it is not started.");

            this.m_progressDispatcher.Cancel = true;
        }

        #endregion // PrivateHelperMethods
    }

    #endregion CrdIntegrityActor

    /// <summary>
    /// Thrown when the integrity check is stopped before it was started.
    /// </summary>
    [Serializable]
    public class CrdIntegrityException : Exception
    {
        public CrdIntegrityException()
        {
        }

        public CrdIntegrityException(string message)
            : base(message)
        {
        }
    }
}
