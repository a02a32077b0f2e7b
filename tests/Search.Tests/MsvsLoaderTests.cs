using System.Collections.Generic;
using EnvDTE;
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
    }
}
