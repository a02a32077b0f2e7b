using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Options;
using Xunit;

namespace Refactor.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void SavedOptionsAreLoadedBackWithTheActiveProfileAndANewProfile()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "refactor-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", dataHome);
            try
            {
                var options = ApplicationOptions.Instance;
                Assert.StartsWith(dataHome, Helper.SettingsFolderCurrent);
                // a first start writes the defaults: the built-in profiles, "SelsaRen" active
                Assert.True(File.Exists(ApplicationOptions.OptionsFilePath));
                Assert.Equal("SelsaRen", options.Public.GetActiveProfile().Name);

                var profile = new FormattingOptions();
                profile.Name = "Team";
                profile.Author = "QA";
                options.Public.FormatColl.Add(profile);
                options.Public.ActiveProfile = "Team";
                options.Save();

                options.Load();

                var loaded = ApplicationOptions.Instance;
                Assert.NotSame(options, loaded);
                Assert.Equal("Team", loaded.Public.ActiveProfile);
                Assert.Equal("QA", loaded.Public.GetActiveProfile().Author);
                Assert.Single(loaded.Public.FormatColl.Where(p => p.Name == "SelsaRen"));
            }
            finally
            {
                if (Directory.Exists(dataHome))
                    Directory.Delete(dataHome, true);
            }
        }

        [Fact]
        public void ExportedOptionsFileImportsItsProfilesAndObfuscationSettings()
        {
            string file = Path.Combine(Path.GetTempPath(), "refactor-export-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                var exported = new PublicOptions();
                var profile = new FormattingOptions();
                profile.Name = "Exported";
                profile.Description = "for import";
                exported.FormatColl.Add(profile);
                exported.ObfuscationOptions.LineLenght = 77;
                PublicOptions.Export(exported, file);

                PublicOptions imported = PublicOptions.Import(file);

                Assert.NotNull(imported);
                Assert.Equal("for import", imported.FormatColl.GetProfileByName("Exported").Description);
                Assert.Equal(77, imported.ObfuscationOptions.LineLenght);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TheFullOptionsFileAsSavedImportsItsProfiles()
        {
            Assert.Equal("for import", AddinDomain.Run(ImportTheSavedOptionsFile));
        }

        private static string ImportTheSavedOptionsFile()
        {
            var profile = new FormattingOptions();
            profile.Name = "Saved";
            profile.Description = "for import";
            ApplicationOptions.Instance.Public.FormatColl.Add(profile);
            ApplicationOptions.Instance.Save();

            return PublicOptions.Import(ApplicationOptions.OptionsFilePath).FormatColl.GetProfileByName("Saved").Description;
        }
    }
}
