namespace DependencyExplorer.View.UI
{
    /// <summary>
    /// Defines a theme options.
    /// </summary>
    public enum Theme
    {
        /// <summary>
        /// White sidebar with accombining topbar.
        /// </summary>
        White,

        /// <summary>
        /// Blue sidebar with accombining topbar.
        /// </summary>
        Blue,

        /// <summary>
        /// Dependency monitor color palette.
        /// </summary>
        Dark
    }
}
