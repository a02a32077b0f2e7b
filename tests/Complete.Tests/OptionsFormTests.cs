using System;
using System.IO;
using System.Reflection;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Complete.Forms;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Types;
using Xunit;

namespace Complete.Tests
{
    // Options job (CPL-6): "my defaults" saved from the options form's pages and read back into them.
    public class OptionsFormTests
    {
        private static readonly BindingFlags Internal = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        [Fact]
        public void MyDefaultsAreLoadedIntoThePagesAndSavedBackFromThem()
        {
            string folder = Path.Combine(Path.GetTempPath(), "CompleteSettings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var configPath = typeof(FileHelper).GetField("s_configPath", Internal);
            object oldFolder = configPath.GetValue(null);
            configPath.SetValue(null, folder);
            try
            {
                string path = Path.Combine(folder, "MyDefaults.xml");
                var options = (CompleteOptions)Activator.CreateInstance(typeof(CompleteOptions), true);
                options.SelectPrefix = "usp_sel_";
                options.DeleteReturnResult = true;
                options.HintListMaxItems = 42;
                options.ShowSnippets = false;
                options.InsertClosingCharacterForQuote = false;
                options.LoadSubObjectsOnDemand = true;
                options.UseAlertsMaxSize = true;
                options.AlertsMaxSize = 77;
                options.TelemetryOn = false;
                options.ExecutedQueriesDefaultFilterByDays = 7;
                options.ExecutedQueriesMaxLines = 1234;
                options.TabsStoringTimeInterval = 9;
                options.GoToObjectShortcutText = "Ctrl+Shift+G";
                options.GlobalAliases.Add(new AliasItem { ServerName = "srv", DatabaseName = "db", SchemaName = "dbo", ObjectName = "Orders", Alias = "o" });
                typeof(CompleteOptions).GetMethod("Save", Internal, null, new[] { typeof(string) }, null).Invoke(options, new object[] { path });

                using (var form = new OptionsForm(new Autocomplete()))
                {
                    form.btnLoadMyDefaults(null, EventArgs.Empty);
                    File.Delete(path);
                    form.btnSaveMyDefaults(null, EventArgs.Empty);
                }

                var saved = (CompleteOptions)typeof(CompleteOptions).GetMethod("Load", Internal).Invoke(null, new object[] { path });
                Assert.NotNull(saved);
                Assert.Equal("usp_sel_", saved.SelectPrefix);
                Assert.True(saved.DeleteReturnResult);
                Assert.Equal(42, saved.HintListMaxItems);
                Assert.False(saved.ShowSnippets);
                Assert.False(saved.InsertClosingCharacterForQuote);
                Assert.True(saved.LoadSubObjectsOnDemand);
                Assert.True(saved.UseAlertsMaxSize);
                Assert.Equal(77, saved.AlertsMaxSize);
                Assert.False(saved.TelemetryOn);
                Assert.Equal(7, saved.ExecutedQueriesDefaultFilterByDays);
                Assert.Equal(1234, saved.ExecutedQueriesMaxLines);
                Assert.Equal(9, saved.TabsStoringTimeInterval);
                Assert.Equal("Ctrl+Shift+G", saved.GoToObjectShortcutText);
                var alias = Assert.Single(saved.GlobalAliases);
                Assert.Equal("dbo", alias.SchemaName);
                Assert.Equal("Orders", alias.ObjectName);
                Assert.Equal("o", alias.Alias);
            }
            finally
            {
                configPath.SetValue(null, oldFolder);
                Directory.Delete(folder, true);
            }
        }
        [Fact]
        public void OkOnTheOptionsDialogKeepsTheAutocompleteAliasesAndOptions()
        {
            string folder = Path.Combine(Path.GetTempPath(), "CompleteSettings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var configPath = typeof(FileHelper).GetField("s_configPath", Internal);
            object oldFolder = configPath.GetValue(null);
            configPath.SetValue(null, folder);
            try
            {
                var autocomplete = new Autocomplete();
                autocomplete.AlertsManager.LoadAlertsFromOptionFile(folder);
                autocomplete.GlobalAliases.Add("srv", "db", "dbo", "Orders", "o");
                autocomplete.Options.SelectPrefix = "usp_sel_";
                autocomplete.Options.HintListMaxItems = 42;
                autocomplete.Options.UseUpperCaseAlias = true;

                using (var form = new OptionsForm(autocomplete))
                {
                    var ok = typeof(OptionsForm).GetMethod("btnOk_Click", Internal);
                    form.Shown += (s, e) => form.BeginInvoke(new Action(() => ok.Invoke(form, new object[] { null, EventArgs.Empty })));
                    form.ShowOptions(autocomplete, null, null);
                }

                var alias = Assert.Single(autocomplete.GlobalAliases.GetAliases());
                Assert.Equal("dbo", alias.Key.Schema);
                Assert.Equal("Orders", alias.Key.Name);
                Assert.Equal("o", alias.Value);
                Assert.Equal("usp_sel_", autocomplete.Options.SelectPrefix);
                Assert.Equal(42, autocomplete.Options.HintListMaxItems);
                Assert.True(autocomplete.Options.UseUpperCaseAlias);
                Assert.True(Directory.Exists(autocomplete.AlertsManager.XmlPath));
            }
            finally
            {
                configPath.SetValue(null, oldFolder);
                Directory.Delete(folder, true);
            }
        }
    }
}
