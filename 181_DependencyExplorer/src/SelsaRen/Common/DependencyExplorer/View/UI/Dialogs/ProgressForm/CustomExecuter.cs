/*
 * Adapts any parameterless action into a progress-bar job whose caption the caller supplies.
 */
using System;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;

namespace SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Executor to calls Action with EnforceProgressBar
    /// </summary>
    class CustomExecuter : IProgressBarExecutor
    {
        private readonly Action m_action;

        public CustomExecuter(string name, Action action)
        {
            Name = name;
            m_action = action;
        }

        public void Execute(EnforceProgressBar progressBar)
        {
            // A null action is skipped. The bar is set to 100 either way, because the action
            // receives no reporter and cannot advance it itself.
            m_action?.Invoke();
            progressBar.ProgressUpdate.SetProgress(100);
        }

        public string Name { get; }
    }
}
