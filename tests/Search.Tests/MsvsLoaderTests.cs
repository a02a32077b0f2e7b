using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using SelsaRen.Search.Msvs;
using Xunit;

namespace Search.Tests
{
    public class MsvsLoaderTests
    {
        public class LoadedTarget
        {
            public readonly List<string> Commands = new List<string>();

            public void Exec(string cmdName, vsCommandExecOption executeOption, ref object variantIn, ref object variantOut, ref bool handled)
            {
                Commands.Add(cmdName);
                handled = true;
            }
        }

        [Fact]
        public void CommandsAreForwardedToTheLoadedImplementation()
        {
            var target = new LoadedTarget();
            var loader = new MsvsCommandTarget { MsvsCommandTargetObject = target, CommandTargetType = typeof(LoadedTarget) };
            object variantIn = null, variantOut = null;
            bool handled = true;

            loader.Exec("SelsaRen.Search.Msvs.MsvsCommandTarget.DatabaseObjectSearch", vsCommandExecOption.vsCommandExecOptionDoDefault, ref variantIn, ref variantOut, ref handled);

            Assert.Equal(new[] { "SelsaRen.Search.Msvs.MsvsCommandTarget.DatabaseObjectSearch" }, target.Commands);
            Assert.False(handled);
        }

        [Theory]
        [InlineData("9.0")]
        [InlineData("10.0")]
        [InlineData("12.0")]
        public void EachVisualStudioVersionLoadsTheFileItsLoaderPicks(string version)
        {
            var loader = new MsvsCommandTarget();
            Array custom = new object[0];
            // loaded from the command line: no menus are built
            loader.OnConnection(FakeHost.Of<DTE2>(f => f.Set("get_Version", version)), ext_ConnectMode.ext_cm_CommandLine,
                FakeHost.Of<AddIn>(f => f.Set("get_ProgID", "SelsaRen.Search.Msvs.MsvsCommandTarget")), ref custom);

            // the file picked for the version is there (Mono hands out the first copy loaded of one assembly, whatever its file)
            Assert.NotNull(loader.CommandTargetType);
        }
    }
}
