/*
 * Console entry point that checks four required positional arguments (instance name, folder,
 * central host name, central port) and an optional cluster name, then builds the instance data and
 * sets up logging. It then arms a watcher for a stop file and starts a DistributedMangerActor
 * aimed at the central host and port. The static processor field is shared between Main and the
 * watcher callback, which stops the processor when the stop file appears.
 */
using System;
using System.Diagnostics;
using System.IO;
using SelsaRen.Comply.Processor.Core;

namespace SelsaRen.Comply.Processor.Distributed.Console
{
	internal class Program
    {
        /// <summary>
        /// Assigned in Main only after the stop watcher is armed, so the watcher callback must
        /// allow for it still being null.
        /// </summary>
        private static DistributedMangerActor m_processor;
        /// <summary>
        /// Held in a static field so the watcher stays referenced after WatchForStopSignal returns.
        /// </summary>
        private static FileSystemWatcher m_stopWatcher;
        private static int Main(string[] args)
        {
            try
            {
                // Four or five arguments are used; with six or more, the cluster-name check below
                // sees no fifth-only argument list and cluster mode stays off.
                if (args.Length < 4)
                {
                    throw new ArgumentException("Expected instanceName parameters (e.g. 'MACHINENAME\\SQL2005 centralAddress port')");
                }
                string instanceName = args[0];
                if (string.IsNullOrEmpty(instanceName))
                {
                    throw new ArgumentException("string:instanceName parameter is null or empty");
                }
                string folder = args[1];
                if (folder.IsNullOrWhiteSpace())
                {
                    throw new ArgumentException("string:folder parameter is null or empty");
                }
                string centralHostName = args[2];
                if (string.IsNullOrEmpty(centralHostName))
                {
                    throw new ArgumentException("string:centralHostName parameter is null or empty");
                }

                string centralPortStr = args[3];
                int centralPort = 0;
                if (centralPortStr.IsNullOrWhiteSpace())
                {
                    throw new ArgumentException("int:centralPort parameter is null or empty");
                }
                else
                {
                    int port = 0;
                    // For example "1433" becomes 1433, while "0", "-5" or "abc" are rejected.
                    if (!int.TryParse(centralPortStr, out port) || port <= 0)
                    {
                        throw new ArgumentException("int:centralPort parameter must be a positive integer");
                    }
                    else
                    {
                        centralPort = port;
                    }
                }

                //subscribe for unhandled exceptions
                AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

                //check if parsing in Cluster mode
                string clusterName = (args.Length == 5) ? args[4] : null;

                //resolve instanceId
                InstanceData idata = new InstanceData(instanceName, false, folder);
                // Cluster mode is set only when a fifth argument is present and not blank.
                idata.Instance.Name.IsCluster = !clusterName.IsNullOrWhiteSpace();
                idata.Instance.Name.ClusterName = clusterName;

                //inialize logging
                ConfigureLogging(idata.Instance);

                LogHelper.Log("Command line arguments: {0}", string.Join(",", args));

                //start the processor
                LogHelper.Log("Starting Distributed Processor for instance {0}. Central instance address: {1}:{2}", instanceName, centralHostName, centralPort);

                WatchForStopSignal(idata.Instance);
                m_processor = new DistributedMangerActor(idata, centralHostName, centralPort);
                m_processor.Start();

                return 0;
            }
            catch (Exception ex)
            {
                LogHelper.Error("Error in Main method of Processor.Console:", ex);
                // With a debugger attached, the exception is rethrown so the debugger stops on it;
                // otherwise the process exits with -1.
                if (Debugger.IsAttached)
                    throw;
                return -1;
            }
        }

        /// <summary>
        /// Logs the exception object as an error, and logs it a second time through the Exception
        /// overload when it is an Exception; it does not stop termination.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogHelper.Error("Error in Main method of Processor.Console:", e.ExceptionObject);
            if (e.ExceptionObject is Exception)
            {
                LogHelper.Log(e.ExceptionObject as Exception);
            }
        }

        private static void ConfigureLogging(InstanceId instance)
        {
            Common.Logging.Logger.LogFileName = "SelsaRen.Audit.Service.log";
            Common.Logging.Logger.LogFolder = instance.GetInternalFolder("LOG");
            // 100 * 1024 * 1024 = 104,857,600 bytes.
            Common.Logging.Logger.MaxLogSize = 100 * 1024 * 1024;
            LogHelper.ManageLogLevel();
        }

        private static void WatchForStopSignal(Comply.InstanceId instanceId)
        {
            string stopFileName = ComplyFileSystem.GetWatchedStopFile(instanceId);

            // Watches the directory that holds the stop file, not the file itself, so Created
            // fires for any new file there and the handler filters by name.
            FileSystemWatcher watcher = m_stopWatcher = new FileSystemWatcher(Path.GetDirectoryName(stopFileName));
            watcher.EnableRaisingEvents = true;

            watcher.Created +=
               (sender, e) =>
               {
                   // Only the bare file name is compared; a stop file that already exists before
                   // the watcher starts raises no Created event.
                   if (e.Name == ComplyFileSystem.ProcessorStopFileName)
                   {
                       // Turning events off first means later creations of the stop file do not
                       // call Stop again.
                       watcher.EnableRaisingEvents = false;
                       if (m_processor != null)
                       {
                           m_processor.Stop();
                       }
                   }
               };
        }

    }
}
