/*
 * Presents an already-created Task as a one-step progress job named from the resource strings.
 * StartWork marks step 0 at zero progress and then waits for the task to store its value in
 * Result. ProgressUpdate must be assigned before StartWork is called.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.SourceControl.Presentation.Properties;

namespace SelsaRen.SourceControl.Presentation
{
    public class CreatingSyncScriptsProgressInfo<T> : IProgressInfo
    {
        private readonly Task<T> m_worker;

        public T Result { get; set; }

        public CreatingSyncScriptsProgressInfo(Task<T> createSyncScripts)
        {
            m_worker = createSyncScripts;
        }

        public IProgressUpdate ProgressUpdate { get; set; }

        public void CancelWork()
        {
        }

        public List<string> InitializeSteps()
        {
            return new List<string> { GUIStrings.CREATING_SYNC_SCRIPTS };
        }

        public bool StartWork()
        {
            ProgressUpdate.StartStep(0);
            ProgressUpdate.SetProgress(0);
            GetResultAsync();
            return true;
        }

        private void GetResultAsync()
        {
            // Reading Task.Result blocks the calling thread until the task finishes, so StartWork
            // returns only after the value is stored.
            Result = m_worker.Result;
        }
    }
}
