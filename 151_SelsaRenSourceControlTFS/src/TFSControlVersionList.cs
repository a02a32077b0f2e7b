using Microsoft.TeamFoundation.VersionControl.Client;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.TFS.Properties;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Defines the source control version list for TFS
    /// </summary>
    public class TFSControlVersionList : SourceControlVersionList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TFSControlVersionList"/> class
        /// </summary>
        /// <param name="item">Item</param>
        public TFSControlVersionList(ISourceControlItem item) : base(item)
        {
            Load();
        }

        /// <summary>
        /// Loads versions from server
        /// </summary>
        private void Load()
        {
            Logger.Trace(string.Format(Resources.LOGGERLOADINGVERSIONS, Item.RepositoryPath));

            string path = (Item as TFSControlItem).FullRepositoryPath;
            // Folders get full-subtree history and files get only their own.
            RecursionType recursionType = Item is ISourceControlFolder ? RecursionType.Full : RecursionType.None;
            // History runs from changeset 1 to latest, with changes included and no slot mode;
            // int.MaxValue means no result limit.
            foreach (Changeset cs in TFSItem.TFSImplementor.VersionControl.QueryHistory(path, VersionSpec.Latest, 0, recursionType, null, new ChangesetVersionSpec(1), null, int.MaxValue, true, false))
            {
                // Inserting at 0 reverses the server order, so if the server returns newest first,
                // the list ends up oldest first.
                Insert(0, new TFSControlVersion(TFSItem.Name, cs));
            }
        }

        /// <summary>
        /// Gets the TFS item
        /// </summary>
        private TFSControlItem TFSItem => Item as TFSControlItem;
    }
}
