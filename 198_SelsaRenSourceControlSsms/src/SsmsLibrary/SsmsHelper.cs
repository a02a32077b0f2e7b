using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Common.Db;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlUI;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
	/// <summary>
	/// Holds the source-control state of the last object read in static fields, so every caller
	/// shares one snapshot. A read for one object overwrites the state of the previous one.
	/// </summary>
	internal class SsmsHelper
	{
		#region Fields

		private static string s_objectName;
		private static string s_databaseId;
		private static string s_currentUser;
		private static string s_databaseUser;

		private static bool s_isCheckedOut;
		private static bool s_isLocked;
		private static bool s_isEdited;

		/// <summary>
		/// Policy values read by callers: -1 not loaded, 0 auto, 1 check out before edit, 2 lock
		/// before edit.
		/// </summary>
		private static int s_databasePolicy; // -1 not loaded; 0 auto;  1 CO;  2 Lock

		#endregion Fields

		#region Properties

		public static bool IsCheckedOut
		{
			get { return s_isCheckedOut; }
		}

		public static bool IsLocked
		{
			get { return s_isLocked; }
		}

		public static bool IsEdited
		{
			get { return s_isEdited; }
		}

		public static int DatabasePolicy
		{
			get { return s_databasePolicy; }
			set { s_databasePolicy = value; }
		}

		public static string DatabaseUser
		{
			get { return s_databaseUser; }
			set { s_databaseUser = value; }
		}

		public static string CurrentUser
		{
			// Upper-cased on read so comparisons ignore case. This throws if the field was never
			// set.
			get { return s_currentUser.ToUpper(); }
			set { s_currentUser = value; }
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Gets all current SC details
		/// </summary>
		/// <param name="context"></param>
		public static void GetAllObjectData(SsmsNodeContext context)
		{
			// These fields are set before the query so that the parameters and the log message
			// refer to the current object.
			s_objectName = context.Name;
			s_databaseId = context.Database;
			// Stored upper-case so IsTheSameUser compares it against the database user in the same
			// case.
			s_currentUser = context.UserName.ToUpper();


			CurrentSession session = new CurrentSession(context.Server, s_databaseId, context.IntegratedSecurity,
								s_currentUser, context.Password);
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

			// The shared objects table lives in the database named by DatabaseForSysObjects, which
			// may differ from the object's own database. That name is formatted into the SQL text
			// and so cannot be a parameter.
			string tableName = string.Format("{0}.dbo.{1}",
				info.DatabaseSCConnectionInfo.DatabaseForSysObjects, Common.SC.Properties.Resource.SHARED_OBJECTS_TABLE_NAME);

			string queryString = string.Format(
				"SELECT * FROM {0} WHERE DatabaseID = DB_ID(@databaseName) AND ObjectName = @objectName AND SchemaName = @schemaName AND ObjectType = @objectType", tableName);
			using (SqlConnection connection = new SqlConnection(session.ConnectionString))
			using (SqlCommand command = new SqlCommand(queryString, connection))
			{
				command.Parameters.Add("@databaseName", SqlDbType.NVarChar).Value = s_databaseId ?? string.Empty;
				command.Parameters.Add("@objectName", SqlDbType.NVarChar).Value = s_objectName ?? string.Empty;
				command.Parameters.Add("@schemaName", SqlDbType.NVarChar).Value = context.Schema ?? string.Empty;
				command.Parameters.Add("@objectType", SqlDbType.NVarChar).Value = System.Convert.ToString(context.ObjectType);

				command.Connection.Open();
				SqlDataReader dataReader = command.ExecuteReader();

				// If several rows match, the last readable row wins. A row that fails to cast
				// keeps the values from the previous row or the previous object.
				if (dataReader.HasRows == true)
				{
					while (dataReader.Read())
					{
						//Read all data row by row on when calling to execute this method

						try
						{
							s_isCheckedOut = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_CHECKED_OUT];
							s_isLocked = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_LOCKED];
							s_isEdited = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_EDITED];
							s_databaseUser = dataReader[Common.SC.Properties.Resource.COL_DATABASE_USER].ToString();
						}
						catch (System.Exception e)
						{
							LogHelper.LogException("GetAllObjectData - Unable to read data for object: " + s_objectName, e);
						}
					}
				}
				else //no record found
				{
					// With no row the object counts as free: not checked out, locked or edited,
					// and with an empty user, so UserIsEmpty returns true.
					s_isCheckedOut = false;
					s_isLocked = false;
					s_isEdited = false;
					s_databaseUser = string.Empty;
				}

				command.Connection.Close();
			}
		}


		/// <summary>
		/// Gets edited objects and returns list of SharedObject
		/// </summary>
		/// <param name="dmi">DatabaseMappingInfo object that contains database informations</param>
		/// <returns></returns>
		public static List<SharedObject> GetEditedObjects(DatabaseMappingInfo dmi)
		{
			// Returns an empty list when nothing is edited. A row that fails to read is logged and
			// skipped, and the rest are still returned.
			List<SharedObject> editedObjectsList = new List<SharedObject>();
			string tableName = string.Format("{0}.dbo.{1}",
				dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects, Common.SC.Properties.Resource.SHARED_OBJECTS_TABLE_NAME);

			string queryString = string.Format("SELECT * FROM {0} WHERE DatabaseID = DB_ID(@databaseName) AND IsEdited = 1", tableName);

			using (SqlConnection connection = new SqlConnection(dmi.ConnectionString))
			using (SqlCommand command = new SqlCommand(queryString, connection))
			{
				command.Parameters.Add("@databaseName", SqlDbType.NVarChar).Value = dmi.DatabaseName ?? string.Empty;

				command.Connection.Open();
				SqlDataReader dataReader = command.ExecuteReader();

				if (dataReader.HasRows == true)
				{
					while (dataReader.Read())
					{
						//Read all data row by row on when calling to execute this method
						try
						{
							string objectName = dataReader[Common.SC.Properties.Resource.COL_OBJNAME].ToString();
							string schemaName = dataReader[Common.SC.Properties.Resource.COL_SCHEMANAME].ToString();
							string objectType = dataReader[Common.SC.Properties.Resource.COL_OBJTYPE].ToString();
							bool isEdited = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_EDITED];
							string databaseUser = dataReader[Common.SC.Properties.Resource.COL_DATABASE_USER].ToString();
							bool isDropped = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_DROPPED];
							// Dropped objects are left out of the list even though they still have
							// rows.
							if (!isDropped)
							{
								// The stored type "sqluser" is shown as "User". The comparison
								// ignores case.
								if (objectType.ToLower() == "sqluser")
								{
									objectType = "User";
								}
								// Checked-out and locked are always passed as false here, because
								// the query selects only edited rows.
								SharedObject editedObject = new SharedObject(objectName, schemaName, objectType, false, false,
									isEdited, databaseUser);
								editedObjectsList.Add(editedObject);
							}
						}
						catch (System.Exception e)
						{
							LogHelper.LogException("GetObjectsStatus - Unable to read data for database: " + dmi.DatabaseName, e);
						}
					}
				}
				command.Connection.Close();
			}
			return editedObjectsList;
		}

		/// <summary>
		/// Gets current objects status and returns list of SharedObject
		/// </summary>
		/// <param name="context"></param>
		public static List<SharedObject> GetObjectsStatus(SsmsNodeContext context)
		{
			//prepare containers that will hold query result
			List<SharedObject> allSharedObjects = new List<SharedObject>();

			// Unlike GetAllObjectData, the user name is passed here as given, not upper-cased.
			CurrentSession session = new CurrentSession(context.Server, context.Database,
								context.IntegratedSecurity, context.UserName, context.Password);
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

			string tableName = string.Format("{0}.dbo.{1}",
						info.DatabaseSCConnectionInfo.DatabaseForSysObjects, Common.SC.Properties.Resource.SHARED_OBJECTS_TABLE_NAME);

			string queryString = string.Format("SELECT * FROM {0} WHERE DatabaseID = DB_ID(@databaseName)",
										tableName);

			using (SqlConnection connection = new SqlConnection(session.ConnectionString))
			using (SqlCommand command = new SqlCommand(queryString, connection))
			{
				command.Parameters.Add("@databaseName", SqlDbType.NVarChar).Value = context.Database ?? string.Empty;

				command.Connection.Open();
				SqlDataReader dataReader = command.ExecuteReader();

				if (dataReader.HasRows == true)
				{
					while (dataReader.Read())
					{
						//Read all data row by row on when calling to execute this method
						try
						{
							string objectName = dataReader[Common.SC.Properties.Resource.COL_OBJNAME].ToString();
							string schemaName = dataReader[Common.SC.Properties.Resource.COL_SCHEMANAME].ToString();
							string objectType = dataReader[Common.SC.Properties.Resource.COL_OBJTYPE].ToString();
							bool isCheckedOut = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_CHECKED_OUT];
							bool isLocked = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_LOCKED];
							bool isEdited = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_EDITED];
							string databaseUser = dataReader[Common.SC.Properties.Resource.COL_DATABASE_USER].ToString();
							bool isDropped = (bool)dataReader[Common.SC.Properties.Resource.COL_IS_DROPPED];
							if (!isDropped)
							{
								if (objectType.ToLower() == "sqluser")
								{
									objectType = "User";
								}

								SharedObject sharedObj = new SharedObject(objectName, schemaName, objectType, isCheckedOut,
									isLocked, isEdited, databaseUser);
								allSharedObjects.Add(sharedObj);
							}
						}
						catch (System.Exception e)
						{
							LogHelper.LogException("GetObjectsStatus - Unable to read data for database: " + context.Database, e);
						}
					}
				}
				command.Connection.Close();
			}
			return allSharedObjects;
		}

		/// <summary>
		/// Indicates whether user for a selected SS has pending changes
		/// </summary>
		/// <param name="context">Current SSMS node context</param>
		/// <returns></returns>
		public static bool PendChangesExist(SsmsNodeContext context)
		{
			// Only MultiDatabase mappings on the context's server are checked. The first mapping
			// with an edited row for this user returns true immediately.
			foreach(KeyValuePair<string , DatabaseMappingInfo> item in WrapperContainer.MappedDatabases)
			{
				DatabaseMappingInfo info = item.Value;
				if (info.DatabaseSCConnectionInfo.DatabaseModel != DatabaseModel.MultiDatabase)
					continue;

				if (info.ServerName != context.Server)
					continue;

				//prepare containers that will hold query result
				SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder(context.ConnectionString);
				scsb.InitialCatalog = info.DatabaseName;
				// This overwrites the shared current-user field as a side effect, which affects a
				// later IsTheSameUser call.
				s_currentUser = context.UserName.ToUpper();

				string tableName = string.Format("{0}.dbo.{1}",
					info.DatabaseSCConnectionInfo.DatabaseForSysObjects, Common.SC.Properties.Resource.SHARED_OBJECTS_TABLE_NAME);

				string queryString = string.Format("SELECT * FROM {0} WHERE {1} = @databaseUser AND {2} = 1", tableName,
													 Common.SC.Properties.Resource.COL_DATABASE_USER, Common.SC.Properties.Resource.COL_IS_EDITED);

				using (SqlConnection connection = new SqlConnection(scsb.ConnectionString))
				using (SqlCommand command = new SqlCommand(queryString, connection))
				{
					command.Parameters.Add("@databaseUser", SqlDbType.NVarChar).Value = s_currentUser;

					command.Connection.Open();
					// ExecuteScalar returns null only when no row matches, so any edited row for
					// the user counts, whatever its first column holds.
					object exist = command.ExecuteScalar();

					if(exist != null)
					{
						command.Connection.Close();
						return true;
					}
					command.Connection.Close();
				}
			}
			return false;
		}

		/// <summary>
		/// Gets current database policies
		/// </summary>
		/// <param name="context"></param>
		public static void GetDatabasePolicies(SsmsNodeContext context)
		{
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
			string tableName = string.Format("{0}.dbo.{1}",
						info.DatabaseSCConnectionInfo.DatabaseForSysObjects, Common.SC.Properties.Resource.SHARED_POLICIES_TABLE_NAME);

			string queryString = string.Format("SELECT * FROM {0} WHERE DatabaseID = DB_ID(@databaseName)",
										tableName);

			// Uses the context's own connection, not the session built in the other readers.
			using (SqlConnection connection = new SqlConnection(context.ConnectionString))
			using (SqlCommand command = new SqlCommand(queryString, connection))
			{
				command.Parameters.Add("@databaseName", SqlDbType.NVarChar).Value = context.Database ?? string.Empty;

				command.Connection.Open();
				SqlDataReader dataReader = command.ExecuteReader();

				if (dataReader.HasRows == true)
				{
					// Only the first row decides the policy, because every path that does not
					// throw ends in break. Lock-before-edit outranks check-out-before-edit. If a
					// row throws, the policy becomes -1 and the next row is tried.
					while (dataReader.Read())
					{
						//Read all data row by row on when calling to execute this method
						try
						{
							if ((bool)dataReader[Common.SC.Properties.Resource.COL_LOCK_BEFORE_EDIT])
							{
								DatabasePolicy = 2;
								break;
							}
							if ((bool)dataReader[Common.SC.Properties.Resource.COL_CHECK_OUT_BEFORE_EDIT])
							{
								DatabasePolicy = 1;
								break;
							}
							//any other combination will become auto automatically
							DatabasePolicy = 0;
							break;
						}
						catch (System.Exception e)
						{
							LogHelper.LogException("LoadDatabasePolicies - Unable to read policies for database: " + context.Database, e);
							DatabasePolicy = -1;
						}
					}
				}
				else
				{
					// No policy row means automatic mode.
					DatabasePolicy = 0;
				}
			}
		}

		/// <summary>
		/// Makes a database query checkout
		/// </summary>
		/// <param name="session"></param>
		/// <param name="context"></param>
		public static void CheckOutQuery(CurrentSession session, SsmsNodeContext context)
		{
			// The flags are sent as the strings "TRUE" and "FALSE", not as bits. Omitted arguments
			// leave their procedure parameters unsent.
			RunUpdateObjectsTableProcedure(session.ConnectionString, "upd", context.Name, context.Schema, context.Database, context.ObjectType.ToString(), context.UserName.ToUpper(), "TRUE");
		}

		/// <summary>
		/// Locks a database query
		/// </summary>
		/// <param name="session"></param>
		/// <param name="context"></param>
		public static void LockQuery(CurrentSession session, SsmsNodeContext context)
		{
			// Locking also marks the object as checked out.
			RunUpdateObjectsTableProcedure(session.ConnectionString, "upd", context.Name, context.Schema, context.Database, context.ObjectType.ToString(), context.UserName.ToUpper(), "TRUE", "TRUE");
		}

		/// <summary>
		/// Makes a undocheckout on a  database query
		/// </summary>
		/// <param name="session"></param>
		/// <param name="context"></param>
		public static void UndoCheckOutQuery(CurrentSession session, SsmsNodeContext context, bool clearUser)
		{
			string databaseUser = context.UserName.ToUpper();
			// With clearUser true, the user is stored as an empty string, so the object reads as
			// free.
			if (clearUser)
			{
				databaseUser = string.Empty;
			}
			RunUpdateObjectsTableProcedure(session.ConnectionString, "upd", context.Name, context.Schema, context.Database, context.ObjectType.ToString(), databaseUser, "FALSE", "FALSE");
		}

		/// <summary>
		/// Makes a getlatest on a  database query
		/// </summary>
		/// <param name="info">DatabaseMappingInfo object that contains database informations</param>
		/// <param name="cpo"></param>
		public static void GetLatestQuery(DatabaseMappingInfo info, CommitPageObject cpo)
		{
			// Only the edited flag is cleared. The user, checked-out and locked values are not
			// sent.
			RunUpdateObjectsTableProcedure(info.ConnectionString, "upd", cpo.Name, cpo.Schema, info.DatabaseName, cpo.ObjectType.ToString(), isEdited: "FALSE");
		}

		/// <summary>
		/// Makes a checkin on a  database query
		/// </summary>
		/// <param name="info">DatabaseMappingInfo object that contains database informations</param>
		/// <param name="cpo"></param>
		public static void CheckInQuery(DatabaseMappingInfo info, CommitPageObject cpo)
		{
			// Check-in clears the user and all three flags.
			RunUpdateObjectsTableProcedure(info.ConnectionString, "upd", cpo.Name, cpo.Schema, info.DatabaseName, cpo.ObjectType.ToString(), string.Empty, "FALSE", "FALSE", "FALSE");
		}

		#region Helper

		public static bool IsDatabase(SsmsNodeContext context)
		{
			// Node type strings are compared exactly and are case sensitive.
			return context.NodeType == "Database";
		}

		public static bool IsTable(SsmsNodeContext context)
		{
			return context.NodeType == "Table";
		}

		/// <summary>
		/// Indicates whether selected db is attached to repository
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsDatabaseMapped(SsmsNodeContext context)
		{
			return WrapperContainer.GetDatabaseMapping(context) != null;
		}

		/// <summary>
		/// Indicates is connection to repositiory available
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsConnectedToRepo(SsmsNodeContext context)
		{
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context);
			return info != null && info.RepoConnectionChecker.RepositoryConnectionAvailable;
		}

		/// <summary>
		/// Indicates is static data present in repository for selected table
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsStaticDataLinked(SsmsNodeContext context)
		{
			// Throws if the database is not mapped. The object matches only when name and schema
			// are equal and it has an insert script.
			var info = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
			var staticDataObject =
				(info.Map.FilteredObjectsCollection.Where(
					t => t.Name == context.Name && t.Owner == context.Schema && t.HasInsertScript)).FirstOrDefault();

			return (staticDataObject != null);
		}

		/// <summary>
		/// Indicates is current and the last user to perform task are the same
		/// </summary>
		/// <returns></returns>
		public static bool IsTheSameUser()
		{
			// True when both users are null. Case matters, so the database user must be stored
			// upper-case to match.
			return s_currentUser == s_databaseUser;
		}

		/// <summary>
		/// Indicates whether the database user is empty
		/// </summary>
		/// <returns></returns>
		public static bool UserIsEmpty()
		{
			return s_databaseUser == string.Empty;
		}

		/// <summary>
		/// Indicates is the databse model set as MultiDatabase or shared
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsDatabaseModelShared(SsmsNodeContext context)
		{
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context);
			// Throws if the database is not mapped, unlike IsDatabaseMapped.
			return info.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.MultiDatabase;
		}

		/// <summary>
		/// Indicates whether the context node is a database or a folder
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsDatabaseOrFolder(SsmsNodeContext context)
		{
			return IsDatabase(context) || IsFolder(context);
		}

		/// <summary>
		/// Indicates whether the context node is a database or a *supported* folder
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool CanBeScFolder(SsmsNodeContext context)
		{
			// database always supported
			if (context.NodeType == "Database")
				return true;

			// check if folder name is supported
			return Common.Scripting.SqlObjClass.Unknown != context.GetSupportedTypeFromFolderName();
		}

		/// <summary>
		/// Indicates whether the context node is a regular Folder node
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsFolder(SsmsNodeContext context)
		{
			return context.NodeType == "Folder";
		}

		/// <summary>
		/// Returns true if selected node is SqlObject
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsObject(SsmsNodeContext context)
		{
			return null != WrapperContainer.GetObject(context);
		}

		/// <summary>
		/// Indicates whether context object type is mapped
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsObjectMapped(SsmsNodeContext context)
		{
			ObjectMappingInfo objectInfo = WrapperContainer.GetObject(context);
			return null != objectInfo && objectInfo.ScStatus != null;
		}

		/// <summary>
		/// Indicates whether context object has a source control path
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsDedicatedObjectMapped(SsmsNodeContext context)
		{
			ObjectMappingInfo objectInfo = WrapperContainer.GetObject(context);
			return null != objectInfo && objectInfo.SourceControlPath != null;
		}

		/// <summary>
		/// Indicates whether selected object is file table in mapped database
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsObjectFileTableInMappedDb(SsmsNodeContext context)
		{
			ObjectMappingInfo objectInfo = WrapperContainer.GetObject(context);
			bool isFileTable = false;
			if (objectInfo != null)
			{
				Common.Scripting.ISqlObject obj = WrapperContainer.GetSqlObjectScript(objectInfo.SqlObjectInfo);
				Common.Scripting.Sql2012Table sqlTable = obj as Common.Scripting.Sql2012Table;
				if (sqlTable != null)
				{
					isFileTable = sqlTable.IsFileTable;
				}
			}
			return isFileTable;
		}

		/// <summary>
		/// Indicates whether context object is known but its status is not loaded yet
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsObjectMappedButNotRefreshed(SsmsNodeContext context)
		{
			ObjectMappingInfo objectInfo = WrapperContainer.GetObject(context);
			return null != objectInfo && objectInfo.ScStatus == null;
		}

		/// <summary>
		/// Indicates whether context object is mapped and its status allows editing
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool CanEdit(SsmsNodeContext context)
		{
			ObjectMappingInfo objectInfo = WrapperContainer.GetObject(context);
			// An ScStatus value of 2 blocks editing. A null status also returns false.
			return (null != objectInfo && objectInfo.ScStatus != null) && ((int)objectInfo.ScStatus.Value != 2);
		}

		/// <summary>
		/// Indicates whether installed SC type supports labels
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsSCSupportsLabels(SsmsNodeContext context)
		{
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context);
			return info != null && info.ScConnectionInfo.ScConnectionInfo.IsNative;
		}

		/// <summary>
		/// Optional arguments left null are not added to the command, so the stored procedure's own
		/// defaults apply to them. Any failure, including an unmapped database, is logged and
		/// then passed on to the caller.
		/// </summary>
		private static void RunUpdateObjectsTableProcedure(string connString, string actionType, string objectName,
			 string schema, string databaseName, string objectType, string databaseUser = null, string isCheckedOut = null, string isLocked = null, string isEdited = null)
		{
			try
			{
				SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder(connString);
				// The mapping is found by the connection's data source. This must match the server
				// name under which the database was mapped.
				DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(sqlBuilder.DataSource, databaseName);

				// Switches the catalog so the procedure runs in the database that holds the shared
				// tables.
				sqlBuilder.InitialCatalog = info.DatabaseSCConnectionInfo.DatabaseForSysObjects;

				using (SqlConnection conn = new SqlConnection(sqlBuilder.ConnectionString))
				using (SqlCommand cmd = new SqlCommand(Common.SC.Properties.Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME, conn))
				{
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.Add("@param1", SqlDbType.VarChar).Value = actionType;
					cmd.Parameters.Add("@param2", SqlDbType.VarChar).Value = objectName;
					cmd.Parameters.Add("@param3", SqlDbType.VarChar).Value = schema;
					cmd.Parameters.Add("@param4", SqlDbType.VarChar).Value = databaseName;
					// The object type is sent in upper case, for example "TABLE".
					cmd.Parameters.Add("@param5", SqlDbType.VarChar).Value = objectType.ToUpper();
					if (databaseUser != null)
					{
						cmd.Parameters.Add("@param6", SqlDbType.VarChar).Value = databaseUser;
					}
					if (isCheckedOut != null)
					{
						cmd.Parameters.Add("@param7", SqlDbType.VarChar).Value = isCheckedOut;
					}
					if (isLocked != null)
					{
						cmd.Parameters.Add("@param8", SqlDbType.VarChar).Value = isLocked;
					}
					if (isEdited != null)
					{
						cmd.Parameters.Add("@param9", SqlDbType.VarChar).Value = isEdited;
					}

					conn.Open();
					cmd.ExecuteNonQuery();
				}
			}
			catch (System.Exception ex)
			{
				LogHelper.LogException("Failed to run RunUpdateObjectsTableProcedure with exception :", ex);
				throw;
			}
		}
		#endregion Helper
		#endregion Methods
	}
}
