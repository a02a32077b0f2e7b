using System.Reflection;
using Xunit;

namespace SmallParts.Tests
{
    public class ConsoleLauncherTests
    {
        private static string ParseArguments(params string[] args)
        {
            MethodInfo parse = Assembly.Load("SelsaRen.Common.Console")
                .GetType("SelsaRen.Common.Console.Program")
                .GetMethod("ParseArguments", BindingFlags.NonPublic | BindingFlags.Static);
            return (string)parse.Invoke(null, new object[] { args });
        }

        [Fact]
        public void Arguments_AreRelayedInConsoleMode()
        {
            Assert.Equal("/console_mode /help", ParseArguments());
            Assert.Equal("/console_mode /is \"C:\\My Scripts\\a.sql\" /frs", ParseArguments("/is", "C:\\My Scripts\\a.sql", "/frs"));
        }
    }
}
