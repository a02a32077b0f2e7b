using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Discover.ConsoleScheduler.CLI;
using SelsaRen.Discover.UI;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Helpers;

namespace SelsaRen.Discover.ConsoleScheduler
{
    internal class Program
    {
        public static readonly string AppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelsaRen", "SelsaRen Discover");

        private static int Main(string[] args)
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Discover);

            return RunCli(args);
        }

        static void InitializeLogging()
        {
            Logger.LogFolder = Path.Combine(AppDataFolder, "Logs");
            Logger.LogFileName = string.Format("SelsaRenDiscover{0}.log", DateTime.Now.ToString("yyyyMMddhhmmss"));
#if DEBUG
            Logger.Level = LoggingLevel.Debug;
#else
            Logger.Level = LoggingLevel.Info;
#endif
            Logger.MessageLogged += Logger_MessageLogged;
            Logger.MaxLogSize = (int)(10 * 1024f * 1024f);
            try
            {
                FileSecurityHelper.SetAllAccess(Logger.LogFolder);
            }
            catch { }
        }

        static void Logger_MessageLogged(LoggingLevel level, string message)
        {
            if (!string.Equals(Logger.LogFolder, Path.Combine(AppDataFolder, "Logs")))
            {
                InitializeLogging();
            }
        }

        static int RunCli(string[] args)
        {
            InitializeLogging();
            Logger.Info("Running in CLI mode.");

            int returnCode = 1;

            try
            {
                using (ManageConsole consoleManager = new ManageConsole())
                {
                    returnCode = consoleManager.Process(args);
                }
            }
            catch (CliException ce)
            {
                returnCode = ce.CliErrorCode;
                Logger.Exception(ce);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            finally
            {
                SelsaRen.Common.Misc.Console.Out.Flush();
            }
            if (returnCode != (int)PosixExitCodes.OK)
            {
                try 
                {
                    SchedulerList.Instance.Load();
                    var currentScheduler = SchedulerList.Instance.RegisteredSchedulers.FirstOrDefault(i => i.ID == args[3]);
                    var rcodes = new CliSwitchCollection().ExtractReturnCodes();
                    var errorCode = rcodes.Find(x => x.Code == returnCode);
                    currentScheduler.Result = errorCode.Description;
                    DiscoveryController.Instance.SendFailureNotification(currentScheduler);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
            return returnCode;
        }
    }
}
