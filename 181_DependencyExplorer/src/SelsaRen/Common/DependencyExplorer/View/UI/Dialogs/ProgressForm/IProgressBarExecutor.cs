/*
 * Internal contract: a Name plus Execute, which receives an EnforceProgressBar.
 */
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;

namespace SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    interface IProgressBarExecutor
    {
        string Name { get; }
        void Execute(EnforceProgressBar progressBar);
    }
}
