using System.Collections.Generic;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Contract between a long-running job and the UI that shows its steps and progress.
    /// </summary>
    public interface IProgressInfo
    {
        /// <summary>
        /// Starting the progress bar in UI
        /// </summary>
        bool StartWork();

        /// <summary>
        /// Cancelling the progress bar in UI
        /// </summary>
        void CancelWork();

        /// <summary>
        /// List of steps of work
        /// </summary>
        /// <returns>List of steps messages</returns>
        List<string> InitializeSteps();

        /// <summary>
        /// Update progress bar in UI
        /// </summary>
        IProgressUpdate ProgressUpdate { get; set; }
    }
}
