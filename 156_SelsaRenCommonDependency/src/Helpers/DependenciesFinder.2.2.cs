/*
 * Builds dependency records from a parsed SQL syntax tree for function, procedure, trigger,
 * aggregate, application role, assembly, contract, fulltext catalog and index, ALTER AUTHORIZATION
 * and CREATE LOGIN statements. Nodes are located by DBParser symbol indexes through
 * ParsedTreeHelper. The CREATE handlers follow one pattern: create a ParsedObject for the named
 * object with CreateParsedObjectWithTehComment, record the statement position, attach dependencies
 * found in parameter types, return types and the body, then return an array holding that object.
 * Shared state spans calls: SetDefaultSchema calls are matched by DropDefaultSchema, and
 * inProcedure is raised while bodies are scanned. The dataSourceCollector merges results and, for
 * functions, procedures and DML triggers, finalizes ignored columns on the returned array.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting.ObjectParsers;
using ServerParser;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal partial class DependenciesFinder
    {
        /// <summary>
        /// Returns an empty array when the function has no object_name. Otherwise the array holds a
        /// single ParsedObject for the function, carrying every dependency found. The use type
        /// comes from comparing the root's symbol index with the ddlFunction2 and ddlInlineFunction
        /// nonterminals.
        /// </summary>
        private DependencyArray FindDependencyInCreateFunction(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            // The first object_name under the root is taken as the function's own name.
            Token tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, true);
            ParsedObject createdObj;
            if (tmp != null)
            {
                // The create position is read from the root and stored on the object's
                // ScripterSqlObject.
                int pos = GetCreatePosition(root);
                createdObj = CreateParsedObjectWithTehComment(tmp, ItemClass.UserFunc, GetParsedObjectUseType(root.Symbol.Index, (int)DBParser.NONTERM_ddlFunction2, (int)DBParser.NONTERM_ddlInlineFunction));
                ScriptTools.SavePositionStatement(root, pos, createdObj.ScripterSqlObject);
            }
            else
                return retVal;

            // Parameter types, including any defaults, can name user-defined types, so they are
            // scanned as SQL types.
            Token token = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_function_parameter_list_with_default_values, true);
            if (token != null)
            {
                createdObj.Dependencies.AddRange(FindDependencyInSqlTypes((NonterminalToken)token));
            }

            token = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_functionReturnType, true);
            if (token != null)
            {
                // A scalar sql_type is checked first; only when it is missing is a table-shaped
                // return declaration scanned. A return type therefore never contributes through
                // both routes.
                Token retTable = ParsedTreeHelper.FindToken((NonterminalToken)token, (int)DBParser.NONTERM_sql_type, false);
                if (retTable != null)
                {
                    createdObj.Dependencies.AddRange(FindDependencyInSqlTypes((NonterminalToken)retTable));
                }
                else
                {
                    retTable = ParsedTreeHelper.FindToken((NonterminalToken)token, (int)DBParser.NONTERM_returnStatementTypeTable, false);
                    if (retTable != null)
                    {
                        createdObj.Dependencies.AddRange(FindDependencyInDeclareTableForFunction((NonterminalToken)retTable));
                    }
                }
            }

            // The function's schema becomes the default only after the parameter and return types
            // are scanned, so those types are read under the outer default. It stays in force for
            // the whole body and is dropped after the object is added to the result.
            SetDefaultSchema(createdObj.InternalSchemaName);

            NonterminalToken bodyFunction = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_functionBody, false);
            if (bodyFunction != null)
            {
                // A query expression directly inside the body, such as a query whose result is
                // returned, is scanned with the same flag that the SET and RETURN handlers pass
                // for expressions.
                NonterminalToken returnTable = (NonterminalToken)ParsedTreeHelper.FindToken(bodyFunction, (int)DBParser.NONTERM_queryExpression, false);
                if (returnTable != null)
                {
                    createdObj.Dependencies.AddRange(FindDependencyInQueryExpression(returnTable, true));
                }

                // An object_name in the body is parsed as an assembly-object name. Only its
                // database part, quoted, becomes a dependency, and a name without that part adds
                // nothing.
                returnTable = (NonterminalToken)ParsedTreeHelper.FindToken(bodyFunction, (int)DBParser.SYM_object_name, false);
                if (returnTable != null)
                {
                    var returnTableInternal = CreateDependency((returnTable).Text, DependencyType.assemblyObject);
                    if (returnTableInternal.DatabaseName != null)
                    {
                        createdObj.Dependencies.Add(CreateDependency(returnTableInternal.QuotedDatabaseName, DependencyType.assemblyObject));
                    }
                }

                // functionGotoStatement is passed as the exclude list, so GOTO statements are left
                // out of the statement search.
                List<int> excludeList = new List<int>();
                excludeList.Add((int)DBParser.NONTERM_functionGotoStatement);

                var statementTokens = ParsedTreeHelper.FindTokens(bodyFunction, (int)DBParser.NONTERM_functionStatement, excludeList, null);
                // inProcedure is raised only while the body statements are scanned. The increment
                // and decrement must stay paired, or later statements would be seen as still
                // inside a routine.
                inProcedure++;
                foreach (Token t in statementTokens)
                {
                    // Statement results are merged into the function object by the collector
                    // rather than appended directly, unlike the parameter and return-type results
                    // above.
                    dataSourceCollector.CopyDependencyWithOutUnknown(ref createdObj, FindDependencyInFunctionBodyStatement((NonterminalToken)t));
                }
                inProcedure--;

                // A returnToPointer node in the body is handed to the WITH-statement scanner, and
                // its dependencies are added to the function.
                returnTable = (NonterminalToken)ParsedTreeHelper.FindToken(bodyFunction, (int)DBParser.NONTERM_returnToPointer, false);
                if (returnTable != null)
                {
                    createdObj.Dependencies.AddRange(FindDependencyInWithStatement(returnTable));
                }
            }

            // The object is added before the default schema is dropped.
            // FinishIgnoredColumnsArrange then runs on the finished array.
            retVal.Add(createdObj);

            DropDefaultSchema();
            dataSourceCollector.FinishIgnoredColumnsArrange(retVal);
            return retVal;
        }

        /// <summary>
        /// Every function body statement goes through the same operator dispatcher as ordinary SQL
        /// statements, so a change there affects both.
        /// </summary>
        private DependencyArray FindDependencyInFunctionBodyStatement(NonterminalToken root)
        {
            return FindDependencyInOperator(root);
        }

        /// <summary>
        /// Dependencies from the IF condition come first. Those of each sqlStatement found under
        /// the node follow, each passed through the operator dispatcher. A node without a condition
        /// still has its statements scanned.
        /// </summary>
        private DependencyArray FindDependencyInIfElse(NonterminalToken root)
        {
            var retVal = new DependencyArray();
            Token searchCondition = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_searchCondition, false);
            if (searchCondition != null)
            {
                retVal.AddRange(FindDependencyInSearchCondition((NonterminalToken)searchCondition));
            }

            var statements = ParsedTreeHelper.FindTokens(root, (int)DBParser.NONTERM_sqlStatement);

            foreach (var statement in statements)
            {
                retVal.AddRange(FindDependencyInOperator((NonterminalToken)statement));
            }

            return retVal;
        }

        /// <summary>
        /// Three independent checks apply, so one SET node can contribute through its expression, a
        /// cursor declaration and the IDENTITY_INSERT form together. Only the expression results go
        /// through the collector's merge; the other two are appended directly.
        /// </summary>
        private DependencyArray FindDependencyInSetStatement(NonterminalToken root)
        {
            var retVal = new DependencyArray();
            Token expression = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_expression, false);
            if (expression != null)
            {
                dataSourceCollector.CopyDependencyWithOutUnknown(ref retVal, FindDependencyInExpression((NonterminalToken)expression, true));
            }

            // for SET CURSOR
            Token cursorDeclaration = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_setCursorDeclaration, false);
            if (cursorDeclaration != null)
            {
                retVal.AddRange(FindDependencyInCursorDeclaration((NonterminalToken)cursorDeclaration));
            }


            // SET IDENTITY_INSERT [dbo].[Table4] ON
            // this statement needs special treatment because there are 
            // no nonterminals for table and keyword means that table depends on itself!!!
            if (root.Tokens.Length >= 2
                && root.Tokens[1].Symbol.Name == "IDENTITY_INSERT")
            {
                // The second child named IDENTITY_INSERT picks this case, and the length check
                // keeps the index valid for short nodes. For SET IDENTITY_INSERT [dbo].[Table4]
                // ON, the object_name [dbo].[Table4] becomes a select dependency limited to
                // ItemClass.Table.
                var identityTable = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, false);
                if (identityTable != null)
                {
                    retVal.Add(CreateDependency(identityTable.Text, DependencyType.select, ItemClass.Table));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Only the returned expression is scanned, so a bare RETURN yields an empty array.
        /// </summary>
        private DependencyArray FindDependencyInReturn(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            Token expression = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_expression, false);
            if (expression != null)
            {
                retVal.AddRange(FindDependencyInExpression((NonterminalToken)expression, true));
            }

            return retVal;
        }

        private DependencyArray FindDependencyInCursorDeclaration(NonterminalToken root)
        {
            var retVal = new DependencyArray();
            Token querySpec = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_queryExpression, false);
            if (querySpec == null)
            {
                querySpec = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_queryExpression, false);
            }
            // The cursor's query expression is scanned with the same flag used for function
            // bodies. A cursor without one contributes nothing.
            if (querySpec != null)
            {
                retVal.AddRange(FindDependencyInQueryExpression((NonterminalToken)querySpec, true));
            }

            return retVal;
        }

        /// <summary>
        /// Follows the same pattern as the function handler but with ItemClass.StoredProc. The body
        /// is scanned through FindDependencyInProcedureImplementation, and without an object_name
        /// the result is empty.
        /// </summary>
        private DependencyArray FindDependencyInCreateProcedure(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            Token tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, true);
            ParsedObject createdProc;
            if (tmp != null)
            {
                var pos = GetCreatePosition(root);
                createdProc = CreateParsedObjectWithTehComment(tmp, ItemClass.StoredProc, GetParsedObjectUseType(root.Symbol.Index, (int)DBParser.NONTERM_ddlProcedure, (int)DBParser.NONTERM_ddlProceduree));
                ScriptTools.SavePositionStatement(root, pos, createdProc.ScripterSqlObject);
            }
            else
                return retVal;

            // Parameter types are scanned before the procedure's schema becomes the default.
            Token token = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_procedureParameterList, true);
            if (token != null)
            {
                createdProc.Dependencies.AddRange(FindDependencyInSqlTypes((NonterminalToken)token));
            }

            SetDefaultSchema(createdProc.InternalSchemaName);

            token = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_procedureImplementation, false);
            if (token != null)
            {
                // The whole implementation is scanned with inProcedure raised, and its results are
                // merged into the procedure object by the collector.
                inProcedure++;
                dataSourceCollector.CopyDependencyWithOutUnknown(ref createdProc, FindDependencyInProcedureImplementation((NonterminalToken)token));
                inProcedure--;
            }

            // The procedure object is added before the default schema is dropped and the ignored
            // columns are finalized.
            retVal.Add(createdProc);

            DropDefaultSchema();
            dataSourceCollector.FinishIgnoredColumnsArrange(retVal);
            return retVal;
        }

        /// <summary>
        /// Handles two shapes of routine body. When FindToken finds an object_name, the body is
        /// treated as an external reference and no statements are scanned. Otherwise SQL statements
        /// and then function statements are each passed through the operator dispatcher.
        /// </summary>
        private DependencyArray FindDependencyInProcedureImplementation(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            Token objectNameToken = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, false);
            if (objectNameToken != null)
            {
                // As in the function handler, only a name with a database part adds a dependency,
                // and it is made from the quoted database name.
                var tmp = CreateDependency(objectNameToken.Text, DependencyType.assemblyObject);
                if (tmp.DatabaseName != null)
                {
                    retVal.Add(CreateDependency(tmp.QuotedDatabaseName, DependencyType.assemblyObject));
                }
            }
            else
            {
                // search for SQL statement
                List<int> excludeList = new List<int>();
                excludeList.Add((int)DBParser.NONTERM_gotoStatement);

                // gotoStatement nodes are excluded from the sqlStatement search.
                var statementTokens = ParsedTreeHelper.FindTokens(root, (int)DBParser.NONTERM_sqlStatement, excludeList, null);
                foreach (Token t in statementTokens)
                {
                    retVal.AddRange(FindDependencyInOperator((NonterminalToken)t));
                }

                // The same list is reused, so it is cleared first. Otherwise the
                // function-statement search would also exclude gotoStatement.
                excludeList.Clear();
                excludeList.Add((int)DBParser.NONTERM_functionGotoStatement);

                var functionStatementTokens = ParsedTreeHelper.FindTokens(root, (int)DBParser.NONTERM_functionStatement, excludeList, null);
                foreach (Token t in functionStatementTokens)
                {
                    retVal.AddRange(FindDependencyInOperator((NonterminalToken)t));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Expects exactly two object_name tokens: the first names the trigger and the second names
        /// the table or view it is on. Any other count returns an empty array, although
        /// FinishIgnoredColumnsArrange still runs on it.
        /// </summary>
        private DependencyArray FindDependencyInCreateDmlTrigger(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            var tokenList = ParsedTreeHelper.FindTokens(root, (int)DBParser.SYM_object_name);
            if (tokenList.Count == 2)
            {
                // The table reference is built with the current default applied, and its schema is
                // pushed as the default. The trigger object is then created while that schema is
                // in force.
                ObjectRef tableRef = dbInfo.CreateObjectRefWithDefault(tokenList[1].Text);

                SetDefaultSchema(tableRef.InternalSchemaName);

                var pos = GetCreatePosition(root);
                var trigger = CreateParsedObjectWithTehComment(tokenList[0], ItemClass.Trigger, GetParsedObjectUseType(root.Symbol.Index, (int)DBParser.NONTERM_ddlTriggerr, (int)DBParser.NONTERM_ddlTriggerrOld));
                ScriptTools.SavePositionStatement(root, pos, trigger.ScripterSqlObject);

                // The trigger depends on its table with DependencyType.trigger, and either Table
                // or View is accepted as the class.
                var colDependency = CreateDependency(tokenList[1].Text, DependencyType.trigger, ItemClass.Table | ItemClass.View);
                trigger.Dependencies.Add(colDependency);

                // The table dependency is registered as a column-prefix data source for the body
                // scan and removed again once the body is processed.
                dataSourceCollector.AddColPrefixDataSource(colDependency);

                // When tableAsChildOfTrigger is set, the link is also reversed: a ParsedObject for
                // the table gets the trigger as a dependency. Its class is the single class
                // FindParsedObject reports; with zero or several matches it falls back to Table.
                // colDependency then refers to this table object for the arrange step below.
                if (tableAsChildOfTrigger)
                {
                    ItemClass[] items = FindParsedObject(tokenList[1].Text, ItemClass.Table | ItemClass.View);
                    if (items.Length == 1)
                    {
                        colDependency = CreateParsedObject(tokenList[1].Text, items[0], ParsedObjectUseType.none);
                    }
                    else
                    {
                        colDependency = CreateParsedObject(tokenList[1].Text, ItemClass.Table, ParsedObjectUseType.none);
                    }
                    ((ParsedObject)colDependency).Dependencies.Add(trigger);
                }

                // A second default schema, the trigger's own, is pushed on top of the table's.
                // This is why DropDefaultSchema is called twice after the body.
                SetDefaultSchema(trigger.InternalSchemaName);

                inProcedure++;

                NonterminalToken token = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_procedureImplementation, false);
                if (token != null)
                {
                    // Body dependencies are arranged into the trigger's dependency array relative
                    // to colDependency, which is passed by ref. colDependency is either the table
                    // dependency or the table object created above.
                    var tmp = FindDependencyInProcedureImplementation(token);

                    DependencyArray tmp1 = trigger.Dependencies;
                    dataSourceCollector.CopyDependencyWithArrange(ref tmp1, tmp, ref colDependency);
                }

                inProcedure--;

                dataSourceCollector.RemoveColPrefixDataSource();

                DropDefaultSchema();
                DropDefaultSchema();

                retVal.Add(trigger);

                // colDependency is cleared before DeleteSpecialOperators runs on the trigger's
                // dependencies. That call uses the two-ref overload, unlike the one-ref overload
                // used by the DDL and logon trigger handlers.
                DependencyArray deps = trigger.Dependencies;
                colDependency = null;
                DeleteSpecialOperators(ref colDependency, ref deps);
            }

            dataSourceCollector.FinishIgnoredColumnsArrange(retVal);
            return retVal;
        }

        /// <summary>
        /// Requires exactly one object_name, the trigger's name. It follows the DML trigger flow
        /// without a target table, a column-prefix source or FinishIgnoredColumnsArrange.
        /// </summary>
        private DependencyArray FindDependencyInCreateDdlTrigger(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            var tokenList = ParsedTreeHelper.FindTokens(root, (int)DBParser.SYM_object_name);
            if (tokenList.Count == 1)
            {
                var pos = GetCreatePosition(root);
                var trigger = CreateParsedObjectWithTehComment(tokenList[0], ItemClass.DDLTrigger, GetParsedObjectUseType(root.Symbol.Index, (int)DBParser.NONTERM_ddlTrigger, (int)DBParser.NONTERM_ddlTriggerOld));
                ScriptTools.SavePositionStatement(root, pos, trigger.ScripterSqlObject);

                // Only the trigger's schema is pushed, so a single DropDefaultSchema balances it.
                SetDefaultSchema(trigger.InternalSchemaName);

                inProcedure++;

                NonterminalToken token = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_procedureImplementation, false);
                if (token != null)
                {
                    dataSourceCollector.CopyDependencyWithOutUnknown(ref trigger, FindDependencyInProcedureImplementation(token));
                }
                inProcedure--;

                DropDefaultSchema();
                retVal.Add(trigger);

                DependencyArray deps = trigger.Dependencies;
                // Special operators are removed from the trigger's dependencies after the trigger
                // is already in the result.
                DeleteSpecialOperators(ref deps);
            }

            return retVal;
        }

        /// <summary>
        /// Matches the DDL trigger handler step for step and also uses ItemClass.DDLTrigger. Only
        /// the two nonterminals that decide the use type differ.
        /// </summary>
        private DependencyArray FindDependencyInCreateLogonTrigger(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            var tokenList = ParsedTreeHelper.FindTokens(root, (int)DBParser.SYM_object_name);
            if (tokenList.Count == 1)
            {
                var pos = GetCreatePosition(root);
                var trigger = CreateParsedObjectWithTehComment(tokenList[0], ItemClass.DDLTrigger, GetParsedObjectUseType(root.Symbol.Index, (int)DBParser.NONTERM_ddlLogonTrigger, (int)DBParser.NONTERM_ddlLogonTriggerr));
                ScriptTools.SavePositionStatement(root, pos, trigger.ScripterSqlObject);

                SetDefaultSchema(trigger.InternalSchemaName);

                inProcedure++;

                NonterminalToken token = (NonterminalToken)ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_procedureImplementation, false);
                if (token != null)
                {
                    dataSourceCollector.CopyDependencyWithOutUnknown(ref trigger, FindDependencyInProcedureImplementation(token));
                }

                inProcedure--;

                DropDefaultSchema();
                retVal.Add(trigger);

                DependencyArray deps = trigger.Dependencies;
                DeleteSpecialOperators(ref deps);
            }
            return retVal;
        }

        /// <summary>
        /// An aggregate's use type is always create, and no statement position is saved for it,
        /// unlike functions and procedures.
        /// </summary>
        private DependencyArray FindDependencyInCreateAggregate(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            Token tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, false);
            ParsedObject createdFunc;
            if (tmp != null)
            {
                createdFunc = CreateParsedObjectWithTehComment(tmp, ItemClass.Aggregate, ParsedObjectUseType.create);
            }
            else
                return retVal;


            List<int> includeList = new List<int>();
            includeList.Add((int)DBParser.NONTERM_aggregate_parameter_list);
            includeList.Add((int)DBParser.NONTERM_returnType);

            // Every sql_type found by this search is scanned for type dependencies. These come
            // from the parameter list and the return type.
            var tokenList = ParsedTreeHelper.FindTokens(root, (int)DBParser.NONTERM_sql_type, includeList, null);
            foreach (NonterminalToken token in tokenList)
            {
                createdFunc.Dependencies.AddRange(FindDependencyInSqlTypes(token));
            }

            tokenList = ParsedTreeHelper.FindTokens(root, (int)DBParser.SYM_object_name, new List<int>(), null);
            // With exactly two object_name tokens, the second is the external assembly reference.
            // Any other count adds no assembly dependency.
            if (tokenList.Count == 2)
            {
                tmp = tokenList[1];
                if (tmp != null)
                {
                    var asmDep = CreateDependency(tmp.Text, DependencyType.assemblyObject);

                    // A name without a parsed schema part is added as-is. Otherwise the name is
                    // converted with ConvertToColumn and rebuilt from its internal string before
                    // being added as an assembly-object dependency.
                    if (asmDep.IsParsedSchemaName == false)
                        createdFunc.Dependencies.Add(asmDep);
                    else
                    {
                        asmDep.ConvertToColumn();
                        createdFunc.Dependencies.Add(CreateDependency(asmDep.ToInternalString(), DependencyType.assemblyObject));
                    }
                }
            }

            retVal.Add(createdFunc);
            return retVal;
        }

        private DependencyArray FindDependencyInCreateApplicationRole(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            // The first simple_identifier names the role. A schema dependency is added only when
            // exactly two identifiers are found, so three or more identifiers create the role
            // without one.
            var tokenList = ParsedTreeHelper.FindTokens(root, (int)DBParser.NONTERM_simple_identifier, null, null);
            if (tokenList.Count >= 1)
            {
                var objRole = CreateParsedObjectWithTehComment(tokenList[0], ItemClass.ApplicationRole, ParsedObjectUseType.create);
                if (tokenList.Count == 2)
                {
                    objRole.Dependencies.Add(CreateDependency(tokenList[1].Text, DependencyType.schemaObject));
                }
                retVal.Add(objRole);
            }

            return retVal;
        }

        private DependencyArray FindDependencyInAlterApplicationRole(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            // The first simple_identifier names the role being altered. Without it the result is
            // empty.
            Token tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_simple_identifier, false);
            if (tmp != null)
            {
                DependencyArray deps = new DependencyArray();

                Token withToken = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_WITH, false);
                if (withToken != null)
                {
                    // Each WITH item is checked separately. Only an item whose first child symbol
                    // is DEFAULT_SCHEMA, compared in upper case with the invariant culture,
                    // produces a schema dependency from its identifier. Other options add nothing.
                    var options = ParsedTreeHelper.FindTokens((NonterminalToken)withToken, (int)DBParser.NONTERM_with_item, null, null);
                    foreach (NonterminalToken option in options)
                    {
                        if (option.Tokens.Length > 0)
                        {
                            var token = ParsedTreeHelper.FindToken(option, (int)DBParser.NONTERM_simple_identifier, false);
                            if (token != null)
                            {
                                string optionName = option.Tokens[0].Symbol.Name.ToUpper(CultureInfo.InvariantCulture);
                                if (optionName == "DEFAULT_SCHEMA")
                                {
                                    deps.Add(CreateDependency(token.Text, DependencyType.schemaObject));
                                }
                            }
                        }
                    }
                }

                // Dependencies are gathered before the role object is created and then attached in
                // one step.
                var parsedObject = CreateParsedObjectWithTehComment(tmp, ItemClass.ApplicationRole, ParsedObjectUseType.alter);
                parsedObject.Dependencies.AddRange(deps);
                retVal.Add(parsedObject);
            }

            return retVal;
        }

        private DependencyArray FindDependencyInCreateAssembly(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            // The first object_name is the assembly. A second one, if present, becomes a
            // security-object dependency, and any further names are ignored.
            var tokenList = ParsedTreeHelper.FindTokens(root, (int)DBParser.SYM_object_name);
            if (tokenList.Count >= 1)
            {
                var objAssembly = CreateParsedObjectWithTehComment(tokenList[0], ItemClass.Assembly, GetParsedObjectUseType(root.Symbol.Index, (int)DBParser.NONTERM_ddl_assembly, (int)DBParser.NONTERM_ddl_assemblyy));
                if (tokenList.Count >= 2)
                {
                    objAssembly.Dependencies.Add(CreateDependency(tokenList[1].Text, DependencyType.securityObject));
                }
                retVal.Add(objAssembly);
            }
            return retVal;
        }

        private DependencyArray FindDependencyInCreateContract(NonterminalToken root)
        {
            var retVal = new DependencyArray();
            Token tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, false);

            if (tmp != null)
            {
                // A contract's use type is always create.
                var objContract = CreateParsedObjectWithTehComment(tmp, ItemClass.Contract, ParsedObjectUseType.create);

                var authToken = ParsedTreeHelper.FindToken(root, (int)DBParser.FTS_AUTHORIZATION, false);
                if (authToken != null)
                {
                    // The token right after the AUTHORIZATION keyword is read as the owner and
                    // added as a security-object dependency.
                    tmp = authToken.Next;
                    if (tmp != null)
                    {
                        objContract.Dependencies.Add(CreateDependency(tmp.Text, DependencyType.securityObject));
                    }
                }

                Token tokenList = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_snd_message_type_list, false);
                if (tokenList != null)
                {
                    // Each object_name in the sent message type list becomes a message-type
                    // dependency, so a contract naming three message types gets three of them.
                    var sndMessageTypes = ParsedTreeHelper.FindTokens((NonterminalToken)tokenList, (int)DBParser.SYM_object_name, null, null);
                    foreach (Token messageType in sndMessageTypes)
                    {
                        objContract.Dependencies.Add(CreateDependency(messageType.Text, DependencyType.messageTypeObject));
                    }
                }

                retVal.Add(objContract);
            }
            return retVal;
        }

        private DependencyArray FindDependencyInCreateFulltextCatalog(NonterminalToken root)
        {
            var retVal = new DependencyArray();
            Token tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, false);

            if (tmp != null)
            {
                // The use type comes from comparing the root with the ddlFulltextCatalog and
                // ddlFulltextCatalogg nonterminals.
                var fulltext = CreateParsedObjectWithTehComment(tmp, ItemClass.FulltextCatalog, GetParsedObjectUseType(root.Symbol.Index, (int)DBParser.NONTERM_ddlFulltextCatalog, (int)DBParser.NONTERM_ddlFulltextCatalogg));
                var authToken = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_fulltext_catalog_authorization, false);
                if (authToken != null)
                {
                    // The owner is the object_name inside the authorization clause and is added as
                    // a security-object dependency.
                    tmp = ParsedTreeHelper.FindToken((NonterminalToken)authToken, (int)DBParser.SYM_object_name, true);

                    if (tmp != null)
                    {
                        fulltext.Dependencies.Add(CreateDependency(tmp.Text, DependencyType.securityObject));
                    }
                }

                retVal.Add(fulltext);
            }
            return retVal;
        }

        /// <summary>
        /// The returned ParsedObject stands for the indexed table or view, not for the index
        /// itself. Catalog, stop list and property list dependencies are attached to that table
        /// object. Fewer than two object_name tokens yield an empty array.
        /// </summary>
        private DependencyArray FindDependencyInCreateFulltextIndex(NonterminalToken root)
        {
            var retVal = new DependencyArray();


            var tokenList = ParsedTreeHelper.FindTokens(root, (int)DBParser.SYM_object_name, new List<int>(), null);
            if (tokenList.Count >= 2)
            {
                // The first object_name is looked up as a table or view. When the lookup finds
                // nothing the object is created as a Table; otherwise the first class returned is
                // used.
                ItemClass[] items = dbInfo.DetermineType(tokenList[0].Text, ItemClass.Table | ItemClass.View);
                ParsedObject index;
                if (items.Length == 0)
                {
                    index = CreateParsedObject(tokenList[0].Text, ItemClass.Table,
                        ParsedObjectUseType.none);
                }
                else
                {
                    index = CreateParsedObject(tokenList[0].Text, items[0],
                        ParsedObjectUseType.none);
                }

                var keyIndex = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_key_index, false) as NonterminalToken;
                // key index is mandatory field
                if (keyIndex != null)
                {
                    Token keyName = null;
                    // The loop keeps overwriting keyName, so the last qualifying simple_identifier
                    // child wins, and an identifier directly after SET is skipped. For children
                    // (identifier A, ON, identifier B) the result is B, which becomes a
                    // FulltextCatalog dependency.
                    for (int i = 0; i < keyIndex.Tokens.Length; i++)
                    {
                        if (keyIndex.Tokens[i].Symbol.Index == (int)DBParser.NONTERM_simple_identifier
                            // check that it is not alter full catalog statement
                            && (i == 0 || (keyIndex.Tokens[i - 1].Symbol.Index != (int)DBParser.SYM_SET)))
                        {
                            keyName = keyIndex.Tokens[i];
                        }
                    }
                    if (keyName != null)
                    {
                        var dep = CreateDependency(keyName.Text, DependencyType.fulltext, ItemClass.FulltextCatalog);
                        index.Dependencies.Add(dep);
                    }
                }


                var setOnOff = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_opt_set_clause) as NonterminalToken;
                if (setOnOff != null)
                {
                    List<int> excludeList = new List<int>();
                    excludeList.Add((int)DBParser.NONTERM_opt_set_option);

                    // Each opt_set_options node is checked separately, with opt_set_option nodes
                    // excluded from the search.
                    var tmp = ParsedTreeHelper.FindTokens(setOnOff, (int)DBParser.NONTERM_opt_set_options, excludeList, null);
                    foreach (var o in tmp)
                    {
                        // search for OFF_key or ON_key nonterminals
                        if (ParsedTreeHelper.FindToken((NonterminalToken)o, (int)DBParser.NONTERM_OFF_key, false) != null)
                        {
                            // The OFF check runs first, so a node containing both keywords is read
                            // as naming a fulltext stop list.
                            var stopList = ParsedTreeHelper.FindToken((NonterminalToken)o, (int)DBParser.NONTERM_simple_identifier, false);
                            if (stopList != null)
                            {
                                index.Dependencies.Add(CreateDependency(stopList.Text, DependencyType.createStatement, ItemClass.FulltextStopList));
                            }
                        }
                        else if (((NonterminalToken)o).FindTokenNonRecursive((int) DBParser.NONTERM_ON_key) != null)
                        {
                            // After ON, the identifier found by the non-recursive search is taken
                            // as a search property list.
                            var propertyList = ((NonterminalToken)o).FindTokenNonRecursive((int) DBParser.NONTERM_simple_identifier);
                            if (propertyList != null)
                            {
                                index.Dependencies.Add(CreateDependency(propertyList.Text, DependencyType.createStatement, ItemClass.SearchPropertyList));
                            }
                        }
                    }
                }
                retVal.Add(index);
            }

            return retVal;
        }


        private DependencyArray FindDependencyInAlterFulltextIndex(NonterminalToken root)
        {
            var retVal = new DependencyArray();

            Token tableName = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, false);
            if (tableName != null)
            {
                // As in the CREATE form, the table object falls back to Table when the lookup
                // finds no class.
                ItemClass[] items = dbInfo.DetermineType(tableName.Text, ItemClass.Table | ItemClass.View);
                ParsedObject index;
                if (items.Length == 0)
                {
                    index = CreateParsedObject(tableName.Text, ItemClass.Table,
                        ParsedObjectUseType.none);
                }
                else
                {
                    index = CreateParsedObject(tableName.Text, items[0],
                        ParsedObjectUseType.none);
                }

                var setOnOff = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_alter_opt_set_clause) as NonterminalToken;
                if (setOnOff != null)
                {
                    // search for OFF_key or ON_key nonterminals
                    if (ParsedTreeHelper.FindToken(setOnOff, (int)DBParser.NONTERM_OFF_key, false) != null)
                    {
                        var stopList = ParsedTreeHelper.FindToken(setOnOff, (int)DBParser.NONTERM_simple_identifier, false);
                        if (stopList != null)
                        {
                            index.Dependencies.Add(CreateDependency(stopList.Text, DependencyType.createStatement, ItemClass.FulltextStopList));
                        }
                    }
                    else if (setOnOff.FindTokenNonRecursive((int) DBParser.NONTERM_ON_key) != null)
                    {
                        var propertyList = setOnOff.FindTokenNonRecursive((int) DBParser.NONTERM_simple_identifier);
                        if (propertyList != null)
                        {
                            index.Dependencies.Add(CreateDependency(propertyList.Text, DependencyType.createStatement, ItemClass.SearchPropertyList));
                        }
                    }
                }
                retVal.Add(index);
            }

            return retVal;
        }

        /// <summary>
        /// The result can hold the principal dependency found below, the target ParsedObject, or
        /// both. The principal is added as a dependency of the target and the target is appended
        /// after it. When no target is resolved, only the principal dependency is returned.
        /// </summary>
        private DependencyArray FindDependencyInAlterAuthorization(NonterminalToken root)
        {
            DependencyArray retVal = new DependencyArray();

            var tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, false);
            ParsedObject parsedObject = null;
            if (tmp != null)
            {
                string objectName = tmp.Text;
                string typeName = string.Empty;

                // if there are more then four tokens there is object class in it
                if (root.Tokens.Length >= 4)
                {
                    for (int i = 3; i < root.Tokens.Length; i++)
                    {
                        if (!(root.Tokens[i] is TerminalToken))
                        {
                            break;
                        }
                        typeName += root.Tokens[i].Symbol.Name;
                    }
                    objectName = typeName + objectName;
                }

                // The object name is passed by ref, so the class lookup may change it before it is
                // used below.
                List<ItemClass> itemClasses = DetermineObjectClassByObjectName(ref objectName);

                ItemClass[] items;
                // With no class, any existing object is searched and one is created only on a
                // single match. With one class, the object is created directly. With several
                // classes, they are OR-ed together, for example Table and View becoming Table |
                // View, and one is created only on a single match.
                switch (itemClasses.Count)
                {
                    case 0:
                        items = FindParsedObject(objectName, ItemClass.None);
                        if (items.Length == 1)
                        {
                            parsedObject = CreateParsedObject(objectName, items[0], ParsedObjectUseType.none);
                        }
                        break;

                    case 1:
                        parsedObject = CreateParsedObject(objectName, itemClasses[0], ParsedObjectUseType.none);
                        break;

                    default:
                        ItemClass cumulativeClass = ItemClass.None;
                        foreach (ItemClass ic in itemClasses)
                        {
                            cumulativeClass |= ic;
                        }

                        items = FindParsedObject(objectName, cumulativeClass);
                        if (items.Length == 1)
                        {
                            parsedObject = CreateParsedObject(objectName, items[0], ParsedObjectUseType.none);
                        }
                        break;
                }
            }

            // The first simple_identifier is the new principal. It is kept only if
            // FindParsedObject finds at least one object for its internal name and type.
            tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_simple_identifier, false);
            if (tmp != null)
            {
                Dependency userDep = CreateDependency(tmp.Text, DependencyType.securityObject);
                if (FindParsedObject(userDep.ToInternalString(), userDep.ObjectType).Length > 0)
                {
                    retVal.Add(userDep);
                }

            }

            if (parsedObject != null)
            {
                parsedObject.Dependencies.AddRange(retVal);
                retVal.Add(parsedObject);
            }

            return retVal;
        }

        /// <summary>
        /// Finds dependency in create login.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <returns></returns>
        private DependencyArray FindDependencyInCreateLogin(NonterminalToken root)
        {
            DependencyArray retVal = new DependencyArray();

            Token tmp = ParsedTreeHelper.FindToken(root, (int)DBParser.SYM_object_name, false);
            if (tmp != null)
            {
                List<int> includeList = new List<int>();
                includeList.Add((int)DBParser.NONTERM_createLoginOption);
                // This overload is called with the same list in two positions, so every
                // createLoginOption node is visited.
                var tokenList = ParsedTreeHelper.FindTokens(root, includeList, null, includeList);

                foreach (NonterminalToken token in tokenList)
                {
                    // Only options whose first child is CREDENTIAL add a dependency, of class
                    // Credential. A null name from GetStringOrObjectNameForLogin adds nothing.
                    if (token.Tokens.Length >0 && token.Tokens[0].Symbol.Name == "CREDENTIAL")
                    {
                        string objectName = GetStringOrObjectNameForLogin(token);

                        if (objectName != null)
                        {
                            Dependency credential = CreateDependency(objectName, DependencyType.createStatement, ItemClass.Credential);
                            retVal.Add(credential);
                        }
                    }
                }

                // The map option's first child symbol decides the class. CERTIFICATE gives
                // Certificate and ASYMMETRIC gives AsymmetricKey; any other symbol adds nothing,
                // as does a null name.
                NonterminalToken mapToken = ParsedTreeHelper.FindToken(root, (int)DBParser.NONTERM_createLoginMapOption, false) as NonterminalToken;
                if (mapToken != null && mapToken.Tokens.Length > 0)
                {
                    string objectName = GetStringOrObjectNameForLogin(mapToken);
                    string asymKeyOrCertif = mapToken.Tokens[0].Symbol.Name;

                    switch (asymKeyOrCertif)
                    {
                        case "CERTIFICATE":
                            if (objectName != null)
                            {
                                Dependency accessToCertificate = CreateDependency(objectName, DependencyType.createStatement, ItemClass.Certificate);
                                retVal.Add(accessToCertificate);
                            }
                            break;

                        case "ASYMMETRIC":
                            if (objectName != null)
                            {
                                Dependency accessToAsymmetricKey = CreateDependency(objectName, DependencyType.createStatement, ItemClass.AsymmetricKey);
                                retVal.Add(accessToAsymmetricKey);
                            }
                            break;
                    }
                }
            }

            return retVal;
        }
    }
}
