// The databases of the linked server that the login may open (system databases left out), as 036's MsSQLConnection
// lists them.
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation
{
    public static class DatabaseLayer
    {
        public static List<string> GetDatabaseList(string connectionString)
        {
            var databases = new List<string>();
            using (var connection = new SqlConnection(connectionString))
            using (var command = new SqlCommand("select [name] from master.dbo.sysdatabases where (is_srvrolemember('sysadmin')=1 or has_dbaccess([name])=1) and [name] not in ('master', 'msdb', 'tempdb', 'model') order by [name]", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        databases.Add(reader.GetString(0));
                    }
                }
            }
            return databases;
        }
    }
}
