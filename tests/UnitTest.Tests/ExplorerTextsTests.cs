using System.Reflection;
using Xunit;

namespace SelsaRen.UnitTest.Tests
{
    public class ExplorerTextsTests
    {
        // The explorer's presenter answers a hidden test class with HelpStrings.Object_is_not_visible, and the updater's
        // failure message ends with ERROR_SHOW_UPDATER (internal strings, read as their callers read them).
        [Fact]
        public void TheExplorersHelpTextsAreEmbedded()
        {
            var strings = typeof(SelsaRen.UnitTest.UI.Controls.UnitTestsWindow).Assembly.GetType("SelsaRen.UnitTest.UI.Properties.HelpStrings", true);
            var flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            Assert.Equal("The object is hidden by the explorer filter.", strings.GetProperty("Object_is_not_visible", flags).GetValue(null, null));
            Assert.Equal("The updater could not be shown.", strings.GetProperty("ERROR_SHOW_UPDATER", flags).GetValue(null, null));
        }
    }
}
