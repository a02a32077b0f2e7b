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

            public ToolSwitches()
            {
                Add(Name);
                Add(Count);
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
        public void SilentAndVerboseTogetherAreIllegal()
        {
            Assert.Equal(ErrorCodes.IncompatibleSwitches, Run(new Tool(), new StringWriter(), "/v", "/slt"));
        }
    }
}
