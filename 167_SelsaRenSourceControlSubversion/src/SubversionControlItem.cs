/*
 * Wraps a Subversion repository entry as a source-control item. It caches a target, the info
 * returned by the server and a SubversionItemInfo snapshot, and Refresh rebuilds the first two
 * from the snapshot's URI. LoadVersionsAndLabels loads versions and labels together: versions come
 * from the item's log, and labels come from repository properties whose keys begin with the label
 * prefix. Adding a label writes such a property and then commits a copy of the local working
 * content under a tags directory. Rename, delete and label operations report failures through a
 * SourceControlResponse and end with a refresh hook. CreateInstance picks the file or folder
 * subclass from the node kind, and folder-only paths cast this to SubversionControlFolder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Classes;
using SelsaRen.SourceControl.Subversion.Internals;
using SelsaRen.SourceControl.Subversion.Properties;
using SharpSvn;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Base class to represent an item in SVN source control provider
    /// </summary>
    
    public class SubversionControlItem : SourceControlItem
    {
        #region .::Constants::.
        /// <summary>
        /// Names the directory that holds label copies, under an item's local path and repository
        /// path; DirectoryCopy skips it, so a new label copy never contains earlier ones.
        /// </summary>
        private const string TAGS_DIRECTORY = "tags";
        /// <summary>
        /// Key prefix for label properties; the rest of the key is a revision number that
        /// LoadVersionsAndLabels parses, and ClearLabels removes every property starting with it.
        /// </summary>
        private const string LABEL_PROPERTY_PREFIX = "selsaren:label:";
        #endregion
        #region .::Fields::.

        ///<summary>
        /// SVN client item
        ///</summary>
        private SvnTarget m_item;

        ///<summary>
        /// SVN client information
        ///</summary>
        private SvnInfoEventArgs m_info;

        ///<summary>
        /// SVN common item class
        ///</summary>
        private SubversionItemInfo m_itemInfo;
        #endregion

        #region .::Constructors::.
        
        ///<summary>
        /// Internal constructor
        ///</summary>
        ///<param name="item">SVN target item</param>
        ///<param name="itemInfo">SVN client item information</param>
        ///<param name="implementor">SVN source control help unit</param>
        ///<param name="parent">Parent</param>
        internal SubversionControlItem(SvnTarget item, SubversionItemInfo itemInfo, SourceControlImplementor implementor, ISourceControlFolder parent)
            : base(implementor,parent)
        {
            // Only the target and the snapshot are stored here; m_info stays null until Refresh
            // runs, so Info and the local branch of GetLocalPath depend on a refresh.
            m_item = item;
            m_itemInfo = itemInfo;
        }
        #endregion

        #region .::Methods::.

        ///<summary>
        /// Refresh information about versions, labels and children items for current folder
        ///</summary>
        ///<param name="isSmartUpdate">if 'True' - refresh this item, parent item and root item(this data needs for checkin/checkout, also 'InvalidateContains' action will be executed); if 'False' -  refresh only this item</param>
        public override void Refresh(bool isSmartUpdate)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERREFRESHCALL, RepositoryPath));
            // The target is rebuilt from the snapshot's URI, so m_itemInfo must already hold a
            // URI; the previous m_item is replaced.
            m_item = SvnTarget.FromUri(new Uri(FullRepositoryPath));
            // A new client carrying the implementor's credentials is used here rather than the
            // shared SvnClient.
            SvnClient svnClient = SubversionImplementor.GetNewClientWithExistingCredentials();
            // A failed info request throws ArgumentException before the snapshot is touched, so
            // the old revision, kind, URI and lock stay as they were.
            if (m_item == null || !svnClient.GetInfo(m_item, out m_info))
            {
                throw new ArgumentException(Resources.SVNCOULDNTREFRESHITEM, FullRepositoryPath);
            }
            // Copies the server's values into the snapshot that LoadLockInfo, GetObjectVersion and
            // FullRepositoryPath read later.
            m_itemInfo.Revision = m_info.Revision;
            m_itemInfo.NodeKind = m_info.NodeKind;
            m_itemInfo.Uri = m_info.Uri;
            m_itemInfo.RepositoryRoot = m_info.RepositoryRoot;
            m_itemInfo.Lock = m_info.Lock;
            // The base refresh runs last, after the snapshot is current, and receives the same
            // smart-update choice.
            base.Refresh(isSmartUpdate);
        }
        
        ///<summary>
        /// Clean the current item's information about labels and versions
        ///</summary>
        public override void Invalidate()
        {
            // Only base state is cleared here; the private target, info and snapshot fields are
            // left as they are.
            CleanState();
        }
        
        ///<summary>
        /// Create all item's labels list
        ///</summary>
        ///<returns>List with all item's labels</returns>
        protected override SourceControlLabelList LoadLabels()
        {
            // Versions and labels are always loaded together, so asking for either one fills both
            // cached lists in one pass over the log and the properties.
            LoadVersionsAndLabels(this, out m_versions, out m_labels);
            return m_labels;
        }
        
        ///<summary>
        /// Create all item's versions list
        ///</summary>
        ///<returns>List with all item's versions</returns>
        protected override SourceControlVersionList LoadVersions()
        {
            // The same combined load as LoadLabels, so the label list is replaced as well.
            LoadVersionsAndLabels(this, out m_versions, out m_labels);
            return m_versions;
        }
        
        ///<summary>
        /// Load current item lock status, locked by who and lock comment info
        ///</summary>
        protected override void LoadLockInfo()
        {
            // Lock data is read once; later calls return the cached values until
            // m_isLockInfoLoaded is reset.
            if (m_isLockInfoLoaded)
                return;

            // Defaults describe an unlocked item; the flag is set before the lock check, so an
            // item without a lock is cached as Free as well.
            m_lockStatus = SourceControlLockStatus.Free;
            m_lockedBy = string.Empty;
            m_lockComment = string.Empty;
            m_isLockInfoLoaded = true;
            if (m_itemInfo.Lock != null)
            {
                m_lockedBy = m_itemInfo.Lock.Owner;
                m_lockComment = m_itemInfo.Lock.Comment;
                // Owner and comment are copied whenever a lock object exists, but the status
                // becomes Locked only when the lock carries a non-empty token.
                if (!string.IsNullOrEmpty(m_itemInfo.Lock.Token))
                {
                    m_lockStatus = SourceControlLockStatus.Locked;
                }
            }
        }
        
        ///<summary>
        /// retrieves local path from svn target
        ///</summary>
        ///<returns></returns>
        protected override string GetLocalPath()
        {
            // A working-copy path from the server info takes precedence; otherwise the path is
            // derived from the repository path.
            if (m_info != null && m_info.HasLocalInfo)
                return m_info.Path;
            else
            {
                // Example: "$/trunk/a.txt" has each '/' replaced by the local delimiter and the
                // "$" removed, which leaves the delimiter first; the next step drops that leading
                // delimiter.
                string tempPath = RepositoryPath.Replace('/', PathHelper.LocalDelimiter).Replace("$", string.Empty);
                // The root path "$" becomes blank here, so nothing is dropped and only the
                // implementor's LocalPath remains to combine.
                if (!string.IsNullOrEmpty(tempPath.Trim()))
                    tempPath = tempPath.Substring(1);
                return PathHelper.Combine(SubversionImplementor.LocalPath, tempPath, PathNormalizeType.LocalDelimiter);
            }
        }
        #endregion

        #region .::ISourceControlItem implementation::.

        ///<summary>
        /// Create a label on the repository item (physical creation of an item in SVN labels area)
        ///</summary>
        ///<param name="labelName">New label name</param>
        ///<param name="version">New label version</param>
        ///<param name="comment">New label comment</param>
        ///<returns>Information about error(s) or success result</returns>
        public override ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERADDLABEL, this.RepositoryPath, version.VersionNumber, comment));

            CheckObsoleteStatus();

            SourceControlResponse output = new SourceControlResponse();

            // Any exception from the label steps becomes an error entry in the response instead of
            // reaching the caller.
            try
            {
                InternalAddLabel(labelName, version, comment);
            }
            catch (Exception ex)
            {
                output.AddError(ExceptionHelper.GetExceptionInfo(ex));
            }
            finally
            {
                // Runs on success and on failure, passing whether the response holds errors; the
                // override below also refreshes the implementor's root.
                this.RefreshAfterAddLabel(labelName, comment, !output.IsError);
            }

            return output;
        }

        
        ///<summary>
        /// Rename current item
        ///</summary>
        ///<param name="newName">New name for item</param>
        ///<param name="comment">Comment for rename</param>
        ///<returns>Information about error(s) or success result</returns>
        public override ISourceControlResponse Rename(string newName, string comment)
        {
            Logger.Trace(string.Format(Resources.SVNLOGGERRENAMECALL, this.RepositoryPath, newName, comment));

            SourceControlResponse output = new SourceControlResponse();
            base.CheckObsoleteStatus();

            // The root cannot be renamed; this check sits outside the try, so it throws instead of
            // returning an error response.
            if (SourceControlHelper.IsRoot(this)) throw new Exception(string.Format(Resources.SVNCOULDNTRENAMEROOT, RepositoryPath));
            try
            {
                string localPath = GetLocalPath();
                // This parent-based path is used only for the ValidRename check.
                string newRepositoryPath = PathHelper.Combine(ParentFolder.FullRepositoryPath, newName, PathNormalizeType.RemoteDelimiter);
                newRepositoryPath = PathHelper.Normalize(newRepositoryPath, PathNormalizeType.RemoteDelimiter);
                
                ValidRename(newName, newRepositoryPath, true);
                // The local target is a sibling of the current local path, with the same directory
                // and the new name; an empty local path keeps it empty and skips the local rename.
                string newLocalPath = string.IsNullOrEmpty(localPath)
                                          ? string.Empty
                                          : PathHelper.Normalize(
                                              PathHelper.Combine(
                                                  System.IO.Path.GetDirectoryName(localPath),
                                                  newName,
                                                  PathNormalizeType.LocalDelimiter),
                                              PathNormalizeType.LocalDelimiter);


                // Keeps the target name up to its last '/' and swaps the final segment, e.g.
                // ".../trunk/old.txt" renamed to "new.txt" gives ".../trunk/new.txt".
                string path = PathHelper.Combine(m_item.TargetName.Substring(0, m_item.TargetName.LastIndexOf('/')), newName, PathNormalizeType.RemoteDelimiter);
                // CreateParents lets the server move create missing intermediate folders, and the
                // comment becomes the commit log message.
                SvnMoveArgs svnMoveArgs = new SvnMoveArgs { CreateParents = true, LogMessage = comment };
                if (!SubversionImplementor.SvnClient.RemoteMove(m_itemInfo.Uri, new Uri(path), svnMoveArgs))
                {
                    throw new OperationException(Resources.SVNCOULDNTRENAMEROOT, m_itemInfo.Uri, path);
                }

                // The local copy is renamed only after the repository move returned true and only
                // when both local paths are known; its result is merged into the response.
                if (!string.IsNullOrEmpty(localPath) && !string.IsNullOrEmpty(newLocalPath))
                {
                    if (this is SubversionControlFile)
                    {
                        output.Join(IOHelper.RenameFile(localPath, newLocalPath, true));
                    }
                    else
                    {
                        output.Join(IOHelper.RenameDirectory(localPath, newLocalPath));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from validation, the server move or the local rename all end up here as
                // one error entry.
                output.AddError(Resources.SVNRENAMEFAILED, ExceptionHelper.GetExceptionInfo(ex));
            }
            finally
            {
                // The rename hook runs in every case with the success flag and then refreshes the
                // root.
                RefreshAfterRenameItem(newName, !output.IsError);
            }

            return output;
        }

        

        ///<summary>
        /// Get current item lock status
        ///</summary>
        ///<param name="needRefresh">If 'True' do refresh before check status</param>
        ///<returns>Current item lock status</returns>
        public override SourceControlLockStatus GetLockStatus(bool needRefresh)
        {
            CheckObsoleteStatus();

            // With needRefresh the server info and lock snapshot are reloaded first; LoadLockInfo
            // still returns cached values while its loaded flag is set.
            if (needRefresh)
            {
                Refresh(true);
            }

            LoadLockInfo();

            return m_lockStatus;
        }

        /// <summary>
        /// Collects full repository paths of locked and busy files, and recurses through Items for
        /// a folder. Status is tested as flags, so a single file can be added to both lists.
        /// </summary>
        protected override void GetLockedBusyFreeFiles(bool recursive, StringList lockedFiles, StringList busyFiles, StringList freeFiles)
        {
            if (this is SubversionControlFile)
            {
                SourceControlLockStatus status = LockStatus;
                if ((status & SourceControlLockStatus.Locked) == SourceControlLockStatus.Locked && lockedFiles != null)
                    lockedFiles.Add(FullRepositoryPath);
                if ((status & SourceControlLockStatus.Busy) == SourceControlLockStatus.Busy && busyFiles != null)
                {
                    busyFiles.Add(FullRepositoryPath);
                }
            }
            else
            {
                // Any item that is not a SubversionControlFile is treated as a
                // SubversionControlFolder here.
                foreach (SubversionControlItem item in (this as SubversionControlFolder).Items)
                {
                    item.GetLockedBusyFreeFiles(true, lockedFiles, busyFiles, freeFiles);
                }
            }
        }
        #endregion

        #region .::Overridable methods::.

        /// <summary>
        /// Appends the label, at the target's revision, to this item's list only if labels are
        /// already loaded, then repeats the same label for each child of a folder.
        /// </summary>
        protected override void RefreshLabels(string name, DateTime dateTime, string comment)
        {
            if (m_labels != null && m_item != null)
                m_labels.Add(new SubversionControlLabel(name, m_item.Revision.Revision, SubversionImplementor.LoginName, comment, dateTime));

            if (this is SubversionControlFolder)
                foreach (SubversionControlItem item in (this as SubversionControlFolder).m_items)
                    item.RefreshLabels(name, dateTime, comment);
        }
        
        ///<summary>
        /// Refresh method after adds label
        ///</summary>
        ///<param name="name">Label name</param>
        ///<param name="comment">Label comment</param>
        ///<param name="isSuccessResult"></param>
        protected override void RefreshAfterAddLabel(string name, string comment, bool isSuccessResult)
        {
            base.RefreshAfterAddLabel(name, comment, isSuccessResult);

            // After the base bookkeeping, the implementor's root is refreshed with smart update,
            // whether or not the label was added.
            Implementor.Root.Refresh(true);
        }
        
        
        ///<summary>
        /// Refresh method after rename
        ///</summary>
        ///<param name="newName">New item name</param>
        ///<param name="isSuccessResult"></param>
        protected override void RefreshAfterRenameItem(string newName, bool isSuccessResult)
        {
            base.RefreshAfterRenameItem(newName, isSuccessResult);
            
            // As with labels, a rename also refreshes the root regardless of its outcome.
            Implementor.Root.Refresh(true);
        }
        #endregion

        #region .::Internal functions::.
        
        ///<summary>
        /// Add label process in repository
        ///</summary>
        ///<param name="labelName">New label name</param>
        ///<param name="version">New label version</param>
        ///<param name="comment">New label comment</param>
        /// <summary>
        /// Removes every label property from the item in the repository
        /// </summary>
        public ISourceControlResponse ClearLabels()
        {
            var cr = new SourceControlResponse();
            try
            {
                Collection<SvnPropertyListEventArgs> propertyList;
                // Each property-list entry carries its own path, which becomes the URI that the
                // matching label property is removed from.
                if (SubversionImplementor.SvnClient.GetPropertyList(Item, out propertyList))
                    foreach (SvnPropertyListEventArgs info in propertyList)
                    {
                        foreach (SvnPropertyValue property in info.Properties)
                        {
                            if (property.Key.StartsWith(LABEL_PROPERTY_PREFIX))
                                SubversionImplementor.SvnClient.RemoteDeleteProperty(new Uri(info.Path), property.Key);
                        }
                    }
            }
            catch (Exception e)
            {
                // A failure stops the loop; any properties removed before it stay removed.
                cr.AddError(Resources.SVNDELETEFAILED, ExceptionHelper.GetExceptionInfo(e));
            }
            finally
            {
                // The cached label list is dropped whether or not the removal succeeded.
                m_labels = null;
            }
            return cr;
        }

        internal void InternalAddLabel(string labelName, ISourceControlVersion version, string comment)
        {
            // Stays 0 when the root info cannot be read, and is then sent as the base revision of
            // the property change.
            long lastChangedRevision = 0;
            SvnInfoEventArgs infoEventArgs;
            // The last change revision is read from the repository root, not from this item.
            if (SubversionImplementor.SvnClient.GetInfo(SvnTarget.FromUri(m_itemInfo.RepositoryRoot), out infoEventArgs))
                lastChangedRevision = infoEventArgs.LastChangeRevision;

            // The property key carries the version number plus 2, for example version 40 gives
            // "selsaren:label:42"; LoadVersionsAndLabels parses this number back as the label
            // revision.
            string repositoryLabelProperty = string.Format("{0}{1}", LABEL_PROPERTY_PREFIX, version.VersionNumber + 2L);
            // The value has the form "label||login", e.g. "Release1||builder";
            // LoadVersionsAndLabels splits on "||" to recover the name and the author.
            string repositoryLabelPropertyValue = string.Format("{0}||{1}", labelName, base.Implementor.LoginName);

            SvnSetPropertyArgs svnSetPropertyArgs = new SvnSetPropertyArgs { BaseRevision = lastChangedRevision , LogMessage = comment};

            try
            {
                // The property is set directly on the server URI; only SvnException is wrapped
                // here, and other exceptions go straight to AddLabel's catch.
                SubversionImplementor.SvnClient.RemoteSetProperty(this.m_itemInfo.Uri, repositoryLabelProperty, repositoryLabelPropertyValue, svnSetPropertyArgs);
            }
            catch (SvnException exc)
            {
                throw new OperationException(Resources.SVNCOULDNTADDLABEL, exc, labelName);
            }

            // The label copy lives inside the item's own working copy at <local
            // path>/tags/<label>.
            string tempLocalDirectory = PathHelper.Combine(PathNormalizeType.LocalDelimiter, this.GetLocalPath(), TAGS_DIRECTORY, labelName);

            // An existing directory with the label's name aborts with OperationException, and by
            // then the label property has already been set on the server.
            if (!Directory.Exists(tempLocalDirectory))
            {
                Directory.CreateDirectory(tempLocalDirectory);
            }
            else
            {
                throw new OperationException(Resources.SVNCOULDNTADDLABEL, labelName);
            }

            // DirectoryCopy skips .svn and tags, so the copy never descends into the new directory
            // it is writing.
            DirectoryCopy(this.GetLocalPath(), tempLocalDirectory, true);

            // Infinity depth with AddParents schedules the whole copied tree for addition,
            // together with an unversioned tags directory above it.
            SvnAddArgs svnAddArgs = new SvnAddArgs { Depth = SvnDepth.Infinity, AddParents = true };

            if (!SubversionImplementor.SvnClient.Add(tempLocalDirectory, svnAddArgs))
            {
                throw new OperationException(Resources.SVNCOULDNTADDLABEL, labelName);
            }

            SvnCommitArgs svnCommitArgs = new SvnCommitArgs { LogMessage = comment };

            // Commits from the item's local path, which holds the new label directory; a false
            // result becomes OperationException.
            if (!SubversionImplementor.SvnClient.Commit(this.GetLocalPath(), svnCommitArgs))
            {
                throw new OperationException(Resources.SVNCOULDNTADDLABEL, labelName);
            }
        }
        #endregion
        #region .::static methods::.
        
        ///<summary>
        /// Internal item create method
        ///</summary>
        ///<param name="item">SVN target item</param>
        ///<param name="itemInfo">SVN item information</param>
        ///<param name="parent">Parent</param>
        ///<param name="implementor">SVN source control help class</param>
        ///<returns>SubversionControlItem</returns>
        internal static SubversionControlItem CreateInstance(SvnTarget item, SubversionItemInfo itemInfo, SubversionControlFolder parent,
                                                             SubversionControlImplementor implementor)
        {
            // A null target yields null rather than an item, and this check comes before the
            // client check.
            if (item == null) return null;
            if (implementor.SvnClient == null) throw new ArgumentException(Resources.SVNIMPLEMENTORNOTINITIALIZED);
            // Only file and directory kinds map to classes; any other node kind throws
            // InvalidArgumentException.
            switch (itemInfo.NodeKind)
            {
                case SvnNodeKind.File:
                    return new SubversionControlFile(item, itemInfo, implementor, parent);
                case SvnNodeKind.Directory:
                    return new SubversionControlFolder(item, itemInfo, implementor, parent);
                default:
                    throw new InvalidArgumentException(Resources.SVNERRORNODEKIND, itemInfo.NodeKind);
            }
        }
        #endregion
        
        
        #region .::Properties of base one's::.

        

        ///<summary>
        /// Get source control item name
        ///</summary>
        public override string Name
        {
            get
            {
                // The root is always named "$", matching the leading "$" that GetLocalPath strips
                // from repository paths.
                if (SourceControlHelper.IsRoot(this)) return "$";
                return m_item.FileName;
            }
        }
        #endregion


        #region .::Properties::.

        #region internal

        ///<summary>
        /// Get full repository path
        ///</summary>
        internal string FullRepositoryPath
        {
            // Built from the snapshot URI, so it reflects the last Refresh or the listing entry
            // the item was created from.
            get { return m_itemInfo.Uri.ToString(); }
        }
        
        ///<summary>
        /// Get item
        ///</summary>
        internal SvnTarget Item
        {
            get
            {
                // A missing target triggers a full smart refresh, which throws if the server info
                // cannot be read.
                if (m_item == null) Refresh(true);
                return m_item;
            }
        }
        
        ///<summary>
        /// Get item information
        ///</summary>
        internal SvnInfoEventArgs Info
        {
            get
            {
                // m_info is null until the first Refresh, so the first read of Info contacts the
                // server.
                if (m_info == null) Refresh(true);
                return m_info;
            }
        }
        
        ///<summary>
        /// Get\set Common item class
        ///</summary>
        internal SubversionItemInfo ItemInfo
        {
            get { return m_itemInfo; }
            set { m_itemInfo = value; }
        }
        #endregion
        #endregion

        
        #region private

        ///<summary>
        /// Get SVN implementor
        ///</summary>
        internal SubversionControlImplementor SubversionImplementor
        {
            // Null when the implementor is not a SubversionControlImplementor; the members here
            // use it without a null check.
            get { return (Implementor as SubversionControlImplementor); }
        }

        protected object GetObjectVersion(ISourceControlVersion version)
        {
            SubversionControlVersion realWersion = version as SubversionControlVersion;
            // Returns the revision number when the version equals the snapshot's current revision,
            // and otherwise the version's date.
            if (realWersion.VersionNumber == m_itemInfo.Revision)
                return realWersion.VersionNumber;
            return realWersion.Date;
        }
        #endregion

        #region methods


        ///<summary>
        /// Delete current item from source control
        ///</summary>
        ///<param name="parentInvalidate">If 'True' - do parent folder invalidate</param>
        ///<param name="comment">Comment for delete</param>
        ///<returns>Information about error(s) or success result</returns>
        protected internal SourceControlResponse Delete(bool parentInvalidate, string comment)
        {
            SourceControlResponse output = new SourceControlResponse();

            try
            {
                SvnUpdateResult svnUpdateResult;
                // Updates the working copy, schedules the delete and commits it with the comment;
                // the boolean results of these calls are not read, so only exceptions count as
                // failures.
                SubversionImplementor.SvnClient.Update(GetLocalPath(), out svnUpdateResult);
                SubversionImplementor.SvnClient.Delete(GetLocalPath());
                SvnCommitArgs svnCommitArgs = new SvnCommitArgs { LogMessage = comment };
                SubversionImplementor.SvnClient.Commit(GetLocalPath(), svnCommitArgs);
                //remove local file\folder
                string localPath = GetLocalPath();
                // Removes whatever is left on disk at the local path, whether a single file or a
                // whole directory tree.
                if (File.Exists(localPath)) File.Delete(localPath);
                else if (Directory.Exists(localPath)) Directory.Delete(localPath, true);
            }
            catch (Exception ex)
            {
                output.AddError(Resources.SVNDELETEFILEFAILED,
                                RepositoryPath,
                                ExceptionHelper.GetExceptionInfo(ex));
            }
            finally
            {
                // The delete hook runs in every case with the parent-invalidate choice and the
                // success flag.
                RefreshAfterDeleteItem(parentInvalidate, !output.IsError);
            }

            return output;
        }
        #endregion

        /// <summary>
        /// Deletes through the working copy when the item has local info and on the server
        /// otherwise, casting the collection to strings or URIs to match.
        /// </summary>
        protected internal void Delete<T>(ICollection<T> items, string comment)
        {
            SvnDeleteArgs svnDeleteArgs = new SvnDeleteArgs { LogMessage = comment };

            if (Info.HasLocalInfo) SubversionImplementor.SvnClient.Delete(items as ICollection<string>, svnDeleteArgs);
            else SubversionImplementor.SvnClient.RemoteDelete(items as ICollection<Uri>, svnDeleteArgs);
        }

        protected SubversionControlFolder ParentFolder
        {
            // Typed view of Parent; null when there is no parent or the parent is of another type.
            get { return Parent as SubversionControlFolder; }
        }

		#region ToString functions

        ///<summary>
        /// Converts contents of SubversionControlItem class into string
        /// that human readable and optimized for debug purposes
        ///</summary>
        ///<returns>objects' content as string</returns>
        public override string ToString()
        {
            return this.ToString(0, "this");
        }

        ///<summary>
        /// Converts contents of SubversionControlItem class into string
        /// that human readable and optimized for debug purposes
        ///</summary>
        ///<param name="alignPosition">make new line align by specified position</param> // not supported by all the inherited classes
        ///<param name="paramName">name of the object that should be written instead of 'this'</param>
        ///<returns>objects' content as string</returns>
        public override string ToString(int alignPosition, string paramName)
        {
            // int.MaxValue is refused because nested lists are printed at alignPosition + 1, which
            // would overflow.
            if (alignPosition == int.MaxValue)
                throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");

            string tabs = StringHelper.GetMultiTabString(alignPosition);

            StringBuilder output = new StringBuilder();
            output.AppendFormat("{0}>>>>> Common item debug info\n", tabs);
            output.AppendFormat("\t{0}Parameter name : '{1}'\n", tabs, paramName);
            output.AppendFormat("\t{0}Name : '{1}'\n", tabs, Name);
            output.AppendFormat("\t{0}>>>>> Repository debug info\n", tabs);
            output.AppendFormat("\t\t{0}RepositoryPath : '{1}'\n", tabs, FullRepositoryPath);
            output.AppendFormat("\t\t{0}Revision : '{1}'\n", tabs, Version);
            output.AppendFormat("\t{0}<<<<< Repository debug info\n", tabs);
            // Lists are printed only if already loaded; reading the fields directly means printing
            // never starts a server load.
            if (m_versions == null)
                output.AppendFormat("\t{0}Version info is NOT loaded\n", tabs);
            else
                output.Append(m_versions.ToString(alignPosition + 1, "SubversionControlItem.versions"));
            if (m_labels == null)
                output.AppendFormat("\t{0}Label info is NOT loaded\n", tabs);
            else
                output.Append(m_labels.ToString(alignPosition + 1, "SubversionControlItem.labels"));
            output.AppendFormat("{0}<<<<< Common item debug info\n", tabs);
            return output.ToString();
        }

		#endregion


        /// <summary>
        /// Rebuilds the target from the snapshot URI, builds versions from the log and labels from
        /// label properties, and removes from versions any number equal to a label commit's
        /// revision minus LABEL_REVISION_INCREMENTOR.
        /// </summary>
        private void LoadVersionsAndLabels(SubversionControlItem item,
                                           out SourceControlVersionList versions, out SourceControlLabelList labels)
        {
            versions = new SubversionControlVersionList(item);
            labels = new SubversionControlLabelList(item);
            long lastChangedRevision = 0;
            m_item = SvnTarget.FromUri(new Uri(FullRepositoryPath));
            // The error handler is attached to the shared client on each load, so connection
            // failures surface as OperationException.
            SubversionImplementor.SvnClient.SvnError += SvnClient_SvnError;

            SvnInfoEventArgs infoEventArgs;
            // lastChangedRevision, which is 0 if the info request fails, is the end of the log
            // range searched for each label.
            if (SubversionImplementor.SvnClient.GetInfo(m_item, out infoEventArgs))
                lastChangedRevision = infoEventArgs.LastChangeRevision;

            Collection<SvnLogEventArgs> logItems;
            if (SubversionImplementor.SvnClient.GetLog(((SvnUriTarget) item.Item).Uri, out logItems))
            {
                foreach (SvnLogEventArgs logEntry in logItems)
                {
                    // Log times are converted to local time before they are stored in the
                    // versions.
                    DateTime dt = TimeZoneInfo.ConvertTime(logEntry.Time, TimeZoneInfo.Local);
                    versions.Add(new SubversionControlVersion(logEntry.Revision, logEntry.Author, logEntry.LogMessage, dt));
                }
            }

            // Reversed once after the loop, so the versions are in the opposite order to the log
            // output.
            versions.Reverse();

            Collection<SvnPropertyListEventArgs> propertyList;
            if (SubversionImplementor.SvnClient.GetPropertyList(item.Item, out propertyList))
                foreach (SvnPropertyListEventArgs info in propertyList)
                {
                    foreach (SvnPropertyValue property in info.Properties)
                    {
                        var propertyKey = property.Key;
                        if (propertyKey.StartsWith(LABEL_PROPERTY_PREFIX))
                        {
                            // "Release1||builder" splits into the name "Release1" and the author
                            // "builder"; empty parts are dropped, and an entry without a name is
                            // skipped.
                            var propertyArray = property.StringValue.Split(new []{"||"}, StringSplitOptions.RemoveEmptyEntries);
                            var labelName = propertyArray.Length > 0 ? propertyArray[0] : string.Empty;
                            if (!string.IsNullOrEmpty(labelName))
                            {
                                var author = propertyArray.Length > 1 ? propertyArray[1] : string.Empty;
                                // The key suffix is the stored revision, e.g. "selsaren:label:42"
                                // gives 42; this parse sits outside the try, so a non-numeric
                                // suffix ends the whole load with an exception.
                                var revision = long.Parse(propertyKey.Substring(LABEL_PROPERTY_PREFIX.Length));
                                var repositoryPath = info.Path;
                                string labelPath;
                                if (item is ISourceControlFile)
                                {
                                    var index = info.Path.IndexOf(m_item.FileName, StringComparison.Ordinal);
                                    repositoryPath = info.Path.Remove(index - 1, m_item.FileName.Length + 1);
                                    labelPath = PathHelper.Combine(PathNormalizeType.RemoteDelimiter, repositoryPath,
                                                                   TAGS_DIRECTORY, labelName, m_item.FileName);
                                }
                                else
                                {
                                    // A folder's label copy lives at <folder path>/tags/<label>.
                                    labelPath = PathHelper.Combine(PathNormalizeType.RemoteDelimiter, repositoryPath,
                                                                   TAGS_DIRECTORY, labelName);
                                }
                                try
                                {
                                    Collection<SvnLogEventArgs> logCollection;
                                    // The log is read on the label path from the label's revision
                                    // up to the last change revision.
                                    SvnLogArgs args = new SvnLogArgs
                                    {
                                        Start = new SvnRevision(revision),
                                        End = new SvnRevision(lastChangedRevision)
                                    };

                                    if (SubversionImplementor.SvnClient.GetLog(new SvnUriTarget(labelPath).Uri, args,
                                                                               out logCollection) && logCollection.Count > 0)
                                    {
                                        // The count is already known to be above zero, so this
                                        // always picks the last returned entry.
                                        var index = logCollection.Count > 0 ? logCollection.Count - 1 : 0;
                                        SvnLogEventArgs logItem = logCollection[index];
                                        labels.Add(new SubversionControlLabel(labelName,
                                                                              revision,
                                                                              author, logItem.LogMessage,
                                                                              logItem.Time));
                                        // Any version whose number equals that commit's revision
                                        // minus LABEL_REVISION_INCREMENTOR is removed from the
                                        // version list.
                                        versions.RemoveAll(version =>
                                                               {
                                                                   if (version.VersionNumber ==
                                                                       logItem.Revision - SourceControlLabelLoader.LABEL_REVISION_INCREMENTOR)
                                                                   {
                                                                       return true;
                                                                   }
                                                                   return false;
                                                               });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed lookup for one label is logged and skipped, and the
                                    // remaining labels still load.
                                    Logger.Exception(ex);
                                }
                            }
                        }
                    }
                }
        }

        private void SvnClient_SvnError(object sender, SvnErrorEventArgs e)
        {
            // Only the connection-failure message becomes an exception, thrown from inside the
            // client's error event.
            if (e.Exception.Message.Contains("Unable to connect to a repository at URL"))
                throw new OperationException(e.Exception.Message);
        }

        /// <summary>
        /// Copies files and, when asked, subdirectories recursively; CopyTo without overwrite
        /// throws if a destination file already exists.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // Get the subdirectories for the specified directory.
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            // A missing source throws DirectoryNotFoundException before anything is created.
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: "
                    + sourceDirName);
            }

            // Subdirectories are listed before the destination is created, so a destination inside
            // the source is not in this list.
            DirectoryInfo[] dirs = dir.GetDirectories();
            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, false);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    // Working-copy metadata and label directories are never copied.
                    if (subdir.Name.Equals(".svn") || subdir.Name.Equals(TAGS_DIRECTORY))
                        continue;

                    string temppath = Path.Combine(destDirName, subdir.Name);
                    DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                }
            }
        }
    }
}
