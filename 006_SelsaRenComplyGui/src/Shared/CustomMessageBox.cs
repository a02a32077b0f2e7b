using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SelsaRen.Comply.Gui.Shared.Controls.CustomMessageBox
{
    /// <summary>
    /// Message box with a link to more information, shown in the container form.
    /// </summary>
    public static class CustomMessageBox
    {
        /// <summary>
        /// Shows the warning with OK and Cancel; returns the button pressed.
        /// </summary>
        public static ContainerButton Warning(string message, string linkText, string linkUri)
        {
            var link = new Hyperlink(new Run(linkText)) { NavigateUri = new Uri(linkUri) };
            link.RequestNavigate += (s, e) => Process.Start(e.Uri.AbsoluteUri);
            var text = new TextBlock { Margin = new Thickness(10), TextWrapping = TextWrapping.Wrap };
            text.Inlines.Add(new Run(message));
            text.Inlines.Add(new LineBreak());
            text.Inlines.Add(link);

            return new UserControl { Content = text }.ShowInContainerForm(f =>
            {
                f.Title = "Warning";
                f.Buttons = new[] { ContainerButton.Cancel, ContainerButton.Ok };
                f.Owner = Application.Current.MainWindow;
                f.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            });
        }
    }
}
