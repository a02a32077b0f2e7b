using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.CommandBars;

using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SqlMetadata;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.Wrappers;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControlTool;
using SelsaRen.Common.SourceControl.Exceptions;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
	internal class DatabaseMappingInfo : MappedObjectInfoBase
	{
		#region constructors

		public DatabaseMappingInfo(string serverName, string databaseName,
			ScConnectionInfoEx connection)
		{			
			//change "." dummy server to node's local connection
			if (serverName.StartsWith("."))
			{
				string serverNameRest = serverName.Remove(0, 1);
				serverName = string.Format("{0}{1}", System.Environment.MachineName, serverNameRest);
			}

			m_serverName = serverName;
			m_databaseName = databaseName;
			ScConnectionInfo = connection;
			m_namedObject = new NamedObject(serverName, databaseName);
			m_databaseInfo = new DatabaseInfo();
		}
		#endregion

		#region variables

		private readonly string m_serverName;
		private readonly string m_databaseName;
		private readonly NamedObject m_namedObject;
		private readonly DatabaseInfo m_databaseInfo;
		private ISourceControlSystem m_sourceControlSystemForDb;
		private volatile ConcurrentDictionary<QualifiedKey, ObjectMappingInfo> m_objects;
		private ISCItem m_sourceControlItem;
		private DateTime m_lastRefreshedDateTime = DateTime.MinValue;
		private bool m_objectsLoaded;
		List<CommitPageObject> m_commitPageDatasource = new List<CommitPageObject>();
		RepositoryConnectionChecker m_repoConnectionChecker = new RepositoryConnectionChecker();

		List<ObjectMappingInfo> m_onlyInDatabaseDatabaseSourceControl = new List<ObjectMappingInfo>();
		List<string> m_onlyInSourceControlDatabaseSourceControl = new List<string>();
		List<string> m_differentFilesDatabaseSourceControl = new List<string>();

		List<string> m_filesForAddingToLastChanges = new List<string>();
		List<string> m_staticDataList = new List<string>();

		List<string> m_onlyInDatabaseDatabaseLastChanges = new List<string>();
		List<string> m_onlyInLastChangesDatabaseLastChanges = new List<string>();
		List<string> m_changedFilesDatabaseLastChanges = new List<string>();

		List<string> m_onlyInLastChangesLastChangesSourceControl = new List<string>();
		List<string> m_onlyInSourceControlLastChangesSourceControl = new List<string>();
		List<string> m_changedFilesLastChangesSourceControl = new List<string>();

		List<string> m_conflictedFiles = new List<string>();
		List<string> m_filesForDeletionFromLastChanges = new List<string>();
		#endregion

		#region properties

		public string ServerName { get { return m_serverName; } }
		public string DatabaseName { get { return m_databaseName; } }
		public string ConnectionString { get { return m_databaseInfo.ConnectionString; } }

		/// <summary>
		/// Returns the SC connection information for a database.
		/// </summary>
		public ScConnectionInfo DatabaseSCConnectionInfo
		{
			get
			{
				if (ScConnectionInfo == null)
					return null;

				return ScConnectionInfo.ScConnectionInfo;
			}
		}

		/// <summary>
		/// Gets or sets DB mapped files
		/// </summary>
		public DbTypeToFileNameMap Map
		{
			get { return ScConnectionInfo.DbTypeToFileNameMap; }
			set { ScConnectionInfo.DbTypeToFileNameMap = value; }
		}

		/// <summary>
		/// Returns the max comment length.
		/// </summary>
        public int GetMaxCommentLength
        {
            get
            {
                NativeSCControl scSystem = new NativeSCControl(DatabaseSCConnectionInfo.SourceControlType,
                                                               "SelsaRen Source Control");
                return scSystem.SCSystem.Implementor.CommentMaxLength;
            }

        }

		/// <summary>
		/// Returns the SC system for a database.
		/// </summary>
		public ISourceControlSystem SCSystemForDBWithoutConnection
		{
			get
			{
				NativeSCControl scSystem = new NativeSCControl(DatabaseSCConnectionInfo.SourceControlType,
															   "SelsaRen Source Control");
				return scSystem;
			}
		}

		/// <summary>
		/// Returns the SC system for a database.
		/// </summary>
		public ISourceControlSystem SourceControlSystemForDB
		{
			get
			{
				if (DatabaseSCConnectionInfo == null)
				{
					return null;
				}

				// The cached system is thrown away when its credentials no longer match. For a
				// shared database model it is also thrown away when the repository check fails.
				// Either way it is rebuilt below.
				if (!SourceControlExtHelper.SCSystemIsPasswordValid(m_sourceControlSystemForDb))
				{
					m_sourceControlSystemForDb = null;
					LogHelper.LogInformation("We have differenet user/pass for NativeSCSystem and for SCImplementator.");
				}
				//we need to check if repository is alocated in local for specific user(need for rollback when connect to remote, and open form 
				//local)
				else if (DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Shared &&
					!SourceControlExtHelper.SCSystemIsRepositoryChanged(m_sourceControlSystemForDb, DatabaseSCConnectionInfo.SourceControlFolder))
				{
					m_sourceControlSystemForDb = null;
					LogHelper.LogInformation("We have different local repositories maping remote with same user.");
				}

				string localPath = string.Empty;
				NativeSCControl nsc = m_sourceControlSystemForDb as NativeSCControl;

				if (nsc != null)
				{
					localPath = nsc.GetRepositoryRootFolderLocalPath();
				}

				// The cached system is reused only if its local repository root contains the
				// configured source control folder. Otherwise a new one is built and opened.
				if (m_sourceControlSystemForDb == null ||
					!DatabaseSCConnectionInfo.SourceControlFolder.Contains(localPath))
				{
					NativeSCControl scSystem = new NativeSCControl(DatabaseSCConnectionInfo.SourceControlType,
																   "SelsaRen Source Control");

					scSystem.OnLoginFailedEventHandler += Utility.OnLoginFailedEventHandler;
						
					scSystem.Properties["Host"] = DatabaseSCConnectionInfo.Server;							
					scSystem.UserName = DatabaseSCConnectionInfo.UserName;

					// A password that is not in the connection info is looked up and written back
					// into it. That way later opens and the reconnect in SourceControlItem use the
					// same password.
					if (string.IsNullOrEmpty(DatabaseSCConnectionInfo.Password))
					{
						string password = SourceControlExtHelper.GetPasswordForSccInfo(DatabaseSCConnectionInfo);
						if (!string.IsNullOrEmpty(password))
						{
							DatabaseSCConnectionInfo.Password = password;
						}
					}

					scSystem.Password = DatabaseSCConnectionInfo.Password;						
					scSystem.Properties["Repository"] = DatabaseSCConnectionInfo.Repository;
					scSystem.IsRemoteAvailable = RepoConnectionChecker.RepositoryConnectionAvailable;

					try
					{
						scSystem.Open(DatabaseSCConnectionInfo);
								
						// The opened system is cached under this database's NamedObject as well as
						// here, so other callers share the one connection.
						Utility.SCConnectionsCache[NamedObject] = scSystem;

						m_sourceControlSystemForDb = scSystem;
						return m_sourceControlSystemForDb;
						
					}
					catch (Exception ex)
					{
						LogHelper.LogException("Error getting Database Native ISourceControlSystem; ", ex);

						//rest for SC offline/inizialization errror
						if (SourceControlExtHelper.SCErrorIsCausedByInvalidCredentials(ex))
						{
                            throw new OperationCanceledException();
						}
						else if (SourceControlExtHelper.SCErrorIsCausedBySC(ex.Message))
						{
							// On a source-control-side failure the unopened system is still stored
							// before the throw. The next get can then return it without another
							// open, provided the checks above pass.
							m_sourceControlSystemForDb = scSystem;
                            throw new RepoAvailabilityException(ex.Message);
						}
						else if (SourceControlExtHelper.ShowWarningAboutSCUnavailableServer)
						{
							//here we are specific because showing more errors for states those needs to be offline
							if (ex.Message.Contains("Unable to connect to the remote server") ||
								ex.Message.Contains("Could not open a connection to SQL Server") ||
								ex.Message.Contains("HTTP code 404: Not Found") ||
								SourceControlExtHelper.SCErrorIsCausedBySC(ex.Message))
							{
								//setting this to false prevent for "spamming" messages
								SourceControlExtHelper.ShowWarningAboutSCUnavailableServer = false;
								Messages.ShowWarning(ServiceCache.MainShellWindow, ex.Message,
													 GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
							}
						}
					}
					// Any other failure gives null, so callers must handle a database with no
					// usable source control system.
					return null;
				}
					
				return m_sourceControlSystemForDb;
			}
			set
			{
				// Assigning null closes the current system first. Assigning a new one does not
				// close the old one.
				if (value == null && m_sourceControlSystemForDb != null)
				{
					m_sourceControlSystemForDb.Close();
				}
				m_sourceControlSystemForDb = value;

			}
		}

		/// <summary>
		/// Return the NamedObject structure containing the SQLServer instance name and 
		/// database name.
		/// </summary>
		public override NamedObject NamedObject
		{ 
			get
			{
				return m_namedObject;
			}
		}

		/// <summary>
		/// SC connection info ex, or null if no SC.
		/// </summary>
		public ScConnectionInfoEx ScConnectionInfo
		{
			get
			{
				return SourceControlExtHelper.MappingAllUsedConnectionsInfo[m_serverName,m_databaseName];
			}
			set
			{
				//we don't want unnecessary cache values write (only for new, or unequals connections)
				if (SourceControlExtHelper.MappingAllUsedConnectionsInfo[m_serverName, m_databaseName] == null ||
					!SourceControlExtHelper.MappingAllUsedConnectionsInfo[m_serverName, m_databaseName].Equals(value))
				{
					SourceControlExtHelper.MappingAllUsedConnectionsInfo[m_serverName, m_databaseName] = value;
				}
			}
		}

		/// <summary>
		/// Gets database repository path
		/// </summary>
		public string RepositoryPath
		{
			get
			{
				return DatabaseSCConnectionInfo.ProjectPath;
			}
		}

		/// <summary>
		/// Gets database local path, from SC connection info
		/// </summary>
		public string LocalPath
		{
			get
			{
				return ScConnectionInfo.ScConnectionInfo.WorkingFolder;
			}
		}

		/// <summary>
		/// Gets database (future) last changes path, from SC connection info
		/// </summary>
		public string LastChangesPath
		{
			get
			{
				return ScConnectionInfo.ScConnectionInfo.LastChangesFolder;
			}
		}

		/// <summary>
		/// Gets database source control (where we make comparison) path, from SC connection info
		/// </summary>
		public string SourceControlPath
		{
			get
			{
				return ScConnectionInfo.ScConnectionInfo.SourceControlFolder;
			}
		}

		public ISCItem SourceControlItem
		{
			get
			{
				if (!SourceControlExtHelper.SCSystemIsPasswordValid(m_sourceControlItem))
				{
					m_sourceControlItem = null;
					LogHelper.LogInformation("We have differenet user/pass for NativeSCSystem and for SCImplementator.");
				}

				//if we run refresh with smae connection, and between than run
				//some sql query we need to update this because of cache(issue ID 29301)
				int diff = (DateTime.Now - m_lastRefreshedDateTime).Seconds;
				if (SourceControlExtHelper.FetchIsCausedByRefresh && m_sourceControlItem != null
					 && diff < 60)
				{
					m_lastRefreshedDateTime = DateTime.Now;
					m_sourceControlItem = null;
				}

				if (m_sourceControlItem != null)
				{
					try
					{
						var nativeItem = m_sourceControlItem as NativeSCItem;
						if (nativeItem != null && nativeItem.Item == null)
						{
							LogHelper.LogWarning("A native SC item is a null reference");
						}
						// Location is reset on every read so that a cached item follows the
						// current SourceControlFolder.
						m_sourceControlItem.Location = SourceControlPath;
					}
					catch (Exception ex)
					{
						LogHelper.LogException(StringUtility.Format("Error fetching corresponding SCItem for {0}",
							DatabaseName), ex);
						m_sourceControlItem = null;
					}
				}

				if (m_sourceControlItem == null)
				{
					try
					{
						m_sourceControlItem = SourceControlSystemForDB.GetItem(RepositoryPath);
						// For native connections an item with no location gets the local source
						// control folder. Later file operations rely on Location being set.
						if (m_sourceControlItem != null && DatabaseSCConnectionInfo.IsNative)
						{
							if (string.IsNullOrEmpty(m_sourceControlItem.Location))
							{
								m_sourceControlItem.Location = SourceControlPath;
							}
						}
					}
                    catch (RepoAvailabilityException)
                    {
                        throw;
                    }
					catch (Exception ex)
					{
						LogHelper.LogException("Error getting SQLTreeNode ISourceControlItem; ", ex);
						if (SourceControlExtHelper.SCErrorIsCausedByBadPassword(ex.Message))
						{
							throw;
						}

						// A changed password is handled by disconnecting and reopening, then
						// fetching the item once more. If the reopen throws, the exception is
						// logged and the code falls through to the warning and the null return.
						if (ex.Message.ToLower(CultureInfo.InvariantCulture) == "invalid password" ||
							ex.Message.ToLowerInvariant().Contains("authorization failed"))
						{
							// this likely means that the password has changed, we need to re-connect
							// => happens when users are changing active configrations
							if (DatabaseSCConnectionInfo != null && DatabaseSCConnectionInfo.IsNative)
							{
								try
								{
									//remove cache listener
									(SourceControlSystemForDB as NativeSCControl).Disconnect(DatabaseSCConnectionInfo);
									(SourceControlSystemForDB as NativeSCControl).Open(DatabaseSCConnectionInfo);
									m_sourceControlItem = SourceControlSystemForDB.GetItem(RepositoryPath);
									if (m_sourceControlItem != null && string.IsNullOrEmpty(m_sourceControlItem.Location))
										m_sourceControlItem.Location = SourceControlPath;
									return m_sourceControlItem;
								}
								catch (Exception sex)
								{
									LogHelper.LogException("TreeNodes.cs, SourceControlItem inter", sex);
								}
							}
						}

						if (SourceControlExtHelper.ShowWarningAboutSCUnavailableServer)
						{
							//here we are specific because showing more errors for states those needs to be offline
							if (ex.Message.Contains("Unable to connect to the remote server") ||
								ex.Message.Contains("Could not open a connection to SQL Server") ||
								ex.Message.Contains("HTTP code 404: Not Found"))
							{
								Messages.ShowWarning(ServiceCache.MainShellWindow, ex.Message,
													 GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);

								//setting this to false prevent for "spamming" messages
								SourceControlExtHelper.ShowWarningAboutSCUnavailableServer = false;
							}
						}

						return null;
					}
				}
				return m_sourceControlItem;
			}
		}

		internal bool IsObjectsLoaded
		{
			get { return m_objectsLoaded; }
		}

		public ConcurrentDictionary<QualifiedKey, ObjectMappingInfo> Objects 
		{ 
			get
			{
				return m_objects;
			}
		}

		/// <summary>
		/// List with objects witch are only in Database comparison with Database Folder in Source Control
		/// </summary>
		public List<ObjectMappingInfo> OnlyInDatabaseDatabaseSourceControl
		{
			get
			{
				return m_onlyInDatabaseDatabaseSourceControl;
			}
			set
			{
				m_onlyInDatabaseDatabaseSourceControl = value;
			}
		}

		/// <summary>
		/// List with objects witch are only in Source Control comparison with Database Folder in Source Control
		/// </summary>
		public List<string> OnlyInSourceControlDatabaseSourceControl
		{
			get
			{
				return m_onlyInSourceControlDatabaseSourceControl;
			}
			set
			{
				m_onlyInSourceControlDatabaseSourceControl = value;
			}
		}

		/// <summary>
		/// List with objects witch are different in Source Control comparison with Database Folder in Source Control
		/// </summary>
		public List<string> DifferentFilesDatabaseSourceControl
		{
			get
			{
				return m_differentFilesDatabaseSourceControl;
			}
			set
			{
				m_differentFilesDatabaseSourceControl = value;
			}
		}

		/// <summary>
		/// List with objects witch are only in Database comparison with Database Last Changes
		/// </summary>
		public List<string> OnlyInDatabaseDatabaseLastChanges
		{
			get
			{
				return m_onlyInDatabaseDatabaseLastChanges;
			}
			set
			{
				m_onlyInDatabaseDatabaseLastChanges = value;
			}
		}

		/// <summary>
		/// List with objects witch are only in Last Changes comparison with Database Last Changes
		/// </summary>
		public List<string> OnlyInLastChangesDatabaseLastChanges
		{
			get
			{
				return m_onlyInLastChangesDatabaseLastChanges;
			}
			set
			{
				m_onlyInLastChangesDatabaseLastChanges = value;
			}
		}

		/// <summary>
		/// List with objects witch are changed in Last Changes comparison with Database Last Changes
		/// </summary>
		public List<string> ChangedFilesDatabaseLastChanges
		{
			get
			{
				return m_changedFilesDatabaseLastChanges;
			}
			set
			{
				m_changedFilesDatabaseLastChanges = value;
			}
		}

		/// <summary>
		/// List with objects witch are only in Database comparison with Source Control
		/// </summary>
		public List<string> OnlyInLastChangesLastChangesSourceControl
		{
			get
			{
				return m_onlyInLastChangesLastChangesSourceControl;
			}
			set
			{
				m_onlyInLastChangesLastChangesSourceControl = value;
			}
		}

		/// <summary>
		/// List with objects witch are only in Source Control comparison with Source Control
		/// </summary>
		public List<string> OnlyInSourceControlLastChangesSourceControl
		{
			get
			{
				return m_onlyInSourceControlLastChangesSourceControl;
			}
			set
			{
				m_onlyInSourceControlLastChangesSourceControl = value;
			}
		}

		/// <summary>
		/// List with objects witch are changed in Source Control comparison with Source Control
		/// </summary>
		public List<string> ChangedFilesLastChangesSourceControl
		{
			get
			{
				return m_changedFilesLastChangesSourceControl;
			}
			set
			{
				m_changedFilesLastChangesSourceControl = value;
			}
		}

		/// <summary>
		/// List with objects witch are Conflicted in SC remote comparing on Commit
		/// </summary>
		public List<string> ConflictedFiles
		{
			get
			{
				return m_conflictedFiles;
			}
			set
			{
				m_conflictedFiles = value;
			}
		}

		/// <summary>
		/// List with file objects witch are be deleted on commit action
		/// </summary>
		public List<string> FilesForDeletionFromLastChanges
		{
			get
			{
				return m_filesForDeletionFromLastChanges;
			}
			set
			{
				m_filesForDeletionFromLastChanges = value;
			}
		}

		/// <summary>
		/// List with file objects witch are added to the Last Changes database folder
		/// </summary>
		public List<string> FilesForAddingToLastChanges
		{
			get
			{
				return m_filesForAddingToLastChanges;
			}
			set
			{
				m_filesForAddingToLastChanges = value;
			}
		}

		public List<CommitPageObject> CommitPageDatasource
		{
			get
			{
				return m_commitPageDatasource;
			}
			set
			{
				m_commitPageDatasource = value;
			}
		}

		public RepositoryConnectionChecker RepoConnectionChecker 
		{
			get
			{
				return m_repoConnectionChecker;
			}
			set
			{
				m_repoConnectionChecker = value;
			}
		}

		#endregion

		#region methods

		/// <summary>
		/// Finds the child folder with the specified name
		/// </summary>
		/// <param name="parent">parent item</param>
		/// <param name="folderName">folder name</param>
		/// <returns>folder, or null if not found</returns>
		private static ISCItem FindScFolder(ISCItem parent, string folderName)
		{
			// Only project-type items count as folders. Names match case-insensitively, and the
			// first match wins.
			foreach (ISCItem scItem in parent.Items)
			{
                if (scItem.Type == SourceControlItemType.Project &&
                   string.Equals(scItem.Name, folderName, StringComparison.OrdinalIgnoreCase))
				{
					return scItem;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets specified object type folder
		/// </summary>
		/// <param name="type">object type</param>
		/// <returns>folder</returns>
		public ISCItem GetScFolder(SqlObjClass type)
		{
			ISCItem scFolder = SourceControlItem;

			if (scFolder == null)
			{
				return null;
			}

			DbTypeToFileNameMapItem item = Map[type];
			if (item == null)
			{
				return null;
			}

			// The mapped folder is a backslash-separated relative path that is walked one level at
			// a time. For "A\B", the code finds A under the database item and then B under A. If
			// any level is missing the result is null.
			string[] subFolders = item.Folder.Split(new char[] { '\\' });

			ISCItem currentFolder = scFolder;

			foreach (string subFolder in subFolders)
			{
				currentFolder = FindScFolder(currentFolder, subFolder);
				if (currentFolder == null)
				{
					break;
				}
			}

			return currentFolder;
		}

		/// <summary>
		/// Updates the tree node.
		/// </summary>
		/// <param name="nodeContext">The node context.</param>
		/// <param name="node">The node.</param>
		public void UpdateTreeNode(SsmsNodeContext nodeContext, TreeNode node)
		{
			if (!base.UpdateTreeNode(node, nodeContext))
				return;

			UpdateNodeImage(MappedStatus.Mapped);

			// The node's connection string is rebuilt with InitialCatalog set to this database.
			// Metadata is then read from this database rather than from the connection's default
			// one.
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(nodeContext.ConnectionString);
			builder.InitialCatalog = DatabaseName;
			m_databaseInfo.ConnectionString = builder.ToString();
			ReloadMetadata();
		}

		/// <summary>
		/// Gets the object mapping.
		/// </summary>
		/// <param name="context">The context.</param>
		public ObjectMappingInfo GetObjectMapping(SsmsNodeContext context)
		{
			if (m_objects != null)
			{
				ObjectMappingInfo info;
				var curKey = new QualifiedKey(context.ObjectType, context.Schema, context.NodeName);
				if (m_objects.TryGetValue(curKey, out info))
				{
					return info;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the object mapping.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="schema">The schema.</param>
		/// <param name="name">The name.</param>
		public ObjectMappingInfo GetObjectMapping(SqlObjClass type, string schema, string name)
		{
			if (m_objects == null)
				return null;
			ObjectMappingInfo info;
			var qualifiedKey = new QualifiedKey(type, schema, name);
			return !m_objects.TryGetValue(qualifiedKey, out info) ? null : info;
		}

		/// <summary>
		/// Gets the scripter interface.
		/// </summary>
		public Scripting GetScripter()
		{
			return m_databaseInfo.GetScripter();
		}

		/// <summary>
		/// Gets the sql object.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="owner">The owner.</param>
		/// <param name="name">The name.</param>
		/// <param name="action">The action.</param>
		public ISqlObject GetSqlObject(SqlObjClass type, string owner, string name,
			OptionalAction action = OptionalAction.DoNotRefresh)
		{
			return m_databaseInfo.GetSqlObject(type, owner, name, action);
		}

		/// <summary>
		/// Get sql object refreshed.
		/// </summary>
		public ISqlObject GetSqlObjectRefreshed(SqlObjClass type, string owner, string name)
		{
			return m_databaseInfo.GetSqlObjectRefreshed(type, owner, name);
		}

		/// <summary>
		/// Gets the sql object ID
		/// </summary>
		public int GetSqlObjectID(SqlObjClass type, string owner, string name)
		{
			return m_databaseInfo.GetSqlObjectID(type, owner, name);
		}

		/// <summary>
		/// Updates the visible child nodes.
		/// </summary>
		/// <param name="context">The context.</param>
		public void UpdateVisibleChildNodes(SsmsNodeContext context)
		{
			TreeNode node = context.GetTreeNode();
			if (node == null)
				return;

			// Every known object is unmapped first. Only the visible nodes are then mapped again,
			// so objects that are no longer loaded keep no mapped state.
			if (m_objects != null)
			{
				foreach (ObjectMappingInfo mo in m_objects.Values)
				{
					mo.UnmapObject();
				}
			}
			UpdateTreeNode(context, node);
			UpdateVisibleChildNodes(node.Nodes);
		}

		/// <summary>
		/// Unmaps the database and its child objects.
		/// </summary>
		public override void UnmapObject()
		{
			base.UnmapObject();

			if (m_objects != null)
			{
				foreach (ObjectMappingInfo mo in m_objects.Values)
				{
					mo.UnmapObject();
				}
			}

			ScConnectionInfo = null;
		}

		public void InvalidateMetadataInUiThread()
		{
			TreeNode expNode = ObjectExplorerNode;
			if (expNode != null && expNode.TreeView != null)
			{
				TreeView objExpTreeView = expNode.TreeView;
				if (!objExpTreeView.Disposing)
				{
					// The reload is posted to the tree view's thread. Nothing happens when the
					// node is not in a tree or the tree is being disposed.
					objExpTreeView.BeginInvoke(new MethodInvoker(ReloadMetadata));
				}
			}
		}

		public void InvalidateMetadata()
		{
			ReloadMetadata();
		}

		public void UpdateNodeImage()
		{
            UpdateNodeImage(MappedStatus.Mapped);
		}

        #endregion

		#region private methods

		/// <summary>
		/// Updates the visible child nodes.
		/// </summary>
		/// <param name="nodes">The nodes.</param>
		private void UpdateVisibleChildNodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				IServiceProvider provide = node as IServiceProvider;
				INodeInformation info = provide != null
				                        	? provide.GetService(typeof (INodeInformation)) as INodeInformation
				                        	: null;
				if (info == null)
				{
					continue;
				}

				SsmsNodeContext context = new SsmsNodeContext(info);
				ObjectMappingInfo objectMapping = GetObjectMapping(context);

				if (objectMapping != null)
				{
					objectMapping.UpdateTreeNode(node, context);
					objectMapping.UpdateNodeImage();
				}
				else if (node.IsExpanded)
				{
					UpdateVisibleChildNodes(node.Nodes);
				}
			}
		}

		/// <summary>
		/// Reloads the metadata.
		/// </summary>
		private void ReloadMetadata()
		{
			// The old mappings are copied so that existing ObjectMappingInfo instances are reused
			// for objects that are still present. m_objects stays null during the reload, so
			// GetObjectMapping returns null until it finishes.
			var existingObjects = m_objects != null
				? new ConcurrentDictionary<QualifiedKey, ObjectMappingInfo>(m_objects)
				: null;
			m_objects = null;
			m_objectsLoaded = false;
			try
			{
				m_databaseInfo.ReloadMetadata();

				m_objects = new ConcurrentDictionary<QualifiedKey, ObjectMappingInfo>();

				var mtpOptions = new ParallelOptions
				{
					MaxDegreeOfParallelism = Environment.ProcessorCount
				};

				//get arrayLists of checked/unchecked items
				List<string> filteredObjects = Map.FilteredObjectsCollection.Where(item => !item.IsChecked).Select(item => item.Owner + "." + item.Name).ToList();
				List<string> filteredSchemas = Map.FilteredSchemaCollection.Where(item => !item.IsChecked).Select(item => item.Owner).ToList();
				m_staticDataList = Map.FilteredObjectsCollection.Where(item => item.HasInsertScript).Select(item => item.Owner + "." + item.Name).ToList();

				//clear current collections
				Map.FilteredObjectsCollection.Clear();
				Map.FilteredSchemaCollection.Clear();

				//populate filtered collections so they can contain user filerd items if available
				GenericObjectsCollection editedSchemaCollecion = GetObjects(filteredObjects);
				GenericObjectsCollection editedObjectCollection = GetSchemas(filteredSchemas);

				Map.FilteredObjects(editedSchemaCollecion);
				Map.FilteredSchemas(editedObjectCollection);

				// The rebuilt filter collections are saved to the options right away.
				SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Save();

				// Only names checked in the rebuilt collections pass the exclusion tests below.
				List<string> checkedObjectsColl = Map.FilteredObjectsCollection.Where(item => item.IsChecked).Select(item => item.Owner + "." + item.Name).ToList();
				List<string> checkedSchemasColl = Map.FilteredSchemaCollection.Where(item => item.IsChecked).Select(item => item.Owner).ToList();

				foreach (DbTypeToFileNameMapItem mapItem in Map.Items)
				{
					if (mapItem.IsIncluded)
					{
						var objects = m_databaseInfo.GetCollectionByObjectClass(mapItem.Type).Cast<ISqlObject>().ToList();

						// Objects are processed in parallel into a concurrent dictionary. If a key
						// is seen twice, the first entry is kept and the later one is skipped.
						Parallel.ForEach(objects, mtpOptions, obj =>
						{
							var schema = obj as ISql2005SchemaScopedObject;
							var schemaName = schema == null ? string.Empty : schema.SchemaName;

							if (ExcludeSpecificObject(obj, checkedObjectsColl, schemaName)) return;
							if (ExcludeBySchemaObjects(checkedSchemasColl, schemaName, obj)) return;

							var curKey = new QualifiedKey(obj.ObjectClass, schemaName, obj.Name);

							//Issue SOU-2408
							if (m_objects.ContainsKey(curKey))
							{
								return;
							}

							ObjectMappingInfo objInfo;

							if (existingObjects == null || !existingObjects.TryGetValue(curKey, out objInfo))
							{
								objInfo = new ObjectMappingInfo(this, schemaName, obj.Name, obj.ObjectClass);
							}

							objInfo.HasInsertScript = m_staticDataList.Contains(objInfo.Schema + "." + objInfo.ObjectName);

							//Issue SOU-2187
							if (string.Equals(objInfo.ObjectName, SelsaRen.Common.SC.Properties.Resource.DB_MONITOR_TRIGGER)) return;
							if (string.Equals(objInfo.ObjectName, SelsaRen.Common.SC.Properties.Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME)) return;

							m_objects.TryAdd(curKey, objInfo);
						});
					}
				}
				m_objectsLoaded = true;
			}
			catch (Exception ex)
			{
				LogHelper.LogException(ex);
			}
		}

		private static bool ExcludeBySchemaObjects(List<string> checkedSchemasColl, string schemaName, ISqlObject obj)
		{
			// An object is excluded when its schema is not checked, although objects with no
			// schema name skip that test. An entry of the schema-objects class is excluded when
			// its own name is not checked.
			bool jobs, schemaObjects;

			jobs = !checkedSchemasColl.Contains(schemaName) && !string.IsNullOrEmpty(schemaName);
			schemaObjects = (long)obj.ObjectClass == (long)SqlObjClass.DBSchemaObjects && !checkedSchemasColl.Contains(obj.Name);

			return jobs || schemaObjects;
		}

		private static bool ExcludeSpecificObject(ISqlObject obj, List<string> checkedObjectsColl, string schemaName)
		{
			bool edited, schemaEdited;

			// Objects are matched by "schema.name". Schema-objects entries are exempt from this
			// test because ExcludeBySchemaObjects filters them by name instead.
			edited = !checkedObjectsColl.Contains(schemaName + "." + obj.Name) && !((long)obj.ObjectClass == (long)SqlObjClass.DBSchemaObjects);
			// The dbo and guest schemas are always excluded as objects, even though they are the
			// only system objects the last test lets through.
			schemaEdited = (long)obj.ObjectClass == (long)SqlObjClass.DBSchema && (obj.Name.Equals("dbo") || obj.Name.Equals("guest"));

			return (obj.IsSystemObject && !obj.Name.Equals("dbo") && !obj.Name.Equals("guest")) || schemaEdited || edited;
		}

		private GenericObjectsCollection GetSchemas(List<string> filteredSchemas)
		{
			GenericObjectsCollection objectCollection = new GenericObjectsCollection();
				foreach (Sql2005Schema schema in m_databaseInfo.GetScripter().Schemas)
				{
					// Non-system schemas and dbo and guest are listed. Each one is checked unless
					// it was in the user's unchecked list.
					if (!schema.IsSystemObject || schema.Name.Equals("dbo") || schema.Name.Equals("guest"))
					{
						objectCollection.Add(filteredSchemas.Contains(schema.Name) ?
						new ObjectItem<GenericClass>(schema.Name, false)
						: new ObjectItem<GenericClass>(schema.Name, true));
					}
				}
			return objectCollection;
		}

		private GenericObjectsCollection GetObjects(List<string> filteredObjects)
		{
			GenericObjectsCollection objectCollection = new GenericObjectsCollection();
			foreach (SqlObject obj in m_databaseInfo.GetScripter().Objects)
			{
				// The two flags are whether the item is checked (it was not filtered out) and
				// whether it has an insert script (it is in the static data list). Each object
				// falls into exactly one branch.
				if(!obj.IsSystemObject && (long)obj.ObjectClass != (long)SqlObjClass.DBSchemaObjects)
				{
				var schema = obj as ISql2005SchemaScopedObject;
				var schemaName = schema == null ? string.Empty : schema.SchemaName;

					if (filteredObjects.Contains(schemaName + "." + obj.Name) && m_staticDataList.Contains(schemaName + "." + obj.Name))
					{
						objectCollection.Add(new ObjectItem<GenericClass>(obj.Name, obj.ObjectClass, schemaName, false, true));                         
					}
					else if (filteredObjects.Contains(schemaName + "." + obj.Name) && !m_staticDataList.Contains(schemaName + "." + obj.Name))
					{
						objectCollection.Add(new ObjectItem<GenericClass>(obj.Name, obj.ObjectClass, schemaName, false, false));
					}
					else if (!filteredObjects.Contains(schemaName + "." + obj.Name) && m_staticDataList.Contains(schemaName + "." + obj.Name))
					{
						objectCollection.Add(new ObjectItem<GenericClass>(obj.Name, obj.ObjectClass, schemaName, true, true));
					}
					else if (!filteredObjects.Contains(schemaName + "." + obj.Name) && !m_staticDataList.Contains(schemaName + "." + obj.Name))
					{
						objectCollection.Add(new ObjectItem<GenericClass>(obj.Name, obj.ObjectClass, schemaName, true, false));
					}
				
				}
			}
			return objectCollection;
		}
		#endregion
	}
}
