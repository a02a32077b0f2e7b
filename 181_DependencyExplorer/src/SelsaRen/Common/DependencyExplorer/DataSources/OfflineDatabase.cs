/*
 * Reads metadata from a snapshot file instead of a live connection. LoadMetadata frees the shared
 * Scripting source, loads the snapshot named in the constructor, checks for cancellation and
 * parses it as the only source. The constructor just stores the path and records telemetry, so the
 * file is first read in LoadMetadata.
 */
using System.Collections.Generic;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.Common.DependencyExplorer.DataSources
{
    public class OfflineDatabase : DataSource
    {
        public OfflineDatabase(string path)
        {
            m_snapshotFileName = path;
            
            //Telemetry
            Telemetry.Instance.FeatureClick("Connection.SourceType", "Snapshot");
        }
        public override IList<ParsedObject> LoadMetadata()
        {
            Metadatas.Clear();
            Scripting.Free();
            Scripting.LoadSnapshot3(m_snapshotFileName);
            EnforceProgressBar.CheckForCanceledOperation();
            Metadatas.Add(Scripting);
            return ParseServer();
        }

        private readonly string m_snapshotFileName;
    }
}
