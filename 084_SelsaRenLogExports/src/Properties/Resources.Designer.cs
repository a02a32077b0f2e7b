namespace SelsaRen.Log.Exports.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The part's resources: the scripts that create the export tables (Resources.resx, missing).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                {
                    s_resourceManager = new ResourceManager("SelsaRen.Log.Exports.Properties.Resources", typeof(Resources).Assembly);
                }
                return s_resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string SELSAREN_EXPORT => ResourceManager.GetString("SELSAREN_EXPORT", Culture);

        internal static string SELSAREN_BEFORE_AFTER => ResourceManager.GetString("SELSAREN_BEFORE_AFTER", Culture);
    }
}
