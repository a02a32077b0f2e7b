/*
 * Loads SSAS server metadata into shared static state: Initialize opens a loader for the named
 * server, and IsInitialized reports whether metadata has been stored.
 */
using SSASLoader.MetadataModels.Server;
using SSASLoader.Worker;

namespace SelsaRen.Common.Documenter.Classes
{
    public class SsasServerConnection
    {
        public static SsasServerConnection Instance;
        public static ServerMetadata StaticServerMetadata;

        public static bool IsInitialized => StaticServerMetadata != null;

        public static void Initialize(string serverName)
        {

            using (var loader = new SSASMetadataLoader(serverName))
            {
                // Metadata is stored only when the connection check succeeds; otherwise the
                // earlier value, possibly null, stays in place.
                if (loader.CheckConnection() == SSASLoader.Common.ConnectionStatus.Success)
                    StaticServerMetadata = loader.GetServer();
            }
        }
    }
}
