/*
 * Supervises one external processor executable for an instance. Start runs a loop on the calling
 * thread that launches the central or distributed console and waits for it to exit. The loop
 * relaunches after a 2-second pause on a nonzero exit code or a launch error, and ends on exit
 * code 0 or once a stop is requested. Stop, called from another thread, sets m_isStopping, writes
 * a stop file, waits up to 60 seconds for the loop to set m_event, and kills the current process
 * if the wait runs out.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SelsaRen.Comply.Shared;
using SelsaRen.Common.Logging;

namespace SelsaRen.Comply.InstanceManagement
{
    public class ProcessBase
    {
        /// <summary>
        /// Set when Start's loop ends and reset when Start begins; Stop waits on it.
        /// </summary>
        protected ManualResetEvent m_event = new ManualResetEvent(false);
        /// <summary>
        /// Volatile, so the Start loop sees a stop requested on another thread.
        /// </summary>
        protected volatile bool m_isStopping;
        /// <summary>
        /// The most recently launched processor, replaced on each pass of the loop.
        /// </summary>
        protected Process m_currentProcess;

        public InstanceData Instance { get; private set; }

        public SystemConfig Config { get; private set; }

        /// <summary>
        /// True whenever no stop has been requested, including before Start has run.
        /// </summary>
        public bool IsRunning { get { return !m_isStopping; } }
        
        public ProcessBase(InstanceData instance, SystemConfig config)
        {
            Instance = instance;
            Config = config;
        }

        public void Stop()
        {
            m_isStopping = true;
            CreateStopSignal();
            // Waits 60000 ms for the loop to finish. If the process cannot be killed, the
            // exception is swallowed and the stop file is still removed.
            if (!m_event.WaitOne(60000))
            {
                try
                {
                    m_currentProcess.Kill();
                }
                catch { }
            }
            RemoveStopSignal();
        }

        public virtual void Start()
        {
            // Clears any leftover event and stop file, so an earlier stop does not end the new run
            // at once.
            m_event.Reset();
            RemoveStopSignal();
            m_isStopping = false;

            while (!m_isStopping)
            {
                try
                {
                    var info = new ProcessStartInfo();

                    var execDir = Path.GetDirectoryName(typeof(ProcessBase).Assembly.Location);

                    info.WorkingDirectory = execDir;

                    LogHelper.Debug("Starting processor in working directory:", execDir);

                    LogHelper.Debug("AppDomain BaseDirectory:", AppDomain.CurrentDomain.BaseDirectory);
                    LogHelper.Debug("AppDomain SetupInformation PrivateBinPath:", AppDomain.CurrentDomain.SetupInformation.PrivateBinPath);
                    LogHelper.Debug("AppDomain SetupInformation PrivateBinPathProbe:", AppDomain.CurrentDomain.SetupInformation.PrivateBinPathProbe);

                    // Both executables are looked up in the directory of this assembly.
                    if (Instance.Instance.IsCentral)
                    {
                        info.FileName = Path.Combine(execDir, "SelsaRen.Audit.Processor.Central.Console.exe");
                    }
                    else
                    {
                        info.FileName = Path.Combine(execDir, "SelsaRen.Audit.Processor.Distributed.Console.exe");
                    }

                    info.CreateNoWindow = true;
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.UseShellExecute = true;
                    // Passes five quoted arguments: the instance name, the folder, the central
                    // host, the central port, and the cluster name or an empty string.
                    info.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\"", Instance.Instance.Name, EscapeTrailingBackslashes(Instance.Folder), Config.CentralHostName, Config.CentralPort, Instance.Instance.Name.IsCluster ? Instance.Instance.Name.ClusterName : string.Empty);

                    LogHelper.Log("Starting Processor:", info.Arguments);

                    m_currentProcess = Process.Start(info);
                    m_currentProcess.WaitForExit();

                    // Exit code 0 ends supervision for good. Any other code is retried unless a
                    // stop was requested.
                    if (m_currentProcess.ExitCode != 0)
                    {
                        LogHelper.Error("Processor error: exit code {0}", m_currentProcess.ExitCode);

                        if (m_isStopping)
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(2000);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    LogHelper.Error("Error in StartProcessor:", e);
                    try
                    {
                        // m_currentProcess may still hold an earlier process or be null; a failed
                        // kill is ignored.
                        m_currentProcess.Kill();
                    }
                    catch { }

                    if (!m_isStopping)
                    {
                        Thread.Sleep(2000);
                    }
                }
            }

            m_event.Set();
        }

        /// <summary>
        /// Doubles trailing backslashes so that the one before the closing quote does not escape it
        /// in command-line parsing. Example: C:\Data\ has one trailing backslash, so it becomes
        /// C:\Data\\ and is read back as C:\Data\. A null value is returned unchanged.
        /// </summary>
        private static string EscapeTrailingBackslashes(string value)
        {
            if (value == null) return value;
            int count = 0;
            while (count < value.Length && value[value.Length - 1 - count] == '\\') count++;
            return value + new string('\\', count);
        }

        /// <summary>
        /// Deletes this instance's stop file if it exists; the method is virtual, so subclasses can
        /// replace the signal.
        /// </summary>
        protected virtual void RemoveStopSignal()
        {
            string stopFile = ComplyFileSystem.GetWatchedStopFile(Instance.Instance);
            if (File.Exists(stopFile))
            {
                File.Delete(stopFile);
            }
        }

        /// <summary>
        /// Writes an empty stop file at the instance-specific path from ComplyFileSystem.
        /// </summary>
        protected virtual void CreateStopSignal()
        {
            string stopFile = ComplyFileSystem.GetWatchedStopFile(Instance.Instance);
            File.WriteAllText(stopFile, string.Empty);
        }
    }
}
