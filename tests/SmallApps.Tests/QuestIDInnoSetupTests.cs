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

        [Fact]
        public void LogFolder_IsMadeUnderAppData_NotInTheWorkingFolder()
        {
            string workingDir = ProgramRunner.NewTempDirectory();
            string dataDir = ProgramRunner.NewTempDirectory();
            var environment = new Dictionary<string, string> { { "XDG_DATA_HOME", dataDir } };

            ProgramRunner.Run("SelsaRen.Common.QuestIDInnoSetup.exe", "", workingDir, environment);

            Assert.Empty(System.IO.Directory.GetFileSystemEntries(workingDir));
            Assert.NotEmpty(System.IO.Directory.GetFileSystemEntries(dataDir));
        }
    }
}
