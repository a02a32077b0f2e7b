using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Dependency;

namespace SelsaRen.Diff.Engine
{
    /// <summary>
    /// The progress members of the other version of CoreProject (CoreProject.cs), which the
    /// version built here lacks and its callers use.
    /// </summary>
    public partial class CoreProject
    {
        IProgressInfo totalProgress;

        /// <summary>
        /// the progress used
        /// </summary>
        public IProgressInfo TotalProgress
        {
            get { return totalProgress; }
        }

        public void SetProgressInfo(IProgressInfo total, IProgressInfo sub)
        {
            this.totalProgress = new EngineProgress(total);
        }

        public void SetProgressInfo(IProgressInfo total)
        {
            this.totalProgress = new EngineProgress(total);
        }

        internal void CheckCancel()
        {
            Application.DoEvents();
            if (IsProgressCanceled())
                throw new ECancelException();
        }

        public void InitTotalProgress(string progressText, int min, int max)
        {
            if (totalProgress != null)
            {
                Application.DoEvents();
                try
                {
                    totalProgress.SetText(progressText);
                    totalProgress.SetMin(min);
                    totalProgress.SetMax(max);
                    totalProgress.SetTo(min);
                }
                catch
                {
                }
                Application.DoEvents();
            }
        }

        internal void UpdateTotalProgress(string progressText)
        {
            if (totalProgress != null)
            {
                Application.DoEvents();
                try
                {
                    totalProgress.SetText(progressText);
                    totalProgress.Inc();
                }
                catch
                {
                }
                Application.DoEvents();
            }
        }

        internal void UpdateTotalProgress()
        {
            if (totalProgress != null)
            {
                try
                {
                    totalProgress.Inc();
                }
                catch
                {
                }
                Application.DoEvents();
            }
        }

        internal bool IsProgressCanceled()
        {
            return totalProgress != null ? totalProgress.StopNeeded : false;
        }
    }
}
