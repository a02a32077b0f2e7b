/*
 * Validates the processor's command line, sets up logging, and then either hands control to a test
 * callback or creates and starts the ManagerActor. StartProcessor configures logging first. It
 * then reads arguments in order (optional --test, instance name, temp folder, central host, port,
 * optional cluster name) and returns a distinct negative code at the first invalid one. Only after
 * every argument passes does it register the unhandled-exception handler, build InstanceData and
 * call either testSettings or createActor. The started actor is kept in a static field, and an
 * exception thrown anywhere inside yields -1.
 */
using System;
using System.Reflection;
using System.Threading;
using SelsaRen.Audit.Shared.Logging;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Processor.Core
{
    public class ProcessorStarter
    {
        #region Fields
        /// <summary>
        /// Holds the running actor after StartProcessor has returned.
        /// </summary>
        private static ManagerActor m_processor;
        #endregion

        #region Methods

        /// <summary>
        /// Return codes: -2 too few arguments, -3 empty instance name, -4 blank temp folder, -5
        /// blank central host, -6 bad port, -1 a caught exception or test mode without a callback,
        /// 0 once the actor has started; in test mode the callback's own result is returned.
        /// </summary>
        public static int StartProcessor(string[] args, bool isCentral, Func<InstanceData, string, int, ManagerActor> createActor,
           Func<InstanceData, string, int, int> testSettings = null)
        {
            try
            {
                ConfigureLogging(isCentral);

                string processorType = isCentral ? "central" : "distributed";

                var version = Assembly.GetExecutingAssembly().GetName().Version;

                Logger.Debug("Command line arguments: ", string.Join(",", args));

                //--test and instance name, temp folder, central host, central port,
                if (args.Length < 4)
                {
                    LogFatalError(args, isCentral, version, "Incorrect number of arguments");
                    return -2;
                }



                bool testMode = false;
                int index = 0;
                if (string.Compare(args[index], "--test") == 0)
                {
                    Logger.Debug("Test mode initiated");
                    testMode = true;
                    index++;
                }

                // Repeats the count check with the offset added by --test, so test mode needs at
                // least five arguments: [--test, inst, tmp, host, 5000] passes while [--test,
                // inst, tmp, host] returns -2.
                if (args.Length < index + 4)
                {
                    LogFatalError(args, isCentral, version, "Incorrect number of arguments");
                    return -2;
                }

                var instanceName = args[index];
                if (string.IsNullOrEmpty(instanceName))
                {
                    LogFatalError(args, isCentral, version, "Argument 0 (instance name) is empty or missing");
                    return -3;
                }

                if (!isCentral)
                {
                    // Only distributed processors tag log lines with the instance name.
                    Logger.Header = instanceName;
                }

                index++;
                var tempFolder = args[index];
                if (string.IsNullOrWhiteSpace(tempFolder))
                {
                    LogFatalError(args, isCentral, version, "Argument 1 (temp folder) is empty or missing");
                    return -4;
                }

                index++;
                var centralHost = args[index];
                if (string.IsNullOrWhiteSpace(centralHost))
                {
                    LogFatalError(args, isCentral, version, "Argument 2 (central host name) is empty or missing");
                    return -5;
                }

                index++;
                var port = 0;
                // Accepts 1 through 65535; a non-numeric value, 0 or 70000 returns -6.
                if (!int.TryParse(args[index], out port) || port <= 0 || port > 65535)
                {
                    LogFatalError(args, isCentral, version, "Argument 3 (central port) is empty, missing or incorrect (0-65535)");
                    return -6;
                }

                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                index++;
                // A cluster name is taken only when exactly one argument follows the port; with
                // none or with more than one, clusterName stays null and the instance is not
                // marked as a cluster.
                string clusterName = args.Length == (index + 1) ? args[index] : null;

                var instanceData = new InstanceData(instanceName, isCentral, tempFolder);

                instanceData.Instance.Name.IsCluster = !string.IsNullOrWhiteSpace(clusterName);
                instanceData.Instance.Name.ClusterName = clusterName;

                var address = "";

                var startLocation = instanceName;
                if (isCentral)
                {
                    startLocation = $"{instanceName}:{port}";
                }
                else
                {
                    address = $"(Central on {centralHost}:{port})";
                }

                if (testMode)
                {
                    if (testSettings == null)
                    {
                        LogFatalError(args, isCentral, version, "Test mode initiated without test callback");
                        return -1;
                    }
                    return testSettings(instanceData, centralHost, port);
                }

                Logger.Info($"Starting SelsaRen Audit {processorType} processor {version.Major}.{version.Minor}.{version.Build} on {startLocation} {address}");

                m_processor = createActor(instanceData, centralHost, port);

                m_processor.Start();

                return 0;
            }
            catch (Exception e)
            {
                Logger.Exception(e);
                return -1;
            }
        }

        private static void ConfigureLogging(bool isCentral)
        {
            LoggerController.InitializeLogging(isCentral ? "CENTRAL" : "DIST", true);
            // 100 * 1024 * 1024 = 104,857,600 bytes.
            Logger.MaxLogSize = 100 * 1024 * 1024;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Logger.Fatal("Fatal error in processor: {0}", e.ExceptionObject);
            // ExceptionObject can be any object, so the exception logging runs only when it is an
            // Exception.
            if (e.ExceptionObject is Exception)
            {
                Logger.Exception(e.ExceptionObject as Exception);
            }
        }

        private static void LogFatalError(string[] args, bool isCentral, Version version, string error)
        {
            var processorType = isCentral ? "central" : "distributed";
            Logger.Fatal($"SelsaRen Audit {processorType} processor {version.Major}.{version.Minor}.{version.Build} fatal error : {error}");
            Logger.Info("Command line arguments: ", string.Join(",", args));
        }

        private static void StartCountdown(int seconds)
        {
            // Logs the remaining seconds once per second, for example 3, 2, 1 when seconds is 3,
            // and blocks the calling thread the whole time.
            for (int i = 0; i < seconds; i++)
            {
                Logger.Debug((seconds - i).ToString());
                Thread.Sleep(1000);
            }
        }

        #endregion
    }
}
