using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Applies the theme (skin name) held in a product's options to the whole application.
    /// </summary>
    public static class Theming
    {
        private const string DefaultTheme = "Visual Studio 2013 Light";

        public static string GetDefaultTheme()
        {
            return DefaultTheme;
        }

        /// <summary>
        /// An empty theme falls back to the default one.
        /// </summary>
        public static void ApplyThemes(IThemeOptions options)
        {
            string theme = options == null || string.IsNullOrEmpty(options.Theme) ? GetDefaultTheme() : options.Theme;
            UserLookAndFeel.Default.SetSkinStyle(theme);
        }

        /// <summary>
        /// Text editors of the control show the system context menu, which follows the system
        /// colours; nothing has to be themed on them here.
        /// </summary>
        public static void EnableTextEditContextMenuTheme(Control control)
        {
        }
    }
}
