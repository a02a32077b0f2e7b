/*
 * Looks up an object's mapping info by its type, schema and name in the metadata held by the
 * injected invalidation service. Both public overloads pass into one private lookup. That lookup
 * restores backslashes in the schema and returns null when no metadata is loaded or nothing
 * matches.
 */
namespace SelsaRen.SourceControlTool
{
    using System;

    using Common.Scripting;

    using Extensibility.Policy;

    using SourceControl.SC;

    /// <summary>
    /// Service to provide common way of retrieving object metadata
    /// </summary>
    public class MappedObjects : IMappedObjects
    {
        /// <summary>
        /// The Objects lookup is read anew on every call, so results follow whatever metadata it
        /// currently holds.
        /// </summary>
        private readonly IInvalidateDatabaseMetadata m_invalidateDatabaseMetadata;

        public MappedObjects(IInvalidateDatabaseMetadata invalidateDatabaseMetadata)
        {
            m_invalidateDatabaseMetadata = invalidateDatabaseMetadata;
        }

        public IObjectMappingInfo GetObjectMapping(IMappedObject context)
        {
            // Unpacks the context's type, schema and name into the shared lookup.
            return GetObjectMappingInfo(context.ObjectType, context.Schema, context.Name);
        }

        public IObjectMappingInfo GetObjectMapping(SqlObjClass type, string schema, string name)
        {
            return GetObjectMappingInfo(type, schema, name);
        }

        private IObjectMappingInfo GetObjectMappingInfo(SqlObjClass type, string schema, string name)
        {
            // With no metadata loaded, callers get null instead of an exception.
            if (m_invalidateDatabaseMetadata.Objects == null)
            {
                return null;
            }

            // An '@' in the schema becomes '\' before the key is built, e.g. "corp@svc" becomes
            // "corp\svc". The name is not transformed.
            schema = FormatObjectIntoOriginalName(schema);

            IObjectMappingInfo info;

            // QualifiedKey ignores case on schema and name, so "DBO" and "Orders" find an entry
            // stored under dbo and orders.
            var key = new QualifiedKey(type, schema, name);
            if (!m_invalidateDatabaseMetadata.Objects.TryGetValue(key, out info))
            {
                return null;
            }

            return info;
        }

        private string FormatObjectNameIntoOriginalName(string name)
        {
            if (name != null && name.Contains("&"))
            {
                name = name.Replace("&", "/");
            }

            return name;
        }

        private string FormatObjectIntoOriginalName(string schema)
        {
            if (schema != null && schema.Contains("@"))
            {
                schema = schema.Replace("@", @"\");
            }

            return schema;
        }

    }
}
