using SelsaRen.Common.SsisLoader.Common;
using System.Configuration;

namespace SelsaRen.Common.SsisLoader.Helpers
{
    /// <summary>
    /// Contains methods for configuration
    /// </summary>
    public class SsisConfiguration
    {       
        /// <summary>
        /// Gets local libraries folder path from configuration source
        /// </summary>
        /// <param name="version">SSIS version</param>
        /// <returns>path</returns>
        public static string GetLocalLibrariesPath(SsisVersion version)
        {
            // Any configuration failure is reported as an empty string.
            try
            {
                // With no appSettings keys, empty is returned; with keys but none for this
                // version, the indexer returns null.
                if (ConfigurationManager.AppSettings.HasKeys())
                {
                    // The key is the enum member name, for example "MsSql2016".
                    return ConfigurationManager.AppSettings[version.ToString()];
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
