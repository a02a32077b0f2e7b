// Stand-in for the statement parsing of the gsqlparser SQL parser (not served): splits a T-SQL batch into statements, names each statement's type from its leading keywords and lists the tables it names.
using System;
using System.Collections.Generic;
using System.Text;

namespace gudusoft.gsqlparser
{
    public enum TLzTableType { lttTable, lttQuery, lttVariable }

    public class TLzTable
    {
        public TLzTableType TableType { get; set; }
        public string TablePrefix { get; set; }
        public string TableName { get; set; }
    }

    public class TLzObjectName
    {
        public string Prefix { get; set; }
        public string Name { get; set; }
    }

    public class TCustomSqlStatement
    {
        public TCustomSqlStatement()
        {
            Tables = new List<TLzTable>();
            ChildNodes = new List<TCustomSqlStatement>();
        }

        public TSqlStatementType SqlStatementType { get; set; }

        /// <summary>The table the statement writes to or defines (INSERT, UPDATE, DELETE, CREATE/ALTER/DROP/TRUNCATE TABLE).</summary>
        public TLzTable Table { get; set; }

        /// <summary>Every table named in the statement, subqueries included.</summary>
        public List<TLzTable> Tables { get; private set; }

        public List<TCustomSqlStatement> ChildNodes { get; private set; }
    }

    public class TMssqlDropTable : TCustomSqlStatement
    {
        public TLzObjectName ndTable { get; set; }
    }

