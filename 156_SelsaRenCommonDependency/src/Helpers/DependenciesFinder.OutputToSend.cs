/*
 * Walks parsed SQL syntax trees and collects the objects and columns that statement parts depend
 * on: OUTPUT and OVER clauses, function calls, PIVOT, PRINT, RETURN, RECEIVE, SEND, REFERENCES,
 * rowset functions, search conditions, select lists and whole query expressions. Each method
 * locates child nodes by grammar symbol through ParsedTreeHelper or the token's own search
 * methods, passes them to sibling finders such as FindDependencyInExpression, and merges the
 * returned DependencyArray lists into a new array for its caller. Query expressions are the
 * recursive centre: FindDependencyInQueryExpression raises the shared selectLevel counter and
 * opens a dataSourceCollector level on entry, then closes both on exit. Unions and subqueries in
 * search conditions re-enter it, so every nested query gets its own level. Name matching goes
 * through dbInfo.IdComparator, and select-item aliases and fail columns are recorded on the top
 * internalDeps entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.Dependency.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Dependency.Helpers
{
    partial class DependenciesFinder
    {
        /// <summary>
        /// Splits an OUTPUT clause into two groups. References to the INSERTED or DELETED
        /// pseudo-tables become column dependencies of mainDep. Everything else is returned, plus
        /// the INTO target as a select dependency. For example, if the expression inserted.Id
        /// yields a dependency whose InternalSchemaName is INSERTED, then Id is appended to
        /// mainDep.Columns and is not returned. A reference such as t.Name is returned unchanged.
        /// </summary>
        private DependencyArray FindDependencyInOutput(NonterminalToken outputClause, Dependency mainDep)
        {
            DependencyArray Result = new DependencyArray();
            // When no column-list node is found, the expression scan is skipped entirely, but the
            // INTO target below is still checked.
            NonterminalToken exprItem = ParsedTreeHelper.FindToken(outputClause, (Int32)Sql.OUTPUT__COLUMN_ALIAS__COMMA__OUTPUT_COLUMN_ITEM__OUTPUT_COLUMN_LIST, false) as NonterminalToken;
            if (exprItem != null)
            {
                // Both column-list productions are passed to FindTokens, the one with a plain
                // alias and the one with an AS alias in angle brackets, so both list shapes are
                // handled alongside the EXPRESSION target.
                List<Int32> terminals = new List<Int32>();
                terminals.Add((Int32)Sql.OUTPUT__COLUMN_ALIAS__COMMA__OUTPUT_COLUMN_ITEM__OUTPUT_COLUMN_LIST);
                terminals.Add((Int32)Sql.OUTPUT__COLUMN_ALIAS__AS__START_ANGLE_BRAKET__IDENTIFIER__END_ANGLE_BRAKET__COMMA__OUTPUT_COLUMN_ITEM__OUTPUT_COLUMN_LIST);

                List<Token> inserted =
                    ParsedTreeHelper.FindTokens(exprItem, (Int32)Sql.EXPRESSION, terminals, null);

                foreach (NonterminalToken item in inserted)
                {
                    foreach (Dependency dep in FindDependencyInExpression(item, true))
                    {
                        // The $ACTION pseudo-column names no table or column, so it is dropped
                        // before the INSERTED/DELETED test.
                        if (dbInfo.IdComparator.CompareString(dep.ObjectName, "$ACTION"))
                            continue;
                        if (dbInfo.IdComparator.CompareString(dep.InternalSchemaName, "INSERTED") || dbInfo.IdComparator.CompareString(dep.InternalSchemaName, "DELETED"))
                        {
                            // When there is no main dependency, INSERTED/DELETED references are
                            // discarded rather than returned as ordinary dependencies.
                            if (mainDep != null)
                                mainDep.Columns.Add(dbInfo.CreateColumnDependency(dep.ObjectName));
                        }
                        else
                            Result.Add(dep);
                    }
                }
            }

            NonterminalToken Into = (NonterminalToken)ParsedTreeHelper.FindToken(outputClause, (Int32)Sql.table_or_view_name__opt, false);
            if (Into != null)
            {
                NonterminalToken tm = (NonterminalToken)ParsedTreeHelper.FindToken(Into, (Int32)Sql.IDENTIFIER, false);
                if (tm != null)
                {
                    // Only the first IDENTIFIER under the INTO target is recorded, typed as a
                    // select dependency.
                    Result.Add(CreateDependency(tm.Text, DependencyType.select));
                }
            }

            return Result;
        }

        /// <summary>
        /// Collects dependencies from an OVER clause. The partition expression list is gathered
        /// first and the ORDER BY part second, and the two results are concatenated in that order.
        /// Either part may be absent, and an empty array is returned when neither is present.
        /// </summary>
        private DependencyArray FindDependencyInOver(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();
            Token t = ParsedTreeHelper.FindToken(root, (Int32)Sql.EXPR_LIST, false);
            if (t != null)
            {
                Result.AddRange(FindDependencyInExprList((NonterminalToken)t));
            }

            t = ParsedTreeHelper.FindToken(root, (Int32)Sql.ORDER_BY_CLAUSE, false);
            if (t != null)
            {
                Result.AddRange(FindDependencyInOrderBy((NonterminalToken)t));
            }
            return Result;
        }

        /// <summary>
        /// Scans the arguments of a built-in function. For DATEADD, DATEDIFF, DATENAME and
        /// DATEPART, the first argument is a date-part keyword and not a column, so the loop starts
        /// at index 1. For example, with DATEDIFF(day, o.Start, o.End), tokens[0] (day) is skipped
        /// and tokens 1 and 2 are scanned. The name match is case-insensitive because of
        /// ToUpperInvariant. Any other function name falls back to the generic parameter scan.
        /// </summary>
        private DependencyArray FindDependencyInParametersInternalFunction(NonterminalToken exprParameters, String funcName)
        {
            DependencyArray Result = new DependencyArray();
            List<Int32> nonTerminals = new List<Int32>();
            nonTerminals.Add((Int32)Sql.PLUS_EQUALS_item___opt);
            nonTerminals.Add((Int32)Sql.RESERVED_KEYWORD);
            List<Token> tokens;
            switch (funcName.ToUpperInvariant())
            {
                case "DATEADD":
                case "DATEDIFF":
                case "DATENAME":
                case "DATEPART":
                    tokens = ParsedTreeHelper.FindTokens(exprParameters, (Int32)Sql.EXPRESSION, nonTerminals, null);
                    for (int i = 1; i < tokens.Count; i++)
                    {
                        Result.AddRange(FindDependencyInExpression((NonterminalToken)tokens[i], true));
                    }
                    break;
                default:
                    Result.AddRange(FindDependencyInExprParameters(exprParameters));
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Handles a PARSE-style call with three optional parts: the parenthesised value
        /// expression, the target SQL type and an OVER clause. Each part is appended in that order
        /// when its node is present, and a missing part contributes nothing.
        /// </summary>
        private DependencyArray FindDependencyInParseFunction(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();

            NonterminalToken expr = root.FindTokenNonRecursive(new Int32[] { (Int32)Sql.LEFT_PAREN__ScalarExpression__RIGHT_PAREN }) as NonterminalToken;
            if (expr != null)
            {
                Result.AddRange(FindDependencyInExpression(expr, true));
            }

            NonterminalToken dataType = root.FindTokenNonRecursive(new Int32[] { (Int32)Sql.SqlTypes }) as NonterminalToken;
            if (dataType != null)
            {
                Result.AddRange(FindDependencyInSqlTypes(dataType));
            }

            NonterminalToken over = root.FindTokenNonRecursive(new Int32[] { (Int32)Sql.OVER_CLAUSE }) as NonterminalToken;
            if (over != null)
            {
                Result.AddRange(FindDependencyInOver(over));
            }

            return Result;
        }

        /// <summary>
        /// Handles percentile-style calls from three optional parts: the parenthesised argument,
        /// every expression inside the WITHIN GROUP part, and an OVER clause. Results are appended
        /// in that order.
        /// </summary>
        private DependencyArray FindDependencyInPercentileFunctions(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();

            NonterminalToken expr = root.FindTokenNonRecursive(new Int32[] { (Int32)Sql.LEFT_PAREN__ScalarExpression__RIGHT_PAREN }) as NonterminalToken;
            if (expr != null)
            {
                Result.AddRange(FindDependencyInExpression(expr, true));
            }

            NonterminalToken exprlist = root.FindTokenNonRecursive(new Int32[] { (Int32)Sql.WITHIN_GROUP_OPT }) as NonterminalToken;

            if (exprlist != null)
            {
                // find all order by statments
                foreach (NonterminalToken expression in exprlist.FindTokens(new Int32[] { (Int32)Sql.EXPRESSION }, null, new Int32[] { (Int32)Sql.EXPRESSION }))
                {
                    Result.AddRange(FindDependencyInExpression(expression, true));
                }
            }

            NonterminalToken over = root.FindTokenNonRecursive(new Int32[] { (Int32)Sql.OVER_CLAUSE }) as NonterminalToken;

            if (over != null)
            {
                Result.AddRange(FindDependencyInOver(over));
            }

            return Result;
        }

        /// <summary>
        /// Gathers dependencies for a PIVOT clause. The aggregate function call goes through
        /// FindDependencyInQualifiedFunction, and the first IDENTIFIER becomes a dependency with
        /// type None. The identifiers in the IN list are not treated as dependencies; their text is
        /// returned through supposedColumns for the caller.
        /// </summary>
        private DependencyArray FindDependencyInPivotClause(NonterminalToken pivotClause, out List<String> supposedColumns)
        {
            DependencyArray Result = new DependencyArray();
            // The out list is assigned before any search, so the caller always receives a list,
            // which is empty when there is no IN list.
            supposedColumns = new List<String>();

            NonterminalToken operatorObject = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, (Int32)Sql.QUALIFIED_FUNCTION, false);
            if (operatorObject != null)
            {
                Result.AddRange(FindDependencyInQualifiedFunction(operatorObject));
            }

            operatorObject = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, (Int32)Sql.IDENTIFIER, false);
            if (operatorObject != null)
            {
                Result.Add(CreateDependency(operatorObject.Text, DependencyType.None));
            }

            operatorObject = (NonterminalToken)ParsedTreeHelper.FindToken(pivotClause, (Int32)Sql.IN_operator___identifier___list, false);
            if (operatorObject != null)
            {
                List<Int32> nonTerminals = new List<Int32>();
                nonTerminals.Add((Int32)Sql.IN_operator___identifier___list);

                // Only IDENTIFIER tokens under the IN list are taken, so each pivot value
                // contributes exactly its text to supposedColumns.
                List<Token> columns = ParsedTreeHelper.FindTokens(operatorObject, (Int32)Sql.IDENTIFIER, nonTerminals, null);
                foreach (Token column in columns)
                {
                    supposedColumns.Add(column.Text);
                }
            }

            return Result;
        }

        /// <summary>
        /// Returns the dependencies of the first expression in a PRINT-like node. When no
        /// expression exists it returns an empty array rather than null.
        /// </summary>
        private DependencyArray FindDependencyInPrintStatement(NonterminalToken root)
        {
            DependencyArray Result;

            NonterminalToken expr = (NonterminalToken)ParsedTreeHelper.FindToken(root, (Int32)Sql.EXPRESSION, false);
            if (expr != null)
            {
                Result = FindDependencyInExpression(expr, true);
            }
            else
            {
                Result = new DependencyArray();
            }

            return Result;
        }

        /// <summary>
        /// Handles a procedure body that is either an external name or a list of method signatures.
        /// When an identifier exists, it is split by CreateDependency. Only when that split yields
        /// a database part is that part turned into a new assemblyObject dependency. With fewer
        /// parts nothing is added. Without an identifier, the parameterised method names and
        /// user-defined function signatures are each passed to FindDependencyInOperator.
        /// </summary>
        private DependencyArray FindDependencyInProcedureImplementation(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();

            Token t = ParsedTreeHelper.FindToken(root, (Int32)Sql.IDENTIFIER, false);
            if (t != null)
            {
                // The dependency created here is used only to read its DatabaseName; the
                // dependency itself is not added to the result.
                Dependency d = CreateDependency(t.Text, DependencyType.assemblyObject);
                if (d.DatabaseName != null)
                {
                    Result.Add(CreateDependency(d.QuotedDatabaseName, DependencyType.assemblyObject));
                }
            }
            else
            {
                List<Int32> nonTerminals = new List<Int32>();
                nonTerminals.Add((Int32)Sql.LEFT_PAREN__function__parameter__comma___identifier__RIGHT_PAREN);
                foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(root, (Int32)Sql.method__name_with_parameters, nonTerminals, null))
                {
                    Result.AddRange(FindDependencyInOperator(item));
                }

                // The same list is reused, so it must be cleared first; otherwise the earlier
                // production would still be passed to the second search.
                nonTerminals.Clear();
                nonTerminals.Add((Int32)Sql.LEFT_PAREN__variable_declaration_comma_list__RIGHT_PAREN);
                foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(root, (Int32)Sql.user_defined_function_identifier__parameter_list, nonTerminals, null))
                {
                    Result.AddRange(FindDependencyInOperator(item));
                }

            }

            return Result;
        }

        /// <summary>
        /// Resolves a function call or a plain name. For a function, the name is added as an
        /// execute dependency unless it is a built-in function, and then parameters and any OVER
        /// clause are scanned. A schema part equal to $PARTITION marks a partition function, which
        /// is moved to the default schema. When the node is not a function, the first identifier is
        /// returned with type None.
        /// </summary>
        private DependencyArray FindDependencyInQualifiedFunction(NonterminalToken token)
        {
            DependencyArray Result = new DependencyArray();

            Token t = ParsedTreeHelper.FindToken(token, (Int32)Sql.IDENTIFIER, false);
            if (IsFunction(token))
            {
                // This stays false when there is no identifier or the $PARTITION path is taken, so
                // in those cases the parameters go through the generic scan.
                Boolean isBuildInFunction = false;
                if (t != null)
                {
                    Dependency dependency = CreateDependency(t.TextWithGarbageNonComment, DependencyType.execute);
                    // The comparison uses dbInfo.IdComparator, so $PARTITION matches under
                    // whatever case rules that comparator applies.
                    if (dbInfo.IdComparator.Compare(dependency.SchemaName, "$PARTITION") == 0)
                    {
                        dependency.SchemaName = dbInfo.DefaultSchema;
                        dependency.ObjectType = ItemClass.PartitionFunction;
                        Result.Add(dependency);
                    }
                    else
                    {
                        isBuildInFunction = BuildInFunctionsList.IsBuildInFunction(t.Text, dbInfo.IdComparator);
                        if (!isBuildInFunction)
                        {
                            // A schema-qualified name whose object part matches a known method
                            // name, and which does not exist as a parsed object, is read as a
                            // method call on a column. For example, a.b(), where b is a listed
                            // method and a.b is not a known object. It is then converted and
                            // recreated as a column dependency.
                            if (dependency.IsParsedSchemaName && BuildInFunctionsList.IsMethod(dependency.ObjectName, dbInfo.IdComparator) && !dbInfo.ExistsParsedObject(dependency))
                            {
                                dependency.ConvertToColumn();
                                dependency = CreateDependency(dependency.ToString(), DependencyType.columnDependency);
                            }
                            Result.Add(dependency);
                        }
                    }
                }

                Token o = ParsedTreeHelper.FindToken(token, (Int32)Sql.OPTIONAL_PARAMETER_LIST, false);
                if (o != null)
                {
                    DependencyArray dependencyPar = new DependencyArray();
                    // Built-in functions use the argument scan that skips the date-part keyword;
                    // all other functions use the generic parameter scan.
                    if (isBuildInFunction)
                        dependencyPar.AddRange(FindDependencyInParametersInternalFunction((NonterminalToken)o, t.Text));
                    else
                        dependencyPar.AddRange(FindDependencyInExprParameters((NonterminalToken)o));
                    foreach (Dependency dep in dependencyPar)
                    {
                        // A parameter dependency whose kind was left open is treated as a column
                        // reference, because it appears as an argument value.
                        if (dep.DependencyType == DependencyType.None)
                            dep.DependencyType = DependencyType.columnDependency;
                        Result.Add(dep);
                    }

                }

                Token ov = ParsedTreeHelper.FindToken(token, (Int32)Sql.OVER_CLAUSE, false);
                if (ov != null)
                {
                    Result.AddRange(FindDependencyInOver((NonterminalToken)ov));
                }
            }
            else
            {
                Result.Add(CreateDependency(t.Text, DependencyType.None));
            }

            return Result;
        }

        /// <summary>
        /// Collects dependencies for one query expression and the queries nested in it. It first
        /// handles the UNION on the top specification. It then descends through directly nested
        /// QUERY_SPECIFICATION nodes, handling each level's UNION, and stops at the innermost one.
        /// The clauses of that innermost specification are then processed: INTO, FROM, select list,
        /// WHERE, GROUP BY, HAVING, ORDER BY and TOP. When columnArrange is true, each clause is
        /// merged through dataSourceCollector.CopyDependencyWithArrange instead of AddRange.
        /// </summary>
        private DependencyArray FindDependencyInQueryExpression(NonterminalToken root, Boolean columnArrange)
        {
            // The incremented level is kept in a local so that RemoveLevel at the end closes this
            // call's level, even though nested calls change selectLevel in between.
            Int64 local = ++selectLevel;

            dataSourceCollector.AddLevel();

            DependencyArray Result = new DependencyArray();
            NonterminalToken qs;

            // If root is itself a specification it is used directly; otherwise the search is made
            // with the flag set to true.
            if (root.Symbol.Index == (Int32)Sql.QUERY_SPECIFICATION)
            {
                qs = root;
            }
            else
            {
                qs = (NonterminalToken)ParsedTreeHelper.FindToken(root, (Int32)Sql.QUERY_SPECIFICATION, true);
            }

            if (qs != null)
            {
                //
                // Process the UNION-clause.
                //
                NonterminalToken union = (NonterminalToken)ParsedTreeHelper.FindToken(qs, (Int32)Sql.OPTIONAL__UNION__query_expression, false);
                if (union != null)
                {
                    Result.AddRange(FindDependencyInQueryExpressionUnion(union));
                }

                //
                // Process inner query expressions.
                //
                NonterminalToken inner;
                // Each pass moves qs one level down. For example, with a specification whose child
                // is another specification, the loop steps into the child, processes its UNION if
                // any, and repeats. It exits when no child specification is found, leaving qs at
                // the innermost one.
                while (true)
                {
                    NonterminalToken subqs = (NonterminalToken)ParsedTreeHelper.FindToken(qs, (Int32)Sql.QUERY_SPECIFICATION, false);
                    if (subqs != null)
                    {
                        qs = subqs;
                    }
                    else
                    {
                        break;
                    }

                    union = (NonterminalToken)ParsedTreeHelper.FindToken(qs, (Int32)Sql.OPTIONAL__UNION__query_expression, false);
                    if (union != null)
                    {
                        Result.AddRange(FindDependencyInQueryExpressionUnion(union));
                    }
                }

                inner = (NonterminalToken)ParsedTreeHelper.FindToken(qs, (Int32)Sql.QUERY_SPECIFICATION_INNERS, false);
                if (inner != null)
                {
                    // When the query has a SELECT … INTO, this holds the table created by it.
                    ParsedObject destination = null;

                    NonterminalToken into = (NonterminalToken)ParsedTreeHelper.FindToken(inner, (Int32)Sql.girby_into_clause, false);
                    if (into != null)
                    {
                        NonterminalToken t = (NonterminalToken)ParsedTreeHelper.FindToken(into, (Int32)Sql.table_or_view_name__opt, false);
                        if (t != null)
                        {
                            Token tt = ParsedTreeHelper.FindToken(t, (Int32)Sql.IDENTIFIER, false);
                            if (tt != null)
                            {
                                destination = CreateParsedObject(tt.Text, ItemClass.Table, ParsedObjectUseType.create);
                            }
                        }
                    }

                    // FROM is merged first, so when later clauses are merged with arrangement,
                    // Result already contains the data sources.
                    NonterminalToken from = (NonterminalToken)ParsedTreeHelper.FindToken(inner, (Int32)Sql.from_clause, false);
                    if (from != null)
                    {
                        DependencyArray RFrom = FindDependencyInFrom(from);
                        if (columnArrange)
                        {
                            dataSourceCollector.CopyDependencyWithArrange(ref Result, RFrom);
                        }
                        else
                        {
                            Result.AddRange(RFrom);
                        }
                    }

                    // This list receives the column aliases from the select list and is used to
                    // strip alias references out of the select, WHERE, GROUP BY, HAVING and ORDER
                    // BY results.
                    List<String> aliases = new List<String>();

                    NonterminalToken selectList = (NonterminalToken)ParsedTreeHelper.FindToken(inner, (Int32)Sql.SELECT_LIST, false);
                    if (selectList != null)
                    {
                        DependencyArray RSelect = FindDependencyInSelectList(selectList, ref aliases);
                        DeleteAliases(ref RSelect, aliases);
                        if (columnArrange)
                        {
                            dataSourceCollector.CopyDependencyWithArrange(ref Result, RSelect);
                        }
                        else
                        {
                            Result.AddRange(RSelect);
                        }
                    }

                    NonterminalToken where = (NonterminalToken)ParsedTreeHelper.FindToken(inner, (Int32)Sql.WHERE_CLAUSE, false);
                    if (where != null)
                    {
                        DependencyArray RWhere = FindDependencyInWhere(where);
                        DeleteAliases(ref RWhere, aliases);
                        if (columnArrange)
                        {
                            dataSourceCollector.CopyDependencyWithArrange(ref Result, RWhere);
                        }
                        else
                        {
                            Result.AddRange(RWhere);
                        }
                    }

                    NonterminalToken groupBy = (NonterminalToken)ParsedTreeHelper.FindToken(inner, (Int32)Sql.OPTIONAL__GROUP_BY__clause, false);
                    if (groupBy != null)
                    {
                        DependencyArray RGroupBy = FindDependencyInGroupBy(groupBy);
                        DeleteAliases(ref RGroupBy, aliases);
                        if (columnArrange)
                        {
                            dataSourceCollector.CopyDependencyWithArrange(ref Result, RGroupBy);
                        }
                        else
                        {
                            Result.AddRange(RGroupBy);
                        }
                    }

                    NonterminalToken have = (NonterminalToken)ParsedTreeHelper.FindToken(inner, (Int32)Sql.OPTIONAL__HAVING__clause, false);
                    if (have != null)
                    {
                        DependencyArray RHave = FindDependencyInWhere(have);
                        DeleteAliases(ref RHave, aliases);
                        // HAVING results are always merged with arrangement, whatever the value of
                        // columnArrange.
                        dataSourceCollector.CopyDependencyWithArrange(ref Result, RHave);
                    }

                    // ORDER BY is looked up under root, not under inner like the other clauses.
                    NonterminalToken orderBy = (NonterminalToken)ParsedTreeHelper.FindToken(root, (Int32)Sql.OPTIONAL__ORDER_BY__clause, false);
                    if (orderBy != null)
                    {
                        DependencyArray ROrderBy = FindDependencyInOrderBy(orderBy);
                        DeleteAliases(ref ROrderBy, aliases);
                        if (columnArrange)
                        {
                            dataSourceCollector.CopyDependencyWithArrange(ref Result, ROrderBy);
                        }
                        else
                        {
                            Result.AddRange(ROrderBy);
                        }
                    }

                    // The INTO table receives the dependencies gathered so far. TOP dependencies
                    // are added to Result only afterwards, so they are not attached to the
                    // destination.
                    if (destination != null)
                    {
                        destination.Dependencies.AddRange(Result);
                    }

                    NonterminalToken top = (NonterminalToken)ParsedTreeHelper.FindToken(inner, (Int32)Sql.girby_top_clause, false);

                    if (top != null)
                    {
                        foreach (Dependency dependency in FindDependencyInTop(top))
                        {
                            Result.Add(dependency);
                        }
                    }
                }
            }

            // The counter and collector level opened at the start are closed here.
            // RemoveFailColumn then filters Result before it is returned.
            selectLevel--;
            dataSourceCollector.RemoveLevel((Int32)local);
            dataSourceCollector.RemoveFailColumn(Result);

            return Result;
        }

        /// <summary>
        /// Each QUERY_SPECIFICATION found under a UNION node is processed by a separate recursive
        /// call with columnArrange true, so every branch gets its own selectLevel and collector
        /// level. The results of all branches are concatenated in the order they are found.
        /// </summary>
        private DependencyArray FindDependencyInQueryExpressionUnion(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();
            IList<Token> qs = ParsedTreeHelper.FindTokens(root, (Int32)Sql.QUERY_SPECIFICATION, false);

            /* Get dependency list for all the unions (can be multiple). */
            foreach (Token item in qs)
            {
                Result.AddRange(FindDependencyInQueryExpression((NonterminalToken)item, true));
            }

            return Result;
        }

        /// <summary>
        /// Collects dependencies from a raise-style statement: its first expression and its
        /// argument list. Both are merged through CopyDependencyWithOutUnknown rather than appended
        /// directly.
        /// </summary>
        private DependencyArray FindDependencyInRaise(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();
            Token token = ParsedTreeHelper.FindToken(root, (Int32)Sql.EXPRESSION, false);

            if (token != null)
            {
                dataSourceCollector.CopyDependencyWithOutUnknown(ref Result, FindDependencyInExpression((NonterminalToken)token, true));
            }

            token = ParsedTreeHelper.FindToken(root, (Int32)Sql.EXPR_LIST, false);

            if (token != null)
            {
                dataSourceCollector.CopyDependencyWithOutUnknown(ref Result, FindDependencyInExprList((NonterminalToken)token));
            }

            return Result;
        }

        /// <summary>
        /// Handles a RECEIVE statement. The first identifier is taken as the queue and recorded
        /// with class Queue. A parenthesised expression, if present, is scanned, and the column
        /// list is parsed like a select list. The aliases collected from it are discarded.
        /// </summary>
        private DependencyArray FindDependencyInReceiveStatement(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();
            Token queue = ParsedTreeHelper.FindToken(root, (Int32)Sql.IDENTIFIER, false);
            if (queue != null)
            {
                Result.Add(CreateDependency(queue.Text, DependencyType.queueObject, ItemClass.Queue));
            }

            Token top = ParsedTreeHelper.FindToken(root, (Int32)Sql.LEFT_PAREN__ScalarExpression__RIGHT_PAREN, false);
            if (top != null)
            {
                dataSourceCollector.CopyDependencyWithOutUnknown(ref Result, FindDependencyInExpression((NonterminalToken)top, true));
            }

            Token conditional = ParsedTreeHelper.FindToken(root, (Int32)Sql.SELECT_LIST, false);
            if (conditional != null)
            {
                List<String> aliases = new List<String>();
                dataSourceCollector.CopyDependencyWithOutUnknown(ref Result, FindDependencyInSelectList((NonterminalToken)conditional, ref aliases));
            }

            return Result;
        }

        private DependencyArray FindDependencyInRecompile(IList<Token> parameters)
        {
            DependencyArray Result = new DependencyArray();
            if (parameters.Count == 1)
            {
                Token param = GetParameterByNameOrIndex(parameters, "@objname", 0);
                if (param != null)
                {
                    String name = GetStringOrObjectNameFromExpression((NonterminalToken)param, false);
                    if (String.Empty != name)
                    {
                        Result.Add(CreateDependency(name, DependencyType.execute, ItemClass.Table | ItemClass.View | ItemClass.StoredProc | ItemClass.Trigger | ItemClass.DDLTrigger));
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Builds one DRI dependency for a REFERENCES clause. The first identifier names the
        /// referenced object. Each name in the optional column list is added to that dependency's
        /// Columns, so the result always holds exactly one entry.
        /// </summary>
        private DependencyArray FindDependencyInReferences(NonterminalToken token)
        {
            DependencyArray Result = new DependencyArray();
            Token t = ParsedTreeHelper.FindToken(token, (Int32)Sql.IDENTIFIER, false);
            Dependency dependency = CreateDependency(t.Text, DependencyType.dri);

            Token cols = ParsedTreeHelper.FindToken(token, (Int32)Sql.reference_column_list__opt, false);
            if (cols != null)
            {
                foreach (Dependency column in FindAllObjectName((NonterminalToken)cols))
                {
                    dependency.Columns.Add(dbInfo.CreateColumnDependency(column));
                }
            }

            Result.Add(dependency);
            return Result;
        }

        /// <summary>
        /// Returns the dependencies of the first expression under a RETURN node, or an empty array
        /// when it returns no value.
        /// </summary>
        private DependencyArray FindDependencyInReturn(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();
            Token token = ParsedTreeHelper.FindToken(root, (Int32)Sql.EXPRESSION, false);

            if (token != null)
            {
                Result.AddRange(FindDependencyInExpression((NonterminalToken)token, true));
            }

            return Result;
        }

        /// <summary>
        /// Dispatches on the first child of a rowset function node; any other symbol yields an
        /// empty array.
        /// </summary>
        private DependencyArray FindDependencyInRowsetFunctions(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();

            switch (root.Tokens[0].Symbol.Index)
            {
                case (Int32)Sql.freetexttable__function:
                case (Int32)Sql.frrowSetfunction:

                    // For the free-text forms, the table identifier produces two dependencies: a
                    // select dependency and a full-text index usage dependency. Only the select
                    // dependency receives the listed column names.
                    NonterminalToken nterm = root.Tokens[0] as NonterminalToken;
                    Token iden = ParsedTreeHelper.FindToken(nterm, (Int32)Sql.IDENTIFIER, false);
                    if (iden != null)
                    {
                        Dependency tableDependency = CreateDependency(iden.Text, DependencyType.select, ItemClass.Table);
                        Result.Add(tableDependency);

                        Dependency ftDependency = CreateDependency(iden.Text, DependencyType.fulltextIndexUsage, ItemClass.Table);
                        Result.Add(ftDependency);

                        iden = ParsedTreeHelper.FindToken(nterm, (Int32)Sql.some__identifiers, false);
                        foreach (var item in ParsedTreeHelper.FindTokens((NonterminalToken)iden, (Int32)Sql.IDENTIFIER, null, null))
                        {
                            tableDependency.Columns.Add(dbInfo.CreateColumnDependency(item.Text));
                        }
                    }
                    break;
                case (Int32)Sql.containsTableFunction:
                    NonterminalToken n = root.Tokens[0] as NonterminalToken;
                    List<Int32> terminals = new List<Int32>();
                    terminals.Add((Int32)Sql.IDENTIFIER);
                    terminals.Add((Int32)Sql.start_bracket_END_BRACKET);

                    // The search here passes an empty list instead of null as the third argument.
                    List<Token> objectsConstains = ParsedTreeHelper.FindTokens(n, terminals, new List<Int32>(), null);

                    // A string-literal argument is parsed as a query only when no identifier or
                    // bracket token is found and at least two string literals exist. The last
                    // literal is the one parsed; for example, with three literals, only the third
                    // is passed to FindDependencyInStringQuery.
                    if (objectsConstains.Count == 0)
                    {
                        objectsConstains = ParsedTreeHelper.FindTokens(n, (Int32)Sql.STRING_LITERAL, new List<Int32>(), null);
                        if (objectsConstains.Count >= 2)
                        {
                            Result.AddRange(FindDependencyInStringQuery(objectsConstains[objectsConstains.Count - 1].Text));
                        }
                    }

                    break;
            }
            return Result;
        }

        /// <summary>
        /// Splits a search condition into predicates. For IN and EXISTS predicates, every
        /// identifier inside becomes a column dependency without further recursion. For other
        /// predicates, each EXPRESSION inside is scanned as an expression, and each
        /// QUERY_SPECIFICATION inside is processed as a full query with its own select level.
        /// </summary>
        private DependencyArray FindDependencyInSearchCondition(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();
            List<Int32> nonTerminals = new List<Int32>();
            nonTerminals.Add((Int32)Sql.OPT_NOT__predicate__opt);
            foreach (NonterminalToken ntok in ParsedTreeHelper.FindTokens(root, nonTerminals, null, nonTerminals))
            {
                Int32 index = ntok.Tokens[0].Symbol.Index;
                if (index == (Int32)Sql.IN__predicate__opt || index == (Int32)Sql.EXISTS__predicate__opt)
                {
                    foreach (Token tok in ParsedTreeHelper.FindTokens(ntok, (Int32)Sql.IDENTIFIER, null, null))
                    {
                        Result.Add(CreateDependency(tok.Text, DependencyType.columnDependency));
                    }
                    continue;
                }
                // The list used for the outer search is cleared and refilled here with the two
                // symbols needed for the inner search.
                nonTerminals.Clear();
                nonTerminals.Add((Int32)Sql.EXPRESSION);
                nonTerminals.Add((Int32)Sql.QUERY_SPECIFICATION);
                foreach (Token t in ParsedTreeHelper.FindTokens(ntok, nonTerminals, null,nonTerminals))
                {
                    Int32 tokenIndex = t.Symbol.Index;
                    if (tokenIndex == (Int32)Sql.EXPRESSION)
                    {
                        Result.AddRange(FindDependencyInExpression((NonterminalToken)t, true));
                    }
                    else if (tokenIndex == (Int32)Sql.QUERY_SPECIFICATION)
                    {
                        Result.AddRange(FindDependencyInQueryExpression((NonterminalToken)t, true));
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Processes one select-list item. The item's expression is scanned for dependencies, a
        /// bare * becomes a column dependency, and an alias is recorded both in aliases and as a
        /// fail column on the top internalDeps entry.
        /// </summary>
        private DependencyArray FindDependencyInSelectItem(NonterminalToken selectItem, ref List<string> aliases)
        {
            DependencyArray Result = new DependencyArray();
            NonterminalToken expr = (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, (Int32)Sql.EXPRESSION_AS_ALIAS, false);
            if (expr != null)
            {
                List<Token> expressionList = ParsedTreeHelper.FindTokens(expr, (Int32)Sql.EXPRESSION);
                if (expressionList.Count > 0)
                {
                    // When the item holds several expressions, only the last one is scanned for
                    // dependencies. The name taken from the first one is registered as a fail
                    // column, but only if internalDeps is not empty and the name is non-empty.
                    Result.AddRange(FindDependencyInExpression((NonterminalToken)expressionList[expressionList.Count - 1], true));
                    String name = GetStringOrObjectNameFromExpression((NonterminalToken)expressionList[0], false);
                    if (internalDeps.Count > 0 && name != String.Empty)
                    {
                        internalDeps.Peek().AddFailColumn(name);
                    }
                }

                Token tterm = ParsedTreeHelper.FindToken(expr, (Int32)Sql.ASTERISK, false);
                if (tterm != null)
                {
                    Result.Add(CreateDependency(tterm.Text, DependencyType.columnDependency));
                }
            }

            NonterminalToken ntAlias = (NonterminalToken)ParsedTreeHelper.FindToken(selectItem, (Int32)Sql.COLUMN_ALIAS, false);
            if (ntAlias != null)
            {
                String alias = GetAliasString(ntAlias);
                if (internalDeps.Count > 0)
                {
                    internalDeps.Peek().AddFailColumn(alias);
                }
                aliases.Add(alias);
            }

            // An unqualified column reference whose name equals a collected alias removes one
            // occurrence of that alias. For example, with Price AS Price, the alias is added and
            // then removed again, so Price in the WHERE clause is not stripped as an alias.
            // Because the list spans the whole select list, a later item that names an earlier
            // alias as a bare column also removes it. IndexOf uses ordinal string equality, not
            // IdComparator.
            foreach (Dependency dependency in Result)
            {
                if (dependency.IsColumnDependency() && !dependency.IsParsedDatabaseName && !dependency.IsParsedSchemaName)
                {
                    Int32 index = aliases.IndexOf(dependency.ObjectName);
                    if (index >= 0)
                    {
                        aliases.RemoveAt(index);
                    }
                }
            }

            return Result;
        }


        /// <summary>
        /// Runs FindDependencyInSelectItem for each SELECT_item in order, sharing one aliases list,
        /// so aliases accumulate across items and later items can remove earlier ones.
        /// </summary>
        private DependencyArray FindDependencyInSelectList(NonterminalToken selectItems, ref List<string> aliases)
        {
            DependencyArray Result = new DependencyArray();
            List<Int32> nonTerm = new List<Int32>();
            nonTerm.Add((Int32)Sql.SELECT_LIST);
            foreach (Token token in ParsedTreeHelper.FindTokens(selectItems, (Int32)Sql.SELECT_item, nonTerm, null))
            {
                Result.AddRange(FindDependencyInSelectItem((NonterminalToken)token, ref aliases));
            }

            return Result;
        }

        /// <summary>
        /// Records the first identifier of a SEND statement as a message type dependency. When no
        /// identifier is found, it returns an empty array.
        /// </summary>
        private DependencyArray FindDependencyInSendStatement(NonterminalToken root)
        {
            DependencyArray Result = new DependencyArray();
            Token message = ParsedTreeHelper.FindToken(root, (Int32)Sql.IDENTIFIER, false);
            if (message != null)
            {
                Result.Add(CreateDependency(message.Text, DependencyType.messageTypeObject, ItemClass.MessageTypeObject));
            }

            return Result;
        }

    }
}
