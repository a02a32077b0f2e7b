/*
 * Links SQLObject values to framework table rows. The helpers find an object's shared row, turn a
 * row into status flags, save a row back by type, schema and name, and build the uppercase keys
 * that exclusion sets are matched against. The filter helpers split a list into schema-wide
 * entries (empty name), type-wide entries (empty name and schema) and single-object entries.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Enums;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Service;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public static class ObjectsExtensions
    {
        /// <summary>
        /// Loads all shared rows and picks the one for this database whose type, schema and name
        /// equal the object. When the list is null or nothing matches, a new empty row is returned
        /// instead of null.
        /// </summary>
        public static Objects GetSharedObject(this SQLObject sqlObject, MsSQLConnectionInfo connection)
        {
            var dbId = connection.GetDatabaseID();

            var dbObjects = SharedFrameworkObjects.Instance.Objects(connection);

            var obj = dbObjects?.FirstOrDefault(o => o.DatabaseID == dbId && o.GetSqlObject().Equals(sqlObject));

            return obj ?? new Objects { };
        }

        public static string GetEditedBy(this SQLObject sqlObject, DatabaseInfo databaseInfo) 
        {
            // Only the shared model stores a holding user, so any other model yields an empty
            // string.
            return databaseInfo.DatabaseModel != DatabaseModel.Shared ? string.Empty : sqlObject.GetSharedObject(databaseInfo.CurrentSession).DatabaseUser;
        }

        public static SQLObject GetSqlObject(this Objects o) => 
            new SQLObject { Type = SqlObjNameHelper.GetSQLObjectClass(o.ObjectType), Schema = o.SchemaName, Name = o.ObjectName };

        /// <summary>
        /// A dedicated log row always reports EditedDedicated, plus StaticLinked when requested.
        /// Any other row is read as an Objects row and its flags are combined.
        /// </summary>
        public static LinkedStatus GetStatus(this IPocoSqlObject objectFromTable, bool isStaticLinked, DatabaseInfo databaseInfo)
        {
            if (objectFromTable is SelsaRen_SourceControl_DatabaseLog) { // event happened in the dedicated model
                return isStaticLinked ? LinkedStatus.StaticLinked | LinkedStatus.EditedDedicated : LinkedStatus.EditedDedicated;
            }

            var sharedObj = objectFromTable as Objects;
            
            // This depends only on the row's DatabaseUser, not on IsCheckedOut, so EditedByOther
            // can be set for a row that is not checked out.
            bool isCheckedOutByOtherUser = DatabaseHandler.IsOtherUser(databaseInfo.CurrentSession, sharedObj.DatabaseUser);

            LinkedStatus edited = databaseInfo.DatabaseModel == DatabaseModel.Shared ? LinkedStatus.EditedShared : LinkedStatus.EditedDedicated;
            // Each false flag contributes 0. In the shared model a row with IsEdited and IsLocked
            // set yields EditedShared | Lock, plus StaticLinked when isStaticLinked is true.
            LinkedStatus b = sharedObj.IsEdited ? edited : 0;
            LinkedStatus c = sharedObj.IsCheckedOut ? LinkedStatus.CheckedOut : 0;
            LinkedStatus d = sharedObj.IsLocked ? LinkedStatus.Lock : 0;
            LinkedStatus e = isCheckedOutByOtherUser ? LinkedStatus.EditedByOther : 0;
            LinkedStatus f = isStaticLinked ? LinkedStatus.StaticLinked : 0;


            return b | c | d | e | f;

        }

        /// <summary>
        /// Updates the row for the current database id, narrowed to this object. objectTable
        /// supplies both the SET values and the key parameters, so its type, schema and name must
        /// identify the stored row.
        /// </summary>
        public static void Save(this Objects objectTable, DatabaseInfo databaseInfo)
        {
            var setScript = FrameworkPoco<Objects>.GetUpdateScript(databaseInfo.CurrentSession.GetDatabaseID())
                .AppendWhereCondition(objectTable);

            setScript.Execute(databaseInfo.CurrentSession, databaseInfo.FrameworkDatabaseName, objectTable);
        }

        /// <summary>
        /// ObjectType is wrapped in UPPER on both sides, while SchemaName and ObjectName are
        /// compared without it.
        /// </summary>
        private static string AppendWhereCondition(this string sql, Objects objectTable)
        {
            return sql
                +
                @" AND UPPER(ObjectType) = UPPER(@ObjectType)
						AND SchemaName = @SchemaName
						AND ObjectName = @ObjectName";
        }

        /// <summary>
        /// The row's ObjectType keeps any spaces here. Type Procedure, schema dbo and name GetUsers
        /// give PROCEDURE.DBO.GETUSERS.
        /// </summary>
        public static string Key(this IPocoSqlObject obj) => (obj.ObjectType + "." + obj.SchemaName + "." + obj.ObjectName).ToUpper();
        public static string Key(this SQLObject obj) => Key(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(obj.Type).Replace(" ", ""), obj.Schema, obj.Name);
        /// <summary>
        /// A null or empty type becomes an empty part and spaces are removed. Stored Procedure, dbo
        /// and an empty name give STOREDPROCEDURE.DBO.
        /// </summary>
        public static string Key(this string type, string schema, string name)
        {
            var t = string.IsNullOrEmpty(type) ? string.Empty : type.Replace(" ", "");
            return (t + "." + schema + "." + name).ToUpper();
        }

        /// <summary>
        /// Checks three entries in turn: the exact object key, then a schema entry for the object's
        /// schema with an empty name, then a type entry with empty schema and name. Any one of them
        /// counts as contained.
        /// </summary>
        public static bool ContainsEx(this HashSet<string> coll, SQLObject info)
        {
            if (coll.Contains(Key(info)))
                return true;
            if (coll.Contains(Key(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(SqlObjClass.Schema), info.Schema, string.Empty)))
                return true;
            if (coll.Contains(Key(SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(info.Type).Replace(" ", ""), string.Empty, string.Empty)))
                return true;

            return false;
        }

        /// <summary>
        /// Keeps schema-wide entries: type Schema, a schema set and no name.
        /// </summary>
        public static List<SQLObject> GetSchemasFilter(this List<SQLObject> filterList)
            => filterList.Where(o => !string.IsNullOrEmpty(o.Schema) && o.Type == SqlObjClass.Schema && string.IsNullOrEmpty(o.Name)).ToList();

        public static List<SQLObject> GetSchemasFilter(this List<string> filterList) 
            => filterList.Select(o => new SQLObject(SqlObjClass.Schema, o, string.Empty)).ToList(); 

        public static List<SQLObject> GetTypesFilter(this List<SQLObject> filterList) 
            => filterList.Where(o => string.IsNullOrEmpty(o.Name) && string.IsNullOrEmpty(o.Schema)).ToList();
        
        /// <summary>
        /// Spaces are removed from each type name before it is mapped to a class, and schema and
        /// name stay empty, so each result is a type-wide entry.
        /// </summary>
        public static List<SQLObject> GetTypesFilter(this List<string> filterList) 
            => filterList.Select(o => new SQLObject(SqlObjNameHelper.GetSQLObjectClass(o.Replace(" ", "")), string.Empty, string.Empty)).ToList();

        /// <summary>
        /// Any entry with a name counts as a single-object entry, whatever its schema.
        /// </summary>
        public static List<SQLObject> GetObjectFilter(this List<SQLObject> filterList)
            => filterList.Where(o => !string.IsNullOrEmpty(o.Name)).ToList();

        public static SQLObject ToSQL(this ISqlObject sqlObject)
            => new SQLObject(sqlObject.ObjectClass, sqlObject.GetSchemaName(), sqlObject.Name);
    }
}
