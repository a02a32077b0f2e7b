/*
 * Classifies one SQL Server statement text into an OperationType and fills a SqlParsedObject with
 * the database, schema and object it targets, plus, for some statements, the tables it touches.
 * GetParsedObject is the entry point. It cuts overlong text and runs the shared TGSqlParser field.
 * It then either passes the first parsed statement to CollectMetadata or falls back to prefix
 * matching in HandleSpecialCases. CollectMetadata turns the parser's statement type into an
 * OperationType through MappedCategories via GetOperation, splits table prefixes with
 * GetObjectParentNames, and gathers table names for DML and SELECT statements with the recursive
 * CollectAccessList. Every call reuses the same parser field, and its SqlText is overwritten
 * before each Parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.Shared;
using SelsaRen.Common.Logging;
using gudusoft.gsqlparser;

namespace SelsaRen.Audit.Processor.Distributed.Parser
{
    /// <summary>
    /// Analyses Sql audit record and extracts relevant data
    /// It uses GSQL parser
    /// </summary>
    internal sealed class SqlParserHelper
    {
        /// <summary>
        /// Maximum query length required to parse. There is no need to process longer queries
        /// </summary>
        private const int MAXIMUM_QUERY_LENGTH = 20480;

        /// <summary>
        /// Parser
        /// </summary>
        private readonly TGSqlParser m_parser = new TGSqlParser(TDbVendor.DbVMssql);

        /// <summary>
        /// Constructor
        /// </summary>
        public SqlParserHelper()
        {

        }

        /// <summary>
        /// Parses input SQL statement and extract metadata from it
        /// </summary>
        /// <param name="sql">SQL statement</param>
        /// <returns>Returns instance of SqlParsedObject class</returns>
        internal SqlParsedObject GetParsedObject(string sql)
        {
            // Exceptions from parsing, casting or metadata collection are caught below, so the
            // caller gets a result object instead of an exception.
            try
            {
                // Starts as None, which is what null or empty input returns; this differs from
                // Undefined, which marks an unmatched special case or a caught exception.
                SqlParsedObject result = new SqlParsedObject(OperationType.None);
                if (string.IsNullOrEmpty(sql))
                {
                    // Null or empty text never reaches the parser.
                    return result;
                }
                // Records whether the text was truncated, because truncated text takes a different
                // decision path below.
                bool longQuery = false;
                // For example, a 30000-character statement is cut to its first 20480 characters
                // and flagged as long, while a statement of exactly 20480 characters is parsed
                // whole.
                if (sql.Length > MAXIMUM_QUERY_LENGTH)
                {
                    sql = sql.Substring(0, MAXIMUM_QUERY_LENGTH);
                    longQuery = true;
                }
                // The parser is one field reused across calls, so its text is replaced before
                // every Parse, and the statement list read afterwards belongs to this call.
                m_parser.SqlText.Text = sql;
                // A return value of 0 counts as a successful parse; only the complete-text branch
                // checks it.
                int ret = m_parser.Parse();
                if (!longQuery)
                {
                    // If the parser yields several statements, only index 0 feeds the metadata, so
                    // later statements in the same text contribute nothing.
                    if (ret == 0 && m_parser.SqlStatements.Count() > 0)
                    {
                        CollectMetadata(m_parser.SqlStatements[0], result);
                    }
                    else
                    {
                        // A failed parse or an empty statement list falls back to prefix matching,
                        // which yields Undefined when no marker matches; database, schema and
                        // object then stay unset.
                        result.Operation = HandleSpecialCases(sql);
                    }
                }
                else
                {
                    // For truncated text the prefix checks run first, since they only need the
                    // start of the string, and any match wins without looking at the parser
                    // output.
                    OperationType op = HandleSpecialCases(sql);
                    result.Operation = op;
                    // The parse return code is not checked here: if the truncated text still
                    // produced a statement, the first one is used, and CollectMetadata then
                    // replaces Undefined with the mapped operation; otherwise the result stays
                    // Undefined.
                    if (op == OperationType.Undefined && m_parser.SqlStatements.Count() > 0)
                    {
                        CollectMetadata(m_parser.SqlStatements[0], result);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // The exception is logged and an Undefined result is returned, so by operation
                // alone a failure looks the same as an unrecognised statement.
                Logger.Exception(ex);
                return new SqlParsedObject(OperationType.Undefined);
            }
        }

        /// <summary>
        /// Tries to find out name of database and schema fro table prefix. Parser usually returns name as 'Prefix' where its value can be:
        /// database.schema OR schema. So there is some additional logic but it still could be wrong because it could be database.table name
        /// </summary>
        /// <param name="tablePrefix">Table prefix</param>
        private static Tuple<string, string> GetObjectParentNames(string tablePrefix)
        {
            // Splits on every dot and keeps only the first two parts: "Sales.dbo" gives ("Sales",
            // "dbo"), "a.b.c" gives ("a", "b"), and "dbo" gives (null, "dbo").
            string[] parents = tablePrefix.Split('.');
            // The split is purely textual and works on the raw prefix; CollectAccessList unquotes
            // the parts afterwards, while CollectMetadata stores them exactly as split.
            if (parents.Length > 1)
            {
                // database.schema 
                return new Tuple<string, string>(parents[0], parents[1]);
            }
            // schema 
            return new Tuple<string, string>(null, tablePrefix);
        }

        /// <summary>
        /// Gets operation type from TSqlStatementType
        /// </summary>
        /// <param name="operation">Operation type</param>
        private static OperationType GetOperation(gudusoft.gsqlparser.TSqlStatementType operation)
        {
            OperationType result;
            // Statement types missing from MappedCategories fall back to None, the same value many
            // entries map to explicitly, so CollectMetadata treats both alike and fills no names.
            if (!MappedCategories.TryGetValue(operation, out result))
                result = SelsaRen.Audit.Shared.OperationType.None;
            return result;
        }

        /// <summary>
        /// Finds and adds all table access objects to the query
        /// </summary>
        /// <param name="sqlstmt">SQL statement</param>
        /// <param name="parsingObject">Parsing object</param>
        /// <returns>True if there are entries with subselect</returns>
        private bool CollectAccessList(TCustomSqlStatement sqlstmt, SqlParsedObject parsingObject)
        {
            // Set when an UPDATE with a FROM clause lists an unaliased table; the flag is ORed up
            // through the recursive calls, so a nested occurrence reaches the top-level caller.
            bool readAccessRequested = false;
            foreach (TLzTable table in sqlstmt.Tables)
            {
                // Only plain tables or views and rowset sources are recorded; tables of other
                // types add nothing to the list, but the child statements below are still walked
                // in that iteration.
                if (table.TableType == TLzTableType.TableOrView || table.TableType == TLzTableType.RowSet)
                {
                    bool updateReadAccess = false;
                    // The check applies to whichever statement is being walked, so it also covers
                    // UPDATE statements reached through recursion.
                    TUpdateSqlStatement update = sqlstmt as TUpdateSqlStatement;
                    // Example: for an UPDATE with non-blank FROM text whose tables are t without
                    // an alias and u with alias x, t is skipped and sets the flag, and u is added
                    // to the list.
                    if (update != null && !string.IsNullOrWhiteSpace(update.FromClauseText) && table.AliasClause == null)
                    {
                        updateReadAccess = true;
                        readAccessRequested = true;
                    }
                    if (!updateReadAccess)
                    {
                        // The name is built from the prefix split and the table name; each part
                        // goes through SqlHelper.UnquoteSqlName, including a null database name
                        // when the prefix has no dot.
                        SqlObjectName objectName = new SqlObjectName();
                        var parentNames = GetObjectParentNames(table.TablePrefix);
                        objectName.DatabaseName = SqlHelper.UnquoteSqlName(parentNames.Item1);
                        objectName.Schema = SqlHelper.UnquoteSqlName(parentNames.Item2);
                        objectName.Name = SqlHelper.UnquoteSqlName(table.TableName);
                        // Duplicates are skipped through List.Contains, so whether two names count
                        // as equal depends on SqlObjectName's equality.
                        if (!parsingObject.AccessList.Contains(objectName))
                        {
                            parsingObject.AccessList.Add(objectName);
                        }
                    }
                }
                // Nested statements are walked with the same parsingObject, so their tables
                // accumulate into one list.
                for (int i = 0; i < sqlstmt.ChildNodes.Count(); i++)
                {
                    TCustomSqlStatement inner = sqlstmt.ChildNodes[i] as TCustomSqlStatement;
                    if (inner != null)
                    {
                        // The |= keeps the flag set once any level reports an unaliased UPDATE
                        // table.
                        readAccessRequested |= CollectAccessList(inner, parsingObject);
                    }
                }
            }
            // The return value reports only the UPDATE-with-FROM case; the tables themselves come
            // back through parsingObject.AccessList.
            return readAccessRequested;
        }

        /// <summary>
        /// Collect metadata for the query
        /// </summary>
        /// <param name="sqlstmt">SQL statement</param>
        /// <param name="parsingObject">Parsing object</param>
        private void CollectMetadata(TCustomSqlStatement sqlstmt, SqlParsedObject parsingObject)
        {
            // Overwrites whatever operation GetParsedObject set earlier, including the Undefined
            // left by the long-query prefix check.
            parsingObject.Operation = GetOperation(sqlstmt.SqlStatementType);
            if (parsingObject.Operation == OperationType.DropTable)
            {
                // DROP reads the prefix from the drop-specific node, so this cast expects a
                // TMssqlDropTable; the names are stored without unquoting and no ObjectName is
                // set.
                var parentNames = GetObjectParentNames(((TMssqlDropTable)sqlstmt).ndTable.Prefix);
                parsingObject.DatabaseName = parentNames.Item1;
                parsingObject.SchemaName = parentNames.Item2;
            }
            else if (parsingObject.Operation == OperationType.CreateTable)
            {
                // CREATE TABLE records only the database and schema from the table prefix;
                // ObjectName stays unset.
                var parentNames = GetObjectParentNames(sqlstmt.Table.TablePrefix);
                parsingObject.DatabaseName = parentNames.Item1;
                parsingObject.SchemaName = parentNames.Item2;
            }
            else if (parsingObject.Operation == OperationType.AlterTable)
            {
                // ALTER TABLE uses the same prefix handling as CREATE TABLE and also leaves
                // ObjectName unset.
                var parentNames = GetObjectParentNames(sqlstmt.Table.TablePrefix);
                parsingObject.DatabaseName = parentNames.Item1;
                parsingObject.SchemaName = parentNames.Item2;
            }
            else if (parsingObject.Operation == OperationType.Insert || parsingObject.Operation == OperationType.Update || parsingObject.Operation == OperationType.Delete)
            {
                // Without a prefix only the object name is stored, and database and schema stay
                // unset.
                if (string.IsNullOrWhiteSpace(sqlstmt.Table.TablePrefix))
                {
                    parsingObject.ObjectName = sqlstmt.Table.Name;
                }
                else
                {
                    // With a prefix, for example "Sales.dbo" on table Orders, the result is object
                    // Orders in database Sales, schema dbo; this path does not unquote names.
                    var parentNames = GetObjectParentNames(sqlstmt.Table.TablePrefix);
                    parsingObject.ObjectName = sqlstmt.Table.Name;
                    parsingObject.DatabaseName = parentNames.Item1;
                    parsingObject.SchemaName = parentNames.Item2;
                }
                // CollectAccessList is the left operand, so it always runs. When it reports an
                // UPDATE with a FROM clause, the first collected table replaces the object and
                // schema, while DatabaseName keeps the value taken from the target's prefix.
                if (CollectAccessList(sqlstmt, parsingObject) && parsingObject.AccessList.Count > 0)
                {
                    parsingObject.ObjectName = parsingObject.AccessList[0].Name;
                    parsingObject.SchemaName = parsingObject.AccessList[0].Schema;
                }
                // A single collected table is dropped, so AccessList stays non-empty only when two
                // or more distinct tables were found; the ObjectName chosen above is kept.
                if (parsingObject.AccessList.Count == 1)
                {
                    parsingObject.AccessList.Clear();
                }
            }
            else if (parsingObject.Operation == OperationType.Select)
            {
                // SELECT ignores the returned flag; the first table collected, in the parser's
                // table order, supplies the query's database, schema and object.
                CollectAccessList(sqlstmt, parsingObject);
                SqlObjectName targetTable = parsingObject.AccessList.FirstOrDefault();
                // When no plain table or rowset source was collected, FirstOrDefault yields null
                // and the statement keeps only its operation.
                if (targetTable != null)
                {
                    parsingObject.DatabaseName = targetTable.DatabaseName;
                    parsingObject.SchemaName = targetTable.Schema;
                    parsingObject.ObjectName = targetTable.Name;
                }
            }
        }

        /// <summary>
        /// Handles some statements which are not recognized by Gudu parser or are returning wrong values (ie. 'Unknown') such as backup, restore, create and drop certificate, create and drop key, insert bulk, open master key etc.
        /// </summary>
        /// <param name="sql">SQL query</param>
        private OperationType HandleSpecialCases(string sql)
        {
            // The checks are ordered StartsWith tests, case-insensitive under the current culture;
            // leading whitespace or any text before the marker prevents a match. The master key,
            // credential and login markers begin with "-- ", a SQL line comment, so they match
            // text whose first line is such a comment.
            if (sql.StartsWith("-- CREATE MASTER KEY", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.CreateMasterKey;
            }
            else if (sql.StartsWith("-- OPEN MASTER KEY", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.OpenMasterKey;
            }
            else if (sql.StartsWith("-- CREATE CREDENTIAL", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.CreateCredential;
            }
            else if (sql.StartsWith("-- CREATE LOGIN", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.CreateLogin;
            }
            else if (sql.StartsWith("-- BACKUP MASTER KEY", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.BackupMasterKey;
            }
            else if (sql.StartsWith("-- DROP MASTER KEY", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.DropMasterKey;
            }
            else if (sql.StartsWith("INSERT BULK", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.InsertBulk;
            }
            else if (sql.StartsWith("CREATE STATISTICS", StringComparison.CurrentCultureIgnoreCase))
            {
                return OperationType.CreateStatistics;
            }
            // Undefined means no marker matched; for truncated text, GetParsedObject uses it to
            // decide whether to fall back to the parser output.
            return OperationType.Undefined;
        }

        /// <summary>
        /// Mapping between <seealso cref="gudusoft.gsqlparser.TSqlStatementType"/> and <seealso cref="SelsaRen.Audit.Shared.OperationType"/>
        /// </summary>
        public static SortedDictionary<gudusoft.gsqlparser.TSqlStatementType, SelsaRen.Audit.Shared.OperationType> MappedCategories = new SortedDictionary<gudusoft.gsqlparser.TSqlStatementType, SelsaRen.Audit.Shared.OperationType>
        {
            { (TSqlStatementType)8, OperationType.None },
            { (TSqlStatementType)46, OperationType.None },
            { (TSqlStatementType)47, OperationType.None },
            { (TSqlStatementType)49, OperationType.None },
            { (TSqlStatementType)37, OperationType.None },
            { (TSqlStatementType)48, OperationType.None },
            { (TSqlStatementType)227, OperationType.None },
            { (TSqlStatementType)228, OperationType.None },
            { (TSqlStatementType)223, OperationType.None },
            { (TSqlStatementType)224, OperationType.None },
            { (TSqlStatementType)219, OperationType.None },
            { (TSqlStatementType)212, OperationType.None },
            { (TSqlStatementType)213, OperationType.None },
            { (TSqlStatementType)214, OperationType.None },
            { (TSqlStatementType)215, OperationType.None },
            { (TSqlStatementType)203, OperationType.None },
            { (TSqlStatementType)204, OperationType.None },
            { (TSqlStatementType)206, OperationType.None },
            { (TSqlStatementType)207, OperationType.None },
            { (TSqlStatementType)209, OperationType.None },
            { (TSqlStatementType)208, OperationType.None },
            { (TSqlStatementType)177, OperationType.None },
            { (TSqlStatementType)178, OperationType.None },
            { (TSqlStatementType)179, OperationType.None },
            { (TSqlStatementType)180, OperationType.None },
            { (TSqlStatementType)181, OperationType.None },
            { (TSqlStatementType)182, OperationType.None },
            { (TSqlStatementType)183, OperationType.None },
            { (TSqlStatementType)186, OperationType.None },
            { (TSqlStatementType)188, OperationType.None },
            { (TSqlStatementType)189, OperationType.None },
            { (TSqlStatementType)200, OperationType.None },
            { (TSqlStatementType)91, OperationType.None },
            { (TSqlStatementType)92, OperationType.None },
            { (TSqlStatementType)95, OperationType.None },
            { (TSqlStatementType)97, OperationType.None },
            { (TSqlStatementType)100, OperationType.None },
            { (TSqlStatementType)131, OperationType.None },
            { (TSqlStatementType)132, OperationType.None },
            { (TSqlStatementType)175, OperationType.None },
            { (TSqlStatementType)36, OperationType.None },
            { (TSqlStatementType)25, OperationType.None },
            { (TSqlStatementType)220, OperationType.None },
            { (TSqlStatementType)221, OperationType.None },
            { (TSqlStatementType)201, OperationType.None },
            { (TSqlStatementType)93, OperationType.None },
            { (TSqlStatementType)94, OperationType.None },
            { (TSqlStatementType)32, OperationType.None },
            { (TSqlStatementType)33, OperationType.None },
            { (TSqlStatementType)34, OperationType.None },
            { (TSqlStatementType)35, OperationType.None },
            { (TSqlStatementType)51, (OperationType)58 },
            { (TSqlStatementType)52, OperationType.BackupMasterKey },
            { (TSqlStatementType)86, OperationType.BackupMasterKey },
            { (TSqlStatementType)87, OperationType.BackupMasterKey },
            { (TSqlStatementType)88, OperationType.BackupMasterKey },
            { (TSqlStatementType)89, OperationType.BackupMasterKey },
            { (TSqlStatementType)90, OperationType.BackupMasterKey },
            { (TSqlStatementType)190, (OperationType)58 },
            { (TSqlStatementType)191, (OperationType)58 },
            { (TSqlStatementType)192, (OperationType)58 },
            { (TSqlStatementType)193, (OperationType)58 },
            { (TSqlStatementType)194, (OperationType)58 },
            { (TSqlStatementType)195, (OperationType)58 },
            { (TSqlStatementType)196, (OperationType)58 },
            { (TSqlStatementType)197, (OperationType)58 },
            { (TSqlStatementType)198, (OperationType)58 },
            { (TSqlStatementType)2, OperationType.Select },
            { (TSqlStatementType)202, OperationType.Select },
            { (TSqlStatementType)1, (OperationType)59 },
            { (TSqlStatementType)222, (OperationType)59 },
            { (TSqlStatementType)225, (OperationType)59 },
            { (TSqlStatementType)187, (OperationType)59 },
            { (TSqlStatementType)217, (OperationType)17 },
            { (TSqlStatementType)218, (OperationType)17 },
            { (TSqlStatementType)176, (OperationType)17 },
            { (TSqlStatementType)3, OperationType.Delete },
            { (TSqlStatementType)4, OperationType.Update },
            { (TSqlStatementType)5, OperationType.Insert },
            { (TSqlStatementType)29, (OperationType)13 },
            { (TSqlStatementType)96, OperationType.InsertBulk },
            { (TSqlStatementType)211, OperationType.Update },
            { (TSqlStatementType)54, (OperationType)16 },
            { (TSqlStatementType)216, (OperationType)12 },
            { (TSqlStatementType)56, (OperationType)51 },
            { (TSqlStatementType)39, (OperationType)53 },
            { (TSqlStatementType)53, (OperationType)53 },
            { (TSqlStatementType)133, (OperationType)52 },
            { (TSqlStatementType)114, OperationType.CreateMasterKey },
            { (TSqlStatementType)71, (OperationType)62 },
            { (TSqlStatementType)152, OperationType.DropMasterKey },
            { (TSqlStatementType)98, (OperationType)64 },
            { (TSqlStatementType)99, (OperationType)65 },
            { (TSqlStatementType)184, OperationType.OpenMasterKey },
            { (TSqlStatementType)185, (OperationType)67 },
            { (TSqlStatementType)199, (OperationType)68 },
            { (TSqlStatementType)50, (OperationType)69 },
            { (TSqlStatementType)55, (OperationType)70 },
            { (TSqlStatementType)57, (OperationType)70 },
            { (TSqlStatementType)210, (OperationType)71 },
            { (TSqlStatementType)134, (OperationType)36 },
            { (TSqlStatementType)174, (OperationType)35 },
            { (TSqlStatementType)18, OperationType.AlterTable },
            { (TSqlStatementType)26, (OperationType)27 },
            { (TSqlStatementType)6, OperationType.AlterTable },
            { (TSqlStatementType)7, (OperationType)21 },
            { (TSqlStatementType)9, (OperationType)48 },
            { (TSqlStatementType)38, (OperationType)72 },
            { (TSqlStatementType)40, (OperationType)24 },
            { (TSqlStatementType)41, (OperationType)32 },
            { (TSqlStatementType)42, (OperationType)29 },
            { (TSqlStatementType)101, (OperationType)73 },
            { (TSqlStatementType)102, (OperationType)74 },
            { (TSqlStatementType)103, (OperationType)75 },
            { (TSqlStatementType)104, (OperationType)76 },
            { (TSqlStatementType)105, (OperationType)77 },
            { (TSqlStatementType)106, (OperationType)78 },
            { (TSqlStatementType)107, OperationType.CreateCredential },
            { (TSqlStatementType)108, (OperationType)40 },
            { (TSqlStatementType)109, (OperationType)80 },
            { (TSqlStatementType)110, (OperationType)81 },
            { (TSqlStatementType)111, (OperationType)82 },
            { (TSqlStatementType)112, (OperationType)83 },
            { (TSqlStatementType)113, OperationType.CreateLogin },
            { (TSqlStatementType)115, (OperationType)85 },
            { (TSqlStatementType)116, (OperationType)86 },
            { (TSqlStatementType)117, (OperationType)87 },
            { (TSqlStatementType)118, (OperationType)88 },
            { (TSqlStatementType)119, (OperationType)89 },
            { (TSqlStatementType)120, (OperationType)90 },
            { (TSqlStatementType)121, (OperationType)91 },
            { (TSqlStatementType)122, (OperationType)37 },
            { (TSqlStatementType)123, (OperationType)46 },
            { (TSqlStatementType)124, (OperationType)92 },
            { (TSqlStatementType)125, OperationType.CreateStatistics },
            { (TSqlStatementType)126, (OperationType)93 },
            { (TSqlStatementType)127, (OperationType)94 },
            { (TSqlStatementType)128, (OperationType)42 },
            { (TSqlStatementType)129, (OperationType)95 },
            { (TSqlStatementType)130, (OperationType)96 },
            { (TSqlStatementType)31, OperationType.CreateTable },
            { (TSqlStatementType)43, (OperationType)26 },
            { (TSqlStatementType)44, (OperationType)34 },
            { (TSqlStatementType)45, (OperationType)31 },
            { (TSqlStatementType)59, (OperationType)97 },
            { (TSqlStatementType)60, (OperationType)98 },
            { (TSqlStatementType)61, (OperationType)99 },
            { (TSqlStatementType)62, (OperationType)100 },
            { (TSqlStatementType)63, (OperationType)101 },
            { (TSqlStatementType)64, (OperationType)102 },
            { (TSqlStatementType)65, (OperationType)103 },
            { (TSqlStatementType)66, (OperationType)104 },
            { (TSqlStatementType)67, (OperationType)105 },
            { (TSqlStatementType)68, (OperationType)106 },
            { (TSqlStatementType)69, (OperationType)107 },
            { (TSqlStatementType)70, (OperationType)108 },
            { (TSqlStatementType)72, (OperationType)109 },
            { (TSqlStatementType)73, (OperationType)110 },
            { (TSqlStatementType)74, (OperationType)111 },
            { (TSqlStatementType)75, (OperationType)112 },
            { (TSqlStatementType)76, (OperationType)113 },
            { (TSqlStatementType)77, (OperationType)114 },
            { (TSqlStatementType)78, (OperationType)115 },
            { (TSqlStatementType)79, (OperationType)116 },
            { (TSqlStatementType)80, (OperationType)117 },
            { (TSqlStatementType)81, (OperationType)118 },
            { (TSqlStatementType)82, (OperationType)119 },
            { (TSqlStatementType)83, (OperationType)120 },
            { (TSqlStatementType)84, (OperationType)23 },
            { (TSqlStatementType)85, (OperationType)121 },
            { (TSqlStatementType)10, (OperationType)50 },
            { (TSqlStatementType)11, (OperationType)43 },
            { (TSqlStatementType)27, (OperationType)28 },
            { (TSqlStatementType)28, (OperationType)22 },
            { (TSqlStatementType)30, OperationType.DropTable },
            { (TSqlStatementType)135, (OperationType)122 },
            { (TSqlStatementType)136, (OperationType)123 },
            { (TSqlStatementType)137, (OperationType)124 },
            { (TSqlStatementType)138, (OperationType)125 },
            { (TSqlStatementType)139, (OperationType)126 },
            { (TSqlStatementType)140, (OperationType)127 },
            { (TSqlStatementType)141, (OperationType)128 },
            { (TSqlStatementType)142, (OperationType)129 },
            { (TSqlStatementType)143, (OperationType)41 },
            { (TSqlStatementType)144, (OperationType)130 },
            { (TSqlStatementType)145, (OperationType)131 },
            { (TSqlStatementType)146, (OperationType)132 },
            { (TSqlStatementType)147, (OperationType)133 },
            { (TSqlStatementType)148, (OperationType)30 },
            { (TSqlStatementType)150, (OperationType)28 },
            { (TSqlStatementType)151, (OperationType)134 },
            { (TSqlStatementType)153, (OperationType)135 },
            { (TSqlStatementType)154, (OperationType)136 },
            { (TSqlStatementType)155, (OperationType)137 },
            { (TSqlStatementType)156, (OperationType)25 },
            { (TSqlStatementType)157, (OperationType)138 },
            { (TSqlStatementType)158, (OperationType)139 },
            { (TSqlStatementType)159, (OperationType)141 },
            { (TSqlStatementType)160, (OperationType)140 },
            { (TSqlStatementType)161, (OperationType)38 },
            { (TSqlStatementType)162, (OperationType)47 },
            { (TSqlStatementType)163, (OperationType)142 },
            { (TSqlStatementType)165, (OperationType)45 },
            { (TSqlStatementType)166, (OperationType)144 },
            { (TSqlStatementType)167, (OperationType)145 },
            { (TSqlStatementType)168, OperationType.DropTable },
            { (TSqlStatementType)169, (OperationType)33 },
            { (TSqlStatementType)170, (OperationType)43 },
            { (TSqlStatementType)171, (OperationType)146 },
            { (TSqlStatementType)172, (OperationType)22 },
            { (TSqlStatementType)173, (OperationType)147 },
            { (TSqlStatementType)659, (OperationType)107 }
        };
    }
}
