/*
 * Holds the selection and connection state for a SharePoint farm source, which has exactly one
 * pseudo-database named "SharePoint farm". The constructor sets the connection info as already
 * connected, with fixed labels. ReloadDatabaseNamesList refills the database list with that one
 * entry.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using System;

namespace SelsaRen.Common.Documenter.Classes.Objects.SharePoint
{
    public class SharePointInstance
    {
        public DatabaseSelection<ShortDatabaseInfo> DbSelection { get; } = new DatabaseSelection<ShortDatabaseInfo>(multiselection: false);

        private DocOptions DocOptions { get; }

        public DatabaseSelection<FarmMetadata> FarmSelection { get; set; }
        public string ServerName { get; set; }
        public DocConnectionInfo ServerInfo { get; set; }

        public SharePointInstance(string serverName, DocOptions commonOptions)
        {
            this.DocOptions = commonOptions;
            ServerInfo = new DocConnectionInfo { Type = SourceType.SharePointFarm, Connected = true, ServerName = "SharePoint server", DatabaseName = "SharePoint farm" };
            FarmSelection = new DatabaseSelection<FarmMetadata>(false);
        }

        public void ReloadDatabaseNamesList()
        {
            // Only AllDatabases is cleared before the add; CheckedDatabases is not cleared here,
            // and the same entry is added to it on every call.
            DbSelection.AllDatabases.Clear();
            DbSelection.AllDatabases.Add("SharePoint farm", null);
            DbSelection.CheckedDatabases.Add("SharePoint farm", null);
        }
    }
}
