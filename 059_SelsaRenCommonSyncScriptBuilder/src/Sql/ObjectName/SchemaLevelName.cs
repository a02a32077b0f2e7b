/*
 * Names a schema-level object as database.schema.object, with the bracketed type in front and an
 * optional number behind, e.g. "[StoredProcedure].Sales.hr.Load[2]". The number is left out of the
 * typeless name, so equality and hashing ignore it. When the schema is not marked explicit and is
 * not dbo, EvalSimpleNames adds a dbo twin of each single-type name. As a result, a name in schema
 * hr also matches the same object in dbo.
 */
using System;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    public class SchemaLevelName : BaseDatabaseLevelName, ISchemaLevelName
    {
        private const string DBO_SCHEMA = "dbo";
        public string Schema { get; private set; }
        public int? Number { get; private set; }
        /// <summary>
        /// Defaults to false and is set after construction, so callers must set it before
        /// EvalSimpleNames to suppress the dbo twins.
        /// </summary>
        public bool IsSchemaSpecifiedExplicitly { get; internal set; }

        public SchemaLevelName(StatementType statementType, ObjectType objectType, string database, string schema, string objectName, int? number = null) : base(statementType, objectType, database, objectName)
        {
            // A virtual call from the constructor: an override runs before the subclass
            // constructor body, so it cannot rely on subclass fields.
            if (!IsValidObjectType(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_schema_level_name, objectType), "objectType");

            Schema = schema;
            Number = number;
            FullName = number == null ? GetFullName(ObjectType, Database, Schema, ObjectName) : GetFullName(ObjectType, Database, Schema, ObjectName, number.Value);
        }

        protected virtual bool IsValidObjectType(ObjectType objectType)
        {
            return ObjectLevelControl.IsSchemaLevel(objectType);
        }

        public static string GetFullName(ObjectType objectType, string database, string schema, string objectName)
        {
            if (!ObjectLevelControl.IsSchemaLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_schema_level_name, objectType), "objectType");

            return string.Join(NAME_PARTS_SPLITTER, GetNamePart(objectType), GetFullNameWithoutType(database, schema, objectName));
        }

        public static string GetFullName(ObjectType objectType, string database, string schema, string objectName, int number)
        {
            if (!ObjectLevelControl.IsSchemaLevel(objectType))
                throw new ArgumentException(string.Format("{0}: {1}", Resources.This_type_of_object_can_not_have_schema_level_name, objectType), "objectType");

            var name = GetFullName(objectType, database, schema, objectName);
            // Appends the number in brackets with no dot, e.g. number 2 after "...hr.Load" gives
            // "...hr.Load[2]".
            return string.Format("{0}[{1}]", name, number);
        }

        public override System.Collections.Generic.IEnumerable<IObjectName> EvalSimpleNames()
        {
            var originalSimpleNames = base.EvalSimpleNames();

            // Schema must not be null here; dbo names and explicit schemas return the base list
            // unchanged.
            if (IsSchemaSpecifiedExplicitly || Schema.Equals(DBO_SCHEMA, StringComparison.InvariantCultureIgnoreCase))
                return originalSimpleNames;

            var result = originalSimpleNames.ToList();
            foreach (var originalSimpleName in originalSimpleNames)
            {
                if (!(originalSimpleName is ISchemaLevelName)) continue;

                var currentSchemaLevelName = (ISchemaLevelName)originalSimpleName;

                // The twin has no number, and its explicit-schema flag is false.
                var otherSchemaLevelName = new SchemaLevelName(
                    StatementType,
                    originalSimpleName.ObjectType,
                    currentSchemaLevelName.Database,
                    DBO_SCHEMA,
                    currentSchemaLevelName.ObjectName,
                    null);

                // Contains goes through Equals, so a case-insensitive typeless name and
                // overlapping flags decide whether the twin is already present.
                if (!originalSimpleNames.Contains(otherSchemaLevelName))
                    result.Add(otherSchemaLevelName);
            }

            return result;
        }

        protected override string GetFullNameWithoutType()
        {
            return GetFullNameWithoutType(Database, Schema, ObjectName);
        }

        protected override IObjectName CreateSimpleObjectFromCurrent(ObjectType objectType)
        {
            if ((objectType & ObjectType) == 0)
                throw new ArgumentException(Resources.This_type_of_object_cannot_be_created_from_current, "objectType");

            // The copy keeps Number but not IsSchemaSpecifiedExplicitly, which starts at false
            // again.
            return new SchemaLevelName(StatementType, objectType, Database, Schema, ObjectName, Number);
        }

        private static string GetFullNameWithoutType(string database, string schema, string objectName)
        {
            return string.Join(NAME_PARTS_SPLITTER, database, schema, objectName);
        }
    }
}
