// Stand-in for the Telerik WPF controls library (not served): the application-wide theme setting (the stand-in controls are plain WPF controls, so the theme is kept and changes no look).
namespace Telerik.Windows.Controls
{
    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }
}
