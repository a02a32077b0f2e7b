/*
 * Runs a stored procedure in a step-by-step timing mode. Its text is fetched with sp_helptext,
 * stripped of comments and recreated as a global temporary procedure under dbo, with SELECT
 * snapshots spliced in between statements and after the last one. Each snapshot captures every
 * parameter, the server time and the text of the statement just run. Executing that copy yields
 * one result set per snapshot, which ExecudeDebuggerAsync turns into per-statement times, hit
 * counts and parameter changes, then maps onto script lines; the copy is dropped afterwards on its
 * own connection. The other methods load parameter metadata and syntax-check text with SET
 * PARSEONLY, using the query templates in StoredProceduresQueries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelsaRen.QueryExecutionPlan.Helpers;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    /// <summary>
    /// Stateless set of static helpers; every call opens its own SqlConnection from the
    /// DbConnectionViewModel's connection string.
    /// </summary>
    public class StoredProcedureProvider
    {
        /// <summary>
        /// Column aliases that GetSelectParametersQuery writes out as literal text. The reader
        /// looks columns up by these names, so the constants and those literals must stay
        /// identical.
        /// </summary>
        private const string GET_TIME_NAME = "LanmeRiaTime";
        private const string PARAMETER_ADDITIONAL_NAME = "SelsaRenAdditional";
        private const string STATEMENT_ADDITIONAL_NAME = "StatementTextSelsaRenAdditional";
        /// <summary>
        /// Needs ProcedureName, viewModel.Parameters.ProcedureParameters and
        /// viewModel.ProcedureWithParametersQuery to be set beforehand. It fills DetailsViewModels,
        /// ParametersHistoryViewModels, ScriptViewModel.ScriptText and ScriptDetails. Parse errors
        /// and SQL errors other than number 8418 propagate to the caller.
        /// </summary>
        public static async Task ExecudeDebuggerAsync(DbConnectionViewModel dbConnection, StoredProcedureViewModel viewModel)
        {
            // ProcedureName is expected as "schema.procedure". Without a dot, indexing nameParts[1]
            // throws.
            string[] nameParts = dbConnection.ProcedureName.Split('.');
            string schemaName = nameParts[0];
            string procedureName = nameParts[1];
            List<string> queriesLines = new List<string>();
            StringBuilder queryText = new StringBuilder();
            using (var connection = new SqlConnection(dbConnection.ConnectionString()))
            {
                await connection.OpenAsync();
                // Inside the bracketed, quoted sp_helptext argument, ']' is doubled for the
                // identifier and '\'' for the string literal.
                string queryGetText = string.Format(StoredProceduresQueries.GetProcedureText, schemaName.Replace("]", "]]").Replace("'", "''"), procedureName.Replace("]", "]]").Replace("'", "''"));
                using (var command = connection.CreateCommand())
                {
                    command.CommandTimeout = dbConnection.DatabaseConnectionOptions.ExecutionTimeout;
                    command.CommandText = queryGetText;
                    using (var reader = await command.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            queriesLines.Add(reader[0].ToString());
                            // Rows are appended with no separator, so the rebuilt text depends on
                            // each row carrying its own line ending.
                            queryText.Append(reader[0]);
                        }
                    }
                }
                // The "##" prefix makes a global temporary procedure, so the drop in the finally
                // block can reach it from another connection. The GUID with dashes removed adds 32
                // hex characters to keep concurrent runs apart.
                string tempProcedureName = "##" + procedureName + Guid.NewGuid().ToString().Replace("-", string.Empty);
                string queryWithoutComments = RemoveComments(queryText.ToString(), dbConnection);
                // The displayed script is the comment-free text, so line numbers computed later
                // against it match what the user sees.
                viewModel.ScriptViewModel.ScriptText = queryWithoutComments;
                // The lazy "(.*?)" group always matches empty, so only the procedure name itself
                // is replaced, at its first occurrence, which is in the CREATE header.
                string selectPerformanceString = new Regex(procedureName + "(.*?)", RegexOptions.Singleline).Replace(queryWithoutComments, tempProcedureName, 1);
                // The first occurrence of the schema name is rewritten to dbo, the schema under
                // which the copy is created and later dropped.
                string queryPart = new Regex(schemaName + "(.*?)").Replace(selectPerformanceString, "dbo", 1);
                TSqlParser parser = SelectSqlParser(dbConnection);
                IList<ParseError> errors;
                TSqlScript script = (TSqlScript)parser.Parse(new StringReader(queryPart), out errors);
                CheckThrownParseErrors(errors);
                // The cast assumes the first statement of the first batch is the CREATE PROCEDURE;
                // any other leading statement throws InvalidCastException.
                CreateProcedureStatement createQueryStatement = (CreateProcedureStatement)script.Batches.First().Statements.First();
                IList<TSqlFragment> queries;
                if (!viewModel.StepIntoChild)
                {
                    // Without StepIntoChild only top-level statements get snapshots, so an IF, TRY
                    // or BEGIN/END block is timed as a single unit.
                    queries = createQueryStatement.StatementList.Statements.Cast<TSqlFragment>().ToList();
                }
                else
                {
                    queries = GetSubstatements(createQueryStatement);
                }
                // The body must hold at least one statement, since queryEnd is dereferenced on the
                // next line.
                TSqlFragment queryEnd = queries.LastOrDefault();
                string queryEndText = queryPart.Substring(queryEnd.StartOffset, queryEnd.FragmentLength);
                // Appending at the end shifts no parser offset, so the statement offsets stay
                // valid for the inserts below.
                queryPart = queryPart.Insert(queryPart.Length, GetSelectParametersQuery(viewModel.Parameters.ProcedureParameters, queryEndText));
                if (queries.Count > 1)
                {
                    // Inserting from the last statement backwards keeps earlier offsets valid.
                    // With statements at offsets 100, 150 and 200, the insert at 200 happens first
                    // and leaves 100 and 150 untouched. Each snapshot placed before statement i
                    // carries the text of statement i-1, so its timestamp closes that earlier
                    // statement.
                    for (int i = queries.Count - 1; i > 0; i--)
                    {
                        TSqlFragment query = queries[i];
                        TSqlFragment next = queries[i - 1];
                        string statementText = queryPart.Substring(next.StartOffset, next.FragmentLength);
                        queryPart = queryPart.Insert(query.StartOffset, GetSelectParametersQuery(viewModel.Parameters.ProcedureParameters, statementText));
                    }
                }
                else if (queries.Count == 1)
                {
                    var query = queries[0];
                    string statementText = queryPart.Substring(query.StartOffset, query.FragmentLength);
                    // With a single statement, the snapshot before it and the one appended after
                    // it both carry its text. Their times are summed later by the grouping on
                    // Text.
                    queryPart = queryPart.Insert(query.StartOffset, GetSelectParametersQuery(viewModel.Parameters.ProcedureParameters, statementText));
                }
                DateTime startTime;
                try
                {
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = queryPart;
                        // This only creates the temporary procedure; it is executed by the next
                        // command.
                        await command.ExecuteNonQueryAsync();
                    }
                    using (var command = connection.CreateCommand())
                    {
                        SqlTransaction transaction = null;
                        // The transaction covers only the procedure call, so a rollback undoes the
                        // procedure's data changes but not the creation of the copy.
                        if (viewModel.Rollback)
                        {
                            transaction = connection.BeginTransaction();
                        }
                        // The call text is pointed at the temporary copy by replacing the first
                        // occurrence of the schema name and then of the procedure name.
                        command.CommandText = ReplaceFirst(ReplaceFirst(viewModel.ProcedureWithParametersQuery, schemaName, "dbo"), procedureName, tempProcedureName);
                        command.Transaction = transaction;
                        // These are the values before the first statement, used as BeforeValue for
                        // the first snapshot. Each later snapshot's values become the next
                        // BeforeValue.
                        Dictionary<string, string> parametersStartValues = new Dictionary<string, string>();
                        foreach (var parameter in viewModel.Parameters.ProcedureParameters)
                        {
                            string value = string.Empty;
                            if (!parameter.UseNullValue)
                            {
                                // A NULL parameter starts as an empty string. That matches a later
                                // NULL read back through DBNull.ToString(), so the two do not
                                // count as a change.
                                value = parameter.UseDefaultValue ? "default" : parameter.Value ?? "";
                            }
                            parametersStartValues.Add(parameter.ParameterName, value);
                        }
                        // The start time comes from the server clock, the same clock as GETDATE()
                        // in each snapshot, and is read just before the call. The first
                        // statement's time therefore spans from here to the first snapshot.
                        var timeConnection = new SqlConnection(dbConnection.ConnectionString());
                        using (timeConnection)
                        {
                            await timeConnection.OpenAsync();
                            using (var timeCommand = timeConnection.CreateCommand())
                            {
                                timeCommand.CommandText = "select GETDATE();";
                                startTime = Convert.ToDateTime(await timeCommand.ExecuteScalarAsync());
                            }
                        }
                        List<ProcedureDetailsViewModel> procedureDetails = new List<ProcedureDetailsViewModel>();
                        List<ProcedureParametersHistoryViewModel> procedureHistory = new List<ProcedureParametersHistoryViewModel>();
                        using (var reader = await command.ExecuteReaderAsync())
                        {
                            bool nextResult = false;
                            // Each snapshot produces a one-row result set. Result sets the
                            // procedure returns itself lack the snapshot columns, so reading them
                            // throws inside the inner try.
                            do
                            {
                                if (await reader.ReadAsync())
                                {
                                    try
                                    {
                                        string statementText = reader[STATEMENT_ADDITIONAL_NAME].ToString();
                                        int queryIndex = queryWithoutComments.IndexOf(statementText, StringComparison.OrdinalIgnoreCase);
                                        int lineIndex = (queryIndex <= -1) ? 0 : viewModel.ScriptViewModel.ScriptText.Substring(0, queryIndex).Split('\n').Length;
                                        DateTime endTime = Convert.ToDateTime(reader[GET_TIME_NAME]);
                                        // A statement faster than the clock's resolution gives 0
                                        // ms; it is recorded as 1 ms.
                                        var timeProcedure = (int)(endTime - startTime).TotalMilliseconds;
                                        procedureDetails.Add(new ProcedureDetailsViewModel() { SchemaName = schemaName, ObjectName = procedureName, ExecutionTime = timeProcedure == 0 ? 1 : timeProcedure, Text = statementText, LineNumber = lineIndex, HitsNumber = 1 });
                                        foreach (var parameter in viewModel.Parameters.ProcedureParameters)
                                        {
                                            var parameterHisotry = new ProcedureParametersHistoryViewModel()
                                            {
                                                ObjectName = procedureName,
                                                SchemaName = schemaName,
                                                ParameterName = parameter.ParameterName,
                                                AfterValue = reader[parameter.ParameterName + PARAMETER_ADDITIONAL_NAME].ToString(),
                                                Text = statementText,
                                                BeforeValue = parametersStartValues[parameter.ParameterName],
                                                LineNumber = lineIndex
                                            };
                                            // This chains the values so the next snapshot's
                                            // BeforeValue is this snapshot's AfterValue.
                                            parametersStartValues[parameter.ParameterName] = parameterHisotry.AfterValue;
                                            procedureHistory.Add(parameterHisotry);
                                        }
                                        // The next statement's time is measured from this
                                        // snapshot, not from the start of the call.
                                        startTime = endTime;
                                    }
                                    catch (Exception)
                                    {
                                        // In a do-while, continue jumps straight to the condition
                                        // and skips NextResultAsync. The next pass therefore reads
                                        // the following row of the same foreign result set until
                                        // ReadAsync returns false, and only then advances.
                                        nextResult = true;
                                        continue;
                                    }
                                }
                                try
                                {
                                    nextResult = await reader.NextResultAsync();
                                }
                                catch (SqlException ex)
                                {
                                    // An SqlException containing error number 8418 ends the loop
                                    // quietly, keeping the rows already read. Any other
                                    // SqlException is rethrown.
                                    if (ex.Errors.OfType<SqlError>().All(e => e.Number != 8418))
                                    {
                                        throw;
                                    }
                                    nextResult = false;
                                }
                            }
                            while (nextResult);
                        }
                        if (viewModel.Rollback)
                        {
                            transaction?.Rollback();
                        }
                        // Rows are grouped by statement text: times and hits are summed, and line,
                        // object and schema come from the first row. Three rows of the same text
                        // taking 2, 5 and 1 ms become one row of 8 ms with 3 hits.
                        viewModel.DetailsViewModels = new ObservableCollection<ProcedureDetailsViewModel>(Enumerable.ToArray<ProcedureDetailsViewModel>(Enumerable.Select<IGrouping<string, ProcedureDetailsViewModel>, ProcedureDetailsViewModel>(Enumerable.GroupBy<ProcedureDetailsViewModel, string>(procedureDetails, (p => p.Text)), (d => new ProcedureDetailsViewModel { Text = d.Key, ExecutionTime = d.Sum(p => p.ExecutionTime), LineNumber = d.FirstOrDefault()?.LineNumber ?? 0, ObjectName = d.FirstOrDefault()?.ObjectName ?? string.Empty, SchemaName = d.FirstOrDefault()?.SchemaName ?? string.Empty, HitsNumber = d.Sum(p => p.HitsNumber) }))));
                        // Only snapshots where a parameter's value differed from its previous
                        // value are kept.
                        viewModel.ParametersHistoryViewModels = new ObservableCollection<ProcedureParametersHistoryViewModel>(Enumerable.ToArray<ProcedureParametersHistoryViewModel>(Enumerable.Where<ProcedureParametersHistoryViewModel>(procedureHistory, (p => !p.AfterValue.Equals(p.BeforeValue)))));
                        // This must run after DetailsViewModels is assigned, because it reads the
                        // grouped rows.
                        ProcessScriptView(viewModel);
                    }
                }
                finally
                {
                    try
                    {
                        // The drop uses a fresh connection and swallows every error, so a failed
                        // cleanup never replaces the outcome or exception of the run.
                        var dropConnection = new SqlConnection(dbConnection.ConnectionString());
                        using (dropConnection)
                        {
                            await dropConnection.OpenAsync();
                            using (var command = dropConnection.CreateCommand())
                            {
                                // The schema is fixed to dbo to match the rename done before
                                // parsing; ']' is doubled inside the bracketed name.
                                command.CommandText = string.Format(StoredProceduresQueries.RemoveProcedureQuery, "dbo", tempProcedureName.Replace("]", "]]"));
                                await command.ExecuteNonQueryAsync();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Appends one view model per parameter in parameter_id order. The default value column is
        /// not read. On any error it shows a warning and returns false, and models may already hold
        /// the rows added before the failure.
        /// </summary>
        public static async Task<bool> GetStoredProcedureParametersAsync(DbConnectionViewModel dbConnection, IList<StoredProcedureParametersViewModel> models)
        {
            try
            {
                using (var connection = new SqlConnection(dbConnection.ConnectionString()))
                {
                    await connection.OpenAsync();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandTimeout = dbConnection.DatabaseConnectionOptions.ExecutionTimeout;
                        string[] procedureQuery = dbConnection.ProcedureName.Split('.');
                        // Argument {0} is the procedure name and {1} the schema, matching
                        // @_msparam_3 and @_msparam_4 in the template. Quotes are doubled because
                        // the values sit inside N'...' literals.
                        command.CommandText = string.Format(StoredProceduresQueries.GetProcedureParameters, procedureQuery[1].Replace("'", "''"), procedureQuery[0].Replace("'", "''"));
                        using (var reader = await command.ExecuteReaderAsync())
                        {
                            while (await reader.ReadAsync())
                            {
                                var parameters = new StoredProcedureParametersViewModel();
                                parameters.ParameterName = reader[0].ToString();
                                parameters.TypeName = reader[1].ToString();
                                parameters.TypeLength = Convert.ToInt32(reader[2]);
                                parameters.IsOutput = Convert.ToBoolean(reader[4]);
                                models.Add(parameters);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                DialogInvocationHelper.Instance.ShowWarningMessage(string.Format("Error getting parameters\r\n{0}", ex.Message), true);
                return false;
            }
        }
        /// <summary>
        /// The server parses the text without executing it, so success means only that the syntax
        /// is accepted. A failure to open the connection is outside the try and propagates.
        /// </summary>
        public static async Task<bool> ParseProcedureParameters(DbConnectionViewModel dbConnection, string procedureText)
        {
            using (var connection = new SqlConnection(dbConnection.ConnectionString()))
            {
                await connection.OpenAsync();
                using (var command = connection.CreateCommand())
                {
                    command.CommandTimeout = dbConnection.DatabaseConnectionOptions.ExecutionTimeout;
                    command.CommandText = string.Format(StoredProceduresQueries.ParseProcedureQuery, procedureText);
                    try
                    {
                        await command.ExecuteScalarAsync();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        DialogInvocationHelper.Instance.ShowWarningMessage(ex.Message, true);
                        return false;
                    }
                }
            }
        }
        /// <summary>
        /// A null or empty error list returns normally. Otherwise every error's line, column and
        /// message are joined into one exception message.
        /// </summary>
        private static void CheckThrownParseErrors(IList<ParseError> parseErrors)
        {
            if (parseErrors != null && parseErrors.Count > 0)
            {
                var builder = new StringBuilder();
                builder.AppendLine("The text of the procedure contains errors");
                foreach (var parseError in parseErrors)
                {
                    builder.AppendFormat("Line: {0}, column: {1}, message: {2}{3}", parseError.Line, parseError.Column, parseError.Message, System.Environment.NewLine);
                }
                throw new System.Exception(builder.ToString());
            }
        }
        /// <summary>
        /// This flattens nested blocks into the statements that receive snapshots. An IF is
        /// expanded only when both branches are BEGIN/END blocks, so an IF without ELSE stays one
        /// fragment. TRY statements are always expanded. The whole TRY/CATCH is added instead when
        /// both parts are empty. An empty BEGIN/END block is kept as itself.
        /// </summary>
        private static List<TSqlFragment> FindIdentifiers(TSqlStatement sqlStatement)
        {
            List<TSqlFragment> fragments = new List<TSqlFragment>();
            if (sqlStatement is IfStatement)
            {
                IfStatement ifStatement = ((IfStatement)sqlStatement);
                // When both branches are blocks, the IF condition gets no fragment of its own;
                // snapshots go inside the branches, and only the branch that runs produces result
                // sets.
                if (ifStatement.ThenStatement != null && ifStatement.ThenStatement is BeginEndBlockStatement && ifStatement.ElseStatement is BeginEndBlockStatement)
                {
                    fragments.AddRange(FindIdentifiers(ifStatement.ThenStatement));
                    fragments.AddRange(FindIdentifiers(ifStatement.ElseStatement));
                }
                else
                {
                    // An ELSE IF chain also ends here, because its ELSE part is an IfStatement
                    // rather than a block.
                    fragments.Add(ifStatement);
                }
            }
            else if (sqlStatement is TryCatchStatement)
            {
                TryCatchStatement tryCatchStatement = ((TryCatchStatement)sqlStatement);
                if (tryCatchStatement.TryStatements != null && tryCatchStatement.TryStatements.Statements.Count > 0)
                {
                    foreach (var statement in tryCatchStatement.TryStatements.Statements)
                    {
                        fragments.AddRange(FindIdentifiers(statement));
                    }
                }
                if (tryCatchStatement.CatchStatements != null && tryCatchStatement.CatchStatements.Statements.Count > 0)
                {
                    foreach (var statement in tryCatchStatement.CatchStatements.Statements)
                    {
                        fragments.AddRange(FindIdentifiers(statement));
                    }
                }
                else if (fragments.Count == 0)
                {
                    fragments.Add(tryCatchStatement);
                }
            }
            else if (sqlStatement is BeginEndBlockStatement)
            {
                BeginEndBlockStatement blockStatement = ((BeginEndBlockStatement)sqlStatement);
                if (blockStatement.StatementList.Statements.Count > 0)
                {
                    foreach (var statement in blockStatement.StatementList.Statements)
                    {
                        fragments.AddRange(FindIdentifiers(statement));
                    }
                }
                else
                {
                    fragments.Add(blockStatement);
                }
            }
            else
            {
                fragments.Add(sqlStatement);
            }
            return fragments;
        }
        private static string GetSelectParametersQuery(IList<StoredProcedureParametersViewModel> parameters, string statementBefore)
        {
            var builder = new StringBuilder();
            builder.Append("\r\nSELECT ");
            foreach (var parameter in parameters)
            {
                // Parameter names are emitted as T-SQL expressions, so they must be the variable
                // names including '@', as returned by the parameter query.
                builder.Append(" " + parameter.ParameterName + " AS '" + parameter.ParameterName + "SelsaRenAdditional',");
            }
            builder.Append(" GETDATE() AS 'LanmeRiaTime',");
            // Single quotes in the captured statement are doubled so that it forms a valid string
            // literal.
            builder.Append(" '" + statementBefore.Replace("'", "''") + "' AS 'StatementTextSelsaRenAdditional';\r\n");
            return builder.ToString();
        }
        private static string ReplaceFirst(string text, string oldValue, string newValue)
        {
            int index = text.IndexOf(oldValue, StringComparison.Ordinal);
            return index < 0 ? text : text.Remove(index, oldValue.Length).Insert(index, newValue);
        }
        private static IList<TSqlFragment> GetSubstatements(CreateProcedureStatement createProcedureStatement)
        {
            return ParseTsqlStatement(createProcedureStatement.StatementList);
        }
        /// <summary>
        /// Results stay in source order. The reverse insertion loop relies on this ascending offset
        /// order.
        /// </summary>
        private static List<TSqlFragment> ParseTsqlStatement(StatementList statements)
        {
            List<TSqlFragment> fragments = new List<TSqlFragment>();
            foreach (var statement in statements.Statements)
            {
                fragments.AddRange(FindIdentifiers(statement));
            }
            return fragments;
        }
        /// <summary>
        /// Builds one entry per script line so the view can align timings with lines. Line i,
        /// counted from 0, takes the first detail row whose LineNumber is i + 1; if several rows
        /// share a line, only the first shows.
        /// </summary>
        private static void ProcessScriptView(StoredProcedureViewModel viewModel)
        {
            string[] textList = viewModel.ScriptViewModel.ScriptText.Split('\n');
            var detailsViewModels = viewModel.DetailsViewModels;
            var scriptDetails = new List<ProcedureScriptDetailsViewModel>();
            for (int i = 0; i < textList.Length; i++)
            {
                var detailsModel = detailsViewModels.FirstOrDefault(d => d.LineNumber == i + 1);
                if (detailsModel != null)
                {
                    scriptDetails.Add(new ProcedureScriptDetailsViewModel() { ExecutionTime = detailsModel.ExecutionTime, HitsCount = detailsModel.HitsNumber });
                }
                else
                {
                    scriptDetails.Add(new ProcedureScriptDetailsViewModel());
                }
            }
            viewModel.ScriptViewModel.ScriptDetails = new ObservableCollection<ProcedureScriptDetailsViewModel>(scriptDetails);
        }
        /// <summary>
        /// Keeps every token except single-line and multi-line comments, then deletes
        /// whitespace-only lines. A line holding only a comment therefore disappears instead of
        /// leaving a blank line. Parse errors throw through CheckThrownParseErrors.
        /// </summary>
        private static string RemoveComments(string originalQuery, DbConnectionViewModel dbConnection)
        {
            var parser = SelectSqlParser(dbConnection);
            IList<ParseError> errors;
            TSqlScript query = (TSqlScript)parser.Parse(new StringReader(originalQuery), out errors);
            CheckThrownParseErrors(errors);
            string uncommentedText = string.Join(string.Empty, Enumerable.Select(Enumerable.Where(Enumerable.Where(query.ScriptTokenStream, (x => x.TokenType != TSqlTokenType.MultilineComment)), (x => x.TokenType != TSqlTokenType.SingleLineComment)), (x => x.Text)));
            return Regex.Replace(uncommentedText, @"^\s+$[\r\n]*", System.String.Empty, RegexOptions.Multiline);
        }
        /// <summary>
        /// Maps the server's major version to the matching ScriptDom parser, so 110 gives
        /// TSql110Parser and any unlisted version falls back to TSql140Parser. The false argument
        /// is the parser's initial QUOTED_IDENTIFIER setting.
        /// </summary>
        private static TSqlParser SelectSqlParser(DbConnectionViewModel connection)
        {
            switch (connection.SqlServerMainVersion)
            {
                case 80:
                    return new TSql80Parser(false);
                case 90:
                    return new TSql90Parser(false);
                case 100:
                    return new TSql100Parser(false);
                case 110:
                    return new TSql110Parser(false);
                case 120:
                    return new TSql120Parser(false);
                case 130:
                    return new TSql130Parser(false);
                case 140:
                    return new TSql140Parser(false);
                default:
                    return new TSql140Parser(false);
            }
        }
    }
    static class StoredProceduresQueries
    {
        /// <summary>
        /// Placeholders {0} and {1} are the procedure name and schema inside N'...' literals, so
        /// callers must double single quotes. Object types P, RF and PC are matched. Length is
        /// halved for nchar and nvarchar unless it is -1, so nvarchar(50), stored as 100 bytes,
        /// reports 50.
        /// </summary>
        public static string GetProcedureParameters = "exec sp_executesql N'SELECT\n" +
            "param.name AS [Name],\n" +
            "usrt.name AS [DataType],\n" +
            "CAST(CASE WHEN baset.name IN (N''nchar'', N''nvarchar'') AND param.max_length <> -1 THEN param.max_length/2 ELSE param.max_length END AS int) AS [Length],\n" +
            "param.default_value AS [DefaultValue],\n" +
            "param.is_output AS [IsOutputParameter]\n" +
            "FROM\n" +
            "sys.all_objects AS sp\n" +
            "INNER JOIN sys.all_parameters AS param ON param.object_id=sp.object_id\n" +
            "LEFT OUTER JOIN sys.types AS usrt ON usrt.user_type_id = param.user_type_id\n" +
            "LEFT OUTER JOIN sys.types AS baset ON (baset.user_type_id = param.system_type_id and baset.user_type_id = baset.system_type_id) or ((baset.system_type_id = param.system_type_id) and (baset.user_type_id = param.user_type_id) and (baset.is_user_defined = 0) and (baset.is_assembly_type = 1))\r\n" +
            "WHERE\n" +
            "(sp.type = @_msparam_0 OR sp.type = @_msparam_1 OR sp.type=@_msparam_2)and(sp.name=@_msparam_3 and SCHEMA_NAME(sp.schema_id)=@_msparam_4)\n" +
            "ORDER BY\n" +
            "param.parameter_id ASC',N'@_msparam_0 nvarchar(4000),@_msparam_1 nvarchar(4000),@_msparam_2 nvarchar(4000),@_msparam_3 nvarchar(4000),@_msparam_4 nvarchar(4000)',@_msparam_0=N'P',@_msparam_1=N'RF',@_msparam_2=N'PC',@_msparam_3=N'{0}',@_msparam_4=N'{1}'";
        /// <summary>
        /// {0} is a database name placed inside brackets.
        /// </summary>
        public static string GetProceduresList = "SELECT name as Proc_name, (SELECT DISTINCT SCHEMA_NAME(pr.uid)\r\n" +
            "                                                FROM [{0}].[sys].[objects]) as schema_name\r\n" +
            "                                                FROM dbo.sysobjects pr\r\n" +
            "                                                WHERE (type = 'P');";
        /// <summary>
        /// {0} and {1} are schema and procedure, bracketed inside a quoted literal, so callers must
        /// escape both ']' and '\''.
        /// </summary>
        public static string GetProcedureText = @"exec sp_helptext '[{0}].[{1}]'";
        public static string GetSystemProceduresList = "SELECT name as Proc_name, SCHEMA_NAME(schema_id) as Schema_name\r\n" +
            "                                                         FROM   sys.all_objects\r\n" +
            "                                                         WHERE  type = 'P'\r\n" +
            "                                                         AND is_ms_shipped = 1 Order by Proc_name ASC;";
        /// <summary>
        /// {0} is inserted verbatim between turning PARSEONLY on and off.
        /// </summary>
        public static string ParseProcedureQuery = "SET PARSEONLY ON;\r\n" +
            "                                                    {0};\r\n" +
            "                                                    SET PARSEONLY OFF;";
        /// <summary>
        /// {0} is the schema and {1} the procedure name, both inside brackets, so ']' in either
        /// must be doubled.
        /// </summary>
        public static string RemoveProcedureQuery = @"DROP PROCEDURE [{0}].[{1}]";
    }
}
