using DependencyExplorer.UI.Dialogs;

namespace DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// IProgressBarExecutor interface defines the minimum requirements for the progress bar
    /// executor instance.
    /// </summary>
    internal interface IProgressBarExecutor
    {
        /// <summary>
        /// Gets the name of the progress action.
        /// </summary>
        string Name
        {
            // The name shown for the running action. It is read-only for callers, and each
            // executor supplies its own.
            get;
        }

        /// <summary>
        /// The default execute method of the executor instance.
        /// </summary>
        /// <param name="progressBar">Progress bar instance.</param>
        void Execute(EnforceProgressBar progressBar);
    }
}
