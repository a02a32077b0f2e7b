/*
 * Runs an IProgressInfo job in a borderless modal dialog around an InlineProgress control.
 * Processing and the finish handler start on Shown, and the constructor only stores the job. Close
 * requests are always cancelled, and while the cancel button is visible they become stop requests.
 * Only the finish handler lifts that guard and closes, with OK on success and Cancel otherwise.
 * The two public events pass subscriptions straight to the inner control.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI.Forms
{
    public partial class ProgressForm : DevExpress.XtraEditors.XtraForm
    {
        #region Fields
        private bool m_cancelButtonVisible;
        private IProgressInfo m_progressInfo;
        #endregion

        #region Events
        public event Action<bool> OnFinish
        {
            add => inlineProgress.OnFinish += value;
            remove => inlineProgress.OnFinish -= value;
        }

        public event Action OnProgressUpdate
        {
            add => inlineProgress.OnProgressUpdate += value;
            remove => inlineProgress.OnProgressUpdate -= value;
        }
        #endregion

        #region Constructor
        public ProgressForm(IProgressInfo progressInfo, bool cancelButtonVisible = true)
        {
            InitializeComponent();

            SetIcons();

            m_progressInfo = progressInfo;
            m_cancelButtonVisible = cancelButtonVisible;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Callbacks are attached before ShowDialog, so they are in place before Shown starts
        /// processing. The call blocks until the job ends, and the form is disposed afterwards.
        /// </summary>
        public static DialogResult ShowProgress(IWin32Window owner, IProgressInfo progressInfo, bool cancelButtonVisible = true, Action<bool> onFinish = null, Action onProgressUpdate = null)
        {
            using (ProgressForm form = new ProgressForm(progressInfo, cancelButtonVisible))
            {
                if (onFinish != null)
                    form.OnFinish += onFinish;

                if (onProgressUpdate != null)
                    form.OnProgressUpdate += onProgressUpdate;

                return form.ShowDialog(owner);
            }
        }

        private void InlineProgress_OnFinish(bool success)
        {
            // Without this unhook, ProgressForm_FormClosing would cancel the Close below and the
            // dialog would stay open.
            FormClosing -= ProgressForm_FormClosing;
            DialogResult = success ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With the cancel button hidden, a close attempt is simply ignored.
            e.Cancel = true;
            if (inlineProgress.CancelButtonVisible)
                inlineProgress.Stop();
        }

        private void ProgressForm_Shown(object sender, EventArgs e)
        {
            inlineProgress.OnFinish += InlineProgress_OnFinish;
            inlineProgress.StartProcessing(m_progressInfo, m_cancelButtonVisible);
        }

        private void SetIcons()
        {
        }
        #endregion
    }
}
