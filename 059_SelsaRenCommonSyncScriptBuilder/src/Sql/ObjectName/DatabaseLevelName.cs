/*
 * Names a database-level object as database.objectName, with the bracketed type in front of the
 * full name. For example, type Schema, database Sales and name hr give "[Schema].Sales.hr".
 * Equality and hashing use "Sales.hr" without the type.
 */
using System;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public class DatabaseLevelName : BaseDatabaseLevelName
    {
        public DatabaseLevelName(StatementType statementType, ObjectType objectType, string database, string objectName) : base(statementType, objectType, database, objectName)
        {
            // A type passes when any of its flags is database-level, so a mix such as Schema|Table
            // is accepted.
            if (!ObjectLevelControl.IsDatabaseLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_database_level_name, objectType), "objectType");

            FullName = GetFullName(ObjectType, Database, ObjectName);
        }

        public static string GetFullName(ObjectType objectType, string database, string objectName)
        {
            if (!ObjectLevelControl.IsDatabaseLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_database_level_name, objectType), "objectType");

            return string.Join(NAME_PARTS_SPLITTER, GetNamePart(objectType), GetFullNameWithoutType(database, objectName));
        }

        protected override string GetFullNameWithoutType()
        {
            return GetFullNameWithoutType(Database, ObjectName);
        }

        protected override IObjectName CreateSimpleObjectFromCurrent(ObjectType objectType)
        {
            // The requested type must share a flag with this name's type; the flags that
            // EvalSimpleNames passes are taken from it, so they do.
            if ((objectType & ObjectType) == 0)
                throw new ArgumentException(Resources.This_type_of_object_cannot_be_created_from_current, "objectType");

            return new DatabaseLevelName(StatementType, objectType, Database, ObjectName);
        }

        /// <summary>
        /// No brackets go around these parts, unlike the type part.
        /// </summary>
        private static string GetFullNameWithoutType(string database, string objectName)
        {
            return string.Join(NAME_PARTS_SPLITTER, database, objectName);
        }
    }
}
