using System.Windows;
using SelsaRen.Common.Logging;

namespace SelsaRen.QueryExecutionPlan.Helpers
{
    /// <summary>
    /// Shows messages to the user on the UI thread.
    /// </summary>
    public class DialogInvocationHelper
    {
        public static DialogInvocationHelper Instance { get; } = new DialogInvocationHelper();

        public void ShowWarningMessage(string message, bool invokeAsync)
        {
            Logger.Warning("{0}", message);
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null)
                MessageBox.Show(message, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            else if (invokeAsync)
                dispatcher.BeginInvoke(new System.Action(() => MessageBox.Show(message, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning)));
            else
                dispatcher.Invoke(() => MessageBox.Show(message, "Warning", MessageBoxButton.OK, MessageBoxImage.Warning));
        }
        public void ShowErrorMessage(string message)
        {
            Logger.Error("{0}", message);
            Show(() => MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error));
        }

        public void ShowInformationMessage(string message)
        {
            Logger.Info("{0}", message);
            Show(() => MessageBox.Show(message, "Information", MessageBoxButton.OK, MessageBoxImage.Information));
        }

        /// <summary>
        /// Asks a yes/no question; true for yes.
        /// </summary>
        public bool ShowQuestionMessage(string message)
        {
            var result = MessageBoxResult.No;
            Show(() => result = MessageBox.Show(message, "Question", MessageBoxButton.YesNo, MessageBoxImage.Question));
            return result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Asks a yes/no question with a warning icon; true for yes.
        /// </summary>
        public bool ShowWarningQuestionMessage(string message)
        {
            var result = MessageBoxResult.No;
            Show(() => result = MessageBox.Show(message, "Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning));
            return result == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Asks to go on with an OK/Cancel message; true for OK.
        /// </summary>
        public bool ShowOKCancelInformationMessage(string message)
        {
            var result = MessageBoxResult.Cancel;
            Show(() => result = MessageBox.Show(message, "Information", MessageBoxButton.OKCancel, MessageBoxImage.Information));
            return result == MessageBoxResult.OK;
        }

        private static void Show(System.Action show)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                show();
            else
                dispatcher.Invoke(show);
        }
    }
}
