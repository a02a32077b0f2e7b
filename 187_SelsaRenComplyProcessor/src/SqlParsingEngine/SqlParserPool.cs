using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using gudusoft.gsqlparser;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Shared.SqlParsingEngine
{
    /// <summary>
    /// Parses SQL texts of trace events on the thread pool; parsers are reused, one per running
    /// task.
    /// </summary>
    public static class SqlParserPool
    {
        private static readonly ConcurrentBag<TGSqlParser> s_parsers = new ConcurrentBag<TGSqlParser>();

        public static Task<SqlParsedObject> ScheduleParsingForObjectNames(string sql)
        {
            return Task.Factory.StartNew(() => Parse(sql));
        }

        internal static SqlParsedObject Parse(string sql)
        {
            TGSqlParser parser;
            if (!s_parsers.TryTake(out parser))
            {
                parser = new TGSqlParser(TDbVendor.DbVMssql);
            }

            var parsed = new SqlParsedObject();
            try
            {
                SelsaRen.Comply.Processor.Helpers.SqlMiniParser.PreParseSqlCommand(ref sql);
                parser.SqlText.Text = sql;
                if (parser.Parse() != 0 || parser.SqlStatements.Count == 0)
                {
                    parsed.ErrorParsing = true;
                    return parsed;
                }

                var statement = parser.SqlStatements[0];
                parsed.Operation = (int)statement.SqlStatementType;
                parsed.Category = GetCategory(statement.SqlStatementType.ToSqlOperation());

                if (statement.Table != null && !string.IsNullOrEmpty(statement.Table.TableName))
                {
                    parsed.ObjectNames.Add(new SqlObjectName(GetSchema(statement.Table.TablePrefix), statement.Table.TableName));
                }
                foreach (var table in statement.Tables.Where(t => !string.IsNullOrEmpty(t.TableName)))
                {
                    var schema = GetSchema(table.TablePrefix);
                    if (parsed.AccessList.Any(a => a.Name == schema + "." + table.TableName))
                    {
                        continue;
                    }
                    parsed.AccessList.Add(new SqlObjectName(GetDatabase(table.TablePrefix), schema + "." + table.TableName));
                    if (statement.Table == null)
                    {
                        parsed.ObjectNames.Add(new SqlObjectName(schema, table.TableName));
                    }
                }
            }
            catch (Exception)
            {
                parsed.ErrorParsing = true;
            }
            finally
            {
                s_parsers.Add(parser);
            }
            return parsed;
        }

        private static SqlOperationCategory GetCategory(SqlOperation operation)
        {
            switch (operation)
            {
                case SqlOperation.Insert:
                case SqlOperation.Update:
                case SqlOperation.Delete:
                case SqlOperation.BulkInsert:
                case SqlOperation.WriteText:
                case SqlOperation.UpdateText:
                case SqlOperation.Truncate:
                    return SqlOperationCategory.Dml;
                case SqlOperation.Query:
                case SqlOperation.ReadText:
                    return SqlOperationCategory.Query;
                case SqlOperation.Execute:
                    return SqlOperationCategory.Execute;
                case SqlOperation.Create:
                case SqlOperation.Alter:
                case SqlOperation.Drop:
                case SqlOperation.EnableTrigger:
                case SqlOperation.DisableTrigger:
                case SqlOperation.UpdateStatistics:
                    return SqlOperationCategory.Ddl;
                case SqlOperation.Grant:
                case SqlOperation.Revoke:
                case SqlOperation.Deny:
                case SqlOperation.AddSignature:
                case SqlOperation.OpenMasterKey:
                case SqlOperation.CloseMasterKey:
                case SqlOperation.OpenSymmetricKey:
                case SqlOperation.CloseSymmetricKey:
                case SqlOperation.SetUser:
                case SqlOperation.Revert:
                    return SqlOperationCategory.SecurityAuditing;
                case SqlOperation.Error:
                    return SqlOperationCategory.Error;
                default:
                    return operation.ToString().StartsWith("Backup") || operation.ToString().StartsWith("Restore")
                        ? SqlOperationCategory.BackupRestore
                        : SqlOperationCategory.None;
            }
        }

        /// <summary>
        /// The prefix of a name is "schema" or "database.schema" (brackets removed); dbo when it
        /// names no schema.
        /// </summary>
        private static string GetSchema(string prefix)
        {
            var parts = SplitPrefix(prefix);
            return parts.Length == 0 || parts[parts.Length - 1].Length == 0 ? "dbo" : parts[parts.Length - 1];
        }

        private static string GetDatabase(string prefix)
        {
            var parts = SplitPrefix(prefix);
            return parts.Length > 1 ? parts[parts.Length - 2] : null;
        }

        private static string[] SplitPrefix(string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
            {
                return new string[0];
            }
            return prefix.TrimEnd('.').Split('.').Select(p => p.Trim('[', ']', '"')).ToArray();
        }
    }
}
