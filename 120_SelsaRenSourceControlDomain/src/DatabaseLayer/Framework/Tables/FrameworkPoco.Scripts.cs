/*
 * Builds SQL text for the framework table named after type T, in T's Schema attribute schema or
 * the default one. Columns come from the public properties of T, or of an object passed in. Values
 * stay as @Name parameters, so the caller must execute the script with an object whose properties
 * carry those names. Only databaseID is written into the text directly. GetInsertOrUpdateScript
 * runs the select first and uses its scalar result to choose between the update and the insert.
 */
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Enums;
using System;
using System.Linq;
using System.Reflection;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public static class FrameworkPoco<T>
    {
        public static string GetInsertOrUpdateScript(MsSQLConnectionInfo currentSession, int databaseID, string useDatabase = null)
        {
            // With no matching row the scalar is null, which Convert.ToBoolean turns into false,
            // so the insert script is chosen.
            var isExists = Convert.ToBoolean(GetSelectScript(databaseID).ExecuteScalar(currentSession, useDatabase, null, true));
            var query = isExists ? GetUpdateScript(databaseID) : GetInsertScript();
            return query;
        }
        public static string GetInsertScript() {
            string tableName = typeof(T).Name;
            PropertyInfo[] names = typeof(T).GetProperties();

            string columns = string.Join(",", names.Select(x => "[" + x.Name + "]").ToArray());
            string values = string.Join(",", names.Select(x => "@" + x.Name).ToArray());

            string query = "INSERT INTO [" + Schema + "].[" + tableName + "] (" + columns + ") VALUES (" + values + ")";
            return query;
        }

        /// <summary>
        /// Always reads the dbo log table, whatever T is. A row's type is ParentObjectType when it
        /// is non-empty, otherwise ObjectType. Its name is ParentObjectName when non-empty, else
        /// NewObjectName when not null, else ObjectName. A row with ParentObjectName T1 and
        /// ObjectName IX1 is therefore grouped under T1. Groups are ordered by their latest
        /// PostTime, oldest first.
        /// </summary>
        public static string GetGroupByLogTableScript()
        {
            return $@"SELECT SchemaName, 
	(CASE WHEN (ParentObjectType IS NOT NULL AND ParentObjectType != '') THEN ParentObjectType ELSE ObjectType END ) as ObjectType, 
	(CASE WHEN (ParentObjectName IS NOT NULL AND ParentObjectName != '') THEN ParentObjectName WHEN NewObjectName IS NOT NULL THEN NewObjectName ELSE ObjectName END ) as ObjectName, 
	MAX(PostTime) as PostTime 
FROM [dbo].[{nameof(SelsaRen_SourceControl_DatabaseLog)}] 
                                   GROUP BY SchemaName, 
                                        (CASE WHEN (ParentObjectType IS NOT NULL AND ParentObjectType != '') THEN ParentObjectType ELSE ObjectType END ), 
                                        (CASE WHEN (ParentObjectName IS NOT NULL AND ParentObjectName != '') THEN ParentObjectName WHEN NewObjectName IS NOT NULL THEN NewObjectName ELSE ObjectName END )  
                                   ORDER BY MAX(PostTime)";
        }

        /// <summary>
        /// The id is inlined into the text, so this query needs no parameters.
        /// </summary>
        public static string GetSelectScript(int databaseID)
        {
            string tableName = typeof(T).Name;
            return $@"	SELECT * FROM [{Schema}].[{tableName}] 
						WHERE DatabaseID = {databaseID}";
        }

        public static string GetSelectAllScript()
        {
            string tableName = typeof(T).Name;
            return "SELECT * FROM [" + Schema + "].[" + tableName + "]";
        }

        /// <summary>
        /// The same property list serves as the SELECT list and the GROUP BY list, giving distinct
        /// combinations. For example, new { SchemaName, ObjectName } yields SELECT SchemaName,
        /// ObjectName ... GROUP BY SchemaName, ObjectName;
        /// </summary>
        public static string GetGroupByScript(object table)
        {
            string tableName = typeof(T).Name;
            PropertyInfo[] names = table.GetType().GetProperties();

            string columns = string.Join(", ", names.Select(x => x.Name).ToArray());
            string selectScript = "SELECT " + columns + " FROM [" + Schema + "].[" + tableName + "] GROUP BY " + columns + ";";
            return selectScript;
        }

        /// <summary>
        /// Tables without a Schema attribute use SelsaRen_SourceControl.
        /// </summary>
        public static string Schema => (typeof(T).GetCustomAttribute(typeof(SchemaAttribute)) as SchemaAttribute)?.Schema ?? "SelsaRen_SourceControl";
        public static string TableName => typeof(T).Name;

        /// <summary>
        /// Sets every property column of the rows for databaseID. Objects.Save appends further AND
        /// conditions to this text.
        /// </summary>
        public static string GetUpdateScript(int databaseID)
        {
            string tableName = typeof(T).Name;
            PropertyInfo[] names = typeof(T).GetProperties();

            string columns = string.Join(",", names.Select(x => "[" + x.Name + "]=@" + x.Name).ToArray());
            string updateScript = $@"	UPDATE [{Schema}].[{tableName}] SET {columns} 
						WHERE DatabaseID = {databaseID}";
            return updateScript;
        }

        public static string GetUpdateScript(object whereTable, object updateTable)
        {
            string tableName = typeof(T).Name;
            PropertyInfo[] names = updateTable.GetType().GetProperties();

            string columns = string.Join(",", names.Select(x => "[" + x.Name + "]=@" + x.Name).ToArray());

            PropertyInfo[] whereProps = whereTable.GetType().GetProperties();
            string where = string.Join(" AND ", whereProps.Select(x => "UPPER([" + x.Name + "])=@" + x.Name).ToArray());

            string updateScript = "	UPDATE [" + Schema + "].[" + tableName + "] SET " + columns +
                                  " 						WHERE " + where + "";
            return updateScript;
        }

        public static string GetDeleteScript(object parameters)
        {
            string tableName = typeof(T).Name;
            PropertyInfo[] props = parameters.GetType().GetProperties();
            // Each property becomes Name=@Name joined with AND, so an object with ObjectName and
            // SchemaName deletes only rows matching both.
            string cols = string.Join(" AND ", props.Select(x => x.Name + "=@" + x.Name).ToArray());
            string deleteScript = "DELETE FROM [" + Schema + "].[" + tableName + "] WHERE " + cols;
            return deleteScript;
        }


    }
}
