using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using SelsaRen.Common.Logging;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Main program
    /// </summary>
    public class Program
    {
        internal static readonly string ProgramDataFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "SelsaRen", "SelsaRenDefrag", "Agent");
        /// <summary>
        /// Gets log folder
        /// </summary>
        internal static readonly string LogFolder = Path.Combine(
            ProgramDataFolder,
            "Logs");
        
        /// <summary>
        /// Get app name
        /// </summary>
        internal static readonly string AppName = "SelsaRen Defrag Agent service";

        /// <summary>
        /// Get full app name
        /// </summary>
        internal static readonly string FullAppName = string.Format(
            "{0} {1}.{2}.{3}",
            AppName, 
            Assembly.GetExecutingAssembly().GetName().Version.Major,
            Assembly.GetExecutingAssembly().GetName().Version.Minor,
            Assembly.GetExecutingAssembly().GetName().Version.Build);
        
        /// <summary>
        /// Initialize logging
        /// </summary>
        private static void InitializeLogging()
        {
            //set log folder
            Logger.LogFolder = LogFolder;

            //set log file name
            Logger.LogFileName = string.Format(
                "SelsaRenDefragAgent{0}.log",
                Environment.MachineName);

            //set log level
            Logger.Level = LoggingLevel.Warning;

            //set max log size
            Logger.MaxLogSize = 1024 * 1024 * 10;
        }
        
        /// <summary>
        /// Install service and start
        /// </summary>
        /// <param name="account">Service account type</param>
        /// <param name="username">Service account's username</param>
        /// <param name="password">Service account's password</param>
        /// <returns>not zero when error</returns>
        private static int InstallAndStartService(string account, string username = null, string password = null)
        {
            //check if service is already installed
            if (IsServiceInstalled())
            {
                Logger.Info("Uninstalling previous version of SelsaRen Defrag Agent service");

                //try to uninstall
                UninstallService();
            }

            Logger.Info("Installing {0}", FullAppName);

            //set arguments list
            var list = new List<string>
            {
                account
            };

            //add user name and password if any
            if (!string.IsNullOrWhiteSpace(username) && !string.IsNullOrWhiteSpace(password))
            {
                list.Add(username);
                list.Add(password);
            }

            //add additional arguments
            list.Add("/LogFile=");
            list.Add("/LogToConsole=false");
            list.Add(Assembly.GetExecutingAssembly().Location);

            try
            {
                //install helper
                ManagedInstallerClass.InstallHelper(list.ToArray());
            }
            catch (Exception ex)//if problem on service installing
            {
                //set log
                Logger.Exception(ex);

                //return not success
                return -1;
            }

            Logger.Info("{0} installed succesfully", FullAppName);

            //return start service
            return StartService();
        }

        /// <summary>
        /// Check if service is installed
        /// </summary>
        /// <returns>True if service is installed</returns>
        private static bool IsServiceInstalled()
        {
            //manage service
            try
            {
                //open service controller
                using (var controller = new ServiceController("SelsaRenDefragAgent"))
                {
                    var status = controller.Status;
                }
            }
            catch //if problem, return false
            {
                return false;
            }

            //if no problem, return true
            return true;
        }

        /// <summary>
        /// Check if service is started
        /// </summary>
        /// <returns>True is service is started</returns>
        private static bool IsServiceStarted()
        {
            //open service controller
            using (var controller = new ServiceController("SelsaRenDefragAgent"))
            {
                return controller.Status != ServiceControllerStatus.Stopped;
            }
        }

        /// <summary>
        /// Main entry point
        /// </summary>
        /// <param name="args">set of arguments</param>
        /// <returns>not zero when error</returns>
        private static int Main(string[] args)
        {
            //init logging
            InitializeLogging();

            try
            {
                foreach (string arg in args)
                {
                    //split argument by separator
                    var arr = arg.Trim().Trim('/').Split('=');
                    if (arr.Length != 2 && string.IsNullOrWhiteSpace(arr[0]) && string.IsNullOrWhiteSpace(arr[1]))
                    {
                        //throw exc
                        throw new FormatException();
                    }
                }
            }
            catch //if problem, show error
            {
                Logger.Error("Invalid format.");

                //stop
                return 0;
            }

            var action = string.Empty;
            var service = string.Empty;
            var username = string.Empty;
            var password = string.Empty;

            try
            {
                action = args[0];
                service = args[1];
                username = args[2];
                password=args[3];
            }
            catch
            {
                //incrementally available
            }

            //check if action is set
            if (!string.IsNullOrEmpty(action))
            {
                //install service and start
                if (string.Equals(action, "/Control=Install", StringComparison.OrdinalIgnoreCase))
                {
                    return InstallAndStartService(service, username, password);
                }

                //uninstall
                if (string.Equals(action, "/Control=Uninstall", StringComparison.OrdinalIgnoreCase))
                {
                    return UninstallService();
                }

                //unknown action
                return 0;
            }

            //start service
            var servicesToRun = new ServiceBase[] 
            { 
                new Service() 
            };

            //set on un-handled exception event
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(
                Program.OnUnhandledException);

            ServiceBase.Run(servicesToRun);

            //return success
            return 0;
        }

        /// <summary>
        /// Event on un-handled exception
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">event args</param>
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            //set log
            Logger.Fatal("UNHANDLED EXCEPTION OCCURED");

            if (args.ExceptionObject != null)
            {
                //set log
                Logger.Fatal(args.ExceptionObject.ToString());
            }
        }

        /// <summary>
        /// Start service
        /// </summary>
        /// <returns>not zero when error</returns>
        private static int StartService()
        {
            //check if service is already started
            if (IsServiceStarted())
            {
                return 0;
            }

            try
            {
                using (var controller = new ServiceController("SelsaRenDefragAgent"))
                {
                    if (controller.Status != ServiceControllerStatus.Running)
                    {
                        // Start service and wait for start
                        controller.Start();
                        controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    }
                }

                //return success
                return 0;
            }
            catch (System.ServiceProcess.TimeoutException)
            {
                Logger.Error("Service not started in timely manner");

                //return server started in non-timely manner
                return -1;
            }
            catch (Exception ex)//if problem on service start
            {
                //set log
                Logger.Exception(ex);

                //return not success
                return -1;
            }
        }
        
        /// <summary>
        /// Stop service
        /// </summary>
        /// <returns>not zero when error</returns>
        private static int StopService()
        {
            //check if service is installed
            if (!IsServiceInstalled()) return 0;

            //check if service is started
            if (!IsServiceStarted()) return 0;

            try
            {
                using (var controller = new ServiceController("SelsaRenDefragAgent"))
                {
                    // don't stop a service that is already stopped
                    if (controller.Status != ServiceControllerStatus.Stopped)
                    {
                        // Stop the service and wait for it to stop
                        controller.Stop();
                        controller.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                }

                //return success
                return 0;
            }
            catch (Exception)
            {
                //return not success
                return -1;
            }
        }

        /// <summary>
        /// Uninstall service
        /// </summary>
        /// <returns>not zero when error</returns>
        private static int UninstallService()
        {
            //check if service is installed
            if (!IsServiceInstalled())
            {
                return 0;
            }

            Logger.Info("Uninstalling SelsaRen Defrag Agent service...");

            try
            {    
                //try to stop service
                StopService();

                //uninstall service
                ManagedInstallerClass.InstallHelper(new []
                {
                    "/u",
                    "/LogFile=",
                    "/LogToConsole=false",
                    Assembly.GetExecutingAssembly().Location
                });

                //return success
                Logger.Info("SelsaRen Defrag Agent service uninstalled successfully");

                return 0;
            }
            catch (Exception ex)//if problem on service uninstalling
            {
                //set log
                Logger.Exception(ex);

                //return not success
                return -1;
            }
        }
    }
}
