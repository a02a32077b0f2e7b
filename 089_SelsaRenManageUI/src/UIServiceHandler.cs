// Used by UIService and MainForm, on 086's callback contract IUI: the console's handler of the agent's
// callbacks, one for the console; it answers Ping and logs the job status and command results the agent reports.
using System;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Communications;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.UI
{
    public partial class UIService
    {
        public class UIServiceHandler : IUI
        {
            private static readonly Lazy<UIServiceHandler> m_instance = new Lazy<UIServiceHandler>(() => new UIServiceHandler());

            public static UIServiceHandler Instance => m_instance.Value;

            public bool Ping()
            {
                return true;
            }

            public void UpdateJobStatus(int jobId, JobStatusEnum status)
            {
                Logger.Info("Job {0}: {1}", jobId, status);
            }

            public void NotifyCommandExecuted(Guid jobId, OperationStatus status)
            {
                Logger.Info("Command of job {0} executed: {1}", jobId, status);
            }
        }
    }
}
