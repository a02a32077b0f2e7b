using SelsaRen.Common.Formatting.UI.Controls;
using Xunit;

namespace FormattingUI.Tests
{
    public class SettingsPanelTests
    {
        private class OptionsPage : AxSettingsPanel
        {
            public void Wire()
            {
                AssignCommonEvents();
            }
        }

        [Fact]
        public void CheckingAnOption_ReportsTheChangeAndSwitchesItsDependentOptions()
        {
            var page = new OptionsPage();
            var option = new AxCheckBoxEditBox { Checked = true };
            var dependent = new AxLabelEditBox();
            option.AddChild(dependent);
            page.Controls.Add(option);
            page.Controls.Add(dependent);
            page.Wire();
            int changes = 0;
            page.SettingsChanged += (sender, e) => changes++;

            option.Checked = false;
            page.RefreshControls(page);

            Assert.True(changes > 0);
            Assert.False(dependent.Enabled);
            Assert.True(option.Enabled);

            int changesWhenUnchecked = changes;
            option.Checked = true;
            page.RefreshControls(page);

            Assert.True(changes > changesWhenUnchecked);
            Assert.True(dependent.Enabled);
        }
    }
}
