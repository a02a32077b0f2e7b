using System;
using System.IO;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Misc;
using Xunit;

namespace Common.Tests
{
    public class CliTests
    {
        private class ToolSwitches : CliSwitchCollection
        {
            public readonly CliStringSwitch Name = new CliStringSwitch("n", "name", "object name");
            public readonly CliIntegerSwitch Count = new CliIntegerSwitch("c", "count", "how many");
            public readonly CliBooleanSwitch IpScan = new CliBooleanSwitch("ipse", "ipscnen", "scan the IP range (true/1 or false/0)", false);
            public readonly CliMultiStringSwitch Tables = new CliMultiStringSwitch("tb", "tables", "table names");

            public ToolSwitches()
            {
                Add(Name);
                Add(Count);
                Add(IpScan);
                Add(Tables);
            }
        }

        private class Tool : CliProcessor
        {
            public ToolSwitches Switches;
            public bool Ran;

            protected override CliSwitchCollection CreateSwitches() => Switches = new ToolSwitches();

            protected override void InitializeAndValidateOptions(CliSwitchCollection switches)
            {
            }

            protected override int Process()
            {
                Ran = true;
                return 0;
            }
        }

        public enum Format
        {
            Html,
            [CliAlias("x")]
            Xml
        }

        public class FormatOptions
        {
            [CliSwitch("format", "fmt")]
            public Format Format { get; set; }
        }

        private class FormatTool : Tool
        {
            public readonly FormatOptions Options = new FormatOptions();

            protected override CliSwitchCollection CreateSwitches()
            {
                var switches = base.CreateSwitches();
                switches.AddSwitchesFromObject(Options);
                return switches;
            }
        }

        static CliTests()
        {
            // A free product: the command line runs without the activation check.
            ProductInfo.Instance.Initialize(SelsaRenProductId.Build, new Version(1, 2, 3, 4));
        }

        private static int Run(Tool tool, StringWriter output, params string[] args)
        {
            var old = SelsaRen.Common.Misc.Console.Out;
            SelsaRen.Common.Misc.Console.SetOut(output);
            try
            {
                return tool.Process(args);
            }
            finally
            {
                SelsaRen.Common.Misc.Console.SetOut(old);
            }
        }

        [Fact]
        public void CommandLineIsParsedIntoSwitchesAndTheToolRuns()
        {
            var tool = new Tool();
            int code = Run(tool, new StringWriter(), "/n:Orders", "/count:3", "/v");

            Assert.Equal(0, code);
            Assert.True(tool.Ran);
            Assert.Equal("Orders", tool.Switches.Name.StringValue);
            Assert.Equal(3, tool.Switches.Count.IntegerValue);
            Assert.True(tool.Switches.Verbose);
        }

        [Fact]
        public void UnknownSwitchIsReportedWithItsReturnCode()
        {
            var tool = new Tool();
            var output = new StringWriter();
            int code = Run(tool, output, "/nosuch");

            Assert.Equal(ErrorCodes.InvalidSwitch, code);
            Assert.False(tool.Ran);
            Assert.Contains("nosuch", output.ToString());
        }

        [Fact]
        public void ValueWithoutSwitchAndBadIntegerAreRefused()
        {
            Assert.Equal(ErrorCodes.InvalidSwitch, Run(new Tool(), new StringWriter(), "Orders"));
            Assert.Equal(ErrorCodes.InvalidSwitch, Run(new Tool(), new StringWriter(), "/c:three"));
            Assert.Equal(ErrorCodes.DuplicatedSwitch, Run(new Tool(), new StringWriter(), "/n:a", "/name:b"));
        }

        [Fact]
        public void SilentAndVerboseTogetherAreIllegal_AndTheMessageNamesThem()
        {
            var output = new StringWriter();
            Assert.Equal(ErrorCodes.IncompatibleSwitches, Run(new Tool(), output, "/v", "/slt"));
            Assert.Contains("verbose and silent", output.ToString());
        }

        [Fact]
        public void ExistingOutputFile_IsRefusedAndTheForceSwitchNamed()
        {
            var file = Path.GetTempFileName();
            try
            {
                var output = new StringWriter();
                Assert.Equal(ErrorCodes.IoError, Run(new Tool(), output, "/out:" + file, "/n:Orders"));
                Assert.Contains("/f switch", output.ToString());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void HelpTestAndReturnCodes_PrintToARedirectedOutput()
        {
            // The test host's standard output is a pipe, as when a tool's help is piped or saved.
            var help = new StringWriter();
            Assert.Equal(0, Run(new Tool(), help, "/?"));
            Assert.Contains(" /ipse [ /ipscnen ]            : scan the IP range", help.ToString());
            Assert.Contains(" /t [ /test ]                  : Checks the switches given", help.ToString());
            Assert.Contains(" /n:arg [ /name ]              : object name", help.ToString());
            Assert.Contains("Affected switches: /out.", help.ToString());
            Assert.Contains(" 1 - General error", help.ToString());
            Assert.Contains(" 3 - The \"<value>\" switch used more than once", help.ToString());
            Assert.DoesNotContain("{0}", help.ToString());

            var tool = new Tool();
            var test = new StringWriter();
            Assert.Equal(0, Run(tool, test, "/t", "/n:Orders"));
            Assert.False(tool.Ran);
            Assert.Contains("Orders", test.ToString());

            var codes = new StringWriter();
            Assert.Equal(0, Run(new Tool(), codes, "/rc", "/n:Orders"));
            Assert.Contains(" 2 - A command-line switch is not recognized", codes.ToString());
        }

        [Fact]
        public void BooleanSwitch_TakesTrueOrFalseAsAValue()
        {
            var on = new Tool();
            Assert.Equal(0, Run(on, new StringWriter(), "/ipse:true"));
            Assert.True((bool)on.Switches.IpScan.Value);

            var off = new Tool();
            Assert.Equal(0, Run(off, new StringWriter(), "/ipscnen:0"));
            Assert.False((bool)off.Switches.IpScan.Value);
            Assert.True(off.Switches.IpScan.IsApplied);

            var bare = new Tool();
            Assert.Equal(0, Run(bare, new StringWriter(), "/ipse"));
            Assert.True((bool)bare.Switches.IpScan.Value);

            Assert.Equal(ErrorCodes.InvalidSwitch, Run(new Tool(), new StringWriter(), "/ipse:maybe"));
        }

        [Fact]
        public void EnumSwitchFromAProperty_TakesTheValuesAlias()
        {
            var tool = new FormatTool();
            Assert.Equal(0, Run(tool, new StringWriter(), "/fmt:x"));
            Assert.Equal(Format.Xml, tool.Options.Format);
        }

        [Fact]
        public void ArgFile_ValuesOnIndentedLinesAreSplitWithoutTheirWhitespace()
        {
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "<args>\n  <tables>\n    Orders\n    Customers  Items\n  </tables>\n</args>");
                var tool = new Tool();
                Assert.Equal(0, Run(tool, new StringWriter(), "/af:" + file));
                Assert.Equal(new[] { "Orders", "Customers", "Items" }, tool.Switches.Tables.StringArray);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
