/*
 * Names an object inside a table, such as an index, column or constraint, as
 * database.schema.table.object with the bracketed type in front, e.g.
 * "[Index].Sales.hr.Staff.IX_Name". All four parts form the typeless name, so same-named indexes
 * on different tables are not equal.
 */
using System;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public class TableLevelName : BaseDatabaseLevelName, ISchemaLevelName
    {
        /// <summary>
        /// The table's bare name; the schema and database sit in their own properties.
        /// </summary>
        public string Table { get; private set; }
        public string Schema { get; private set; }
        public int? Number { get; private set; }
        public bool IsSchemaSpecifiedExplicitly { get; internal set; }

        public TableLevelName(StatementType statementType, ObjectType objectType, string database, string schema, string table, string objectName) : base(statementType, objectType, database, objectName)
        {
            // Only the table-level mask is checked; a type with no table-level flag throws after
            // the base constructor has already run.
            if (!ObjectLevelControl.IsTableLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_table_level_name, objectType), "objectType");

            Schema = schema;
            Table = table;

            // Needs Schema and Table, so it must follow their assignment.
            FullName = GetFullName(ObjectType, Database, Schema, Table, ObjectName);
        }

        public static string GetFullName(ObjectType objectType, string database, string schema, string table, string objectName)
        {
            if (!ObjectLevelControl.IsTableLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_table_level_name, objectType), "objectType");

            return string.Join(NAME_PARTS_SPLITTER, GetNamePart(objectType),
                                                    GetFullNameWithoutType(database, schema, table, objectName));
        }

        protected override string GetFullNameWithoutType()
        {
            return GetFullNameWithoutType(Database, Schema, Table, ObjectName);
        }

        protected override IObjectName CreateSimpleObjectFromCurrent(ObjectType objectType)
        {
            if ((objectType & ObjectType) == 0)
                throw new ArgumentException(Resources.This_type_of_object_cannot_be_created_from_current, "objectType");

            // The copy takes the requested type and leaves IsSchemaSpecifiedExplicitly at false.
            return new TableLevelName(StatementType, objectType, Database, Schema, Table, ObjectName);
        }

        private static string GetFullNameWithoutType(string database, string schema, string table, string objectName)
        {
            return string.Join(NAME_PARTS_SPLITTER, database, schema, table, objectName);
        }
    }
}
