using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Refactor;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Ssms;
using Xunit;

namespace Refactor.Tests
{
    public class SsmsAddinTests
    {
        // The options, their folder and the manager are process-wide singletons that OptionsTests starts afresh:
        // the add-in starts in an application domain of its own.
        [Fact]
        public void StartingTheOlderSsmsAddinMigratesTheOlderVersionsOptionsAndUsesThemFromTheNextStart()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "refactor-tests-" + Guid.NewGuid().ToString("N"));
            AppDomain domain = AppDomain.CreateDomain("older-ssms-addin", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("dataHome", dataHome);
                domain.DoCallBack(StartAddinOnOptionsOfTheOlderVersion);

                Assert.Equal(true, domain.GetData("optionsFileWritten"));
                Assert.Equal(false, domain.GetData("languageLoadedAtFirstStart"));
                Assert.Equal(true, domain.GetData("languageLoaded"));
                Assert.Equal(1, domain.GetData("profilesLoaded"));
                Assert.Equal(FormattingOptions.DefaultGeneralSpaceCountInTab, domain.GetData("currentTabSize"));
            }
            finally
            {
                AppDomain.Unload(domain);
                if (Directory.Exists(dataHome))
                    Directory.Delete(dataHome, true);
            }
        }

        [Fact]
        public void AnOptionsFileBesideTheOlderSsmsAddinIsImportedAsAProfileBesideTheDefaultOne()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "refactor-tests-" + Guid.NewGuid().ToString("N"));
            AppDomain domain = AppDomain.CreateDomain("older-ssms-addin", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("dataHome", dataHome);
                domain.DoCallBack(StartAddinWithAnOptionsFileBesideIt);

                Assert.Equal(false, domain.GetData("fileBesideAddin"));
                Assert.Equal(true, domain.GetData("fileBesideAddinKeptAsOld"));
                Assert.Equal(7, domain.GetData("importedTabSize"));
                Assert.Equal(true, domain.GetData("defaultKept"));
            }
            finally
            {
                var besideAddin = (string)domain.GetData("besideAddin");
                AppDomain.Unload(domain);
                if (besideAddin != null)
                {
                    File.Delete(besideAddin);
                    File.Delete(besideAddin + ".old");
                }
                if (Directory.Exists(dataHome))
                    Directory.Delete(dataHome, true);
            }
        }

        private static void StartAddinWithAnOptionsFileBesideIt()
        {
            AppDomain current = AppDomain.CurrentDomain;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", (string)current.GetData("dataHome"));
            Environment.SetEnvironmentVariable("LOCALAPPDATA", (string)current.GetData("dataHome"));

            // an options file of the older add-in, kept beside its library, with its formatting settings
            string besideAddin = Path.Combine(Path.GetDirectoryName(typeof(RefactorManager).Assembly.Location), "Options.xml");
            current.SetData("besideAddin", besideAddin);
            var options = ApplicationOptions.Instance;
            options.GeneralSpaceCountInTab = 7;
            options.Save();
            File.Copy(ApplicationOptions.OptionsFilePath, besideAddin, true);
            File.Delete(ApplicationOptions.OptionsFilePath);

            RefactorManager.Instance.Initialize(null);

            current.SetData("fileBesideAddin", File.Exists(besideAddin));
            current.SetData("fileBesideAddinKeptAsOld", File.Exists(besideAddin + ".old"));
            var profiles = ApplicationOptions.Instance.Public.FormatColl;
            current.SetData("importedTabSize", profiles.GetProfileByName("Imported profile").GeneralSpaceCountInTab);
            current.SetData("defaultKept", profiles.GetProfileByName("SelsaRen") != null);
        }

        private static void StartAddinOnOptionsOfTheOlderVersion()
        {
            AppDomain current = AppDomain.CurrentDomain;
            string dataHome = (string)current.GetData("dataHome");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", dataHome);

            // the older version saved a copy-as language and a profile of its own in its settings folder
            var options = ApplicationOptions.Instance;
            options.Public.LanguageColl.AddOrUpdateLanguage("Kotlin", "val sql = \"", "\"", "\\n", "\\\"", 0, true);
            var profile = new FormattingOptions();
            profile.Name = "Older version";
            options.Public.FormatColl.Add(profile);
            options.Save();
            Directory.CreateDirectory(Helper.SettingsFolderOld);
            File.Copy(ApplicationOptions.OptionsFilePath, Path.Combine(Helper.SettingsFolderOld, "Options.xml"), true);
            File.Delete(ApplicationOptions.OptionsFilePath);
            options.Public.LanguageColl.Remove(options.Public.LanguageColl.FindLanguage("Kotlin"));

            // the command target's OnConnection hands the host's DTE to the manager: the first start copies the older
            // version's file into place, the next start reads its languages and profiles
            RefactorManager.Instance.Initialize(null);
            current.SetData("optionsFileWritten", File.Exists(ApplicationOptions.OptionsFilePath));
            current.SetData("languageLoadedAtFirstStart", ApplicationOptions.Instance.Public.LanguageColl.FindLanguage("Kotlin") != null);
            RefactorManager.Instance.Initialize(null);

            current.SetData("languageLoaded", ApplicationOptions.Instance.Public.LanguageColl.FindLanguage("Kotlin") != null);
            current.SetData("profilesLoaded", ApplicationOptions.Instance.Public.FormatColl.Count(p => p.Name == "Older version"));
            current.SetData("currentTabSize", RefactorManager.Instance.CurrentOptions.GeneralSpaceCountInTab);
        }
    }
}
