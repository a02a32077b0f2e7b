using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Install.Helper
{
    internal class Program
    {
        private static int Main(string[] args)
        {
            SelsaRen.Common.Logging.Logger.LogFolder = Constants.LocalAppDataPath;
            SelsaRen.Common.Logging.Logger.LogFileName = "SelsaRen.Audit.Install.Helper.log"; 
            SelsaRen.Common.Logging.Logger.Level =
#if DEBUG
                    Common.Logging.LoggingLevel.Debug;
#else
                SelsaRen.Common.Logging.LoggingLevel.Info;
#endif

            if (args.Length == 0)
                return InstallationInfo.GetInstallationStatus();

            if (Args.ArgumentIs(args[0], "StopService"))
                return InstallUtil.StopService();

            Error.UnsupportedArgs(args);
            return -1;
        }
    }
}
