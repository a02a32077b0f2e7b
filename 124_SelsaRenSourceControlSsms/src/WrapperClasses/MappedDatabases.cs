using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    /// <summary>
    /// Thin adapter that exposes WrapperContainer's mapping lookup through IMappedDatabases.
    /// </summary>
    internal class MappedDatabases : IMappedDatabases
    {
        /// <summary>
        /// Gets the mapping data for database
        /// </summary>
        /// <param name="server">Name of server</param>
        /// <param name="database">Name of database</param>
        /// <returns>Database mapping information</returns>
        public SelsaRen.SourceControlTool.ObjectModels.IDatabaseMappingInfo GetDatabaseMappingInfo(string server, string database)
        {
            // Looks up by server name and database name together.
            return WrapperContainer.GetDatabaseMapping(server, database);
        }
    }
}
