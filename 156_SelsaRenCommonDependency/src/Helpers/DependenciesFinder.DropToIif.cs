/*
 * Walks a parsed SQL statement tree and turns what it finds into DependencyArray collections of
 * Dependency and ParsedObject entries. There is one method per statement, clause or system stored
 * procedure, covering DROP, EXECUTE, GRANT, FROM, GROUP BY, IF/ELSE, IIF and full-text and
 * security procedures. Each method finds child tokens by grammar symbol index through
 * ParsedTreeHelper or the token's own FindToken/FindTokens, usually passing lists of symbols that
 * limit the search. It then builds entries through CreateDependency or CreateParsedObject.
 * FindDependencyInExpression is the shared dispatcher for expressions: the expression-list, GROUP
 * BY and IIF finders all route through it, and it hands each matched subtree to a specialised
 * finder. The procedure-parameter methods share one pattern: check the argument count, fetch each
 * argument by name or position through GetParameterByNameOrIndex, and skip it when the extracted
 * text is empty.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal partial class DependenciesFinder
    {
        #region Drop and Rename

        /// <summary>
        /// Works in two phases. First it settles the ItemClass of the dropped object. Then it emits
        /// drop dependencies for the names it finds. Subtrees with symbols 2145, 2146, 2152 and the
        /// statistics form get extra handling, and their results are appended to the same array.
        /// </summary>
        private DependencyArray FindDependencyInDropStatement(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();
            ItemClass type = ItemClass.None;
            // Despite its name, this list is first passed as the set of symbols to search for
            // (second argument), with an empty exception list.
            List<int> exceptSymbol = new List<int>();

            exceptSymbol.Add(2148);
            exceptSymbol.Add(2147);
            List<Token> tokens = ParsedTreeHelper.FindTokens(root, exceptSymbol, new List<int>(), null);
            Token typeNameToken = null;
            // Only a single match counts as the type name. Zero matches, or two or more, fall
            // through to the symbol-based branch below.
            if (tokens.Count == 1)
            {
                typeNameToken = tokens[0];
            }
            if (typeNameToken != null)
            {
                // Comments are stripped from the token text before DeterminiedObjectTypeInDrop
                // classifies it.
                type = DeterminiedObjectTypeInDrop(StringHelper.DeleteComments(typeNameToken.Text));
            }
            else
            {
                // The list keeps 2148 and 2147 and gains six more symbols. It is then passed both
                // as the search set and as the fourth argument. No switch case matches 2148 or
                // 2147, so such tokens leave type unchanged.
                exceptSymbol.Add(2146);
                exceptSymbol.Add(2155);
                exceptSymbol.Add(2139);
                exceptSymbol.Add(2145);
                exceptSymbol.Add(2140);
                exceptSymbol.Add(2154);

                List<Token> objectTypeTokens = ParsedTreeHelper.FindTokens(root, exceptSymbol, null, exceptSymbol);
                // When several tokens match, each one overwrites type, so the last match wins. A
                // 2146 match resets type to None.
                foreach (Token dropObjectTypeToken in objectTypeTokens)
                {
                    switch (dropObjectTypeToken.Symbol.Index)
                    {
                        case 2146:
                            type = ItemClass.None;
                            break;
                        case 2155:
                            type = ItemClass.Trigger;
                            break;
                        case 2139:
                            type = ItemClass.Assembly;
                            break;
                        case 2145:
                            type = ItemClass.EventNotification;
                            break;
                        case 2140:
                            type = ItemClass.AsymmetricKey;
                            break;
                        case 2154:
                            type = ItemClass.SymmetricKey;
                            break;
                    }
                }
            }

            // A fresh list is built for the name search: symbols 2398 and 2399 are searched, with
            // 2398, 2146 and 2145 passed as the fourth argument.
            exceptSymbol = new List<int>();
            exceptSymbol.Add(2398);
            exceptSymbol.Add(2146);
            exceptSymbol.Add(2145);

            List<int> symbol = new List<int>();
            symbol.Add(2398);
            symbol.Add(2399);
            List<Token> tokenObjectNames = ParsedTreeHelper.FindTokens(root, symbol, null, exceptSymbol);
            // Plain drop dependencies are emitted only for a nonzero type. A 2146 match, or a type
            // name that DeterminiedObjectTypeInDrop does not recognise, adds nothing here.
            if (type != 0)
            {
                foreach (Token tokenObjectName in tokenObjectNames)
                {
                    Dependency dependency = CreateDependency(tokenObjectName.Text, DependencyType.drop, type);
                    dependencyArray.Add(dependency);
                }
            }

            // Handles a 2145 subtree, the symbol the switch maps to EventNotification. Its first
            // 2398 token becomes a Queue drop dependency, and the names under its first 2402 token
            // are added with the class chosen above.
            Token tokenTrigger = ParsedTreeHelper.FindToken(root, 2145, false);
            if (tokenTrigger != null)
            {
                // The found tokens are cast to NonterminalToken, so FindToken must return a
                // nonterminal for these symbols.
                Token tokenService = ParsedTreeHelper.FindToken((NonterminalToken)tokenTrigger, 2398, false);
                if (tokenService != null)
                {
                    dependencyArray.Add(CreateDependency(tokenService.Text, DependencyType.drop, ItemClass.Queue));
                }
                Token tokenDatabase = ParsedTreeHelper.FindToken((NonterminalToken)tokenTrigger, 2402, false);
                if (tokenDatabase != null)
                {
                    tokenObjectNames = ParsedTreeHelper.FindTokens((NonterminalToken)tokenDatabase, 2398, null, exceptSymbol);
                    foreach (Token tokenObjectName in tokenObjectNames)
                    {
                        dependencyArray.Add(CreateDependency(tokenObjectName.Text, DependencyType.drop, type));
                    }
                }
            }
            // A 2146 subtree is passed whole to FindDependencyInDropIndexStatement, and a 2152
            // subtree to FindDependencyInSignatureStatement.
            Token tokenIndex = ParsedTreeHelper.FindToken(root, 2146, false);
            if (tokenIndex != null)
            {
                dependencyArray.AddRange(FindDependencyInDropIndexStatement((NonterminalToken)tokenIndex));
            }

            Token tokenSignature = ParsedTreeHelper.FindToken(root, 2152, false);
            if (tokenSignature != null)
            {
                dependencyArray.AddRange(FindDependencyInSignatureStatement((NonterminalToken)tokenSignature));
            }

            // Statistics are handled only when exactly one type-name token was found and its
            // leftmost non-comment terminal has symbol 1439.
            if (typeNameToken != null && typeNameToken.AsNonterminal.LeftmostTerminalNonComment.Symbol.Index == 1439)
            {
                dependencyArray.AddRange(FindDependencyInDropStatistics(root));
            }

            return dependencyArray;
        }

        /// <summary>
        /// Looks at the first 2402 token and collects its 2398 names, without entering nested 2402
        /// subtrees. Each name becomes a Table|View select dependency. Only names for which
        /// IsParsedSchemaName is true are kept: they are run through ConvertToColumn and recreated
        /// from the resulting text. All other names are discarded.
        /// </summary>
        private DependencyArray FindDependencyInDropStatistics(NonterminalToken dropStatistics)
        {
            DependencyArray dependencyArray = new DependencyArray();
            Token tableToken = ParsedTreeHelper.FindToken(dropStatistics, 2402, false);
            List<int> exceptSymbol = new List<int>();
            exceptSymbol.Add(2402);
            List<Token> objectNameTokens = ParsedTreeHelper.FindTokens(tableToken.AsNonterminal, 2398, exceptSymbol, null);
            foreach (Token objectNameToken in objectNameTokens)
            {
                Dependency dependency = CreateDependency(objectNameToken.Text, DependencyType.select, ItemClass.Table | ItemClass.View);
                if (dependency.IsParsedSchemaName)
                {
                    dependency.ConvertToColumn();
                    dependencyArray.Add(CreateDependency(dependency.GetText(), DependencyType.select, ItemClass.Table | ItemClass.View));
                }
            }
            return dependencyArray;
        }
        #endregion Drop and Rename

        #region System Stored Procedure
        private DependencyArray FindDependencyInEnableTable(IList<Token> parameters)
        {
            DependencyArray dependencyArray = new DependencyArray();

            if (parameters.Count >= 3)
            {
                Token paramToken = GetParameterByNameOrIndex(parameters, "@source_name", 1);
                if (paramToken != null)
                {
                    string objname = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                    if (objname != string.Empty)
                    {
                        Dependency dependency = CreateDependency(objname, DependencyType.execute, ItemClass.Table);
                        if (dependency != null)
                        {
                            paramToken = GetParameterByNameOrIndex(parameters, "@source_schema", 0);
                            if (paramToken != null)
                            {
                                string schemaName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                                if (schemaName != string.Empty)
                                {
                                    dependency.SchemaName = schemaName;
                                    dependencyArray.Add(dependency);
                                }
                            }
                        }
                    }
                }
                paramToken = GetParameterByNameOrIndex(parameters, "@role_name", 2);
                if (paramToken != null)
                {
                    string roleName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                    if (roleName != string.Empty)
                    {
                        dependencyArray.Add(CreateDependency(roleName, DependencyType.execute, ItemClass.Role));
                    }
                }
            }
            return dependencyArray;
        }

        /// <summary>
        /// The first direct 2398 child, if there is one, is recorded as the Table|View that owns
        /// the triggers, with DependencyType.trigger. Its presence switches alltrigger to false.
        /// The direct 2402 child, which may be null, and the flag are then passed to
        /// FindDependencyInTriggersNamesList.
        /// </summary>
        private DependencyArray FindDependencyInEnableTrigger(NonterminalToken statement)
        {
            DependencyArray dependencyArray = new DependencyArray();

            bool alltrigger = true;
            Token triggerToken = statement.FindTokenNonRecursive(new int[] { 2398 });
            if (triggerToken != null)
            {
                Dependency dependency = CreateDependency(triggerToken.Text, DependencyType.trigger, ItemClass.Table | ItemClass.View);
                dependencyArray.Add(dependency);

                alltrigger = false;
            }
            dependencyArray.AddRange(FindDependencyInTriggersNamesList(statement.FindTokenNonRecursive(new int[] { 2402 }), alltrigger));

            return dependencyArray;
        }

        private DependencyArray FindDependencyInEstimateData(IList<Token> parameters)
        {
            DependencyArray dependencyArray = new DependencyArray();

            if (parameters.Count == 5)
            {
                Token paramToken = GetParameterByNameOrIndex(parameters, "@object_name", 1);
                if (paramToken != null)
                {
                    string objectName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                    if (objectName != string.Empty)
                    {
                        Dependency dependency = CreateDependency(objectName, DependencyType.execute, ItemClass.Table);
                        if (dependency != null)
                        {
                            paramToken = GetParameterByNameOrIndex(parameters, "@schema_name", 0);
                            if (paramToken != null)
                            {
                                string schemaName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                                if (schemaName != string.Empty)
                                {
                                    dependency.SchemaName = schemaName;
                                    dependencyArray.Add(dependency);
                                }
                            }
                        }
                    }
                }
            }

            return dependencyArray;
        }
        #endregion System Stored Procedure

        #region Execute statement

        /// <summary>
        /// First finds the called name: the first 2398 token outside 2205 and 2403 subtrees, with
        /// whitespace trimmed. That name and its 2201 tokens go to
        /// FindDependencyInSpecificFunction. Next, inside the first 2200 body, each 2541 token is
        /// either classified by its direct children or treated as a table declaration.
        /// </summary>
        private DependencyArray FindDependencyInExecuteStatement(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();

            List<int> exceptionSymbols = new List<int>();
            exceptionSymbols.Add(2205);
            exceptionSymbols.Add(2403);

            List<Token> functionName = ParsedTreeHelper.FindTokens(root, 2398, exceptionSymbols, null);
            if (functionName.Count > 0)
            {
                string name = StringHelper.TrimWhiteSpace(functionName[0].Text);
                // The list is reused. Clearing it means the second search excludes only 2205 and
                // 2202.
                exceptionSymbols.Clear();
                exceptionSymbols.Add(2205);
                exceptionSymbols.Add(2202);
                functionName = ParsedTreeHelper.FindTokens(root, 2201, exceptionSymbols, null);

                dependencyArray.AddRange(FindDependencyInSpecificFunction(name, functionName));
            }

            NonterminalToken executeStatementBody = root.FindToken(new int[] { 2200 }, new int[] { 2205 }, null) as NonterminalToken;
            if (executeStatementBody != null)
            {
                foreach (NonterminalToken token in executeStatementBody.FindTokens(new int[] { 2541 }, new int[] { 2542 }, null))
                {
                    // The classification below uses only direct children, so deeper 2398 tokens
                    // are not considered.
                    NonterminalToken tokenObjectNode = token.FindTokenNonRecursive(new int[] { 2398 }) as NonterminalToken;
                    if (tokenObjectNode != null)
                    {
                        var tokenNode = token.FindTokenNonRecursive(new int[] { 1072, 1526 });
                        if (tokenNode != null)
                        {
                            var nodetype = tokenNode.Symbol.Index;
                            // A direct 1072 child gives a Table|View|UserFunc dependency, and a
                            // direct 1526 child gives a UserType dependency. Any other child, or
                            // none, adds nothing.
                            if (nodetype == 1072)
                            {
                                dependencyArray.Add(CreateDependency(tokenObjectNode.Text, DependencyType.execute, ItemClass.Table | ItemClass.View | ItemClass.UserFunc));
                            }
                            else if (nodetype == 1526)
                            {
                                dependencyArray.Add(CreateDependency(tokenObjectNode.Text, DependencyType.execute, ItemClass.UserType));
                            }
                        }
                    }
                    else
                    {
                        // A 2541 token with no direct 2398 child is scanned for 2539 tokens. The
                        // direct 2616 child of each goes to FindDependencyInSqlTypes.
                        foreach (NonterminalToken declareTableToken in token.FindTokens(new int[] { 2539 }, new int[] { 2540 }, null))
                        {
                            var declareTableBodyToken = declareTableToken.FindTokenNonRecursive(new int[] { 2616 }) as NonterminalToken;
                            dependencyArray.AddRange(FindDependencyInSqlTypes(declareTableBodyToken));
                        }
                    }
                }
            }

            return dependencyArray;
        }

        #endregion Execute statement

        #region Choose Expression

        /// <summary>
        /// Central dispatcher for expressions. A root token that is itself 2398 becomes one name
        /// dependency. Otherwise every token among the 15 listed symbols is found, with the same
        /// list passed as the fourth argument, and sent to the finder for its kind. Every listed
        /// symbol has a case, so the default branch does nothing for these matches.
        /// </summary>
        private DependencyArray FindDependencyInExpression(NonterminalToken exprToken, bool arrangeColumnInSelect)
        {
            DependencyArray dependencyArray = new DependencyArray();

            List<int> symbol = new List<int>();
            symbol.Add(2398);
            symbol.Add(2568);
            symbol.Add(2476);
            symbol.Add(1826);
            symbol.Add(2556);
            symbol.Add(1831);
            symbol.Add(2309);
            symbol.Add(1916);
            symbol.Add(1847);
            symbol.Add(2387);
            symbol.Add(2437);
            symbol.Add(2707);
            symbol.Add(2447);
            symbol.Add(2448);

            symbol.Add(2312);


            if (exprToken.Symbol.Index == 2398)
            {
                // Name dependencies here carry DependencyType.None and no ItemClass. The text has
                // garbage and comments removed.
                dependencyArray.Add(CreateDependency(exprToken.TextNonGarbageNonComment, DependencyType.None));
            }
            else
            {
                // The loop variable casts every match, 2398 included, to NonterminalToken.
                foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(exprToken, symbol, null, symbol))
                {
                    switch (token.Symbol.Index)
                    {
                        case 2398:
                            dependencyArray.Add(CreateDependency(token.TextNonGarbageNonComment, DependencyType.None));
                            break;
                        case 2568:
                            // arrangeColumnInSelect is passed only to
                            // FindDependencyInQueryExpression. No other branch uses it.
                            dependencyArray.AddRange(FindDependencyInQueryExpression(token, arrangeColumnInSelect));
                            break;
                        case 2476:
                            dependencyArray.AddRange(FindDependencyInQualifiedFunction(token));
                            break;
                        case 1826:
                            dependencyArray.AddRange(FindDependencyInCaseFunction(token));
                            break;
                        case 2556:
                            dependencyArray.AddRange(FindDependencyInRowsetFunctions(token));
                            break;
                        case 2309:
                            dependencyArray.AddRange(FindDependencyInIdentityFunction(token));
                            break;
                        case 1831:
                            dependencyArray.AddRange(FindDependencyInCastFunction(token));
                            break;
                        case 1916:
                        // Symbols 1916 and 2707 share the convert finder, and 2447 and 2448 share
                        // the percentile finder.
                        case 2707:
                            dependencyArray.AddRange(FindDependencyInConvertFunction(token));
                            break;
                        case 1847:
                            dependencyArray.AddRange(FindDependencyInChangetableFunction(token));
                            break;
                        case 2387:
                            dependencyArray.AddRange(FindDependencyInNextValueForFunction(token));
                            break;
                        case 2437:
                            dependencyArray.AddRange(FindDependencyInParseFunction(token));
                            break;
                        case 2447:
                        case 2448:
                            dependencyArray.AddRange(FindDependencyInPercentileFunctions(token));
                            break;
                        case 2312:
                            dependencyArray.AddRange(FindDependencyInIifFunction(token));
                            break;
                        default:
                            break;
                    }
                }
            }
            return dependencyArray;
        }

        /// <summary>
        /// Each 1650 expression outside 1653 subtrees is analysed with arrangeColumnInSelect set to
        /// true, and the results are concatenated in tree order.
        /// </summary>
        private DependencyArray FindDependencyInExprList(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();

            List<int> exceptSymbol = new List<int>();
            exceptSymbol.Add(1653);

            foreach (Token Value in ParsedTreeHelper.FindTokens(root, 1650, exceptSymbol, null))
            {
                dependencyArray.AddRange(FindDependencyInExpression((NonterminalToken)Value, true));
            }
            return dependencyArray;
        }

        /// <summary>
        /// Same as FindDependencyInExprList, except that the excluded subtrees are 2211 and 2209.
        /// </summary>
        private DependencyArray FindDependencyInExprParameters(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();

            List<int> exceptSymbol = new List<int>();
            exceptSymbol.Add(2211);
            exceptSymbol.Add(2209);

            foreach (Token token in ParsedTreeHelper.FindTokens(root, 1650, exceptSymbol, null))
            {
                dependencyArray.AddRange(FindDependencyInExpression((NonterminalToken)token, true));
            }
            return dependencyArray;
        }

        #endregion Choose Expression

        #region /* Create Statement */

        /// <summary>
        /// The list named exceptSymbol is the search set here (symbols 2399 and 40). Only the first
        /// match is used. Its name becomes a PartitionScheme dependency only when FindParsedObject
        /// already knows an object of that class by that name.
        /// </summary>
        private DependencyArray FindDependencyInFileStreamOnClause(NonterminalToken fileStreamOn)
        {
            DependencyArray dependencyArray = new DependencyArray();
            List<int> exceptSymbol = new List<int>();
            exceptSymbol.Add(2399);
            exceptSymbol.Add(40);
            List<Token> tokenObjects = ParsedTreeHelper.FindTokens(fileStreamOn, exceptSymbol, new List<int>(), null);
            if (tokenObjects.Count > 0)
            {
                string objectName = GetNameObject(tokenObjects[0].Text);
                if (FindParsedObject(objectName, ItemClass.PartitionScheme).Length != 0)
                {
                    dependencyArray.Add(CreateDependency(objectName, DependencyType.createStatement, ItemClass.PartitionScheme));
                }
            }
            return dependencyArray;
        }

        #endregion

        #region /* From Clause */

        /// <summary>
        /// For the duration of the scan, the collector's minimum use level is raised to selectLevel
        /// + 1. For example, selectLevel 2 gives level 3. Each 2674 source under the first 2675
        /// token, skipping nested 2675 lists, goes to FindDependencyInTableSource.
        /// </summary>
        private DependencyArray FindDependencyInFrom(NonterminalToken fromClause)
        {
            DependencyArray dependencyArray = new DependencyArray();

            dataSourceCollector.SetMinUseLevel((int)selectLevel + 1);
            NonterminalToken tableSources = (NonterminalToken)ParsedTreeHelper.FindToken(fromClause, 2675, false);
            if (tableSources != null)
            {
                List<int> exceptSymbol;
                exceptSymbol = new List<int>();
                exceptSymbol.Add(2675);

                foreach (Token token in ParsedTreeHelper.FindTokens(tableSources, 2674
                                                ,           exceptSymbol, null))
                {
                    dependencyArray.AddRange(this.FindDependencyInTableSource((NonterminalToken)token));
                }
            }

            // The level is released before ArrangeColumnDependency runs. That call takes the array
            // by ref, so the array returned afterwards may not be the same instance.
            dataSourceCollector.BreakMinUseLevel();
            dataSourceCollector.ArrangeColumnDependency(ref dependencyArray);
            return dependencyArray;
        }
        #endregion /* From Clause */

        #region Full Text

        private DependencyArray FindDependencyInFullTextCatalog(IList<Token> parameters)
        {
            DependencyArray dependencyArray = new DependencyArray();

            if (parameters.Count >= 2)
            {
                Token paramToken = GetParameterByNameOrIndex(parameters, "@ftcat", 0);
                ParsedObject po = null;
                if (paramToken != null)
                {
                    string itemName = GetStringFromExpression((NonterminalToken)paramToken, true);
                    if (itemName != string.Empty)
                    {
                        po = CreateParsedObject(itemName, ItemClass.FulltextCatalog, ParsedObjectUseType.create);
                    }
                }
                dependencyArray.Add(po);
            }
            return dependencyArray;
        }

        private DependencyArray FindDependencyInFullTextColumn(IList<Token> parameters)
        {
            DependencyArray dependencyArray = new DependencyArray();
            if (parameters.Count >= 3)
            {
                Token paramToken = GetParameterByNameOrIndex(parameters, "@tabname", 0);
                Dependency tabdep = null;
                if (paramToken != null)
                {
                    string itemName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                    if (itemName != string.Empty)
                    {
                        tabdep = CreateDependency(itemName, DependencyType.fulltext, ItemClass.Table);
                    }
                }
                paramToken = GetParameterByNameOrIndex(parameters, "@colname", 1);
                if (paramToken != null)
                {
                    string itemName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, true);
                    if (itemName != string.Empty)
                    {
                        Dependency columnDep = CreateDependency(itemName, DependencyType.None);
                        if (columnDep != null && tabdep != null)
                        {
                            tabdep.Columns.Add(dbInfo.CreateColumnDependency(columnDep));
                        }
                    }
                }
                dependencyArray.Add(tabdep);
            }
            return dependencyArray;
        }

        private DependencyArray FindDependencyInFullTextResetfdhostaccount(IList<Token> parameters)
        {
            DependencyArray dependencyArray = new DependencyArray();
            if (parameters.Count == 2)
            {
                Token paramToken = GetParameterByNameOrIndex(parameters, "@username", 0);
                if (paramToken != null)
                {
                    string itemName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                    if (itemName != string.Empty)
                    {
                        Dependency dependency = CreateDependency(itemName, DependencyType.execute, ItemClass.User);
                        dependencyArray.Add(dependency);
                    }
                }
            }
            return dependencyArray;
        }

        private DependencyArray FindDependencyInFullTextTable(IList<Token> parameters)
        {
            DependencyArray dependencyArray = new DependencyArray();
            if (parameters.Count >= 2)
            {
                Token paramToken = GetParameterByNameOrIndex(parameters, "@tabname", 0);
                ParsedObject po = null;
                if (paramToken != null)
                {
                    string itemName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                    if (itemName != string.Empty)
                    {
                        po = CreateParsedObject(itemName, ItemClass.Table, ParsedObjectUseType.none);
                    }
                }
                if (parameters.Count >= 3)
                {
                    paramToken = GetParameterByNameOrIndex(parameters, "@ftcat", 2);
                    if (paramToken != null)
                    {
                        string itemName = GetStringFromExpression((NonterminalToken)paramToken, true);
                        if (itemName != string.Empty)
                        {
                            Dependency dependency = CreateDependency(itemName, DependencyType.fulltext, ItemClass.FulltextCatalog);
                            if (po != null)
                            {
                                po.Dependencies.Add(dependency);
                            }
                        }
                    }
                }
                dependencyArray.Add(po);
            }
            return dependencyArray;
        }

        #endregion

        #region /* Function */

        /// <summary>
        /// A function body is analysed exactly like any other operator body.
        /// </summary>
        private DependencyArray FindDependencyInFunctionBodyStatement(NonterminalToken root)
        {
            return FindDependencyInOperator(root);
        }
        #endregion

        #region GetConversationGroup Statement 

        /// <summary>
        /// The first 2398 token anywhere under the statement is taken as the Queue being read, with
        /// DependencyType.queueObject.
        /// </summary>
        private DependencyArray FindDependencyInGetConversationGroupStatement(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();

            Token tokenFrom = ParsedTreeHelper.FindToken(root, 2398, false);
            if (tokenFrom != null)
            {
                dependencyArray.Add(CreateDependency(tokenFrom.Text, DependencyType.queueObject, ItemClass.Queue));
            }
            return dependencyArray;
        }

        #endregion

        #region Grant and Revoke Statement

        private DependencyArray FindDependencyInGrantDbAccess(IList<Token> parameters)
        {
            DependencyArray dependencyArray = new DependencyArray();
            if (parameters.Count >= 1)
            {
                Token paramToken;
                if (parameters.Count >= 2)
                {
                    paramToken = GetParameterByNameOrIndex(parameters, "@name_in_db", 1);
                }
                else
                {
                    paramToken = GetParameterByNameOrIndex(parameters, "@loginame", 0);
                }
                if (paramToken != null)
                {
                    string itemName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, true);
                    if (itemName != string.Empty)
                    {
                        ParsedObject po = CreateParsedObject(itemName, ItemClass.User, ParsedObjectUseType.create);
                        dependencyArray.Add(po);
                    }
                }
            }
            return dependencyArray;
        }

        /// <summary>
        /// Runs in three passes. The 2453 subtree gives the secured object and its columns, the
        /// 2400 subtree gives principals that already exist, and the first 2399 token gives a role.
        /// If the object pass produced a ParsedObject, everything else is nested under it.
        /// Otherwise the plain dependency, if any, is appended at the end.
        /// </summary>
        private DependencyArray FindDependencyInGrantStatement(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();
            List<int> symbol = new List<int>();

            ParsedObject po = null;
            Dependency dep = null;
            Token token = ParsedTreeHelper.FindToken(root, 2453, false);

            // Find object rights
            if (token != null)
            {
                // Column lists come from 1877 tokens inside the 2453 subtree plus 2450 tokens
                // elsewhere, skipping 2453 and 2451 subtrees. Each list's 2398 names are then
                // collected without crossing 1877 or 2402.
                List<Token> tokenColumnObjects = ParsedTreeHelper.FindTokens((NonterminalToken)token, 1877, new List<int>(), null);

                symbol.Add(2453);
                symbol.Add(2451);
                tokenColumnObjects.AddRange(ParsedTreeHelper.FindTokens(root, 2450, symbol, null));
                symbol.Clear();

                List<Token> tokenColumns = new List<Token>();
                symbol.Add(1877);
                symbol.Add(2402);
                foreach (Token tokenColumn in tokenColumnObjects)
                {
                    tokenColumns.AddRange(ParsedTreeHelper.FindTokens((NonterminalToken)tokenColumn, 2398, symbol, null));
                }

                Token tokenName = ParsedTreeHelper.FindToken((NonterminalToken)token, 2398, false);
                if (tokenName != null)
                {
                    string name = tokenName.Text;
                    NonterminalToken nonToken = (NonterminalToken)token;
                    // When the second child of the 2453 token is a terminal, its symbol name is
                    // prefixed to the object name before classification.
                    // DetermineObjectClassByObjectName takes the name by ref and may rewrite it.
                    if (nonToken.Tokens.Length >= 2 && nonToken.Tokens[1] is TerminalToken)
                    {
                        name = nonToken.Tokens[1].Symbol.Name + name;
                    }
                    List<ItemClass> itemclass = DetermineObjectClassByObjectName(ref name);
                    switch (itemclass.Count)
                    {
                        // No class could be inferred, so the name is looked up in any class.
                        // Exactly one match gives an alter ParsedObject, and no match gives a
                        // plain dependency with class None. Two or more matches produce neither,
                        // and the collected columns are not recorded.
                        case 0:
                            ItemClass[] types = FindParsedObject(name, ItemClass.None);
                            if (types.Length == 1)
                            {
                                // if object already exist replace it with new dependency and set ParsedObjectUserType
                                po = CreateParsedObject(name, types[0], ParsedObjectUseType.alter);
                                dep = po;
                            }
                            else if (types.Length == 0)
                            {
                                // if object not exist dependency to object will not be added
                                dep = CreateDependency(name, DependencyType.None, ItemClass.None);
                            }
                            if (dep != null)
                            {
                                foreach (Token tokenColumn in tokenColumns)
                                {
                                    dep.Columns.Add(dbInfo.CreateColumnDependency(tokenColumn.Text));
                                }
                            }
                            break;
                        case 1:
                            // if ItemClass is None the grammar recognized permission wrongly
                            if (itemclass[0] != 0)
                            {
                                po = CreateParsedObject(name, itemclass[0], ParsedObjectUseType.alter);
                                if (po != null)
                                {
                                    foreach (Token tokenColumn in tokenColumns)
                                    {
                                        po.Columns.Add(dbInfo.CreateColumnDependency(tokenColumn.Text));
                                    }
                                }
                            }
                            break;
                        default:
                            // Several candidate classes are OR-ed together, for example Table and
                            // View give Table|View, and the lookup is limited to that combination.
                            // The outcomes then follow case 0, except that a plain dependency
                            // carries the combined class.
                            ItemClass type = ItemClass.None;
                            foreach (ItemClass ic in itemclass)
                                type |= ic;
                            types = FindParsedObject(name, type);
                            if (types.Length == 1)
                            {
                                // if object already exist replace it with new dependency and set ParsedObjectUserType
                                po = CreateParsedObject(name, types[0], ParsedObjectUseType.alter);
                                dep = po;
                            }
                            else if (types.Length == 0)
                            {
                                // if object not exist dependency to object will not be added
                                dep = CreateDependency(name, DependencyType.None, type);
                            }
                            if (dep != null)
                            {
                                foreach (Token tokenColumn in tokenColumns)
                                {
                                    dep.Columns.Add(dbInfo.CreateColumnDependency(tokenColumn.Text));
                                }
                            }
                            break;
                    }
                }
            }

            // Find object rights
            token = ParsedTreeHelper.FindToken(root, 2400, false);
            // Each 2399 token inside the first 2400 subtree, not crossing nested 2400 tokens, is
            // kept only if FindParsedObject finds it by its internal string and the class
            // CreateDependency gave it.
            if (token != null)
            {
                symbol.Clear();
                symbol.Add(2400);
                foreach (Token tokenObject in ParsedTreeHelper.FindTokens((NonterminalToken)token, 2399, symbol, null))
                {
                    Dependency depObject = CreateDependency(tokenObject.Text, DependencyType.securityObject);
                    if (FindParsedObject(depObject.ToInternalString(), depObject.ObjectType).Length != 0)
                    {
                        dependencyArray.Add(depObject);
                    }
                }
            }

            // Find role rights
            token = ParsedTreeHelper.FindToken(root, 2399, false);
            // The first 2399 token anywhere under the root is recorded as a Role with
            // DependencyType.securityObject.
            if (token != null)
            {
                Dependency depRole = CreateDependency(token.Text, DependencyType.securityObject, ItemClass.Role);

                dependencyArray.Add(depRole);
            }

            // Once a ParsedObject exists, all entries gathered so far become its Dependencies, and
            // the object itself is appended to the same array after them.
            if (po != null)
            {
                po.Dependencies.AddRange(dependencyArray);
                dependencyArray.Add(po);
            }
            else if (dep != null)
            {
                dependencyArray.Add(dep);
            }

            return dependencyArray;
        }
        #endregion
        
        #region Group By Clause

        /// <summary>
        /// Every 1650 expression in the clause is analysed, with the list passed as the fourth
        /// argument too, and arrangeColumnInSelect set to true.
        /// </summary>
        private DependencyArray FindDependencyInGroupBy(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();

            List<int> symbol = new List<int>();
            symbol.Add(1650);

            List<Token> tokens = ParsedTreeHelper.FindTokens(root, symbol, null, symbol);
            foreach (NonterminalToken exprToken in tokens)
            {
                dependencyArray.AddRange(FindDependencyInExpression(exprToken, true));
            }
            return dependencyArray;
        }

        #endregion

        #region sys.sp_help_constraint
        private DependencyArray FindDependencyInHelpConstraint(IList<Token> parameters)
        {
            DependencyArray dependencyArray = new DependencyArray();

            if (parameters.Count == 1)
            {
                Token paramToken = GetParameterByNameOrIndex(parameters, "@objname", 0);
                if (paramToken != null)
                {
                    string strObjName = GetStringOrObjectNameFromExpression((NonterminalToken)paramToken, false);
                    if (!string.IsNullOrEmpty(strObjName))
                    {
                        ItemClass itemClass = ItemClass.Table;
                        dependencyArray.Add(CreateDependency(strObjName, DependencyType.select, itemClass));
                    }
                }
            }
            return dependencyArray;
        }
        #endregion /* Help Constraint */

        #region Identity Function

        /// <summary>
        /// The first 2616 token under the root is treated as the type declaration and passed to
        /// FindDependencyInSqlTypes. Without one, the result is empty.
        /// </summary>
        private DependencyArray FindDependencyInIdentityFunction(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();

            NonterminalToken declarationForIdentityType = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2616, false);
            if (declarationForIdentityType != null)
            {
                dependencyArray.AddRange(FindDependencyInSqlTypes(declarationForIdentityType));
            }
            return dependencyArray;
        }
        #endregion Identity Function

        #region If Else
        /// <summary>
        /// The first 1655 condition is analysed first. Then every 2478 operator body, for both
        /// branches, goes to FindDependencyInOperator in tree order.
        /// </summary>
        private DependencyArray FindDependencyInIfElse(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();

            Token tokenSearchCondition = ParsedTreeHelper.FindToken(root, 1655, false);
            if (tokenSearchCondition != null)
            {
                dependencyArray.AddRange(FindDependencyInSearchCondition((NonterminalToken)tokenSearchCondition));
            }
            foreach (Token tokenOperatorBody in ParsedTreeHelper.FindTokens(root, 2478))
            {
                dependencyArray.AddRange(FindDependencyInOperator((NonterminalToken)tokenOperatorBody));
            }
            return dependencyArray;
        }
        #endregion If Else

        #region Iif Function
        /// <summary>
        /// Only a direct 1655 child counts as the condition. The 1650 expressions are then found
        /// with the same list as the fourth argument, and each is analysed with
        /// arrangeColumnInSelect set to true.
        /// </summary>
        private DependencyArray FindDependencyInIifFunction(NonterminalToken root)
        {
            DependencyArray dependencyArray = new DependencyArray();
            var searchCondition = root.FindTokenNonRecursive(new int[] { 1655 }) as NonterminalToken;
            if (searchCondition != null)
            {
                dependencyArray.AddRange(FindDependencyInSearchCondition(searchCondition));
            }
            foreach (NonterminalToken expression in root.FindTokens(new int[] { 1650 }, null, new int[] { 1650 }))
            {
                dependencyArray.AddRange(FindDependencyInExpression(expression, true));
            }
            return dependencyArray;
        }
        #endregion
    }
}
