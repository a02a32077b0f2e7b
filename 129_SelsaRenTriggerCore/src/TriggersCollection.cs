/*
 * Tracks triggers carrying the generated tag in their definitions, either for the whole database
 * or for one table. A root collection (no parent table) finds the tagged triggers and files each
 * under its table's "[owner].[name]" key in triggersMap. A table collection registers as a child
 * of the root and takes its list from that map. Repopulating the root clears the map and
 * repopulates every child. Static helpers find database-level tagged triggers and user triggers
 * that lack the tag.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Trigger.Core.Properties;


namespace SelsaRen.Trigger.Core
{
	/// <summary>
	/// AutoDual exposes the class to COM through a dual interface built from its public members.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class TriggersCollection : SQLObjects<Trigger>
	{
		/// <summary>
		/// Searched for with LIKE '%…%' in trigger definitions; its presence separates generated
		/// triggers from user-written ones.
		/// </summary>
		private const string GeneratedTag = "<TAG>SQLAUDIT GENERATED - DO NOT REMOVE</TAG>";

		private ArrayList schemaObjects;
		private SqlTable parent;
		private TriggersCollection parentTriggers;
		private ArrayList children = new ArrayList();
		/// <summary>
		/// Maps a table's "[owner].[name]" to an ArrayList of its Trigger objects; filled only on a
		/// root.
		/// </summary>
		private SortedList triggersMap = new SortedList();

		/// <summary>
		/// Reads the root's triggersMap while populating, so allTriggers must be non-null and
		/// should already be populated.
		/// </summary>
		public TriggersCollection(SqlTable parent, TriggersCollection allTriggers)
		{
			this.parent = parent;
			this.parentTriggers = allTriggers;
			parentTriggers.children.Add(this);
			PopulateObjects();
		}

        public TriggersCollection()
        {
            PopulateObjects();
        }

		/// <summary>
		/// Accepts a Trigger as is or wraps an SqlTrigger; anything else is refused. On a root, the
		/// new trigger is also filed in triggersMap under its parent table key, creating the list
		/// on first use. Exceptions are logged and swallowed.
		/// </summary>
		public override bool AddObject(object schemaObject)
		{
			try
			{
				Logger.Info("Adding object started");
				if(schemaObject is Trigger)
				{
					this.Add(schemaObject as Trigger);
				}
				else
				{
					SqlTrigger sqlTrigger = schemaObject as SqlTrigger;
					if(sqlTrigger == null)
					{
						return false;
					}

					Trigger trigger = new Trigger(sqlTrigger, false);
                    Logger.Info("New trigger created");
					this.Add(trigger);

					if(parent != null)
					{
						return false;
					}

					string parentKey = String.Format("[{0}].[{1}]", trigger.ParentOwner, trigger.ParentName);
                    Logger.Info(parentKey);

                    if (!triggersMap.ContainsKey(parentKey))
                    {
                        Logger.Info("Adding key to triggers map");
						triggersMap.Add(parentKey, new ArrayList());
                    }

					ArrayList temp = triggersMap[parentKey] as ArrayList;
                    Logger.Info("Created temp list");

				    if(temp != null) 
						temp.Add(trigger);
				}
				return false;
			}
			catch (Exception exc)
			{
                Logger.Exception(exc);
				return false;
			}
		}

		public void ResetSchemaObjects()
		{
			schemaObjects = null;
		}


		/// <summary>
		/// Maps object id text to name for each trigger whose definition contains the tag, limited
		/// to the parent table for a table collection. On Azure the full sys.all_sql_modules
		/// definition is searched; otherwise only the first syscomments chunk (colid = 1). Errors
		/// yield whatever rows were read.
		/// </summary>
		private Dictionary<string, string> GetAuditDbTriggers()
		{
			var result = new Dictionary<string, string>();

			SqlDataReader reader = null;
			try
			{
				string sQuery;
                if (SQLServer.Server.Scripting != null && SQLServer.Server.IsSqlAzure)
				{
					sQuery = "select cast(o.id as nvarchar) as uid, o.name " +
						"from sysobjects o, sys.all_sql_modules c " + 
						"where o.xtype = 'TR' and o.id = c.object_id and c.definition like '%{0}%'";
				}
				else
				{
					sQuery = "select cast(o.id as nvarchar) as uid, o.name " +
						"from sysobjects o, syscomments c " +
						"where o.xtype = 'TR' and o.id = c.id and c.colid = 1 and c.text like '%{0}%'";
				}
				sQuery = string.Format(sQuery, GeneratedTag);

				if(parent != null)
				{
					sQuery += " and o.parent_obj=" + parent.Id;
				}

				DataLayer.ClearErrors();
				reader = DataLayer.ExecuteQueryWithErrors(sQuery, 0, false);

				if(reader != null)
				{
					while(reader.Read())
					{
						result.Add(reader.GetString(0), reader.GetString(1));
					}
				}
			}
			catch
			{
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
					reader = null;
				}
			}

			return result;
		}

        /// <summary>
        /// parent_class = 0 selects database-level triggers. Results are keyed by name, each
        /// holding id, name, create date and disabled flag, and errors yield what was read so far.
        /// </summary>
        public static Dictionary<string, object[]> GetAuditDbDDLTriggers()
        {
            var result = new Dictionary<string, object[]>();

            SqlDataReader reader = null;
            try
            {
                string sQuery;
                if (SQLServer.Server.Scripting != null && SQLServer.Server.IsSqlAzure)
                {
                    sQuery =
                        " SELECT cast(t.object_id as nvarchar), t.name, t.create_date, t.is_disabled " +
                        " FROM sys.triggers t, sys.sql_modules s " +
                        " where t.object_id=s.object_id and t.parent_class = 0 " +
                        " and s.definition like '%{0}%'";
                }
                else
                {
                    sQuery =
                        " SELECT cast(t.object_id as nvarchar), t.name, t.create_date, t.is_disabled " +
                        " FROM sys.triggers t, sys.sql_modules s " +
                        " where t.object_id=s.object_id and t.parent_class = 0 " +
                        " and s.definition like '%{0}%'";
                }
                sQuery = string.Format(sQuery, GeneratedTag);

                DataLayer.ClearErrors();
                reader = DataLayer.ExecuteQueryWithErrors(sQuery, 0, false);

                if (reader != null)
                {
                    while (reader.Read())
                    {
                        var id = reader.GetString(0);
                        var name = reader.GetString(1);
                        var createDate = reader.GetDateTime(2);
                        var disabled = reader.GetBoolean(3);

                        result.Add(name, new object[] {id, name, createDate, disabled});
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
            }

            return result;
        }


		/// <summary>
		/// A table with no triggers leaves the list empty. A root keeps each scripting-model
		/// trigger whose name appears among the tagged ones, matched by name alone.
		/// </summary>
		public void GetSchemaObjects()
		{
			schemaObjects = new ArrayList();

			if(parent != null)
			{
                if (!parent.HasTriggers)
                {
                    return;
                }

				string key = string.Format("[{0}].[{1}]", parent.Owner, parent.Name);

				if(parentTriggers.triggersMap.ContainsKey(key))
				{
					schemaObjects.AddRange(parentTriggers.triggersMap[key] as ICollection);
				}
			}
			else
			{
				Dictionary<string, string> repTriggers = GetAuditDbTriggers();
                if (SQLServer.Server.Scripting != null)
				{
                    foreach (SqlTrigger table in SQLServer.Server.Scripting.Triggers.AsICollection)
					{
						if(repTriggers.ContainsValue(table.Name))
						{
							schemaObjects.Add(table);
						}
					}
				}
			}
		}

		/// <summary>
		/// Built lazily on first call; ResetSchemaObjects forces a rebuild.
		/// </summary>
		public override IEnumerable SchemaObjects()
		{
			if(schemaObjects == null)
			{
				GetSchemaObjects();
			}
			return schemaObjects;
		}

		/// <summary>
		/// DDL triggers are dropped at database scope without any reload; table triggers are
		/// dropped and then reloaded.
		/// </summary>
		public bool Remove(Trigger obj)
		{
			if(obj.IsDDLTrigger)
			{
				return RemoveDDLTrigger(obj);
			}
			else
			{
				return Remove(obj, true);
			}
		}

		/// <summary>
		/// Always returns true; populate false skips the reload, leaving the lists stale until
		/// ReloadTriggers runs.
		/// </summary>
		public bool Remove(Trigger obj, bool populate)
		{
			Trigger trigger = obj;
			string query = "DROP TRIGGER " + trigger.FullName;
			DataLayer.BatchExecute(query, false);

			if(populate)
			{
				ReloadTriggers();
			}
			return true;
		}

		private bool RemoveDDLTrigger(Trigger obj)
		{
            Trigger trigger = obj;
			string query = "DROP TRIGGER " + trigger.FullName + " ON DATABASE";
			DataLayer.BatchExecute(query, false);
			return true;
		}


        public override void PopulateObjects()
		{
			triggersMap.Clear();
			GetSchemaObjects();
			base.PopulateObjects();

			// Children reset their cached lists and rebuild only after this collection has been
			// repopulated.
			foreach(TriggersCollection t in children)
			{
				t.schemaObjects = null;
				t.PopulateObjects();
			}
		}

		/// <summary>
		/// Throws ApplicationException if the scripting model fails to reload. A table collection
		/// repopulates its root, which then repopulates every child, including this one.
		/// </summary>
		public void ReloadTriggers()
		{
            if (!SQLServer.Server.Scripting.Reload())
			{
				throw new ApplicationException(strings.ExceptionScriptingObjectReload);
			}
			if (parentTriggers != null)
			{
				parentTriggers.schemaObjects = null;
				parentTriggers.PopulateObjects();
			}
			else
			{
				schemaObjects = null;
				PopulateObjects();
			}
		}

		/// <summary>
		/// True only when schema.table has a trigger of that name whose definition lacks the tag.
		/// An exception is logged and gives false.
		/// </summary>
		public static bool UserTriggerExists(string name, string schema, string table)
		{
			try
			{
				string query = string.Empty;
				
                if (SQLServer.Server.Scripting != null)
				{
					query = "SELECT 1 as [exists] "+ 
						"FROM sys.schemas " + 
						"JOIN sys.tables ON sys.schemas.schema_id = sys.tables.schema_id " + 
						"JOIN sys.objects ON sys.tables.object_id = sys.objects.parent_object_id " + 
						"JOIN sys.sql_modules ON sys.objects.object_id = sys.sql_modules.object_id " + 
						"WHERE sys.objects.type = 'TR' and "+ 
						" sys.objects.name='{0}' and "+ 
						" sys.tables.name = '{1}' and "+ 
						" sys.schemas.name='{2}' and " +
						"sys.sql_modules.definition not like '%{3}%'";
				}

				query = string.Format(query, EscapeSqlLiteral(name), EscapeSqlLiteral(table), EscapeSqlLiteral(schema), GeneratedTag);

				DataLayer.ClearErrors();
				return DataLayer.ExecuteScalarWithErrors(query, 0, false)==1?true:false;
			}
			catch(Exception ex)
			{
				Logger.Exception(ex);
				return false;
			}
		}


		public static bool UserDDLTriggerExists(string name)
		{
			int value = 0;

			try
			{
				string query = string.Empty;
				
                if (SQLServer.Server.Scripting != null)
				{
					query = 
						"SELECT 1 as [exists] " +
						"FROM sys.triggers t inner join " + 
						" sys.sql_modules s on " + 
						" t.object_id = s.object_id " + 
						"where t.name=N'{0}' and " +
						"t.parent_class = 0 and " +
						"s.definition not like '%{1}%'";
				}

				query = string.Format(query, EscapeSqlLiteral(name), GeneratedTag);

				DataLayer.ClearErrors();
				// The third argument is true only when a repository name is set.
				if (TriggerInfo.Audit.RepositoryName != string.Empty)
				{
					value = DataLayer.ExecuteScalarWithErrors(query, 0, true);
				}
				else
				{
					value = DataLayer.ExecuteScalarWithErrors(query, 0, false);
				}

				return value == 1 ? true : false;
			}
			catch(Exception ex)
			{
				Logger.Exception(ex);
				return false;
			}
		}

		private static string EscapeSqlLiteral(string value)
		{
			// Doubles single quotes, so a'b becomes a''b; null stays null, and string.Format
			// renders it as empty.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
