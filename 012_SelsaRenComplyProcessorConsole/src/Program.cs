/*
 * Starts a central processor from command-line arguments. Main checks four positional arguments
 * (instance name, folder, central host name and port), registers a handler for unhandled
 * exceptions and sets up logging under the instance's internal LOG folder. It then creates the
 * CentralManagerActor, arms a file watcher and starts the actor. Stopping is driven by the file
 * system: when a file with the processor stop name is created in the stop file's directory, the
 * watcher disables itself and calls Stop on the shared m_processor. Any failure in Main is logged
 * and gives exit code -1, or is rethrown when a debugger is attached.
 */
using System;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Central;
using SelsaRen.Common.Logging;
using System.IO;
using System.Diagnostics;

namespace SelsaRen.Comply.Processor.Console
{
    class Program
    {
        /// <summary>
        /// Shared between Main and the stop-file handler; it is assigned before the watcher is
        /// armed, so the handler normally finds it set.
        /// </summary>
        static CentralManagerActor m_processor;

        /// <summary>
        /// Holds the stop-signal watcher for the life of the process.
        /// </summary>
        static FileSystemWatcher m_stopWatcher;

        static int Main(string[] args)
        {
            try
            {
                SelsaRen.Comply.Shared.Helpers.ProductUrl.InitializeProductInfo(typeof(Program).Assembly);
                // Arguments are positional; any beyond the fourth are only written to the log.
                if (args.Length < 4)
                {
                    throw new ArgumentException("Expected instanceName parameters (e.g. 'true MACHINENAME\\SQL2005 centralAddress port')");
                }

                string instanceName = args[0];
                if(String.IsNullOrEmpty(instanceName))
                {
                    throw new ArgumentException("string:instanceName parameter is null or empty");
                }

                string folder = args[1];
                // The folder also rejects whitespace-only text, while the instance name and host
                // name reject only null or empty.
                if(StringHelper.IsNullOrWhiteSpace(folder))
                {
                    throw new ArgumentException("string:folder parameter is null or empty");
                }

                string centralHostName = args[2];
                if(String.IsNullOrEmpty(centralHostName))
                {
                    throw new ArgumentException("string:centralHostName parameter is null or empty");
                }

                string portString = args[3];
                int centralPort = 0;
                if(StringHelper.IsNullOrWhiteSpace(portString))
                {
                    throw new ArgumentException("int:centralPort parameter is null or empty");
                }
                int port=0;
                // For example "8080" gives 8080, while "0", "-5" or "abc" all throw.
                if(!Int32.TryParse(portString, out port) || port<=0)
                {
                    throw new ArgumentException("int:centralPort parameter must be a positive integer");
                }
                centralPort = port;

                // Registered only after the arguments pass, so argument errors are reported
                // through the catch block instead.
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                //set up instanceId to pass instance info to actors
                InstanceData instanceData = new InstanceData(instanceName, true, folder);
                // set up logging
                ConfigureLogging(instanceData.Instance);

                LogHelper.Log("Command line arguments: {0}", String.Join(",", args));
                LogHelper.Log("Starting Central Processor for instance {0}. Central instance address: {1}:{2}", instanceName, centralHostName, centralPort);
                m_processor = new CentralManagerActor(instanceData, centralPort);

                WatchForStopSignal(instanceData.Instance);

                //start processor
                m_processor.Start();
                
                return 0;
            }
            catch(Exception ex)
            {
                LogHelper.Error("Error in Main method of Processor.Console:", ex);
                // Under a debugger the exception is rethrown so it surfaces there; otherwise the
                // process exits with -1.
                if (Debugger.IsAttached)
                {
                    throw;
                }

                return -1;
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogHelper.Error("Error in Main method of Processor.Console:", e.ExceptionObject);
            // ExceptionObject is typed as object, so the second log call runs only when it really
            // is an Exception.
            if (e.ExceptionObject is Exception)
            {
                LogHelper.Log(e.ExceptionObject as Exception, null);
            }
        }

        private static void ConfigureLogging(InstanceId instance)
        {
            Logger.LogFileName = "SelsaRen.Audit.Service.log";
            Logger.LogFolder = instance.GetInternalFolder("LOG");
            // 100 * 1024 * 1024 = 104,857,600 bytes.
            Logger.MaxLogSize = 100 * 1024 * 1024;
            LogHelper.ManageLogLevel();
        }


        private static void WatchForStopSignal(InstanceId instanceId)
        {
            String stopFilePath = ComplyFileSystem.GetWatchedStopFile(instanceId);
            // Watches the directory that holds the stop file, not the file itself, so the Created
            // handler filters by name. Keeping it in the static field holds a reference for the
            // life of the process.
            FileSystemWatcher watcher = m_stopWatcher = new FileSystemWatcher(Path.GetDirectoryName(stopFilePath));
            watcher.EnableRaisingEvents = true;
            watcher.Created += (sender, e) =>
            {
                if (e.Name == ComplyFileSystem.ProcessorStopFileName)
                {
                    // Disabled before Stop, so later creations of the stop file do not call Stop
                    // again.
                    watcher.EnableRaisingEvents = false; // stop watching
                    if (m_processor != null)
                    {
                        m_processor.Stop();
                    }
                }
            };
        }
    }
}
