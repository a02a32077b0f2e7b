/*
 * Runs database archiving as one progress step. StartWork sets WorkInProgress, starts step 0 and
 * sends a start-archiving message with ARCHIVING_TIMEOUT. On an unsuccessful reply it reports an
 * error and clears ArchivingFinishedSuccessfully. WorkInProgress is reset in every outcome.
 */
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.UI.Shared.Controls.DatabaseArchiving
{
    public class DatabaseArchivingViewModel : IProgressInfo
    {
        const int ARCHIVING_TIMEOUT = 300000;
        /// <summary>
        /// Starts true and is only ever set false, so after one failed reply it stays false for
        /// this instance.
        /// </summary>
        public bool ArchivingFinishedSuccessfully { get; private set; } = true;

        public DatabaseArchivingViewModel(IProgressUpdate progressUpdate)
        {
            ProgressUpdate = progressUpdate;
        }

        public IProgressUpdate ProgressUpdate { get; set; }
        public bool WorkInProgress { get; private set; }

        public void CancelWork()
        {
        }

        public List<String> InitializeSteps()
        {
            return new List<string> { GuiStrings.ArchivingDatabase };
        }

        public bool StartWork()
        {
            WorkInProgress = true;

            try
            {
                ProgressUpdate.StartStep(0);

                var message = Communication.Instance.SendMessage(new CommStartArchiving(), ARCHIVING_TIMEOUT);

                if (!message.Success)
                {
                    ProgressUpdate.ReportError(GuiStrings.ArchivingFailed);
                    ArchivingFinishedSuccessfully = false;
                }
                // Returns true even after a failed reply. Failure shows only through ReportError
                // and the flag, while exceptions are logged and rethrown.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw;
            }
            finally
            {
                WorkInProgress = false;
            }
        }
    }
}
