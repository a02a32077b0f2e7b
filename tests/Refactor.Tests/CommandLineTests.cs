using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Refactor.Tests
{
    public class CommandLineTests
    {
        private static string OutDir
        {
            get { return Path.GetDirectoryName(new Uri(typeof(CommandLineTests).Assembly.CodeBase).LocalPath); }
        }

        private static int Run(string arguments, string workingDirectory, out string stdErr)
        {
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, "SelsaRen.Refactor.Cli.exe") + "\" " + arguments)
            {
                UseShellExecute = false,
                WorkingDirectory = workingDirectory,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            startInfo.EnvironmentVariables["XDG_DATA_HOME"] = workingDirectory;
            using (var process = Process.Start(startInfo))
            {
                process.StandardOutput.ReadToEnd();
                stdErr = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        // Main checks the licence before it reads any switch: 001 holds no Refactor product, so
        // the run stops there, for a script file as for a missing one, and writes nothing.
        [Theory]
        [InlineData("script.sql")]
        [InlineData("missing.sql")]
        public void RunStopsAtTheLicenceCheckBeforeReadingTheInput(string input)
        {
            string dir = Path.Combine(Path.GetTempPath(), "refactor-cli-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "script.sql"), "select a,b from t where a=1\n");
                string output = Path.Combine(dir, "out");

                string stdErr;
                int exitCode = Run("/is:\"" + Path.Combine(dir, input) + "\" /os:\"" + output + "\" /frs /f", dir, out stdErr);

                Assert.NotEqual(0, exitCode);
                Assert.Contains("No licensed product is named by SelsaRen.Refactor.Cli", stdErr);
                Assert.False(Directory.Exists(output));
                Assert.Equal(new[] { Path.Combine(dir, "script.sql") }, Directory.GetFiles(dir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
