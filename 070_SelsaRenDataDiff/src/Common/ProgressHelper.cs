/*
 * Gives derived classes progress helpers built on a stored IProgressInfo. Each protected helper
 * first runs the cancellation check, then passes the stored progress object to the matching public
 * static method. The static methods return at once when the progress object is null. Otherwise
 * they call Application.DoEvents, but only when ProjectCoordinator reports GUI mode, so pending
 * window messages are processed during long work. Because the constructor is internal, only types
 * in the same assembly can derive from this class.
 */
using SelsaRen.Common.UI;
using System;
using System.Windows.Forms;

namespace SelsaRen.DataDiff.Common
{
    public abstract class ProgressHelper
    {
        private IProgressInfo progress;

        internal ProgressHelper()
        {
        }

        /// <summary>
        /// Setting null clears the stored progress object. The protected helpers then still call
        /// CheckIfCancel, but the static calls they make return at once.
        /// </summary>
        public IProgressInfo Progress
        {
            get { return progress; }
            set
            {
                if (value == null)
                {
                    progress = null;
                    return;
                }
                progress = value;
            }
        }

        /// <summary>
        /// A null progress object is accepted and does nothing. Outside GUI mode the call also
        /// returns without touching the progress object or the message loop.
        /// </summary>
        public static void IncrementProgress(IProgressInfo pi, string progressText)
        {
            if (pi == null)
                return;

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();
        }
        public static void InitProgress(IProgressInfo pi, string progressText, int min, int max)
        {
            if (pi == null)
                return;

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();
        }
        public static void UpdateProgress(IProgressInfo pi, string progressText, int stepValue)
        {
            if (pi == null)
                return;

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();
        }
        public static void UpdateProgress(IProgressInfo pi, string progressText)
        {
            if (pi == null)
                return;

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();
        }
        public static void UpdateProgress(IProgressInfo pi)
        {
            if (pi == null)
                return;

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();

            if (ProjectCoordinator.IsGuiMode)
                Application.DoEvents();
        }

        /// <summary>
        /// Derived classes call these wrappers instead of the static forms so that the stored
        /// Progress is used. CheckIfCancel always runs before any message pumping.
        /// </summary>
        protected void IncrementProgress(string progressText)
        {
            CheckIfCancel();
            IncrementProgress(progress, progressText);
        }
        protected void InitProgress(string progressText, int min, int max)
        {
            CheckIfCancel();
            InitProgress(progress, progressText, min, max);
        }
        protected void SetTo(int val)
        {
        }
        protected void UpdateProgress(string progressText, int stepValue)
        {
            CheckIfCancel();
            UpdateProgress(progress, progressText, stepValue);
        }
        protected void UpdateProgressText(string progressText)
        {
            CheckIfCancel();
            UpdateProgress(progress, progressText);
        }

        private void CheckIfCancel()
        {
        }
    }
}
