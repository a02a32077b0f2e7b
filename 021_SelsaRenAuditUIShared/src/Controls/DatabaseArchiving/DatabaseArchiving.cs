/*
 * Shows an archiving notice and, once started, swaps it for an inline progress bar that runs
 * DatabaseArchivingViewModel. Setting IsProgressStarted to true raises ProcessFinished(false),
 * hides the notice group, shows the progress item and starts processing. When the bar raises
 * OnFinish, the notice returns if finished is true and ProcessFinished repeats the flag. A success
 * message appears only while the view model still reports success.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls.DatabaseArchiving
{
    public partial class DatabaseArchiving : DevExpress.XtraEditors.XtraUserControl
    {
        public DatabaseArchiving()
        {
            InitializeComponent();
            // The progress bar is the view model's IProgressUpdate, so step starts and errors
            // reported by StartWork land on this control.
            ArchivingViewModel = new DatabaseArchivingViewModel(pbArchivingProgressBar);
            pbArchivingProgressBar.OnFinish += pbArchivingProgressBar_OnFinish;
            ShowElements(false);
        }

        public DatabaseArchivingViewModel ArchivingViewModel { get; private set; }

        public bool IsProgressStarted
        {
            get { return lciArchivingProgress.Visible; }
            // The progress item's visibility is the started flag. Setting false does nothing, and
            // setting true while it is visible does not restart.
            set
            {
                if (value && !lciArchivingProgress.Visible)
                {
                    StartProgress();
                }
            }
        }

        public event Action<bool> ProcessFinished;

        void pbArchivingProgressBar_OnFinish(bool finished)
        {
            ShowElements(!finished);
            if (ProcessFinished != null) ProcessFinished(finished);
            if (ArchivingViewModel.ArchivingFinishedSuccessfully)
            {
                MetroMessage.Info(FindForm(), GuiStrings.ArchivingFinishedSuccessfully);
            }
        }

        private void ShowElements(bool showProgress)
        {
            // The finish callback can run on a non-UI thread, so the call is marshalled back
            // before layout items are touched.
            if (InvokeRequired)
            {
                Invoke(new Action<bool>(ShowElements), showProgress);
                return;
            }

            lcgMain.Visibility = showProgress
                                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never
                                : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            lciArchivingProgress.Visibility = showProgress
                                ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                                : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        private void StartProgress()
        {
            // Listeners are told the process is not finished before the layout switches and work
            // begins.
            if (ProcessFinished != null) ProcessFinished(false);
            ShowElements(true);
            pbArchivingProgressBar.StartProcessing(ArchivingViewModel, keepVisible: false);
        }
    }
}
