using System.Diagnostics;
using System.IO;
using Xunit;

namespace Trigger.Tests
{
    public class StartAppTests
    {
        private static int Run(string arguments, out string output)
        {
            string exe = Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(StartAppTests).Assembly.CodeBase).LocalPath), "SelsaRen.Trigger.StartApp.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(info))
            {
                output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        // TRG: the program reads its switches through the switch manager: /help lists them, an unknown switch or a bare value is refused.
        [Fact]
        public void CommandLine_help_lists_the_switches_and_bad_switches_are_refused()
        {
            string output;
            Assert.True(Run("/help", out output) == 0, output);
            Assert.Contains("/project:<value> (/pr:<value>)", output);

            Assert.Equal(255, Run("/nosuch", out output));
            Assert.Contains("Unknown switch: /nosuch", output);

            Assert.Equal(255, Run("project.axap", out output));
            Assert.Contains("Unknown argument format: project.axap", output);

            Assert.Equal(255, Run("/project", out output));
            Assert.Contains("needs a value", output);
        }
    }
}
