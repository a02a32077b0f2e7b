using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using SelsaRen.Common.SharePointLoader.Code.Implementation;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.DiagnosticsService;
using Xunit;

namespace Loaders.Tests
{
    public class SharePointLoaderTests
    {
        public class ServerCategory
        {
            public string Name { get; set; }
            public int Hits { get; set; }
        }

        public class ServiceSettings
        {
            public NameValueCollection Settings { get; set; }
            public NameValueCollection Table { get; set; }
        }

        public class SettingsMetadata : BaseMetadata
        {
            public SettingsMetadata(object spObject) : base(spObject) { }
            public Dictionary<string, string> Settings { get; set; }
            public Hashtable Table { get; set; }
        }

        [Fact]
        public void IsSharePointInstalled_IsFalseOffAFarm()
        {
            Assert.False(new SharePointLoader().IsSharePointInstalled());
        }

        [Fact]
        public void Metadata_CopiesMatchingValues_AndBagsTheRest()
        {
            var category = new DiagnosticsCategory(new ServerCategory { Name = "Timer", Hits = 7 });

            Assert.Equal("Timer", category.Name);
            var hits = category.BaseProperties.Single(p => p.Name == "Hits");
            Assert.Equal(7, hits.Value);
            Assert.Empty(category.Errors);
        }

        [Fact]
        public void Metadata_CopiesANameValueCollectionIntoADictionaryOrHashtable()
        {
            var values = new NameValueCollection { { "Mode", "Full" }, { "Days", "7" } };
            var metadata = new SettingsMetadata(new ServiceSettings { Settings = values, Table = values });

            Assert.Empty(metadata.Errors);
            Assert.Equal("Full", metadata.Settings["Mode"]);
            Assert.Equal("7", metadata.Table["Days"]);
        }
    }
}
