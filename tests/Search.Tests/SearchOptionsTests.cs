using System;
using System.IO;
using SelsaRen.Search;
using SelsaRen.Search.Options;
using Xunit;

namespace Search.Tests
{
    public class SearchOptionsTests
    {
        [Fact]
        public void SavedOptionsAreLoadedBackWithTheirSearchHistory()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "search-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", dataHome);
            try
            {
                var options = ApplicationOptions.Instance;
                options.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList.Add(new HistoryObjectSearch { SearchText = "Customer", ExactMatch = true });
                options.Public.ToolbarOpt.ToolbarVisibilitySSMS = false;
                options.Save();
                Assert.StartsWith(dataHome, Helper.OptionsFilePath);
                Assert.True(File.Exists(Helper.OptionsFilePath));

                options.Load();

                var loaded = ApplicationOptions.Instance;
                Assert.NotSame(options, loaded);
                var entry = Assert.Single(loaded.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList);
                Assert.Equal("Customer", entry.SearchText);
                Assert.True(entry.ExactMatch);
                Assert.False(loaded.Public.ToolbarOpt.ToolbarVisibilitySSMS);
            }
            finally
            {
                if (Directory.Exists(dataHome))
                    Directory.Delete(dataHome, true);
            }
        }
    }
}
