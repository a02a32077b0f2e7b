/*
 * Holds user-facing display names for SQL Server object kinds as string constants, written with
 * spaces and mixed case instead of identifier form. The set includes child items such as columns,
 * parameters, keys, constraints, file groups and XML indexes, which the ObjectType enum has no
 * member for.
 */
namespace SelsaRen.Common.ExtendedPropertyEditor {
    /// <summary>
    /// Because these are const fields, each value is copied into the calling code at compile time,
    /// so an edited string takes effect only once that code is rebuilt.
    /// </summary>
    internal static class ObjectTypeName {
        public const string TYPE_ASSEMBLY = "Assembly";
        public const string TYPE_CHECK_CONSTRAINT = "Check constraint";
        public const string TYPE_COLUMN = "Column";
        public const string TYPE_CONTRACT = "Contract";
        /// <summary>
        /// This name contains a space, so it differs from the ObjectType member Datatype and cannot
        /// be obtained by calling ToString on that member.
        /// </summary>
        public const string TYPE_DATATYPE = "Data Type";
        public const string TYPE_DEFAULT = "Default";
        public const string TYPE_DEFAULT_CONSTRAINT = "Default constraint";
        public const string TYPE_EVENT_NOTIFICATION = "Event notification";
        public const string TYPE_FILE_GROUP = "File group";
        public const string TYPE_FOREIGN_KEY = "Foreign key";
        public const string TYPE_FUNCTION = "Function";
        public const string TYPE_INDEX = "Index";
        public const string TYPE_MESSAGE_TYPE = "Message type";
        public const string TYPE_PARAMETER = "Parameter";
        public const string TYPE_PARTITION_FUNCTION = "Partition function";
        public const string TYPE_PARTITION_SCHEME = "Partition scheme";
        public const string TYPE_PRIMARY_KEY = "Primary key";
        public const string TYPE_PROCEDURE = "Procedure";
        public const string TYPE_QUEUE = "Queue";
        public const string TYPE_REMOTE_SERVICE_BINDING = "Remove service binding";
        public const string TYPE_ROUTE = "Route";
        public const string TYPE_RULE = "Rule";
        public const string TYPE_SCHEMA = "Schema";
        public const string TYPE_SEQUENCE = "Sequence";
        public const string TYPE_SERVICE = "Service";
        public const string TYPE_SYNONYM = "Synonym";
        public const string TYPE_TABLE = "Table";
        public const string TYPE_TRIGGER = "Trigger";
        public const string TYPE_USER = "User";
        public const string TYPE_VIEW = "View";
        public const string TYPE_XML_INDEX = "Xml index";
        public const string TYPE_XML_SCHEMA_COLLECTION = "Xml schema collection";
    }
}
