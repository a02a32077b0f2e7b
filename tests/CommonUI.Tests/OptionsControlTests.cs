using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using Xunit;

namespace CommonUI.Tests
{
    public class OptionsControlTests
    {
        private class WebMessagingSettings : IWebMessagingOptions
        {
            public bool ShowWebMessaging { get; set; }
        }

        [Fact]
        public void WebMessagingOptions_ShowsTheSettingAndWritesTheUsersChoiceBack()
        {
            var settings = new WebMessagingSettings { ShowWebMessaging = true };
            using (var form = new Form())
            {
                var options = new WebMessagingOptions { Dock = DockStyle.Fill };
                form.Controls.Add(options);
                options.WebMessagingerOptions = settings;
                form.Show();
                Application.DoEvents();

                CheckEdit check = UiDriver.Find<CheckEdit>(options, c => true);
                Assert.True(check.Checked);

                check.Checked = false;
                form.ValidateChildren();
                Application.DoEvents();

                Assert.False(settings.ShowWebMessaging);
            }
        }
    }
}
