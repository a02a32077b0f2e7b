using System.Windows;

namespace SelsaRen.Comply.Shared.Ui
{
    /// <summary>
    /// Keeps a window's maximized size within the screen's work area (above the task bar).
    /// </summary>
    public static class WindowSizing
    {
        /// <summary>
        /// Called once the window's source is initialized.
        /// </summary>
        public static void WindowInitialized(Window window)
        {
            Rect workArea = SystemParameters.WorkArea;
            window.MaxWidth = workArea.Width;
            window.MaxHeight = workArea.Height;
        }
    }
}
