/*
 * Translates SQL object type metadata between text and SqlObjClass values and builds repository
 * locations for source control. Type strings from metadata are parsed case-insensitively into
 * SqlObjClass. The reverse direction maps a SqlObjClass to a display name and then to a folder
 * name by pluralizing only its last word. GetFullRepoPath stands apart from the type helpers: it
 * normalizes a project path, server and repository, then formats them through a resource template.
 * All members are static and share no state.
 */
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using System;
using System.Text;

namespace SelsaRen.SourceControlUI
{
    /// <summary>
    /// Conversion logic for SourceControl metadata
    /// </summary>
    public static class MetadataUtilities
    {
        #region SQL Object Type Conversion methods

        /// <summary>
        /// Converts string metadata to SqlObjType from SchemaUtils
        /// </summary>
        /// <param name="objType">string which is metadata and needs to be converted to SqlObjType</param>
        /// <returns>SqlObjType from SchemaUtils</returns>
        public static SqlObjClass GetSqlObjType(string objType)
        {
            // Starts at the enum's zero value, which is what any unrecognised string returns;
            // unknown input never throws, it just falls through the switch.
            var retVal = (SqlObjClass) 0L;

            // Lower-casing and trimming make the match ignore case and surrounding whitespace, so
            // " TABLE " maps to Table; a null objType throws here before any case is tried.
            switch (objType.ToLower().Trim())
            {
                case "approle":
                    retVal = SqlObjClass.AppRole;
                    break;
                case "assembly":
                    retVal = SqlObjClass.Assembly;
                    break;
                case "asymmetrickey":
                    retVal = SqlObjClass.AsymmetricKey;
                    break;
                case "certificate":
                    retVal = SqlObjClass.Certificate;
                    break;
                case "contract":
                    retVal = SqlObjClass.Contract;
                    break;
                case "credential":
                    retVal = SqlObjClass.Credential;
                    break;
                // Two spellings map to one value, so this mapping is not reversible one-to-one;
                // going back through GetObjectTypeName yields "Data type" for both.
                case "datatype":
                case "type":
                    retVal = SqlObjClass.DataType;
                    break;
                // "trigger" and "ddltrigger" are distinct keys and give distinct values, Trigger
                // and DDLTrigger.
                case "trigger":
                    retVal = SqlObjClass.Trigger;
                    break;
                case "ddltrigger":
                    retVal = SqlObjClass.DDLTrigger;
                    break;
                case "default":
                    retVal = SqlObjClass.Default;
                    break;
                case "eventnotification":
                    retVal = SqlObjClass.EventNotification;
                    break;
                case "externaldatasource":
                    retVal = SqlObjClass.ExternalDataSource;
                    break;
                case "externalfileformat":
                    retVal = SqlObjClass.ExternalFileFormat;
                    break;
                case "fulltextcatalog":
                    retVal = SqlObjClass.FulltextCatalog;
                    break;
                case "fulltextstoplist":
                    retVal = SqlObjClass.FulltextStopList;
                    break;
                case "function":
                    retVal = SqlObjClass.Function;
                    break;
                case "messagetype":
                    retVal = SqlObjClass.MessageType;
                    break;
                case "partitionfunction":
                    retVal = SqlObjClass.PartitionFunction;
                    break;
                case "partitionscheme":
                    retVal = SqlObjClass.PartitionScheme;
                    break;
                case "procedure":
                    retVal = SqlObjClass.Procedure;
                    break;
                case "queue":
                    retVal = SqlObjClass.Queue;
                    break;
                case "remoteservicebinding":
                    retVal = SqlObjClass.RemoteServiceBinding;
                    break;
                case "role":
                    retVal = SqlObjClass.Role;
                    break;
                case "route":
                    retVal = SqlObjClass.Route;
                    break;
                case "rule":
                    retVal = SqlObjClass.Rule;
                    break;
                case "schema":
                    retVal = SqlObjClass.Schema;
                    break;
                case "searchpropertylist":
                    retVal = SqlObjClass.SearchPropertyList;
                    break;
                case "sequence":
                    retVal = SqlObjClass.Sequence;
                    break;
                case "service":
                    retVal = SqlObjClass.Service;
                    break;
                case "symmetrickey":
                    retVal = SqlObjClass.SymmetricKey;
                    break;
                case "synonym":
                    retVal = SqlObjClass.Synonym;
                    break;
                case "table":
                    retVal = SqlObjClass.Table;
                    break;
                case "user":
                    retVal = SqlObjClass.User;
                    break;
                case "view":
                    retVal = SqlObjClass.View;
                    break;
                case "xmlschemacollection":
                    retVal = SqlObjClass.XmlSchemaCollection;
                    break;
                case "staticdata":
                    retVal = SqlObjClass.StaticData;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Gets proper folder name for source control based on SqlObjType
        /// </summary>
        /// <param name="type">SqlObjType from SchemaUtils</param>
        /// <returns>Proper folder name for source control object</returns>
        internal static string GetFolderName(SqlObjClass type)
        {
            // Split always returns at least one element, so indexing the last one is valid even
            // for single-word names; for "Application Role" the array is ["Application", "Role"]
            // and only "Role" is handed to ToPlural before the words are rejoined.
            var split = GetObjectTypeName(type).Split(' ');
            split[split.Length - 1] = SelsaRen.Common.SourceControl.Helpers.StringHelper.ToPlural(split[split.Length - 1]);

            var builder = new StringBuilder();
            // Rejoins the words with single spaces; the length check keeps a space off the front
            // of the first word.
            foreach (var word in split)
            {
                if (builder.Length > 0)
                {
                    builder.Append(' ');
                }

                builder.Append(word);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Gets object type name based on SqlObjType
        /// </summary>
        /// <param name="type">SqlObjType from SchemaUtils</param>
        /// <returns>Object type name</returns>
        private static string GetObjectTypeName(SqlObjClass type)
        {
            // Display names mostly split the enum name into words, but not uniformly:
            // SearchPropertyList stays one word, and StaticData and DataType use a lowercase
            // second word, which changes what GetFolderName pluralizes.
            switch (type)
            {
                case SqlObjClass.AppRole:
                    return "Application Role";
                case SqlObjClass.Assembly:
                    return "Assembly";
                case SqlObjClass.AsymmetricKey:
                    return "Asymmetric Key";
                case SqlObjClass.Certificate:
                    return "Certificate";
                case SqlObjClass.Contract:
                    return "Contract";
                case SqlObjClass.Credential:
                    return "Credential";
                case SqlObjClass.DDLTrigger:
                    return "DDL Trigger";
                case SqlObjClass.Default:
                    return "Default";
                case SqlObjClass.EventNotification:
                    return "Event Notification";
                case SqlObjClass.ExternalDataSource:
                    return "External Data Source";
                case SqlObjClass.ExternalFileFormat:
                    return "External File Format";
                case SqlObjClass.FulltextCatalog:
                    return "Full Text Catalog";
                case SqlObjClass.FulltextStopList:
                    return "Full Text Stoplist";
                case SqlObjClass.Function:
                    return "Function";
                case SqlObjClass.MessageType:
                    return "Message Type";
                case SqlObjClass.PartitionFunction:
                    return "Partition Function";
                case SqlObjClass.PartitionScheme:
                    return "Partition Scheme";
                case SqlObjClass.Procedure:
                    return "Procedure";
                case SqlObjClass.Queue:
                    return "Queue";
                case SqlObjClass.RemoteServiceBinding:
                    return "Remote Service Binding";
                case SqlObjClass.Role:
                    return "Role";
                case SqlObjClass.Route:
                    return "Route";
                case SqlObjClass.Rule:
                    return "Rule";
                case SqlObjClass.Schema:
                    return "Schema";
                case SqlObjClass.SearchPropertyList:
                    return "SearchPropertyList";
                case SqlObjClass.Sequence:
                    return "Sequence";
                case SqlObjClass.Service:
                    return "Service";
                case SqlObjClass.SymmetricKey:
                    return "Symmetric Key";
                case SqlObjClass.Synonym:
                    return "Synonym";
                case SqlObjClass.Table:
                    return "Table";
                case SqlObjClass.Trigger:
                    return "Trigger";
                case SqlObjClass.User:
                    return "User";
                case SqlObjClass.StaticData:
                    return "Static data";
                case SqlObjClass.DataType:
                    return "Data type";
                case SqlObjClass.View:
                    return "View";
                case SqlObjClass.XmlSchemaCollection:
                    return "XML Schema Collection";
                // Any value not listed falls back to "UNKNOWN", and GetFolderName pluralizes that
                // like any other name rather than signalling an error.
                default:
                    return "UNKNOWN";
            }
        }

        #endregion

        #region Source Control engine predefined structures

        /// <summary>
        /// Builds a full path of repository from project path, server and repository
        /// </summary>
        /// <param name="projectPath">Project path in Data tool (DB project mapping)</param>
        /// <param name="server">Server name. Can be file or remote</param>
        /// <param name="repository">Repository path on the server</param>
        /// <returns>Full repository path</returns>
        public static string GetFullRepoPath(string projectPath, string server, string repository)
        {
            // A projectPath of zero or one character contributes nothing, so "$" or "/" alone
            // yields an empty path segment; a null projectPath throws on the Length check.
            var path = string.Empty;
            if (projectPath.Length > 1)
            {
                // If '$' appears anywhere, the first two characters are removed, so "$/Db/Proj"
                // becomes "Db/Proj"; without '$' the path is used unchanged.
                path = projectPath.Contains("$") ? projectPath.Substring(2) : projectPath;
            }

            string delimiter;
            // A backslash anywhere in server selects backslash separators, both for the server
            // delimiter and for joining repository and path below; otherwise forward slashes are
            // used.
            if (server.Contains(@"\"))
            {
                delimiter = server.EndsWith(@"\") ? string.Empty : @"\";
            }
            else
            {
                delimiter = server.EndsWith("/") ? string.Empty : @"/";
            }

            // Only one leading marker is stripped: "$/Main" becomes "Main", "/Main" becomes
            // "Main", but "//Main" keeps one slash as "/Main".
            if (repository.StartsWith(@"$/"))
            {
                repository = repository.Substring(2);
            }
            else if (repository.StartsWith(@"/") || repository.StartsWith(@"\"))
            {
                repository = repository.Substring(1);
            }

            var repPath = string.Empty;
            // A repository that is empty, including one that was just "$/", leaves the project
            // path alone as the rest of the location.
            if (string.IsNullOrEmpty(repository))
            {
                repPath = path;
            }
            else
            {
                repPath = string.IsNullOrEmpty(path) ? repository : $"{repository}{(server.Contains(@"\") ? @"\" : "/")}{path}";
            }

            // The final layout comes from the RepositoryUrl resource format string, which receives
            // server, delimiter and repPath as arguments {0}, {1} and {2}.
            return string.Format(ResourceHelper.RepositoryUrl, server, delimiter, repPath);
        }
        #endregion
    }
}
