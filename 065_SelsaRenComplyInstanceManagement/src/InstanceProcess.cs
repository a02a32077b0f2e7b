/*
 * Supervises one external processor process for a single instance. Start launches
 * SelsaRen.Comply.Processor.Console.exe with the instance settings as quoted arguments and blocks,
 * relaunching two seconds after a non-zero exit or launch error until an exit code of zero or a
 * stop. Stop, called from another thread, sets the stop flag, writes the instance's stop file, and
 * waits up to ten seconds for Start's loop to set m_event before killing the current process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.InstanceManagement
{
    class InstanceProcess
    {
        public InstanceData Instance { get; private set; }
        public SystemConfig Config { get; private set; }

        /// <summary>
        /// True until Stop is called, whether or not a process is actually alive.
        /// </summary>
        public bool IsRunning
        {
            get { return !m_isStopping; }
        }

        private ManualResetEvent m_event = new ManualResetEvent(false);

        public InstanceProcess(InstanceData instance, SystemConfig config)
        {
            Instance = instance;
            Config = config;
        }

        /// <summary>
        /// Volatile because Stop writes it on one thread while Start's loop reads it on another.
        /// </summary>
        private volatile bool m_isStopping;
        private Process m_currentProcess;

        public void Stop()
        {
            m_isStopping = true;
            CreateStopSignal();
            // If Start's loop has not ended within 10000 ms, the current process is killed; any
            // error from Kill is ignored.
            if (!m_event.WaitOne(10000))
                try
                {
                    m_currentProcess.Kill();
                }
                catch { }

            RemoveStopSignal();
        }

        public void Start()
        {
            // Clears the event and any stop file left by an earlier Stop before launching.
            m_event.Reset();
            RemoveStopSignal();
            m_isStopping = false;

            while (!m_isStopping)
            {
                try
                {
                    ProcessStartInfo psi = new ProcessStartInfo();

                    var workingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    psi.WorkingDirectory = workingDirectory;
                    LogHelper.Log("Starting processor in working directory:", workingDirectory);

                    LogHelper.Log("AppDomain BaseDirectory:", AppDomain.CurrentDomain.BaseDirectory);
                    LogHelper.Log("AppDomain SetupInformation PrivateBinPath:", AppDomain.CurrentDomain.SetupInformation.PrivateBinPath);
                    LogHelper.Log("AppDomain SetupInformation PrivateBinPathProbe:", AppDomain.CurrentDomain.SetupInformation.PrivateBinPathProbe);

                    psi.FileName = Path.Combine(workingDirectory, "SelsaRen.Comply.Processor.Console.exe");

                    psi.CreateNoWindow = true;
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    psi.UseShellExecute = true;

                    // Input params are: IsCentral, InstanceName, Folder, Central Hostname, Central Communication Port
                    psi.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\"",
                                                  Instance.Instance.IsCentral,
                                                  Instance.Instance.Name,
                                                  EscapeTrailingBackslashes(Instance.Folder),
                                                  Config.CentralHostName,
                                                  Config.CentralPort);

                    LogHelper.Log("Starting Comply.Processor:", psi.Arguments);

                    m_currentProcess = Process.Start(psi);

                    m_currentProcess.WaitForExit();

                    // Exit code zero ends supervision; any other code leads to a relaunch after
                    // two seconds unless stopping has begun.
                    if (m_currentProcess.ExitCode != 0)
                    {
                        LogHelper.Error("Comply.Processor error: exit code {0}", m_currentProcess.ExitCode);
                        if (m_isStopping) break;
                        Thread.Sleep(2000);
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Error("Error in StartProcessor:", ex);
                    try
                    {
                        // m_currentProcess may be null or from an earlier launch here, so a
                        // failing Kill is swallowed.
                        m_currentProcess.Kill();
                    }
                    catch
                    {
                    }
                    if (!m_isStopping) Thread.Sleep(2000);
                }
            }
            m_event.Set();
        }

        /// <summary>
        /// Doubles trailing backslashes so the closing quote is not escaped: C:\Data\ becomes
        /// C:\Data\\, which command-line parsing reads back as C:\Data\.
        /// </summary>
        private static string EscapeTrailingBackslashes(string value)
        {
            if (value == null) return value;
            int count = 0;
            while (count < value.Length && value[value.Length - 1 - count] == '\\') count++;
            return value + new string('\\', count);
        }

        private void RemoveStopSignal()
        {
            var stopFile = ComplyFileSystem.GetWatchedStopFile(Instance.Instance);

            if (File.Exists(stopFile))
            {
                File.Delete(stopFile);
            }
        }

        private void CreateStopSignal()
        {
            var stopFile = ComplyFileSystem.GetWatchedStopFile(Instance.Instance);

            // An empty file is enough, since only its presence is the signal.
            File.WriteAllText(stopFile, string.Empty);
        }
    }
}
