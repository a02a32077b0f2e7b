/*
 * Holds process-wide static state for the extensibility code, along with fixed display strings.
 * The string constants are labels for database object kinds and default keyboard-shortcut texts.
 * The static fields keep the current session, one session per server instance keyed by string, a
 * list of connected server names and an array of extra arguments. Each property returns and
 * replaces its backing field directly, with no locking or copying, so every caller sees and
 * changes the same instances. CSession is not kept in step with ConnectedServersSessions or
 * ConnectedServersList.
 */
using System;
using System.Collections.Generic;


namespace SelsaRen.Common.Extensibility.Utils
{  /// <summary>
    /// Common helper class that holds repeated functionalities
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Labels for database object kinds, compared and shown as plain text. Wording and casing
        /// follow the values rather than the constant names, so code should use the constant
        /// instead of retyping the text.
        /// </summary>
        public const string ASSEMBLY = "Assembly";
        public const string ASYMMETRIC_KEY = "Asymmetric key";
        public const string CERTIFICATE = "Certificate";
        public const string COLUMN = "Column";
        public const string CONTRACT = "Contract";
        public const string CREDENTIAL = "Credential";
        public const string DDL_TRIGGER = "DDL Trigger";
        public const string DEFAULT = "Default";

        public const string EVENT_NOTIFICATION = "Event notification";
        public const string FULL_TEXT_CATALOG = "Full text catalog";
        public const string FULL_TEXT_STOPLIST = "Full text stoplist";
        public const string FUNCTION_PARAMETER = "Function parameter";
        public const string INDEX = "Index";
        public const string INLINE_TABLE_FUNCTION = "Inline table function";
        public const string MESSAGE_TYPE = "Message type";
        /// <summary>
        /// Default shortcuts are stored as key-chord text. Object search, text search, smart
        /// rename, visual dependency and extended visual edit each use their own final letter after
        /// Ctrl+Shift+Alt: B, G, H, T and U.
        /// </summary>
        public const string OBJECT_SEARCH_DEFAULT_SHORTCUT = "Ctrl+Shift+Alt+B";
        public const string PARAMETER = "Parameter";
        public const string PARTITION_FUNCTION = "Partition function";
        public const string PARTITION_SCHEMA = "Partition schema";
        public const string PROCEDURE_PARAMETER = "Procedure parameter";
        public const string PRUDUCT_HELP_DEFAULT_URL = "http://knowledgebase.example/category/product-search/";
        public const string QUEUE = "Queue";
        public const string REMOTE_SERVICE_BINDING = "Remote service binding";
        public const string ROLE = "Role";
        public const string ROUTE = "Route";

        public const string RULE = "Rule";
        public const string SCHEMA = "Schema";
        public const string SEARCH_PROPERTY_LIST = "Search property list";
        public const string SEQUENCE = "Sequence";
        public const string SERVICE = "Service";
        public const string SMART_RENAME_DEFAULT_SHORTCUT = "Ctrl+Shift+Alt+H";
        /// <summary>
        /// The value differs from the constant name: STORED_PROCEDURE holds "Procedure" and
        /// USER_DEFINED_DATATYPE holds "DataType". "Procedure", "Table", "View" and "Column" also
        /// equal short types returned by NodeInformationParser.GetShortTypeFromNodeType.
        /// </summary>
        public const string STORED_PROCEDURE = "Procedure";
        public const string SYMMETRIC_KEY = "Symmetric key";

        public const string SYNONYM = "Synonym";
        public const string SYSTEM_TABLE = "System table";
        public const string TABLE = "Table";
        public const string TABLE_COLUMN = "Table column";
        public const string TABLE_FUNCTION = "Table function";
        public const string TEXT_SEARCH_DEFAULT_SHORTCUT = "Ctrl+Shift+Alt+G";
        public const string TRIGGER = "Trigger";
        public const string USER = "User";
        public const string USER_DEFINED_DATATYPE = "DataType";
        public const string USER_DEFINED_FUNCTION = "User defined function";
        public const string USER_FUNCTION = "User function";
        public const string USER_TABLE = "User table";
        public const string VIEW = "View";
        public const string VIEW_COLUMN = "View column";

        public const string VISUAL_DEP_DEFAULT_SHORTCUT = "Ctrl+Shift+Alt+T";
        public const string VISUAL_EDIT_EXTENDED_SHORTCUT = "Ctrl+Shift+Alt+U";
        public const string XML_SCHEMA_COLLECTION = "XML schema collection";

        private const string ALL_DATABASE_TEXT = "All databases";
        private const string FORUM_LINK = "http://forum.example/default.asp";
        /// <summary>
        /// Read once, when the type is initialised: the major component of the version of the
        /// assembly running this code.
        /// </summary>
        private static readonly int s_major = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major;
        /// <summary>
        /// Null until a caller assigns CallingObjects.
        /// </summary>
        private static object[] s_callingObjects;
        /// <summary>
        /// Current session
        /// </summary>
        private static EFCurrentSession s_currentSession;

        /// <summary>
        /// Session per SQL Server instance
        /// </summary>
        private static Dictionary<string, EFCurrentSession> s_connectedServerSessions = new Dictionary<string, EFCurrentSession>();

        /// <summary>
        /// Starts empty. Because it is a list, it accepts the same server name twice unless callers
        /// check first.
        /// </summary>
        private static List<string> s_connectedServersList = new List<string>();

        /// <summary>
        /// Gets or sets additional passed arguments
        /// </summary>
        /// <value>Additional arguments</value>
        public static object[] CallingObjects
        {
            get { return s_callingObjects; }
            set { s_callingObjects = value; }
        }

        /// <summary>
        /// Gets or sets connection list of all session
        /// </summary>
        public static List<string> ConnectedServersList
        {
            // The setter replaces the list object itself, so code still holding the old reference
            // works on a list that is no longer reachable from here.
            get { return s_connectedServersList; }
            set { s_connectedServersList = value; }
        }

        /// <summary>
        /// Gets or sets opened sessions by SQL Server instance
        /// </summary>
        public static Dictionary<string, EFCurrentSession> ConnectedServersSessions
        {
            // Keys use the dictionary's default case-sensitive string comparison, so one instance
            // name written with different casing gets two entries. The setter swaps the whole
            // dictionary.
            get { return s_connectedServerSessions; }
            set { s_connectedServerSessions = value; }
        }

        /// <summary>
        /// Gets or sets current session
        /// </summary>
        public static EFCurrentSession CSession
        {
            get { return s_currentSession; }
            set { s_currentSession = value; }
        }

    }
}
