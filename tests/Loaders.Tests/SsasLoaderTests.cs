using SSASLoader.Common;
using SSASLoader.Worker;
using Xunit;

namespace Loaders.Tests
{
    public class SsasLoaderTests
    {
        [Fact]
        public void ConnectionCheckTellsAMissingServerNameFromAnUnreachableServer()
        {
            using (var loader = new SSASMetadataLoader(" "))
            {
                Assert.Equal(ConnectionStatus.ServerNameNotSet, loader.CheckConnection());
            }

            using (var loader = new SSASMetadataLoader("localhost:1"))
            {
                Assert.Equal(ConnectionStatus.ServerUnavailable, loader.CheckConnection());
            }
        }
    }
}
