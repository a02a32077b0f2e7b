namespace SelsaRen.Common.UI
{
    using System.Collections.Generic;
    using SelsaRen.Common.UI.Controls;

    /// <summary>
    /// Callers set ProgressUpdate, call InitializeSteps for the step names, then StartWork.
    /// CancelWork may be called while the work is running.
    /// </summary>
    public interface IProgressInfo
    {

        /// <summary>
        /// Gets/sets the progress update info.  It's a property of IProgressInfo to permit the client
        /// to pass it in off the constructor as a named public property
        /// </summary>
        IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>Set the steps for the operation</summary>
        List<string> InitializeSteps();

        /// <summary>Starts the work.</summary>
        bool StartWork();

        /// <summary>
        /// Cancels the operation due to user's request
        /// </summary>
        void CancelWork();
    }
}
