/*
 * Loads metadata from a snapshot file instead of a live connection, then parses it like a live
 * database.
 */
using System.Collections.Generic;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;

namespace DependencyExplorer.DataSources
{
    public class OfflineDatabase : DataSource
    {
        private readonly string m_snapshotFileName;

        public OfflineDatabase(string path)
        {
            m_snapshotFileName = path;
        }

        public override IList<ParsedObject> LoadMetadata()
        {
            Metadatas.Clear();
            Scripting.Free();
            // The shared Scripting is freed before it loads the snapshot, so metadata from a
            // previous load is not reused.
            Scripting.LoadSnapshot3(m_snapshotFileName);
            UI.Dialogs.EnforceProgressBar.CheckForCanceledOperation();
            Metadatas.Add(Scripting);
            return  ParseServer();
        }
    }
}
