/*
 * Links autocomplete object names to the scripting metadata model. It builds quoted ObjectName
 * values from ISqlObject instances and resolves an ObjectName back to a SqlObject through a
 * MetadataHelper cached per Scripting. It also counts non-system objects in a database, reads the
 * MS_Description extended property and maps object classes to HintType. Lookups that may point at
 * another server or database go through GetScripting. GetScripting asks the autocomplete
 * DatabaseConnectionManager for connection data built from GetConnectionString and turns any
 * exception into null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;
using SqlTypes = SelsaRen.Common.Refactoring.Enums.SqlTypes;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal static class SqlObjectHelper
	{
		/// <summary>
		/// Name of the extended property that both GetDescription overloads look up.
		/// </summary>
		internal const string DESCRIPTION_EXPROPERTY_NAME = "MS_Description";

		/// <summary>
		/// An ISql2005Object takes its schema from ISql2005SchemaScopedObject, or gets an empty
		/// string when it is not schema-scoped. Any other object whose class is listed in
		/// IsSchemedObject uses Owner as its schema, and the rest have none.
		/// </summary>
		internal static string GetSchemaName(ISqlObject obj)
		{
			if (obj is ISql2005Object)
			{
				ISql2005SchemaScopedObject sqlObject = obj as ISql2005SchemaScopedObject;
				return sqlObject == null
					? string.Empty
					: sqlObject.SchemaName;
			}
			else if (IsSchemedObject(obj.ObjectClass))
				return obj.Owner;
			else
				return string.Empty;
		}

		/// <summary>
		/// Two-part name made of schema and name only, with no server or database, quoted only
		/// where QuoteIfNeeded decides it is needed.
		/// </summary>
		internal static ObjectName GetObjectName(ISqlObject sqlObject)
		{
			ObjectName objectName = new ObjectName
			{
				SchemaName = GetSchemaName(sqlObject),
				Name = sqlObject.Name
			};
			objectName.QuoteIfNeeded();
			return objectName;
		}

		internal static ObjectName GetFullObjectName(ISqlObject sqlObject, DbDescription dbDescription, out ObjectNamePart[] parts)
		{
			return GetFullObjectName(sqlObject, dbDescription, out parts, false);
		}

		/// <summary>
		/// Fills all four parts. The parts array names the components the caller should use and
		/// drops Schema when GetSchemaName returned empty. With requiredQuoting, every part gets
		/// square brackets; otherwise only the parts QuoteIfNeeded selects are quoted.
		/// </summary>
		internal static ObjectName GetFullObjectName(ISqlObject sqlObject, DbDescription dbDescription, out ObjectNamePart[] parts, bool requiredQuoting)
		{
			ObjectName objectName = new ObjectName();
			objectName.ServerName = dbDescription.ServerName;
			objectName.DatabaseName = dbDescription.Name;
			objectName.SchemaName = GetSchemaName(sqlObject);
			objectName.Name = sqlObject.Name;

			parts = string.IsNullOrEmpty(objectName.SchemaName)
				? new ObjectNamePart[] { ObjectNamePart.Server, ObjectNamePart.Database, ObjectNamePart.Name }
				: new ObjectNamePart[] { ObjectNamePart.Server, ObjectNamePart.Database, ObjectNamePart.Schema, ObjectNamePart.Name };

			if (requiredQuoting)
				objectName.SetCommonQuoteType(StringHelper.QuoteType.SquareBracket);
			else
				objectName.QuoteIfNeeded();

			return objectName;
		}

		internal static SqlObject FindSqlObject(ObjectName objectName, Scripting.Scripting scripting, SqlTypes types)
		{
			// Starts with a new, empty helper cache, so the metadata built for this lookup is not
			// reused by later calls.
			return FindSqlObject(objectName, scripting, new Dictionary<Scripting.Scripting, MetadataHelper>(), types);
		}

		internal static SqlObject FindSqlObject(ObjectName objectName, DbDescription dbDescription, Autocomplete autoComplete, IDictionary<Scripting.Scripting, MetadataHelper> metadataHelpers, SqlTypes types)
		{
			if (objectName == null)
				return null;

			// The Scripting is resolved for the server and database named in objectName, which may
			// differ from dbDescription.
			Scripting.Scripting scripting = GetScripting(objectName, dbDescription, autoComplete);
			return FindSqlObject(objectName, scripting, metadataHelpers, types);
		}

		internal static SqlObject FindSqlObject(ObjectName objectName, Scripting.Scripting scripting, IDictionary<Scripting.Scripting, MetadataHelper> metadataHelpers, SqlTypes types)
		{
			// A missing input gives null instead of an exception; a name that is not found also
			// gives null further down.
			if (objectName == null || scripting == null || metadataHelpers == null)
				return null;

			MetadataHelper metadataHelper;
			// Creates the MetadataHelper for a Scripting on its first use and stores it, so later
			// lookups that share the same dictionary reuse it.
			if (!metadataHelpers.TryGetValue(scripting, out metadataHelper))
			{
				metadataHelper = new MetadataHelper(scripting);
				metadataHelpers.Add(scripting, metadataHelper);
			}

			// MetadataHelper.FindObject takes the refactoring ObjectName type, so the autocomplete
			// name is converted first.
			Formatting.Refactoring.Types.ObjectName refObjectName = objectName.ConvertToRefactoringObjectName();
			ObjectItem objectItem = metadataHelper.FindObject(refObjectName, types);

			if (objectItem == null)
				return null;

			return objectItem.Obj;
		}

		/// <summary>
		/// Returns counts of non-system schemas, tables, views, procedures and functions, keyed by
		/// those category names, for the database whose name equals objectName.DatabaseName. The
		/// match is ordinal and case-sensitive, unlike the ignore-case checks in
		/// GetConnectionString. Returns null when an input is null, when no database matches or
		/// when its Scripting cannot be obtained.
		/// </summary>
		internal static Dictionary<string, int> FindDatabaseObject(ObjectName objectName, Scripting.Scripting scripting, Autocomplete autocomplete)
		{
			Dictionary<string, int> items = new Dictionary<string, int>();
			if (objectName == null || scripting == null)
				return null;

			foreach (DbDescription dbDescription in scripting.Databases)
				if (string.Equals(dbDescription.Name, objectName.DatabaseName))
				{
					Scripting.Scripting instance = GetScripting(objectName, dbDescription, autocomplete);

					// GetScripting may return null when the connection cannot be resolved.
					if (instance == null)
						return null;

					items.Add("Schemas", instance.Schemas.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);
					items.Add("Tables", instance.Tables.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);
					items.Add("Views", instance.Views.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);
					items.Add("Procedures", instance.Procedures.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);
					items.Add("Functions", instance.Functions.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);

					return items;
				}

			return null;
		}

		/// <summary>
		/// Null when no data source was found or when its Scripting is not a Scripting.Scripting.
		/// </summary>
		internal static Scripting.Scripting GetScripting(ObjectName objectName, DbDescription dbDescription, Autocomplete autoComplete)
		{
			ScriptingHintDataSource dataSource;
			dataSource = GetScriptingHintDataSource(objectName, dbDescription, autoComplete);
			return dataSource == null
				? null
				: dataSource.Scripting as Scripting.Scripting;
		}

		/// <summary>
		/// objectName.DatabaseName is read inside the try. A null objectName, like any failure
		/// building the connection string or fetching connection data, is therefore logged and
		/// returned as null rather than thrown.
		/// </summary>
		internal static ScriptingHintDataSource GetScriptingHintDataSource(ObjectName objectName, DbDescription dbDescription, Autocomplete autoComplete)
		{
			if (dbDescription == null)
				return null;

			try
			{
				return autoComplete.DatabaseConnectionManager
					.GetDatabaseConnectionData(GetConnectionString(objectName, dbDescription, autoComplete), objectName.DatabaseName)
					.ScriptingHintDataSource;
			}
			catch (Exception ex)
			{
				FormattingLogger.Instance.Exception(ex);
				return null;
			}
		}

		/// <summary>
		/// Sub-objects match the property by name only, with no level-type check. The parent's Db,
		/// when the parent is a SqlObject, decides how CommonHelper.AreEqualStrings compares the
		/// names. A null or DBNull value gives an empty string.
		/// </summary>
		internal static string GetDescription(SqlSubObject obj)
		{
			SqlObject parent = obj.Parent as SqlObject;
			SqlExProperty exProperty = GetExProperty(obj.ExProperties, DESCRIPTION_EXPROPERTY_NAME, null, parent == null ? null : parent.Db);
			return exProperty == null || exProperty.Value == null || exProperty.Value is DBNull
				? string.Empty
				: exProperty.Value.ToString();
		}

		/// <summary>
		/// Top-level objects also require the property's deepest set level type to equal the
		/// object's class name, so same-named properties whose deepest level names another type are
		/// skipped.
		/// </summary>
		internal static string GetDescription(SqlObject obj)
		{
			SqlExProperty exProperty = GetExProperty(obj.ExProperties, DESCRIPTION_EXPROPERTY_NAME, obj.ObjectClassName, obj.Db);
			return exProperty == null || exProperty.Value == null || exProperty.Value is DBNull
				? string.Empty
				: exProperty.Value.ToString();
		}

		/// <summary>
		/// Generic sqlSqlObject entries are split by their extended class code into aggregate,
		/// scalar function and table-valued function, with CLR variants included; other codes give
		/// None. Every other class goes through GetHintTypeNotFunction.
		/// </summary>
		internal static HintType GetHintType(SqlObject sqlObject)
		{
			if (sqlObject.ObjectClass == SqlObjClass.sqlSqlObject)
			{
				switch ((SqlObjClassEx)sqlObject.ObjectClassCodeEx)
				{
					case SqlObjClassEx.sqlSqlObjAggregate:
						return HintType.Aggregate;

					case SqlObjClassEx.sqlSqlObjFunction:
					case SqlObjClassEx.sqlSqlObjFunctionClr:
						return HintType.ScalarFunction;

					case SqlObjClassEx.sqlSqlObjInlineFunctionTableValued:
					case SqlObjClassEx.sqlSqlObjFunctionTableValued:
					case SqlObjClassEx.sqlSqlObjFunctionTableValuedClr:
						return HintType.TableValuedFunction;

					default:
						return HintType.None;
				}
			}
			else
				return GetHintTypeNotFunction(sqlObject.ObjectClass);
		}

		#region Helpers
		/// <summary>
		/// A server in objectName that differs from dbDescription's server uses that server with
		/// objectName's database. Otherwise, a differing database uses dbDescription's server with
		/// objectName's database. In any other case dbDescription's own connection string is used.
		/// Comparisons ignore case, and an empty part counts as matching. With dbDescription
		/// srv1/db1 and an objectName of db2 with no server, the result targets srv1/db2.
		/// </summary>
		private static string GetConnectionString(ObjectName objectName, DbDescription dbDescription, Autocomplete autoComplete)
		{
			if (objectName != null)
			{
				if (!string.IsNullOrEmpty(objectName.ServerName)
					&& !string.Equals(objectName.ServerName, dbDescription.ServerName, StringComparison.OrdinalIgnoreCase))
					return autoComplete.ConnectionStringManager.GetConnectionString(objectName.ServerName, objectName.DatabaseName);

				if (!string.IsNullOrEmpty(objectName.DatabaseName)
					&& !string.Equals(objectName.DatabaseName, dbDescription.Name, StringComparison.OrdinalIgnoreCase))
					return autoComplete.ConnectionStringManager.GetConnectionString(dbDescription.ServerName, objectName.DatabaseName);
			}

			return autoComplete.ConnectionStringManager.GetConnectionString(dbDescription);
		}

		/// <summary>
		/// Classes for which GetSchemaName falls back to Owner when the object is not an
		/// ISql2005Object.
		/// </summary>
		private static bool IsSchemedObject(SqlObjClass objClass)
		{
			return objClass == SqlObjClass.sqlSqlObject
				|| objClass == SqlObjClass.sqlView
				|| objClass == SqlObjClass.sqlTable
				|| objClass == SqlObjClass.sqlProcedure
				|| objClass == SqlObjClass.sqlDefault
				|| objClass == SqlObjClass.sqlRule
				|| objClass == SqlObjClass.sqlTrigger
				|| objClass == SqlObjClass.sqlType
				|| objClass == SqlObjClass.sqlXmlSchemaCollection
				|| objClass == SqlObjClass.sqlSynonym
				|| objClass == SqlObjClass.sqlQueue;
		}

		/// <summary>
		/// Returns the first property whose name matches under the database's string rules and,
		/// when lastLevelType is given, whose deepest level type matches it; null if none does.
		/// </summary>
		private static SqlExProperty GetExProperty(IObjectsCollection exProperties, string exPropName, string lastLevelType, DbDescription dbDescription)
		{
			foreach (SqlExProperty obj in exProperties)
				if (CommonHelper.AreEqualStrings(obj.Name, exPropName, dbDescription))
					if (lastLevelType == null || LastLevelTypeIs(obj, lastLevelType))
						return obj;

			return null;
		}

		/// <summary>
		/// The deepest non-empty level wins: Level2Type if set, else Level1Type, else Level0Type,
		/// compared ignoring case. Levels SCHEMA, TABLE and empty compare TABLE. A level value that
		/// is not a string counts as empty.
		/// </summary>
		private static bool LastLevelTypeIs(SqlExProperty exProperty, string objectClassName)
		{
			string level2 = exProperty.Level2Type as string;
			if (string.IsNullOrEmpty(level2))
			{
				string level1 = exProperty.Level1Type as string;
				if (string.IsNullOrEmpty(level1))
				{
					string level0 = exProperty.Level0Type as string;
					return string.Equals(level0, objectClassName, StringComparison.OrdinalIgnoreCase);
				}
				else
					return string.Equals(level1, objectClassName, StringComparison.OrdinalIgnoreCase);
			}
			else
				return string.Equals(level2, objectClassName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Classes not listed here, including the generic sqlSqlObject, give None.
		/// </summary>
		private static HintType GetHintTypeNotFunction(SqlObjClass objectClass)
		{
			switch (objectClass)
			{
				case SqlObjClass.sqlTable:
					return HintType.Table;

				case SqlObjClass.sqlView:
					return HintType.View;

				case SqlObjClass.sqlProcedure:
					return HintType.Procedure;

				case SqlObjClass.sqlSchema:
					return HintType.Schema;

				case SqlObjClass.sqlSynonym:
					return HintType.Synonym;

				case SqlObjClass.sqlTrigger:
				case SqlObjClass.sqlDdlTrigger:
					return HintType.Trigger;

				case SqlObjClass.sqlAsmKey:
					return HintType.AsymmetricKey;

				case SqlObjClass.sqlSymmKey:
					return HintType.SymmetricKey;

				case SqlObjClass.sqlQueue:
					return HintType.Queue;

				case SqlObjClass.sqlEventNotif:
					return HintType.EventNotification;

				case SqlObjClass.sqlFileGroup:
					return HintType.Filegroup;

				case SqlObjClass.sqlPartitionScheme:
					return HintType.PartitionScheme;

				case SqlObjClass.sqlAssembly:
					return HintType.Assembly;

				case SqlObjClass.sqlFulltextStoplist:
					return HintType.FulltextStoplist;

				case SqlObjClass.sqlUser:
					return HintType.User;

				case SqlObjClass.sqlPartitionFunction:
					return HintType.PartitionFunction;

				case SqlObjClass.sqlType:
					return HintType.DataType;

				case SqlObjClass.sqlFulltextCatalog:
					return HintType.FulltextCatalog;

				case SqlObjClass.sqlXmlSchemaCollection:
					return HintType.XmlSchemaCollection;

				case SqlObjClass.sqlRoleApplication:
					return HintType.ApplicationRole;

				case SqlObjClass.sqlRole:
					return HintType.Role;

				case SqlObjClass.sqlCertificate:
					return HintType.Certificate;

				case SqlObjClass.sqlContract:
					return HintType.Contract;

				case SqlObjClass.sqlCredential:
					return HintType.Credential;

				case SqlObjClass.sqlLogin:
					return HintType.Login;

				case SqlObjClass.sqlMessageType:
					return HintType.MessageType;

				case SqlObjClass.sqlRemoteServiceBinding:
					return HintType.RemoteServiceBinding;

				case SqlObjClass.sqlRoute:
					return HintType.Route;

				case SqlObjClass.sqlService:
					return HintType.Service;

				case SqlObjClass.sqlRule:
					return HintType.Rule;

				case SqlObjClass.sqlDefault:
					return HintType.Default;

				case SqlObjClass.sqlSequence:
					return HintType.Sequence;

				case SqlObjClass.sqlSearchPropertyList:
					return HintType.SearchPropertyList;

				default:
					return HintType.None;
			}
		}
		#endregion
	}
}
