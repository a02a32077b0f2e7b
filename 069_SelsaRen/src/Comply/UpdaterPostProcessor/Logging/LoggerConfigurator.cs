/*
 * Points the static Logger at a fixed file in the versioned per-user folder, enables Information
 * level, then logs the resulting settings.
 */
namespace SelsaRen.Comply.UpdaterPostProcessor.Logging
{
    public class LoggerConfigurator
    {
        public static void ConfigureLogging()
        {
            Logger.LogFileName = "SelsaRen.Comply.UpdaterPostProcessor.log";
            Logger.LogFolder = Constants.LocalAppDataPath;
            Logger.Level = LoggingLevel.Information;

            Logger.Info("Logger configured: {0} {1}", Logger.LogFileName, Logger.LogFolder);
        }
    }
}
