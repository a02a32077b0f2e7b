/*
 * Turns test state changes into progress-bar updates on an IProgressView. ResetProgress must run
 * first for each run: it sets the total and clears the reported list, the failure flag and the
 * failure count. HandleStateChanged then counts only finished tests. It advances the bar once per
 * distinct object and keeps the view in its failed state after the first failure.
 */
using System.Collections.Generic;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.UI.Interfaces;

namespace SelsaRen.UnitTest.UI.Controls.Presenters
{
    /// <summary>
    /// Handles progress view.
    /// </summary>
    public class ProgressBarPresenter : IProgressListener
    {
        private readonly List<IObject> m_progressReported = new List<IObject>();
        private readonly IProgressView m_view;
        private bool m_hasFailed;
        private int m_totalCount;
        private int m_failedCount;

        /// <summary>
        /// Progress bar presenter.
        /// </summary>
        /// <param name="view">IProgressView</param>
        public ProgressBarPresenter(IProgressView view)
        {
            m_view = view;
        }

        /// <summary>
        /// Resets progress bar to initial position.
        /// </summary>
        /// <param name="mainObjectName">Name of the main object.</param>
        /// <param name="total">Total size.</param>
        /// <param name="type">Type of the object.</param>
        public void ResetProgress(string mainObjectName, int total, Objects.ObjectType type)
        {
            m_view.ResetProgress(mainObjectName, total, type);
            m_progressReported.Clear();
            m_hasFailed = false;
            m_totalCount = total;
            m_failedCount = 0;
        }

        /// <summary>
        /// Handles progress bar update
        /// </summary>
        /// <param name="obj">IObject</param>
        public virtual void HandleStateChanged(IObject obj)
        {
            // Objects that are not tests, or are still running or pending, are ignored entirely.
            if (IsReportedObject(obj))
            {
                // Once a failure has been shown, later successes no longer change the displayed
                // state until the next reset.
                if (!m_hasFailed)
                {
                    m_view.ShowProgressState(obj.State);
                    m_hasFailed = obj.State == Objects.State.Failure;
                }

                if (obj.State == Objects.State.Failure)
                {
                    m_failedCount++;
                }

                // List.Contains uses the object's Equals. Each object therefore advances the count
                // once. For example, with a total of 5, three distinct finished tests of which one
                // failed give ShowProgress(3, 5, 1).
                if (!m_progressReported.Contains(obj))
                {
                    m_progressReported.Add(obj);
                    m_view.ShowProgress(m_progressReported.Count, m_totalCount, m_failedCount);
                }
            }
        }

        private bool IsReportedObject(IObject obj)
        {
            return obj.ObjectType == Objects.ObjectType.Test &&
                   (obj.State == Objects.State.Success || obj.State == Objects.State.Failure);
        }
    }
}
