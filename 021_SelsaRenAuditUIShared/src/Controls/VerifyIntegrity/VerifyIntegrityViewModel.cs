/*
 * Runs one of two background jobs against the server: loading the list of data sources, or running
 * integrity checks on the selected data sources. StartWork and InitializeSteps both switch on
 * TaskType, so callers should set TaskType before calling either one. A check sends a start
 * message and then polls for progress once per second. Each poll scales processed/total into the
 * 0..1000 range and adds the tampered rows it reports to TamperedEntities. CancelWork sets a
 * volatile flag that the loop over data sources reads, and it sends a stop message on a worker
 * task whose reply updates Canceled and ConnectionLost.
 */
using SelsaRen.Common.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Shared.Security;
using SelsaRen.Audit.UI.Shared.Properties;
using StringValueConverter = SelsaRen.Comply.Shared.StringValueConverter;

namespace SelsaRen.Audit.UI.Shared.Controls.VerifyIntegrity
{
    public class VerifyIntegrityViewModel : IProgressInfo
    {
        public enum BackgroundTaskType
        {
            GetDatasources, 
            VerifyIntegrity
        }

        /// <summary>
        /// Filled by GetDataSources with copies of the server's entries. It is cleared again if
        /// starting an integrity check fails.
        /// </summary>
        public List<DataSource> DatabasesList = new List<DataSource>();
        public List<DataSource> SelectedDatabasesList = new List<DataSource>();
        /// <summary>
        /// Grows across every data source checked in a run and across later runs. It is cleared
        /// only when loading data sources fails.
        /// </summary>
        public List<TamperingDataWrapper> TamperedEntities = new List<TamperingDataWrapper>();

        /// <summary>
        /// Serves as the StartStep argument and as the sleep in milliseconds between progress
        /// polls.
        /// </summary>
        private const int PAUSE_TIME_BETWEEEN_PROGRESS_CHECK = 1000;

        /// <summary>
        /// Volatile because CancelWork can run on a different thread from the
        /// VerifyDatabaseIntegrity loop, which reads this flag between data sources.
        /// </summary>
        private volatile bool cancelRequested;

        public class TamperingDataWrapper
        {
            public TamperingDataWrapper(IBaseEntity entitySource, string databaseName)
            {
                EntitySource = entitySource; 
                // The detail text is built once here, so later changes to the entity do not show
                // in RowDetail.
                RowDetail = GetDetailsRow(entitySource.GetShortListProperties());
                RowTime = entitySource.RowTime;
                RowId = entitySource.ObjectID.ToString();
                DatabaseName = databaseName;
            }

            public string DatabaseName { get; set; }

            public IBaseEntity EntitySource { get; private set; }

            public string RowDetail { get; private set; }

            public string RowId { get; private set; }

            public DateTimeOffset RowTime { get; private set; }

            public string Table 
            {
                get
                {
                    return EntitySource.TableName; 
                }
            }

            /// <returns>concated field</returns>
            private string GetDetailsRow(List<ComplyValue> values)
            {
                // Each value adds one line "FieldName: value". For example, two values give "Id:
                // 7" and "State: 2", each followed by a newline.
                StringBuilder fields = new StringBuilder();
                foreach (ComplyValue item in values)
                {
                    fields.Append(item.FieldName);
                    fields.Append(": ");
                    fields.Append(StringValueConverter.GetObjectStringValue(item.Value));
                    fields.AppendLine();
                }
                return fields.ToString();
            }
        }

        public event Action OnConnectionLost;

        /// <summary>
        /// Static, so all instances share it. It holds the data source that the most recent check
        /// started on.
        /// </summary>
        public static DataSource CurrentDataSource { get; set; }

        public bool Canceled { get; private set; }

        public bool ConnectionLost { get; private set; }

        public IProgressUpdate ProgressUpdate { get; set; }

        public BackgroundTaskType TaskType { get; set; }

        public bool WorkInProgress { get; private set; }

        public VerifyIntegrityViewModel(IProgressUpdate progressUpdate)
        {
            ProgressUpdate = progressUpdate;
        }

        public void CancelWork()
        {
            // WorkInProgress is cleared at once, even though the server's stop reply arrives later
            // on the worker task.
            WorkInProgress = false; 
            cancelRequested = true;
            // Canceled is reset at the start of each check, so a stop is sent unless an earlier
            // stop was confirmed and no new check has started since.
            if (!Canceled)
            {
                Task.Run(() =>
                {
                    ReplyMessage<CommStopIntegrityCheckMessage> answer = Communication.Instance.SendMessage(new CommStopIntegrityCheckMessage(), 30000);
                    if (answer.Success)
                    {
                        // A confirmed stop makes the polling loop return true when the server
                        // reports Finished.
                        Canceled = true;
                        ConnectionLost = false;
                    }
                    else
                    {
                        ConnectionLost = true;
                    }
                });
            }
        }

