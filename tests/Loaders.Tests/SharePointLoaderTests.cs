using System.Linq;
using SelsaRen.Common.SharePointLoader.Code.Implementation;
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
    }
}
