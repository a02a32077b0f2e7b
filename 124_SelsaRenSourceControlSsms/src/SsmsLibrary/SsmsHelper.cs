/*
 * Reads and writes the source-control status rows that a shared database keeps for each SQL
 * object, and answers yes/no questions about the node selected in the SSMS object explorer. Read
 * methods build a three-part table name from the mapping's system-objects database and resource
 * names, bind only filter values as SQL parameters, and turn rows into static flags or
 * SharedObject lists. Write methods send a positional argument list to a stored procedure through
 * an ISqlDataContext. GetDataForSelectedObject fills static fields that UpdateEditStatus,
 * IsTheSameUser and UserIsEmpty later read, so it must run first for the same object. Most lookups
 * go through WrapperContainer's mapping, keyed by server and database name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Properties;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.SsmsLibrary
{
	/// <summary>
	/// Every member except CheckInQuery is static, so the loaded status is shared by all callers
	/// and only one object's status is held at a time.
	/// </summary>
	internal class SsmsHelper : ISsmsHelper
	{
		#region class members
		/// <summary>
		/// Name and database of the object last loaded by GetDataForSelectedObject; the name is
		/// also used in its log message.
		/// </summary>
		private static string s_objectName;
		private static string s_databaseId;
		/// <summary>
		/// User of a database mapping, set by GetDataForSelectedObject and overwritten by each
		/// shared-model mapping that PendChangesExist visits; IsTheSameUser compares it with
		/// s_databaseUser.
		/// </summary>
		private static string s_currentUser;
		/// <summary>
		/// User stored in the status row. It is null until a load or the setter assigns it, and
		/// empty when the last load matched no row.
		/// </summary>
		private static string s_databaseUser;
		/// <summary>
		/// Status flags from the last row read. They keep their old values when a load fails before
		/// a row is read.
		/// </summary>
		private static bool s_isCheckedOut;
		private static bool s_isLocked;
		private static bool s_isEdited;
		/// <summary>
		/// Set by GetDatabasePolicies to DatabaseEvaluationResult.ModifyLocked, 1 or 0 from the
		/// policy columns, or to -1 when the read failed.
		/// </summary>
		private static int s_databasePolicy;
		#endregion

		#region class properites
		/// <summary>
		/// Gets the is checked out.
		/// </summary>
		/// <value>The is checked out.</value>
		public static bool IsCheckedOut
		{
			get { return s_isCheckedOut; }
		}

		/// <summary>
		/// Gets the is locked.
		/// </summary>
		/// <value>The is locked.</value>
		public static bool IsLocked
		{
			get { return s_isLocked; }
		}

		/// <summary>
		/// Gets the is edited.
		/// </summary>
		/// <value>The is edited.</value>
		public static bool IsEdited
		{
			get { return s_isEdited; }
		}

		/// <summary>
		/// Gets or sets the database policy.
		/// </summary>
		/// <value>The database policy.</value>
		public static int DatabasePolicy
		{
			get { return s_databasePolicy; }
			// The setter lets callers replace the value without a database read.
			set { s_databasePolicy = value; }
		}

		/// <summary>
		/// Gets or sets the database user.
		/// </summary>
		/// <value>The database user.</value>
		public static string DatabaseUser
		{
			get { return s_databaseUser; }
			set { s_databaseUser = value; }
		}
		#endregion

		#region class methods
		/// <summary>
		/// Queries SQL specific properties from shared shema 
		/// </summary>
		/// <param name="context">Selected SSMS object</param>
		public static void GetDataForSelectedObject(SsmsNodeContext context)
		{
			// Loads one object's status row into the static fields. The row is matched on database
			// id (DB_ID of the name), object name, schema, and the ObjectType enum name in
			// capitals, so the ObjectType column must hold that capitalised text.
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
			s_objectName = context.Name;
			s_databaseId = context.Database;
			s_currentUser = info.CurrentUser;

			// The table name is made of configured identifiers and cannot be a parameter. Only the
			// filter values below are bound.
			string sharedObjectsTableNameWithSchema =
				$"{info.DatabaseSCConnectionInfo.DatabaseForSysObjects}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_OBJECTS_TABLE_NAME}";
			string query =
				$"SELECT * FROM {sharedObjectsTableNameWithSchema} WHERE DatabaseID = DB_ID(@databaseName) AND ObjectName = @objectName AND SchemaName =  @schemaName AND ObjectType = @objectType";
			
			try
			{
				using (SqlConnection connection = new SqlConnection(info.ConnectionStringForSystemObjects))
				using (SqlCommand command = new SqlCommand(query, connection))
				{
					// Null context values become empty strings because an ADO.NET parameter whose
					// Value is null is not sent at all, and the query would then fail for a
					// missing parameter.
					command.Parameters.AddWithValue("@databaseName", s_databaseId ?? string.Empty);
					command.Parameters.AddWithValue("@objectName", s_objectName ?? string.Empty);
					command.Parameters.AddWithValue("@schemaName", context.Schema ?? string.Empty);
					command.Parameters.AddWithValue("@objectType", context.ObjectType.ToString().ToUpper());

					// The connection was just created and is closed, so this check only guards the
					// Open call. The same pattern repeats in every query method here.
					if (command.Connection.State == ConnectionState.Closed)
					{
						command.Connection.Open();
					}

					using (SqlDataReader reader = command.ExecuteReader())
					{
						// If several rows match, the loop overwrites the fields and the last row
						// wins. A row whose bool cast fails on DBNull is logged and leaves the
						// fields from earlier rows or calls.
						if (reader.HasRows)
						{
							while (reader.Read())
							{
								try
								{
									s_isCheckedOut = (bool)reader[Resource.COL_IS_CHECKED_OUT];
									s_isLocked = (bool)reader[Resource.COL_IS_LOCKED];
									s_isEdited = (bool)reader[Resource.COL_IS_EDITED];
									s_databaseUser = reader[Resource.COL_DATABASE_USER].ToString();
								}
								catch (Exception exc)
								{
									LogHelper.LogException("GetAllObjectData - Unable to read data for object: " + s_objectName, exc);
								}
							}
						}
						else
						{
							// A missing row is treated as a free object: all flags are false and
							// the user is empty, which makes UserIsEmpty return true.
							s_isCheckedOut = false;
							s_isLocked = false;
							s_isEdited = false;
							s_databaseUser = string.Empty;
						}
					}
				}
			}
			catch (Exception exc)
			{
				// Connection and query errors are only logged. The static fields then keep
				// whatever the previous object left in them.
				LogHelper.LogException("An error occurred: ", exc);
			}
		}

		/// <summary>
		/// Gets the edited objects.
		/// </summary>
		/// <param name="dmi">The DMI.</param>
		/// <returns>List&lt;SharedObject&gt;.</returns>
		public static List<SharedObject> GetEditedObjects(IDatabaseMappingInfo dmi)
		{
			// Lists the mapped database's objects whose edited flag is set, skipping rows marked
			// dropped. Only the edited flag and the user are taken from the row; the SharedObject
			// is built with false for checked-out and locked.
			List<SharedObject> objects = new List<SharedObject>();

			string sharedObjectsTableNameWithSchema =
				$"{dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_OBJECTS_TABLE_NAME}";
			string query =
				$"SELECT * FROM {sharedObjectsTableNameWithSchema} WHERE DatabaseID = DB_ID(@databaseName) AND IsEdited = 1";

			try
			{
				using (SqlConnection connection = new SqlConnection(dmi.ConnectionStringForSystemObjects))
				{
					using (SqlCommand command = new SqlCommand(query, connection))
					{
						// The database name comes from the mapping's DatabaseInfo, not from a node
						// context.
						command.Parameters.AddWithValue("@databaseName", dmi.DatabaseInfo.DatabaseName ?? string.Empty);

						if (command.Connection.State == ConnectionState.Closed)
						{
							command.Connection.Open();
						}

						using (SqlDataReader reader = command.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									try
									{
										string objectName = reader[Resource.COL_OBJNAME].ToString();
										string schemaName = reader[Resource.COL_SCHEMANAME].ToString();
										string objType = reader[Resource.COL_OBJTYPE].ToString();
										// A DBNull in a bool column makes this cast throw. The
										// inner catch logs it and skips only this row.
										bool isEdited = (bool)reader[Resource.COL_IS_EDITED];
										string currentUser = reader[Resource.COL_DATABASE_USER].ToString();
										bool isDropped = (bool)reader[Resource.COL_IS_DROPPED];

										if (!isDropped)
										{
											// A type stored as "sqluser", in any letter case, is
											// renamed to "User" before Utility.GetSqlObjType turns
											// the string into the enum.
											if (objType.ToLower() == "sqluser")
											{
												objType = "User";
											}

											SharedObject so = new SharedObject(objectName, schemaName, Utility.GetSqlObjType(objType), false, false,
												isEdited, currentUser);

											objects.Add(so);
										}
									}
									catch (Exception exc)
									{
										LogHelper.LogException(
											"GetObjectsStatus - Unable to read data for database: " + dmi.DatabaseInfo.DatabaseName, exc);
									}
								}
							}
						}
					}
				}
			}
			catch (SqlException exc)
			{
				// Only SqlException is caught here. The list is returned with whatever rows were
				// added before the failure, possibly none.
				LogHelper.LogException("Unable to connect", exc);
			}
			return objects;
		}


		/// <summary>
		/// Gets the locked objects.
		/// </summary>
		/// <param name="dmi">The DMI.</param>
		/// <returns>List&lt;SharedObject&gt;.</returns>
		public static List<SharedObject> GetLockedObjects(IDatabaseMappingInfo dmi)
		{
			// Same row handling and SharedObject construction as GetEditedObjects, but the filter
			// selects rows with IsLocked = 1.
			List<SharedObject> objects = new List<SharedObject>();

			string sharedObjectsTableNameWithSchema =
				 $"{dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_OBJECTS_TABLE_NAME}";
			string query =
				$"SELECT * FROM {sharedObjectsTableNameWithSchema} WHERE DatabaseID = DB_ID(@databaseName) AND IsLocked = 1";

			try
			{
				using (SqlConnection connection = new SqlConnection(dmi.ConnectionStringForSystemObjects))
				{
					using (SqlCommand command = new SqlCommand(query, connection))
					{
						command.Parameters.AddWithValue("@databaseName", dmi.DatabaseInfo.DatabaseName ?? string.Empty);

						if (command.Connection.State == ConnectionState.Closed)
						{
							command.Connection.Open();
						}

						using (SqlDataReader reader = command.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									try
									{
										string objectName = reader[Resource.COL_OBJNAME].ToString();
										string schemaName = reader[Resource.COL_SCHEMANAME].ToString();
										string objType = reader[Resource.COL_OBJTYPE].ToString();
										bool isEdited = (bool)reader[Resource.COL_IS_EDITED];
										string currentUser = reader[Resource.COL_DATABASE_USER].ToString();
										bool isDropped = (bool)reader[Resource.COL_IS_DROPPED];

										// Dropped rows stay in the shared table but are left out
										// of the result.
										if (!isDropped)
										{
											if (objType.ToLower() == "sqluser")
											{
												objType = "User";
											}

											SharedObject so = new SharedObject(objectName, schemaName, Utility.GetSqlObjType(objType), false, false,
												isEdited, currentUser);

											objects.Add(so);
										}
									}
									catch (Exception exc)
									{
										LogHelper.LogException(
											"GetObjectsStatus - Unable to read data for database: " + dmi.DatabaseInfo.DatabaseName, exc);
									}
								}
							}
						}
					}
				}
			}
			catch (SqlException exc)
			{
				LogHelper.LogException("Unable to connect", exc);
			}
			return objects;
		}

		/// <summary>
		/// Gets the objects status.
		/// </summary>
		/// <param name="context">Selected SSMS object</param>
		/// <returns>List of SharedObject containing the status of all objects under selected database</returns>
		public static List<SharedObject> GetObjectsStatus(SsmsNodeContext context)
		{
			// Returns every non-dropped status row of the context's database with all three flags,
			// except rows of type INDEX. It connects with the database's own connection string,
			// and the three-part table name reaches the system-objects database from that
			// connection.
			List<SharedObject> objects = new List<SharedObject>();
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

			string sharedObjectsTableNameWithSchema =
				$"{info.DatabaseSCConnectionInfo.DatabaseForSysObjects}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_OBJECTS_TABLE_NAME}";
			string query =
				$"SELECT * FROM {sharedObjectsTableNameWithSchema} WHERE DatabaseID = DB_ID(@databaseName)";

			try
			{
				using (SqlConnection connection = new SqlConnection(info.DatabaseInfo.ConnectionString))
				{
					using (SqlCommand command = new SqlCommand(query, connection))
					{
						command.Parameters.AddWithValue("@databaseName", context.Database ?? string.Empty);

						if (command.Connection.State == ConnectionState.Closed)
						{
							command.Connection.Open();
						}

						using (SqlDataReader reader = command.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									try
									{
										string objectName = reader[Resource.COL_OBJNAME].ToString();
										string schemaName = reader[Resource.COL_SCHEMANAME].ToString();
										string objType = reader[Resource.COL_OBJTYPE].ToString();
										bool isCheckedOut = (bool)reader[Resource.COL_IS_CHECKED_OUT];
										bool isLocked = (bool)reader[Resource.COL_IS_LOCKED];
										bool isEdited = (bool)reader[Resource.COL_IS_EDITED];
										string currentUser = reader[Resource.COL_DATABASE_USER].ToString();
										bool isDropped = (bool)reader[Resource.COL_IS_DROPPED];

										if (!isDropped)
										{
											if (objType.ToLower() == "sqluser")
											{
												objType = "User";
											}

											SharedObject so = new SharedObject(objectName, schemaName, Utility.GetSqlObjType(objType),
												isCheckedOut, isLocked, isEdited, currentUser);

											// The test uses the raw column text after the sqluser
											// rename and is case-sensitive, so only rows whose
											// type is exactly "INDEX" are left out. The
											// SharedObject has already been built by this point.
											if (objType != "INDEX")
											{
												objects.Add(so);
											}
										}
									}
									catch (Exception exc)
									{
										LogHelper.LogException("GetObjectsStatus - Unable to read data for database: " + context.Database, exc);
									}
								}
							}
						}
					}
				}
			}
			catch (SqlException exc)
			{
				LogHelper.LogException("Unable to connect", exc);

				// A SqlException whose text names the SelsaRen_SourceControl.Objects table stops
				// the Initializer and asks whether to open a help page about the required objects.
				if (exc.ToString().Contains("SelsaRen_SourceControl.Objects"))
				{
					Initializer.Stop();

					if (MetroMessageSC.Question(
						"The appropriate object SelsaRen_SourceControl.Objects could not be found. Check if the appropriate objects exists", MessageBoxButtons.YesNo)
						== System.Windows.Forms.DialogResult.Yes)
					{
						try
						{
							// Starting a URL needs a registered default handler. If that raises
							// Win32Exception, the same address is passed to Internet Explorer
							// instead.
							Process.Start("http://knowledgebase.example/source-control-framework-objects-inventory/");
						}
						catch (Win32Exception)
						{
							Process.Start("IExplore.exe", "http://knowledgebase.example/source-control-framework-objects-inventory/");
						}
					}
				}
			}
			return objects;
		}

		/// <summary>
		/// Check if there are any pending changes
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool PendChangesExist(SsmsNodeContext context)
		{
			// Walks every mapped database on the context's server that uses the shared model. It
			// returns true as soon as one status table has an edited row for that mapping's user.
			// There is no try block, so SQL errors reach the caller.
			foreach (var item in WrapperContainer.MappedDatabases)
			{
				DatabaseMappingInfo info = item.Value;

				if (info.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel && info.DatabaseInfo.ServerName == context.Server)
				{
					// Starts from the context's connection settings and only switches the catalog
					// to the mapped database.
					SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder(context.ConnectionString);
					connectionString.InitialCatalog = info.DatabaseInfo.DatabaseName;
					// Side effect: s_currentUser is left as the user of the last mapping visited,
					// which IsTheSameUser later compares.
					s_currentUser = info.CurrentUser;

					//Decide which table need to be queried
					string sharedObjectsTableNameWithSchema = $"{info.DatabaseSCConnectionInfo.DatabaseForSysObjects}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_OBJECTS_TABLE_NAME}";
					string query =
						$"SELECT * FROM {sharedObjectsTableNameWithSchema} WHERE {Resource.COL_DATABASE_USER} = @currentUser AND {Resource.COL_IS_EDITED} = 1";
					using (SqlConnection connection = new SqlConnection(connectionString.ConnectionString))
					{
						using (SqlCommand command = new SqlCommand(query, connection))
						{
							command.Parameters.AddWithValue("@currentUser", s_currentUser ?? string.Empty);

							if (command.Connection.State == ConnectionState.Closed)
							{
								command.Connection.Open();
							}

							// ExecuteScalar returns null only when there are no rows. Any matching
							// row therefore gives true, even one whose first column is DBNull.
							if (command.ExecuteScalar() != null)
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether [is edited dedicated] [the specified object name].
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns><c>true</c> if [is edited dedicated] [the specified object name]; otherwise, <c>false</c>.</returns>
		public static bool IsEditedDedicated(SsmsNodeContext context)
		{
			// Works from the in-memory monitored-object cache, not the shared table.
			// Utility.GetSrvNameDbName builds a server/database key from a connection whose
			// catalog is the context's database. That key picks the monitored table collection,
			// and GetListOfModifiedObjects fills modifiedLst from it.
			List<NamedObject> modifiedLst = new List<NamedObject>();

			SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder(context.ConnectionString);
			connectionString.InitialCatalog = context.Database;
			string srvDbName = Utility.GetSrvNameDbName(new SqlConnection(connectionString.ConnectionString));
			Utility.GetListOfModifiedObjects(SsmsCommandTarget.MonitorObjects.MonitoredTableCollection[srvDbName], modifiedLst);
			// True when some modified object has the context's name and schema, with a null
			// context schema compared as empty. For example, node Orders with schema dbo matches
			// only an entry Orders/dbo. The anonymous projection just carries the schema, so this
			// equals Any with that predicate.
			return modifiedLst.Select(obj => new { obj, schema = context.Schema ?? string.Empty })
				.Where(a => a.obj.Name == context.Name && a.obj.Schema == a.schema)
				.Select(a => a.obj).Any();
		}

		/// <summary>
		/// Queries shared schema for database policy
		/// </summary>
		/// <param name="server">Database server name</param>
		/// <param name="database">Database name</param>
		public static void GetDatabasePolicies(string server, string database)
		{
			// Every branch in the loop breaks, so only the first policy row counts.
			// Lock-before-edit takes precedence: a row with both flags true gives ModifyLocked,
			// only check-out true gives 1, and neither gives 0.
			try
			{
				DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(server, database);
				string sharedPoliciesTableNameWithSchema =
					$"{info.DatabaseSCConnectionInfo.DatabaseForSysObjects}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_POLICIES_TABLE_NAME}";
				string query = $@"SELECT * FROM 
					{sharedPoliciesTableNameWithSchema} 
					WHERE DatabaseID = DB_ID(@databaseName)";

				using (SqlConnection connection = new SqlConnection(info.ConnectionStringForSystemObjects))
				{
					using (SqlCommand command = new SqlCommand(query, connection))
					{
						command.Parameters.AddWithValue("@databaseName", database ?? string.Empty);

						if (command.Connection.State == ConnectionState.Closed)
						{
							command.Connection.Open();
						}

						using (SqlDataReader reader = command.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									if ((bool)reader[Resource.COL_LOCK_BEFORE_EDIT])
									{
										DatabasePolicy = DatabaseEvaluationResult.ModifyLocked;
										break;
									}
									else
									{
										if ((bool)reader[Resource.COL_CHECK_OUT_BEFORE_EDIT])
										{
											DatabasePolicy = 1;
											break;
										}
										else
										{
											DatabasePolicy = 0;
											break;
										}

									}
								}
							}
							else
							{
								// A database with no policy row gets 0, the same as a row with
								// both flags false.
								DatabasePolicy = 0;
							}
						}
					}
				}
			}
			catch (Exception exc)
			{
				LogHelper.LogException("LoadDatabasePolicies - Unable to read policies for database: " + database, exc);
				// Any failure, including a null mapping or a DBNull cast, leaves -1 so callers can
				// tell a failed read from a stored policy.
				DatabasePolicy = -1;
			}
		}

		/// <summary>
		/// Checks if an object can be linked to source control
		/// </summary>
		/// <param name="context">Selected SSMS object</param>
		/// <returns>Boolean value determining if an object can be linked</returns>
		public static bool CanObjectBeLinked(SsmsNodeContext context)
		{
			// Returns false when the excluded-objects table lists the context object for its
			// database, and true otherwise. Name, capitalised type and schema must each match
			// ordinally, which is case-sensitive.
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
			string sharedExcludedObjTableNameWithSchema =
				$"{info.DatabaseSCConnectionInfo.DatabaseForSysObjects}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME}";
			string query = $"SELECT * FROM {sharedExcludedObjTableNameWithSchema} WHERE DatabaseID = DB_ID(@databaseName)";
			try
			{
				using (SqlConnection connection = new SqlConnection(info.DatabaseInfo.ConnectionString))
				{
					using (SqlCommand command = new SqlCommand(query, connection))
					{
						command.Parameters.AddWithValue("@databaseName", context.Database ?? string.Empty);

						if (command.Connection.State == ConnectionState.Closed)
						{
							command.Connection.Open();
						}

						using (SqlDataReader reader = command.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									try
									{
										// The as-cast turns DBNull into null. CompareOrdinal
										// treats two nulls as equal, so a null context schema
										// matches a null schema column.
										string objectName = reader[Resource.COL_OBJNAME] as string;
										string objType = reader[Resource.COL_OBJTYPE] as string;
										string schemaName = reader[Resource.COL_SCHEMANAME] as string;

										if (string.CompareOrdinal(context.Name, objectName) == 0)
										{
											if (string.CompareOrdinal(context.ObjectType.ToString().ToUpper(), objType) == 0
												&& string.CompareOrdinal(context.Schema, schemaName) == 0)
											{
												return false;
											}
										}
									}
									catch (Exception exc)
									{
										LogHelper.LogException("CanObjectBeLinked - Unable to read data for database: " + context.Database,
											exc);
									}
								}
							}
						}
					}
				}
			}
			catch (SqlException exc)
			{
				// A connection failure is logged and the object is then reported as linkable.
				LogHelper.LogException("Unable to connect", exc);
			}
			return true;
		}

		/// <summary>
		/// Checks if other objects are committed in database (except current object - used after merge)
		/// </summary>
		/// <param name="dmi"></param>
		/// <returns></returns>
		public static bool CanCommitOtherChanges(IDatabaseMappingInfo dmi)
		{
			// Reads the commit-other-changes flag from the database's policy row. result stays
			// false unless a row can be read.
			bool result = false;

			string sharedPoliciesTableNameWithSchema =
				$"{dmi.DatabaseForSystemObjectsWithoutSquareBrackets}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_POLICIES_TABLE_NAME}";
			// The existence test quotes the name built from
			// DatabaseForSystemObjectsWithoutSquareBrackets. When the policies table is absent,
			// the batch returns one SELECT 0 row without that named column; reading it throws
			// inside the inner try, which logs and leaves result false.
			string query =
				$"IF object_id('{sharedPoliciesTableNameWithSchema}') is not null (SELECT * FROM {dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects}.{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_POLICIES_TABLE_NAME} WHERE DatabaseID = DB_ID(@databaseName)) ELSE SELECT 0";

			try
			{
				using (SqlConnection connection = new SqlConnection(dmi.ConnectionStringForSystemObjects))
				{
					using (SqlCommand command = new SqlCommand(query, connection))
					{
						command.Parameters.AddWithValue("@databaseName", dmi.DatabaseInfo.DatabaseName ?? string.Empty);

						if (command.Connection.State == ConnectionState.Closed)
						{
							command.Connection.Open();
						}

						using (SqlDataReader reader = command.ExecuteReader())
						{
							if (reader.HasRows)
							{
								while (reader.Read())
								{
									try
									{
										// With several rows, the last one read decides the result.
										result = (bool)reader[Resource.COL_COMMIT_OTHER_CHANGES];
									}
                                    catch (Exception exc)
									{
										LogHelper.LogException("Load CanCommitOtherChanges - Unable to read it for database: " + dmi.DatabaseInfo.DatabaseName, exc);
									}
								}
							}
						}
					}
				}
			}
			catch (SqlException exc)
			{
				LogHelper.LogException("Unable to connect", exc);
			}

			return result;
		}

		/// <summary>
		/// Check out object
		/// </summary>
		/// <param name="databaseUser">Database user</param>
		/// <param name="info">Object mapping info</param>
		/// <param name="sqlDataContext">SQL data context</param>
		public static void CheckOutQuery(string databaseUser, IObjectMappingInfo info, ISqlDataContext sqlDataContext)
		{
            // Marks the object checked out for databaseUser with "TRUE"; the locked and edited
            // arguments are sent as null. A null schema is sent as an empty string.
            string schema = info.Schema ?? string.Empty;

			RunUpdateObjectsTableProcedure(sqlDataContext, "upd", info.Name, schema, info.Database.DatabaseInfo.DatabaseName, info.ObjectType.ToString(), databaseUser, "TRUE");
		}

		/// <summary>
		/// Lock object
		/// </summary>
		/// <param name="databaseUser">Database user</param>
		/// <param name="info">Object mapping info</param>
		/// <param name="sqlDataContext">SQL data context</param>
		public static void LockQuery(string databaseUser, IObjectMappingInfo info, ISqlDataContext sqlDataContext)
		{
            // Sends "TRUE" for both checked-out and locked, and null for edited.
            string schema = info.Schema ?? string.Empty;

			RunUpdateObjectsTableProcedure(sqlDataContext, "upd", info.Name, schema, info.Database.DatabaseInfo.DatabaseName, info.ObjectType.ToString(), databaseUser, "TRUE", "TRUE");
		}

		/// <summary>
		/// Undo check out
		/// </summary>
		/// <param name="user">Database user</param>
		/// <param name="info">Object mapping info</param>
		/// <param name="sqlDataContext">SQL data context</param>
		public static void UndoCheckOutQuery(string user, IObjectMappingInfo info, ISqlDataContext sqlDataContext)
		{
            // Clears the checked-out and locked flags and passes the given user. The edited
            // argument is null.
            string schema = info.Schema ?? string.Empty;

			RunUpdateObjectsTableProcedure(sqlDataContext, "upd", info.Name, schema, info.Database.DatabaseInfo.DatabaseName, info.ObjectType.ToString(), user, "FALSE", "FALSE");
		}
        
        /// <summary>
        /// Sends only the edited flag "FALSE"; user, checked-out and locked go as null. cpo.Schema
        /// is passed unchanged, unlike the IObjectMappingInfo methods that replace a null schema
        /// with an empty string.
        /// </summary>
        public static void GetLatestQuery(ICommitPageObject cpo, ISqlDataContext sqlDataContext, string databaseName)
        {
            RunUpdateObjectsTableProcedure(sqlDataContext, "upd", cpo.Name, cpo.Schema, databaseName, cpo.ObjectType.ToString(), isEdited: "FALSE");
        }

        /// <summary>
        /// Clears all three flags and sends an empty user. This is the only instance method here,
        /// so calling it needs a SsmsHelper object.
        /// </summary>
        public void CheckInQuery(ISqlDataContext sqlDataContext, ICommitPageObject cpo, string databaseName)
        {
            RunUpdateObjectsTableProcedure(sqlDataContext, "upd", cpo.Name, cpo.Schema, databaseName, cpo.ObjectType.ToString(), string.Empty, "FALSE", "FALSE", "FALSE");
        }

		/// <summary>
		/// Updates edit status 
		/// </summary>
		/// <param name="omi">Object mapping info</param>
		/// <param name="sqlDataContext">SQL data context</param>
		public static void UpdateEditStatus(IObjectMappingInfo omi, ISqlDataContext sqlDataContext)
		{
			// Writes the row back from the static flags loaded by GetDataForSelectedObject and
			// clears the edited flag. The user is kept only while the object is locked or checked
			// out. For example, checked-out true and locked false sends s_databaseUser, "TRUE",
			// "FALSE", "FALSE"; both false sends an empty user.
			string curentUser = string.Empty;

			if (s_isLocked || s_isCheckedOut)
			{
				curentUser = s_databaseUser;
			}

			// bool.ToString gives "True" or "False", and ToUpper turns that into the
			// "TRUE"/"FALSE" text the other callers pass.
			RunUpdateObjectsTableProcedure(sqlDataContext, "upd", omi.Name, omi.Schema, omi.Database.DatabaseInfo.DatabaseName, omi.ObjectType.ToString(), curentUser, s_isCheckedOut.ToString().ToUpper(), s_isLocked.ToString().ToUpper(), "FALSE");
		}

        #region excluded objects
        /// <summary>
        /// Adds an entry with action "ins" and the mapping's current user as the last argument.
        /// </summary>
        public static void InsertExcludedObject(IObjectMappingInfo omi, ISqlDataContext sqlDataContext, string databaseName)
        {
            RunExcludedObjectsTableProcedure(sqlDataContext, "ins", omi.Name, omi.Schema, databaseName, omi.ObjectType.ToString(), omi.Database.CurrentUser);
        }

        /// <summary>
        /// Same arguments as the insert, with action "del".
        /// </summary>
        public static void DeleteExcludedObject(IObjectMappingInfo omi, ISqlDataContext sqlDataContext, string databaseName)
        {
            RunExcludedObjectsTableProcedure(sqlDataContext, "del", omi.Name, omi.Schema, databaseName, omi.ObjectType.ToString(), omi.Database.CurrentUser);
        }
        #endregion

        /// <summary>
        /// Checks if context is SSMS database node
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool IsDatabase(SsmsNodeContext context)
		{
			// NodeType checks are exact, case-sensitive string comparisons.
			return context.NodeType == "Database";
		}

		/// <summary>
		/// Check if selected SSMS node is "Table"
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsTable(SsmsNodeContext context)
		{
			return context.NodeType == "Table";
		}

		/// <summary>
		/// Check if selected SSMS node is in mapped database
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsDatabaseMapped(SsmsNodeContext context)
		{
			// A null mapping means the node's database is not mapped.
			return WrapperContainer.GetDatabaseMapping(context.Server, context.Database) != null;
		}

		/// <summary>
		/// Checks if database is native
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsNative(SsmsNodeContext context)
		{
			// The database must be mapped, because the mapping is dereferenced directly; the same
			// holds for IsStaticDataLinked and IsDatabaseModelShared.
			return WrapperContainer.GetDatabaseMapping(context.Server, context.Database).DatabaseSCConnectionInfo.IsNative;
		}

		/// <summary>
		/// Checks if the database is connected to the repository
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsConnectedToRepo(SsmsNodeContext context)
		{
			DatabaseMappingInfo info = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

			// An unmapped database gives false instead of throwing. Otherwise the repository
			// checker's availability flag decides.
			return info != null && info.RepoConnectionChecker.RepositoryConnectionAvailable;
		}

		/// <summary>
		/// Check if object with InsertScript is already exist as statis data table
		/// </summary>
		/// <param name="context"></param>
		/// <returns>Return if the linked object exists in the static data linked objects</returns>
		public static bool IsStaticDataLinked(SsmsNodeContext context)
		{
			// True when the filtered objects collection has an entry with the context's name, an
			// Owner equal to the context's schema, and an insert script.
			return WrapperContainer.GetDatabaseMapping(context.Server, context.Database).Map.FilteredObjectsCollection.Where(t => t.Name == context.Name && t.Owner == context.Schema && t.HasInsertScript).FirstOrDefault() != null;
		}

		/// <summary>
		/// Checks if current user is in db user
		/// </summary>
		/// <returns></returns>
		public static bool IsTheSameUser()
		{
			// Both values are null before any load, and two nulls compare equal, so this returns
			// true at that point.
			return s_currentUser == s_databaseUser;
		}

		/// <summary>
		/// Check if database user is empty
		/// </summary>
		/// <returns></returns>
		public static bool UserIsEmpty()
		{
			// A null user, as before any load, gives false. Only an empty string, from a missing
			// row or the setter, gives true.
			return s_databaseUser == string.Empty;
		}

		/// <summary>
		/// Checks if database model is shared
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsDatabaseModelShared(SsmsNodeContext context)
		{
			return WrapperContainer.GetDatabaseMapping(context.Server, context.Database).DatabaseSCConnectionInfo.DatabaseModel ==
				   DatabaseModel.SharedDatabaseModel;
		}

		/// <summary>
		/// Checks if object is folder or database
		/// </summary>
		/// <returns></returns>
		public static bool IsDatabaseOrFolder(SsmsNodeContext context)
		{
			return IsDatabase(context) || IsFolder(context);
		}

		/// <summary>
		/// Checks if folder can be an SC folder
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool CanBeScFolder(SsmsNodeContext context)
		{
			// Database nodes always qualify. Other nodes qualify only when their folder name maps
			// to a specific class, meaning GetSupportedTypeFromFolderName returns something other
			// than SqlObjClass.All.
			if (context.NodeType == "Database")
			{
				return true;
			}
			return context.GetSupportedTypeFromFolderName() != SelsaRen.Common.Scripting.SqlObjClass.All;
		}

		/// <summary>
		/// Checks if SSMS node is "Folder"
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsFolder(SsmsNodeContext context)
		{
			return context.NodeType == "Folder";
		}

		/// <summary>
		/// Checks if object is mapped to source control
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsObject(SsmsNodeContext context)
		{
			// True whenever WrapperContainer holds a mapping for the node, whatever its status.
			return (WrapperContainer.GetObject(context) != null);
		}

		/// <summary>
		/// Checks if object is mapped
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsObjectMapped(SsmsNodeContext context)
		{
			// Needs both a mapping and a non-null ScStatus to return true.
			ObjectMappingInfo info = (ObjectMappingInfo)WrapperContainer.GetObject(context);
			if (info == null)
			{
				return false;
			}
			return info.ScStatus != null;
		}

		/// <summary>
		/// Check if the object is currently mapped to any branch (has mapped source control path)
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static bool IsObjectCurrentlyMapped(SsmsNodeContext context)
		{
			var objInfo = WrapperContainer.GetObject(context);
			// The null-conditional gives false when there is no mapping or no source control path.
			return objInfo?.SourceControlPath != null;
		}

		/// <summary>
		/// Checks if the object's source control file does not exist.
		/// </summary>
		/// <param name="context">SSMS Node</param>
		/// <returns>True/False</returns>
		public static bool IsObjectCommitted(SsmsNodeContext context)
		{
			IObjectMappingInfo info = WrapperContainer.GetObject(context);
			if (info != null)
			{
				// True when a mapping exists but no file is found at its SourceControlPath. A node
				// without a mapping gives false.
				return !File.Exists(info.SourceControlPath);
			}

			return false;
		}

        public static bool IsObjectFileTableInMappedDb(SsmsNodeContext context)
        {
            IObjectMappingInfo info = WrapperContainer.GetObject(context);
            bool result = false;

            if (info != null)
            {
                // The as-cast yields null for objects that are not Sql2012Table, so only file
                // tables return true.
                Sql2012Table sqlObj = WrapperContainer.GetSqlObject(info.SqlObjectInfo) as Sql2012Table;

                result = sqlObj != null && sqlObj.IsFileTable;
            }

            return result;
        }
		#region private methods
		/// <summary>
		/// Runs SC stored procedure with updating Objects table method
		/// </summary>
		/// <param name="sqlDataContext">Sql data context</param>
		/// <param name="actionType">ins, del or upd</param>
		/// <param name="objectName">Object name</param>
		/// <param name="schema"></param>
		/// <param name="databaseName">Database name</param>
		/// <param name="objectType">Object type</param>
		/// <param name="databaseUser">Database user</param>
		/// <param name="isCheckedOut">TRUE or FALSE</param>
		/// <param name="isLocked">TRUE or FALSE</param>
		/// <param name="isEdited">TRUE or FALSE</param>
		private static void RunUpdateObjectsTableProcedure(ISqlDataContext sqlDataContext, string actionType, string objectName, string schema,
			 string databaseName, string objectType, string databaseUser = null, string isCheckedOut = null,
			string isLocked = null, string isEdited = null)
		{
			// Arguments reach the procedure positionally in this order: action, name, schema,
			// database, capitalised type, user, checked-out, locked, edited. Optional ones left
			// out become null entries, so this order must match the procedure's parameters.
			try
			{
				// The type is capitalised to match the capitalised type that the read queries
				// filter on.
				List<string> myList = new List<string>() { actionType, objectName, schema, databaseName, objectType.ToUpper(), databaseUser, isCheckedOut, isLocked, isEdited };
				sqlDataContext.ExecuteNonQuery($"{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME}", myList);
			}
			catch (Exception ex)
			{
				// A failed update is logged and then passed on to the caller.
				LogHelper.LogException("Failed to run RunUpdateObjectsTableProcedure with exception :", ex);
				// Rethrowing lets callers of the check-out, lock and check-in methods see the
				// failure.
				throw;
			}
		}

		/// <summary>
		/// Runs SC stored procedure with updating ExcludedObjects table method
		/// </summary>
		/// <param name="sqlDataContext">Sql data context</param>
		/// <param name="actionType">ins, del or upd</param>
		/// <param name="objectName">Object name</param>
		/// <param name="schema"></param>
		/// <param name="databaseName">Database name</param>
		/// <param name="objectType">Object type</param>
		/// <param name="databaseUser">Database user</param>
		private static void RunExcludedObjectsTableProcedure(ISqlDataContext sqlDataContext, string actionType, string objectName, string schema,
			 string databaseName, string objectType, string databaseUser)
		{
			try
			{
				// Six positional arguments in the same leading order as the objects procedure,
				// without the flag arguments.
				List<string> myList = new List<string>() { actionType, objectName, schema, databaseName, objectType.ToUpper(), databaseUser };
				sqlDataContext.ExecuteNonQuery($"{Resource.SHARED_SCHEMA_NAME}.{Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME}", myList);

			}
			catch (Exception ex)
			{
				// Unlike RunUpdateObjectsTableProcedure, the failure is logged and not rethrown,
				// so insert and delete callers see no error.
				LogHelper.LogException("Failed to run RunExcludedObjectsTableProcedure with exception :", ex);
			}

		}
		#endregion
		#endregion
	}
}
