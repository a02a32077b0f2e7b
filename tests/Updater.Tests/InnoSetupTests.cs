using SelsaRen.InnoSetup;
using Xunit;

namespace Updater.Tests
{
    public class InnoSetupTests
    {
        [Fact]
        public void CheckIfUpdateExists_OnlyForAStrictlyNewerRelease()
        {
            Assert.True(CheckForUpdate.CheckIfUpdateExists("5.0.1", "5.1", out string update));
            Assert.Equal("5.1", update);

            Assert.False(CheckForUpdate.CheckIfUpdateExists("5.1", "5.1", out update));
            Assert.Equal(string.Empty, update);
            Assert.False(CheckForUpdate.CheckIfUpdateExists("5.2", "5.1", out update));
        }
    }
}
