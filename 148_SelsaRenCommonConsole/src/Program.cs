/*
 * Launches the executable with the same base name as the running assembly, plus ".exe", from the
 * same directory, and relays its standard output and error line by line to this console. Main
 * builds the command line with ParseArguments, starts the child and polls until it exits.
 * CtrlHandler and that polling loop share two static fields: the child Process and the
 * m_runProcess flag. When Ctrl+C or Ctrl+Break is pressed, the loop sends the child an interrupt
 * and a close request, and kills it if it lingers. The child's exit code becomes this program's
 * exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace SelsaRen.Common.Console
{
    class Program
    {
        [DllImport("Kernel32")]
        private static extern bool SetConsoleCtrlHandler(CtrlEventHandler handler, bool add);

        private delegate bool CtrlEventHandler(CtrlType type);

        private enum CtrlType
        {
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }

        /// <summary>
        /// Kept in a static field so the delegate handed to native code stays reachable by the
        /// garbage collector while it is registered.
        /// </summary>
        private static CtrlEventHandler m_ctrlHandler;
        private static Process m_process;
        /// <summary>
        /// Cleared by CtrlHandler on the console control thread and read by Main's wait loop.
        /// </summary>
        private static bool m_runProcess;

        public static int Main(string[] args)
        {
            m_ctrlHandler = CtrlHandler;
            // The handler is only installed on Windows NT; on other platforms no handler is
            // registered.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetConsoleCtrlHandler(m_ctrlHandler, true);
            string exeName = string.Format("{0}.exe", Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location));
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), exeName);

            m_process = new Process();
            m_process.StartInfo = new ProcessStartInfo(path, ParseArguments(args));
            // Turning off shell execution is required for the three stream redirections below.
            m_process.StartInfo.UseShellExecute = false;
            m_process.StartInfo.RedirectStandardOutput = true;
            m_process.StartInfo.RedirectStandardError = true;
            m_process.StartInfo.RedirectStandardInput = true;
            m_process.OutputDataReceived += (sender, outLine) =>
            {
                // Null marks the end of the stream; both null and empty lines are dropped, so
                // blank lines from the child are not echoed.
                if (string.IsNullOrEmpty(outLine.Data))
                {
                    return;
                }

                System.Console.WriteLine(outLine.Data);
                System.Console.Out.Flush();
            };
            m_process.ErrorDataReceived += (sender, outLine) =>
            {
                if (string.IsNullOrEmpty(outLine.Data))
                {
                    return;
                }

                System.Console.Error.WriteLine(outLine.Data);
                System.Console.Error.Flush();
            };

            try
            {
                m_runProcess = true;
                if (!m_process.Start())
                {
                    return -1;
                }

                // Asynchronous reads can only begin after Start succeeds; the handlers above then
                // receive each line.
                m_process.BeginOutputReadLine();
                m_process.BeginErrorReadLine();

                // Polls every 100 ms so that a cancel flagged by CtrlHandler is noticed while the
                // child is still running.
                while (!m_process.WaitForExit(100))
                {
                    if (m_runProcess == false)
                    {
                        // CTRL+C was pressed, cleanup Process
                        m_process.StandardInput.WriteLine("\x3"); // pass CTRL+C
                        m_process.CloseMainWindow();

                        // The child gets one second to exit before it is killed; the outer loop
                        // keeps polling until an exit is reported.
                        if (!m_process.WaitForExit(1000))
                        {
                            System.Console.WriteLine("The operation was canceled because the Ctrl+C or the Ctrl+Break was used");
                            m_process.Kill();
                        }
                    }
                }

                // The extra wait and sleep give the asynchronous handlers time to relay the
                // child's last lines before the final flush.
                m_process.WaitForExit(1000);
                Thread.Sleep(500);

                System.Console.Out.Flush();
                System.Console.Error.Flush();

                // A child exit code of -1 is reported as 17, while other codes such as 0 pass
                // through unchanged; a failed Start returns -1 and any exception returns -2.
                return m_process.ExitCode == -1 ? 17 : m_process.ExitCode;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return -2;
            }
        }

        private static bool CtrlHandler(CtrlType type)
        {
            // CTRL+C / CTRL+Break was pressed, all other calls are terminating events.
            switch (type)
            {
                case CtrlType.CTRL_C_EVENT:
                case CtrlType.CTRL_BREAK_EVENT:
                    m_runProcess = false;
                    // Returning true marks the event as handled so Windows does not end this
                    // process, and the wait loop does the cleanup.
                    return true;
                default:
                    if (m_process != null)
                    {
                        // Try to terminate process
                        try
                        {
                            m_process.Kill();
                        }
                        catch { } // ignore if process is already killed. best effort.
                    }

                    // For close, logoff and shutdown events the child is killed first, and
                    // returning false lets the default handler end this process.
                    return false;
            }
        }

        private static string ParseArguments(string[] args)
        {
            var parameters = "/console_mode";

            // Implement the default usage
            if (args.Length == 0)
            {
                // With no arguments the child receives "/console_mode /help".
                return parameters + " /help";
            }

            // If any of the argument has space, it will be surrounded with "", spaces considered the Argument terminator
            foreach (var arg in args)
            {
                var newArg = arg;
                // Only arguments containing a space are quoted; for example, {"a b", "c"} becomes
                // /console_mode "a b" c.
                if (arg.Contains(" "))
                {
                    newArg = "\"" + arg + "\"";
                }

                parameters += " " + newArg;
            }

            return parameters;
        }
    }
}
