using System.Reflection;
using SelsaRen.Manage.UI.Forms;
using Xunit;

namespace Manage.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void DeleteRepositorySwitchIsRefusedWithExitCodeOneWhenNoRepositoryServerIsSet()
        {
            var program = typeof(OptionsForm).Assembly.GetType("SelsaRen.Manage.UI.Program", true);
            // Main only logs the entry assembly's version (none under the test host) and then hands the arguments here.
            var run = program.GetMethod("RunSelsaRenManage", BindingFlags.Static | BindingFlags.NonPublic);

            int exitCode = (int)run.Invoke(null, new object[] { new[] { "/Control=DeleteRepository" } });

            Assert.Equal(1, exitCode);
        }
    }
}
