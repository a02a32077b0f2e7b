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

        [Fact]
        public void AFirstStartTakesThe2014SettingsBesideAnOlderVersionsOnes()
        {
            Assert.Equal(7, AddinDomain.Run(StartBesideThe2014AndAnOlderVersionsSettings));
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

        private static int StartBesideThe2014AndAnOlderVersionsSettings()
        {
            // the 2014 version's folder and the older version's folder both hold options (tab size 7 and 3) and layouts
            var options = ApplicationOptions.Instance;
            string folder2014 = Helper.SettingsFolderCurrent + "2014";
            Directory.CreateDirectory(folder2014);
            Directory.CreateDirectory(Helper.SettingsFolderOld);
            options.GeneralSpaceCountInTab = 3;
            options.Save();
            File.Move(ApplicationOptions.OptionsFilePath, Path.Combine(Helper.SettingsFolderOld, "Options.xml"));
            options.GeneralSpaceCountInTab = 7;
            options.Save();
            File.Move(ApplicationOptions.OptionsFilePath, Path.Combine(folder2014, "Options.xml"));
            File.WriteAllText(Path.Combine(folder2014, "Layouts.xml"), "<Layouts />");
            File.WriteAllText(Path.Combine(Helper.SettingsFolderOld, "Layouts.xml"), "<Layouts />");
            options.GeneralSpaceCountInTab = 4;

            // the first start of this version finds no options file of its own
            options.Load();
            return ApplicationOptions.Instance.GeneralSpaceCountInTab;
        }
    }
}