    public partial class TGSqlParser
    {
        private static readonly Dictionary<string, string> s_wordAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "EXECUTE", "EXEC" }, { "PROC", "PROCEDURE" }, { "TRANSACTION", "TRAN" }
        };

        private static readonly Dictionary<string, string> s_singleWordStatements = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "BEGIN", "BeginEnd" }, { "OPEN", "OpenCursor" }, { "CLOSE", "CloseCursor" }
        };

        private static readonly HashSet<string> s_createModifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "UNIQUE", "CLUSTERED", "NONCLUSTERED", "PRIMARY", "COLUMNSTORE"
        };

        private List<TCustomSqlStatement> m_statements = new List<TCustomSqlStatement>();

        public List<TCustomSqlStatement> SqlStatements
        {
            get { return m_statements; }
        }

        /// <summary>
        /// Parses SqlText.Text. Returns 0 when every statement was recognised, otherwise 1 with no statements.
        /// </summary>
        public int Parse()
        {
            m_statements = new List<TCustomSqlStatement>();
            List<string> tokens;
            if (!Tokenize(SqlText.Text ?? string.Empty, out tokens))
            {
                return 1;
            }

            var statements = new List<TCustomSqlStatement>();
            int depth = 0;
            int start = 0;
            for (int i = 0; i <= tokens.Count; i++)
            {
                if (i < tokens.Count)
                {
                    if (tokens[i] == "(") depth++;
                    else if (tokens[i] == ")") depth--;
                    if (depth < 0)
                    {
                        return 1;
                    }
                    bool separator = depth == 0 && (tokens[i] == ";" || string.Equals(tokens[i], "GO", StringComparison.OrdinalIgnoreCase));
                    if (!separator)
                    {
                        continue;
                    }
                }
                if (i > start)
                {
                    var statement = ParseStatement(tokens.GetRange(start, i - start));
                    if (statement == null)
                    {
                        return 1;
                    }
                    statements.Add(statement);
                }
                start = i + 1;
            }
            if (depth != 0 || statements.Count == 0)
            {
                return 1;
            }
            m_statements = statements;
            return 0;
        }

        private static TCustomSqlStatement ParseStatement(List<string> tokens)
        {
            int first = 0;
            if (IsWord(tokens[0]) && string.Equals(tokens[0], "WITH", StringComparison.OrdinalIgnoreCase))
            {
                // common table expressions: the statement is the first data verb outside the parentheses
                int depth = 0;
                first = -1;
                for (int i = 1; i < tokens.Count; i++)
                {
                    if (tokens[i] == "(") depth++;
                    else if (tokens[i] == ")") depth--;
                    else if (depth == 0 && IsOneOf(tokens[i], "SELECT", "INSERT", "UPDATE", "DELETE", "MERGE"))
                    {
                        first = i;
                        break;
                    }
                }
                if (first < 0)
                {
                    return null;
                }
            }

            var words = new List<string>();
            for (int i = first; i < tokens.Count && IsWord(tokens[i]) && words.Count < 5; i++)
            {
                if (words.Count == 1 && string.Equals(words[0], "CREATE", StringComparison.OrdinalIgnoreCase) && s_createModifiers.Contains(tokens[i]))
                {
                    continue;
                }
                string alias;
                words.Add(s_wordAliases.TryGetValue(tokens[i], out alias) ? alias : tokens[i]);
            }
            if (words.Count == 0)
            {
                return null;
            }
            if (IsOneOf(words[0], "INSERT") && words.Count > 1 && IsOneOf(words[1], "BULK"))
            {
                return null;
            }

            TSqlStatementType type;
            if (!TryGetStatementType(tokens, first, words, out type))
            {
                return null;
            }

            TCustomSqlStatement statement = (type == TSqlStatementType.sstMssqlDropTable || type == TSqlStatementType.sstDropTable)
                ? new TMssqlDropTable()
                : new TCustomSqlStatement();
            statement.SqlStatementType = type;
            CollectTables(tokens, first, statement);
            var drop = statement as TMssqlDropTable;
            if (drop != null && statement.Table != null)
            {
                drop.ndTable = new TLzObjectName { Prefix = statement.Table.TablePrefix, Name = statement.Table.TableName };
            }
            return statement;
        }

        private static bool TryGetStatementType(List<string> tokens, int first, List<string> words, out TSqlStatementType type)
        {
            if (IsOneOf(words[0], "SELECT"))
            {
                type = TSqlStatementType.sstSelect;
                int depth = 0;
                for (int i = first + 1; i < tokens.Count; i++)
                {
                    if (tokens[i] == "(") depth++;
                    else if (tokens[i] == ")") depth--;
                    else if (depth == 0 && IsOneOf(tokens[i], "FROM")) break;
                    else if (depth == 0 && IsOneOf(tokens[i], "INTO"))
                    {
                        type = TSqlStatementType.sstMssqlSelectInto;
                        break;
                    }
                }
                return true;
            }
            if (IsOneOf(words[0], "DECLARE"))
            {
                type = (words.Count > 2 && IsOneOf(words[2], "CURSOR")) || (words.Count > 3 && IsOneOf(words[3], "CURSOR"))
                    ? TSqlStatementType.sstMssqlDeclareCursor
                    : TSqlStatementType.sstMssqlDeclare;
                return true;
            }
            if (IsOneOf(words[0], "BEGIN") && words.Count > 1 && IsOneOf(words[1], "TRY"))
            {
                type = TSqlStatementType.sstMssqlBeginTryCatch;
                return true;
            }

            // the longest run of leading keywords that names a statement type wins
            for (int count = words.Count; count > 0; count--)
            {
                string name = string.Concat(words.GetRange(0, count));
                if (Enum.TryParse("sstMssql" + name, true, out type) || Enum.TryParse("sst" + name, true, out type))
                {
                    if (type != TSqlStatementType.sstUnknown)
                    {
                        return true;
                    }
                }
            }
            string single;
            if (s_singleWordStatements.TryGetValue(words[0], out single) && Enum.TryParse("sstMssql" + single, true, out type))
            {
                return true;
            }
            type = TSqlStatementType.sstUnknown;
            return false;
        }

        private static void CollectTables(List<string> tokens, int first, TCustomSqlStatement statement)
        {
            string verb = tokens[first];
            int targetAt = -1;
            if (IsOneOf(verb, "INSERT", "DELETE", "UPDATE"))
            {
                targetAt = first + 1;
                if (targetAt < tokens.Count && IsOneOf(tokens[targetAt], "TOP"))
                {
                    targetAt = SkipParentheses(tokens, targetAt + 1);
                }
                if (targetAt < tokens.Count && IsOneOf(tokens[targetAt], "INTO", "FROM"))
                {
                    targetAt++;
                }
            }
            else if (IsOneOf(verb, "CREATE", "ALTER", "DROP", "TRUNCATE") && first + 1 < tokens.Count && IsOneOf(tokens[first + 1], "TABLE"))
            {
                targetAt = first + 2;
                if (targetAt + 1 < tokens.Count && IsOneOf(tokens[targetAt], "IF") && IsOneOf(tokens[targetAt + 1], "EXISTS"))
                {
                    targetAt += 2;
                }
            }

            if (targetAt >= 0)
            {
                int end;
                TLzTable target = ReadName(tokens, targetAt, out end);
                if (target != null)
                {
                    statement.Table = target;
                    statement.Tables.Add(target);
                }
            }

            for (int i = first; i < tokens.Count; i++)
            {
                if (!IsOneOf(tokens[i], "FROM", "JOIN") || i == targetAt - 1)
                {
                    continue;
                }
                int at = i + 1;
                while (at < tokens.Count)
                {
                    int end;
                    TLzTable table = ReadName(tokens, at, out end);
                    if (table == null)
                    {
                        break;
                    }
                    statement.Tables.Add(table);
                    // optional alias, then a comma for another table of the same FROM list
                    if (end < tokens.Count && IsOneOf(tokens[end], "AS"))
                    {
                        end++;
                    }
                    if (end < tokens.Count && IsWord(tokens[end]) && !IsClauseWord(tokens[end]))
                    {
                        end++;
                    }
                    if (end < tokens.Count && tokens[end] == ",")
                    {
                        at = end + 1;
                        continue;
                    }
                    break;
                }
            }
        }

        private static TLzTable ReadName(List<string> tokens, int at, out int end)
        {
            end = at;
            if (at >= tokens.Count || !IsNamePart(tokens[at]) || IsClauseWord(tokens[at]))
            {
                return null;
            }
            var parts = new List<string>();
            bool expectPart = true;
            int i = at;
            for (; i < tokens.Count; i++)
            {
                if (tokens[i] == ".")
                {
                    if (expectPart)
                    {
                        parts.Add(string.Empty);
                    }
                    expectPart = true;
                    continue;
                }
                if (!expectPart || !IsNamePart(tokens[i]))
                {
                    break;
                }
                parts.Add(tokens[i]);
                expectPart = false;
            }
            end = i;
            string name = parts[parts.Count - 1];
            return new TLzTable
            {
                TableType = name.StartsWith("@") ? TLzTableType.lttVariable : TLzTableType.lttTable,
                TableName = name,
                TablePrefix = string.Join(".", parts.GetRange(0, parts.Count - 1))
            };
        }

        private static int SkipParentheses(List<string> tokens, int at)
        {
            if (at >= tokens.Count || tokens[at] != "(")
            {
                return at;
            }
            int depth = 0;
            for (int i = at; i < tokens.Count; i++)
            {
                if (tokens[i] == "(") depth++;
                else if (tokens[i] == ")" && --depth == 0) return i + 1;
            }
            return tokens.Count;
        }

        private static bool IsClauseWord(string token)
        {
            return IsOneOf(token, "WHERE", "SET", "VALUES", "SELECT", "ON", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER",
                "GROUP", "ORDER", "HAVING", "UNION", "OUTPUT", "WITH", "OPTION", "DEFAULT", "EXEC", "EXECUTE", "APPLY", "FROM", "WHEN");
        }

        private static bool IsOneOf(string token, params string[] words)
        {
            foreach (string word in words)
            {
                if (string.Equals(token, word, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsWord(string token)
        {
            return token.Length > 0 && (char.IsLetter(token[0]) || token[0] == '_');
        }

        private static bool IsNamePart(string token)
        {
            return token.Length > 0 && (char.IsLetter(token[0]) || token[0] == '_' || token[0] == '#' || token[0] == '@' || token[0] == '[' || token[0] == '"');
        }

        private static bool Tokenize(string text, out List<string> tokens)
        {
            tokens = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    while (i < text.Length && text[i] != '\n') i++;
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int close = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    if (close < 0) return false;
                    i = close + 2;
                }
                else if (c == '[' || c == '"' || c == '\'' || ((c == 'N' || c == 'n') && i + 1 < text.Length && text[i + 1] == '\''))
                {
                    int start = i;
                    if (c == 'N' || c == 'n') i++;
                    char closing = text[i] == '[' ? ']' : text[i];
                    i++;
                    while (true)
                    {
                        if (i >= text.Length) return false;
                        if (text[i] == closing)
                        {
                            if (i + 1 < text.Length && text[i + 1] == closing)
                            {
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        i++;
                    }
                    tokens.Add(text.Substring(start, i - start));
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '@' || text[i] == '#' || text[i] == '$')) i++;
                    tokens.Add(text.Substring(start, i - start));
                }
                else
                {
                    tokens.Add(c.ToString());
                    i++;
                }
            }
            return true;
        }
    }
}
