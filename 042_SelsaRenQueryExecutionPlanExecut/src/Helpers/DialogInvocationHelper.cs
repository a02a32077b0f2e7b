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
    }
}
