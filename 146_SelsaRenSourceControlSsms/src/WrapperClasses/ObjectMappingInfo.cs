using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.SC.Utility;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlUI;
using SelsaRen.Common.SourceControl.Exceptions;
using LogHelper = SelsaRen.SourceControl.SC.LogHelper;
using DatabaseModel = SelsaRen.Common.SC.DatabaseModel;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Maps one database object (schema, name, type) onto its repository, local, last-changes and
    /// custom-script paths. Equality and hashing use only schema, name and type, so two instances
    /// for different databases compare equal.
    /// </summary>
    internal class ObjectMappingInfo : MappedObjectInfoBase, IObjectMappingInfo, IMappedObject
    {
        /// <summary>
        /// Reference to object's cached information
        /// </summary>
        private readonly NamedObject m_namedObject;

        /// <summary>
        /// Schema name
        /// </summary>
        private readonly string m_schema;

        /// <summary>
        /// Object name
        /// </summary>
        private readonly string m_objectName;

        /// <summary>
        /// Database object type
        /// </summary>
        private readonly SqlObjClass m_objectType;

        /// <summary>
        /// Database the object belongs to
        /// </summary>
        private readonly IDatabaseMappingInfo m_database;

        /// <summary>
        /// Custom checkin script path that is relative to repo folder
        /// </summary>
        private readonly string m_relativePathCustomScript;

        /// <summary>
        /// Native SC object for the SourceControlExtended class to work with
        /// </summary>
        private ISCItem m_sourceControlItem;
        private bool m_objectModified;



        #region Constructor
        public ObjectMappingInfo(IDatabaseMappingInfo dmi, string schema, string name, SqlObjClass type)
        {
            m_schema = schema;
            m_objectName = name;
            m_objectType = type;
            m_database = dmi;

            // The cached-status key is built once here, so later changes to the database mapping's
            // server or database name do not reach it.
            m_namedObject = new NamedObject(dmi.DatabaseInfo.ServerName, dmi.DatabaseInfo.DatabaseName, type, schema, name);
        }

        /// <summary>
        /// With hasInsertScript left at its default, a call with four arguments resolves to the
        /// four-parameter constructor instead of this one.
        /// </summary>
        public ObjectMappingInfo(IDatabaseMappingInfo dmi, string schema, string name, SqlObjClass type, bool hasInsertScript = false ) : this(dmi, schema, name, type)
        {
            HasInsertScript = hasInsertScript;
        }

        public ObjectMappingInfo(IDatabaseMappingInfo dmi, string schema, string name, SqlObjClass type, string relativePathCustomScript ) : this(dmi, schema, name, type)
        {
            m_relativePathCustomScript = relativePathCustomScript;
        }
        #endregion


        #region Properties
        /// <summary>
        /// Schema of the object if any, else null or empty string
        /// </summary>
        public string Schema
        {
            get { return m_schema; }
        }

        /// <summary>
        /// Object name (without schema)
        /// </summary>
        public string Name
        {
            get { return m_objectName; }
        }

        /// <summary>
        /// Object name, potentially qualified with schema
        /// </summary>
        public string QualifiedName
        {
            get
            {
                if (string.IsNullOrEmpty(m_schema))
                {
                    return m_objectName;
                }

                return string.Format("{0}.{1}", m_schema, m_objectName);
            }
        }

        /// <summary>
        /// Type of the object
        /// </summary>
        public SqlObjClass ObjectType
        {
            get { return m_objectType; }
        }

        /// <summary>
        /// Identifier whether table has insert script or not
        /// </summary>
        public bool HasInsertScript { get; set; }

        /// <summary>
        /// Associated named object with this mapping
        /// </summary>
        public override NamedObject NamedObject
        {
            get { return m_namedObject; }
        }

        /// <summary>
        /// Database that the object belongs to
        /// </summary>
        public IDatabaseMappingInfo Database
        {
            get { return m_database; }
        }

        /// <summary>
        /// Derived from this instance and returns structure
        /// </summary>
        public SqlObjectInfo SqlObjectInfo
        {
            get
            {
                return new SqlObjectInfo(ObjectType, Database.DatabaseInfo.ServerName,
                    Database.DatabaseInfo.DatabaseName, Schema, Name);
            }
        }

        /// <summary>
        /// Returns source control system for the database the object belongs to, suitable for calling from SourceControlExtHelper
        /// </summary>
        public ISourceControlSystem SourceControlSystemForSCE
        {
            get { return m_database.SourceControlSystemForDB; }
        }

        /// <summary>
        /// Returns source control item for the mapped object
        /// </summary>
        public ISCItem SourceControlItemForSCE
        {
            get
            {
            // SCItem per database doesn't have information about user, password etc..
            if (!SelsaRen.SourceControl.SC.SourceControlExtHelper.SCSystemIsPasswordValid(m_sourceControlItem))
            {
                m_sourceControlItem = null;
                LogHelper.LogInformation("We have different user/pass for NativeSCSystem and for SCImplementator.");
            } 
            else if (m_sourceControlItem != null 
                     && m_database.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel
                     && !SourceControlExtHelper.SCSystemIsRepositoryChanged(m_sourceControlItem.SourceControl, m_database.DatabaseSCConnectionInfo.SourceControlFolder))
            {
                m_sourceControlItem = null;
                LogHelper.LogInformation("We have different local repositories maping remote with same user.");
            }
            // Force it to be again always refreshing
            if (m_sourceControlItem != null)
            {
                m_sourceControlItem = null;
            }
 
            // With the reset above this branch is never entered, so the reuse path and its
            // NullReferenceException handling do not run.
            if (m_sourceControlItem != null)
            {
                try
                {
                    // First, try to do avoid fetching SCItem for the object again, and reuse the existing one
                    var pretendingToBeNativeSCItem = m_sourceControlItem as NativeSCItem;
                    if (pretendingToBeNativeSCItem != null && pretendingToBeNativeSCItem.Item == null)
                    {
                        LogHelper.LogWarning("A native SC item is a null reference");
                        throw new NullReferenceException("A native SC item is a null reference");
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(StringUtility.Format("Error fetching corresponding SCItem for {0}", QualifiedName), ex);
                    m_sourceControlItem = null;
                
                }
            }
           
           if (m_sourceControlItem == null)
            {
                try
                {
                    string p = RepositoryPath;
                    // Non-native systems are keyed by "repositoryPath|localPath", and native ones
                    // by the repository path alone.
                    if (!m_database.DatabaseSCConnectionInfo.IsNative)
                    {
                        p = StringUtility.Format("{0}|{1}", RepositoryPath, LocalPath);
                    }

                    // While checked objects are compared with source, a native item is fetched
                    // only if its key is already in the refresh hash, which avoids a lookup per
                    // object.
                    if (Utility.IsProcessingCheckedObjects &&
                        (Utility.ScOperation == MappedAction.GetLatest) &&
                        m_database.DatabaseSCConnectionInfo.IsNative == true && !SourceControlExtHelper.HashForSCRefresh.ContainsKey(p))
                    {
                        m_sourceControlItem = null;
                        return null;
                    }
                    m_sourceControlItem = SourceControlSystemForSCE.GetItem(p);
                    // A native item can come back with no location, and it then gets the computed
                    // local path.
                    if (m_sourceControlItem != null
                        && m_database.DatabaseSCConnectionInfo.IsNative
                        && string.IsNullOrEmpty(m_sourceControlItem.Location))
                    {
                        m_sourceControlItem.Location = LocalPath;
                    }
                    
                    return m_sourceControlItem;
                }
                catch(Exception ex)
                {
                    LogHelper.LogException("Error getting SQLTreeNode ISourceControlItem; ", ex);
                    // The order of these checks matters: repository-availability errors are
                    // rethrown as RepoAvailabilityException, and bad-password errors keep their
                    // original stack.
                    if (SourceControlExtHelper.SCErrorIsCausedBySC(ex.Message))
                    {
                        throw new RepoAvailabilityException(ex.Message);
                    }
                    else if (SourceControlExtHelper.SCErrorIsCausedByBadPassword(ex.Message))
                    {
                        throw;
                    }
                    else if (ex.Message.ToLower(System.Globalization.CultureInfo.InvariantCulture) == "invalid password" ||
                             ex.Message.ToLowerInvariant().Contains("authorization failed")) 
                    {
                        // For a native connection the system is reconnected once and the item is
                        // fetched again. If that fetch fails, the error is logged and the method
                        // falls through to return null.
                        if (m_database.DatabaseSCConnectionInfo != null && m_database.DatabaseSCConnectionInfo.IsNative)
                        {
                            try
                            {
                                (SourceControlSystemForSCE as NativeSCControl).Disconnect(m_database.DatabaseSCConnectionInfo);
                                (SourceControlSystemForSCE as NativeSCControl).Open(m_database.DatabaseSCConnectionInfo);

                                // At this point mapping object exists.
                                // We cannot do Execute as it will overwrite the SourceControlItem of this (ObjectMappingInfo) instance with requested operation.
                                m_sourceControlItem = SourceControlSystemForSCE.GetItem(RepositoryPath);
                                if (m_sourceControlItem != null && string.IsNullOrEmpty(m_sourceControlItem.Location))
                                {
                                    m_sourceControlItem.Location = LocalPath;
                                }
                                return m_sourceControlItem;
                            }
                            catch(Exception e)
                            {
                                LogHelper.LogException("TreeNodes.cs, SourceControlItem inter", e);
                            }
                        }
                    }
                    
                    // The unavailable-server warning is shown at most once, because the flag is
                    // cleared after the first message box.
                    if (SourceControlExtHelper.ShowWarningAboutSCUnavailableServer)
                    {
                        if (ex.Message.Contains("Unable to connect to the remote server") ||
                            ex.Message.Contains("Could not open a connection to SQL Server")||
                            ex.Message.Contains("HTTP code 404: Not Found"))
                        {
                            SelsaRen.Common.SourceControl.UI.MetroMessageSC.Warning(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow, ex.Message, MessageBoxButtons.OK);
                            SourceControlExtHelper.ShowWarningAboutSCUnavailableServer = false;
                        }
                    }
                }
                return null;
            }
           else
           {
               return m_sourceControlItem;
           }

            }
            set
            {
                m_sourceControlItem = value ;
            }
        }

        /// <summary>
        /// Path of the object in remote source control.
        /// </summary>
        public string RepositoryPath
        {
            get
            {
                var projPath = m_database.DatabaseSCConnectionInfo.ProjectPath;
                // Returns null or empty unchanged when no project path is set. Otherwise the
                // result is a forward-slash path, for example "$/Proj" plus "Tables\dbo.T.sql"
                // gives "$/Proj/Tables/dbo.T.sql".
                if (string.IsNullOrEmpty(projPath))
                {
                    return projPath;
                }

                var sb = new System.Text.StringBuilder(projPath);
                if (!projPath.EndsWith("/"))
                {
                    sb.Append("/");
                }

                var relPath = RelativePath;
                for (int i = 0; i < relPath.Length; ++i)
                {
                    var chr = relPath[i];
                    if (chr == '\\')
                    {
                        sb.Append('/');
                    }
                    else
                    {
                        sb.Append(chr);
                    }
                }

                return sb.ToString();
            }
        }


        /// <summary>
        /// Local path of the object in current local repository. 
        /// </summary>
        public string LocalPath
        {
            get
            {
                var sourceControlFolder = m_database.ScConnectionInfo.ScConnectionInfo.SourceControlFolder;

                // For Subversion the project path, without '$' and with local delimiters, is
                // appended to the folder by plain concatenation with no separator added, so the
                // folder needs to end with one.
                if (m_database.ScConnectionInfo.ScConnectionInfo.SourceControlType == "Subversion" && !string.IsNullOrEmpty(m_database.ScConnectionInfo.ScConnectionInfo.ProjectPath))
                {
                    var path = m_database.ScConnectionInfo.ScConnectionInfo.ProjectPath.Replace("$", string.Empty);

                    sourceControlFolder += path.Replace('/', SelsaRen.Common.SourceControl.Helpers.PathHelper.LocalDelimiter);
                }
                

                return System.IO.Path.Combine(sourceControlFolder, RelativePath);
            }
        }

        /// <summary>
        /// Path of the object in last changes folder. 
        /// </summary>
        public string LastChangesPath
        {
            get
            {
                var lastChangesFolder = m_database.ScConnectionInfo.ScConnectionInfo.LastChangesFolder;

                // Path.Combine throws on null or invalid path characters, and then an empty string
                // is returned after logging.
                try
                {
                    return System.IO.Path.Combine(lastChangesFolder, RelativePath);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(string.Format("PROBLEM WITH OBJECT::Root path: {0}; RelativePath: {1}; ObjectName: {2}", lastChangesFolder, RelativePath, Name), ex);
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Path of the object in source control folder. 
        /// </summary>
        public string SourceControlPath
        {
            get
            {
                var sourceControlFolder = m_database.ScConnectionInfo.ScConnectionInfo.SourceControlFolder;

                try
                {
                    return System.IO.Path.Combine(sourceControlFolder, RelativePath);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(string.Format("PROBLEM WITH OBJECT::Root path: {0}; RelativePath: {1}; ObjectName: {2}", sourceControlFolder, RelativePath, Name), ex);
                    return string.Empty;
                }
            }
        }

        public bool ObjectModified
        {
            get { return m_objectModified; }
            set { m_objectModified = value; }
        }

        /// <summary>
        /// Path of the object in custom scripts folder. 
        /// </summary>
        public string CustomScriptsPath
        {
            get
            {
                string baseDir;
                string customScriptsDirName;
                // The "MigrationScripts\" or "CustomScripts\" prefix is removed so that the rest
                // is relative to the matching base folder. For example "CustomScripts\a.sql"
                // becomes "a.sql". A RelativePath shorter than the prefix throws inside the try
                // and yields an empty string.
                if (RelativePath.StartsWith("MigrationScripts"))
                {
                    baseDir = m_database.MigrationScriptsPath;
                    customScriptsDirName = "MigrationScripts";
                }
                else
                {
                    baseDir = m_database.ScConnectionInfo.ScConnectionInfo.CustomScriptsFolderLocation;
                    customScriptsDirName = "CustomScripts";
                }

                try
                {
                    return System.IO.Path.Combine(baseDir, RelativePath.Remove(0, string.Format("{0}\\", customScriptsDirName).Length));
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(string.Format("PROBLEM WITH File::Root path: {0}; RelativePath: {1}; ObjectName: {2}", baseDir, RelativePath.Remove(0, string.Format("{0}\\", customScriptsDirName).Length), Name), ex);
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Path of the object relative to some root. Works for the case of SC location, SC last changes location and custom scripts
        /// location.
        /// </summary>
        public string RelativePath
        {
            get
            {
                // Because of table script and table script with inserts, we have two SQLObjectMaps sharing the same file path
                string path;

                // A table with inserts and a table without them share the "Table" map entry, so
                // both resolve to one file.
                if (ObjectType == (SqlObjClass)CustomSqlObjClass.Table)
                {
                    path = m_database.Map["Table"].BuildFileName(m_database.DatabaseInfo.ServerName, m_database.DatabaseInfo.DatabaseName, Schema, Name); // With Inserts == Without Inserts                    
                }
                else if (ObjectType == SqlObjClass.All)
                {
                    // Custom scripts (type None) have no map entry and use the path given to the
                    // constructor, which is null for the other constructors.
                    path = m_relativePathCustomScript;
                }
                else
                {
                    path = m_database.Map[ObjectType].BuildFileName(m_database.DatabaseInfo.ServerName, m_database.DatabaseInfo.DatabaseName, Schema, Name);
                }

                return path;
            }
        }

        /// <summary>
        /// Path of last known location of SC item for renamed objects. 
        /// </summary>
        public string OldObjectName { get; set; }

        /// <summary>
        /// true when migration script is being edited, false otherwise
        /// </summary>
        public bool MigrationScriptIsBeingEdited { get; set; }

        /// <summary>
        /// gets migration unique id
        /// </summary>
        public Guid MigrationScriptUniqueId { get; set; }
        #endregion Properties

        /// <summary>
        /// Updates associated UI elements which provide visual feedback about status of the object
        /// </summary>
        /// <param name="nodeContext"></param>
        /// <param name="node"></param>
        public void UpdateTreeNode(INodeInfo nodeContext, TreeNode node)
        {
            try
            {
                base.UpdateTreeNode(node, nodeContext);

                // The shared model draws icons from cached checkout status, and the dedicated
                // model uses only the ObjectModified flag.
                if(WrapperContainer.GetDatabaseMapping(nodeContext.Server,nodeContext.Database).DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel)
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
        /// Updates associated UI element for the object
        /// </summary>
        public void UpdateNodeImage()
        {
            ObjectStatus status = Utility.CacheCore[NamedObject];
            
            // Without a cached status, the object is unmapped instead of drawing a stale icon.
            if (status == null)
            {
                // It happens. There is indeed a situation when an object no longer exists in the context of the database topmost mapped node, that is, the entire database.
                // The only way it ended up here is because the UpdateNodeImage is being called while enumerating objects which exist jointly in cache and in database, which is a massive hit and very unreliable;
                // as the topmost mapped node, the entire database, is being refreshed so often, and the call is not redundant because after refresh the mapped status won't necessarily be lost for the object,
                // but it may get lost because of the iterations in cache and objects in mapping, the topmost mapping object may at that time not exist anymore in cache even though expected to, and the call ends up here.
                UnmapObject();
                return;
            }

            UpdateNodeImage(status.CheckoutStatus);
        }

        /// <summary>
        /// Get node's image.
        /// </summary>
        /// <returns></returns>
        public Image GetNodeImage()
        {
            if (Utility.CacheCore[NamedObject] != null)
                return GetNodeImage(true);
            else
                return null;
        }

        /// <summary>
        /// Get node's image in the form of icon.
        /// </summary>
        /// <returns></returns>
        public Icon GetNodeImageAsIcon()
        {
            // GetNodeImage returns null when the object is not cached, and so does this. The
            // HICON from GetHicon is destroyed after the icon is copied.
            Image image = GetNodeImage();
            if (image == null)
            {
                return null;
            }
            using (Bitmap b = new Bitmap(image))
            {
                IntPtr hIcon = b.GetHicon();
                try
                {
                    using (Icon icon = Icon.FromHandle(hIcon))
                    {
                        return (Icon)icon.Clone();
                    }
                }
                finally
                {
                    DestroyIcon(hIcon);
                }
            }
        }

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so subclasses never compare equal to this class.
            if (obj.GetType() != typeof(ObjectMappingInfo))
            {
                return false;
            }
            return Equals((ObjectMappingInfo)obj);
        }

        protected bool Equals(ObjectMappingInfo other)
        {
            return string.Equals(m_schema, other.m_schema) && string.Equals(m_objectName, other.m_objectName) && m_objectType == other.m_objectType;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = m_schema != null ? m_schema.GetHashCode() : 0;
                // m_objectName must not be null here, unlike m_schema, which is guarded above.
                hashCode = (hashCode * 397) ^ m_objectName.GetHashCode();
                hashCode = (hashCode * 397) ^ m_objectType.GetHashCode();
                return hashCode;
            }
        }

        private void UpdateNodeImageDedicatedModel()
        {
            UpdateNodeImageForDedicatedModel(ObjectModified? MappedStatus.EditedBySelf: MappedStatus.CheckedIn);
        }

        private void UpdateNodeImageForDedicatedModel(MappedStatus status )
        {
            UpdateNodeImage(status);
        }
    }
}
