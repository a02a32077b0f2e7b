/*
 * Picks the ScriptDom parser and script generator for a target version. Both switches map Sql2008
 * to the 100 classes, Sql2008R2 to the 110 classes, and any other value to the 120 classes.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql
{
    internal static class SqlHandlersFactory
    {
        internal static TSqlParser CreateTSqlParser(SqlServerVersion parserVersion)
        {
            switch (parserVersion)
            {
                case SqlServerVersion.Sql2008:
                    // False is the initial quoted-identifiers setting, so double-quoted text
                    // parses as a string literal.
                    return new TSql100Parser(false);
                case SqlServerVersion.Sql2008R2:
                    return new TSql110Parser(false);
                default:
                    return new TSql120Parser(false);
            }
        }

        internal static SqlScriptGenerator CreateDomGenerator(SqlServerVersion parserVersion)
        {
            switch (parserVersion)
            {
                case SqlServerVersion.Sql2008:
                    // Generated statements end with semicolons.
                    return new Sql100ScriptGenerator(new SqlScriptGeneratorOptions { IncludeSemicolons = true });
                case SqlServerVersion.Sql2008R2:
                    return new Sql110ScriptGenerator(new SqlScriptGeneratorOptions { IncludeSemicolons = true });
                default:
                    return new Sql120ScriptGenerator(new SqlScriptGeneratorOptions { IncludeSemicolons = true });
            }
        }
    }
}
