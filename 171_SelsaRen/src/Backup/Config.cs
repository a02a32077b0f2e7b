/*
 * Backup-side configuration that installs Common.Logging interception once and passes logging
 * setup on to CoreConfig.
 */
namespace SelsaRen.Backup
{
    public class Config : CoreConfig
    {
        /// <summary>
        /// Runs before the first ConfigureLogging call, so interception is already in place.
        /// </summary>
        static Config()
        {
            Initialize();
        }

        public static void ConfigureLogging(LoggingConfiguration config)
        {
            CoreConfig.ConfigureLogging(config);
        }

        private static void Initialize()
        {
            CommonLoggingConfig.InterceptCommonLogging();
        }
    }
}
