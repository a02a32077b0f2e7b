/*
 * Keyword strings for kinds of objects, held as constants in a class whose private constructor
 * stops it from being instantiated. Most values equal their constant names. Multiword kinds keep
 * only their last keyword, so some values share little text with their names.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{
    internal class ObjectTypePrefix
    {
        private ObjectTypePrefix() { }

        internal const string ASSEMBLY = "ASSEMBLY";
        internal const string CERTIFICATE = "CERTIFICATE";
        internal const string CONTRACT = "CONTRACT";
        internal const string DATABASE = "DATABASE";
        internal const string ENDPOINT = "ENDPOINT";
        internal const string LOGIN = "LOGIN";
        internal const string OBJECT = "OBJECT";
        internal const string ROLE = "ROLE";
        internal const string ROUTE = "ROUTE";
        internal const string SCHEMA = "SCHEMA";
        internal const string SERVICE = "SERVICE";
        internal const string TYPE = "TYPE";
        internal const string USER = "USER";
        /// <summary>
        /// From here on each multiword kind stores only its last word; for example
        /// XML_SCHEMA_COLLECTION is "COLLECTION" and SYMMETRIC_KEY is "KEY".
        /// </summary>
        internal const string XML_SCHEMA_COLLECTION = "COLLECTION";
        internal const string FULLTEXT_CATALOG = "CATALOG";
        internal const string FULLTEXT_STOPLIST = "STOPLIST";
        internal const string REMOTE_SERVICE_BINDING = "BINDING";
        internal const string SYMMETRIC_KEY = "KEY";
        internal const string SEARCH_PROPERTY_LIST = "LIST";
    }
}
