using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace SmallParts.Tests
{
    /// <summary>
    /// Runs a program of the build from the output folder under mono, as the README starts it.
    /// </summary>
    internal static class ProgramRunner
    {
        public static string OutDir
        {
            get { return Path.GetDirectoryName(new Uri(typeof(ProgramRunner).Assembly.CodeBase).LocalPath); }
        }

        public static int Run(string exeName, string arguments, string workingDirectory, IDictionary<string, string> environment = null)
        {
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, exeName) + "\" " + arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = workingDirectory,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (environment != null)
            {
                foreach (var pair in environment)
                {
                    startInfo.EnvironmentVariables[pair.Key] = pair.Value;
                }
            }
            using (var process = Process.Start(startInfo))
            {
                process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        public static string NewTempDirectory()
        {
            string path = Path.Combine(Path.GetTempPath(), "smallparts-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
