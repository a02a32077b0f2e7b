/*
 * Ends a running process looked up by name and reports whether any process with that name existed.
 */
using System.Diagnostics;

namespace SelsaRen.Common.Documenter
{
    /// <summary>
    /// Helper class to kill process
    /// </summary>
    public static class ProcessKiller
    {
        public static bool KillProcess(string processName)
        {
            Process[] activeProcesses = Process.GetProcessesByName(processName);
            if (activeProcesses.Length > 0)
            {
                // Only the first match is killed; other processes sharing the name keep running.
                activeProcesses[0].Kill();
                return true;
            }

            return false;
        }
    }
}
