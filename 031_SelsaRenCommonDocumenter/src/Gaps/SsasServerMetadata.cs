using SSASLoader.MetadataModels.Server;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// The Analysis Services server the run documents, as its generators and data sources read it (written from
    /// their callers): the metadata Classes.SsasServerConnection loaded for the process.
    /// </summary>
    internal static class SsasServerConnection
    {
        internal static ServerMetadata GetSsasServerMetadata()
        {
            return Classes.SsasServerConnection.StaticServerMetadata;
        }
    }
}
