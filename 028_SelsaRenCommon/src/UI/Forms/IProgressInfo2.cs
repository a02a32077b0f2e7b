namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Represents the "main" class containing information for the progress windows - main "engine"
    /// </summary>
    public interface IProgressInfo2
    {
        /// <summary>
        /// Initializes progress steps
        /// </summary>
        /// <returns>Steps</returns>
        string[] InitializeSteps();

        /// <summary>
        /// Starts progress info work
        /// </summary>
        void StartWork();

        /// <summary>
        /// Cancels progress info work
        /// </summary>
        void CancelWork();
    }
}
