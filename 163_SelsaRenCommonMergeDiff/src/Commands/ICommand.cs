namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Interface for the commands which are using in the history
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Determines whether the command can be executed
        /// </summary>
        bool CanExecute(object parameter);
        /// <summary>
        /// Executes the command
        /// </summary>
        void Execute(object parameter);
    }
}
