// Stand-in for the SQL Server SqlParser library (not served): splits a script into batches at its separator lines.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.SqlServer.Management.SqlParser.Common;
using Microsoft.SqlServer.Management.SqlParser.SqlCodeDom;

namespace Microsoft.SqlServer.Management.SqlParser.Common
{
    public enum DatabaseCompatibilityLevel
    {
        Current,
        Version80,
        Version90,
        Version100,
        Version110,
        Version120,
        Version130,
        Version140,
    }

    public enum TransactSqlVersion
    {
        Current,
        Version105,
        Version110,
        Version120,
        Version130,
        Version140,
    }
}

namespace Microsoft.SqlServer.Management.SqlParser.SqlCodeDom
{
    public class SqlBatch
    {
        public SqlBatch(string sql)
        {
            Sql = sql;
        }

        public string Sql { get; }
    }

    public class SqlScript
    {
        public SqlScript(IList<SqlBatch> batches)
        {
            Children = batches;
        }

        public IList<SqlBatch> Children { get; }
    }
}

namespace Microsoft.SqlServer.Management.SqlParser.Parser
{
    public class ParseOptions
    {
        public ParseOptions(string batchSeparator)
        {
            BatchSeparator = batchSeparator;
        }

        public string BatchSeparator { get; }

        public DatabaseCompatibilityLevel CompatibilityLevel { get; set; }

        public TransactSqlVersion TransactSqlVersion { get; set; }
    }

    public class ParseResult
    {
        public ParseResult(SqlScript script)
        {
            Script = script;
        }

        public SqlScript Script { get; }
    }

    public static class Parser
    {
        /// <summary>
        /// A batch ends at a line holding only the separator (any case, optionally followed by a
        /// count), outside string literals and block comments.
        /// </summary>
        public static ParseResult Parse(string sql, ParseOptions options)
        {
            var batches = new List<SqlBatch>();
            var current = new StringBuilder();
            bool inString = false;
            bool inComment = false;
            string separator = options?.BatchSeparator ?? "GO";

            foreach (string line in (sql ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                string trimmed = line.Trim();
                if (!inString && !inComment && IsSeparator(trimmed, separator))
                {
                    batches.Add(new SqlBatch(current.ToString()));
                    current.Clear();
                    continue;
                }

                if (current.Length > 0)
                {
                    current.AppendLine();
                }
                current.Append(line);
                Scan(line, ref inString, ref inComment);
            }

            batches.Add(new SqlBatch(current.ToString()));
            return new ParseResult(new SqlScript(batches));
        }

        private static bool IsSeparator(string line, string separator)
        {
            if (!line.StartsWith(separator, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            string rest = line.Substring(separator.Length).Trim();
            return rest.Length == 0 || int.TryParse(rest, out _);
        }

        private static void Scan(string line, ref bool inString, ref bool inComment)
        {
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                char next = i + 1 < line.Length ? line[i + 1] : '\0';
                if (inComment)
                {
                    if (c == '*' && next == '/') { inComment = false; i++; }
                }
                else if (inString)
                {
                    if (c == '\'') { inString = false; }
                }
                else if (c == '\'')
                {
                    inString = true;
                }
                else if (c == '/' && next == '*')
                {
                    inComment = true; i++;
                }
                else if (c == '-' && next == '-')
                {
                    return;
                }
            }
        }
    }
}
