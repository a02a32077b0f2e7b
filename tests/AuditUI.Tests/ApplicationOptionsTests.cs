using System.IO;
using SelsaRen.Audit.UI.Shared.Classes;
using Xunit;

namespace AuditUI.Tests
{
    public class ApplicationOptionsTests
    {
        private static string OptionsFile => Path.Combine(FileSystem.UserFolder, "Options.xml");

        [Fact]
        public void SavedOptionsAreReadBack_AndADamagedFileGivesTheDefaults()
        {
            string kept = File.Exists(OptionsFile) ? File.ReadAllText(OptionsFile) : null;
            try
            {
                var options = ApplicationOptions.Instance;
                options.Theme = "Office 2016 Colorful";
                options.CheckForUpdatesAtStartup = false;
                options.ShowPatches = true;
                options.InstanceResponseTimeout = 15;
                options.Save();

                options.Theme = null;
                options.CheckForUpdatesAtStartup = true;
                options.ShowPatches = false;
                options.InstanceResponseTimeout = 0;
                options.Load();

                Assert.Equal("Office 2016 Colorful", options.Theme);
                Assert.False(options.CheckForUpdatesAtStartup);
                Assert.True(options.ShowPatches);
                Assert.Equal(15, options.InstanceResponseTimeout);

                File.WriteAllText(OptionsFile, "<ApplicationOptions><InstanceResponseTimeout>x");
                options.Load();

                Assert.True(options.CheckForUpdatesAtStartup);
                Assert.False(options.ShowPatches);
                Assert.Equal(60, options.InstanceResponseTimeout);
            }
            finally
            {
                if (kept == null)
                    File.Delete(OptionsFile);
                else
                    File.WriteAllText(OptionsFile, kept);
            }
        }
    }
}
