using System.IO;
using System.Reflection;
using SelsaRen.Comply.Gui;
using Xunit;

namespace ComplyGui.Tests
{
    public class ConsoleStartTests
    {
        [Fact]
        public void ProgramStartsTheCommandLineWithItsHeaderWhenGivenConsoleMode()
        {
            // SelsaRen.Audit.Gui.exe /console_mode /verify_repository_integrity /test, as its start command runs it
            var main = typeof(MainProgram).Assembly.GetType("SelsaRen.Comply.Gui.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            var output = new StringWriter();
            var old = SelsaRen.Common.Misc.Console.Out;
            SelsaRen.Common.Misc.Console.SetOut(output);
            int code;
            try
            {
                code = (int)main.Invoke(null, new object[] { new[] { "/console_mode", "/verify_repository_integrity", "/test" } });
            }
            finally
            {
                SelsaRen.Common.Misc.Console.SetOut(old);
            }

            Assert.Equal(0, code);
            Assert.StartsWith("SelsaRen Audit ", output.ToString());
            Assert.Contains("verify_repository_integrity: True", output.ToString());
        }

        [Fact]
        public void CommandLineRunsThroughTheConsoleFrontEndNamedAfterTheProgram()
        {
            // the front end (148) copied as SelsaRen.Audit.Gui.com starts SelsaRen.Audit.Gui.exe /console_mode beside it and relays
            // its output and exit code (its Ctrl+C handler, kernel32's, stopped it at once under Mono)
            string folder = System.AppDomain.CurrentDomain.BaseDirectory;
            string frontEnd = Path.Combine(folder, "SelsaRen.Audit.Gui.com");
            File.Copy(Path.Combine(folder, "SelsaRen.Common.Console.exe"), frontEnd, true);
            try
            {
                var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + frontEnd + "\" /verify_repository_integrity /test") { UseShellExecute = false, RedirectStandardOutput = true };
                using (var process = System.Diagnostics.Process.Start(start))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();

                    Assert.Equal(0, process.ExitCode);
                    Assert.StartsWith("SelsaRen Audit ", output);
                    Assert.Contains("verify_repository_integrity: True", output);
                }
            }
            finally
            {
                File.Delete(frontEnd);
            }
        }
    }
}
