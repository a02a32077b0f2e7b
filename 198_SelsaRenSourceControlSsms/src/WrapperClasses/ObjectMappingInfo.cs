using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Helpers;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.SC.Utility;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using LogHelper = SelsaRen.SourceControlTool.LogHelper;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Object tree node
    /// </summary>
    internal class ObjectMappingInfo : MappedObjectInfoBase
    {
        #region Fields

        private readonly NamedObject m_namedObject;
        private readonly string m_schema;
        private readonly string m_objectName;
        private readonly SqlObjClass m_objectType;
        private readonly DatabaseMappingInfo m_database;
        private ISCItem m_sourceControlItem;
        private bool m_objectModified;

        #endregion
        #region Constructors

        /// <summary>
        /// Creates a new instance of ObjectMappingInfo.
        /// </summary>
        /// <param name="dbi">Database mapping that the object belongs to.</param>
        /// <param name="schema">Object schema name.</param>
        /// <param name="name">Object name.</param>
        /// <param name="type">Object type.</param> 
        /// <param name="hasInsertScript">Determines if the object has an insert script.</param>
        public ObjectMappingInfo(DatabaseMappingInfo dbi, string schema, string name, SqlObjClass type, bool hasInsertScript = false)
        {
            m_schema = schema;
            m_objectName = name;
            m_objectType = type;
            m_database = dbi;
            HasInsertScript = hasInsertScript;
            m_namedObject = new NamedObject(dbi.ServerName, dbi.DatabaseName, type, schema, name);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the object's schema name.
        /// </summary>
        public string Schema
        {
            get { return m_schema; }
        }

        /// <summary>
        /// Gets the object name.
        /// </summary>
        public string ObjectName
        {
            get { return m_objectName; }
        }

        /// <summary>
        /// Gets the qualified object name.
        /// </summary>
        public string QualifiedName
        {
            get 
            { 
                if (!string.IsNullOrEmpty(m_schema))
                {
                    return string.Format("{0}.{1}", m_schema, m_objectName);
                }
                else
                {
                    return m_objectName;
                }
            }
        }

        /// <summary>
        /// Gets the object type.
        /// </summary>
        public SqlObjClass ObjectType
        {
            get { return m_objectType; }
        }

        /// <summary>
        /// Gets the object type name.
        /// </summary>
        public string ObjectTypeName
        {
            get { return MetadataUtilities.GetObjectTypeName(m_objectType); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the specific object has an INSERT script.
        /// </summary>
        public bool HasInsertScript { get; set; }

        /// <summary>
        /// Gets the internal domain object corresponding to this object.
        /// </summary>
        public override NamedObject NamedObject
        {
            get { return m_namedObject; }
        }

        /// <summary>
        /// Gets the database mapping object that contains this object.
        /// </summary>
        public DatabaseMappingInfo Database
        {
            get { return m_database; }
        }

        /// <summary>
        /// Gets the SqlObjectInfo containing server, database, schema, object name and sql object type defined in this mapping object. 
        /// </summary>
        public SqlObjectInfo SqlObjectInfo
        {
            get
            {

                var nodeInfo = new SqlObjectInfo(ObjectType, Database.ServerName, Database.DatabaseName, Schema, ObjectName);
                return nodeInfo;
            }
        }

        /// <summary>
        /// Gets the Native source control system instance.
        /// </summary>
        public ISourceControlSystem SourceControlSystemForSCE 
        {
            get
            {
                return m_database.SourceControlSystemForDB;
            }
        }

        /// <summary>
        /// Gets the source control item.
        /// </summary>
        public ISCItem SourceControlItemForSCE
        {
            get
            {
                // Password and repository checks run first so a stale cached item is dropped
                // before the refresh and item-validity checks below.
                if ((!SourceControlExtHelper.SCSystemIsPasswordValid(m_sourceControlItem)))
                {
                    m_sourceControlItem = null;
                    LogHelper.LogInformation("We have differenet user/pass for NativeSCSystem and for SCImplementator.");
                }
                else if (m_sourceControlItem != null &&
                    (m_database.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Dedicated) &&
                    !SourceControlExtHelper.SCSystemIsRepositoryChanged(m_sourceControlItem.SourceControl, m_database.DatabaseSCConnectionInfo.SourceControlFolder))
                {
                    m_sourceControlItem = null;
                    LogHelper.LogInformation("We have different local repositories maping remote with same user.");
                }

                // A refresh-triggered fetch always bypasses the cached item and asks the source
                // control system again.
                if (SourceControlExtHelper.FetchIsCausedByRefresh && m_sourceControlItem != null)
                {
                    m_sourceControlItem = null;
                }

                if (m_sourceControlItem != null)
                {
                    try
                    {
                        // A native item whose inner Item is null is treated as broken; the throw
                        // only routes it to the catch, which drops the cache and refetches.
                        NativeSCItem nscItem = m_sourceControlItem as NativeSCItem;
                        if (nscItem != null)
                        {
                            if (nscItem.Item == null)
                            {
                                LogHelper.LogWarning("A native SC item is a null reference");
                                throw new NullReferenceException("A native SC item is a null reference");
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        LogHelper.LogException(StringUtility.Format("Error fetching corresponding SCItem for {0}", this.QualifiedName), exc);
                        m_sourceControlItem = null;
                    }
                }

                if (m_sourceControlItem == null)
                {
                    try
                    {
                        string path = RepositoryPath;

                        if (!m_database.DatabaseSCConnectionInfo.IsNative)
                        {
                            // Non-native systems look up items by "repositoryPath|localPath", e.g.
                            // "svn/db/t.sql|C:\work\db\t.sql".
                            path = StringUtility.Format("{0}|{1}", path, LocalPath);
                        }

                        // During a Get over checked objects, native items not queued for refresh
                        // are skipped and the property returns null.
                        if (Utility.IsProcessingCheckedObjects && Utility.ScOperation == MappedAction.Get &&
                            m_database.DatabaseSCConnectionInfo.IsNative &&
                            !SourceControlExtHelper.HashForSCRefresh.ContainsKey(path))
                        {
                            m_sourceControlItem = null;
                        }
                        else
                        {
                            m_sourceControlItem = SourceControlSystemForSCE.GetItem(path);
                                
                            // Native items may come back without a location; the working-folder
                            // path is filled in so later file operations have one.
                            if ((m_sourceControlItem != null && m_database.DatabaseSCConnectionInfo.IsNative) && string.IsNullOrEmpty(m_sourceControlItem.Location))
                            {
                                m_sourceControlItem.Location = LocalPath;
                            }
                        }

                        return m_sourceControlItem;
                    }
                    // get corresponding SCItem
                    catch (Exception ex)
                    {
                        LogHelper.LogException("Error getting SQLTreeNode ISourceControlItem; ", ex);
                        if (SourceControlExtHelper.SCErrorIsCausedBySC(ex.Message))
                        {
                            // Repository-unavailable errors are rethrown as
                            // RepoAvailabilityException; bad-password errors propagate unchanged.
                            throw new RepoAvailabilityException(ex.Message);
                        }
                        if (SourceControlExtHelper.SCErrorIsCausedByBadPassword(ex.Message))
                        {
                            throw;
                        }
                        if (ex.Message.ToLower(CultureInfo.InvariantCulture) == "invalid password" || ex.Message.ToLowerInvariant().Contains("authorization failed"))
                        {
                            if (m_database.DatabaseSCConnectionInfo != null && m_database.DatabaseSCConnectionInfo.IsNative)
                            {
                                try
                                {
                                    ((NativeSCControl)SourceControlSystemForSCE).Disconnect(m_database.DatabaseSCConnectionInfo);
                                    ((NativeSCControl)SourceControlSystemForSCE).Open(m_database.DatabaseSCConnectionInfo);
                                    // After reconnecting, the item is fetched once more; a
                                    // further failure is logged and null is returned.
                                    m_sourceControlItem = SourceControlSystemForSCE.GetItem(RepositoryPath);
                                    if (m_sourceControlItem != null && string.IsNullOrEmpty(m_sourceControlItem.Location))
                                    {
                                        m_sourceControlItem.Location = LocalPath;
                                    }
                                    return m_sourceControlItem;
                                }
                                catch (Exception excep)
                                {
                                    LogHelper.LogException("TreeNodes.cs, SourceControlItem inter", excep);
                                }
                            }
                        }
                        if (SourceControlExtHelper.ShowWarningAboutSCUnavailableServer)
                        {
                            if (ex.Message.Contains("Unable to connect to the remote server") ||
                                ex.Message.Contains("Could not open a connection to SQL Server") ||
                                ex.Message.Contains("HTTP code 404: Not Found"))
                            {
                                // The unavailable-server warning is shown once, then the flag is
                                // cleared so later failures only log.
                                Messages.ShowWarning(ServiceCache.MainShellWindow, ex.Message, GuiStrings.ADDIN_NAME,
                                                     MessageBoxButtons.OK);
                                SourceControlExtHelper.ShowWarningAboutSCUnavailableServer = false;
                            }
                        }

                    }//try-catch
                    // Any other failure yields null; the cached item stays null so the next access
                    // retries.
                    return null;
                }
                else
                    return m_sourceControlItem;
            }
            set { m_sourceControlItem = value; }

        }
        #region SC Paths

        /// <summary>
        /// Gets the path of object in the repository.
        /// </summary>
        public string RepositoryPath
        {
            get
            {
                var projectPath = m_database.DatabaseSCConnectionInfo.ProjectPath;
                // An empty or null project path is returned as is, with no relative part appended.
                if (string.IsNullOrEmpty(projectPath))
                    return projectPath;

                // A quoted, comma-separated project path holds server and credentials; only the
                // server and any path after its first '/' in the second field are kept. At least
                // two fields are assumed.
                if (!m_database.DatabaseSCConnectionInfo.IsNative && projectPath.StartsWith("\"") && projectPath.Contains(","))
                {
                    var repositoryPath = new System.Text.StringBuilder();
                    //strip off user name/password and server
                    var substrings = projectPath.Split(',');
                    var server = substrings[0].Replace("\"", string.Empty).Trim();
                    if (substrings[1].Contains("/"))
                    {
                        //VisualSVN will include the path, strip this off too
                        var post = substrings[1].IndexOf("/");
                        server += substrings[1].Substring(post, substrings[1].Length - post);
                    }
                    repositoryPath.Append(server);
                    repositoryPath.Append("/");

                    var path = RelativePath;
                    foreach (var c in path)
                    {
                        // Backslashes in the relative path become '/' for repository URLs.
                        repositoryPath.Append(c == '\\' ? '/' : c);
                    }
                    return repositoryPath.ToString();
                }

                var repoPath = new System.Text.StringBuilder(projectPath);
                // Adds a single separator, e.g. "$/Proj" + "db\t.sql" gives "$/Proj/db/t.sql".
                if (!projectPath.EndsWith("/"))
                    repoPath.Append("/");
                var p = RelativePath;
                for (var i = 0; i < p.Length; i++)
                {
                    var c = p[i];
                    if (c == '\\')
                        repoPath.Append('/');
                    else
                        repoPath.Append(c);
                }

                return repoPath.ToString();
            }
        }

        /// <summary>
        /// Gets the path of object in the working folder.
        /// </summary>
        public string LocalPath
        {
            get
            {
                //e.g C:\work\
                var workingSCFolder = m_database.ScConnectionInfo.ScConnectionInfo.WorkingFolder;

                if (m_database.ScConnectionInfo.ScConnectionInfo.SourceControlType == "Subversion" &&
                    !string.IsNullOrEmpty(m_database.ScConnectionInfo.ScConnectionInfo.ProjectPath))
                {
                    // For Subversion the project path, minus '$' and with local delimiters, is
                    // appended to the working folder.
                    var replacingWorkignFolder = m_database.ScConnectionInfo.ScConnectionInfo.ProjectPath.Replace("$", string.Empty);
                    workingSCFolder += replacingWorkignFolder.Replace('/', PathHelper.LocalDelimiter);
                }

                var returnValue = Path.Combine(
                    workingSCFolder,
                    RelativePath);

                return returnValue;
            }
        }

        /// <summary>
        /// Gets the path of object in the last changes folder.
        /// </summary>
        public string LastChangesPath
        {
            get
            {
                var rootPath = m_database.ScConnectionInfo.ScConnectionInfo.LastChangesFolder;
                try
                {
                    // Path.Combine throws on invalid path characters; the failure is logged and an
                    // empty string returned instead.
                    return Path.Combine(rootPath, RelativePath);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(string.Format("PROBLEM WITH OBJECT::Root path: {0}; RelativePath: {1}; ObjectName: {2}", rootPath, RelativePath, ObjectName), ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the path of object in the source control folder.
        /// </summary>
        public string SourceControlPath
        {
            get
            {
                var rootPath = m_database.ScConnectionInfo.ScConnectionInfo.SourceControlFolder;
                try
                {
                    return Path.Combine(rootPath, RelativePath);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(string.Format("PROBLEM WITH OBJECT::Root path: {0}; RelativePath: {1}; ObjectName: {2}", rootPath, RelativePath, ObjectName), ex);
                    return string.Empty;
                }
            }
        }

        internal string RelativePath
        {
            get
            {
                // System tables use the "Table" file-name mapping so they are stored like ordinary
                // tables.
                if (ObjectType == SqlObjClass.SystemTable) // special case -> should go as table
                {
                    return m_database.Map["Table"].BuildFileName(m_database.ServerName, m_database.DatabaseName, Schema, ObjectName);
                }
                
                return m_database.Map[ObjectType].BuildFileName(m_database.ServerName, m_database.DatabaseName, Schema, ObjectName);                
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether the specific object has uncommited changes.
        /// </summary>
        public bool ObjectModified
        {
            get { return m_objectModified; }
            set { m_objectModified = value; }
        }
        #region Methods

        /// <summary>
        /// Updates the node state and icon based on the SC item state.
        /// </summary>
        /// <param name="nodeContext"> SQl node initial context information.</param>
        /// <param name="node">SQL node.</param>
        public void UpdateTreeNode(SsmsNodeContext nodeContext, TreeNode node)
        {
            try
            {
                base.UpdateTreeNode(node, nodeContext);
                DatabaseMappingInfo dbMapping =
                WrapperContainer.GetDatabaseMapping(nodeContext.Server, nodeContext.Database);

                if (dbMapping.DatabaseSCConnectionInfo.DatabaseModel != DatabaseModel.Dedicated)
                {
                    UpdateNodeImage();
                }
                else
                {
                    UpdateNodeImageDedicatedModel();
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in UpdateTreeNode:", ex);
            }
        }
         
        /// <summary>
        /// Update the node image to reflect to th current state of the associated object
        /// </summary>
        public void UpdateNodeImage()
        {
            // here we have all the ingredients
            var status = Utility.CacheCore[this.NamedObject];
            if (status == null)
            {
                // Objects with no cache entry are unmapped instead of being given an icon.
                UnmapObject();
                return;
            }
            UpdateNodeImage(status.CheckoutStatus);
        }

        /// <summary>
        /// Get the node image.
        /// </summary>
        /// <returns>Image representing the item status.</returns>
        public Image GetNodeImage()
        {
            var status = Utility.CacheCore[this.NamedObject];
            // Returns null when uncached; GetNodeImageAsIcon then returns null as well.
            return status == null ? null : GetNodeImage(true);
        }

        /// <summary>
        /// Get the node image as an icon.
        /// </summary>
        /// <returns>Icon representing the item status.</returns>
        public Icon GetNodeImageAsIcon()
        {
            var image = GetNodeImage();
            if (image == null)
                return null;
            using (var bitmap = new Bitmap(image))
            {
                // The icon is copied from the HICON from GetHicon, which is then destroyed.
                IntPtr hIcon = bitmap.GetHicon();
                try
                {
                    using (var icon = Icon.FromHandle(hIcon))
                        return (Icon)icon.Clone();
                }
                finally
                {
                    DestroyIcon(hIcon);
                }
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #region overrides
        /// <summary>
        /// Determines if the current instance is equal to the object passed as a parameter.
        /// </summary>
        /// <param name="obj">Object to which to compare the current instance.</param>
        /// <returns>True if the two objects are equal.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Exact type match, so subclasses never compare equal to this class.
            if (obj.GetType() != typeof(ObjectMappingInfo))
                return false;

            return Equals((ObjectMappingInfo)obj);
        }
        
        /// <summary>
        /// Helper method for comparison of two objects.
        /// </summary>
        /// <param name="other">Other objectmappinginfo object.</param>
        /// <returns>True if the objects are the same.</returns>
        protected bool Equals(ObjectMappingInfo other)
        {
            // Server and database are not compared, so same-named objects in different databases
            // are equal.
            return string.Equals(m_schema, other.m_schema) && string.Equals(m_objectName, other.m_objectName) && m_objectType == other.m_objectType;
        }
        
        /// <summary>
        /// Gets the hash code of the current object.
        /// </summary>
        /// <returns>Int representing a hash code.</returns>
        public override int GetHashCode()
        {
            // A null schema throws here although Equals accepts it; 397 is an odd multiplier for
            // mixing the fields.
            int hashCode = m_schema.GetHashCode();
            hashCode = (hashCode * 397) ^ m_objectName.GetHashCode();
            hashCode = (hashCode * 397) ^ m_objectType.GetHashCode();
            return hashCode;
        }
        #endregion
       
        /// <summary>
        /// Update the node image to reflect to th current state of the associated object
        /// </summary>
        private void UpdateNodeImageDedicatedModel()
        {
            // The dedicated model shows only Modified or UpToDate, taken from ObjectModified
            // instead of the cache.
            UpdateNodeImageForDedicatedModel(ObjectModified ? MappedStatus.Modified : MappedStatus.UpToDate);
        }

        /// <summary>
        /// Updates image info for specific node.
        /// </summary>
        /// <param name="status">Status for which to set the database and connection image.</param>
        private void UpdateNodeImageForDedicatedModel(MappedStatus status)
        {
            UpdateNodeImage(status);
        }
#endregion
    }
}
