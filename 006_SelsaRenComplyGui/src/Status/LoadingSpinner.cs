using System.Windows.Controls;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Shown while the status is loading.
    /// </summary>
    public class LoadingSpinner : ProgressBar
    {
        public LoadingSpinner()
        {
            IsIndeterminate = true;
        }
    }
}
