/*
 * Fills a folder's item list by listing the folder on the server and building one file or folder
 * item per entry through SubversionControlItem.CreateInstance. When the load is recursive, each
 * subfolder then loads its own items. The constructor runs the load immediately with the folder's
 * recursive setting, and the list is sorted at the end.
 */
using System;
using System.Collections.ObjectModel;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.SourceControl.Subversion.Internals;
using SelsaRen.SourceControl.Subversion.Properties;
using SharpSvn;

namespace SelsaRen.SourceControl.Subversion
{
    ///<summary>
    /// Collection of items in folder
    ///</summary>
    public class SubversionControlItemList : SourceControlItemList
    {
        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="folder">Folder</param>
        public SubversionControlItemList(SubversionControlFolder folder) : base(folder)
        {
            // Loading runs in the constructor, so creating the list contacts the server.
            Load(folder.LoadItemsRecursive);
        }

        ///<summary>
        /// Create items
        ///</summary>
        protected sealed override void Load(bool recursive)
        {
            // Requests kind, size, properties, revision, time and last author for each entry; with
            // ThrowOnError off, failures show up as a false result or through the error event.
            SvnListArgs svnListArgs = new SvnListArgs() { RetrieveEntries = SvnDirEntryItems.Kind | SvnDirEntryItems.Size | SvnDirEntryItems.HasProperties | SvnDirEntryItems.Revision | SvnDirEntryItems.Time | SvnDirEntryItems.LastAuthor, ThrowOnError = false };
            // A fresh client with the implementor's credentials, so the handler below is attached
            // only to this client.
            SvnClient svnClient = SubversionFolder.SubversionImplementor.GetNewClientWithExistingCredentials();
            svnClient.SvnError += svnClient_SvnError;
            Collection<SvnListEventArgs> svnListEventArgsCollection;
            if (!svnClient.GetList(SubversionFolder.Item, svnListArgs, out svnListEventArgsCollection))
            {
                throw new OperationException(Resources.SVNCOULDNTGETLIST, Folder.Name);
            }
            foreach (SvnListEventArgs item in svnListEventArgsCollection)
            {
                // The listing includes the folder itself, which the next check skips by comparing
                // target names.
                SvnTarget svnTarget = SvnTarget.FromUri(item.Uri);
                
                //skip parent item
                if (svnTarget.TargetName == SubversionFolder.Item.TargetName) continue;
                // Each child's snapshot comes straight from its listing entry, including its lock.
                SubversionItemInfo svnItemInfo = new SubversionItemInfo(item.Entry.Revision, item.Uri, item.RepositoryRoot, item.Entry.NodeKind, item.Lock);
                SubversionControlItem sccItem = SubversionControlItem.CreateInstance(svnTarget, svnItemInfo,
                                                                                   SubversionFolder,
                                                                                   SubversionFolder.SubversionImplementor);
                Add(sccItem);
                if (recursive && sccItem is SubversionControlFolder)
                {
                    // When recursive is set, each subfolder loads its own items right after being
                    // added.
                    sccItem.LoadItems();
                }
            }
            Sort();
        }

        private void svnClient_SvnError(object sender, SvnErrorEventArgs e)
        {
            // A connection failure surfaces as AuthenticationException.
            if (e.Exception.Message.Contains("Unable to connect to a repository at URL"))
                throw new AuthenticationException(e.Exception.Message);
        }

        ///<summary>
        /// Repository folder in which items form this list are placed
        ///</summary>
        private SubversionControlFolder SubversionFolder
        {
            get { return Folder as SubversionControlFolder; }
        }
    }
}
