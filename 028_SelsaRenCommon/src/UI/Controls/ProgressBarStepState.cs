namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// State of the each progress bar step.
    /// </summary>
    public enum ProgressBarStepState
    {
        /// <summary>
        /// Indicates that the step is active (it contains information string marked with "...").
        /// </summary>
        Active,
        /// <summary>
        /// Indicates that the step is pending
        /// </summary>
        Pending,

        /// <summary>
        /// Indicates that the step is done.
        /// </summary>
        Done,

        /// <summary>
        /// Indicates that during the process of creating backup, an error occured.
        /// </summary>
        Error
    }
}
