using SelsaRen.Common.Formatting.Autocomplete;
using Xunit;

namespace Formatting.Tests
{
    public class AutocompleteOptionsTests
    {
        [Fact]
        public void CopySettings_TakesTheUpdateCheckAndPatchOptions()
        {
            var changed = new AutocompleteOptions { CheckForUpdatesAtStartup = true, ShowPatches = true };
            var saved = new AutocompleteOptions();

            saved.CopySettings(changed);

            Assert.True(saved.CheckForUpdatesAtStartup);
            Assert.True(saved.ShowPatches);
        }
    }
}
