/*
 * Builds a formatter-specific qualified name for a schema-scoped object and reports its schema,
 * using the mapped owner in place of the schema only when the formatter's options ask for it and
 * one is set.
 */
namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>Obtain information about objects containing schema scoped objects</summary>
    internal static class SchemaScoppedObjectHelper
    {
        internal static string GetQualifiedName(ISql2005SchemaScopedObject obj, IScriptFormatProvider formater)
        {
            if (!string.IsNullOrEmpty(obj.SchemaName))
            {
                // With UseMappedOwners off or MappedOwner empty, the schema name qualifies the
                // object.
                if (formater.Options.UseMappedOwners && !string.IsNullOrEmpty(obj.MappedOwner))
                {
                    return formater.BuildQualifiedName(obj.MappedOwner, obj.Name);
                }
                else
                {
                    return formater.BuildQualifiedName(obj.SchemaName, obj.Name);
                }
            }
            // With no schema, only the bare name is passed, even if a mapped owner is set.
            return formater.BuildQualifiedName(obj.Name);
        }

        internal static string GetOwner(ISql2005SchemaScopedObject obj)
        {
            if (!string.IsNullOrEmpty(obj.SchemaName))
            {
                return obj.SchemaName;
            }

            // A null schema is returned as an empty string.
            return string.Empty;
        }
    }
}
