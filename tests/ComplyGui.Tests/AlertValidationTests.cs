using System.Collections.Generic;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.SmtpSettingsEditor;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using Xunit;

namespace ComplyGui.Tests
{
    public class AlertValidationTests
    {
        private class Editor : BaseValidationViewModel
        {
        }

        [Fact]
        public void ErrorsAreKeptPerPropertyOnceEachAndClearedWithTheLast()
        {
            var editor = new Editor();
            var changed = new List<string>();
            editor.ErrorsChanged += (s, e) => changed.Add(e.PropertyName);

            editor.AddError("Name", "empty");
            editor.AddError("Name", "empty");
            editor.AddError("Name", "too long");
            editor.AddError("Servers", "none");

            Assert.True(editor.HasErrors);
            Assert.Equal("empty,too long", editor.GetErrorsString("Name"));
            Assert.Equal(new[] { "Name", "Name", "Servers" }, changed);

            editor.RemoveError("Name", "empty");
            editor.RemoveError("Name", "too long");
            editor.RemoveError("Servers", "none");

            Assert.False(editor.HasErrors);
            Assert.Null(editor.GetErrorsString("Name"));
        }

        [Fact]
        public void SmtpSettingsNeedAValidSenderAndAServerAndForgetTheErrorsOnceMended()
        {
            var smtp = new SmtpSettingsViewModel(null) { Email = "not an address" };

            Assert.False(smtp.IsValid);
            Assert.Equal("Please enter a valid sender's e-mail", smtp.GetErrorsString("Email"));
            Assert.Equal("Please enter the SMTP server through which the mail will be sent", smtp.GetErrorsString("Host"));

            smtp.Email = "audit@example.com";
            smtp.Host = "mail.example.com";

            Assert.True(smtp.IsValid);
            Assert.Equal("audit@example.com", smtp.SmtpSettings.Email);
            Assert.Equal("mail.example.com", smtp.SmtpSettings.Host);
        }
    }
}
