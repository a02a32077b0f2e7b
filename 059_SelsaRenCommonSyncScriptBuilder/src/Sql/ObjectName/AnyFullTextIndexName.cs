/*
 * Names the full-text index of a table without naming the index itself. Every instance has the
 * fixed object name ANY_NAME, so identity rests on the table's SchemaLevelName. The full name is
 * the FullTextIndex type part, then the bracketed database, a resource text and the table's full
 * name. Two instances are equal when their tables are equal.
 */
using System;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public class AnyFullTextIndexName : BaseDatabaseLevelName
    {
        private const string ANY_NAME = "AnyFullTextIndexName";

        public SchemaLevelName TableName { get; private set; }

        public AnyFullTextIndexName(SchemaLevelName tableName) : base(StatementType.Create, ObjectType.FullTextIndex, tableName.Database, ANY_NAME)
        {
            TableName = tableName;
            // Set here because the base constructors leave FullName unset.
            FullName = GetFullName(ObjectType, Database, TableName);
        }

        protected override string GetFullNameWithoutType()
        {
            return GetFullNameWithoutType(Database, TableName);
        }

        protected override IObjectName CreateSimpleObjectFromCurrent(ObjectType objectType)
        {
            // The requested type is ignored; the copy is again a FullTextIndex name for the same
            // table.
            return new AnyFullTextIndexName(TableName);
        }

        public override bool Equals(object other)
        {
            var schemaLevelName = other as AnyFullTextIndexName;

            if (schemaLevelName != null)
                return schemaLevelName.TableName.Equals(TableName);

            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            // Lower-casing the table's full name keeps equal tables that differ only in case on
            // the same hash.
            return base.GetHashCode() * 197 ^ (TableName != null ? TableName.FullName.ToLower().GetHashCode() : 0);
        }

        private static string GetFullName(ObjectType objectType, string database, SchemaLevelName tableName)
        {
            if (!ObjectLevelControl.IsDatabaseLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_database_level_name, objectType), "objectType");

            return string.Join(NAME_PARTS_SPLITTER, GetNamePart(objectType), GetFullNameWithoutType(database, tableName));
        }

        private static string GetFullNameWithoutType(string database, SchemaLevelName tableName)
        {
            return string.Format("[{0}] {1} {2}", database, Resources.FullText_index_for_the_table, tableName);
        }
    }
}
