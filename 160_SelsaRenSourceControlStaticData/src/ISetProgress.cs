namespace SelsaRen.SourceControl.StaticData
{
    /// <summary>
    /// Interface for setting progress
    /// </summary>
    public interface ISetProgress
    {
        /// <summary>
        /// Sets step progress names
        /// </summary>
        /// <param name="stepName">Name of step progress</param>
        void SetStepProgress(string stepName);

        /// <summary>
        /// Starts step progress
        /// </summary>
        /// <param name="stepName">Name of progress step</param>
        /// <param name="totalCount">Total steps count</param>
        /// <param name="useWaitingControl">Waiting gui control</param>
        void StartStepProgress(string stepName, int totalCount, bool useWaitingControl);

        /// <summary>
        /// Increments sub progress bar
        /// </summary>
        void IncrementSubStep();
    }
}
