/*
 * Walks subtrees of a parsed T-SQL batch and turns object names found in SET, signature, special
 * procedure calls, type, column-list, constraint, table source, TOP, trigger-list, TRUNCATE,
 * UNPIVOT, UPDATE, UPDATE STATISTICS, UPDATETEXT, VALUES, WAITFOR and WHERE nodes into
 * DependencyArray results. Each finder builds its own array, fills it from child tokens, and often
 * hands nested nodes back to sibling finders such as FindDependencyInExpression,
 * FindDependencyInTableSource and FindDependencyInSearchCondition. The partial class shares
 * selectLevel, the internalDeps stack, dataSourceCollector and dbInfo across the recursion.
 * Callers that raise levels (UpMinUseLevel, SetMinUseLevel, AddLevel, ++selectLevel, Push) undo
 * them with BreakMinUseLevel, RemoveLevel, selectLevel-- or Pop once the nested part is processed,
 * so later siblings see the outer level again.
 */
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SelsaRen.Common.Dependency.Helpers
{
    /// <summary>
    /// Class that finds dependencies in parsed SQL 
    /// </summary>
    internal partial class DependenciesFinder
    {
        /// <summary>
        /// Method from part INSERT with SET as table source
        /// </summary>
        /// <param name="root">Root of subtree with table source</param>
        private DependencyArray FindDependencyInSetStatement(NonterminalToken root)
        {
            // A fresh array is returned even when none of the three shapes below match, so callers
            // always get a non-null, possibly empty, result.
            DependencyArray results = new DependencyArray();
            // The first Expression under the SET node covers table or SELECT sources; its results
            // pass through CopyDependencyWithOutUnknown on the collector rather than being added
            // directly.
            Token setToken = root.FindToken((int)SQLParser.Symbol.Expression);
            if (setToken != null)
            {
                //INSERT SET Table/Select with INSERT clause
                dataSourceCollector.CopyDependencyWithOutUnknown(ref results,
                                                                 FindDependencyInExpression((NonterminalToken)setToken,
                                                                                            true));
            }

            // A cursor declaration under the same node is handled independently of the expression
            // branch, so both can contribute to one result.
            Token insertToken = root.FindToken((int)SQLParser.Symbol.CursorDeclaration);
            if (insertToken != null)
            {
                //INSERT SET Cursor
                results.AddRange(FindDependencyInCursorDeclaration((NonterminalToken)insertToken));
            }
            // The length check guards the index into Tokens; the symbol name of the second child
            // is what identifies the IDENTITY_INSERT form.
            if (root.Tokens.Length >= 2 && root.Tokens[1].Symbol.Name == "IDENTITY_INSERT")
            {
                // Only the first ObjectName is taken; with SET IDENTITY_INSERT t ON, t is recorded
                // as a select dependency on a table.
                Token objectName = root.FindToken((int)SQLParser.Symbol.ObjectName);
                if (objectName != null)
                {
                    results.Add(CreateDependency(objectName.Text, DependencyType.select, ItemClass.Table));
                }
            }


            return results;
        }
        /// <summary>
        /// Method find dependency in signature statement
        /// </summary>
        /// <param name="root">Root of subtree with signature statement</param>
        private DependencyArray FindDependencyInSignatureStatement(NonterminalToken root)
        {
            // When the node has no ObjectName the method returns an empty array and no certificate
            // or key names are read.
            DependencyArray results = new DependencyArray();
            Token moduleName = root.FindToken((int)SQLParser.Symbol.ObjectName);
            if (moduleName != null)
            {
                // The module is given a union of item classes, so it can later be matched as a
                // procedure, trigger, DDL trigger, assembly or partition function; the same
                // variable is reused for each signer below.
                Dependency dependency = CreateDependency(moduleName.Text, DependencyType.securityObject, ItemClass.StoredProc | ItemClass.Trigger | ItemClass.DDLTrigger | ItemClass.Assembly | ItemClass.PartitionFunction);
                results.Add(dependency);
                // Every signer clause is visited, so a signature with both a certificate and an
                // asymmetric key yields three dependencies in all.
                List<Token> certAsmKeys = root.FindTokens((int)SQLParser.Symbol.SignCertAsmKey);
                if (certAsmKeys != null)
                {
                    foreach (Token certAsmKeyToken in certAsmKeys)
                    {
                        // The as-cast skips any signer token that is not a nonterminal or that has
                        // no children, instead of throwing.
                        NonterminalToken certAsmKey = certAsmKeyToken as NonterminalToken;
                        if (certAsmKey != null && certAsmKey.Tokens.Length > 0)
                        {
                            // The leading word is upper-cased with the invariant culture, so
                            // certificate, Certificate and CERTIFICATE all select the same branch;
                            // any other leading word adds nothing.
                            switch (certAsmKey.Tokens[0].Text.ToUpper(CultureInfo.InvariantCulture))
                            {
                                case "CERTIFICATE":
                                    // For the certificate form the signer name is the child right
                                    // after the keyword.
                                    dependency = CreateDependency(certAsmKey.Tokens[1].Text,
                                                                  DependencyType.securityObject,
                                                                  ItemClass.Certificate);
                                    results.Add(dependency);
                                    break;
                                case "ASYMMETRIC":
                                    // The asymmetric form has one more keyword before the name
                                    // (ASYMMETRIC KEY k), so the name is read at index 2 instead
                                    // of 1.
                                    dependency = CreateDependency(certAsmKey.Tokens[2].Text,
                                                                  DependencyType.securityObject,
                                                                  ItemClass.AsymmetricKey);
                                    results.Add(dependency);
                                    break;
                            }
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Method that find dependency in special functions
        /// </summary>
        /// <param name="functionName">name of function</param>
        /// <param name="parameters">parameters</param>
        private DependencyArray FindDependencyInSpecificFunction(string functionName, IList<Token> parameters)
        {
            DependencyArray results = new DependencyArray();
            // The call's own dependency is built first so its schema and object name can be
            // inspected before deciding whether the call is one of the procedures handled
            // specially.
            Dependency dependency = CreateDependency(functionName, DependencyType.execute);
            // Special handling applies only when the name has no parsed schema, or its schema
            // compares equal to dbo or sys under the dependency's comparer; a call such as
            // app.sp_addrole skips the switch and is recorded as a plain execute dependency.
            if (!dependency.IsParsedSchemaName ||
                dependency.IdComparer.CompareString(dependency.InternalSchemaName, "dbo") ||
                dependency.IdComparer.CompareString(dependency.InternalSchemaName, "sys"))
            {
                // From here on the schema part is dropped, so dbo.sp_bindrule and sp_bindrule
                // reach the same case label.
                functionName = dependency.ObjectName;
                // Names are lowered only for case-insensitive databases; in a case-sensitive one,
                // SP_ADDROLE matches no lowercase label and falls through to the default branch.
                if (!dbInfo.IsCaseSensitive)
                {
                    functionName = functionName.ToLowerInvariant();
                }
                // When a label matches, only the handler's results are added and the execute
                // dependency built above is not; parameters are passed as they are for each
                // handler to interpret.
                switch (functionName)
                {
                    case "sp_bindefault":
                        results.AddRange(FindDependencyInBindDefault(parameters));
                        break;
                    case "sp_bindrule":
                        results.AddRange(FindDependencyInBindRule(parameters));
                        break;
                    case "sp_addtype":
                        results.AddRange(FindDependencyInAddType(parameters));
                        break;
                    case "sp_addrole":
                        results.AddRange(FindDependencyInAddRole(parameters));
                        break;
                    case "sp_addrolemember":
                        results.AddRange(FindDependencyInAddRoleMember(parameters));
                        break;
                    case "sp_fulltext_column":
                        results.AddRange(FindDependencyInFullTextColumn(parameters));
                        break;
                    case "sp_fulltext_catalog":
                        results.AddRange(FindDependencyInFullTextCatalog(parameters));
                        break;
                    case "sp_fulltext_table":
                        results.AddRange(FindDependencyInFullTextTable(parameters));
                        break;
                    case "sp_adduser":
                        results.AddRange(FindDependencyInAddUser(parameters));
                        break;
                    case "sp_addapprole":
                        results.AddRange(FindDependencyInAddAppRole(parameters));
                        break;
                    case "sp_grantdbaccess":
                        results.AddRange(FindDependencyInGrantDbAccess(parameters));
                        break;
                    case "sp_check_join_filter":
                        results.AddRange(FindDependencyInCheckJoinFilter(parameters));
                        break;
                    case "sp_check_subset_filter":
                        results.AddRange(FindDependencyInCheckSubsetFilter(parameters));
                        break;
                    case "sp_recompile":
                        results.AddRange(FindDependencyInRecompile(parameters));
                        break;
                    case "sp_helpconstraint":
                        results.AddRange(FindDependencyInHelpConstraint(parameters));
                        break;
                    // Both change-data-capture procedures share one handler because their
                    // parameters are read in the same way.
                    case "sp_cdc_disable_table":
                    case "sp_cdc_help_change_data_capture":
                        results.AddRange(FindDependencyInDisableTable_HelpChangeDataCapture(parameters));
                        break;
                    case "sp_cdc_enable_table":
                        results.AddRange(FindDependencyInEnableTable(parameters));
                        break;
                    case "sp_estimate_data_compression_savings":
                        results.AddRange(FindDependencyInEstimateData(parameters));
                        break;
                    case "sp_fulltext_resetfdhostaccount":
                        results.AddRange(FindDependencyInFullTextResetfdhostaccount(parameters));
                        break;
                    default:
                        // Procedures without a dedicated handler are kept as ordinary execute
                        // dependencies.
                        results.Add(dependency);
                        break;
                }
            }
            else
            {
                results.Add(dependency);
            }
            // This runs whatever branch was taken above, so subqueries passed as arguments are
            // scanned for every call; each parameter is cast to NonterminalToken, so a terminal
            // parameter would throw InvalidCastException here.
            foreach (Token parameter in parameters)
            {
                foreach (Token subExpr in ParsedTreeHelper.FindTokens((NonterminalToken)parameter,
                                                                      (int)SQLParser.Symbol.SubqueryExpression))
                {
                    // Subquery results are merged through the collector with unknown entries left
                    // out, in the same way as the SET expression above.
                    dataSourceCollector.CopyDependencyWithOutUnknown(ref results,
                                                                     FindDependencyInExpression(
                                                                         (NonterminalToken)subExpr, true));
                }
            }
            return results;
        }
        /// <summary>
        /// Method find all types in subtree that start from type
        /// </summary>
        /// <param name="root">Root of subtree</param>			
        private DependencyArray FindDependencyInSqlTypes(NonterminalToken root)
        {
            // A null root is allowed and yields an empty array.
            DependencyArray results = new DependencyArray();
            if (root != null)
            {
                List<Token> sqlTypes;
                // The root may itself be the type node; it is wrapped in a one-item list so the
                // loop below handles both cases the same way.
                if (root.Symbol.Index == (int)SQLParser.Symbol.SqlServerDataType)
                {
                    sqlTypes = new List<Token>();
                    sqlTypes.Add(root);
                }
                else
                {
                    sqlTypes = root.FindTokens((int)SQLParser.Symbol.SqlServerDataType);
                }
                foreach (var type in sqlTypes)
                {
                    // A managed type part under the type node becomes a user datatype dependency,
                    // named by GetSqlTypeName rather than by the raw token text.
                    Token objName = ((NonterminalToken)type).FindToken((int)SQLParser.Symbol.ManagedTypeDatatype);
                    if (objName != null)
                    {
                        string typeStr = GetSqlTypeName(objName.AsNonterminal);
                        results.Add(CreateDependency(typeStr, DependencyType.userDatatype, ItemClass.UserType));
                    }
                    // An ObjectName under the type, such as a typed xml argument, is read as an
                    // XML schema collection; a name equal to max under dbInfo's comparator is
                    // skipped so a length of max is not taken for a collection.
                    objName = ((NonterminalToken)type).FindToken((int)SQLParser.Symbol.ObjectName);
                    if (objName != null && !dbInfo.IdComparator.CompareString(objName.Text, "max"))
                    {
                        results.Add(CreateDependency(objName.Text, DependencyType.xmlSchemaCollectionObject,
                                                     ItemClass.XmlSchemaCollection));
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Method for parse and find dependency in string query.
        /// </summary>
        /// <param name="sql">String query.</param>
        private DependencyArray FindDependencyInStringQuery(string sql)
        {
            // The input is expected to be a quoted SQL literal; ExtractQuoteString is applied
            // first so the text handed to the parser is the statement inside the quotes.
            DependencyArray results = new DependencyArray();
            sql = StringHelper.ExtractQuoteString(sql);
            // ovde se parsira ovo prosledjenu
            NonterminalToken parsedQuery = ParseSimpleQuery(sql);
            // If the text cannot be parsed, ParseSimpleQuery's null result leaves the array empty
            // instead of failing the outer analysis; a successful parse is searched with the
            // top-level FindDependencies, so dynamic SQL is analysed like any other batch.
            if (parsedQuery != null)
            {
                results.AddRange(FindDependencies(parsedQuery));
            }
            return results;
        }
        /// <summary>
        /// Method find enumeration of dependency in column and constraint list
        /// </summary>
        /// <param name="root">Root of subtree with column and constraint list</param>
        private DependencyArray FindDependencyInTableColumnList(NonterminalToken root)
        {
            DependencyArray results = new DependencyArray();
            // The two LDAP option list symbols go in the second list given to FindTokens, separate
            // from the three definition kinds held in the first list.
            List<int> definitions = new List<int>();
            definitions.Add((int)SQLParser.Symbol.LdapColumnOptionList);
            definitions.Add((int)SQLParser.Symbol.DownLevelLdapColumnOptionList);
            List<int> dontGoInTo = new List<int>();
            // The column, computed column and table constraint symbols are the node kinds the
            // switch below handles.
            dontGoInTo.Add((int)SQLParser.Symbol.ColumnDefinition);
            dontGoInTo.Add((int)SQLParser.Symbol.ComputedColumnDefinition);
            dontGoInTo.Add((int)SQLParser.Symbol.TableConstraint);
            List<Token> columns = root.FindTokens(dontGoInTo, definitions);
            // Each found token is cast to NonterminalToken by the foreach; a symbol not in the
            // switch is passed over without effect.
            foreach (NonterminalToken column in columns)
            {
                switch (column.Symbol.Index)
                {
                    case (int)SQLParser.Symbol.ColumnDefinition:
                        // The true argument is passed to both column handlers, marking the columns
                        // as part of a table definition.
                        results.AddRange(FindDependencyInColumnDefinitionForTable(column, true));
                        break;
                    case (int)SQLParser.Symbol.ComputedColumnDefinition:
                        results.AddRange(FindDependencyInComputedColumnForTable(column, true));
                        break;
                    case (int)SQLParser.Symbol.TableConstraint:
                        results.AddRange(FindDependencyInTableConstraint(column));
                        break;
                }
            }
            return results;
        }
        /// <summary>
        /// Method find dependency in constraint
        /// </summary>
        /// <param name="root">Root of subtree with constraint</param>
        private DependencyArray FindDependencyInTableConstraint(NonterminalToken root)
        {
            DependencyArray results = new DependencyArray();
            // ForeignKey and PrimeUnique constraint nodes are passed as the second list, and the
            // six collect symbols as both the first and third, so the search can reach collectible
            // nodes inside those two constraint forms.
            List<int> openNodes = new List<int>();
            openNodes.Add((int)SQLParser.Symbol.ConstraintForeignKey);
            openNodes.Add((int)SQLParser.Symbol.ConstraintPrimeUnique);
            List<int> collectNodes = new List<int>();
            collectNodes.Add((int)SQLParser.Symbol.References);
            collectNodes.Add((int)SQLParser.Symbol.ConstraintCheck);
            collectNodes.Add((int)SQLParser.Symbol.OnPartitionScheme);
            collectNodes.Add((int)SQLParser.Symbol.Expression);
            collectNodes.Add((int)SQLParser.Symbol.QualifiedFunction);
            collectNodes.Add((int)SQLParser.Symbol.ColumnListWithModifier);
            List<Token> tokens = root.FindTokens(collectNodes, openNodes, collectNodes);
            // Each collected node goes to the finder matching its symbol, so a FOREIGN KEY ...
            // REFERENCES t(c) constraint produces its dependencies through
            // FindDependencyInReferences.
            foreach (NonterminalToken token in tokens)
            {
                switch (token.Symbol.Index)
                {
                    case (int)SQLParser.Symbol.References:
                        results.AddRange(FindDependencyInReferences(token));
                        break;
                    case (int)SQLParser.Symbol.ConstraintCheck:
                        results.AddRange(FindDependencyInConstraintCheck(token));
                        break;
                    case (int)SQLParser.Symbol.OnPartitionScheme:
                        results.AddRange(FindDependencyInOnPartitionScheme(token));
                        break;
                    case (int)SQLParser.Symbol.Expression:
                        results.AddRange(FindDependencyInExpression(token, true));
                        break;
                    case (int)SQLParser.Symbol.QualifiedFunction:
                        results.AddRange(FindDependencyInQualifiedFunction(token));
                        break;
                    case (int)SQLParser.Symbol.ColumnListWithModifier:
                        results.AddRange(FincDependencyInColumnListWithModificator(token));
                        break;
                }
            }
            // After the loop the first Expression under the constraint is looked up directly and
            // searched once more with FindDependencyInExpression, independently of what the
            // collected list held.
            NonterminalToken expToken = (NonterminalToken)root.FindToken((int)SQLParser.Symbol.Expression);
            if (expToken != null)
            {
                results.AddRange(FindDependencyInExpression(expToken, true));
            }
            return results;
        }
        /// <summary>
        /// Method find dependency in table source
        /// </summary>
        /// <param name="tableSource">Root of subtree with table source</param>
        private DependencyArray FindDependencyInTableSource(NonterminalToken tableSource)
        {
            // The level at entry is kept so every source found here, including those found after
            // recursive calls, is stamped with the level of the enclosing query.
            long levelTmp = selectLevel;
            DependencyArray dependencies = new DependencyArray();
            // The first child of the table source decides which kind of source this is; the switch
            // below reads every other part from the whole tableSource node.
            Token firstToken = tableSource.Tokens[0];
            switch (firstToken.Symbol.Index)
            {
                case (int)SQLParser.Symbol.OpenXmlTable:
                    dependencies.AddRange(FindDependencyInOpenXmlFunction((NonterminalToken)firstToken));
                    // An OPENXML source with an alias also gets an alias dependency registered as
                    // a data source at the current level.
                    NonterminalToken alias = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.ResultColumnWithAlias);
                    if (alias != null)
                    {
                        Dependency aliasDep = GetInternalDependencyByAlias(alias);
                        aliasDep.Level = levelTmp;
                        // The instance returned by Add, which may differ from the one passed in,
                        // is the one handed to the collector; the same pattern is used throughout
                        // this method.
                        aliasDep = dependencies.Add(aliasDep);
                        dataSourceCollector.AddDataSource(aliasDep);
                    }
                    break;
                case (int)SQLParser.Symbol.Expression:
                case (int)SQLParser.Symbol.ObjectName:
                    alias = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.ResultColumnWithAlias);
                    // aliasStr stays empty when there is no alias, which later decides whether a
                    // separate alias dependency is needed.
                    string aliasStr = string.Empty;
                    if (alias != null)
                    {
                        aliasStr = GetAliasString(alias);
                    }
                    // Tracks whether anything from this source was registered with the collector,
                    // so an alias-only dependency is added only when nothing else represents the
                    // source.
                    bool isDataSourceAdded = false;
                    Types.InternalDependency subQueryDep = null;
                    // For an aliased subquery the alias dependency is registered and pushed onto
                    // internalDeps before the subquery is searched, so the nested search can see
                    // it, and it is popped right after.
                    if (alias != null && IsSubQuery((NonterminalToken)firstToken))
                    {
                        subQueryDep = GetInternalDependencyByAlias(alias);
                        subQueryDep.Level = levelTmp;
                        isDataSourceAdded = true;
                        dataSourceCollector.AddDataSource(dependencies.Add(subQueryDep));
                        internalDeps.Push(subQueryDep);
                    }
                    foreach (Dependency dependency in FindDependencyInExpression((NonterminalToken)firstToken, true))
                    {
                        // Dependencies of type None are bare object names from the source; they
                        // become select dependencies at this level, carry the alias and become
                        // data sources.
                        if (dependency.DependencyType == DependencyType.None)
                        {
                            dependency.DependencyType = DependencyType.select;
                            dependency.Level = levelTmp;
                            dependency.AddAlias(aliasStr);
                            isDataSourceAdded = true;
                            dataSourceCollector.AddDataSource(dependencies.Add(dependency));
                        }
                        else
                        {
                            // Results one level deeper belong to the subquery itself; with
                            // levelTmp 2, a table found at level 3 is attached to the alias as one
                            // of its sources, while deeper ones are only added.
                            if (subQueryDep != null && dependency.Level == levelTmp + 1)
                            {
                                subQueryDep.AddDataSource(dependency);
                            }
                            dependencies.Add(dependency);
                        }
                    }
                    // The pop is guarded by the same condition as the push, keeping the
                    // internalDeps stack balanced.
                    if (subQueryDep != null)
                    {
                        internalDeps.Pop();
                    }
                    // An aliased source that yielded neither a bare name nor a subquery, such as a
                    // table-valued function call, still gets its alias registered as a data
                    // source.
                    if (!isDataSourceAdded && !string.IsNullOrEmpty(aliasStr))
                    {
                        Dependency aliasDep = GetInternalDependencyByAlias(alias);
                        aliasDep.Level = levelTmp;
                        aliasDep = dependencies.Add(aliasDep);
                        dataSourceCollector.AddDataSource(aliasDep);
                    }
                    // A column list after the alias, as in AS t(x, y), replaces the subquery's
                    // fail columns with exactly the listed names; without a subquery dependency
                    // the list is ignored.
                    NonterminalToken forAllColumns = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.ObjectNameList);
                    if (forAllColumns != null && subQueryDep != null)
                    {
                        subQueryDep.ClearFailColumns();
                        // The ObjectNameList symbol is passed as the limit, and each
                        // ObjectNameListItem found supplies one fail column name.
                        foreach (NonterminalToken collToken in forAllColumns.FindTokens((int)SQLParser.Symbol.ObjectNameListItem, new List<int>(new int[] { (int)SQLParser.Symbol.ObjectNameList })))
                        {
                            subQueryDep.AddFailColumn(collToken.Text);
                        }
                    }
                    break;
                case (int)SQLParser.Symbol.JoinedTable:
                    Token opToken;
                    // The loop descends through nested JoinedTable nodes and leaves firstToken on
                    // the deepest one reached, so sources and conditions are searched from there.
                    for (opToken = firstToken; opToken != null; opToken = ((NonterminalToken)opToken).FindToken((int)SQLParser.Symbol.JoinedTable))
                    {
                        firstToken = opToken;
                    }
                    //before analize child elements is necessary to establish Min use level
                    List<int> limitNode = new List<int>();
                    // TableSourceObjectName and TableSourceSubquery are passed as limit nodes to
                    // both searches below, keeping them from entering the inside of a source.
                    limitNode.Add((int)SQLParser.Symbol.TableSourceObjectName);
                    limitNode.Add((int)SQLParser.Symbol.TableSourceSubquery);
                    List<Token> sources = ParsedTreeHelper.FindTokens((NonterminalToken)firstToken, (int)SQLParser.Symbol.TableSource, limitNode);
                    bool joinFilter = false;
                    // If any inner join is present, every source in this join is processed with
                    // its minimum use level raised by one.
                    if (ParsedTreeHelper.FindToken((NonterminalToken)firstToken, (int)SQLParser.Symbol.InnerJoin) != null)
                    {
                        joinFilter = true;
                    }
                    // Each source is handled by a recursive call, so nested joins, subqueries and
                    // pivots are resolved with the same rules.
                    foreach (Token tSource in sources)
                    {
                        if (joinFilter)
                        {
                            dataSourceCollector.UpMinUseLevel(1);
                        }
                        dependencies.AddRange(FindDependencyInTableSource((NonterminalToken)tSource));
                        // Each UpMinUseLevel is paired with BreakMinUseLevel under the same
                        // condition, so the collector's level returns to its previous value after
                        // every source.
                        if (joinFilter)
                        {
                            dataSourceCollector.BreakMinUseLevel();
                        }
                    }
                    List<Token> searchConditions = ParsedTreeHelper.FindTokens((NonterminalToken)firstToken,
                                                                               (int)
                                                                               SQLParser.Symbol.SearchCondition,
                                                                               limitNode);
                    //MinUseLevel of join on search condition is + 1
                    dataSourceCollector.UpMinUseLevel(1);
                    // The ON condition is read only when exactly one search condition is found;
                    // with none or several, nothing is taken from conditions here, though the
                    // level is still raised and restored.
                    if (searchConditions.Count == 1)
                    {
                        DependencyArray initSectionDependency =
                            FindDependencyInSearchCondition((NonterminalToken)searchConditions[0]);
                        dataSourceCollector.CopyDependencyWithArrange(ref dependencies, initSectionDependency);
                    }
                    dataSourceCollector.BreakMinUseLevel();
                    break;
                case (int)SQLParser.Symbol.TableSource:
                    NonterminalToken tableSourceToken = (NonterminalToken)firstToken;
                    alias = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.ResultColumnWithAlias);
                    NonterminalToken pivotToken = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.PivotClause);
                    NonterminalToken unpivotToken = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.UnpivotClause);
                    // The inner table source is resolved first, so the pivot or unpivot clause is
                    // merged into the dependencies of the table it rotates.
                    DependencyArray pivotedTableDependency = FindDependencyInTableSource(tableSourceToken);
                    List<string> unpivotColumns;
                    // The minimum use level is raised by one around the clause, as for join
                    // conditions; both branches assign unpivotColumns through the out parameter,
                    // which the compiler needs before the later loop.
                    if (pivotToken != null)
                    {
                        dataSourceCollector.UpMinUseLevel(1);
                        dataSourceCollector.CopyDependencyWithArrange(ref pivotedTableDependency,
                                                                      FindDependencyInPivotClause(pivotToken,
                                                                                                  out unpivotColumns));
                        dataSourceCollector.BreakMinUseLevel();
                    }
                    else
                    {
                        dataSourceCollector.UpMinUseLevel(1);
                        dataSourceCollector.CopyDependencyWithArrange(ref pivotedTableDependency,
                                                                      FindDependencyInUnpivotClause(unpivotToken,
                                                                                                    out
                                                                                                    unpivotColumns));
                        dataSourceCollector.BreakMinUseLevel();
                    }
                    Types.InternalDependency pivotDep;
                    if (alias != null)
                    {
                        // An aliased pivot result gets * as a fail column plus every name from
                        // unpivotColumns.
                        pivotDep = GetInternalDependencyByAlias(alias);
                        pivotDep.Level = levelTmp;
                        pivotDep.AddFailColumn("*");
                        dataSourceCollector.AddDataSource(dependencies.Add(pivotDep));
                    }
                    else
                    {
                        pivotDep = null;
                    }
                    if (pivotDep != null)
                    {
                        foreach (string columnName in unpivotColumns)
                        {
                            pivotDep.AddFailColumn(columnName);
                        }
                        // Sources found at this query's own level are reattached to the pivot
                        // alias and then removed from the collector, so with PIVOT ... AS p a
                        // column reference through p resolves via p rather than the inner table.
                        int i = 0;
                        DependencyArray sourcesOnMainLevel = new DependencyArray();
                        for (; i < pivotedTableDependency.Count; i++)
                        {
                            if (pivotedTableDependency[i].Level == levelTmp)
                            {
                                pivotDep.AddDataSource(pivotedTableDependency[i]);
                                sourcesOnMainLevel.Add(pivotedTableDependency[i]);
                            }
                        }
                        dataSourceCollector.RemoveDataSources(sourcesOnMainLevel);
                    }
                    // The inner dependencies are still returned in full; only their data source
                    // registration changes when an alias exists.
                    dependencies.AddRange(pivotedTableDependency);
                    break;
                default:
                    //Fix for "Common dependency: Select with text() throws exception"
                    NonterminalToken functionToken = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.Function);
                    // Sources such as a bare function call, a VALUES list or an alias are each
                    // checked independently, so one node can contribute from all three.
                    if (functionToken != null)
                    {
                        dependencies.AddRange(FindDependencyInOperator(functionToken));
                    }
                    //End of bug fix
                    NonterminalToken valuesToken = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.Values);
                    if (valuesToken != null)
                    {
                        dependencies.AddRange(FindDependencyInValues(valuesToken));
                    }
                    NonterminalToken aliasToken = (NonterminalToken)tableSource.FindToken((int)SQLParser.Symbol.ResultColumnWithAlias);
                    if (aliasToken != null)
                    {
                        // The alias is added at the current level but, unlike the other branches,
                        // is not registered with the collector as a data source.
                        Dependency dep = GetInternalDependencyByAlias(aliasToken);
                        dep.Level = levelTmp;
                        dependencies.Add(dep);
                    }
                    break;
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in top
        /// </summary>
        /// <param name="topClause">Root of subtree with top clause</param>
        private DependencyArray FindDependencyInTop(NonterminalToken topClause)
        {
            DependencyArray dependencies = new DependencyArray();
            List<int> expressionNode = new List<int>();
            expressionNode.Add((int)SQLParser.Symbol.Expression);
            // The Expression symbol is given as both the collected and the stopping node, so
            // nested expressions are not collected a second time; the symbol check inside the loop
            // filters the results.
            List<Token> topExpressions = ParsedTreeHelper.FindTokens(topClause, expressionNode, null, expressionNode);
            foreach (Token topExpr in topExpressions)
            {
                if (topExpr.Symbol.Index == (int)SQLParser.Symbol.Expression)
                {
                    // TOP expressions are searched with the minimum use level set one above the
                    // current select level, then restored with BreakMinUseLevel.
                    dataSourceCollector.SetMinUseLevel((int)selectLevel + 1);
                    dataSourceCollector.CopyDependencyWithArrange(ref dependencies,
                                                                  FindDependencyInExpression((NonterminalToken)topExpr,
                                                                                             true));
                    dataSourceCollector.BreakMinUseLevel();
                }
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in triggers names list
        /// </summary>
        /// <param name="triggersNamesList">Root of subtree with triggers names list</param>
        /// <param name="isDdlTrigger">If true method work for DDLTrigger</param>
        private DependencyArray FindDependencyInTriggersNamesList(Token triggersNamesList, bool isDdlTrigger)
        {
            // A null list is accepted and yields an empty array.
            DependencyArray dependencies = new DependencyArray();
            if (triggersNamesList != null)
            {
                // The flag chooses whether every name in the list is typed as a DML trigger or a
                // DDL trigger.
                ItemClass itemClass = isDdlTrigger ? ItemClass.DDLTrigger : ItemClass.Trigger;
                // Fix for "PERF: SPEED: Common Dependency Explorer takes 2 minutes to analyze a database"
                foreach (Token token in triggersNamesList.AsNonterminal.FindTokens(
                    new int[] { (int)SQLParser.Symbol.ObjectName },
                    new int[] { (int)SQLParser.Symbol.ParenthesizedNameList },
                    new int[] { (int)SQLParser.Symbol.ObjectName }))
                {
                    // Every found ObjectName becomes a trigger dependency; ParenthesizedNameList
                    // is passed as the open node and ObjectName as the stop node, so names nested
                    // inside a name are not returned again.
                    Dependency dependency = CreateDependency(token.Text, DependencyType.trigger, itemClass);
                    dependencies.Add(dependency);
                }
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in truncate statement
        /// </summary>
        /// <param name="root">Root of subtree with statement</param>
        private DependencyArray FindDependencyInTruncateStatement(NonterminalToken root)
        {
            // Only the first ObjectName is read; TRUNCATE TABLE t gives one delete dependency on
            // table t, and no name gives an empty array.
            DependencyArray dependencies = new DependencyArray();
            Token objName = root.FindToken((int)SQLParser.Symbol.ObjectName);
            if (objName != null)
            {
                dependencies.Add(CreateDependency(objName.Text, DependencyType.delete, ItemClass.Table));
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in unpivot clause
        /// </summary>
        /// <param name="unpivotClause">Root of subtree with unpivot clause</param>
        /// <param name="supposedColumns">List where must be inserted column unpivotaded this table</param>
        private DependencyArray FindDependencyInUnpivotClause(NonterminalToken unpivotClause,
                                                              out List<string> supposedColumns)
        {
            DependencyArray dependencies = new DependencyArray();
            // The out list is always assigned, even when nothing is found, so callers can loop
            // over it without a null check.
            supposedColumns = new List<string>();
            foreach (Token columnName in ParsedTreeHelper.FindTokens(unpivotClause, (int)SQLParser.Symbol.ObjectName, new List<int>()))
            {
                supposedColumns.Add(columnName.Text);
            }
            // Names inside the parenthesized IN list are returned with DependencyType None,
            // leaving their meaning to the caller, which merges them into the rotated table's
            // dependencies.
            NonterminalToken valuesToken = (NonterminalToken)unpivotClause.FindToken((int)SQLParser.Symbol.ParenthesizedNameList);
            if (valuesToken != null)
            {
                List<int> limitNode = new List<int>();
                limitNode.Add((int)SQLParser.Symbol.ParenthesizedNameList);
                foreach (Token columnName in ParsedTreeHelper.FindTokens(valuesToken, (int)SQLParser.Symbol.ObjectName, limitNode))
                {
                    dependencies.Add(CreateDependency(columnName.Text, DependencyType.None));
                }
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in update statment
        /// </summary>
        /// <param name="updateStatement">Rotoot of subtree with update statement</param>
        private DependencyArray FindDependencyInUpdate(NonterminalToken updateStatement)
        {
            // Both the select level and the collector gain a level for the UPDATE; they are undone
            // in matching order at the end of the method.
            Int64 levelTmp = ++selectLevel;
            dataSourceCollector.AddLevel();
            DependencyArray dependencies = new DependencyArray();
            NonterminalToken objectName = (NonterminalToken)updateStatement.FindToken((int)SQLParser.Symbol.TableName);
            Dependency updatedTable = null;
            // With a FROM clause its sources are resolved first, so the UPDATE target can then be
            // matched against their aliases at this level.
            NonterminalToken tableSource = (NonterminalToken)updateStatement.FindToken((int)SQLParser.Symbol.FromClause);
            if (tableSource != null)
            {
                dataSourceCollector.CopyDependencyWithArrange(ref dependencies, FindDependencyInFrom(tableSource));
                if (objectName != null)
                {
                    // Only the first select-type dependency derived from the target name is used,
                    // and the loop stops right after it.
                    foreach (Dependency objNInSource in FindAllObjectName(objectName))
                    {
                        if (objNInSource.DependencyType == DependencyType.select)
                        {
                            // If the target is an alias found at this level, as in UPDATE a SET
                            // ... FROM t a, the existing source is retyped as update; otherwise
                            // the target is added as a new data source.
                            updatedTable = FindByAlias(dependencies, objNInSource, levelTmp);
                            if (updatedTable == null)
                            {
                                objNInSource.Level = levelTmp;
                                updatedTable = objNInSource;
                                dataSourceCollector.AddDataSource(dependencies.Add(objNInSource));
                            }
                            updatedTable.DependencyType = DependencyType.update;
                            break;
                        }
                    }
                }
                // The search condition is looked up under the same FromClause node that supplied
                // the sources.
                dataSourceCollector.CopyDependencyWithArrange(ref dependencies, FindDependencyInWhere(tableSource));
            }
            else if (objectName != null)
            {
                // Without FROM, the first select-type dependency from the target name becomes the
                // updated table and a data source at this level.
                foreach (Dependency dependency in FindAllObjectName(objectName))
                {
                    if (dependency.DependencyType == DependencyType.select)
                    {
                        dependency.Level = levelTmp;
                        dependency.DependencyType = DependencyType.update;
                        dataSourceCollector.AddDataSource(dependencies.Add(dependency));
                        updatedTable = dependency;
                        break;
                    }
                }
            }
            NonterminalToken topToken = (NonterminalToken)updateStatement.FindToken((int)SQLParser.Symbol.TopClause);
            if (topToken != null)
            {
                // TOP dependencies are added directly rather than through
                // CopyDependencyWithArrange.
                foreach (Dependency topDependency in FindDependencyInTop(topToken))
                {
                    dependencies.Add(topDependency);
                }
            }
            //Update set value
            NonterminalToken updateSetList = (NonterminalToken)updateStatement.FindToken((int)SQLParser.Symbol.ListUpdateSetTableList);
            if (updateSetList != null)
            {
                // The updated table is passed on so SET assignments can be tied to it; it is null
                // when no target was matched.
                dataSourceCollector.CopyDependencyWithArrange(ref dependencies, FindDependecyInUpdateSetList(updateSetList, updatedTable));
            }
            NonterminalToken output = (NonterminalToken)updateStatement.FindToken((int)SQLParser.Symbol.OutputClause);
            if (output != null)
            {
                // The OUTPUT clause also receives the updated table and is merged after the SET
                // list.
                dataSourceCollector.CopyDependencyWithArrange(ref dependencies, FindDependencyInOutput(output, updatedTable));
            }
            // The level is dropped before RemoveLevel runs, and RemoveFailColumn is applied to
            // everything collected for this statement last.
            selectLevel--;
            dataSourceCollector.RemoveLevel((int)levelTmp);
            dataSourceCollector.RemoveFailColumn(dependencies);
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in update statistics
        /// </summary>
        /// <param name="root">Root of subtree with statistics</param>
        private DependencyArray FindDependencyInUpdateStatistics(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            Token objName = root.FindToken((int)SQLParser.Symbol.ObjectName);
            if (objName != null)
            {
                // The object may be a table or a view, so both classes are allowed.
                Dependency dependency = CreateDependency(objName.Text, DependencyType.select,
                                                         ItemClass.Table | ItemClass.View);
                dependencies.Add(dependency);
                // Each ObjectNameListItem of the statistics list is added as a column of that same
                // dependency, not as a separate dependency.
                Token list = root.FindToken((int)SQLParser.Symbol.ObjectNameList);
                if (list != null)
                {
                    List<int> limitNode = new List<int>();
                    limitNode.Add((int)SQLParser.Symbol.ObjectNameList);
                    foreach (Token columnName in ParsedTreeHelper.FindTokens((NonterminalToken)list, (int)SQLParser.Symbol.ObjectNameListItem, limitNode))
                    {
                        dependency.Columns.Add(dbInfo.CreateColumnDependency(columnName.Text));
                    }
                }
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in update text
        /// </summary>
        /// <param name="root">Root of subtree with update text</param>
        private DependencyArray FindDependencyInUpdateText(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            // Every ObjectName under the node is read as a column reference; the empty limit list
            // is passed to FindTokens.
            foreach (Token tableColumn in ParsedTreeHelper.FindTokens(root,
                                                                      (int)SQLParser.Symbol.ObjectName, new List<int>()))
            {
                // ConvertToColumn is applied before reading, so GetText supplies the table part
                // and ColumnName the column, each pair giving one table dependency with a single
                // column.
                ObjectRef table = dbInfo.CreateObjectRef(tableColumn.Text);
                table.ConvertToColumn();
                Dependency dependency = CreateDependency(table.GetText(), DependencyType.select, ItemClass.Table);
                dependency.Columns.Add(new ColumnDependency(table.ColumnName, dbInfo));
                dependencies.Add(dependency);
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in values tokens
        /// </summary>
        /// <param name="values">Root of subtree with values</param>
        private DependencyArray FindDependencyInValues(NonterminalToken values)
        {
            DependencyArray dependencies = new DependencyArray();
            // A VALUES node without a ValuesList gives an empty array.
            NonterminalToken valuesList = (NonterminalToken)values.FindToken((int)SQLParser.Symbol.ValuesList);
            if (valuesList != null)
            {
                NonterminalToken queryExpression = (NonterminalToken)valuesList.FindToken((int)SQLParser.Symbol.QueryExpression);
                // The alternatives are tried in order: a query expression, then an EXECUTE
                // statement, and only if neither is present the literal value rows.
                if (queryExpression != null)
                {
                    dependencies.AddRange(FindDependencyInQueryExpression(queryExpression, true));
                }
                else
                {
                    NonterminalToken execStatement = (NonterminalToken)valuesList.FindToken((int)SQLParser.Symbol.ExecuteStatement);
                    if (execStatement != null)
                    {
                        dependencies.AddRange(FindDependencyInExecuteStatement(execStatement));
                    }
                    else
                    {
                        // The insert values helper fills the array through its ref parameter
                        // instead of returning a new one.
                        FindDependencyInInsertValues(valuesList, ref dependencies);
                    }
                }
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in wait for statement
        /// </summary>
        /// <param name="root">Root of subtree that wait for statement</param>
        private DependencyArray FindDependencyInWaitForStatement(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            // The receive statement and the conversation group statement are checked separately,
            // so a WAITFOR can add results from both.
            Token receive = root.FindToken((int)SQLParser.Symbol.ReceiveStatement);
            if (receive != null)
            {
                dependencies.AddRange(FindDependencyInReceiveStatement((NonterminalToken)receive));
            }
            receive = root.FindToken((int)SQLParser.Symbol.GetConversationGroupStatement);
            if (receive != null)
            {
                // The conversation group node is handed to FindDependencyInReceiveStatement as
                // well.
                dependencies.AddRange(FindDependencyInReceiveStatement((NonterminalToken)receive));
            }
            return dependencies;
        }
        /// <summary>
        /// Method find dependency in where clause
        /// </summary>
        /// <param name="whereClause">Root of subtree with where clause</param>
        private DependencyArray FindDependencyInWhere(NonterminalToken whereClause)
        {
            DependencyArray dependencies = new DependencyArray();
            // Only the first SearchCondition is searched; with none, the result is empty.
            Token expressions = whereClause.FindToken((int)SQLParser.Symbol.SearchCondition);
            if (expressions != null)
            {
                dependencies.AddRange(FindDependencyInSearchCondition((NonterminalToken)expressions));
            }

            return dependencies;
        }
    }
}
