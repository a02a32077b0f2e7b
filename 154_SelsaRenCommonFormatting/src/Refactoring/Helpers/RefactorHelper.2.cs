/*
 * Classifies T-SQL tokens and names for the refactoring code, and tracks the data sources it sees.
 * Five word lists hold keywords, table hints, built-in function names, aggregates and the
 * INSERTED/DELETED/UPDATED names. Each list is built on first use under its own lock, sorted
 * case-insensitively and searched by binary search. Token checks walk previous terminals or the
 * parsed tree, and name helpers fill in database and schema from a MetadataHelper. Data sources go
 * into either the local body list or the global context and are read back merged, and
 * CloneScripting copies a Scripting through a temporary snapshot file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Exceptions;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers
{
    /// <summary>
    /// Holds only static state: the lazily built lookup lists below are shared by every caller in
    /// the process.
    /// </summary>
    public static class RefactorHelper
    {
        /// <summary>
        /// Keyword list read by IsKeyword; it stays null until the first lookup builds it, and it
        /// must stay sorted with OrdinalIgnoreCase for BinarySearch to work.
        /// </summary>
        private static List<string> s_symbols;
        /// <summary>
        /// Table hint names read by IsTableHint; built lazily and kept sorted the same way as the
        /// keyword list.
        /// </summary>
        private static List<string> s_tableHints;
        /// <summary>
        /// Built-in function and type names read by IsInternalFunction; built lazily and sorted
        /// before any search.
        /// </summary>
        private static List<string> s_names;
        /// <summary>
        /// Aggregate names read by IsSystemAggregate, which InitializeObjectName uses to leave
        /// unqualified aggregates untouched.
        /// </summary>
        private static List<string> s_aggregate;
        /// <summary>
        /// INSERTED, DELETED and UPDATED, read by IsDsAbbreviation so that
        /// InitializeObjectNameWithCheck can skip those names.
        /// </summary>
        private static List<string> s_dsAbbreviation;
        /// <summary>
        /// Each list has its own lock object, so building one list never waits on the build of
        /// another.
        /// </summary>
        private static readonly object s_symbolsLock = new object();
        private static readonly object s_hintsLock = new object();
        private static readonly object s_namesLock = new object();
        private static readonly object s_aggregateLock = new object();
        private static readonly object s_dsAbbreviationLock = new object();

        /// <summary>
        /// Returns true when the token comes right after the CONSTRAINT keyword, as PK_Orders does
        /// in "CONSTRAINT PK_Orders PRIMARY KEY". A null token or a token with no previous terminal
        /// gives false.
        /// </summary>
        internal static bool IsConstraintName(TerminalToken token)
        {
            if (token != null &&
                token.PreviousTerminal != null &&
                token.PreviousTerminal.Symbol.Index == GrammarRuleId.sp_keywords.CONSTRAINT)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Walks back from the token to the nearest earlier terminal whose text is in the keyword
        /// list. Only that keyword is examined: the result is true when it has the KEY symbol and
        /// the token's own predecessor is not "(". A null token, or no keyword before it, gives
        /// false.
        /// </summary>
        internal static bool IsTableSchemaNameInConstraint(TerminalToken token)
        {
            if (token == null)
            {
                return false;
            }
            for (var prev = token.PreviousTerminal; prev != null; prev = prev.PreviousTerminal)
            {
                // The first keyword found ends the walk, whether or not it is KEY, so later
                // (earlier in text) keywords never affect the result.
                if (IsKeyword(prev.Text))
                {
                    if (prev.Symbol.Index == GrammarRuleId.SQL.KEY &&
                        !token.PreviousTerminal.Text.Equals("("))
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the keyword list on first call, then searches it ignoring case; "select" and
        /// "SELECT" both return true.
        /// </summary>
        internal static bool IsKeyword(string name)
        {
            // The null check and the build are done together under the lock, so the list is built
            // only once; the search runs after the lock is released.
            lock (s_symbolsLock)
            {
                if (s_symbols == null)
                {
                    InitializeSymbols();
                }
            }
            return s_symbols != null && s_symbols.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The entries are written in mixed case and in no particular order, so the Sort at the end
        /// is required: BinarySearch with OrdinalIgnoreCase gives wrong answers on an unsorted
        /// list. Any new entry must be added before that Sort.
        /// </summary>
        private static void InitializeSymbols()
        {
            s_symbols = new List<string>
              {
                  "GO", "sequence", "host", "date", "session", "action", "names", "time", "cycle",
                  "year", "month", "zone", "user", "row", "parameter", "path", "value", "ADD", "ALL",
                  "ALTER", "AND", "ANY", "AS", "AUTHORIZATION", "BACKUP", "BEGIN", "BETWEEN", "BREAK",
                  "ASC", "BROWSE", "BULK", "BY", "CASCADE", "CHECK", "CHECKPOINT", "CLOSE", "COLLATE", "COLUMN",
                  "COMMIT", "COMPUTE", "CONSTRAINT", "CONTINUE", "CONVERT", "CREATE", "CROSS", "CURRENT", "DATABASE",
                  "DBCC", "DEALLOCATE", "DEFAULT", "DELETE", "DENY", "CASE", "CLUSTERED", "CONTAINS", "CURSOR",
                  "DATABASE_DEFAULT", "DECLARE", "DESC", "DISTINCT", "CONTAINSTABLE", "DISTRIBUTED", "DOUBLE", "ELSE", "END", "ESCAPE", "EXCEPT",
                  "EXEC", "EXECUTE", "EXISTS", "EXIT", "EXTERNAL", "FETCH", "FILE", "FILLFACTOR", "FOR", "FOREIGN",
                  "FORCESCAN","FREETEXT", "FULL", "FUNCTION", "GOTO", "GRANT", "DROP", "FREETEXTTABLE", "GROUP", "HAVING", "HOLDLOCK", "FROM",
                  "IDENTITY", "IF", "IN", "INDEX", "IDENTITY_INSERT", "INNER", "INSERT", "INTERSECT", "IS", "JOIN", "KEY", "KILL", "LEFT", "LIKE", "LOAD", "NATIONAL", "NOCHECK", "NONCLUSTERED", "NOLOCK", "NOT", "NULL",
                  "OF", "OFFSETS", "ON", "OPEN", "OPENDATASOURCE", "OPENXML", "OPTION", "OUTER", "OVER", "PERCENT",
                  "PIVOT", "PRIMARY", "PROC", "PROCEDURE", "RAISERROR", "READ", "INTO", "OFF", "OPENQUERY", "OR", "PLAN", "PRINT",
                  "READTEXT", "READUNCOMMITTED", "RECONFIGURE", "REFERENCES", "REPLICATION", "RESTORE", "OPENROWSET", "ORDER", "RETURN", "REVERT",
                  "REVOKE", "RIGHT", "ROLLBACK", "ROWCOUNT", "ROWGUIDCOL", "RULE", "SAVE", "SELECT", "SCHEMA",
                  "SET", "SETUSER", "SHUTDOWN", "SOME", "STATE", "STATEMENT", "STATIC", "STATISTICS", "STATUS", "START", "TABLE",
                  "TABLESAMPLE", "TEXT", "TEXTSIZE", "TO", "TRAN", "TRIGGER", "TRIM", "TRUNCATE", "UNION", "UNPIVOT", "UPDATE",
                  "THEN", "TRANSACTION", "UNIQUE", "UPDATETEXT", "USE", "VALUES", "VARYING", "TOP", "VIEW", "WAITFOR",
                  "WHEN", "WITH", "WRITETEXT", "WHERE", "WHILE"
              };
            // Sorting with the same comparer that the searches use is what makes BinarySearch
            // valid.
            s_symbols.Sort(StringComparer.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Returns true when the tree under root holds a table_hint node that either starts with a
        /// comma token or whose leftmost non-comment terminal is a known table hint. Root must be a
        /// NonterminalToken, or the cast throws InvalidCastException; no matching nodes gives
        /// false.
        /// </summary>
        internal static bool IsTableHintList(Token root)
        {
            // The list passed to FindTokens carries the with_table_hints rule as the only extra
            // rule id for the search.
            var markup = new List<int>();
            markup.Add(GrammarRuleId.TSql.with_table_hints);
            var tableHints = ParsedTreeHelper.FindTokens((NonterminalToken)root,
                GrammarRuleId.TSql.table_hint, markup);
            if (tableHints.Count > 0)
            {
                foreach (NonterminalToken hint in tableHints)
                {
                    // A hint is accepted on its first child being a comma, even before its text is
                    // checked against the hint list.
                    if (hint.Tokens[0].Symbol.Index == GrammarRuleId.KeyWord.COMMA ||
                        IsTableHint(hint.LeftmostTerminalNonComment.Text))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Builds the table hint list on first call and searches it ignoring case, so "nolock"
        /// matches NOLOCK.
        /// </summary>
        internal static bool IsTableHint(string name)
        {
            lock (s_hintsLock)
            {
                if (s_tableHints == null)
                {
                    InitializeTableHints();
                }
            }
            return s_tableHints != null && s_tableHints.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Entries are added in no particular order and sorted at the end with the comparer used by
        /// IsTableHint.
        /// </summary>
        private static void InitializeTableHints()
        {
            s_tableHints = new List<string>();
            s_tableHints.Add("FASTFIRSTROW");
            s_tableHints.Add("HOLDLOCK");
            s_tableHints.Add("NOLOCK");
            s_tableHints.Add("PAGLOCK");
            s_tableHints.Add("READCOMMITTED");
            s_tableHints.Add("READPAST");
            s_tableHints.Add("READUNCOMMITTED");
            s_tableHints.Add("REPEATABLEREAD");
            s_tableHints.Add("ROWLOCK");
            s_tableHints.Add("SERIALIZABLE");
            s_tableHints.Add("TABLOCK");
            s_tableHints.Add("TABLOCKX");
            s_tableHints.Add("UPDLOCK");
            s_tableHints.Add("XLOCK");
            s_tableHints.Add("NOEXPAND");
            s_tableHints.Add("KEEPIDENTITY");
            s_tableHints.Add("KEEPDEFAULTS");
            s_tableHints.Add("IGNORE_CONSTRAINTS");
            s_tableHints.Add("IGNORE_TRIGGERS");
            s_tableHints.Add("NOWAIT");
            s_tableHints.Add("READCOMMITTEDLOCK");
            s_tableHints.Add("FORCESEEK");
            s_tableHints.Add("FORCESCAN");
            s_tableHints.Sort(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null object name or one with an empty Name counts as internal and returns true. A name
        /// without a schema is looked up in the function list, so "LEN" returns true but "dbo.LEN"
        /// returns false.
        /// </summary>
        internal static bool IsInternalFunction(ObjectName name)
        {
            if (name == null || string.IsNullOrEmpty(name.Name))
            {
                return true;
            }
            if (string.IsNullOrEmpty(name.SchemaName))
            {
                return IsInternalFunction(name.Name);
            }
            return false;
        }
        /// <summary>
        /// Builds the function name list on first call, then searches it ignoring case; the
        /// mixed-case entries such as HashBytes match "HASHBYTES" as well.
        /// </summary>
        internal static bool IsInternalFunction(string name)
        {
            lock (s_namesLock)
            {
                if (s_names == null)
                {
                    InitialInternalFunctions();
                }
            }
            return s_names != null && s_names.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Fills the function name list group by group; the groups have no effect on lookup because
        /// the whole list is sorted before use.
        /// </summary>
        private static void InitialInternalFunctions()
        {
            s_names = new List<string>();

            // DEFAULT is in this list as well as in the keyword list, so IsInternalFunction
            // returns true for it.
            s_names.Add("DEFAULT");

            s_names.Add("LTRIM");
            s_names.Add("RTRIM");
            s_names.Add("TRIM");
            s_names.Add("ASCII");
            s_names.Add("NCHAR");
            s_names.Add("SOUNDEX");
            s_names.Add("CHAR");
            s_names.Add("PATINDEX");
            s_names.Add("SPACE");
            s_names.Add("CHARINDEX");
            s_names.Add("REPLACE");
            s_names.Add("STR");
            s_names.Add("DIFFERENCE");
            s_names.Add("QUOTENAME");
            s_names.Add("STUFF");
            s_names.Add("LEFT");
            s_names.Add("REPLICATE");
            s_names.Add("SUBSTRING");
            s_names.Add("LEN");
            s_names.Add("REVERSE");
            s_names.Add("UNICODE");
            s_names.Add("LOWER");
            s_names.Add("RIGHT");
            s_names.Add("UPPER");
            s_names.Add("TRANSLATE");
            s_names.Add("STRING_AGG");
            s_names.Add("STRING_ESCAPE");
            s_names.Add("STRING_SPLIT");

            s_names.Add("OPENDATASOURCE");
            s_names.Add("OPENXML");
            s_names.Add("CONTAINSTABLE");
            s_names.Add("FREETEXTTABLE");
            s_names.Add("OPENQUERY");
            s_names.Add("OPENROWSET");

            s_names.Add("BINARY_CHECKSUM");
            s_names.Add("CHECKSUM");
            s_names.Add("CHECKSUM_AGG");
            s_names.Add("COUNT_BIG");
            s_names.Add("GROUPING ");
            s_names.Add("VARP");
            s_names.Add("STDEVP");
            s_names.Add("AVG");
            s_names.Add("MAX");
            s_names.Add("MIN");
            s_names.Add("COUNT");
            s_names.Add("STDEV");
            s_names.Add("VAR");
            s_names.Add("SUM");

            s_names.Add("CURSOR_STATUS");

            s_names.Add("DAY");
            s_names.Add("GETDATE");
            s_names.Add("GETUTCDATE");
            s_names.Add("MONTH");
            s_names.Add("YEAR");
            s_names.Add("DATEADD");
            s_names.Add("DATEDIFF");
            s_names.Add("DATENAME");
            s_names.Add("DATEPART");

            s_names.Add("ABS");
            s_names.Add("DEGREES");
            s_names.Add("RAND");
            s_names.Add("ACOS");
            s_names.Add("EXP");
            s_names.Add("ROUND");
            s_names.Add("ASIN");
            s_names.Add("FLOOR");
            s_names.Add("SIGN");
            s_names.Add("ATAN");
            s_names.Add("LOG");
            s_names.Add("SIN");
            s_names.Add("ATN2");
            s_names.Add("LOG10");
            s_names.Add("SQUARE");
            s_names.Add("CEILING");
            s_names.Add("PI");
            s_names.Add("SQRT");
            s_names.Add("COS");
            s_names.Add("POWER");
            s_names.Add("TAN");
            s_names.Add("COT");
            s_names.Add("RADIANS");

            s_names.Add("COL_LENGTH");
            s_names.Add("COL_NAME");
            s_names.Add("FULLTEXTCATALOGPROPERTY");
            s_names.Add("COLUMNPROPERTY");
            s_names.Add("FULLTEXTSERVICEPROPERTY");
            s_names.Add("DATABASEPROPERTY");
            s_names.Add("INDEX_COL");
            s_names.Add("DATABASEPROPERTYEX");
            s_names.Add("INDEXKEY_PROPERTY");
            s_names.Add("DB_ID");
            s_names.Add("INDEXPROPERTY");
            s_names.Add("DB_NAME");
            s_names.Add("OBJECT_ID");
            s_names.Add("FILE_ID");
            s_names.Add("OBJECT_NAME");
            s_names.Add("FILE_NAME");
            s_names.Add("OBJECTPROPERTY");
            s_names.Add("FILEGROUP_ID");
            s_names.Add("FILEGROUP_NAME");
            s_names.Add("SQL_VARIANT_PROPERTY");
            s_names.Add("FILEGROUPPROPERTY");
            s_names.Add("TYPEPROPERTY");
            s_names.Add("FILEPROPERTY");

            s_names.Add("IS_SRVROLEMEMBER");
            s_names.Add("SUSER_SID");
            s_names.Add("SUSER_SNAME");
            s_names.Add("USER_ID");
            s_names.Add("HAS_DBACCESS");
            s_names.Add("USER");
            s_names.Add("IS_MEMBER");
            s_names.Add("SUSER_ID");
            s_names.Add("SUSER_NAME");

            s_names.Add("APP_NAME");
            s_names.Add("CASE");
            s_names.Add("CAST");
            s_names.Add("CONVERT");
            s_names.Add("COALESCE");
            s_names.Add("COLLATIONPROPERTY");
            s_names.Add("CURRENT_TIMESTAMP");
            s_names.Add("CURRENT_USER");
            s_names.Add("DATALENGTH");
            s_names.Add("FORMATMESSAGE");
            s_names.Add("GETANSINULL");
            s_names.Add("HOST_ID");
            s_names.Add("HOST_NAME");
            s_names.Add("IDENT_CURRENT");
            s_names.Add("IDENT_INCR");
            s_names.Add("IDENT_SEED");
            s_names.Add("IDENTITY");
            s_names.Add("ISDATE");
            s_names.Add("ISNULL");
            s_names.Add("ISNUMERIC");
            s_names.Add("NEWID");
            s_names.Add("NULLIF");
            s_names.Add("PARSENAME");
            s_names.Add("PERMISSIONS");
            s_names.Add("ROWCOUNT_BIG");
            s_names.Add("SCOPE_IDENTITY");
            s_names.Add("SERVERPROPERTY");
            s_names.Add("SESSIONPROPERTY");
            s_names.Add("SESSION_USER");
            s_names.Add("STATS_DATE");
            s_names.Add("SYSTEM_USER");
            s_names.Add("USER_NAME");
            s_names.Add("USER");
            s_names.Add("SETUSER");

            s_names.Add("PATINDEX");
            s_names.Add("TEXTPTR");
            s_names.Add("TEXTVALID");

            s_names.Add("PWDENCRYPT");
            s_names.Add("PWDCOMPARE");
            s_names.Add("ENCRYPT");
            s_names.Add("DECRYPT");
            s_names.Add("GROUPING");

            // Data type names are included too, so an unqualified name such as varchar or decimal
            // also makes IsInternalFunction return true.
            s_names.Add("char");
            s_names.Add("binary");
            s_names.Add("nchar");
            s_names.Add("nvarchar");
            s_names.Add("varbinary");
            s_names.Add("varchar");
            s_names.Add("decimal");
            s_names.Add("dec");
            s_names.Add("numeric");

            s_names.Add("TRIGGER_NESTLEVEL");
            s_names.Add("EVENTDATA");
            s_names.Add("FILE_IDEX");
            s_names.Add("OBJECTPROPERTYEX");
            s_names.Add("TYPE_ID");
            s_names.Add("TYPE_NAME");
            s_names.Add("Has_perms_by_name");
            s_names.Add("SCHEMA_ID");
            s_names.Add("SCHEMA_NAME");
            s_names.Add("DATABASE_PRINCIPAL_ID");
            s_names.Add("COLUMNS_UPDATED");
            s_names.Add("ERROR_LINE");
            s_names.Add("ERROR_MESSAGE");
            s_names.Add("ERROR_NUMBER");
            s_names.Add("ERROR_PROCEDURE");
            s_names.Add("ERROR_SEVERITY");
            s_names.Add("ERROR_STATE");
            s_names.Add("UPDATE");
            s_names.Add("XACT_STATE");
            s_names.Add("ROW_NUMBER");
            s_names.Add("DENSE_RANK");
            s_names.Add("Rank");
            s_names.Add("NTILE");

            s_names.Add("EncryptByKey");
            s_names.Add("DecryptByKey");
            s_names.Add("EncryptByPassPhrase");
            s_names.Add("DecryptByPassPhrase");
            s_names.Add("Key_ID");
            s_names.Add("Key_GUID");
            s_names.Add("EncryptByAsymKey");
            s_names.Add("DecryptByAsymKey");
            s_names.Add("EncryptByCert");
            s_names.Add("DecryptByCert");
            s_names.Add("Cert_ID");
            s_names.Add("AsymKey_ID");
            s_names.Add("CertProperty");
            s_names.Add("SignByAsymKey");
            s_names.Add("VerifySignedByAsymKey");
            s_names.Add("SignByCert");
            s_names.Add("VerifySignedByCert");
            s_names.Add("DecryptByKeyAutoCert");

            s_names.Add("ASSEMBLYPROPERTY");
            s_names.Add("PUBLISHINGSERVERNAME");
            s_names.Add("ORIGINAL_LOGIN");
            s_names.Add("APPLOCK_MODE");
            s_names.Add("APPLOCK_TEST");
            s_names.Add("CONNECTIONPROPERTY");
            s_names.Add("CONTEXT_INFO");
            s_names.Add("CURRENT_REQUEST_ID");
            s_names.Add("DecryptByKeyAutoAsymKey");
            s_names.Add("GET_FILESTREAM_TRANSACTION_CONTEXT");
            s_names.Add("GET_TRANSMISSION_STATUS");
            s_names.Add("GROUPING_ID");
            s_names.Add("HashBytes");
            s_names.Add("KILL");
            s_names.Add("LOGINPROPERTY");
            s_names.Add("MIN_ACTIVE_ROWVERSION");
            s_names.Add("NEWSEQUENTIALID");
            s_names.Add("OBJECT_DEFINITION");
            s_names.Add("OBJECT_SCHEMA_NAME");
            s_names.Add("ORIGINAL_DB_NAME");
            s_names.Add("PathName");
            s_names.Add("Predicate");
            s_names.Add("PRINT");
            s_names.Add("RAISERROR");
            s_names.Add("READTEXT");
            s_names.Add("RECEIVE");
            s_names.Add("RECONFIGURE");
            s_names.Add("SWITCHOFFSET");
            s_names.Add("SYSDATETIME");
            s_names.Add("SYSDATETIMEOFFSET");
            s_names.Add("SYSUTCDATETIME");
            s_names.Add("TERTIARY_WEIGHTS");
            s_names.Add("TODATETIMEOFFSET");
            s_names.Add("UPDATETEXT");
            s_names.Add("WITH XMLNAMESPACES");
            s_names.Add("WRITETEXT");
            s_names.Add("xml_schema_namespace");

            s_names.Add("PARSE");
            s_names.Add("TRY_CONVERT");
            s_names.Add("TRY_PARSE");
            s_names.Add("DATEFROMPARTS");
            s_names.Add("DATETIME2FROMPARTS");
            s_names.Add("DATETIMEFROMPARTS");
            s_names.Add("DATETIMEOFFSETFROMPARTS");
            s_names.Add("SMALLDATETIMEFROMPARTS");
            s_names.Add("TIMEFROMPARTS");
            s_names.Add("EOMONTH");
            s_names.Add("CHOOSE");
            s_names.Add("IIF");
            s_names.Add("CERTENCODED");
            s_names.Add("CERTPRIVATEKEY");
            s_names.Add("CERTENCODED");
            s_names.Add("CERTPRIVATEKEY");
            s_names.Add("CRYPT_GEN_RANDOM");
            s_names.Add("CONCAT");
            s_names.Add("FORMAT");
            s_names.Add("CUME_DIST");
            s_names.Add("FIRST_VALUE");
            s_names.Add("LAG");
            s_names.Add("LAST_VALUE");
            s_names.Add("LEAD");
            s_names.Add("PERCENTILE_CONT");
            s_names.Add("PERCENTILE_DISC");
            s_names.Add("PERCENT_RANK");

            s_names.Add("OPENJSON");
            s_names.Add("ISJSON");
            s_names.Add("JSON_VALUE");
            s_names.Add("JSON_QUERY");
            s_names.Add("JSON_MODIFY");
            s_names.Add("CURRENT_TRANSACTION_ID");
            s_names.Add("DECOMPRESS");
            s_names.Add("COMPRESS");
            s_names.Add("SESSION_CONTEXT");
            s_names.Add("IS_ROLEMEMBER");
            s_names.Add("CHOOSE");
            s_names.Add("DATEDIFF_BIG");
            s_names.Add("TRY_CAST");
            s_names.Add("CONCAT_WS");

            // The final sort must come after every Add, because IsInternalFunction relies on
            // BinarySearch over this list.
            s_names.Sort(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the aggregate list and sorts it with the comparer that IsSystemAggregate searches
        /// with.
        /// </summary>
        private static void InitialAggregate()
        {
            s_aggregate = new List<string> {"AVG", "CHECKSUM_AGG", "COUNT", "COUNT_BIG", "GROUPING", "MAX", "MIN", "SUM", "STDEV", "STDEVP", "VAR", "VARP"};
            s_aggregate.Sort(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Check system aggregate name
        /// </summary>
        /// <param name="name">Scalar value name</param>
        /// <returns>Return true if encounter function in our list otherwise false</returns>
        internal static bool IsSystemAggregate(string name)
        {
            // Uses the same build-once-under-lock pattern as the other lookups.
            lock (s_aggregateLock)
            {
                if (s_aggregate == null)
                {
                    InitialAggregate();
                }
            }
            return s_aggregate != null && s_aggregate.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Builds the list of INSERTED, DELETED and UPDATED and sorts it for binary search.
        /// </summary>
        private static void InitialDsAbbreviation()
        {
            s_dsAbbreviation = new List<string> { "INSERTED", "DELETED", "UPDATED" };
            s_dsAbbreviation.Sort(StringComparer.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Returns true for those three names, ignoring case, so "inserted" also matches; any other
        /// name returns false.
        /// </summary>
        internal static bool IsDsAbbreviation(string name)
        {
            lock (s_dsAbbreviationLock)
            {
                if (s_dsAbbreviation == null)
                {
                    InitialDsAbbreviation();
                }
            }
            return s_dsAbbreviation != null && s_dsAbbreviation.BinarySearch(name, StringComparer.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Picks a display name for the data source: its first alias if it has one, otherwise its
        /// Name, otherwise the Name of its ObjRef, and null when none of these exist. For a source
        /// "Orders AS o" the alias o wins.
        /// </summary>
        internal static string GetDataSourceName(DataSource ds)
        {
            if (ds.Aliases.Count > 0)
            {
                return ds.Aliases[0];
            }
            if (!string.IsNullOrEmpty(ds.Name))
            {
                return ds.Name;
            }
            return ds.ObjRef != null ? ds.ObjRef.Name : null;
        }
        /// <summary>
        /// Returns each entry of checkingColumns that equals some entry of columns under
        /// metadataHelper.EqualsString, in checkingColumns order. The break stops the inner scan at
        /// the first match, so each checking entry is added at most once; duplicates in
        /// checkingColumns appear once per occurrence.
        /// </summary>
        internal static List<string> GetCrossedColumns(List<string> columns, List<string> checkingColumns, MetadataHelper metadataHelper)
        {
            var result = new List<string>();
            foreach(string checkingColumn in checkingColumns)
            {
                foreach (string column in columns)
                {
                    if (metadataHelper.EqualsString(column, checkingColumn))
                    {
                        result.Add(checkingColumn);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Every element of the collection must be an IColumn, or Cast throws InvalidCastException
        /// when the list is built.
        /// </summary>
        internal static List<string> GetColumnNames(ICollection columns)
        {
            return columns.Cast<IColumn>().Select(column => column.Name).ToList();
        }
        /// <summary>
        /// Looks through the foreign keys of the reference's FK table for one that
        /// IsCloneOfReference accepts and returns the first match. It returns null when FKTable is
        /// not a SqlTable or no key matches.
        /// </summary>
        internal static SqlForeignKey FindForeignByReference(SqlReference reference, MetadataHelper metadataHelper)
        {
            var table = reference.FKTable as SqlTable;
            if (table == null) return null;
            foreach (SqlForeignKey foreignKey in table.ForeignKeys)
            {
                if (IsCloneOfReference(foreignKey, reference, metadataHelper))
                {
                    return foreignKey;
                }
            }
            return null;
        }
        /// <summary>
        /// Treats the foreign key as matching the reference when both tables match and both column
        /// lists have the same size and the same names. The table comparisons use the != operator
        /// on the table objects.
        /// </summary>
        internal static bool IsCloneOfReference(SqlForeignKey foreignKey, SqlReference reference, MetadataHelper metadataHelper)
        {
            // Table checks and count checks come first, so the column names are read only when a
            // match is still possible.
            if (reference.FKTable != foreignKey.FKTable ||
                reference.RefTable != foreignKey.RefTable)
            {
                return false;
            }
            if (reference.RefColumns.Count != foreignKey.RefColumns.Count)
            {
                return false;
            }
            if (reference.FKColumns.Count != foreignKey.FKColumns.Count)
            {
                return false;
            }
            List<string> refColumns = GetColumnNames(reference.RefColumns);
            List<string> foreignKeyRefs = GetColumnNames(foreignKey.RefColumns);
            // With equal counts, every referenced column must find a partner. For example,
            // reference RefColumns [Id] against key RefColumns [ID] gives one crossed column when
            // EqualsString ignores case, which equals the count of 1.
            if (GetCrossedColumns(refColumns, foreignKeyRefs, metadataHelper).Count != refColumns.Count)
            {
                return false;
            }
            // The same test is then repeated for the FK-side columns, reusing the two local lists.
            refColumns = GetColumnNames(reference.FKColumns);
            foreignKeyRefs = GetColumnNames(foreignKey.FKColumns);
            if (GetCrossedColumns(refColumns, foreignKeyRefs, metadataHelper).Count != refColumns.Count)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Merges the data sources visible to the current statement: global sources come first,
        /// then the local body sources. Both contexts are used as lock objects here, matching
        /// AddDataSource.
        /// </summary>
        internal static List<DataSource> GetAdditionalDataSources(GlobalRefactorContext globalContext, RefactorContext localContext)
        {
            var result = new List<DataSource>();
            lock (globalContext)
            {
                // A positive statement number limits the result to sources registered by earlier
                // statements. With StatementNumber 3, sources from statements 1 and 2 are kept and
                // those from 3 or later are dropped; zero or less takes them all.
                if (localContext.StatementNumber > 0)
                {
                    foreach (DataSource ds in globalContext.AdditionalDataSources)
                    {
                        if (ds.StatementNumber < localContext.StatementNumber)
                        {
                            result.Add(ds);
                        }
                    }
                }
                else
                {
                    result.AddRange(globalContext.AdditionalDataSources);
                }
            }
            // The local lock is taken only after the global one has been released, so the two are
            // never held at the same time here.
            lock (localContext)
            {
                result.AddRange(localContext.BodyDataSources);
            }
            return result;
        }

        /// <summary>
        /// Inside an object body the source goes only to the local context's body list; otherwise
        /// it is registered globally with the current statement number, which
        /// GetAdditionalDataSources later filters on.
        /// </summary>
        internal static void AddDataSource(DataSource ds, GlobalRefactorContext globalContext, RefactorContext localContext)
        {
            if (localContext.InObjectBody)
            {
                lock (localContext)
                {
                    localContext.BodyDataSources.Add(ds);
                }
            }
            else
            {
                lock (globalContext)
                {
                    globalContext.AddDataSource(ds, localContext.StatementNumber);
                }
            }
        }

        /// <summary>
        /// Accepts a name only if any server part it has equals the scripting description's server
        /// name, and any database part it has equals the scripting description's Name, both
        /// compared with EqualsString. A name with neither part always passes.
        /// </summary>
        internal static bool IsValidProcessObject(ObjectName name, MetadataHelper metadataHelper)
        {
            if (!string.IsNullOrEmpty(name.ServerName) &&
                !metadataHelper.EqualsString(name.ServerName, metadataHelper.Scripting.Description.ServerName))
            {
                return false;
            }
            return string.IsNullOrEmpty(name.DatabaseName) ||
                   metadataHelper.EqualsString(name.DatabaseName, metadataHelper.Scripting.Description.Name);
        }

        /// <summary>
        /// Uses SqlTypes.None and no default schema for the full overload.
        /// </summary>
        internal static void InitializeObjectName(ObjectName name, MetadataHelper metadataHelper)
        {
            InitializeObjectName(name, metadataHelper, SqlTypes.None, null);
        }
        /// <summary>
        /// Returns without change for an unqualified INSERTED, DELETED or UPDATED, so those names
        /// never receive a database or schema. Any other name goes through InitializeObjectName.
        /// </summary>
        internal static void InitializeObjectNameWithCheck(ObjectName name, MetadataHelper metadataHelper, SqlTypes objectType, string defaultSchemaName)
        {
            if (string.IsNullOrEmpty(name.SchemaName) &&
                string.IsNullOrEmpty(name.DatabaseName) &&
                string.IsNullOrEmpty(name.ServerName)
                && IsDsAbbreviation(name.Name))
            {
                return;
            }
            InitializeObjectName(name, metadataHelper, objectType, defaultSchemaName);
        }
        /// <summary>
        /// Fills in the missing database and schema of the name in place. An unqualified aggregate
        /// such as "SUM" is left as it is. A missing database becomes
        /// metadataHelper.Description.Name, and a name that already has a schema keeps it.
        /// </summary>
        internal static void InitializeObjectName(ObjectName name, MetadataHelper metadataHelper, SqlTypes objectType, string defaultSchemaName)
        {
            // The aggregate check runs before the database is filled in, so such names stay fully
            // unqualified.
            if (string.IsNullOrEmpty(name.SchemaName) &&
                  string.IsNullOrEmpty(name.DatabaseName) &&
                  string.IsNullOrEmpty(name.ServerName) &&
                  IsSystemAggregate(name.Name))
            {
                return;
            }
            if (string.IsNullOrEmpty(name.DatabaseName))
            {
                name.DatabaseName = metadataHelper.Description.Name;
            }
            // A schema-qualified name keeps its schema, though it may still have had its database
            // filled in above.
            if (!string.IsNullOrEmpty(name.SchemaName))
            {
                return;
            }
            // Asks the metadata helper to resolve the schema for this object type; when it finds
            // nothing the schema falls back to "dbo". For example, "Orders" with no match becomes
            // <current database>.dbo.Orders.
            ObjectName qualifyName = metadataHelper.QualifyName(name, objectType, defaultSchemaName);
            name.SchemaName = qualifyName == null ? "dbo" : qualifyName.SchemaName;
        }
		/// <summary>
		///     Clone the passed in Scripting to produce a new Scripting with its own set of Provider etc
		/// </summary>
		/// <param name="metadata">The metadata helper containing the Scripting</param>
		/// <returns>A cloned scripting</returns>
		public static SelsaRen.Common.Scripting.Scripting CloneScripting(MetadataHelper metadata)
		{
			// The snapshot goes through a temporary file on disk; the file is deleted only after
			// the new Scripting has loaded it.
			string tempFileName = Path.GetTempFileName();
			Stream stream = new FileStream(tempFileName, FileMode.OpenOrCreate);
			// Writing the snapshot leaves the stream positioned at its end.
			metadata.Scripting.CreateSnapshot2(stream);
			
			// Rewinding to the start is required so that LoadSnapshot reads the snapshot that was
			// just written.
			stream.Seek(0, SeekOrigin.Begin);
			var newScripting = new SelsaRen.Common.Scripting.Scripting();
			// Format options and both UseDecry flags are set on the new instance before the
			// snapshot is loaded.
			newScripting.FormatProvider.Options = metadata.Scripting.FormatProvider.Options;
			newScripting.UseDecry = metadata.Scripting.UseDecry;
			newScripting.UseDecry2005 = metadata.Scripting.UseDecry2005;
			newScripting.FormatProvider.Options.ScriptCompatibility = metadata.Scripting.FormatProvider.Options.ScriptCompatibility;
			// A failed load throws RefactoringException with the message "Can not clone
			// scripting.".
			if (!newScripting.LoadSnapshot(stream))
			{
				throw new RefactoringException("Can not clone scripting.");
			}
			
			// The stream is closed before File.Delete, since the file is still open through it
			// until then.
			stream.Close();
			File.Delete(tempFileName);

			return newScripting;
		}

        /// <summary>
        /// Returns true for SQL 2000 or 7.0 when UseDecry is set, or for SQL 2005 or 2008 when
        /// UseDecry2005 is set. Any other server version returns false whatever the flags.
        /// </summary>
        internal static bool WasDecryptObjects(SelsaRen.Common.Scripting.Scripting scripting)
        {
            if (((scripting.IsSQL2K || scripting.IsSQL70) && scripting.UseDecry) ||
                ((scripting.IsSQL2005 || scripting.IsSQL2008) && scripting.UseDecry2005))
            {
                return true;
            }
            return false;
        }
    }
}
