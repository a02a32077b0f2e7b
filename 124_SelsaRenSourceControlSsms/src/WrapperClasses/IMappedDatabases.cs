/*
 * Resolves a database's mapping info from its server name and database name.
 */
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    interface IMappedDatabases
    {
        IDatabaseMappingInfo GetDatabaseMappingInfo(string server, string database);
    }
}
