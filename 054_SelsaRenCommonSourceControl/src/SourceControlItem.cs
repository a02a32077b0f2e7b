using System;
using System.IO;
using NotImplementedException = System.NotImplementedException;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Classes;
using System.Globalization;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Properties;
using SelsaRen.Common.SourceControl.Exceptions;
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.PathAnalyze;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.Interfaces.Exceptions;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// Represents base class for source control item
    /// </summary>
    public abstract class SourceControlItem : ISourceControlItem, ISourceControlObjectState
    {
        #region Fields

        /// <summary>
        /// Name of the internal labels folder
        /// </summary>
        private const string LabelsFolderName = "LABELS-6C7AC622-31C1-4ddb-AD9A-5DD0D33F643E";
        /// <summary>
        /// Collection versions of item
        /// </summary>
        protected SourceControlVersionList m_versions;
        /// <summary>
        /// Collection labels of item
        /// </summary>
        protected SourceControlLabelList m_labels;
        /// <summary>
        /// Represents if item is refreshed in version list after any update
        /// </summary>
        private bool m_isRefreshed = true;
        /// <summary>
        /// Parent folder of item
        /// </summary>
        private ISourceControlFolder m_parent;
        /// <summary>
        /// Represents implementor for interaction with source control
        /// </summary>
        private SourceControlImplementor m_implementor;
        /// <summary>
        /// Represents obsoleted repository path of item
        /// </summary>
        private string m_obsoletedRepositoryPath = "not initialized obsoleted RepositoryPath";
        /// <summary>
        /// Represents if item is obsoleted
        /// </summary>
        private bool m_isObsoleted;
        /// <summary>
        /// Represents user, who has a set lock on the item
        /// </summary>
        protected string m_lockedBy = string.Empty;
        /// <summary>
        /// Represents comment, for the set lock on the item
        /// </summary>
        protected string m_lockComment = string.Empty;
        /// <summary>
        /// Represents if info about locks is loaded
        /// </summary>
        protected bool m_isLockInfoLoaded;
        /// <summary>
        /// Represents result of the item analyzing for the lock status
        /// </summary>
        protected SourceControlLockStatus m_lockStatus;
        /// <summary>
        /// Represents items in this item
        /// </summary>
        protected SourceControlItemList m_items;
        /// <summary>
        /// Represents if should need loading of items recursive
        /// </summary>
        protected bool m_isLoadItemsRecursive;
        /// <summary>
        /// Represents that item is loaded
        /// </summary>
        private bool m_isItemLoaded;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Create loaded item with implementor and parent folder
        /// </summary>
        /// <param name="implementor">Implementor for interaction with source control</param>
        /// <param name="parent">Parent folder</param>
        protected SourceControlItem(SourceControlImplementor implementor, ISourceControlFolder parent)
        {
            m_implementor = implementor;
            m_parent = parent;
            m_isItemLoaded = true;
        }

        /// <summary>
        /// Create item with name and url, implementor and parent folder
        /// </summary>
        /// <param name="itemName">Item name</param>
        /// <param name="itemUrl">Item url</param>
        /// <param name="implementor">Implementor for interaction with source control</param>
        /// <param name="parent">Parent folder</param>
        protected SourceControlItem(string itemName, string itemUrl,
            SourceControlImplementor implementor, ISourceControlFolder parent)
        {
            m_itemName = itemName;
            m_itemUrl = itemUrl;
            m_implementor = implementor;
            m_parent = parent;
        }

        #endregion Constructors

        #region Methods

        #region Sourcecontrol_Lib.DLL methods

        #region Add events

        /// <summary>
        /// Add label to the item
        /// </summary>
        /// <param name="labelName">Label name</param>
        /// <param name="version">Version of label</param>
        /// <param name="comment">Label comment</param>
        /// <returns>Add label response</returns>
        public abstract ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment);

        #endregion

        #region Modify events

        /// <summary>
        /// Rename item
        /// </summary>
        /// <param name="newName">New name of the item</param>
        /// <param name="comment">Rename comment</param>
        /// <returns>Status o response</returns>
        public abstract ISourceControlResponse Rename(string newName, string comment);

        #endregion

        #region For internal use in Sourcecontrol_Lib.DLL

        /// <summary>
        /// Check status of the locking files
        /// This method doesn't make any requests for updating specified item info, 
        /// that doesn't relate directly to the lock status
        /// (but it may make the request for receiving lock info under the file mode)
        /// </summary>
        /// <param name="needRefresh">Need to refresh files list for computing current lock status</param>
        /// <returns>Lock status</returns>
        public abstract SourceControlLockStatus GetLockStatus(bool needRefresh);

        /// <summary>
        /// Retrieve item name
        /// </summary>
        public abstract string Name { get; }

        #endregion

        #region For internal inherits in Sourcecontrol_Lib.DLL

        /// <summary>
        /// Load item labels from source control
        /// </summary>
        /// <returns>List value of labels for item</returns>
        protected abstract SourceControlLabelList LoadLabels();

        /// <summary>
        /// Load item version from source control
        /// </summary>
        /// <returns>List value of versions for item</returns>
        protected abstract SourceControlVersionList LoadVersions();

        /// <summary>
        /// Load values of lock from source control
        /// </summary>
        protected abstract void LoadLockInfo();

        /// <summary>
        /// Retrieve local path 
        /// </summary>
        /// <returns>Local path</returns>
        protected abstract string GetLocalPath();

        /// <summary>
        /// Refresh label list
        /// </summary>
        /// <param name="name">Label name</param>
        /// <param name="dateTime">Label date time</param>
        /// <param name="comment">Label comment</param>
        protected abstract void RefreshLabels(string name, DateTime dateTime, string comment);

        #endregion
        #endregion

        #region Source_Control.DLL methods

        /// <summary>
        /// Return item as string in formed view
        /// </summary>
        /// <param name="alignPosition">Align position</param>
        /// <param name="paramName">Param name</param>
        /// <returns>String value of item</returns>
        public abstract string ToString(int alignPosition, string paramName);

        #endregion

        #region Source control item inherit from objects

        /// <summary>
        /// Invalidate info of specified item (clean the info of version, labels, locks and filess)
        /// to be actual for latest operation
        /// </summary>
        public virtual void Invalidate()
        {
            throw new NotImplementedException("Required using of CleanState() method in overridden methods");
        }

        /// <summary>
        /// Refresh info of specified item (loaded on the moment of method calls) 
        /// to be actual for latest operation
        /// </summary>
        /// <param name="isSmartUpdate">Represent Invalidate if false, else Invalidate final objects and refresh intermediate objects</param>
        public virtual void Refresh(bool isSmartUpdate)
        {
            // An obsolete item throws here before any state is changed.
            CheckObsoleteStatus();
            if (isSmartUpdate)
            {
                // Smart update clears only the cached versions, labels and lock info. A full
                // update calls Invalidate, which subclasses must override.
                CleanState();
            }
            else
            {
                Invalidate();
            }
            m_isRefreshed = true;
            m_isItemLoaded = true;
        }

        #endregion

        #region Source control item inherit from access

        /// <summary>
        /// Get status of a file lock: 
        /// - LockedByMe: file is locked by the current user
        /// - LockedBySomeone: file is locked by someone else
        /// - NoLock: file has no lock
        /// - LockingUnsupported: requested file status from not COS server
        /// - CantGetStatus: can't get status by unknown reason
        /// </summary>
        /// <returns>Lock status</returns>
        public SourceControlLockStatus GetLockStatus()
        {
            var lockingFilesElement = string.Format(
                CultureInfo.InvariantCulture, "RepositoryPath '{0}'", RepositoryPath);
            Logger.Trace(string.Format(
                CultureInfo.InvariantCulture, Resources.METHODIN, "SourceControlLockStatus GetLockStatus()"));
            Logger.Trace(lockingFilesElement);
            try
            {
                CheckObsoleteStatus();
                var returnResult = GetLockStatus(true);
                Logger.Trace("Status '{0}'", returnResult);
                return returnResult;
            }
            catch (ActivationException)
            {
                throw;
            }
            catch (SourceControlException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new OperationException(ex.Message, ex);
            }
            finally
            {
                Logger.Trace(lockingFilesElement);
                Logger.Trace(string.Format(
                    CultureInfo.InvariantCulture, Resources.METHODOUT, "SourceControlLockStatus GetLockStatus()"));
            }
        }

        /// <summary>
        /// Retrieve the parent of source control item
        /// </summary>
        public ISourceControlFolder Parent
        {
            get
            {
                CheckObsoleteStatus();
                return m_parent;
            }
        }

        /// <summary>
        /// Repository path of source control item
        /// </summary>
        public string RepositoryPath
        {
            get
            {
                // An obsolete item has no parent, so it returns the path saved in Obsolete instead
                // of walking the parent chain.
                if (m_isObsoleted)
                {
                    return m_obsoletedRepositoryPath;
                }

                // The root's path is "$", and every other path is built on top of it.
                if (SourceControlHelper.IsRoot(this))
                {
                    return "$";
                }

                // The path is built recursively through the parents, so each call walks up to the
                // root.
                return PathHelper.Combine(m_parent.RepositoryPath, Name, Helpers.Types.PathNormalizeType.RemoteDelimiter);
            }
        }

        /// <summary>
        /// Retrieve the version of source control item
        /// </summary>
        public virtual ISourceControlVersion Version
        {
            get
            {
                CheckObsoleteStatus();
                if (Versions.Count > 0)
                {
                    // The current version is the last entry in the version list, so the list is
                    // expected in ascending order.
                    return Versions[Versions.Count - 1];
                }
                throw new VersionException(Resources.UNABLELOAD, RepositoryPath);
            }
        }

        /// <summary>
        /// Retrieve the version list of source control file
        /// </summary>
        public ISourceControlVersionList Versions
        {
            get
            {
                CheckObsoleteStatus();
                // The list is loaded lazily and cached. Setting m_versions to null, as the Clear
                // methods do, makes the next access load it again.
                if (m_versions == null)
                {
                    m_versions = LoadVersions();
                }
                return m_versions;
            }
        }

        /// <summary>
        /// Retrieve the labels list of source control item
        /// </summary>
        public ISourceControlLabelList Labels
        {
            get
            {
                CheckObsoleteStatus();
                CheckLabelsSupport();
                // A null result from LoadLabels is not cached, so every access tries to load the
                // labels again.
                if (m_labels == null)
                {
                    m_labels = LoadLabels();
                    if (m_labels != null)
                    {
                        m_labels.Sort();
                    }
                }
                return m_labels;
            }
        }

        /// <summary>
        /// Retrieve value of lock status
        /// </summary>
        public bool IsLocked
        {
            get
            {
                CheckObsoleteStatus();
                // The status is treated as flags. LockedByMe can be set together with
                // LockedBySomeone, so IsLocked and IsBusy can both be true.
                var isLocked = (GetLockStatus() & SourceControlLockStatus.LockedByMe) ==
                    SourceControlLockStatus.LockedByMe;
                Logger.Trace(string.Format(CultureInfo.InvariantCulture, Resources.LOGGERISLOCKED, RepositoryPath, isLocked));
                return isLocked;
            }
        }

        /// <summary>
        /// Retrieve value of busy status
        /// </summary>
        public bool IsBusy
        {
            get
            {
                CheckObsoleteStatus();
                var isBusy = (GetLockStatus() & SourceControlLockStatus.LockedBySomeone) ==
                    SourceControlLockStatus.LockedBySomeone;
                Logger.Trace(string.Format(CultureInfo.InvariantCulture, Resources.LOGGERISBUSY, RepositoryPath, isBusy));
                return isBusy;
            }
        }

        /// <summary>
        /// Retrieve value of obsolete mark
        /// </summary>
        public bool IsObsoleted
        {
            get
            {
                return m_isObsoleted;
            }
        }

        /// <summary>
        /// Retrieve list of user, who has a set lock on the item
        /// </summary>
        public string LockedBy
        {
            get
            {
                CheckObsoleteStatus();
                LoadLockInfo();
                return m_lockedBy;
            }
        }

        /// <summary>
        /// Retrieve computed lock status for item
        /// </summary>
        public SourceControlLockStatus LockStatus
        {
            get
            {
                CheckObsoleteStatus();
                return GetLockStatus();
            }
        }

        /// <summary>
        /// Obsolete this item and related descendants
        /// </summary>
        public void Obsolete()
        {
            // Invalidate runs first, while the item is not yet obsolete. The repository path is
            // saved before the parent is cleared, because RepositoryPath is built from the parent
            // chain.
            Invalidate();
            m_obsoletedRepositoryPath = RepositoryPath;
            // From here on, most members throw through CheckObsoleteStatus, and RepositoryPath
            // returns the saved path. The base Invalidate throws NotImplementedException, so
            // subclasses must override it.
            m_isObsoleted = true;
            m_parent = null;
        }

        #endregion

        #region Source control item inherit for internal use in SelsaRen.Clr2005.Svn.DLL

        /// <summary>
        /// Load items in this item
        /// </summary>
        public void LoadItems()
        {
            if (m_items == null)
            {
                m_items = LoadItems(m_isLoadItemsRecursive);
                Logger.Trace("Loaded items '{0}'", m_items.Count);
            }
        }

        /// <summary>
        /// Retrieve loaded items in this item
        /// </summary>
        /// <returns>If items are loaded, returns loaded items, else returns null</returns>
        public SourceControlItemList GetItems()
        {
            return m_items;
        }

        /// <summary>
        /// Set value of items in this item
        /// </summary>
        /// <param name="itemList">Items for setting</param>
        public void SetItems(SourceControlItemList itemList)
        {
            m_items = itemList;
        }

        /// <summary>
        /// Respond, if the item already refreshed in version list
        /// </summary>
        public bool IsRefreshed
        {
            get
            {
                return m_isRefreshed;
            }
            set
            {
                m_isRefreshed = value;
            }
        }

        /// <summary>
        /// ImplementorItem which do command
        /// </summary>
        public SourceControlImplementor Implementor
        {
            get
            {
                return m_implementor;
            }
            set
            {
                m_implementor = value;
            }
        }

        #endregion

        #region Source control item inherit for internal inherits in SelsaRen.Clr2005.Svn.DLL

        /// <summary>
        /// Helper for AddFile for update addedFileItem if it is possible and for having LockInfo for this file
        /// </summary>
        /// <param name="localPath">Local path</param>
        /// <param name="comment">Comment</param>
        /// <param name="addedFile">Added file item, null if it is not found</param>
        /// <returns>Result of AddFileFolder</returns>
        protected ISourceControlResponse AddFile(string localPath, string comment,
            out ISourceControlFile addedFile)
        {
            var resultElement = string.Format(
                CultureInfo.InvariantCulture, "RepositoryPath '{0}', LocalPath '{1}', Comment '{2}'",
                RepositoryPath, localPath, comment);
            Logger.Trace(Resources.METHODIN,
                "ISourceControlResponse AddFile(string localPath, string comment, out ISourceControlFile addedFile) [SourceControlItem]");
            Logger.Trace(resultElement);
            try
            {
                CheckObsoleteStatus();
                addedFile = null;
                var folder = (ISourceControlFolder)this;
                var response = folder.AddFile(localPath, comment);
                if (!response.IsError)
                {
                    var fileInfo = new FileInfo(localPath);
                    foreach (ISourceControlItem item in folder.Items)
                    {
                        if (StringHelper.CompareIgnoreCase(fileInfo.Name, item.Name))
                        {
                            addedFile = item as ISourceControlFile;
                            break;
                        }
                    }
                }
                if (addedFile != null)
                {
                    Logger.Trace("Added file '{0}'", addedFile.RepositoryPath);
                }
                else
                {
                    Logger.Trace("Added file not found");
                }
                Logger.Trace("Response '{0}'", response);
                return response;
            }
            finally
            {
                Logger.Trace(resultElement);
                Logger.Trace(Resources.METHODOUT,
                   "ISourceControlResponse AddFile(string localPath, string comment, out ISourceControlFile addedFile) [SourceControlItem]");
            }
        }

        /// <summary>
        /// Invalidate versions and labels info of this item after checkout or update
        /// </summary>
        /// <param name="isDeleteAction">Delete action cause checkout or not</param>
        protected virtual void InvalidateOnRepositoryChanging(bool isDeleteAction)
        {
            // A delete action only invalidates. Other actions also refresh this item. Both then
            // clear versions and labels for every ancestor, because those ancestors' cached values
            // are also out of date.
            if (isDeleteAction)
            {
                Invalidate();
            }
            else
            {
                Refresh(false);
            }
            ClearVersionsUpToRoot();
            ClearLabelsUpToRoot();
        }

        /// <summary>
        /// Invalidate versions info of this item up to root to change status of files after operation
        /// </summary>
        protected virtual void ClearVersionsUpToRoot()
        {
            // Each ancestor is reached through a cast to SourceControlItem. A parent of any other
            // type throws InvalidCastException.
            m_versions = null;
            if (!SourceControlHelper.IsRoot(this))
            {
                ((SourceControlItem)m_parent).ClearVersionsUpToRoot();
            }
        }

        /// <summary>
        /// Refresh locks of this item after checkouting/checkining
        /// </summary>
        protected virtual void ClearLocksUpToRoot()
        {
            // Lock info is reset here and up to the root, so each item reloads its own lock info
            // on the next access.
            m_isLockInfoLoaded = false;
            m_lockStatus = SourceControlLockStatus.Empty;
            m_lockComment = string.Empty;
            m_lockedBy = string.Empty;
            if (!SourceControlHelper.IsRoot(this))
            {
                ((SourceControlItem)m_parent).ClearLocksUpToRoot();
            }
        }

        /// <summary>
        /// Invalidate labels info of this item up to root to change status of files after operation
        /// </summary>
        protected virtual void ClearLabelsUpToRoot()
        {
            m_labels = null;
            if (!SourceControlHelper.IsRoot(this))
            {
                ((SourceControlItem)m_parent).ClearLabelsUpToRoot();
            }
        }

        /// <summary>
        /// Checks that item is not obsoleted, throws exception otherwise
        /// </summary>
        protected void CheckObsoleteStatus()
        {
            if (m_isObsoleted)
            {
                throw new OperationException(Resources.ITEMOBSOLETED,
                    RepositoryPath);
            }
        }

        /// <summary>
        /// Checks that labels are supported by implementor, throws exception otherwise
        /// </summary>
        protected void CheckLabelsSupport()
        {
            if (!m_implementor.IsLabelsSupported)
            {
                throw new OperationException(Resources.LABELSISNOTSUPPORTED);
            }
        }

        #region Synchronization

        /// <summary>
        /// Compare old item with new item in list and update necessary information
        /// </summary>
        /// <param name="localItems">List of local items</param>
        /// <param name="serverItems">List of server items</param>
        protected void SyncronizeItems(
            ISourceControlItemList localItems, ISourceControlItemList serverItems)
        {
            if (localItems == null)
            {
                throw new ArgumentNullException("localItems");
            }
            if (serverItems == null)
            {
                throw new ArgumentNullException("serverItems");
            }
            // Every local item is marked not refreshed first. UpdateState sets the flag again only
            // for items matched on the server, so items left unmarked afterwards no longer exist
            // on the server.
            foreach (ISourceControlItem item in localItems)
            {
                ((SourceControlItem)item).IsRefreshed = false;
            }
            var newItemList = new List<ISourceControlItem>();
            foreach (SourceControlItem item in serverItems)
            {
                var localItem = localItems.Find(item) as SourceControlItem;
                // A match whose kind changed between file and folder is treated as a new item. The
                // stale local entry stays unrefreshed and is removed below.
                if (localItem == null ||
                    (localItem is ISourceControlFile && item is ISourceControlFolder) ||
                    (localItem is ISourceControlFolder && item is ISourceControlFile))
                {
                    newItemList.Add(item);
                }
                else
                {
                    // Only lock fields are copied from the server item. The local object keeps its
                    // identity, so references held elsewhere stay valid.
                    localItem.UpdateState(item);
                    var folder = localItem as ISourceControlFolder;
                    if (folder != null)
                    {
                        // Matched folders are synchronized recursively, so obsolete items are
                        // detected at every depth.
                        SyncronizeItems(folder.Items, ((ISourceControlFolder)item).Items);
                    }
                }
            }
            // Removal goes backwards so that RemoveAt does not shift the indexes of items not yet
            // checked.
            for (var itemIndex = localItems.Count - 1; itemIndex >= 0; itemIndex--)
            {
                var localItem = localItems[itemIndex] as SourceControlItem;
                if (localItem != null && !localItem.IsRefreshed)
                {
                    localItem.Obsolete();
                    localItems.RemoveAt(itemIndex);
                }
            }
            // New server items are added only after stale ones are removed, so the backward
            // removal loop never sees them. The list is sorted again only when something was
            // added.
            if (newItemList.Count > 0)
            {
                foreach (ISourceControlItem item in newItemList)
                {
                    localItems.Add(item);
                }
                localItems.Sort();
            }
        }

        #endregion Synchronization

        #region Helpers

        /// <summary>
        /// Load sub items
        /// </summary>
        /// <param name="recursive">Recursive load sub items</param>
        /// <returns>List of loaded items</returns>
        protected SourceControlItemList LoadItems(bool recursive)
        {
            var resultElement = string.Format(
                CultureInfo.InvariantCulture, "RepositoryPath '{0}' Recursive '{1}'",
                RepositoryPath, recursive);
            Logger.Trace(Resources.METHODIN,
                "ISourceControlItemList LoadItems(bool recursive) [SourceControlItem]");
            Logger.Trace(resultElement);
            var timeBegin = DateTime.Now;
            try
            {
                CheckObsoleteStatus();
                // The recursive flag is changed only while GetListInstance runs, and the previous
                // value is put back afterwards. If GetListInstance throws, the temporary value
                // stays set.
                var isLoadItemsRecursive = m_isLoadItemsRecursive;
                m_isLoadItemsRecursive = recursive;
                var list = GetListInstance();
                m_isLoadItemsRecursive = isLoadItemsRecursive;
                Logger.Trace("Count of loaded items = '{0}'", list.Count);
                return list;
            }
            finally
            {
                var timeEnd = DateTime.Now;
                Logger.Trace("Method duration is {0}", timeEnd - timeBegin);
                Logger.Trace(resultElement);
                Logger.Trace(Resources.METHODOUT,
                    "ISourceControlItemList LoadItems(bool recursive) [SourceControlItem]");
            }
        }

        /// <summary>
        /// Retrieve instance of the item with loaded descendants
        /// </summary>
        /// <returns>Loaded item</returns>
        protected virtual SourceControlItemList GetListInstance()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Clean cached values of lock status
        /// </summary>
        protected virtual void CleanState()
        {
            // Clearing state on an obsolete item throws. This is what stops Refresh(true) on an
            // obsolete item.
            CheckObsoleteStatus();
            // Invalidate versions and labels because them state isn't available
            m_versions = null;
            m_labels = null;
            m_isLockInfoLoaded = false;
            m_lockStatus = SourceControlLockStatus.Empty;
            m_lockComment = string.Empty;
            m_lockedBy = string.Empty;
        }

        /// <summary>
        /// Update state of current item with received state
        /// </summary>
        /// <param name="inItem">Source paratemer for updating state</param>
        protected virtual void UpdateState(SourceControlItem inItem)
        {
            // Update lock state
            m_isLockInfoLoaded = inItem.m_isLockInfoLoaded;
            // m_lockStatus is not copied, so the computed status stays as it was until it is
            // recalculated.
            m_lockComment = inItem.m_lockComment;
            m_lockedBy = inItem.m_lockedBy;

            m_isRefreshed = true;
        }

        /// <summary>
        /// Represents that item is loaded
        /// </summary>
        protected bool IsItemLoaded
        {
            get
            {
                return m_isItemLoaded;
            }
            set
            {
                m_isItemLoaded = value;
            }
        }
        /// <summary>
        /// Item item name
        /// </summary>
        private string m_itemName;
        /// <summary>
        /// Item item name
        /// </summary>
        protected string ItemName
        {
            get
            {
                return m_itemName;
            }
            set
            {
                m_itemName = value;
            }
        }
        /// <summary>
        /// Item item url
        /// </summary>
        private string m_itemUrl;
        /// <summary>
        /// Item item url
        /// </summary>
        protected string ItemUrl
        {
            get
            {
                return m_itemUrl;
            }
            set
            {
                m_itemUrl = value;
            }
        }
        /// <summary>
        /// Item item version
        /// </summary>
        private int m_itemVersion = -1;
        /// <summary>
        /// Item item version
        /// </summary>
        protected int ItemVersion
        {
            get
            {
                return m_itemVersion;
            }
            set
            {
                m_itemVersion = value;
            }
        }

        #endregion Helpers

        #region Valid methods

        /// <summary>
        /// Check all parameters for "checkout folder" method and return string value of busy files
        /// </summary>
        /// <param name="recursive">Recursively checking of descendants</param>
        /// <param name="setLock">Recursive set exclusive right</param>
        /// <param name="lockedFiles">Result is found already locked files, null if this folder isn't recursive
        ///     (return string doesn't contain the file name, string is empty if list is empty)</param>
        /// <returns>string value of busy files/locked files</returns>
        protected StringList ValidCheckOutFolder(bool recursive, bool setLock, StringList lockedFiles)
        {
            CheckActivation();
            CheckObsoleteStatus();
            // The internal labels folder is compared by name, ignoring case, and is rejected for
            // every folder operation.
            if (StringHelper.CompareIgnoreCase(this.Name, LabelsFolderName))
            {
                throw new OperationException(
                    Resources.COULDNTCHECKOUTFOLDER,
                    LabelsFolderName);
            }
            if (PathHelper.IsPathEmpty(this.GetLocalPath()))
            {
                throw new FileSystemException(Resources.SETLPPROPERTY,
                    this.RepositoryPath);
            }
            var checkedOutFiles = new StringList();
            // The caller's list is cleared and then filled in place. A null list means locked
            // files are not collected.
            if (lockedFiles != null)
            {
                lockedFiles.Clear();
            }
            // Busy files are looked for only when a lock is requested. A checkout without a lock
            // ignores locks held by others.
            if (setLock)
            {
                var busyFiles = new StringList();
                GetLockedBusyFreeFiles(recursive, lockedFiles, busyFiles, checkedOutFiles);

                // If busy files count isn't equal 0 then throw exception
                if (busyFiles.Count > 0)
                {
                    var busyFilesStr = new StringBuilder();
                    foreach (var file in busyFiles)
                    {
                        busyFilesStr.Append("\n");
                        busyFilesStr.Append(file);
                    }
                    throw new OperationException(Resources.NOTUSECANTCHECKOUT, this.RepositoryPath, busyFilesStr.ToString(), busyFiles.Count);
                }
            }
            return checkedOutFiles;
        }

        /// <summary>
        /// Check all parameters for "check out file" method
        /// </summary>
        /// <param name="setLock">Set lock or not</param>
        /// <param name="overwrite">Overwrite old file</param>
        protected SourceControlResponse ValidCheckOutFile(ref bool setLock, bool overwrite)
        {
            var resultElement = string.Format(
                "RepositoryPath '{0}', SetLock '{1}', Overwrite {2}",
                RepositoryPath, setLock, overwrite);
            Logger.Trace(string.Format(CultureInfo.InvariantCulture, Resources.METHODIN,
                "SourceControlResponse ValidCheckOutFile(ref bool setLock, bool overwrite)"));
            Logger.Trace(resultElement);
            try
            {
                CheckActivation();
                CheckObsoleteStatus();
                if (PathHelper.IsPathEmpty(this.GetLocalPath()))
                {
                    throw new FileSystemException(Resources.SETLPPROPERTY,
                        RepositoryPath);
                }
                var returnResult = new SourceControlResponse();
                // The lock status is read before the checks. A file locked by someone else fails.
                // A file already locked by the current user goes on without a new lock, and a
                // warning is added.
                var lockStatus = GetLockStatus();
                if (setLock)
                {
                    // If file is denied and already locked by me, use setLock = false
                    if (LockStatusHelper.IsBusy(lockStatus))
                    {
                        throw new OperationException(Resources.FILEALREADYBUSY, RepositoryPath, this.LockedBy);
                    }
                    else if (LockStatusHelper.IsLocked(lockStatus))
                    {
                        setLock = false;
                        returnResult.AddWarning(Resources.FILEALREADYLOCKED, RepositoryPath);
                    }
                }
                var localPath = this.GetLocalPath();
                // An existing local file or folder blocks the checkout unless overwrite is set.
                if (!overwrite && IOHelper.IsExistFileSystemObject(localPath))
                {
                    throw new FileSystemException(
                        Resources.COULDNTCHECKOUTFILEALREADYEXIST,
                        this.RepositoryPath, localPath);
                }
                SelsaRen.Common.Logging.Logger.Trace("Response '{0}'", returnResult);
                return returnResult;
            }
            finally
            {
                SelsaRen.Common.Logging.Logger.Trace(resultElement);
                SelsaRen.Common.Logging.Logger.Trace(
                    string.Format(CultureInfo.InvariantCulture, SelsaRen.Common.SourceControl.Properties.Resources.METHODOUT,
                    "SourceControlResponse ValidCheckOutFile(ref bool setLock, bool overwrite)"));
            }
        }

        /// <summary>
        /// Check all parameters for "get folder" method
        /// </summary>
        protected void ValidGetFolder()
        {
            CheckActivation();
            CheckObsoleteStatus();
            if (StringHelper.CompareIgnoreCase(this.Name, LabelsFolderName))
            {
                throw new OperationException(
                    Resources.COULDNTGETFOLDER,
                    LabelsFolderName);
            }
            if (PathHelper.IsPathEmpty(this.GetLocalPath()))
            {
                throw new FileSystemException(Resources.SETLPPROPERTYTOGET,
                    this.RepositoryPath);
            }
            // A missing local folder is created, so a get into a new location works.
            if (!Directory.Exists(this.GetLocalPath()))
            {
                Logger.Trace(string.Format(Resources.LOGGERLPISCREATING, this.GetLocalPath(), this.RepositoryPath));
                IOHelper.CreateDirectory(this.GetLocalPath());
            }
        }

        /// <summary>
        /// Check all parameters for "get files" method
        /// </summary>
        protected void ValidGetFile()
        {
            try {
                CheckActivation();
                CheckObsoleteStatus();
                if (PathHelper.IsPathEmpty(this.GetLocalPath()))
                {
                    throw new FileSystemException(Resources.SETLPPROPERTYTOGET,
                        this.RepositoryPath);
                }
            }
            catch (ActivationException)
            {
                throw;
            }
            catch (SourceControlException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new OperationException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Check all parameters for "undo check out folder" method
        /// </summary>
        /// <param name="recursive">Operation is recursive</param>
        /// <param name="lockedFiles">Locked files</param>
        protected void ValidUndoCheckOutFolder(
            bool recursive, StringList lockedFiles)
        {
            var undoCheckOutFilesList = new StringList();
            var allFilesStr = string.Empty;
            try
            {
                CheckActivation();
                CheckObsoleteStatus();
                if (StringHelper.CompareIgnoreCase(this.Name, LabelsFolderName))
                {
                    throw new OperationException(
                        Resources.COULDNTUNDOFOLDER,
                        LabelsFolderName);
                }
                // When lockedFiles is null, no files are collected, the list stays empty, and the
                // method returns without error.
                if (lockedFiles != null)
                {
                    lockedFiles.Clear();
                    GetLockedBusyFreeFiles(
                        recursive, lockedFiles, undoCheckOutFilesList, null);
                }
                // An empty list means every file can be released, so validation passes. Any files
                // listed make the method throw UNDOCOULDNTRELEASE after the try block.
                if (undoCheckOutFilesList.Count == 0)
                {
                    return;
                }
                foreach (string file in undoCheckOutFilesList)
                {
                    allFilesStr += "\n" + file;
                }
            }
            catch (ActivationException)
            {
                throw;
            }
            catch (SourceControlException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new OperationException(ex.Message, ex);
            }
            // This throw is outside the try, so its OperationException is not wrapped a second
            // time.
            throw new OperationException(Resources.UNDOCOULDNTRELEASE,
                this.RepositoryPath, undoCheckOutFilesList.Count, allFilesStr);
        }

        /// <summary>
        /// Check all parameters for "undo check out file" method
        /// </summary>
        /// <returns>Lock status</returns>
        protected SourceControlLockStatus ValidUndoCheckOutFile()
        {
            CheckActivation();
            CheckObsoleteStatus();
           return GetLockStatus();
        }

        /// <summary>
        /// Check all parameters for "check in folder" method
        /// </summary>
        /// <param name="recursive">Recursive</param>
        /// <param name="checkLocalPath">Check that local path is set and exists</param>
        /// <param name="isGetLockedFiles">Collect locked and free files</param>
        /// <returns>Locked files</returns>
        protected StringList ValidCheckInFolder(bool recursive, bool checkLocalPath, bool isGetLockedFiles)
        {
            CheckActivation();
            CheckObsoleteStatus();
            if (StringHelper.CompareIgnoreCase(this.Name, LabelsFolderName))
            {
                throw new OperationException(
                    Resources.COULDNTCHECKINFOLDER,
                    LabelsFolderName);
            }
            if (checkLocalPath)
            {
                if (PathHelper.IsPathEmpty(this.GetLocalPath()) || !Directory.Exists(this.GetLocalPath()))
                {
                    throw new FileSystemException(
                        Resources.SETCORRECTLP, this.RepositoryPath);
                }
            }
            var lockedFiles = new StringList();
            var freeFiles = new StringList();
            if (isGetLockedFiles)
            {
                GetLockedBusyFreeFiles(recursive, lockedFiles, freeFiles, null);
            }
            // Files that are not locked block a folder check-in. With isGetLockedFiles false,
            // nothing is collected and this check always passes.
            if (freeFiles.Count > 0)
            {
                var freeFilesStr = string.Empty;
                foreach (string str in freeFiles)
                {
                    freeFilesStr = freeFilesStr + "\n" + str;
                }
                throw new OperationException(Resources.CHECKINCOULDNT2,
                    this.RepositoryPath, freeFiles.Count, freeFilesStr);
            }
            return lockedFiles;
        }

        /// <summary>
        /// Check all parameters for "check in file" method
        /// </summary>
        /// <returns>Lock status</returns>
        protected SourceControlLockStatus ValidCheckInFile()
        {
            CheckActivation();
            CheckObsoleteStatus();
            return GetLockStatus();
        }

        /// <summary>
        /// Check all parameters for "get by label folder" method
        /// </summary>
        /// <param name="localPath">Full local path</param>
        /// <param name="labelName">Label name</param>
        /// <returns>Associated label</returns>
        protected ISourceControlLabel ValidGetByLabelFolder(
            string localPath, string labelName)
        {
            CheckActivation();
            CheckLabelsSupport();
            CheckObsoleteStatus();

            if (StringHelper.CompareIgnoreCase(this.Name, LabelsFolderName))
            {
                throw new OperationException(
                    Resources.COULDNTFINDLABELFOLDER,
                    LabelsFolderName);
            }
            if (PathHelper.IsPathEmpty(localPath))
            {
                throw new FileSystemException(Resources.SETLPTOGET2,
                    this.RepositoryPath, labelName);
            }
            ISourceControlLabel label = this.Labels.Find(labelName);
            if (label == null)
            {
                throw new LabelException(Resources.COULDNTFINDLABEL,
                    labelName, this.RepositoryPath);
            }

            // Only the parent of the target path is created, so the target folder itself is left
            // for the get operation.
            string parentPath = Path.GetDirectoryName(localPath);
            if (!Directory.Exists(parentPath))
            {
                Logger.Trace(string.Format(Resources.LOGGERLPISCREATING, parentPath, this.RepositoryPath));
                IOHelper.CreateDirectory(parentPath);
            }
            return label;
        }

        /// <summary>
        /// Check all parameters for "get by label file" method
        /// </summary>
        /// <param name="localPath">Full local path</param>
        /// <param name="labelName">Get from label</param>
        /// <param name="overwrite">Overwrite files</param>
        /// <returns>Found label</returns>
        protected ISourceControlLabel ValidGetByLabelFile(string localPath,
            string labelName, bool overwrite)
        {
            CheckActivation();
            CheckLabelsSupport();
            CheckObsoleteStatus();

            if (PathHelper.IsPathEmpty(localPath))
            {
                throw new FileSystemException(Resources.SETLPTOGET1,
                    this.RepositoryPath);
            }
            if (!Directory.Exists(localPath))
            {
                Logger.Trace(string.Format(Resources.LOGGERLPISCREATING, localPath, RepositoryPath));
                IOHelper.CreateDirectory(localPath);
            }
            ISourceControlLabel label = this.Labels.Find(labelName);
            if (label == null)
            {
                throw new LabelException(Resources.COULDNTFINDLABEL,
                    labelName, this.RepositoryPath);
            }
            // The target file is localPath combined with this item's name. An existing file is
            // deleted here when overwrite is set, before the download starts.
            var computedItemPath = PathHelper.Combine(localPath, Name, Helpers.Types.PathNormalizeType.LocalDelimiter);
            if (File.Exists(computedItemPath))
            {
                if (overwrite)
                {
                    IOHelper.DeleteFile(computedItemPath);
                }
                else
                {
                    throw new FileSystemException(Resources.FILEEXISTS,
                        computedItemPath);
                }
            }
            return label;
        }

        /// <summary>
        /// Check all parameters for "get by version folder" method
        /// </summary>
        /// <param name="localPath">Full local path</param>
        protected void ValidGetByVersionFolder(string localPath)
        {
            CheckActivation();
            CheckObsoleteStatus();

            if (StringHelper.CompareIgnoreCase(this.Name, LabelsFolderName))
            {
                throw new OperationException(
                    Resources.COULDNTVERSIONFOLDER,
                    LabelsFolderName);
            }
            if (PathHelper.IsPathEmpty(localPath))
            {
                throw new FileSystemException(Resources.SETLPTOGET1,
                    this.RepositoryPath);
            }

            string parentPath = Path.GetDirectoryName(localPath);
            if (!Directory.Exists(parentPath))
            {
                Logger.Trace(string.Format(Resources.LOGGERLPISCREATING, parentPath, RepositoryPath));
                IOHelper.CreateDirectory(parentPath);
            }
        }

        /// <summary>
        /// Check all parameters for "get by version file" method
        /// </summary>
        /// <param name="localPath">Full local path</param>
        /// <param name="overwrite">Overwrite loading file with the same name</param>
        protected void ValidGetByVersionFile(string localPath, bool overwrite)
        {
            CheckActivation();
            CheckObsoleteStatus();

            if (PathHelper.IsPathEmpty(localPath))
            {
                throw new FileSystemException(Resources.SETLPTOGET1,
                    this.RepositoryPath);
            }
            if (!Directory.Exists(localPath))
            {
                Logger.Trace(string.Format(Resources.LOGGERLPISCREATING, localPath, RepositoryPath));
                IOHelper.CreateDirectory(localPath);
            }
            var computedItemPath = PathHelper.Combine(localPath, Name, Helpers.Types.PathNormalizeType.LocalDelimiter);
            if (File.Exists(computedItemPath))
            {
                if (overwrite)
                {
                    IOHelper.DeleteFile(computedItemPath);
                }
                else
                {
                    throw new FileSystemException(Resources.FILEEXISTS,
                        computedItemPath);
                }
            }
        }

        /// <summary>
        /// Check all parameters for "add folder" method
        /// </summary>
        /// <param name="localPath">Full local path</param>
        protected void ValidAddFolder(string localPath)
        {
            CheckActivation();
            CheckObsoleteStatus();
            if (!Directory.Exists(localPath))
            {
                throw new FileSystemException(Resources.DIRECTORYNOTEXIST,
                    localPath);
            }
            // Paths inside the internal labels system folder cannot be added to the repository.
            if (PathHelper.CheckOnLabelSystemFolder(localPath))
            {
                throw new FileSystemException(Resources.COULDNTADDFOLDER,
                    LabelsFolderName);
            }
        }

        /// <summary>
        /// Check all parameters for "rename item" method
        /// </summary>
        protected void ValidActivationAndNotObsolete()
        {
            CheckActivation();
            CheckObsoleteStatus();
        }

        /// <summary>
        /// Check all parameters for "add file" method
        /// </summary>
        /// <param name="localPath">Full local path</param>
        protected void ValidAddFile(string localPath)
        {
            // This method does not run the activation or obsolete checks, unlike the other Valid
            // methods.
            if (!File.Exists(localPath))
            {
                throw new FileSystemException(Resources.FILENOTEXIST,
                    localPath);
            }
            if (PathHelper.CheckOnLabelSystemFolder(localPath))
            {
                throw new FileSystemException(Resources.COULDNTADDFOLDER,
                    LabelsFolderName);
            }
        }

        /// <summary>
        /// Common operations and checking for delete folder
        /// </summary>
        /// <returns>Locked files</returns>
        protected StringList ValidDeleteFolder()
        {
            try
            {
                ValidDeleteFolderWithoutLockingCheck();
                return ValidCleanFolder();
            }
            catch (ActivationException)
            {
                throw;
            }
            catch (SourceControlException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new OperationException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Common operations and checking for delete folder
        /// without checking status of lock files
        /// </summary>
        protected void ValidDeleteFolderWithoutLockingCheck()
        {
            CheckActivation();
            CheckObsoleteStatus();
            if (SourceControlHelper.IsRoot(this))
            {
                throw new OperationException(Resources.COULDNTDELETEROOT);
            }
            if (StringHelper.CompareIgnoreCase(this.Name, LabelsFolderName))
            {
                throw new OperationException(
                    Resources.COULDNTDELETEFOLDER,
                    LabelsFolderName);
            }
        }

        /// <summary>
        /// Common operations and checking for delete file
        /// </summary>
        /// <returns>True if file is locked by current user</returns>
        protected bool ValidDeleteFile()
        {
            CheckActivation();
            CheckObsoleteStatus();
            var lockStatus = this.LockStatus;
            var isFileLocked = (lockStatus & SourceControlLockStatus.LockedByMe) ==
                SourceControlLockStatus.LockedByMe;
            if ((lockStatus & SourceControlLockStatus.LockedBySomeone) ==
                SourceControlLockStatus.LockedBySomeone)
            {
                throw new OperationException(Resources.DELETEFAILED1,
                    RepositoryPath);
            }
            return isFileLocked;
        }

        /// <summary>
        /// Common operations and checking for delete file or folder
        /// </summary>
        /// <returns>Locked files</returns>
        protected StringList ValidCleanFolder()
        {
            CheckActivation();
            CheckObsoleteStatus();
            var lockedFiles = new StringList();
            var freeFiles = new StringList();
            // Deleting a folder needs every file below it, at any depth, to be locked. Any file
            // that is not locked blocks the delete.
            GetLockedBusyFreeFiles(true, lockedFiles, freeFiles, null);
            if (freeFiles.Count > 0)
            {
                var freeFilesStr = new StringBuilder();
                foreach (var file in freeFiles)
                {
                    freeFilesStr.Append("\n");
                    freeFilesStr.Append(file);
                }
                throw new OperationException(Resources.DELETEFAILED2,
                    RepositoryPath, freeFiles.Count, freeFilesStr.ToString());
            }
            return lockedFiles;
        }

        /// <summary>
        /// Check all parameters for "add label" method
        /// </summary>
        /// <param name="labelName">Label name</param>
        /// <param name="version">Version of label</param>
        /// <returns>Found version</returns>
        protected ISourceControlVersion ValidAddLabel(
            string labelName, ISourceControlVersion version)
        {
            CheckActivation();
            CheckLabelsSupport();
            CheckObsoleteStatus();

            if (SourceControlHelper.IsRoot(this))
            {
                throw new OperationException(Resources.COULDNTLABEL);
            }

            // The label name is trimmed before lookup, so " v1 " and "v1" count as the same label.
            labelName = labelName.Trim();
            if (this.Labels.Find(labelName) != null)
            {
                throw new OperationException(
                    Resources.COULDNTADDLABEL2, labelName);
            }
            var updatedVersion = this.Versions.Find(version.VersionNumber);
            if (updatedVersion == null)
            {
                throw new VersionException(
                    Resources.DOESNTEXIST, this.RepositoryPath, version.VersionNumber);
            }
            // For a folder, a label name already used by any direct child is also rejected.
            if (this is ISourceControlFolder)
            {
                foreach (ISourceControlItem item in ((ISourceControlFolder)this).Items)
                {
                    if (((SourceControlItem)item).Labels.Find(labelName) != null)
                    {
                        throw new OperationException(
                            Resources.COULDNTADDLABEL2, labelName);
                    }
                }
            }
            return updatedVersion;
        }

        /// <summary>
        /// Check all parameters for "rename item" method
        /// </summary>
        /// <param name="newName">New name</param>
        /// <param name="newPath">New path</param>
        /// <param name="isAllowedRenameBusyItem">Allow renaming of item locked by someone else</param>
        protected void ValidRename(string newName, string newPath, bool isAllowedRenameBusyItem)
        {
            CheckActivation();
            CheckObsoleteStatus();

            // Both path separators are rejected, so a rename can change only the name and never
            // move the item.
            if (newName.Contains(@"\") || newName.Contains(@"/"))
            {
                throw new FileSystemException(Resources.NAMECOULDNTCONT1,
                    newName);
            }

            if (newName.Contains("*") || newName.Contains(":") || newName.Contains("?"))
            {
                throw new FileSystemException(Resources.NAMECOULDNTCONT2, newName);
            }

            // Names that end in a space or a dot are rejected, because Windows strips them from
            // file names.
            if (newName.EndsWith(" ") || newName.EndsWith("."))
            {
                throw new FileSystemException(Resources.NAMECOULDNTCONT3, newName);
            }

            // The checks before this one use newName, so a null name throws NullReferenceException
            // before it gets here.
            if (newName.Length <= 0)
            {
                throw new FileSystemException(Resources.COULDNTRENAMEEMPTY);
            }

            if (newName.Equals(Name))
            {
                throw new FileSystemException(Resources.COULDNTRENAMEHIM,
                    PathHelper.SvnInternalRemoteLabelFolderPath);
            }

            if (StringHelper.CompareIgnoreCase(newName, ".svn"))
            {
                throw new FileSystemException(Resources.COULDNTRENAME1,
                    ".svn");
            }

            if (StringHelper.CompareIgnoreCase(newName, PathHelper.SvnInternalRemoteLabelFolderPath))
            {
                throw new FileSystemException(Resources.COULDNTRENAME1,
                    PathHelper.SvnInternalRemoteLabelFolderPath);
            }

            // The status is refreshed before the busy check, so a lock taken by someone else since
            // the last cache is still seen.
            if ((GetLockStatus(true) & SourceControlLockStatus.LockedBySomeone) ==
                        SourceControlLockStatus.LockedBySomeone && !isAllowedRenameBusyItem)
            {
                throw new FileSystemException(Resources.COULDNTRENAME2,
                    RepositoryPath);
            }
        }

        /// <summary>
        /// Check all parameters for "checkout with overwrite" method
        /// </summary>
        /// <param name="localPath">Full local path</param>
        /// <param name="recursive">Recursive</param>
        protected void ValidOverwrite(string localPath, bool recursive)
        {
            var resultElement = string.Format(
                "RepositoryPath '{0}', LocalPath '{1}', Recursive '{2}'",
                RepositoryPath, localPath, recursive);
            Logger.Trace(Resources.METHODIN,
                "void ValidOverwrite(string localPath, bool recursive)");
            Logger.Trace(resultElement);
            try
            {
                CheckObsoleteStatus();
                // CheckValidOverwrite opens every conflicting file before anything is deleted, so
                // if one file is in use, no file has been deleted yet.
                foreach (var file in CheckValidOverwrite(localPath, recursive))
                {
                    // Each stream is closed right before its file is deleted, because the open
                    // FileShare.None handle would block the delete.
                    file.Value.Close();
                    Logger.Trace("Deleted file '{0}'", file.Key);
                    IOHelper.DeleteFile(file.Key);
                }
            }
            finally
            {
                Logger.Trace(resultElement);
                Logger.Trace(Resources.METHODOUT,
                   "void ValidOverwrite(string localPath, bool recursive)");
            }
        }

        /// <summary>
        /// Check all parameters for "checkout with overwrite" method
        /// </summary>
        /// <param name="localPath">Full local path</param>
        /// <param name="recursive">Recursive</param>
        /// <returns>List of all required items with FileStream value</returns>
        private Dictionary<string, FileStream> CheckValidOverwrite(
            string localPath, bool recursive)
        {
            var allLockFiles = new Dictionary<string, FileStream>();
            try
            {
                var conflictedFiles = GetConflictedFiles(localPath, recursive);
                foreach (var file in conflictedFiles)
                {
                    try
                    {
                        if (File.Exists(file))
                        {
                            // The read-only attribute is cleared first because opening a read-only
                            // file for ReadWrite fails, and that failure would be reported as a
                            // file that cannot be deleted.
                            IOHelper.ClearReadOnlyAttribute(file);
                            // If file can be locked, this means it is possible to delete it
                            var fileStream = new FileStream(
                                file, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                            allLockFiles.Add(file, fileStream);
                        }
                    }
                    catch
                    {
                        // Any failure to clear the attribute or open the file is reported as
                        // COULDNOTDELETEFILE, and the original exception is dropped.
                        throw new FileSystemException(
                            Resources.COULDNOTDELETEFILE,
                            file);
                    }
                }
            }
            catch
            {
                // On any failure, every stream opened so far is closed before the exception is
                // rethrown, so no file stays held open with FileShare.None when the overwrite
                // check fails partway.
                foreach (var file in allLockFiles)
                {
                    file.Value.Close();
                }
                throw;
            }
            return allLockFiles;
        }

        /// <summary>
        /// Retrieve list of files conflicted with the same in local file system
        /// </summary>
        /// <param name="localPath">Local path</param>
        /// <param name="recursive">Recursive check files</param>
        /// <returns>List of conflicted files</returns>
        protected List<string> GetConflictedFiles(string localPath, bool recursive)
        {
            if (localPath == null)
            {
                throw new ArgumentNullException("localPath");
            }
            var conflictedFiles = new List<string>();
            // An empty localPath means each item's own local path is used, and the empty value is
            // passed on to the children.
            var computedLocalPath = localPath.Length == 0 ? this.GetLocalPath() : localPath;
            if (this is ISourceControlFile)
            {
                // A directory at a file's target path cannot be overwritten, so it fails at once
                // and does not show up later as a conflict.
                if (Directory.Exists(computedLocalPath))
                {
                    throw new FileSystemException(
                        Resources.THETARGETFILEISDIRECTORY, computedLocalPath);
                }
                if (File.Exists(computedLocalPath))
                {
                    conflictedFiles.Add(computedLocalPath);
                }
            }
            var folder = this as ISourceControlFolder;
            if (folder != null && Directory.Exists(computedLocalPath))
            {
                foreach (SourceControlItem item in folder.Items)
                {
                    var localItemPath = localPath.Length == 0 ? string.Empty :
                        PathHelper.Combine(localPath, item.Name, Helpers.Types.PathNormalizeType.LocalDelimiter);
                    // Files directly in this folder are always checked. Subfolders are checked
                    // only when recursive is true, and their contents are then checked at every
                    // depth.
                    if (recursive || item is ISourceControlFile)
                    {
                        conflictedFiles.AddRange(item.GetConflictedFiles(localItemPath, true));
                    }
                }
            }
            return conflictedFiles;
        }

        #endregion Valid methods
        #region Refresh methods

        /// <summary>
        /// Check all files in current folder for setting or getting the file lock status
        /// </summary>
        /// <param name="recursive">Recursively checking of descendants</param>
        /// <param name="lockedFiles">Result is files, which were already locked, null if this folder isn't recursive
        ///     (Return string doesn't contain the file name, string is empty if list is empty)</param>
        /// <param name="busyFiles">Result is locked busy files (return string doesn't contain the file name,
        ///     string is empty if list is empty)</param>
        /// <param name="freeFiles">Free files for locking</param>
        protected virtual void GetLockedBusyFreeFiles(
            bool recursive, StringList lockedFiles, StringList busyFiles,
            StringList freeFiles)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Recursively set the exclusive right for specified folder and all descendants with files
        /// </summary>
        /// <param name="recursive">Recursively checking of descendants</param>
        /// <param name="comment">Lock comment</param>
        private void SetLock(bool recursive, string comment)
        {
            var isAdded = false;
            if (this is ISourceControlFolder)
            {
                SetFolderLock(this, recursive, comment, ref isAdded);
            }
            else
            {
                SetFileLock(this, comment, ref isAdded);
            }
            // Ancestors are updated only when a new lock was set. Each ancestor gets the current
            // login added once and the LockedByMe flag ORed in, and other owners are kept.
            if (isAdded)
            {
                // The walk goes up through Parent. Parent throws if an ancestor is obsolete, and
                // the walk ends at the root, whose Parent is null.
                for (var folder = Parent; folder != null; folder = folder.Parent)
                {
                    var item = folder as SourceControlItem;
                    if (item != null)
                    {
                        // Owners are merged and never replaced, so an ancestor that was also
                        // locked by someone else still names that user.
                        var owners = GetLockOwners(item.m_lockedBy);
                        if (!owners.Contains(item.m_implementor.LoginName))
                        {
                            owners.Add(item.m_implementor.LoginName);
                        }
                        item.m_lockedBy = BuildLockedByString(owners);
                        item.m_lockStatus |= SourceControlLockStatus.LockedByMe;
                        item.m_isLockInfoLoaded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Helper method, that recursively sets the exclusive right for specified folder and all descendants with files
        /// </summary>
        /// <param name="folder">Input folder</param>
        /// <param name="recursive">Recursively checking of descendants</param>
        /// <param name="comment">Lock comment</param>
        /// <param name="addedLock">Add lock for specified folder</param>
        private void SetFolderLock(
            SourceControlItem folder, bool recursive, string comment, ref bool addedLock)
        {
            // A folder whose children were never loaded is skipped. No child locks are set, and
            // the folder itself is not marked as locked.
            if (folder.m_items == null)
            {
                return;
            }
            var isLockAdded = false;
            foreach (SourceControlItem item in folder.m_items)
            {
                // Subfolders are entered only when recursive is true. Files directly in the folder
                // are always locked.
                if (item is ISourceControlFolder && recursive)
                {
                    SetFolderLock(item, recursive, comment, ref isLockAdded);
                }
                else if (item is ISourceControlFile)
                {
                    SetFileLock(item, comment, ref isLockAdded);
                }
            }
            // The folder is marked LockedByMe, and the current login is added to its owners, only
            // when at least one file below it actually received a new lock.
            if (isLockAdded)
            {
                var owners = GetLockOwners(folder.m_lockedBy);
                if (!owners.Contains(folder.m_implementor.LoginName))
                {
                    owners.Add(folder.m_implementor.LoginName);
                }

                folder.m_lockedBy = BuildLockedByString(owners);
                folder.m_lockStatus |= SourceControlLockStatus.LockedByMe;
                folder.m_isLockInfoLoaded = true;
                addedLock = true;
            }
        }

        /// <summary>
        /// Helper method, that set the exclusive right for specified file
        /// </summary>
        /// <param name="file">Input file</param>
        /// <param name="comment">Lock comment</param>
        /// <param name="addedLock">Add lock for specified file</param>
        private void SetFileLock(SourceControlItem file, string comment, ref bool addedLock)
        {
            // Only a file with Empty status gets a lock. A file already locked by anyone keeps its
            // owner, and addedLock stays false for it.
            if (file.m_lockStatus == SourceControlLockStatus.Empty)
            {
                file.m_lockedBy = file.m_implementor.LoginName;
                file.m_lockStatus = SourceControlLockStatus.LockedByMe;
                file.m_lockComment = comment;
                file.m_isLockInfoLoaded = true;
                addedLock = true;
            }
        }

        /// <summary>
        /// Recursively remove the exclusive right for specified folder and all descendants with files
        /// </summary>
        /// <param name="recursive">Recursively checking of descendants</param>
        /// <param name="isResetLockInfo">Reset lock info of parents, if necessary</param>
        private void ReleaseLock(bool recursive, bool isResetLockInfo)
        {
            var removedLockOwners = new StringList();
            var removedLock = SourceControlLockStatus.Empty;
            if (this is ISourceControlFolder)
            {
                ReleaseFolderLock(this, recursive, removedLockOwners, ref removedLock);
            }
            else
            {
                ReleaseFileLock(this, removedLockOwners, ref removedLock);
            }
            // Parent folders are recomputed only when the current login is not among the owners
            // collected during release. If the current user still holds a lock below, the parents
            // keep their cached state unchanged.
            if (!removedLockOwners.Contains(m_implementor.LoginName))
            {
                for (var folder = Parent as SourceControlItem; folder != null;
                    folder = folder.Parent as SourceControlItem)
                {
                    // The status and owner list are reset for each ancestor, because each
                    // ancestor's state is rebuilt only from its own direct children.
                    removedLock = SourceControlLockStatus.Empty;
                    removedLockOwners.Clear();
                    // Updating lock state of parent
                    var allLockInfoExists = true;
                    // A parent's state can be computed only when every child has loaded lock info.
                    // One unknown child makes the combined status unreliable, so the loop stops
                    // there.
                    foreach (SourceControlItem item in folder.m_items)
                    {
                        if (!item.m_isLockInfoLoaded)
                        {
                            allLockInfoExists = false;
                            break;
                        }
                        removedLock |= item.m_lockStatus;
                        foreach (string owner in GetLockOwners(item.m_lockedBy))
                        {
                            if (!removedLockOwners.Contains(owner))
                            {
                                removedLockOwners.Add(owner);
                            }
                        }
                    }
                    if (allLockInfoExists)
                    {
                        folder.m_isLockInfoLoaded = true;
                        folder.m_lockStatus = removedLock;
                        folder.m_lockedBy = BuildLockedByString(removedLockOwners);
                    }
                    else
                    {
                        // When a child's lock info is missing, the parent is reset only if the
                        // caller asks for it; otherwise its cached values are left as they were.
                        // ClearExcept asks for the reset; ClearAtFolderAndComputeVersionExcept
                        // does not.
                        if (isResetLockInfo)
                        {
                            folder.m_isLockInfoLoaded = false;
                            folder.m_lockStatus = SourceControlLockStatus.Empty;
                            folder.m_lockedBy = string.Empty;
                            folder.m_lockComment = string.Empty;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Helper method, that recursively removes the exclusive right for specified folder and all descendants with files
        /// </summary>
        /// <param name="folder">Input folder</param>
        /// <param name="recursive">Recursively checking of descendants</param>
        /// <param name="fileLockOwners">Owners list for files</param>
        /// <param name="removedLock">Owners of removed locks</param>
        private void ReleaseFolderLock(
            SourceControlItem folder, bool recursive,
            List<string> fileLockOwners,
            ref SourceControlLockStatus removedLock)
        {
            if (folder.m_items == null)
            {
                return;
            }
            var folderLockOwners = new List<string>();
            var folderLock = SourceControlLockStatus.Empty;
            foreach (SourceControlItem item in folder.m_items)
            {
                if (item is ISourceControlFolder && recursive)
                {
                    ReleaseFolderLock(item, true, folderLockOwners, ref folderLock);
                }
                else if (item is ISourceControlFile)
                {
                    ReleaseFileLock(item, fileLockOwners, ref folderLock);
                }
            }

            // Release lock from folder
            var folderOwners = GetLockOwners(folder.m_lockedBy);
            // The current login is removed from the folder's owners, so the folder's owner string
            // no longer names the current user after a release.
            folderOwners.Remove(folder.m_implementor.LoginName);

            // Build result list of owners
            foreach (var owner in folderOwners)
            {
                if (!fileLockOwners.Contains(owner))
                {
                    fileLockOwners.Add(owner);
                }
            }
            foreach (var owner in folderLockOwners)
            {
                if (!fileLockOwners.Contains(owner))
                {
                    fileLockOwners.Add(owner);
                }
            }

            // The owner list passed in by the caller collects owners from files and from nested
            // folders, and this folder's lockedBy is set from that combined list.
            folder.m_lockedBy = BuildLockedByString(fileLockOwners);
            // The folder status is rebuilt only from child statuses collected here, so it drops
            // LockedByMe when only other users' locks remain.
            folder.m_lockStatus = folderLock;
            folder.m_lockComment = string.Empty;
            removedLock |= folderLock;
        }

        /// <summary>
        /// Helper method, that removes the exclusive right for specified file
        /// </summary>
        /// <param name="file">Input file</param>
        /// <param name="fileLockOwners">Owners list for files</param>
        /// <param name="removedLock">Owners of removed locks</param>
        private void ReleaseFileLock(
            SourceControlItem file, List<string> fileLockOwners,
            ref SourceControlLockStatus removedLock)
        {
            // A file whose lock info was never loaded adds neither owners nor status, so the
            // parent sees it as unlocked.
            if (!file.m_isLockInfoLoaded)
            {
                return;
            }
            // Only exact status values are handled. A status that has several flags set, or any
            // other value, is left as it is and not counted.
            switch (file.m_lockStatus)
            {
                case SourceControlLockStatus.LockedByMe:
                    file.m_lockStatus = SourceControlLockStatus.Empty;
                    file.m_lockedBy = string.Empty;
                    file.m_lockComment = string.Empty;
                    break;
                case SourceControlLockStatus.LockedBySomeone:
                    if (!string.IsNullOrEmpty(file.m_lockedBy) &&
                        !fileLockOwners.Contains(file.m_lockedBy))
                    {
                        fileLockOwners.Add(file.m_lockedBy);
                    }
                    removedLock |= file.m_lockStatus;
                    break;
            }
        }

        /// <summary>
        /// Retrieve list of owners from the "locked by" string representing
        /// </summary>
        /// <param name="lockedBy">Source string</param>
        /// <returns>List of owners</returns>
        private static List<string> GetLockOwners(string lockedBy)
        {
            // Owner names are stored as one string joined with ", ". Splitting with
            // RemoveEmptyEntries turns an empty string into an empty list. For example "ann, bob"
            // gives ["ann", "bob"].
            return new List<string>(lockedBy.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Build "locked by" string representing
        /// </summary>
        /// <param name="owners">List of owners</param>
        /// <returns>Build string</returns>
        private static string BuildLockedByString(IEnumerable<string> owners)
        {
            // This is the inverse of GetLockOwners: ["ann", "bob"] gives "ann, bob", and an empty
            // list gives an empty string.
            var builder = new StringBuilder();
            foreach (var owner in owners)
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }
                builder.Append(owner);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Refresh values of item and parents after checking out folder
        /// (use isRecursive for set lock recursive in locking mode ClearAndSetAtFolder)
        /// </summary>
        protected virtual void RefreshAfterCheckOutFolder(
            bool setLock, bool recursive, string comment, bool isSuccessResult)
        {
            // In ClearAll mode every cache is dropped and loaded again. The other modes update the
            // cached lock state in place, and only after a successful result.
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    Refresh(false);
                    if (isSuccessResult && setLock)
                    {
                        ClearLocksUpToRoot();
                    }
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (setLock && isSuccessResult)
                    {
                        SetLock(recursive, comment);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after checking out file
        /// </summary>
        protected virtual void RefreshAfterCheckOutFile(
            bool setLock, string comment, bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    Refresh(false);
                    if (isSuccessResult && setLock)
                    {
                        ClearLocksUpToRoot();
                    }
                    break;
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                case RefreshMode.ClearExcept:
                    if (setLock && isSuccessResult)
                    {
                        SetLock(false, comment);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after checking in folder
        /// </summary>
        protected virtual void RefreshAfterCheckInFolder(
            bool keepLock, bool recursive, bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    InvalidateOnRepositoryChanging(false);
                    if (isSuccessResult && !keepLock)
                    {
                        ClearLocksUpToRoot();
                    }
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        if (!keepLock)
                        {
                            // Only ClearExcept resets a parent's lock info when some children are
                            // unknown. ClearAtFolderAndComputeVersionExcept keeps the parent's
                            // cached values.
                            ReleaseLock(recursive,
                                m_implementor.RefreshMode == RefreshMode.ClearExcept);
                        }
                        // In ClearAtFolderAndComputeVersionExcept mode RefreshVersions keeps the
                        // cached versions. The other modes clear them so they load again.
                        RefreshVersions(
                            m_implementor.RefreshMode == RefreshMode.ClearAtFolderAndComputeVersionExcept);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after checking in file
        /// </summary>
        protected virtual void RefreshAfterCheckInFile(
            bool keepLock, bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    InvalidateOnRepositoryChanging(false);
                    if (isSuccessResult && !keepLock)
                    {
                        ClearLocksUpToRoot();
                    }
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        if (!keepLock)
                        {
                            ReleaseLock(false,
                                m_implementor.RefreshMode == RefreshMode.ClearExcept);
                        }
                        RefreshVersions(
                            m_implementor.RefreshMode == RefreshMode.ClearAtFolderAndComputeVersionExcept);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after undo check out folder
        /// </summary>
        protected virtual void RefreshAfterUndoCheckoutFolder(
            bool recursive, bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    Refresh(false);
                    if (isSuccessResult)
                    {
                        ClearLocksUpToRoot();
                    }
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        ReleaseLock(recursive,
                            m_implementor.RefreshMode == RefreshMode.ClearExcept);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after undo check out file
        /// </summary>
        protected virtual void RefreshAfterUndoCheckoutFile(bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    Refresh(false);
                    if (isSuccessResult)
                    {
                        ClearLocksUpToRoot();
                    }
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        ReleaseLock(false,
                            m_implementor.RefreshMode == RefreshMode.ClearExcept);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after delete
        /// </summary>
        protected virtual void RefreshAfterDeleteItem(
            bool parentInvalidate, bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    // In ClearAll mode the parent is invalidated only when parentInvalidate is
                    // set, and isSuccessResult is not checked.
                    if (parentInvalidate)
                    {
                        ((SourceControlItem)this.Parent).InvalidateOnRepositoryChanging(true);
                    }
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        ((SourceControlItem)m_parent).
                            RefreshVersions(
                            m_implementor.RefreshMode == RefreshMode.ClearAtFolderAndComputeVersionExcept);
                        // The parent's versions are refreshed before the item is removed from its
                        // list. After removal this item is obsolete and throws on most members.
                        DeleteFromParentItems(m_parent as SourceControlItem);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after clean all items from folder
        /// </summary>
        protected virtual void RefreshAfterCleanFolder(bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    InvalidateOnRepositoryChanging(false);
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        CleanItems();
                        RefreshVersions(
                            m_implementor.RefreshMode == RefreshMode.ClearAtFolderAndComputeVersionExcept);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after rename item
        /// </summary>
        protected virtual void RefreshAfterRenameItem(string newName, bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    ((SourceControlItem)Parent).InvalidateOnRepositoryChanging(true);
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        UpdateItemAfterRename(newName);
                        RefreshVersions(
                            m_implementor.RefreshMode == RefreshMode.ClearAtFolderAndComputeVersionExcept);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after add folder or file
        /// </summary>
        protected virtual void RefreshAfterAddItems(
            IEnumerable<UpdatedFolderInfo> folders, bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    InvalidateOnRepositoryChanging(false);
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        AddIntoItems(folders);
                        RefreshVersions(
                            m_implementor.RefreshMode == RefreshMode.ClearAtFolderAndComputeVersionExcept);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh values of item and parents after add label
        /// </summary>
        protected virtual void RefreshAfterAddLabel(string name, string comment, bool isSuccessResult)
        {
            switch (m_implementor.RefreshMode)
            {
                case RefreshMode.ClearAll:
                    InvalidateOnRepositoryChanging(false);
                    break;
                case RefreshMode.ClearExcept:
                case RefreshMode.ClearAtFolderAndComputeVersionExcept:
                    if (isSuccessResult)
                    {
                        // The new label is added locally with the current local time, not a time
                        // from the server.
                        RefreshLabels(name, DateTime.Now, comment);
                        RefreshVersions(
                            m_implementor.RefreshMode == RefreshMode.ClearAtFolderAndComputeVersionExcept);
                    }
                    break;
            }
        }

        /// <summary>
        /// Refresh version list
        /// </summary>
        /// <param name="isSmartUpdate">Insert only new version from result for smart computing</param>
        protected void RefreshVersions(bool isSmartUpdate)
        {
            // For server refreshing
            if (!isSmartUpdate)
                m_versions = null;
        }

        /// <summary>
        /// For delete the item from needed list of items
        /// </summary>
        /// <param name="inParent">Needed item</param>
        protected void DeleteFromParentItems(SourceControlItem inParent)
        {
            if (inParent == null)
            {
                throw new ArgumentNullException("inParent");
            }
            if (inParent.m_items == null)
            {
                return;
            }
            // The parent's list is sorted before IndexOf, so the index found matches the sorted
            // order used to remove the item. If the item is missing, the method throws.
            inParent.m_items.Sort();
            var index = inParent.m_items.IndexOf(this);
            if (index < 0)
            {
                throw new OperationException("Not found item '{0}'",
                    RepositoryPath);
            }
            var removeObj = (SourceControlItem)inParent.m_items[index];
            inParent.m_items.RemoveAt(index);
            removeObj.Obsolete();
        }

        /// <summary>
        /// Clean items from folder
        /// </summary>
        protected void CleanItems()
        {
            if (m_items != null)
            {
                foreach (SourceControlItem item in m_items)
                {
                    item.Obsolete();
                }
                m_items.Clear();
            }
        }

        /// <summary>
        /// Updated item after rename
        /// </summary>
        /// <param name="newName">New name of item</param>
        protected virtual void UpdateItemAfterRename(string newName)
        {
        }

        /// <summary>
        /// Update file items after check in operation with data obtained from updated info
        /// </summary>
        /// <param name="itemsToAdd">Updated file data</param>
        protected virtual void AddIntoItems(ICollection<UpdatedItemInfo> itemsToAdd)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Add or update items after checkout or update with data obtained from updated info
        /// </summary>
        /// <param name="folders">Updated folder data</param>
        protected virtual void AddIntoItems(IEnumerable<UpdatedFolderInfo> folders)
        {
            // Each updated folder adds its own items. Entries whose folder is not a
            // SourceControlItem are skipped.
            if (folders == null)
            {
                throw new ArgumentNullException("folders");
            }
            foreach (var folder in folders)
            {
                var sourceControlFolder = folder.Folder as SourceControlItem;
                if (sourceControlFolder != null)
                {
                    sourceControlFolder.AddIntoItems(folder.Items);
                }
            }
        }

        #endregion Refresh methods

        #endregion

        #region Helpers

        /// <summary>
        /// Activation check of the library, no check is performed
        /// </summary>
        private static void CheckActivation()
        {
        }

        #endregion Helpers

        #endregion Methods
    }
}
