/*
 * Console entry point that either runs an uninstall step or checks four or five command-line
 * arguments, sets up file logging, watches for a stop file and then creates and starts the
 * distributed manager actor. Main does the work in a fixed order: logging is configured before
 * anything is logged, and the stop watcher is created before the actor is assigned. The watcher's
 * handler and Main share the two static fields, and the handler stops the actor through
 * m_processor.
 */
using SelsaRen.Common.Logging;
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using SelsaRen.Comply.Processor.Distributed;
using SelsaRen.Comply.Processor.Core;

namespace SelsaRen.Comply.Processor.Distributed.Console
{
    class Program
    {
        /// <summary>
        /// The actor that Main creates and starts and that the stop-file handler stops; it stays
        /// null until Main assigns it.
        /// </summary>
        private static DistributedMangerActor m_processor;
        /// <summary>
        /// Kept in a static field so the watcher remains referenced after WatchForStopSignal
        /// returns.
        /// </summary>
        private static FileSystemWatcher m_stopWatcher;

        /// <summary>
        /// Performs the processing operation based on the application arguments
        /// The application should be launched with the commands below
        /// 1)DistributedConsole.exe instanceName folder centralHostName centralPort [clusterName]
        /// 2)DistributedConsole.exe --uninstall2016
        /// </summary>
        /// <param name="args">Instance name, folder, central host name, central port and an optional cluster name</param>
        /// <returns>Int32 status code: success=0, failure=non zero</returns>
        static int Main(string[] args)
        {
            SelsaRen.Comply.Shared.Helpers.ProductUrl.InitializeProductInfo(typeof(Program).Assembly);
            // The uninstall path is taken only when the flag is the sole argument. It runs outside
            // the try block, so its exceptions are not caught by the handler below.
            if (args.Length == 1 && args[0] == "--uninstall2016")
            {
                SelsaRen.Audit.Shared.Logging.LoggerController.InitializeLogging("UNINSTALL", false);
                SelsaRen.Audit.Shared.Audit2016Uninstaller.Uninstall();
                return 0;
            }
            try
            {
                // Fewer than four arguments fails here. The cluster name further down is read only
                // when exactly five are given.
                if (args.Length < 4)
                {
                    throw new ArgumentException("Expected instanceName parameters (e.g. 'MACHINENAME\\SQL2005 centralAddress port')");
                }

                string instanceName = args[0];
                // Only null or empty fails this check, so a whitespace-only instance name passes.
                // The folder check below also rejects whitespace.
                if (string.IsNullOrEmpty(instanceName))
                {
                    throw new ArgumentException("string:instanceName parameter is null or empty");
                }

                string sqlComplyFolder = args[1];
                if (string.IsNullOrWhiteSpace(sqlComplyFolder))
                {
                    throw new ArgumentException("string:folder parameter is null or empty");
                }

                string centralHostName = args[2];
                if (string.IsNullOrEmpty(centralHostName))
                {
                    throw new ArgumentException("string:centralHostName parameter is null or empty");
                }

                string centralPortInput = args[3];
                Int32 centralPort = 0;
                if (string.IsNullOrWhiteSpace(centralPortInput))
                {
                    throw new ArgumentException("int:centralPort parameter is null or empty");
                } else
                {
                    Int32 centralPortParsed = 0;
                    // For example, "8080" becomes 8080. "0", "-5", "abc" and a value beyond
                    // Int32.MaxValue (where TryParse fails) all throw.
                    if (!Int32.TryParse(centralPortInput, out centralPortParsed) || centralPortParsed <= 0)
                    {
                        throw new ArgumentException("int:centralPort parameter must be a positive integer");
                    }
                    centralPort = centralPortParsed;
                }

                string clusterName = (args.Length == 5) ? args[4] : null;

                var instance = new InstanceData(instanceName, false, sqlComplyFolder);
                // A whitespace-only cluster name leaves IsCluster false, but that string is still
                // stored as ClusterName.
                instance.Instance.Name.IsCluster = !string.IsNullOrWhiteSpace(clusterName);
                instance.Instance.Name.ClusterName = clusterName;

                // Must run before the LogHelper calls below so they write to the instance's LOG
                // folder. Argument errors thrown above reach the catch before this has run.
                ConfigureLogging(instance.Instance);

                LogHelper.Log(
                    "Command line arguments: ",
                    String.Join(",", args)
                    );
                LogHelper.Log(
                    @"Starting Distributed Processor for instance {0}. Central instance address: {1}:{2}",
                    instanceName,
                    centralHostName,
                    centralPort);

                WatchForStopSignal(instance.Instance);

                m_processor = new DistributedMangerActor(instance, centralHostName, centralPort);
                m_processor.Start();

                return 0;
            }
            catch (Exception exc)
            {
                // With a debugger attached, the exception is rethrown with its stack intact;
                // otherwise Main returns -1 as the failure code.
                LogHelper.Error(
                    "Error in Main method of Processor.Console:", exc);

                if (Debugger.IsAttached)
                    throw;

                return -1;
            }
        }

        /// <summary>
        /// Configures the logging infrastructure for the given instance.
        /// </summary>
        /// <param name="instance">The instance whose internal LOG folder receives the log file.</param>
        private static void ConfigureLogging(InstanceId instance)
        {
            Logger.LogFileName = "SelsaRen.Comply.Service.log";
            Logger.LogFolder = instance.GetInternalFolder("LOG");
            // 100 * 1024 * 1024 = 104,857,600 bytes.
            Logger.MaxLogSize = 100 * 1024 * 1024;
            Logger.Level = LoggingLevel.Debug;
        }

        /// <summary>
        /// Starts a watcher on the stop file's directory whose Created handler stops the actor when
        /// the processor stop file appears.
        /// </summary>
        private static void WatchForStopSignal(InstanceId instanceId)
        {
            string watchedStopFile = ComplyFileSystem.GetWatchedStopFile(instanceId);
            // No Filter is set, so every file created in the directory raises the event, and the
            // handler compares names itself.
            FileSystemWatcher watcher = m_stopWatcher = new FileSystemWatcher(
                Path.GetDirectoryName(watchedStopFile)
                );
            watcher.EnableRaisingEvents = true;
            // The handler may run on a thread-pool thread. It reads m_processor, so a stop file
            // created before Main assigns it finds null and is not acted on.
            watcher.Created += (object sender, FileSystemEventArgs e) =>
            {
                if (e.Name == ComplyFileSystem.ProcessorStopFileName)
                {
                    // Turns off events before calling Stop, so later creations of the stop file
                    // are not reported to this watcher.
                    watcher.EnableRaisingEvents = false;

                    if (m_processor != null)
                        m_processor.Stop();
                }
            };
        }
    }
}
