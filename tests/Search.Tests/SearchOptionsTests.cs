using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Search;
using SelsaRen.Search.Forms;
using SelsaRen.Search.Options;
using Xunit;

namespace Search.Tests
{
    /// <summary>The options file's folder, set once for the process (the file path is kept once read).</summary>
    public sealed class SearchDataHome : IDisposable
    {
        public SearchDataHome()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "search-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", Path);
        }

        public string Path { get; }

        public void Dispose()
        {
            if (Directory.Exists(Path))
                Directory.Delete(Path, true);
        }
    }

    public class SearchOptionsTests : IClassFixture<SearchDataHome>
    {
        private readonly SearchDataHome m_home;

        public SearchOptionsTests(SearchDataHome home)
        {
            m_home = home;
        }

        [Fact]
        public void SavedOptionsAreLoadedBackWithTheirSearchHistory()
        {
            var options = ApplicationOptions.Instance;
            options.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList.Add(new HistoryObjectSearch { SearchText = "Customer", ExactMatch = true });
            options.Public.ToolbarOpt.ToolbarVisibilitySSMS = false;
            options.Save();
            Assert.StartsWith(m_home.Path, Helper.OptionsFilePath);
            Assert.True(File.Exists(Helper.OptionsFilePath));

            options.Load();

            var loaded = ApplicationOptions.Instance;
            Assert.NotSame(options, loaded);
            var entry = Assert.Single(loaded.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList);
            Assert.Equal("Customer", entry.SearchText);
            Assert.True(entry.ExactMatch);
            Assert.False(loaded.Public.ToolbarOpt.ToolbarVisibilitySSMS);
        }

        [Fact]
        public void ShortcutsSetOnTheOptionsScreenAreSavedAndReadBack()
        {
            using (var form = new SearchOptionsForm())
            {
                ((TextBox)form.Controls.Find("txtObjectSearch", true)[0]).Text = "Ctrl+Shift+O";
                ((CheckBox)form.Controls.Find("chkObjectSearch", true)[0]).Checked = true;
                ((TextBox)form.Controls.Find("txtTextSearch", true)[0]).Text = "Ctrl+Shift+T";
                ((CheckBox)form.Controls.Find("chkTextSearch", true)[0]).Checked = false;

                form.SaveShortcuts(true);
            }

            var saved = ProfileHelper.Deserialize<ApplicationOptions>(File.ReadAllText(Helper.OptionsFilePath));

            var shortcuts = saved.Public.ShortcutOptionsPublic;
            Assert.Equal("Ctrl+Shift+O", shortcuts.ObjectSearchLetter);
            Assert.True(shortcuts.ObjectSearchCheck);
            Assert.Equal("Ctrl+Shift+T", shortcuts.TextSearchLetter);
            Assert.False(shortcuts.TextSearchCheck);
        }
    }
}
