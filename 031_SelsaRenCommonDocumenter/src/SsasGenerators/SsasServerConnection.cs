/*
 * Keeps server metadata in a static field shared by every caller. SsasServerConnections loads it
 * from the named SSAS server and GetSsasServerMetadata returns it, so the connection call must
 * come first.
 */
using SelsaRen.Common.Logging;
using SSASLoader.Common;
using SSASLoader.MetadataModels.Server;
using SSASLoader.Worker;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    public class SsasServerConnection
    {
        #region Public fields

        public static ServerMetadata StaticServerMetadata;

        #endregion

        #region Public methods

        public static ServerMetadata GetSsasServerMetadata()
        {
            return StaticServerMetadata;
        }

        public static void SsasServerConnections(string server)
        {
            // The loader is disposed when the block ends. Metadata is stored only when the
            // connection check succeeds; otherwise the field keeps its previous value, which is
            // null if no connection ever succeeded.
            using (SSASMetadataLoader loader = new SSASMetadataLoader(server))
            {
                if (loader.CheckConnection() == ConnectionStatus.Success)
                {

                    StaticServerMetadata = loader.GetServer();
                    Logger.Info("Connection to the SSAS server '{0}' status - successfull", server);
                }
                else
                    Logger.Info("Connection to the SSAS server '{0}' status - unsuccessfull", server);
            }
        }

        #endregion
    }
}
