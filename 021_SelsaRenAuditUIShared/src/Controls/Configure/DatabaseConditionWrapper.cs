using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.Shared;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    ///     Database import export wrapper, which used for imported file type filter. Holds information of current objects,
    ///     operations and database name
    /// </summary>
    public class DatabaseConditionWrapper
    {
        /// <summary>
        /// Parameterless form keeps the property initializers: an empty objects wrapper and an
        /// empty operations list.
        /// </summary>
        public DatabaseConditionWrapper()
        {
        }

        /// <summary>
        ///     Parametrized constructor
        /// </summary>
        /// <param name="server">Target server</param>
        /// <param name="databaseName">Database name</param>
        /// <param name="operations">Operations list</param>
        /// <param name="selection">Objects condition</param>
        /// <param name="selectedObjects">Selected objects</param>
        public DatabaseConditionWrapper(ServersTreeItemWrapper server, string databaseName,
            List<OperationType> operations = null, ObjectsCondition selection = ObjectsCondition.All,
            List<SqlObjectName> selectedObjects = null)
        {
            // Null lists are swapped for empty ones so Operations and the objects wrapper never
            // hold null, even when callers omit the optional arguments.
            if (operations == null)
            {
                operations = new List<OperationType>();
            }
            if (selectedObjects == null)
            {
                selectedObjects = new List<SqlObjectName>();
            }
            DatabaseName = databaseName;
            Operations = operations;
            // The available objects are looked up from the server's configuration for this
            // database name, so server must not be null.
            Objects = new Objects.ObjectsWrapper(selection,
                AuditingFilterViewModel.GetDatabaseObjects(server.ConfigurationInfo, databaseName), selectedObjects);
        }

        /// <summary>
        ///     Database name
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        ///     Objects
        /// </summary>
        public Objects.ObjectsWrapper Objects { get; set; } = new Objects.ObjectsWrapper();

        /// <summary>
        ///     Operations
        /// </summary>
        public List<OperationType> Operations { get; set; } = new List<OperationType>();

        /// <summary>
        ///     Indicates, is the database a system database
        /// </summary>
        public bool IsSystem => IsSystemDatabase(DatabaseName);

        /// <summary>
        ///     List of system databases
        /// </summary>
        private static readonly List<string> s_systemDatabases = new List<string>
        {
            "master",
            "model",
            "msdb",
            "tempdb"
        };

        /// <summary>
        ///     Indicates, is the given database a system database
        /// </summary>
        /// <param name="databaseName">Database name</param>
        /// <returns></returns>
        public static bool IsSystemDatabase(string databaseName)
        {
            // Matching is exact and case-sensitive: "Master" or a null name returns false.
            return s_systemDatabases.Contains(databaseName);
        }
    }
}
