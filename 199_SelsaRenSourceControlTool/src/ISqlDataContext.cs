/*
 * Declares the SQL execution calls used by framework code. They cover scalar queries, batches of
 * scripts optionally run in one transaction, parameterised commands, bulk writes and reading
 * tables.
 */
using System.Collections.Generic;
using System.Data;
using SelsaRen.SourceControlTool.Framework;
using SelsaRen.SourceControlTool.Properties;

namespace SelsaRen.SourceControlTool
{
    public interface ISqlDataContext
    {
        object ExecuteScalar(string cmdText);

        void ExecuteNonQuery(IEnumerable<string> scriptsToExecute, bool useTransaction);

        void ExecuteNonQuery(string cmdText, IEnumerable<string> cmdParameters);

        void WriteData(IEnumerable<ObjectTableDataHelper> insertObjectsData, string foDatabase);

        void SetColumnsList(IEnumerable<string> columnsList);

        DataTable GetTable(string commandText, string srvNameDbName);
    }
}
