using System;

namespace SelsaRen.Monitor.Reporting.Helper
{
    /// <summary>
    /// Singleton class that holds theme properties
    /// </summary>
    public sealed class ThemeHelper
    {
        /// <summary>
        /// Private constructor to prevent instance creation
        /// </summary>
        private ThemeHelper()
        {
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static readonly Lazy<ThemeHelper> _instance = new Lazy<ThemeHelper>(() =>
        {
            return new ThemeHelper();
        });

        public static ThemeHelper Instance
        {
            // The default Lazy mode is thread-safe, so concurrent first calls still share one
            // instance.
            get { return _instance.Value; }
        }

        /// <summary>
        /// Starts false until something sets it.
        /// </summary>
        public bool UseDefaultTheme { get; set; }
    }
}
