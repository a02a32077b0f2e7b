using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Controls;
using Xunit;

namespace AuditUI.Tests
{
    public class CredentialsAndFolderTests
    {
        [Fact]
        public void TheEnteredUserAndFolderAreAccepted_AndAChangedTimeoutIsSavedToTheOptionsAtOnce()
        {
            string optionsFile = Path.Combine(FileSystem.UserFolder, "Options.xml");
            string kept = File.Exists(optionsFile) ? File.ReadAllText(optionsFile) : null;
            try
            {
                using (var form = new Form())
                {
                    var panel = new CredentialsAndFolder { Dock = DockStyle.Fill };
                    form.Controls.Add(panel);
                    form.Show();
                    panel.InitializeData("", "secret", Path.GetTempPath());

                    Find<TextEdit>(panel, "txtUsername").Text = "auditor";
                    Assert.True(panel.ValidateData());
                    Assert.Equal("auditor", panel.Username);

                    Find<SpinEdit>(panel, "intTimeout").Value = 120;
                    ApplicationOptions.Instance.InstanceResponseTimeout = 0;
                    ApplicationOptions.Instance.Load();

                    Assert.Equal(120, ApplicationOptions.Instance.InstanceResponseTimeout);
                }
            }
            finally
            {
                if (kept == null)
                    File.Delete(optionsFile);
                else
                    File.WriteAllText(optionsFile, kept);
            }
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T typed && child.Name == name)
                    return typed;
                var found = Find<T>(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
