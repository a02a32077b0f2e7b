/*
 * Runs the uninstaller: it starts logging, removes the before-after setup from each audited
 * database, then stops communication and exits. A failure in the before-after step is only logged
 * as a warning, while any other exception sets exit code 1.
 */
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using System;
using System.Reflection;

namespace SelsaRen.Audit.Uninstaller
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var exitCode = 0;
            try
            {
                SelsaRen.Audit.Shared.Logging.LoggerController.InitializeLogging("UNINSTALLER", true);
                var ver = Assembly.GetExecutingAssembly().GetName().Version;
                var appName = "SelsaRen Audit";
                // Version parts are zero-padded, so version 1.2.3 is logged as 0001.02.0003.
                SelsaRen.Common.Logging.Logger.Info($"{appName} uninstaller {ver.Major:0000}.{ver.Minor:00}.{ver.Build:0000} starting");

                //uninstall before-after
                UninstallBeforeAfter();

                SelsaRen.Audit.UI.Shared.Classes.Communication.Instance.StopCommunication();
            }
            catch (Exception e)
            {
                SelsaRen.Common.Logging.Logger.Exception(e);
                exitCode = 1;
            }

            // The process ends with 0 on success, or with 1 if an earlier step threw.
            Environment.Exit(exitCode);
        }

        private static void UninstallBeforeAfter()
        {
            try
            {
                //load audited instances
                ServersTreeViewModel.Instance.LoadAuditedInstances();
                // The catch wraps the whole loop, so one failing database stops the remaining
                // databases from being processed.
                foreach (var server in ServersTreeViewModel.Instance.AuditedInstances)
                    foreach (var db in server.Children)
                        if (db.Type == ServerItemType.Database && db.BeforeAfterViewModel != null)
                            ServersTreeViewModel.UnBeforeAfterDatabase(server, db);
                SelsaRen.Common.Logging.Logger.Info("Uninstalling before-after success");
            }
            catch (Exception e)
            {
                SelsaRen.Common.Logging.Logger.Warning("Uninstalling before-after triggers failed");
                SelsaRen.Common.Logging.Logger.Exception(e);
            }
        }
    }
}
