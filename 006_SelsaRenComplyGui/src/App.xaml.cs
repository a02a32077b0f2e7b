/*
 * At startup, sets the Telerik Windows8 theme for the whole application and turns on
 * MetroMessageBox, then creates and shows the main window.
 */
using System.Windows;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            //Set start-up theme
            Telerik.Windows.Controls.StyleManager.ApplicationTheme = new Telerik.Windows.Controls.Windows8Theme();
            SelsaRen.Common.UI.MetroMessageBox.TurnOn();

            MainWindow window = new MainWindow();

            window.Show();
        }
    }
}
