using System;
using System.IO;
using System.Reflection;
using SelsaRen.Complete.Types;
using Xunit;

namespace Complete.Tests
{
    // Options job (CPL-6): the options form saves the settings file and the add-in reads it back at start.
    // Needs neither a server nor the grammar tables.
    public class CompleteOptionsTests
    {
        private static readonly BindingFlags Internal = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        [Fact]
        public void SavedOptionsAndAliasesAreReadBack()
        {
            string path = Path.Combine(Path.GetTempPath(), "CompleteOptions-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                var options = (CompleteOptions)Activator.CreateInstance(typeof(CompleteOptions), true);
                options.EnableTabNavigation = false;
                options.ExecutedQueriesMaxLines = 1234;
                options.GlobalAliases.Add(new AliasItem { ServerName = "srv", DatabaseName = "db", SchemaName = "dbo", ObjectName = "Orders", Alias = "o" });
                typeof(CompleteOptions).GetMethod("Save", Internal, null, new[] { typeof(string) }, null).Invoke(options, new object[] { path });

                var loaded = (CompleteOptions)typeof(CompleteOptions).GetMethod("Load", Internal).Invoke(null, new object[] { path });

                Assert.NotNull(loaded);
                Assert.False(loaded.EnableTabNavigation);
                Assert.Equal(1234, loaded.ExecutedQueriesMaxLines);
                var alias = Assert.Single(loaded.GlobalAliases);
                Assert.Equal("Orders", alias.ObjectName);
                Assert.Equal("o", alias.Alias);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MissingFileGivesNoOptions()
        {
            var load = typeof(CompleteOptions).GetMethod("Load", Internal);
            Assert.Null(load.Invoke(null, new object[] { Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml") }));
        }
    }
}
