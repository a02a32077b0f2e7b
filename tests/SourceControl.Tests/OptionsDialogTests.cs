using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.SourceControl.Ssms;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI;
using Xunit;

namespace SourceControl.Tests
{
    /// <summary>
    /// 199's options dialog as the add-in's Options command opens it (200's dialog providers over 124's activation
    /// dialogs): settings edited and confirmed are in the options file, and a later start shows them again.
    /// </summary>
    public sealed class OptionsDialogTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scopt-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_root))
            {
                Directory.Delete(m_root, true);
            }
        }

        private static T Field<T>(Form form, string name)
        {
            return (T)typeof(OptionsDialogForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Opens the dialog through the providers and runs <paramref name="onShown"/> on it once it shows.</summary>
        private static void ShowOptions(Action<OptionsDialogForm> onShown)
        {
            var providers = new UIDialogProviders(new ActivationDialogs());
            Exception error = null;
            bool shown = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<OptionsDialogForm>().FirstOrDefault();
                if (form == null || !form.Visible)
                {
                    return;
                }
                timer.Stop();
                shown = true;
                try
                {
                    onShown(form);
                }
                catch (Exception ex)
                {
                    error = ex;
                    form.Close();
                }
            };
            timer.Start();
            providers.ShowOptions(shortcut => shortcut);
            timer.Dispose();
            Assert.True(shown);
            Assert.Null(error);
        }

        [Fact]
        public void SettingsConfirmedInTheDialogAreSavedAndShownAgainAtTheNextStart()
        {
            ApplicationOptions.OptionsFilePath = Path.Combine(m_root, ApplicationOptions.OPTIONS_FILE_NAME);
            var workingCopy = Path.Combine(m_root, "wc");

            ShowOptions(form =>
            {
                Field<SpinEdit>(form, "numHistoryChangesetsNumber").Value = 42;
                Field<CheckEdit>(form, "cbRequireComment").Checked = true;
                Field<TextEdit>(form, "txtRepoWorkingCopy").Text = workingCopy;
                Field<SimpleButton>(form, "btnOK").PerformClick();
            });

            Assert.True(File.Exists(ApplicationOptions.OptionsFilePath));
            // a new start of the add-in: its options are read from the file on first use
            typeof(ApplicationOptions).GetField("s_options", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

            decimal history = 0;
            bool requireComment = false;
            string shownCopy = null;
            ShowOptions(form =>
            {
                history = Field<SpinEdit>(form, "numHistoryChangesetsNumber").Value;
                requireComment = Field<CheckEdit>(form, "cbRequireComment").Checked;
                shownCopy = Field<TextEdit>(form, "txtRepoWorkingCopy").Text;
                Field<SimpleButton>(form, "btnCancel").PerformClick();
            });

            Assert.Equal(42, history);
            Assert.True(requireComment);
            Assert.Equal(workingCopy, shownCopy);
        }
    }
}
