using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql
{
    /// <summary>
    /// Represents basic interface fot the Sql script generator 
    /// </summary>
    public interface ISqlGenerator
    {
        /// <summary>
        /// Generates sql script using source fragment 
        /// </summary>
        /// <param name="fragment">The source fragment</param>
        /// <returns>Result script</returns>
        string BuildSql(TSqlFragment fragment);
    }
}
