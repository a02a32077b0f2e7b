using System.Collections.Generic;
using SmallParts.Tests;
using Xunit;

namespace SmallApps.Tests
{
    public class QuestIDInnoSetupTests
    {
        [Fact]
        public void SignInServiceUnreachable_ReturnsRetry()
        {
            string dir = ProgramRunner.NewTempDirectory();
            var environment = new Dictionary<string, string> { { "XDG_DATA_HOME", dir } };

            int exitCode = ProgramRunner.Run("SelsaRen.Common.QuestIDInnoSetup.exe", "", dir, environment);

            Assert.Equal(5, exitCode);
        }
    }
}
