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

        [Fact]
        public void SwitchingAnOptionInCode_RaisesCheckedChangedOnce()
        {
            var options = new AxControl[] { new AxCheckBoxEditBox(), new AxCheckBoxIntUpDown(), new AxRadioButton(), new AxRadioButtonComboBox(), new AxRadioButtonEditBox(), new AxRadioButtonIntUpDown() };
            foreach (AxControl option in options)
            {
                int raised = 0;
                option.CheckedChanged += (sender, e) => raised++;
                option.Checked = !option.Checked;
                Assert.Equal(1, raised);
            }
        }
    }
}