        public bool GetDataSources()
        {
            WorkInProgress = true;
            ProgressUpdate.StartStep(0);
            DatabasesList.Clear();
            ReplyMessage<CommGetDataSources> answer =
                Communication.Instance.SendMessage<CommGetDataSources>(new CommGetDataSources(), 30000);
            if (answer.Success == false)
            {
                WorkInProgress = false;
                ConnectionLost = true;
                TamperedEntities.Clear();
                if (OnConnectionLost != null)
                    OnConnectionLost();
                // Returns true even on failure. Callers learn of the failure through
                // ConnectionLost and the OnConnectionLost event.
                return true;
            }

            ConnectionLost = false;
            foreach (DataSource source in answer.Message.DataSources)
            {
                // Only the display name and database name are copied; every other field keeps its
                // default.
                DataSource tmp = new DataSource();
                tmp.Name = source.DisplayName;
                tmp.DatabaseName = source.DatabaseName;
                DatabasesList.Add(tmp);
            }
            WorkInProgress = false;
            return true;
        }

        public List<string> InitializeSteps()
        {
            switch (TaskType)
            {
                case BackgroundTaskType.GetDatasources:
                    return new List<string>() { GuiStrings.RetrievingDatasources };
                // Adds one step per selected data source, in the same order that
                // VerifyDatabaseIntegrity checks them.
                default: //VerifyIntegrity
                    List<string> steps = new List<string>();
                    foreach (DataSource source in SelectedDatabasesList)
                    {
                        steps.Add(string.Format(GuiStrings.VerifyIntegrityForDatabase, source.Name));
                    }
                    return steps;
            }
        }

        public bool StartWork()
        {
            switch (TaskType)
            {
                case BackgroundTaskType.GetDatasources:
                    return GetDataSources();
                case BackgroundTaskType.VerifyIntegrity:
                    return VerifyDatabaseIntegrity();
                // Reached only if TaskType holds a value outside the two enum members.
                default:
                    return true;
            }
        }

        private bool CheckDatabaseIntegrity(DataSource db)
        {
            CurrentDataSource = db;
            Canceled = false;
            WorkInProgress = true;
            ProgressUpdate.StartStep(PAUSE_TIME_BETWEEEN_PROGRESS_CHECK);
            ReplyMessage<CommStartIntegrityCheckMessage> answer =
                Communication.Instance.SendMessage(new CommStartIntegrityCheckMessage(CurrentDataSource), 30000);

            if (answer.Success == false)
            {
                ProgressUpdate.ReportError(answer.Error);
                DatabasesList.Clear();
                WorkInProgress = false;
                ConnectionLost = true; 
                if (OnConnectionLost != null)
                    OnConnectionLost();
                return false;
            }
            ConnectionLost = false;
            // A stop reply that arrived while the start request was pending may already have set
            // Canceled.
            if(Canceled)
            {
                return false;
            }
            long totalRowsToCheck = answer.Message.TotalObjectsToInspect;

            try
            {
                while (true)
                {
                    ReplyMessage<CommIntegrityProgressMessage> progressMessage =
                       Communication.Instance.SendMessage(new CommIntegrityProgressMessage(), 30000);
                    // Only a missing message counts as lost contact here; answer.Success is not
                    // checked in the loop.
                    if (progressMessage.Message == null)
                    {
                        // timeout expired, server did not sent answer, connection problem.
                        ProgressUpdate.ReportError(GuiStrings.CommunicationWithServerIsLost);
                        return false;
                    }
                    // For example, 250 processed of 4000 gives 62 after truncation. A total of 0
                    // shows full progress (1000) rather than dividing by zero.
                    int progress = totalRowsToCheck > 0
                        ? (int)(((double)progressMessage.Message.ProcessedObjects / (double)totalRowsToCheck) * 1000)
                        : 1000;
                    ProgressUpdate.SetProgress(progress);
                    // Each row is tagged with the display name (db.Name), not with the database
                    // name.
                    TamperedEntities.AddRange(progressMessage.Message.TamperedEntities.Select(p => new TamperingDataWrapper(p, db.Name)));
                    if (progressMessage.Message.Finished)
                    {
                        // Returns false on a normal finish and true if a stop was confirmed.
                        return Canceled;
                    }
                    Thread.Sleep(PAUSE_TIME_BETWEEEN_PROGRESS_CHECK);
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged, and the method then returns true. The finally
                // block clears WorkInProgress on every exit, including the returns inside the
                // loop.
                Logger.Exception(ex);
            }
            finally
            {
                WorkInProgress = false;
            }
            return true;
        }

        private bool VerifyDatabaseIntegrity()
        {
            // Reset here so that a cancel from an earlier run does not skip this run.
            cancelRequested = false;
            foreach (DataSource source in SelectedDatabasesList)
            {
                // The result of each check is ignored, so later data sources are still attempted
                // after a failure. A cancel request stops the remaining data sources.
                if (cancelRequested)
                    break;
                CheckDatabaseIntegrity(source);
            }
            // Always returns true; per-source results are not reported back to the caller.
            return true;
        }
    }
}
