/*
 * Turns T-SQL source scripts into ordered parse results and then into runnable script text. Parse
 * reads each source with a ScriptDom parser for the required version and runs a visitor to collect
 * expressions. When a source has a second script, the two are paired by
 * CorrespondingExpressionsEvaluator. It then links full-text-index "any name" dependencies,
 * reverses dependencies between drops, adds constraint and column dependencies, and sorts
 * depth-first by provided and dependent names. Build renders each result's statements and wraps
 * runs of transaction-allowing results in BEGIN TRAN, error-check splitters and a commit block.
 * GenerateBatch and SplitBatch join or split text around GO separators.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.SyncScriptBuilder.Exceptions;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql;
using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using SelsaRen.Common.SyncScriptBuilder.Sql.Visitors;
using SelsaRen.Common.SyncScriptBuilder.Source;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder
{
    /// <summary>
    /// Declares no instance fields, so an instance carries no state between calls; the helpers
    /// share only the dictionaries and lists passed between them within one Parse call.
    /// </summary>
    public class ScriptGenerator : ISqlGenerator
    {
        /// <summary>
        /// Appended by the private Build overload when appendSemicolon is set and the rendered text
        /// is neither a comment nor already ends with it.
        /// </summary>
        private const string SEMICOLON = ";";

        internal const string BEGIN_TRANSACTION_STATEMENT = "BEGIN TRAN";
        /// <summary>
        /// Written after every statement while a transaction is open. If the last statement failed,
        /// or no transaction is open any more, it rolls back whatever is open and sets NOEXEC ON,
        /// so the server compiles but no longer executes the rest of the script.
        /// </summary>
        internal const string SPLITTER_TRANSACTION_STATEMENT = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END";
        /// <summary>
        /// Closes a transactional run: commits if a transaction is still open, then sets NOEXEC OFF
        /// so statements after the run execute again. The text holds CRLF line breaks.
        /// </summary>
        internal const string END_TRANSACTION_STATEMENT = "IF @@TRANCOUNT>0\r\n COMMIT\r\nSET NOEXEC OFF";
        /// <summary>
        /// Placed on its own line between statements by GenerateBatch, since batch-splitting tools
        /// only recognise GO alone on a line.
        /// </summary>
        internal const string BATCH_SPLITTER = "GO";

        #region Parse Methods

        /// <summary>
        /// Read sources and convert them to the parse results.
        /// </summary>
        /// <param name="collection">Collection of input scripts.</param>
        /// <param name="options">Configuration for parser.</param>
        /// <returns>Collection of parse results.</returns>
        public ParseResultCollection Parse(SourcesCollection collection, ParseOptions options)
        {
            // The argument checks sit outside the try block, so ArgumentNullException reaches the
            // caller as is rather than wrapped in SyncScriptBuilderException.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            try
            {
                // The parser is picked by the required SQL version. The same version is stored in
                // the returned collection, so Build later creates a generator that matches it.
                var parser = SqlHandlersFactory.CreateTSqlParser(options.RequiredSqlVersion);

                var res = new List<ParseResult>();
                var anyNameDependencies = new List<KeyValuePair<IObjectName, ParseResult>>();
                // parse source scripts
                foreach (var scriptSource in collection.Sources)
                {
                    // CreateVisitor is passed as the factory, so each script parsed for this
                    // source gets a fresh SqlFragmentVisitor bound to the default database and
                    // schema from options.
                    var scriptResults = Parse(parser, scriptSource, options, CreateVisitor);

                    res.AddRange(scriptResults);

                    // find resuls that has AnyName dependency
                    foreach (var resultWithAnyName in scriptResults)
                    {
                        // Every AnyName dependency is listed with its result, so an equal name
                        // from another result is kept as well.
                        foreach (var anyNameExpr in resultWithAnyName.Dependencies
                            .Where(d => IsAnyName(d.Name)).Select(d => d.Name))
                        {
                            anyNameDependencies.Add(new KeyValuePair<IObjectName, ParseResult>(anyNameExpr, resultWithAnyName));
                        }
                    }

                    //  sources links are lost after parse script. Try to resolve dependencies after parsing
                    var defaultNamesVisitor = CreateVisitor(options);
                    foreach (var parseResult in scriptResults)
                    {
                        // Only the results of the current source are offered extra dependencies.
                        // The visitor passed in is built from the same options as the one used for
                        // parsing.
                        parseResult.TryResolveAdditionalDependencies(defaultNamesVisitor, this);
                    }
                }

                // Resolution is skipped when no result depends on an AnyFullTextIndexName.
                if (anyNameDependencies.Count > 0)
                {
                    // create association between select entries that provide target for IObjectName dependency from anyNameDependencies
                    res = ResolveAnyNameDependencies(res, anyNameDependencies);
                }

                // find drop tables/indexeses

                var droppedProviders = SelectProvidersOfType(res, StatementType.Drop);

                // flip dependencies between them. e.g. to drop child we should drop parent first
                if (droppedProviders.Count > 1)
                {
                    // With fewer than two drop providers there is no pair whose order could need
                    // reversing.
                    FlipDropInterDependencies(droppedProviders);
                }

                // The constraint and column dependencies are added before sorting, so they take
                // part in ordering.
                ApplyHardCodedChanges(res);

                // sort by dependencies
                res = SortByDependencies(res);

                return new ParseResultCollection(options.RequiredSqlVersion, res.ToArray());
            }
            catch (SyncScriptBuilderException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new SyncScriptBuilderException(ex);
            }
        }

        /// <summary>
        /// Tests StatementType as bit flags. A result is kept if its own statement type shares a
        /// bit with statementType and its name passes the object-type filter. It is also kept if
        /// any name it provides shares a bit with providedType (statementType when not given) and
        /// passes the filter. For example, (Drop, Create, TableConstraint) keeps drops named as
        /// table constraints and results that provide a Create-typed table constraint.
        /// </summary>
        private static List<ParseResult> SelectProvidersOfType(List<ParseResult> parseResults, StatementType statementType,
        StatementType? providedStatementType = null, ObjectType? objectType = null)
        {
            Func<IObjectName, bool> filter;
            var providedType = providedStatementType ?? statementType;

            if (objectType == null)
            {
                // With no object type given, every name passes, so only statement types decide.
                filter = name => true;
            }
            else
            {
                filter = name => name.ObjectType == objectType.Value;
            }

            return
                parseResults.Where(
                    result =>
                    ((result.StatementType & statementType) > 0 && filter(result.Name)) || result.Provided.Any(
                        d => (d.Name.StatementType & providedType) > 0 && filter(d.Name))).ToList();
        }

        /// <summary>
        /// Provides possibility to build corresponding statements and sort them accordingly.
        /// </summary>
        /// <param name="fragment">Statement representation</param>
        /// <returns>String that represent a script for sql statement, build fot SQLServer 2008 version</returns>
        public string BuildSql(TSqlFragment fragment)
        {
            // Always renders with the Sql2008 generator and never appends a semicolon.
            return BuildResult(SqlServerVersion.Sql2008, new[] { fragment }, false);
        }

        /// <summary>
        /// Parses the script but not build to get list of statements
        /// </summary>
        /// <param name="source">Script source to be parsed</param>
        /// <param name="options">Parse options</param>
        internal void ParseWithStub(ScriptSource source, ParseOptions options)
        {
            var parser = SqlHandlersFactory.CreateTSqlParser(options.RequiredSqlVersion);

            // A plain BaseSqlFragmentVisitor is used and the results are discarded. The call's
            // effect is the parsing itself, which throws ParseException on any syntax error.
            Func<ParseOptions, BaseSqlFragmentVisitor> createVisitor = options1 => new BaseSqlFragmentVisitor();

            Parse(parser, source, options, createVisitor);
        }

        #endregion

        #region Generate Methods

        /// <summary>
        /// Build scripts according to difference. Copy function to allow script generation without hold parse results.
        /// </summary>
        /// <param name="parseResults">Parse results</param>
        /// <param name="wrapInTransaction">Value that indicator whether to include transactions statement in build result</param>
        /// <param name="buildOptions">Build options</param>
        /// <returns>Build script collection that contains sql based on parse results that sorted and include all dependencies if they found</returns>
        public BuildResutCollection Build(ParseResultCollection parseResults, bool wrapInTransaction = true, BuildOptions buildOptions = null)
        {
            // The generator comes from the version recorded at parse time, not from buildOptions.
            var generator = SqlHandlersFactory.CreateDomGenerator(parseResults.ParserVersion);

            buildOptions = buildOptions ?? new BuildOptions();

            var result = new BuildResutCollection();
            // Tracks whether the output currently has an open BEGIN TRAN that still needs
            // END_TRANSACTION_STATEMENT.
            var isTransactionStarted = false;
            foreach (var parseResult in parseResults.Results)
            {
                // A result with null or no statements adds nothing and leaves the transaction
                // state unchanged.
                var parseResultStatements = parseResult.GetStatements(this, buildOptions);
                if (parseResultStatements != null && parseResultStatements.Length != 0)
                {
                    if (wrapInTransaction)
                    {
                        // Consecutive transaction-allowing results share one BEGIN TRAN, and a
                        // non-transactional result closes the open run first. Example: for results
                        // T1, T2, N, T3 the output is BEGIN, T1, split, T2, split, END, N, BEGIN,
                        // T3, split, then the trailing split is dropped and END is added.
                        if (parseResult.AllowsTransaction)
                        {
                            if (!isTransactionStarted)
                            {
                                result.AddScript(BEGIN_TRANSACTION_STATEMENT);
                                isTransactionStarted = true;
                            }
                        }
                        else if (isTransactionStarted)
                        {
                            result.AddScript(END_TRANSACTION_STATEMENT);
                            isTransactionStarted = false;
                        }
                    }

                    foreach (var statement in parseResultStatements)
                    {
                        // Each statement becomes its own entry, tied to its parse result by
                        // AddExpression.
                        var sql = Build(generator, statement, parseResult.AppendSemicolon);
                        result.AddExpression(parseResult, sql);

                        // Each statement inside a transaction is followed by the error check, so a
                        // failure rolls back and stops execution of everything after it.
                        if (isTransactionStarted)
                        {
                            result.AddScript(SPLITTER_TRANSACTION_STATEMENT);
                        }
                    }
                }
            }

            // A splitter right before the final commit block only repeats the check the commit
            // makes, so it is removed. Only the last entry is inspected.
            if (wrapInTransaction && result.Count > 0 && result.Last().SqlContent.Equals(SPLITTER_TRANSACTION_STATEMENT))
            {
                result.DropLast();
            }

            // Closes the last transactional run if the loop ended inside one.
            if (isTransactionStarted)
            {
                result.AddScript(END_TRANSACTION_STATEMENT);
            }

            return result;
        }

        internal string Build(SqlServerVersion parserVersion, ParseResult parseResult)
        {
            // Gathers the statements through a fresh ScriptGenerator with default BuildOptions and
            // joins them with BuildResult.
            return BuildResult(parserVersion, parseResult.GetStatements(new ScriptGenerator(), new BuildOptions()), parseResult.AppendSemicolon);
        }

        internal string Build(SqlServerVersion parserVersion, BaseExpression expression, bool appendSemicolon)
        {
            // Asks the expression for its alter statements with default build options and joins
            // them with BuildResult.
            return BuildResult(parserVersion, expression.GetAlterStatements(this, new BuildOptions(), false), appendSemicolon);
        }

        internal static string Build(SqlServerVersion parserVersion, BaseExpression expression)
        {
            var scriptGenerator = new ScriptGenerator();
            // A static shortcut that takes the semicolon setting from the expression itself.
            return scriptGenerator.Build(parserVersion, expression, expression.AppendSemicolon);
        }

        /// <summary>
        /// Generate separate statements, but concat the result with provided splitter
        /// </summary>
        /// <param name="buildResult">Sql script statements that builded obtained by calling Build method</param>
        /// <returns>Split scripts</returns>
        public static string GenerateBatch(BuildResutCollection buildResult)
        {
            // split result row - let each row be separate statement in script
            var res = buildResult.Select(res1 => res1.ToString());

            // The separator is newline, GO, newline, with no GO after the last entry. For entries
            // "A" and "B" on Windows the result is "A\r\nGO\r\nB".
            return string.Join(string.Format("{0}{1}{0}", Environment.NewLine, BATCH_SPLITTER), res);
        }

        public static IEnumerable<string> SplitBatch(string script, SqlServerVersion requiredSqlVersion)
        {
            // A script with syntax errors throws ParseException before anything is split.
            var fragment = ParseScript(SqlHandlersFactory.CreateTSqlParser(requiredSqlVersion), script);

            var generator = SqlHandlersFactory.CreateDomGenerator(requiredSqlVersion);

            var scriptStruct = fragment as TSqlScript;
            // A parsed script is normally a TSqlScript. Any other fragment is rendered whole as a
            // single entry.
            if (scriptStruct == null)
            {
                // No semicolon is appended here, because the default of the private Build overload
                // is false.
                return new[] { Build(generator, fragment) };
            }

            // split result row - let each row be separate statement in script
            return scriptStruct.Batches.Select(sqlBatch => Build(generator, sqlBatch)).ToList();
        }

        #endregion

        #region Parse methods

        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it renders each statement on
        /// its own line and trims every trailing CR and LF character, including any the last
        /// statement already ended with.
        /// </summary>
        private static string BuildResult(SqlServerVersion requiredSqlVersion, TSqlFragment[] statements, bool appendSemicolon)
        {
            if (statements == null || statements.Length == 0)
            {
                return string.Empty;
            }

            var generator = SqlHandlersFactory.CreateDomGenerator(requiredSqlVersion);

            var resBuilder = new StringBuilder();
            foreach (var sctatement in statements)
            {
                var sql = Build(generator, sctatement, appendSemicolon);
                resBuilder.AppendLine(sql);
            }

            return resBuilder.ToString().TrimEnd(Environment.NewLine.ToCharArray());
        }

        private SqlFragmentVisitor CreateVisitor(ParseOptions options1)
        {
            // Binds the visitor to this generator and to the options' default database and schema,
            // so unqualified names get those defaults.
            return new SqlFragmentVisitor(this, options1.DefaultDatabase, options1.DefaultSchema);
        }

        private bool IsAnyName(IObjectName name)
        {
            return name is AnyFullTextIndexName;
        }

        /// <summary>
        /// For each collected pair, the result owning the any-name dependency gains a direct
        /// dependency on every full-text-index creation that depends on the same table. The
        /// placeholder dependency is removed only if at least one creation matched. Otherwise it
        /// stays and sorting later treats it as expected to exist. The input list is changed in
        /// place and returned.
        /// </summary>
        private List<ParseResult> ResolveAnyNameDependencies(List<ParseResult> parseResults, List<KeyValuePair<IObjectName, ParseResult>> anyNameDict)
        {
            foreach (var kvp in anyNameDict)
            {
                if (!(kvp.Key is AnyFullTextIndexName))
                {
                    throw new NotImplementedException();
                }

                // The set of full-text-index creations is recomputed for every pair, and a pair is
                // skipped when none exist.
                var createMainExprs = parseResults.Where(exp => exp.MainExpression is CreateFullTextIndexExpression)
                    .Select(exp => exp.MainExpression).ToArray();
                if (!createMainExprs.Any())
                {
                    continue;
                }
                var anyName = (AnyFullTextIndexName)kvp.Key;
                var select = kvp.Value;
                var hasTableNameMatch = false;
                foreach (var createIndex in createMainExprs)
                {
                    if (createIndex.Dependencies.FirstOrDefault(d => d.Name.Equals(anyName.TableName)) != null)
                    {
                        select.AddDependency(new DependentExpression(createIndex));
                        hasTableNameMatch = true;
                    }
                }

                if (hasTableNameMatch)
                {
                    select.RemoveDependencyByName(anyName);
                }
            }

            return parseResults;
        }

        /// <summary>
        /// Create bi-directional relationship for corresponding expressions to be child of his child
        /// </summary>
        /// <param name="statements"></param>
        private void FlipDropInterDependencies(List<ParseResult> statements)
        {
            // visited is shared with the recursive overload, so each result is walked and cleared
            // at most once.
            var visited = new List<ParseResult>();
            var dropsDictionary = new Dictionary<IObjectName, ParseResult>();

            // assign drop statements to the dictionary with simple names
            // simple names are separated by schema and database names because
            // drop of table should follow drop of index, but we are unable to detect
            // table name of index without db connection
            foreach (var parseResult in statements)
            {
                // Drop results register the names they provide and their own name. Other results
                // register only provided names whose statement type is Drop. A simple name
                // registered twice throws ParseException from AddToDictionaries.
                if (parseResult.StatementType == StatementType.Drop)
                {
                    foreach (var dependentExpression in parseResult.Provided)
                    {
                        AddToDictionaries(parseResult, dependentExpression.Name, dropsDictionary);
                    }

                    // The own name is registered unless that same key was already added from
                    // Provided.
                    if (!dropsDictionary.ContainsKey(parseResult.Name))
                    {
                        AddToDictionaries(parseResult, parseResult.Name, dropsDictionary);
                    }
                }
                // find out statements that drop dependency, but not drop statements
                else
                {
                    foreach (var dropDependency in parseResult.Provided.Where(p => p.Name.StatementType == StatementType.Drop))
                    {
                        AddToDictionaries(parseResult, dropDependency.Name, dropsDictionary);
                    }
                }
            }

            foreach (var statement in statements)
            {
                // Results without dependencies have nothing to reverse and are skipped at this
                // level.
                if (!statement.Dependencies.Any() || visited.Contains(statement))
                {
                    continue;
                }

                visited.Add(statement);

                // go deep to the dependent branch
                FlipDropInterDependencies(visited, statement, dropsDictionary);

                // clear dependencies to avoid inadvertent dependency calculation
                if (statement.StatementType == StatementType.Drop)
                {
                    // Once its dependencies have been turned into edges on the drops it named, a
                    // drop's own list is cleared, so sorting does not also order it after them.
                    statement.ClearDependencies();
                }
            }
        }

        private void FlipDropInterDependencies(List<ParseResult> visited, ParseResult parentDropStatement, Dictionary<IObjectName, ParseResult> dropStatements)
        {
            foreach (var dependentExpression in parentDropStatement.Dependencies)
            {
                // The provider is looked up by the dependency's simple names, the same keys
                // AddToDictionaries stored.
                var dependency = FindDependency(dropStatements, dependentExpression.Name.EvalSimpleNames().ToArray());
                if (dependency == null)
                {
                    continue;
                }

                // Each drop is recursed into only once, which also stops endless recursion when
                // drops depend on each other in a loop.
                if (!visited.Contains(dependency))
                {
                    visited.Add(dependency);

                    FlipDropInterDependencies(visited, dependency, dropStatements);

                    // clear dependencies to avoid inadvertent dependency calculation
                    if (dependency.StatementType == StatementType.Drop)
                    {
                        dependency.ClearDependencies();
                    }
                }

                // The reversed edge is added even when the provider was visited earlier, so every
                // parent that names it is recorded.
                dependency.AddDependency(new DependentExpression(parentDropStatement.Name));
            }
        }

        private IList<ParseResult> Parse(TSqlParser parser, ScriptSource source, ParseOptions options, Func<ParseOptions, BaseSqlFragmentVisitor> createVisitor)
        {
            // FirstScript is always parsed; SecondScript is optional.
            var firsts = ParseScript(parser, source.FirstScript, options, createVisitor);
            if (source.SecondScript == null)
            {
                // With a single script, each expression is wrapped on its own and the source's
                // ConvertToAlter flag is passed on.
                return firsts.Select(e => new ParseResult(e, source.ConvertToAlter)).ToList();
            }

            var seconds = ParseScript(parser, source.SecondScript, options, createVisitor);

            // With two scripts, the evaluator pairs expressions from both and builds the results.
            return CorrespondingExpressionsEvaluator.Evaluate(options.RequiredSqlVersion, this, firsts, seconds);
        }

        private static IList<BaseExpression> ParseScript(TSqlParser parser, string script, ParseOptions options, Func<ParseOptions, BaseSqlFragmentVisitor> createVisitor)
        {
            var fragment = ParseScript(parser, script);

            var visitor = createVisitor(options);
            // The visitor walks the whole tree and collects what it recognises in its Expressions
            // list.
            fragment.Accept(visitor);
            return visitor.Expressions;
        }

        private static TSqlFragment ParseScript(TSqlParser parser, string script)
        {
            TSqlFragment fragment;
            using (var reader = new StringReader(script))
            {
                IList<ParseError> errors;
                fragment = parser.Parse(reader, out errors);

                // Any parse error stops processing, and all errors are carried in one
                // ParseException.
                if (errors.Count > 0)
                {
                    throw new ParseException(errors);
                }
            }

            return fragment;
        }

        /// <summary>
        /// Depth-first sort where every result follows the results it depends on. Unresolved
        /// dependencies become ExpectedExistenceOfExpression placeholders that take part in the
        /// sort and are filtered out afterwards. Non-transactional results are then moved by the
        /// rules below.
        /// </summary>
        private List<ParseResult> SortByDependencies(List<ParseResult> parseResults)
        {
            // put providers to the dictionary , so later we can use it to quick find providers for given dependencies
            var providersDictionary = new Dictionary<IObjectName, ParseResult>();

            // to avoid 'alter table set no transaction' to be first item (because it not depends on anything) we should insert it after transactional statements, that depends on this values. so we have to mark them first.
            var nonTransactionalDictionary = new Dictionary<ParseResult, List<ParseResult>>();
            foreach (var parseResult in parseResults)
            {
                foreach (var provide in parseResult.Provided)
                {
                    AddToDictionaries(parseResult, provide.Name, providersDictionary);
                }

                // Only Create and Drop results register their own name and are tracked as possibly
                // non-transactional.
                if (parseResult.StatementType == StatementType.Create ||
                    parseResult.StatementType == StatementType.Drop)
                {
                    if (parseResult.Name != null)
                    {
                        if (!providersDictionary.ContainsKey(parseResult.Name))
                        {
                            AddToDictionaries(parseResult, parseResult.Name, providersDictionary);
                        }

                        if (!parseResult.AllowsTransaction)
                        {
                            nonTransactionalDictionary.Add(parseResult, new List<ParseResult>());
                        }
                    }
                }
            }

            var res = new List<ParseResult>();
            var visited = new HashSet<ParseResult>();
            foreach (var parseResult in parseResults)
            {
                // Cycles are treated as errors: throwOnCycle is true.
                Visit(parseResult, visited, res, providersDictionary, nonTransactionalDictionary, true);
            }

            // non expect to exist statements can has different behaviour if statements has dependencies or not. don't reorder them
            var expectToExistStatements = res.Where(s =>
                !(s.MainExpression is ExpectedExistenceOfExpression)).ToList();

            // The insertion point for results moved to the front. It grows so they keep their
            // relative order.
            var childNonTransactionalDependenciesMoveIndex = 0;
            foreach (var parseResult in nonTransactionalDictionary)
            {
                // Three cases are handled. With no dependents and only placeholder dependencies
                // (or none), the result goes to the end. With dependents and only placeholder
                // dependencies, it goes to the front. With no dependents and a real dependency, it
                // goes to the end. A result with both dependents and real dependencies keeps its
                // place.
                if (parseResult.Value.Count == 0 && parseResult.Key.Dependencies.All(d => d.IsExpectedToExistDependency))
                {
                    // create statement is non transactional but doesn't have any depending. move to the end
                    expectToExistStatements.Remove(parseResult.Key);
                    expectToExistStatements.Add(parseResult.Key);
                    continue;
                }

                if (parseResult.Value.Count > 0 && parseResult.Key.Dependencies.All(d => d.IsExpectedToExistDependency))
                {
                    // alter statement is non transactionaland has dependency. Should be first;
                    expectToExistStatements.Remove(parseResult.Key);
                    expectToExistStatements.Insert(childNonTransactionalDependenciesMoveIndex, parseResult.Key);
                    childNonTransactionalDependenciesMoveIndex++;
                    continue;
                }

                if (parseResult.Value.Count == 0 && !parseResult.Key.Dependencies.All(d => d.IsExpectedToExistDependency))
                {
                    // create statement is non transactional and has dependency. Should be last;
                    expectToExistStatements.Remove(parseResult.Key);
                    expectToExistStatements.Add(parseResult.Key);
                }
            }

            // alter table set no transaction shouldn't be first item, put it after transactional create statements that depends on it
            var noTransactionAlters = expectToExistStatements.Where(s => !s.AllowsTransaction && s.StatementType == StatementType.Alter).ToList();
            expectToExistStatements = expectToExistStatements.Where(s => s.AllowsTransaction || (!(s.StatementType == StatementType.Alter)))
                .ToList();
            expectToExistStatements.AddRange(noTransactionAlters);

            return expectToExistStatements;
        }

        /// <summary>
        /// Maps every simple name of objectName to parseResult. If a simple name is already
        /// present, a ParseException naming the object is thrown, so one object can have only one
        /// provider per parse.
        /// </summary>
        private static void AddToDictionaries(ParseResult parseResult, IObjectName objectName, Dictionary<IObjectName, ParseResult> objectsDictionary)
        {
            foreach (var simpleName in objectName.EvalSimpleNames())
            {
                // in single script one object can be created by one create statement!!
                if (objectsDictionary.ContainsKey(simpleName))
                {
                    throw new ParseException(
                        string.Format("{0} : {1}", Resources.Script_can_contain_only_one_create_statement_for_same_object,
                            objectName));
                }

                objectsDictionary.Add(simpleName, parseResult);
            }
        }

        /// <summary>
        /// A result that is visited but not yet in sorted is still on the recursion stack, so
        /// meeting it again means a cycle. Dependencies are added before the result, giving
        /// post-order.
        /// </summary>
        private static void Visit(ParseResult parseResult, HashSet<ParseResult> visited, List<ParseResult> sorted,
                                  Dictionary<IObjectName, ParseResult> parseResultsDictionary,
                                  Dictionary<ParseResult, List<ParseResult>> nonTransactionalDictionary, bool throwOnCycle)
        {
            if (visited.Contains(parseResult))
            {
                if (throwOnCycle && !sorted.Contains(parseResult))
                {
                    throw new ParseException(string.Format(Resources.Cyclic_dependency_found_on__0_, parseResult.Name));
                }

                return;
            }

            visited.Add(parseResult);

            // ProcessDependencies also rewrites dependency names and may add placeholders to the
            // dictionary.
            var dependencies = ProcessDependencies(parseResultsDictionary, parseResult);
            foreach (var dependency in dependencies)
            {
                Visit(dependency, visited, sorted, parseResultsDictionary, nonTransactionalDictionary, throwOnCycle);

                // Records parseResult, once, as a dependent of each non-transactional dependency;
                // the rules in SortByDependencies use these lists.
                if (!dependency.AllowsTransaction)
                {
                    var dependantList = nonTransactionalDictionary[dependency];
                    if (!dependantList.Contains(parseResult))
                    {
                        dependantList.Add(parseResult);
                    }
                }
            }

            sorted.Add(parseResult);
        }

        private static List<ParseResult> ProcessDependencies(Dictionary<IObjectName, ParseResult> parseResultsDictionary, ParseResult item)
        {
            var res = new List<ParseResult>();

            // Iterates over a copy of the dependencies.
            foreach (var dependency in item.Dependencies.ToList())
            {
                var dependencyNames = dependency.Name.EvalSimpleNames().ToArray();
                var providedParseResult = FindDependency(parseResultsDictionary, dependencyNames);

                if (providedParseResult != null)
                {
                    res.Add(providedParseResult);

                    var dependencyExpression = dependency as DependentExpression;
                    if (dependencyExpression != null)
                    {
                        // depending object can be created with different name
                        dependencyExpression.Name = providedParseResult.Name;
                    }
                }
                else
                {
                    // Because FindDependency found none of these simple names, the Add calls
                    // cannot collide. Registering the placeholder lets later dependencies on the
                    // same object reuse it.
                    var expectedItem = new ParseResult(new ExpectedExistenceOfExpression(dependency.Name), false);
                    foreach (var simpleName in dependencyNames)
                    {
                        parseResultsDictionary.Add(simpleName, expectedItem);
                    }
                    res.Add(expectedItem);

                    // The flag feeds the "all dependencies expected to exist" rules in
                    // SortByDependencies.
                    dependency.IsExpectedToExistDependency = true;
                }
            }


            return res;
        }

        private static ParseResult FindDependency(Dictionary<IObjectName, ParseResult> parseResultsDictionary, IObjectName[] simpleNames)
        {
            // The first simple name, in the order EvalSimpleNames gives, that has a provider wins.
            // Returns null when none has one.
            return simpleNames.Where(parseResultsDictionary.ContainsKey).Select(name => parseResultsDictionary[name]).FirstOrDefault();
        }

        private static string Build(SqlScriptGenerator generator, TSqlFragment statement, bool appendSemicolon = false)
        {
            string script;

            generator.GenerateScript(statement, out script);
            // A statement is treated as a comment only when the rendered text begins with "--".
            if (appendSemicolon && !IsComment(script) && !script.EndsWith(SEMICOLON))
            {
                script += SEMICOLON;
            }

            return script;
        }

        private static bool IsComment(string script)
        {
            return script.StartsWith("--");
        }

        #endregion

        #region Hardcoded changes applied to sorted collection

        private static void ApplyHardCodedChanges(List<ParseResult> parseResults)
        {
            ConstraintsAndAlterColumns(parseResults);
        }

        /// <summary>
        /// Groups three sets by table. The first is constraint drops and results providing created
        /// constraints. The second is created constraints. The third is results touching columns
        /// through Drop or Alter names. For every table that has column results, created
        /// constraints come to depend on those results, and those results depend on the constraint
        /// drops. This gives the order: drop constraint, change column, create constraint.
        /// </summary>
        private static void ConstraintsAndAlterColumns(List<ParseResult> parseResults)
        {
            // SEE DEV 261
            var removedDefaultConstraints = SelectProvidersOfType(parseResults, StatementType.Drop, StatementType.Create, ObjectType.TableConstraint);
            var addedDefaultConstraints = SelectProvidersOfType(parseResults, StatementType.Create, objectType: ObjectType.TableConstraint)
                .Where(p => p.StatementType == StatementType.Create).ToList();
            var alteredColumns = SelectProvidersOfType(parseResults, StatementType.Drop, StatementType.Alter, ObjectType.TableColumn);

            // Nothing is linked without at least one column result and at least one constraint on
            // either side.
            if ((removedDefaultConstraints.Count == 0 && addedDefaultConstraints.Count == 0) || alteredColumns.Count == 0)
            {
                return;
            }

            // Despite its name, removedDefaultDictionary holds the column results grouped by
            // table. Each grouped item exposes its result through Entry.
            var removedDefaultDictionary = BaseExpression.CreateListDictionary<SchemaLevelName, ParseResult>(alteredColumns, GetConstraintKey);
            var addedDefaultDictionary = BaseExpression.CreateListDictionary<SchemaLevelName, ParseResult>(addedDefaultConstraints, GetConstraintKey);
            var removedDefaultConstraintDictionary = BaseExpression.CreateListDictionary<SchemaLevelName, ParseResult>(removedDefaultConstraints, GetConstraintKey);

            // if we have both then we need to set dependency between alters and removed constraints
            // if we haven't removed set dependency between added and alters

            foreach (var pair in removedDefaultDictionary)
            {
                if (addedDefaultDictionary.ContainsKey(pair.Key))
                {
                    foreach (var alterEntry in addedDefaultDictionary[pair.Key])
                    {
                        foreach (var dropEntry in pair.Value)
                        {
                            alterEntry.Entry.AddDependency(new DependentExpression(dropEntry.Entry.Name));
                        }
                    }
                }

                if (removedDefaultConstraintDictionary.ContainsKey(pair.Key))
                {
                    var alterConstraints = removedDefaultConstraintDictionary[pair.Key];
                    foreach (var dropEntry in pair.Value)
                    {
                        foreach (var dropEntry1 in alterConstraints)
                        {
                            dropEntry.Entry.AddDependency(new DependentExpression(dropEntry1.Entry.Name));
                        }
                    }
                }
            }
        }

        private static SchemaLevelName GetConstraintKey(int index, ParseResult constraint)
        {
            // The index argument is ignored; the key depends only on the result's name.
            return GetTableName(constraint.Name);
        }

        /// <summary>
        /// Table-level names map to their table, and schema-level names map only when they name a
        /// table. Any other name throws NotImplementedException. Keys always carry Create and
        /// Table, so names that differ only in statement type produce the same values in those
        /// fields.
        /// </summary>
        private static SchemaLevelName GetTableName(IObjectName name)
        {
            if (name is TableLevelName)
            {
                var colLevel = (TableLevelName)name;
                return new SchemaLevelName(StatementType.Create, ObjectType.Table, colLevel.Database, colLevel.Schema, colLevel.Table);
            }

            if (name is SchemaLevelName)
            {
                var schemaName = (SchemaLevelName)name;
                if (schemaName.ObjectType == ObjectType.Table)
                {
                    return new SchemaLevelName(StatementType.Create, ObjectType.Table, schemaName.Database, schemaName.Schema, schemaName.ObjectName);
                }
            }

            throw new NotImplementedException();
        }
        #endregion
    }
}
