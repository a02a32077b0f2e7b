/*
 * Does the alerting work that touches the CRD database. It reads SMTP settings from the stored
 * system settings, inserts alert report entities, and measures the database size for the central
 * alerts actor. The settings and insert handlers first check that the CRD can be reached, and
 * otherwise log a warning and return. All handlers use the central-instance connection string from
 * the base class.
 */
using System;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Email;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Settings;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Processor.Actors
{
    sealed class AlertsCrdActor : SqlServerConnectingActor,
        IVisitor<InsertAlertReportsIntoCrdMessage>,
        IVisitor<ReadSettingsMessage>,
        IVisitor<CrdSizeCheckMessage>
    {
        internal AlertsCrdActor(ComplyProcessor processor, Configuration config)
            : base(processor, ActorType.AlertsCrdActor, ActorCategory.CentralComply, config)
        {
        }

        #region Messages
        
        public void Visit(ReadSettingsMessage visited)
        {
            VerifyIsActorThread();

            if (!SqlHelper.Connectable(CrdConnectionString))
            {
                Logger.Warning("Could not connect to CRD server to read settings. Aborting.");

                return;
            }

            var crd = new ComplyDbManager(CrdConnectionString);

            // Only the first settings row is read; with no row, or no SMTP entry inside it,
            // nothing is queued.
            var settingsEntity = crd.SystemSettings.FirstOrDefault();

            if(settingsEntity != null)
            {
                var settings = settingsEntity.UnpackSystemSettings();

                SmtpSettings smtpSettings = settings.AlertingSmtpSettings.FirstOrDefault();

                if(smtpSettings != null)
                {
                    EnqueueMessage(new ChangeSmtpSettingsMessage(smtpSettings));
                }
            }
        }


        public void Visit(InsertAlertReportsIntoCrdMessage visited)
        {
            // Any failure, including a failed Save, is logged, and the reports in this message are
            // not retried.
            try
            {
                if (!SqlHelper.Connectable(CrdConnectionString))
                {
                    Logger.Warning("Could not connect to CRD server to store alert reports. Aborting.");

                    return;
                }

                var crd = new ComplyDbManager(CrdConnectionString);

                // All reports are added first and written with a single Save call.
                foreach(var report in visited.AlertReports)
                {
                    crd.AlertReports.Add(report);
                }

                crd.Save();
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        #endregion

        #region Crd size checking

        public void Visit(CrdSizeCheckMessage visited)
        {
            // The size arrives as text and is turned into bytes. AlertsCentralActor receives the
            // bytes and converts them to the alert's unit.
            string sizeString = SqlHelper.GetDatabaseSize("SelsaRenCrd", CrdConnectionString);
            long bytes = FileSystemHelper.StringToBytes(sizeString);

            SendMessage(new CrdSizeReplyMessage(bytes));
        }

        #endregion

        /// <summary>
        /// Returns the CRD string, so on a non-central instance it throws just as
        /// CrdConnectionString does.
        /// </summary>
        protected override string ConfiguredConnectionString
        {
            get { return CrdConnectionString; }
        }

        protected override string DefaultDatabaseName
        {
            get { return "SelsaRenCrd"; }
        }
    }
}
