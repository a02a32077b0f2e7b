/*
 * Resolves autocomplete object names against live database metadata and derives display data from
 * SQL objects. FindDatabaseObject and the FindSqlObject overloads reach metadata through
 * GetScripting, which uses GetConnectionString to pick a connection string for the named server
 * and database. It then asks the autocomplete's DatabaseConnectionManager for that connection's
 * Scripting; any exception along the way is logged and becomes null. FindSqlObject keeps one
 * MetadataHelper per Scripting in a dictionary the caller supplies, so callers that pass the same
 * dictionary reuse the helpers. The remaining methods turn an object into a hint type, a
 * schema-qualified or server-qualified ObjectName, or the text of its MS_Description extended
 * property.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    using Scripting = SelsaRen.Common.Scripting.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

    internal static class SqlObjectHelper
    {
        /// <summary>
        /// Name of the extended property that both GetDescription overloads read as an object's
        /// description.
        /// </summary>
        internal const string DESCRIPTION_EXPROPERTY_NAME = "MS_Description";

        /// <summary>
        /// Returns counts of non-system schemas, tables, views, procedures and functions for the
        /// database named in objectName, or null when an argument is null, no database in
        /// scripting matches that name or its metadata cannot be obtained. The name match is
        /// ordinal and case-sensitive.
        /// </summary>
        internal static Dictionary<string, int> FindDatabaseObject(ObjectName objectName, Scripting scripting,
            Autocomplete autocomplete)
        {
            Dictionary<string, int> results = new Dictionary<string, int>();
            if (objectName == null || scripting == null)
            {
                return null;
            }
            // Only the first database whose name matches is examined, because the loop returns on
            // it whether or not its metadata loads.
            foreach (DbDescription database in scripting.Databases)
            {
                if (!string.Equals(database.Name, objectName.DatabaseName))
                {
                    continue;
                }
                // The scripting comes from a connection chosen by GetConnectionString, so a server
                // name in objectName that differs from the database's own server redirects the
                // lookup to that server.
                Scripting objScripting = GetScripting(objectName, database, autocomplete);
                if (objScripting == null)
                {
                    return null;
                }
                // Each count leaves out system objects. Cast<SqlObject> throws
                // InvalidCastException if any collection element is not a SqlObject.
                results.Add("Schemas", (objScripting.Schemas.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray()).Length);
                results.Add("Tables", objScripting.Tables.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);
                results.Add("Views", objScripting.Views.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);
                results.Add("Procedures", objScripting.Procedures.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);
                results.Add("Functions", objScripting.Functions.Cast<SqlObject>().Where(obj => !obj.IsSystemObject).ToArray().Length);
                return results;
            }
            return null;
        }

        /// <summary>
        /// Passes a fresh dictionary, so the MetadataHelper built for this call is not reused by
        /// later calls.
        /// </summary>
        internal static SqlObject FindSqlObject(ObjectName objectName, Scripting scripting, SqlTypes types)
        {
            return FindSqlObject(objectName, scripting, new Dictionary<Scripting, MetadataHelper>(), types);
        }

        /// <summary>
        /// Looks up the Scripting through a connection first; if that fails, the null scripting
        /// makes the final overload return null.
        /// </summary>
        internal static SqlObject FindSqlObject(ObjectName objectName, DbDescription dbDescription,
            Autocomplete autoComplete, IDictionary<Scripting, MetadataHelper> metadataHelpers, SqlTypes types)
        {
            if (objectName == null)
            {
                return null;
            }
            Scripting scripting = GetScripting(objectName, dbDescription, autoComplete);
            return FindSqlObject(objectName, scripting, metadataHelpers, types);
        }

        /// <summary>
        /// Returns null when any argument is null or when MetadataHelper.FindObject finds nothing;
        /// types is passed through unchanged to narrow the search.
        /// </summary>
        internal static SqlObject FindSqlObject(ObjectName objectName, Scripting scripting, IDictionary<Scripting, MetadataHelper> metadataHelpers, SqlTypes types)
        {
            if (objectName == null || scripting == null || metadataHelpers == null)
            {
                return null;
            }
            MetadataHelper metadataHelper;
            // Builds and caches a MetadataHelper for this scripting on first use, so the caller's
            // dictionary grows by one entry per distinct Scripting.
            if (!metadataHelpers.TryGetValue(scripting, out metadataHelper))
            {
                metadataHelper = new MetadataHelper(scripting);
                metadataHelpers.Add(scripting, metadataHelper);
            }
            ObjectItem objectItem = metadataHelper.FindObject(objectName.ConvertToRefactoringObjectName(), types);
            return objectItem?.Obj;
        }

        /// <summary>
        /// Takes the first extended property named MS_Description with no level-type filter. The
        /// names are compared with CommonHelper.AreEqualStrings against the parent's database,
        /// which is null when Parent is not a SqlObject.
        /// </summary>
        internal static string GetDescription(SqlSubObject obj)
        {
            SqlExProperty exProperty = GetExProperty(obj.ExProperties, DESCRIPTION_EXPROPERTY_NAME, null, (obj.Parent as SqlObject)?.Db);
            // A DBNull value, meaning the property holds SQL NULL, gives an empty string, as does
            // a missing property.
            if ((exProperty != null) && (exProperty.Value != null) && !(exProperty.Value is DBNull))
            {
                if (exProperty.Value != null)
                {
                    return exProperty.Value.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Unlike the sub-object overload, this one only accepts a property whose deepest non-empty
        /// level type equals ObjectClassName, ignoring case. For example, with ObjectClassName
        /// "TABLE", a property whose Level2Type is "COLUMN" is skipped.
        /// </summary>
        internal static string GetDescription(SqlObject obj)
        {
            SqlExProperty dbObjectDescription = GetExProperty(obj.ExProperties, DESCRIPTION_EXPROPERTY_NAME, obj.ObjectClassName, obj.Db);
            if ((dbObjectDescription != null) && (dbObjectDescription.Value != null) && !(dbObjectDescription.Value is DBNull))
            {
                if (dbObjectDescription.Value != null)
                {
                    return dbObjectDescription.Value.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same as the four-argument overload with requiredQuoting false.
        /// </summary>
        internal static ObjectName GetFullObjectName(ISqlObject sqlObject, DbDescription dbDescription,
            out ObjectNamePart[] parts)
        {
            return GetFullObjectName(sqlObject, dbDescription, out parts, false);
        }

        /// <summary>
        /// Server and database come from dbDescription and never from sqlObject; only the schema
        /// and name come from the object itself.
        /// </summary>
        internal static ObjectName GetFullObjectName(ISqlObject sqlObject, DbDescription dbDescription,
            out ObjectNamePart[] parts, bool requiredQuoting)
        {
            ObjectName objectName = new ObjectName()
            {
                ServerName = dbDescription.ServerName,
                DatabaseName = dbDescription.Name,
                SchemaName = GetSchemaName(sqlObject),
                Name = sqlObject.Name
            };
            // parts lists only the components that are filled in. An object with no schema gives
            // Server, Database, Name; a schema-scoped one gives Server, Database, Schema, Name.
            parts = string.IsNullOrEmpty(objectName.SchemaName) ? new[]
            {ObjectNamePart.Server, ObjectNamePart.Database, ObjectNamePart.Name} : new[]
                {ObjectNamePart.Server, ObjectNamePart.Database, ObjectNamePart.Schema, ObjectNamePart.Name};
            // When requiredQuoting is true, square brackets are applied to every part; otherwise
            // QuoteIfNeeded decides per part.
            if (requiredQuoting)
            {
                objectName.SetCommonQuoteType(StringHelper.QuoteType.SquareBracket);
            }
            else
            {
                objectName.QuoteIfNeeded();
            }
            return objectName;
        }

        /// <summary>
        /// Functions are told apart by their extended class code. Inline and table-valued
        /// functions, including CLR ones, map to TableValuedFunction; scalar and CLR scalar
        /// functions map to ScalarFunction; any other code gives None.
        /// </summary>
        internal static HintType GetHintType(SqlObject sqlObject)
        {
            if (sqlObject.ObjectClass == SqlObjClass.Function)
            {
                SqlObjClassEx classEx = (SqlObjClassEx) sqlObject.ObjectClassCodeEx;
                switch (classEx)
                {
                    case SqlObjClassEx.Aggregate:
                        return HintType.Aggregate;
                    case SqlObjClassEx.InlineFunction:
                        return HintType.TableValuedFunction;
                    case SqlObjClassEx.ScalarFunction:
                    case SqlObjClassEx.CLRFunction:
                        return HintType.ScalarFunction;
                    case SqlObjClassEx.TableValuedFunction:
                    case SqlObjClassEx.CLRTableValuedFunction:
                        return HintType.TableValuedFunction;
                    default:
                        return HintType.None;
                }
            }
            // Every class other than Function is mapped by class alone.
            return GetHintTypeNotFunction(sqlObject.ObjectClass);
        }

        /// <summary>
        /// Like GetFullObjectName but with only the schema and name, quoted where QuoteIfNeeded
        /// decides.
        /// </summary>
        internal static ObjectName GetObjectName(ISqlObject sqlObject)
        {
            var objectName = new ObjectName()
            {
                SchemaName = GetSchemaName(sqlObject),
                Name = sqlObject.Name
            };
            objectName.QuoteIfNeeded();
            return objectName;
        }

        /// <summary>
        /// An ISql2005Object takes its schema from ISql2005SchemaScopedObject, or gets an empty
        /// string if it does not implement it. Any other object uses its Owner as the schema, but
        /// only for the classes IsSchemedObject accepts.
        /// </summary>
        internal static string GetSchemaName(ISqlObject obj)
        {
            if (obj is ISql2005Object)
            {
                ISql2005SchemaScopedObject sql2005SchemaScopedObject = obj as ISql2005SchemaScopedObject;
                if (sql2005SchemaScopedObject == null)
                {
                    return string.Empty;
                }
                return sql2005SchemaScopedObject.SchemaName;
            }
            if (IsSchemedObject(obj.ObjectClass))
            {
                return obj.Owner;
            }
            return string.Empty;
        }

        /// <summary>
        /// Null when the data source cannot be obtained or its Scripting is not this Scripting
        /// type.
        /// </summary>
        internal static Scripting GetScripting(ObjectName objectName, DbDescription dbDescription, Autocomplete autoComplete)
        {
            ScriptingHintDataSource scriptingHintDataSource =
                GetScriptingHintDataSource(objectName, dbDescription, autoComplete);
            return scriptingHintDataSource?.Scripting as Scripting;
        }

        /// <summary>
        /// A null dbDescription returns null at once. Any exception from the connection lookup is
        /// logged and swallowed, and null is returned; this includes the one raised by a null
        /// objectName when its DatabaseName is read.
        /// </summary>
        internal static ScriptingHintDataSource GetScriptingHintDataSource(ObjectName objectName,
            DbDescription dbDescription, Autocomplete autoComplete)
        {
            if (dbDescription == null)
            {
                return null;
            }
            try
            {
                return autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(
                    GetConnectionString(objectName, dbDescription, autoComplete), objectName.DatabaseName).ScriptingHintDataSource;
            }
            catch (Exception exc)
            {
                FormattingLogger.Instance.Exception(exc);
                return null;
            }
        }

        /// <summary>
        /// Server mismatch is checked before database mismatch, and both checks ignore case. For
        /// example, with dbDescription on server S1 and database A, an objectName with no server
        /// and database B gives GetConnectionString("S1", "B"). An objectName naming database "a"
        /// falls through to dbDescription's own connection string.
        /// </summary>
        private static string GetConnectionString(ObjectName objectName, DbDescription dbDescription,
            Autocomplete autoComplete)
        {
            if (!string.IsNullOrEmpty(objectName?.ServerName) && !string.Equals(objectName.ServerName,
                    dbDescription.ServerName, StringComparison.OrdinalIgnoreCase))
            {
                return autoComplete.ConnectionStringManager.GetConnectionString(objectName.ServerName, objectName.DatabaseName);
            }
            if (!string.IsNullOrEmpty(objectName?.DatabaseName) && !string.Equals(objectName.DatabaseName,
                    dbDescription.Name, StringComparison.OrdinalIgnoreCase))
            {
                return autoComplete.ConnectionStringManager.GetConnectionString(dbDescription.ServerName, objectName.DatabaseName);
            }
            return autoComplete.ConnectionStringManager.GetConnectionString(dbDescription);
        }

        /// <summary>
        /// The first property whose name matches, and whose level type matches when lastLevelType
        /// is given, wins. A null lastLevelType accepts any level.
        /// </summary>
        private static SqlExProperty GetExProperty(IObjectsCollection exProperties, string exPropName, string lastLevelType, DbDescription dbDescription)
        {
            foreach (SqlExProperty exProperty in exProperties)
            {
                // Name is read through SqlSubObject, so every element must also be a SqlSubObject
                // or the cast throws.
                if (CommonHelper.AreEqualStrings(((SqlSubObject)exProperty).Name, exPropName, dbDescription))
                {
                    if (lastLevelType == null || LastLevelTypeIs(exProperty, lastLevelType))
                    {
                        return exProperty;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Both DML and DDL triggers map to Trigger; any class not listed gives None.
        /// </summary>
        private static HintType GetHintTypeNotFunction(SqlObjClass objectClass)
        {
          switch (objectClass)
            {
                case SqlObjClass.View:
                    return HintType.View;
                case SqlObjClass.Table:
                    return HintType.Table;
                case SqlObjClass.Procedure:
                    return HintType.Procedure;
                case SqlObjClass.Schema:
                    return HintType.Schema;
                case SqlObjClass.Synonym:
                    return HintType.Synonym;
                case SqlObjClass.Trigger:
                case SqlObjClass.DDLTrigger:
                    return HintType.Trigger;
                case SqlObjClass.AsymmetricKey:
                    return HintType.AsymmetricKey;
                case SqlObjClass.SymmetricKey:
                    return HintType.SymmetricKey;
                case SqlObjClass.Queue:
                    return HintType.Queue;
                case SqlObjClass.EventNotification:
                    return HintType.EventNotification;
                case SqlObjClass.FileGroup:
                    return HintType.Filegroup;
                case SqlObjClass.PartitionScheme:
                    return HintType.PartitionScheme;
                case SqlObjClass.Assembly:
                    return HintType.Assembly;
                case SqlObjClass.FulltextStopList:
                    return HintType.FulltextStoplist;
                case SqlObjClass.User:
                    return HintType.User;
                case SqlObjClass.PartitionFunction:
                    return HintType.PartitionFunction;
                case SqlObjClass.DataType:
                    return HintType.DataType;
                case SqlObjClass.FulltextCatalog:
                    return HintType.FulltextCatalog;
                case SqlObjClass.XmlSchemaCollection:
                    return HintType.XmlSchemaCollection;
                case SqlObjClass.AppRole:
                    return HintType.ApplicationRole;
                case SqlObjClass.Role:
                    return HintType.Role;
                case SqlObjClass.Certificate:
                    return HintType.Certificate;
                case SqlObjClass.Contract:
                    return HintType.Contract;
                case SqlObjClass.Credential:
                    return HintType.Credential;
                case SqlObjClass.Login:
                    return HintType.Login;
                case SqlObjClass.MessageType:
                    return HintType.MessageType;
                case SqlObjClass.RemoteServiceBinding:
                    return HintType.RemoteServiceBinding;
                case SqlObjClass.Route:
                    return HintType.Route;
                case SqlObjClass.Service:
                    return HintType.Service;
                case SqlObjClass.Rule:
                    return HintType.Rule;
                case SqlObjClass.Default:
                    return HintType.Default;
                case SqlObjClass.Sequence:
                    return HintType.Sequence;
                case SqlObjClass.SearchPropertyList:
                    return HintType.SearchPropertyList;
                default:
                    return HintType.None;
            }
        }

        /// <summary>
        /// Lists the classes whose Owner is treated as their schema, for objects that are not
        /// ISql2005Object.
        /// </summary>
        private static bool IsSchemedObject(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.Function:
                case SqlObjClass.View:
                case SqlObjClass.Table:
                case SqlObjClass.Procedure:
                case SqlObjClass.Default:
                case SqlObjClass.Rule:
                case SqlObjClass.Trigger:
                case SqlObjClass.DataType:
                case SqlObjClass.XmlSchemaCollection:
                case SqlObjClass.Synonym:
                case SqlObjClass.Queue:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The deepest level set on the property decides: Level2Type if non-empty, else Level1Type,
        /// else Level0Type.
        /// </summary>
        private static bool LastLevelTypeIs(SqlExProperty exProperty, string objectClassName)
        {
            // A level value that is not a string counts as empty, so the check falls back to the
            // next level up.
            string lastLevel = exProperty.Level2Type as string;
            if (string.IsNullOrEmpty(lastLevel))
            {
                lastLevel = exProperty.Level1Type as string;
                if (string.IsNullOrEmpty(lastLevel))
                {
                    lastLevel = exProperty.Level0Type as string;
                }
            }
            return string.Equals(lastLevel, objectClassName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
