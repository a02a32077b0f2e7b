/*
 * Points the process-wide Logger at a file named after the executing assembly with a .log
 * extension, in the local app data folder, and sets the level to Information before logging those
 * settings.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Install.Helper.Logging
{
    /// <summary>
    /// Configuration of logging.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
    public class LoggerConfigurator
    {
        #region Public Methods

        /// <summary>
        /// Configures the logging.
        /// </summary>
        public static void ConfigureLogging()
        {
            Logger.LogFileName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + ".log";
            Logger.LogFolder = Constants.LocalAppDataPath;
            // Logger writes only levels at or above this one, so Debug and Trace messages are
            // dropped.
            Logger.Level = LoggingLevel.Information;

            // output debugging message
            Logger.Info("Logger configured: {0} {1}", Logger.LogFileName, Logger.LogFolder);
        }

        #endregion
    }
}
