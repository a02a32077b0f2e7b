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
    }
}
