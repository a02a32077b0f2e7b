/*
 * Wraps one ISourceControlItem, a folder treated as a project or a file treated as a database, as
 * an ISCItem. It turns the item's paths, children, history, labels and get operations into the
 * types the rest of the program uses. Many members take the parent's NativeLock mutex and release
 * it in a finally block, so work from items sharing that parent runs one call at a time. The
 * Location getter, GetListOfChangesForVersion, GetVersionsForDeletedFileOnRepo and
 * GetScriptForSelectedItem do not take the lock. Other members reach the wrapped item only through
 * the Item property. Any response with IsError is turned into a
 * SourceControlOperationFailedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.SC.Utility;

namespace SelsaRen.SourceControl.SC.Interfaces
{
    /// <summary>
    /// The item can be a project or a database.
    /// </summary>
    public class NativeSCItem : ISCItem
    {
        /// <summary>
        /// Type of version control
        /// </summary>
        private readonly SourceControlDriver m_system;
        /// <summary>
        /// Shared owner of every item created from this one; supplies the NativeLock mutex and
        /// GetNativeItem, which Item uses to re-resolve the wrapped item.
        /// </summary>
        private readonly NativeSCControl m_parent;

        /// <summary>
        /// Reassigned by the Item getter whenever a refetch succeeds, so it is not readonly.
        /// </summary>
        private ISourceControlItem m_item;

        /// <summary>
        /// NativeSC Item Container
        /// </summary>
        /// <param name="system">System type of source control</param>
        /// <param name="parent">SC control</param>
        /// <param name="item">SC item</param>
        public NativeSCItem(SourceControlDriver system, NativeSCControl parent, ISourceControlItem item)
        {
            m_system = system;
            m_parent = parent;
            m_item = item;
        }

        /// <summary>
        /// Gets item name.
        /// </summary>
        public string Name
        {
            // Not locked; goes through Item, so each read also re-resolves the item.
            get { return Item.Name; }
        }

        /// <summary>
        /// Gets or sets item full path.
        /// </summary>
        public string Location
        {
            get
            {
                // For a folder this is its own local path; for a file it is the parent folder's
                // local path joined with the file name by a backslash.
                try
                {
                    // Check if control item is project
                    if (Item is ISourceControlFolder)
                        return ((ISourceControlFolder)Item).LocalPath;
                    else
                        return StringUtility.Format("{0}\\{1}", Item.Parent.LocalPath, Item.Name);
                }
                catch (Exception e)
                {
                    LogHelper.LogException("(NativeSC) Location - GET:", e);
                    throw;
                }
            }
            set
            {
                // The setter changes working-folder mapping, so it runs under the shared mutex,
                // unlike the getter.
                m_parent.NativeLock.WaitOne();
                try
                {
                    // A file cannot be remapped on its own, so its parent folder is remapped to
                    // the value up to its last backslash. For example, "C:\work\db\Tables.sql"
                    // maps the parent to "C:\work\db". A value without a backslash makes Substring
                    // throw; that exception is logged and rethrown.
                    if (Item is ISourceControlFolder)
                        //project
                        ((ISourceControlFolder)Item).SetLocalPath(value, true);
                    else
                        //database
                        Item.Parent.SetLocalPath(value.Substring(0, value.LastIndexOf('\\')), true);
                }
                catch (Exception e)
                {
                    LogHelper.LogException("(NativeSC) Location - SET:", e);
                    throw;
                }
                finally
                {
                    m_parent.NativeLock.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Gets the type of item
        /// </summary>
        public SourceControlItemType Type
        {
            get
            {
                // Any item that is not a folder is reported as a File.
                if (Item is ISourceControlFolder) 
                    return SourceControlItemType.Project;
                
                return SourceControlItemType.File;
            }
        }

        /// <summary>
        /// For database item it is project and for project in null.
        /// </summary>
        public ISCItem Parent
        {
            // Wraps the parent in a new NativeSCItem on every read, so two reads do not return the
            // same instance.
            get { return Item.Parent == null ? null : new NativeSCItem(m_system, m_parent, Item.Parent); }
        }

        /// <summary>
        /// Gets source control.
        /// </summary>
        public ISourceControlSystem SourceControl
        {
            get { return m_parent; }
        }

        /// <summary>
        /// Gets children items of project and database.
        /// </summary>
        public ArrayList Items
        {
            get
            {
                // The lock is held across the whole enumeration of native children. The early
                // return for a file still releases it through finally.
                m_parent.NativeLock.WaitOne();
                try
                {
                    //if database then return null
                    if (Item is ISourceControlFile)
                        return null;

                    // One new wrapper is created per child, in the order the folder enumerates
                    // them; an empty folder yields an empty list, not null.
                    ArrayList result = new ArrayList();
                    foreach (ISourceControlItem item in ((ISourceControlFolder)Item).Items)
                    {
                        result.Add(new NativeSCItem(m_system, m_parent, item));
                    }

                    return result;
                }
                finally
                {
                    m_parent.NativeLock.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Labels
        /// </summary>
        public SourceControlVersionCollection Labels
        {
            get
            {
                m_parent.NativeLock.WaitOne();
                try
                {
                    // Label entries carry no action or label comment. The label's own Comment goes
                    // into the version's comment slot and its name into the label slot.
                    var labels = new SourceControlVersionCollection(this);
                    foreach (ISourceControlLabel label in Item.Labels)
                    {
                        var svc = new NativeSCItemVersion(this,
                            string.Empty,
                            label.Comment,
                            label.Date,
                            label.Name,
                            string.Empty,
                            label.UserName,
                            label.VersionNumber);
                        labels.Add(svc);
                    }
                    return labels;
                }
                catch (Exception e)
                {
                    LogHelper.LogException("(NativeSC.cs): ISourceControlItem.Labels - GET: ", e);
                    // Unlike Versions, a failure here is logged and swallowed, so callers must
                    // expect null.
                    return null;
                }
                finally
                {
                    m_parent.NativeLock.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Gets change history (versions) of an item.
        /// </summary>
        public SourceControlVersionCollection Versions
        {
            get
            {
                m_parent.NativeLock.WaitOne();
                try
                {
                    // Get source control versions collection
                    var versions = new SourceControlVersionCollection(this);
                    // AddToStart puts each version ahead of the ones already added, so the
                    // collection ends up in the reverse of the order Item.Versions yields.
                    foreach (ISourceControlVersion version in Item.Versions)
                    {
                        var svc = new NativeSCItemVersion(this,
                            version.Action,
                            version.Comment,
                            version.Date, 
                            string.Empty, 
                            string.Empty,
                            version.UserName,
                            version.VersionNumber);

                        versions.AddToStart(svc);
                    }

                    return versions;
                }
                catch (Exception e)
                {
                    // Exception: register in the log
                    LogHelper.LogException("(NativeSC.cs): ISourceControlVersionCollection.Versions - GET END;", e);
                    // And rethrow it
                    throw;
                }
                finally
                {
                    m_parent.NativeLock.ReleaseMutex();
                }
            }
        }

        public ISourceControlItem Item
        {
            get
            {
                // Each read below re-resolves the item, so every other member that uses Item
                // triggers a repository lookup.
                if (m_item == null)
                    return null;

                // Prevent SC Hostiry window corruption in case the item is invalid
                try
                {
                    // The repository path is read from the current instance before it is replaced,
                    // and it is the key used for the lookup.
                    var repositoryPath = m_item.RepositoryPath;
                    LogHelper.LogInformation(
                        StringUtility.Format("(Native.cs) Refetching SourceControlItem as it is invalidated: {0}", repositoryPath));
                    // On success the cached reference is replaced. If the lookup throws, the catch
                    // below logs it and the previous instance is returned.
                    m_item = m_parent.GetNativeItem(m_system.Implementor.Root, repositoryPath, false);
                    if (m_item.IsObsoleted)
                        LogHelper.LogWarning(StringUtility.Format("(Native.cs) Item \"{0}\" is still invalidated after refetching.", m_item.RepositoryPath));
                }
                catch (Exception e)
                {
                    LogHelper.LogException(StringUtility.Format("(Native.cs) Unable to retrieve invalidated (IsObsoleted) item \"{0}\"", m_item.RepositoryPath), e);
                }

                return m_item;
            }
        }


        public Dictionary<string, string> GetListOfChangesForVersion(ISCVersion targetVersion, string tempPath )
        {
            try
            {
                // Get the list of all changes objects in repository during the revision
                Dictionary<string, CommitChangeType> changes = new Dictionary<string, CommitChangeType>();
                // Only folders are accepted. A file throws, and that exception is logged by the
                // outer catch and rethrown.
                if (Item is ISourceControlFile)
                {
                    LogHelper.LogInformation("(NativeSC.cs): throwing exception - get GetListOfChangesForVersion  attempted on a file");
                    throw new Exception("This is intended for root folder");
                }

                // Neither this method nor the next one takes the shared mutex.
                ISourceControlFolder folder = Item as ISourceControlFolder;
                if (folder != null)
                {
                    // If Item is neither file nor folder, changes stays empty and an empty dictionary
                    // is returned.
                    changes = folder.GetListOfChangesForVersion(targetVersion.VersionNumber, tempPath);
                }

                Dictionary<string, string> objects = new Dictionary<string, string>();

                foreach (var pair in changes)
                {
                    string sModificationType;
                    // Convert modification type into appropriate string
                    switch (pair.Value)
                    {
                        case CommitChangeType.Add:
                            sModificationType = "Add";
                            break;
                        case CommitChangeType.Modify:
                            sModificationType = "Modify";
                            break;
                        case CommitChangeType.Delete:
                            sModificationType = "Delete";
                            break;
                        default:
                            sModificationType = String.Empty;
                            break;
                    }

                    string path = pair.Key;
                    // Strips the leading "Tables" plus one separator from static-data paths. For
                    // example, "Tables\StaticData\x.sql" loses its first 7 characters and becomes
                    // "StaticData\x.sql".
                    if (path.StartsWith(@"Tables") && path.Contains("StaticData"))
                        path = path.Remove(0, @"Tables".Length + 1);
                    // Dictionary.Add throws if two changes reduce to the same trimmed path; that
                    // exception is logged and rethrown. Change kinds outside Add, Modify and
                    // Delete are stored as an empty string.
                    objects.Add(path, sModificationType);
                }

                return objects;
            }
            catch (Exception e)
            {
                // Exception: register in the log
                LogHelper.LogException("(NativeSC.cs): GetListOfChangesForVersion();", e);
                //And rethrow it
                throw;
            }
        }

        /// <summary>
        /// Returns an empty list when Item is neither a file nor a folder; a file throws, and
        /// nothing here is logged or caught.
        /// </summary>
        public IEnumerable<Tuple<long, DateTime, string>> GetVersionsForDeletedFileOnRepo(ISCVersion targetVersion, string tempPath, string name)
        {
            List<Tuple<long, DateTime, string>> allVersions = new List<Tuple<long, DateTime, string>>();

            if (Item is ISourceControlFile)
            {
                LogHelper.LogInformation("(NativeSC.cs): throwing exception - get GetListOfChangesForVersion  attempted on a file");
                throw new Exception("This is intended for root folder");
            }

            ISourceControlFolder folder = Item as ISourceControlFolder;
            if (folder != null)
            {
                // Materialises the sequence with ToList so the result does not depend on the
                // folder once returned.
                allVersions = folder.GetListOfVersionForDeletedFile(targetVersion.VersionNumber, tempPath, name).ToList();
            }
            return allVersions;
        }

        /// <summary>
        /// Gets selected item for revision one time
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="selectedVersion"></param>
        /// <param name="temporaryFolderPath"></param>
        public void GetScriptForSelectedItem(string itemName, ISCVersion selectedVersion, string temporaryFolderPath)
        {
            // Requires a folder. No lock is taken and no response is checked; files are written by
            // the folder call into the given temporary path.
            ISourceControlFolder root = Item as ISourceControlFolder;

            root.GetSelectedItemForRevision(selectedVersion.VersionNumber, itemName, temporaryFolderPath );
        }

        /// <summary>
        /// Gets latest version of the script from source control
        /// </summary>
        public string GetLatestScript()
        {
            // tempPath is declared outside the try so that the finally block can remove whatever
            // temporary folder was created.
            m_parent.NativeLock.WaitOne();
            string tempPath = null;
            try
            {
                if (CanUseSourceControl())
                {
                    // Check if control item is project
                    if (Item is ISourceControlFolder)
                    {
                        LogHelper.LogInformation("(NativeSC.cs) GetLatestScript: throwing exception - get latest attempted on a folder.");
                        throw new Exception("(NativeSC.cs) GetLatestScript: Cannot get folder.");
                    }

                    // The scripting methods only work if SourceControlFile.GetLatestVersion() is within a temporary directory
                    // other than the one where file already exists in working directory. This is because file is set to read-only by VSS only.
                    // Workaround is to get a file in a temp directory outside of repository then read content then cleanup folder after getting content
                    tempPath = SCCHelper.CreateTempFolder();
                    // The expected file is the item's file name inside the fresh temporary folder,
                    // taken from Location.
                    string tempFilePath = Path.Combine(tempPath, Path.GetFileName(Location));
                    
                    // The latest version is fetched into the temporary folder rather than the
                    // working folder, and then read from there.
                    ISourceControlResponse result = ((ISourceControlFile)Item).GetLatestVersion(tempPath, true);
                    if (result.IsError)
                        throw new SourceControlOperationFailedException(result);

                    // When the file marked for deletion, bypass reading the file
                    if(result.IsWarning && result.WarningMessage.Contains("File doesn't exists on repository:"))
                    {
                        // A warning that the file is missing from the repository yields an empty
                        // script instead of an attempt to open a file that was not written.
                        return string.Empty;
                    }

                    // Read-only access is enough, since the file is only read and is deleted along
                    // with its folder in finally.
                    using (Stream stream = new FileStream(tempFilePath, FileMode.Open, FileAccess.Read))
                    {
                        using (StreamReader streamReader = new StreamReader(stream))
                            return streamReader.ReadToEnd();
                    }
                }
            }
            catch (SourceControlOperationFailedException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Exception: register in the log
                LogHelper.LogException("(NativeSC.cs) GetLatestScript: Error getting latest version.", e);

                // Other failures fall back to a plain Get of the file into its working location.
                // The method then continues past the try block and returns null, because no
                // content is read on this path.
                LogHelper.LogInformation("(NativeSC.cs) GetLatestScript: Attempting workaround get.");
                // Attempt workaround
                ISourceControlResponse result = ((ISourceControlFile)Item).Get(true);
                if (result.IsError)
                    throw new SourceControlOperationFailedException(result);
            }
            finally
            {
                // The mutex is released before the temporary folder is deleted. Deletion errors
                // are swallowed, so cleanup never hides the result or the original exception.
                m_parent.NativeLock.ReleaseMutex();

                if (!string.IsNullOrEmpty(tempPath))
                    SCCHelper.DeleteFolderNoException(tempPath);
            }
            
            // Reached only after the fallback Get succeeds, or if CanUseSourceControl were false.
            return null;
        }

        /// <summary>
        /// Gets the specified version.
        /// This functioning similar to GetLatest
        /// </summary>
        /// <param name="path">Destination path</param>
        /// <param name="version">Version of the appropriate source element</param>
        public void GetFileByVersion(string path, long version)
        {
            m_parent.NativeLock.WaitOne();
            try
            {
                if (!CanUseSourceControl())
                    return;

                // Check if control item is project
                if (Item is ISourceControlFolder)
                {
                    LogHelper.LogInformation("(NativeSC.cs): throwing exception - get by version attempted on a folder");
                    throw new Exception("Cannot get folder");
                }

                ISourceControlVersion pVersion = null;

                #region find version

                // Linear search for the requested version number among the file's history; the
                // first match wins.
                foreach (ISourceControlVersion v in ((ISourceControlFile)Item).Versions)
                {
                    if (v.VersionNumber == version)
                    {
                        pVersion = v;
                        break;
                    }
                }

                // A version number not present in the history is an error, not a silent no-op.
                if (pVersion == null)
                {
                    string message = StringUtility.Format(Properties.Resources.VERSION_DOES_NOT_EXIST, version);
                    LogHelper.LogInformation(StringUtility.Format("(NativeSC.cs): throwing exception - {0}", message));
                    throw new Exception(message);
                } 

                #endregion

                // Writes that version to the caller's path, not to the working folder.
                ISourceControlResponse result = ((ISourceControlFile)Item).GetByVersion(pVersion, path, true);
                if (result.IsError)
                    throw new SourceControlOperationFailedException(result);

                // Invalidate is called after the file is written. GC.Collect follows, and the same
                // pair ends both GetByVersion overloads.
                m_system.Implementor.Invalidate();
                GC.Collect();
            }
            finally
            {
                m_parent.NativeLock.ReleaseMutex();
            }
        }

        public ISCItem GetByVersion(string label)
        {
            m_parent.NativeLock.WaitOne();
            try
            {
                if (!CanUseSourceControl())
                    return null;

                if (Item is ISourceControlFolder)
                {
                    // Temp path to get all files from labeled source control item
                    string path = Path.Combine(Path.GetTempPath(), "LabelPath");

                    // All labelled content goes to a single fixed folder named LabelPath under the
                    // system temp directory, so successive calls reuse and overwrite it.
                    if (Directory.Exists(path))
                    {
                        // Files are deleted first, after their read-only flags are cleared. The
                        // loop below then removes the now-empty subdirectories, leaving the
                        // LabelPath folder itself in place.
                        ClearReadOnlyDirectory(path);
                        //if folder exist, delete folder
                        var di = new DirectoryInfo(path);

                        foreach (DirectoryInfo direct in di.GetDirectories())
                        {
                            direct.Delete(true);
                        }
                    }
                    else
                    {
                        //create new folder
                        Directory.CreateDirectory(path);
                    }

                    // For a folder the labelled content goes to the temp LabelPath folder.
                    ISourceControlResponse result = ((ISourceControlFolder) Item).GetByLabel(label, path, true, true);
                    if (result.IsError)
                        throw new SourceControlOperationFailedException(result);
                }
                else
                {
                    // A file is fetched by label straight into its parent's local path,
                    // overwriting the working copy.
                    ISourceControlResponse result = ((ISourceControlFile) Item).GetByLabel(label, Item.Parent.LocalPath, true);
                    if (result.IsError)
                        throw new SourceControlOperationFailedException(result);
                }

                // Returns this item itself, not a wrapper of the fetched content.
                m_system.Implementor.Invalidate();
                GC.Collect();
                return this;
            }
            finally
            {
                m_parent.NativeLock.ReleaseMutex();
            }
        }

        public ISCItem GetByVersion(long versionNumber, string tempLocalPath)
        {
            m_parent.NativeLock.WaitOne();
            try
            {
                if (!CanUseSourceControl())
                    return null;

                ISourceControlVersion pVersion = null;
                // Works for both folders and files by scanning Item.Versions; a missing number
                // throws, is logged and rethrown.
                foreach (ISourceControlVersion version in Item.Versions)
                {
                    if (version.VersionNumber == versionNumber)
                    {
                        pVersion = version;
                        break;
                    }
                }

                if (pVersion == null)
                    throw new Exception(StringUtility.Format(SelsaRen.SourceControl.SC.Properties.Resources.VERSION_DOES_NOT_EXIST, versionNumber));

                ISourceControlResponse result;
                ISourceControlFolder folder = Item as ISourceControlFolder;
                // Folders are fetched with the extra flag used for folder gets here; files use the
                // three-argument overload.
                if (folder != null)
                    result = folder.GetByVersion(pVersion, tempLocalPath, true, true);
                else
                    result = ((ISourceControlFile)Item).GetByVersion(pVersion, tempLocalPath, true);

                if (result.IsError)
                    throw new SourceControlOperationFailedException(result);

                m_system.Implementor.Invalidate();
                GC.Collect();
                return this;
            }
            catch (Exception e)
            {
                // Exception: register in the log
                LogHelper.LogException("(NativeSC.cs): GetByVersion()", e);
                //And rethrow it
                throw;
            }
            finally
            {
                m_parent.NativeLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Adds label to item.
        /// </summary>
        /// <param name="label">Label.</param>
        /// <param name="comment">Comment.</param>
        public void AddLabel(string label, string comment)
        {
            m_parent.NativeLock.WaitOne();
            try
            {
                if (!CanUseSourceControl())
                    return;

                ISourceControlResponse result;
                // The label is applied at the item's current Version, whether it is a folder or a
                // file.
                if (Item is ISourceControlFolder)
                    result = ((ISourceControlFolder) Item).AddLabel(label, ((ISourceControlFolder) Item).Version, comment);
                else
                    result = ((ISourceControlFile)Item).AddLabel(label, ((ISourceControlFile)Item).Version, comment);

                if (result.IsError)
                    throw new SourceControlOperationFailedException(result);

                // Refreshes the item so its Labels reflect the new label.
                Item.Refresh(false);
            }
            catch (Exception e)
            {
                LogHelper.LogException("(NativeSC.cs) AddLabel:", e);
                throw;
            }
            finally
            {
                m_parent.NativeLock.ReleaseMutex();
            }
        }

        /// <summary>
        /// Returns true unconditionally, so the early-return branches guarded by it in its callers
        /// are not taken.
        /// </summary>
        private bool CanUseSourceControl()
        {
            return true;
        }

        /// <summary>
        /// Recursively clears attributes on and deletes every file under targetDir, but leaves all
        /// directories in place; callers delete directories separately.
        /// </summary>
        protected void ClearReadOnlyDirectory(string targetDir)
        {
            System.IO.Directory.GetFiles(targetDir).ToList().ForEach(f =>
            {
                System.IO.File.SetAttributes(f, FileAttributes.Normal);
                System.IO.File.Delete(f);
            });
            // Recurses into each subdirectory, so files at any depth are removed.
            System.IO.Directory.GetDirectories(targetDir).ToList().ForEach(ClearReadOnlyDirectory);

        }
    }
}
