using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Search;
using SelsaRen.Search.Controls;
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

    /// <summary>The tests that read and write the options file share its folder.</summary>
    [CollectionDefinition("Search options")]
    public class SearchOptionsCollection : ICollectionFixture<SearchDataHome>
    {
    }

    [Collection("Search options")]
    public class SearchOptionsTests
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

        [Fact]
        public void ObjectSearchScreenListsItsServersHistoryAndSavesANewSearchInIt()
        {
            // no server answers here (port 1 of this machine): the database lists fail, the screen says so and goes on
            const string server = "localhost,1";
            // Load replaces the instance (when the file exists), and Save writes the current instance
            ApplicationOptions.Instance.Load();
            var options = ApplicationOptions.Instance;
            options.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList = new List<HistoryObjectSearch>
            {
                new HistoryObjectSearch { SearchText = "Invoice", ServerName = server, ObjectNames = true },
                new HistoryObjectSearch { SearchText = "Elsewhere", ServerName = "other", ObjectNames = true },
            };
            options.Save();

            var sessions = new List<Session> { new Session(server, "Sales", "sa", "pw") };
            using (var host = new Form())
            using (var closer = new Timer { Interval = 100 })
            {
                // the screen's messages (no permission to list databases) are closed as they open
                closer.Tick += (s, e) => { foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != host && f.Modal).ToList()) open.Close(); };
                closer.Start();
                var integrator = new AddinIntegrator(host, () => null, node => { }, (title, sql, session) => { }, () => sessions, () => true, () => true);
                var screen = integrator.DatabaseObjectSearch();
                host.Controls.Add(screen);
                host.Show();

                var searchText = (ComboBox)screen.Controls.Find("cmbSearchText", true)[0];
                Pump(() => searchText.Items.Count > 0);
                Assert.Equal(new[] { "Invoice" }, searchText.Items.Cast<object>().Select(i => i.ToString()).ToArray());

                searchText.Text = "Customer";
                ((CheckBox)screen.Controls.Find("chkIncludeObjectNames", true)[0]).Checked = true;
                ((Button)screen.Controls.Find("btnFindNow", true)[0]).PerformClick();
                Pump(() => searchText.Items.Count > 1);

                options.Load();
                var saved = ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList;
                var entry = Assert.Single(saved, h => h.SearchText == "Customer");
                Assert.Equal(server, entry.ServerName);
                Assert.True(entry.ObjectNames);
                Assert.NotEmpty(entry.ObjectTypes);
                Assert.Equal(new[] { "Customer", "Invoice" }, searchText.Items.Cast<object>().Select(i => i.ToString()).ToArray());
            }
            // the other tests start from an empty history
            ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList.Clear();
            ApplicationOptions.Instance.Save();
        }

        [Fact]
        public void AShortcutTypedOnTheOptionsScreenIsCheckedAgainstTheHostsCommands()
        {
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchLetter = string.Empty;
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic.ObjectSearchCheck = true;
            var checkedKeys = new List<string>();
            using (var form = new SearchOptionsForm { SCCallback = key => { checkedKeys.Add(key); return string.Empty; } })
            {
                form.Show();
                ((TextBox)form.Controls.Find("txtObjectSearch", true)[0]).Text = "Ctrl+Shift+K";
                form.ValidateChildren();
            }
            Assert.Equal(new[] { "Ctrl+Shift+K" }, checkedKeys);
        }

        private static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
