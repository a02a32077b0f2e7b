/*
 * Runs an executable named after this assembly's file, taken from the same folder, with
 * "/console_mode" put before its arguments, and relays its stdout and stderr lines to this
 * console. A console control handler is registered first. On Ctrl+C or Ctrl+Break it clears a flag
 * that Main's polling loop checks every 100 ms; on close, logoff or shutdown it kills the child
 * directly. Main returns the child's exit code, or -1 if the start fails, or -2 on an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace SelsaRen.Common.Console
{
    internal class Program
    {
        public static int Main(string[] args)
        {
            // Keeping the delegate in a static field keeps it reachable, so the garbage collector
            // cannot free it while Kernel32 still holds a pointer to it.
            m_ctrlHandler = CtrlHandler;
            SetConsoleCtrlHandler(m_ctrlHandler, true);

            string appName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + ".exe";
            string startupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string path = Path.Combine(startupPath, appName);

            var si = new ProcessStartInfo(path,ParseArguments(args));
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.RedirectStandardError = true;
            si.RedirectStandardInput = true;
            
            m_process = new System.Diagnostics.Process() { StartInfo = si };

            m_process.OutputDataReceived += (sender, outLine) =>
            {
                // Empty lines are dropped, and so is the null Data that marks the end of the
                // stream.
                if (string.IsNullOrEmpty(outLine.Data)) return;
                System.Console.WriteLine(outLine.Data);
                System.Console.Out.Flush();
            };

            m_process.ErrorDataReceived += (sender, outLine) =>
            {
                if (string.IsNullOrEmpty(outLine.Data)) return;
                System.Console.Error.WriteLine(outLine.Data);
                System.Console.Error.Flush();
            };

            try
            {
                m_runProcess = true;

                if (!m_process.Start())
                    return -1;

                m_process.BeginOutputReadLine();
                m_process.BeginErrorReadLine();

                // After Ctrl+C, the character 0x03 goes to the child's stdin and its main window
                // is asked to close. If it is still running after one more second, it is killed.
                while (!m_process.WaitForExit(100))
                {
                    if (m_runProcess != false) continue;

                    m_process.StandardInput.WriteLine("\x3");
                    m_process.CloseMainWindow();

                    if (!m_process.WaitForExit(1000))
                    {
                        System.Console.WriteLine("The operation was canceled because the Ctrl+C or the Ctrl+Break was used");
                        m_process.Kill();
                    }
                }
                // The timed WaitForExit does not wait for the asynchronous readers, so the sleep
                // gives the handlers time to print the last lines before the flush.
                m_process.WaitForExit(1000);
                Thread.Sleep(500);
                System.Console.Out.Flush();
                System.Console.Error.Flush();
                // A child exit code of -1 is reported as 17, so it cannot be confused with this
                // program's own start-failure code.
                return (m_process.ExitCode == -1) ? 17 : m_process.ExitCode;
            }
            catch (Exception exc)
            {
                System.Console.WriteLine(exc.Message);
                return -2;
            }
        }

        /// <summary>
        /// Returning true for Ctrl+C or Ctrl+Break stops the default action, so this process stays
        /// alive to shut the child down. Returning false for the other events leaves them to the
        /// next handler.
        /// </summary>
        private static bool CtrlHandler(CtrlType type)
        {
            switch (type)
            {
                case CtrlType.CTRL_C_EVENT:
                case CtrlType.CTRL_BREAK_EVENT:
                    m_runProcess = false;
                    return true;

                case CtrlType.CTRL_CLOSE_EVENT:
                case CtrlType.CTRL_LOGOFF_EVENT:
                case CtrlType.CTRL_SHUTDOWN_EVENT:
                default:
                    if (m_process == null) return false;
                    try { m_process.Kill(); }
                    catch { }
                    return false;
            }
        }

        /// <summary>
        /// Example: args {a, "b c"} yields /console_mode a "b c". An empty args array yields
        /// /console_mode /help.
        /// </summary>
        private static string ParseArguments(string[] args)
        {
            string paramList = "/console_mode";

            if (args.Length == 0)
                return paramList + " /help";

            foreach (var arg in args)
            {
                string _arg = arg;
                if (arg.Contains(" "))
                    _arg = "\"" + arg + "\"";

                paramList += " " + _arg;
            }
            return paramList;
        }

        /// <summary>
        /// The implicit values are CTRL_BREAK_EVENT = 1 and CTRL_SHUTDOWN_EVENT = 6.
        /// </summary>
        private enum CtrlType
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT
        };

        private delegate bool CtrlEventHandler(CtrlType type);

        [DllImport("Kernel32", EntryPoint = "SetConsoleCtrlHandler")]
        private static extern bool SetConsoleCtrlHandler(CtrlEventHandler handler, bool add);

        private static CtrlEventHandler m_ctrlHandler;
        private static Process m_process;
        /// <summary>
        /// Set true before the start, and set false by CtrlHandler on the handler's thread.
        /// </summary>
        private static bool m_runProcess;
    }
}
