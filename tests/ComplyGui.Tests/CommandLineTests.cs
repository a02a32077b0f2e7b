using System.IO;
using SelsaRen.Common.Cli;
using SelsaRen.Comply.Gui.CommandLine;
using SelsaRen.Comply.Shared.Helpers;
using Xunit;

namespace ComplyGui.Tests
{
    public class CommandLineTests
    {
        static CommandLineTests()
        {
            // As the suite's other programs do at their start
            ProductUrl.InitializeProductInfo(typeof(CommandLineInterface).Assembly);
            // Mono reports a zero console width when the output is redirected; a console has 80 columns
            typeof(CliSwitch).GetProperty("ConsoleWidth").SetValue(null, 80);
        }

        private static int Run(StringWriter output, params string[] args)
        {
            var old = SelsaRen.Common.Misc.Console.Out;
            SelsaRen.Common.Misc.Console.SetOut(output);
            try
            {
                return new CommandLineInterface().Process(args);
            }
            finally
            {
                SelsaRen.Common.Misc.Console.SetOut(old);
            }
        }

        [Fact]
        public void CommandAndExportOptionsAreParsedAndValidated()
        {
            var output = new StringWriter();

            // /test stops after the switches are parsed and validated, before any command runs
            int code = Run(output, "/export_report:report.xml", "/export_format:CSV", "/output_filename:out.csv", "/test");

            Assert.True(code == 0, output.ToString());
            string text = output.ToString();
            Assert.Contains("report.xml", text);
            Assert.Contains("CSV", text);
            Assert.Contains("out.csv", text);
        }

        [Fact]
        public void TwoCommandsAreRefusedWithUsageErrorCode()
        {
            var output = new StringWriter();

            int code = Run(output, "/start_instance:SQL1", "/archive_repository", "/test");

            Assert.Equal(2, code);
            Assert.Contains("Please specify a single command.", output.ToString());
        }
    }
}
