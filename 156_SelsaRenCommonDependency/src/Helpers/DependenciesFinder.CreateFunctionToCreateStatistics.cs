/*
 * Turns parsed CREATE statements into dependency records. Each method takes the statement's
 * nonterminal root and finds child tokens by grammar symbol index through ParsedTreeHelper. It
 * returns a DependencyArray, usually holding one ParsedObject for the created object, whose
 * Dependencies list the objects that statement refers to. The UserFunc, StoredProc and DDLTrigger
 * finders also save the statement position, run body scans between
 * SetDefaultSchema/DropDefaultSchema with the inProcedure counter raised, and merge body results
 * through dataSourceCollector. The schema finder sets the shared schemaOfCreateSchemaStatement
 * field while it hands nested statements to other finders. The index and statistics finders attach
 * columns to the table they name.
 */
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;


using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal partial class DependenciesFinder
    {
        #region helper finders

        /// <summary>
        /// Builds one UserFunc ParsedObject named by the first symbol-2398 token and returns an
        /// empty array when there is none. That early return comes before SetDefaultSchema, so the
        /// DropDefaultSchema call at the end is reached only on the path that set a schema.
        /// </summary>
        private DependencyArray FindDependencyInCreateFunction(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            Token tokenObjectId = ParsedTreeHelper.FindToken(root, 2398, true);
            if (tokenObjectId == null)
            {
                return deps;
            }
            else
            {
                // The create position is read first and later stored, together with the object's
                // ScripterSqlObject, by SavePositionStatement.
                int pos = GetCreatePosition(root);
                // GetParsedObjectUseType receives the root's symbol index and the two candidate
                // indices 1957 and 1695; the use type it returns is stored on the new object.
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    tokenObjectId, ItemClass.UserFunc,
                    GetParsedObjectUseType(
                        root.Symbol.Index,
                        1957,
                        1695
                    )
                );
                ServerParser.ScriptTools.SavePositionStatement(root, pos, result.ScripterSqlObject);

                // Types found under the symbol-2269 child are added as dependencies through
                // FindDependencyInSqlTypes.
                Token fun_param = ParsedTreeHelper.FindToken(root, 2269, true);
                if (fun_param != null)
                {
                    result.Dependencies.AddRange(this.FindDependencyInSqlTypes((NonterminalToken)fun_param));
                }

                Token fun_body = ParsedTreeHelper.FindToken(root, 2270, true);
                if (fun_body != null)
                {
                    // Inside the symbol-2270 child, a symbol-2616 match is scanned as SQL types.
                    // Symbol 2685 is tried only when 2616 is absent and is scanned as a table
                    // declaration, so at most one of the two adds dependencies.
                    Token fun_body_type_is_table = ParsedTreeHelper.FindToken((NonterminalToken)fun_body, 2616, false);
                    if (fun_body_type_is_table != null)
                    {
                        result.Dependencies.AddRange(this.FindDependencyInSqlTypes((NonterminalToken)fun_body_type_is_table));
                    }
                    else
                    {
                        fun_body_type_is_table = ParsedTreeHelper.FindToken((NonterminalToken)fun_body, 2685, false);
                        if (fun_body_type_is_table != null)
                        {
                            result.Dependencies.AddRange(this.FindDependencyInDeclareTableForFunction((NonterminalToken)fun_body_type_is_table));
                        }
                    }
                }

                // The function's own schema becomes the default before the remaining subtrees are
                // scanned, and DropDefaultSchema restores it after the result is added.
                this.SetDefaultSchema(result.InternalSchemaName);

                // Everything under symbol 2264 is optional. When it is missing, the result holds
                // only the name, the use type and the type dependencies gathered above.
                NonterminalToken clr_routine_wd_options = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2264, false);
                if (clr_routine_wd_options != null)
                {
                    NonterminalToken external_var_assemSpecifier = (NonterminalToken)ParsedTreeHelper.FindToken(clr_routine_wd_options, 2568, false);
                    if (external_var_assemSpecifier != null)
                    {
                        result.Dependencies.AddRange(this.FindDependencyInQueryExpression(external_var_assemSpecifier, true));
                    }
                    // The same variable is reused for the symbol-2398 child. The first
                    // CreateDependency call is used only to read DatabaseName, and when that is
                    // non-null a second dependency built from QuotedDatabaseName is the one added.
                    external_var_assemSpecifier = (NonterminalToken)ParsedTreeHelper.FindToken(clr_routine_wd_options, 2398, false);
                    if (external_var_assemSpecifier != null)
                    {
                        Dependency dep = this.CreateDependency(external_var_assemSpecifier.Text, DependencyType.assemblyObject);
                        if (dep.DatabaseName != null)
                        {
                            result.Dependencies.Add(this.CreateDependency(dep.QuotedDatabaseName, DependencyType.assemblyObject));
                        }
                    }

                    // Each symbol-2271 token is scanned as a body statement with inProcedure
                    // raised by one for the whole loop and lowered after it, so the counter ends
                    // at its earlier value. The collector merges each statement's results into
                    // result by reference.
                    List<Token> funcbodys = ParsedTreeHelper.FindTokens(clr_routine_wd_options, 2271, new List<int>() { 2272 }, null);
                    this.inProcedure++;
                    foreach (Token funcbody in funcbodys)
                    {
                        this.dataSourceCollector.CopyDependencyWithOutUnknown(ref result, FindDependencyInFunctionBodyStatement((NonterminalToken)funcbody));
                    }
                    this.inProcedure--;

                    // The options variable is replaced by its own symbol-2742 child, whose
                    // with-statement dependencies are appended last.
                    clr_routine_wd_options = (NonterminalToken)ParsedTreeHelper.FindToken(clr_routine_wd_options, 2742, false);
                    if (clr_routine_wd_options != null)
                    {
                        result.Dependencies.AddRange(this.FindDependencyInWithStatement(clr_routine_wd_options));
                    }
                }
                deps.Add(result);
            }
            // This pairs with the SetDefaultSchema call above. FinishIgnoredColumnsArrange then
            // runs over the finished array, which holds this single result.
            this.DropDefaultSchema();
            dataSourceCollector.FinishIgnoredColumnsArrange(deps);
            return deps;
        }

        /// <summary>
        /// Produces one ParsedObject for the indexed object and fills its Columns rather than its
        /// Dependencies. Nothing is returned when the name cannot be found.
        /// </summary>
        private DependencyArray FindDependencyInCreateIndex(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            // The object's name is the token that follows the symbol-1090 token, not that token
            // itself. If either token is missing, the array stays empty.
            Token objectNameToken = ParsedTreeHelper.FindToken(root, 1090, false);
            if (objectNameToken != null) { objectNameToken = objectNameToken.Next; }
            if (objectNameToken != null)
            {
                // FindParsedObject is asked for Table or View classes under that name. The first
                // class returned is used, and Table is the fallback; a name known only as a view
                // gives a View-class object.
                ItemClass[] ic = FindParsedObject(objectNameToken.Text, ItemClass.Table | ItemClass.View);
                ItemClass costumIC = ItemClass.Table;
                if (ic.Length > 0) { costumIC = ic[0]; }
                // The object is added to deps with use type none before any columns are attached,
                // and all later column additions go to this same instance.
                ParsedObject table_column = CreateParsedObject(objectNameToken.Text, costumIC, ParsedObjectUseType.none);
                deps.Add(table_column);

                // A root of symbol 1930 reads every symbol-2399 token under its 2400 child. Symbol
                // 1998 reads a single 2399 token. Any other root reads a 1876 list, falls back to
                // 2402, and turns each object name found there into a column.
                switch (root.Symbol.Index)
                {
                    case 1930:
                        {
                            Token column_expr = ParsedTreeHelper.FindToken(root, 2400, false);
                            if (column_expr != null)
                            {
                                foreach (Token this_column in column_expr.AsNonterminal.FindTokens(new int[] { 2399 }))
                                {
                                    table_column.Columns.Add(this.dbInfo.CreateColumnDependency(this_column.Text));
                                }
                            }
                        }
                        break;
                    case 1998:
                        {
                            Token tokenColumnName = ParsedTreeHelper.FindToken(root, 2399, false);
                            table_column.Columns.Add(this.dbInfo.CreateColumnDependency(tokenColumnName.Text));
                        }
                        break;
                    default:
                        {
                            Token tocken_sortlist = ParsedTreeHelper.FindToken(root, 1876, false);
                            if (tocken_sortlist == null) { tocken_sortlist = ParsedTreeHelper.FindToken(root, 2402, false); }
                            if (tocken_sortlist != null)
                            {
                                DependencyArray returns = this.FindAllObjectName((NonterminalToken)tocken_sortlist);
                                foreach (Dependency dep in returns)
                                {
                                    table_column.Columns.Add(this.dbInfo.CreateColumnDependency(dep));
                                }
                            }
                        }
                        break;
                }

                // Each symbol-1960 token, searched with 1961 in the extra list, can add more to
                // the same object. It adds columns from a 1655 search condition and from names
                // under a 2402 child, and a PartitionScheme dependency described below.
                List<int> search_cond_tokens = new List<int>();
                search_cond_tokens.Add(1961);
                List<Token> filter_tokens = ParsedTreeHelper.FindTokens(root, 1960, search_cond_tokens, null);
                foreach (NonterminalToken filter_token in filter_tokens)
                {
                    Token where_cond = ParsedTreeHelper.FindToken(filter_token, 1655, false);
                    if (where_cond != null)
                    {
                        DependencyArray columns = FindDependencyInSearchCondition((NonterminalToken)where_cond);
                        // Results of the search-condition scan are iterated as ObjectRef values
                        // and each one is converted into a column dependency.
                        foreach (ObjectRef val in columns)
                        {
                            table_column.Columns.Add(this.dbInfo.CreateColumnDependency(val));
                        }
                    }

                    where_cond = ParsedTreeHelper.FindToken(filter_token, 2402, false);
                    if (where_cond != null)
                    {
                        var deps_is_inside = this.FindAllObjectName((NonterminalToken)where_cond);
                        foreach (Dependency dep in deps_is_inside)
                        {
                            table_column.Columns.Add(this.dbInfo.CreateColumnDependency(dep));
                        }
                    }

                    where_cond = ParsedTreeHelper.FindToken(filter_token, 1958, false);
                    // A 1958 child counts only when it contains a 2402 token. Its 2399 text is
                    // then recorded as a PartitionScheme dependency, not as a column.
                    if (where_cond != null && ParsedTreeHelper.FindToken((NonterminalToken)where_cond, 2402, false) != null)
                    {
                        where_cond = ParsedTreeHelper.FindToken((NonterminalToken)where_cond, 2399, false);
                        if (where_cond != null)
                        {
                            table_column.Dependencies.Add(this.CreateDependency(where_cond.Text, DependencyType.createStatement, ItemClass.PartitionScheme));
                        }
                    }
                }
            }
            return deps;
        }

        /// <summary>
        /// Returns bare Dependency entries with no ParsedObject for the login itself, and only when
        /// a symbol-2398 token exists under root.
        /// </summary>
        private DependencyArray FindDependencyInCreateLogin(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            if (ParsedTreeHelper.FindToken(root, 2398, false) != null)
            {
                List<int> credential_option = new List<int>();
                credential_option.Add(2355);
                // Option nodes are matched by symbol 2355. Only those whose first child's symbol
                // name is CREDENTIAL add a Credential dependency, and a null name from
                // GetStringOrObjectNameForLogin is skipped.
                List<Token> credential_options = ParsedTreeHelper.FindTokens(root, credential_option, null, credential_option);
                foreach (NonterminalToken credential_option_nonterminal in credential_options)
                {
                    if (credential_option_nonterminal.Tokens.Length > 0)
                    {
                        if (credential_option_nonterminal.Tokens[0].Symbol.Name == "CREDENTIAL")
                        {
                            string credential_name = GetStringOrObjectNameForLogin(credential_option_nonterminal);
                            if (credential_name != null)
                            {
                                Dependency dep_credential = this.CreateDependency(credential_name, DependencyType.createStatement, ItemClass.Credential);
                                deps.Add(dep_credential);
                            }
                        }
                    }
                }
                // The as-cast leaves the variable null when the 2359 match is not a nonterminal,
                // and the check that follows treats that the same as no match.
                NonterminalToken token_sid_cer_key = ParsedTreeHelper.FindToken(root, 2359, false) as NonterminalToken;
                if (token_sid_cer_key != null && token_sid_cer_key.Tokens.Length > 0)
                {
                    string val = GetStringOrObjectNameForLogin(token_sid_cer_key);
                    // The first child's symbol name picks the class: CERTIFICATE gives Certificate
                    // and ASYMMETRIC gives AsymmetricKey. Any other name adds nothing, even though
                    // the value was already read before the switch.
                    switch (token_sid_cer_key.Tokens[0].Symbol.Name)
                    {
                        case "CERTIFICATE":
                            if (val != null)
                            {
                                Dependency dep_certificate = this.CreateDependency(val, DependencyType.createStatement, ItemClass.Certificate);
                                deps.Add(dep_certificate);
                            }
                            break;
                        case "ASYMMETRIC":
                            if (val != null)
                            {
                                Dependency dep_asimetric_key = this.CreateDependency(val, DependencyType.createStatement, ItemClass.AsymmetricKey);
                                deps.Add(dep_asimetric_key);
                            }
                            break;
                    }
                }
            }
            return deps;
        }

        /// <summary>
        /// Requires exactly one symbol-2398 token, which names a DDLTrigger object. With zero or
        /// several such tokens an empty array is returned.
        /// </summary>
        private DependencyArray FindDependencyInCreateLogonTrigger(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();
            List<Token> tokenTriggerNames = ParsedTreeHelper.FindTokens(root, 2398);
            if (tokenTriggerNames.Count == 1)
            {
                int pos = GetCreatePosition(root);
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    tokenTriggerNames[0], ItemClass.DDLTrigger,
                    GetParsedObjectUseType(
                        root.Symbol.Index,
                        1963,
                        1699
                    )
                );
                ServerParser.ScriptTools.SavePositionStatement(root, pos, result.ScripterSqlObject);
                // The default schema and the inProcedure counter are set before the symbol-2461
                // body is scanned and undone in reverse order after it.
                this.SetDefaultSchema(result.InternalSchemaName);
                this.inProcedure++;
                NonterminalToken trigger_opts = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2461, false);
                if (trigger_opts != null)
                {
                    this.dataSourceCollector.CopyDependencyWithOutUnknown(ref result, FindDependencyInProcedureImplementation(trigger_opts));
                }
                this.inProcedure--;
                this.DropDefaultSchema();
                deps.Add(result);
                // Only the trigger's own dependency array is passed to DeleteSpecialOperators,
                // after the trigger has been added to the outer array.
                DependencyArray deps_internal = result.Dependencies;
                DeleteSpecialOperators(ref deps_internal);
            }

            return deps;
        }

        /// <summary>
        /// The first symbol-2399 token names a MessageTypeObject. The statement's options are the
        /// symbol-2376 nodes, and each is handled by the index of its first child.
        /// </summary>
        private DependencyArray FindDependencyInCreateMessageType(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            List<Token> id_list = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            if (id_list.Count >= 1)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    id_list[0], ItemClass.MessageTypeObject,
                    GetParsedObjectUseType(
                        root.Symbol.Index,
                        1965,
                        1701
                    )
                );
                List<int> strOptlst = new List<int>();
                strOptlst.Add(2376);
                id_list = ParsedTreeHelper.FindTokens(root, strOptlst, null, strOptlst);
                foreach (NonterminalToken strOpt in id_list)
                {
                    if (strOpt.Tokens.Length > 0)
                    {
                        Token val;
                        // A first child of index 210 turns a 2399 child into a securityObject
                        // dependency. Index 1567 turns a 2398 child into an XmlSchemaCollection
                        // dependency. Other options, and option nodes with no children, add
                        // nothing.
                        switch (strOpt.Tokens[0].Symbol.Index)
                        {
                            case 210:
                                val = ParsedTreeHelper.FindToken(strOpt, 2399, false);
                                if (val != null)
                                {
                                    result.Dependencies.Add(this.CreateDependency(val.Text, DependencyType.securityObject));
                                }
                                break;
                            case 1567:
                                val = ParsedTreeHelper.FindToken(strOpt, 2398, false);
                                if (val != null)
                                {
                                    result.Dependencies.Add(this.CreateDependency(val.Text, DependencyType.xmlSchemaCollectionObject, ItemClass.XmlSchemaCollection));
                                }
                                break;
                        }
                    }
                }
                if (root.Symbol.Index == 1973 && id_list.Count >= 2)
                {
                    result.Dependencies.Add(this.CreateDependency(id_list[1].Text, DependencyType.createStatement, ItemClass.PartitionFunction));
                }
                deps.Add(result);
            }

            return deps;
        }

        /// <summary>
        /// The symbol-2398 token names a PartitionFunction. Types under symbol 2616 are added
        /// first, then the dependencies of every symbol-1650 expression.
        /// </summary>
        private DependencyArray FindDependencyInCreatePartitionFunction(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            Token tokenObjectId = ParsedTreeHelper.FindToken(root, 2398, false);
            if (tokenObjectId != null)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    tokenObjectId, ItemClass.PartitionFunction,
                    GetParsedObjectUseType(
                        root.Symbol.Index,
                        1972,
                        1702
                    )
                );
                tokenObjectId = ParsedTreeHelper.FindToken(root, 2616, false);
                if (tokenObjectId != null)
                {
                    result.Dependencies.AddRange(this.FindDependencyInSqlTypes((NonterminalToken)tokenObjectId));
                }
                // The collector merges expression results into this separate array. The array is
                // appended to result only after all expressions are processed.
                var deps_internal = new DependencyArray();
                List<int> expression = new List<int>();
                expression.Add(1650);
                List<Token> expres_list = ParsedTreeHelper.FindTokens(root, expression, null, expression);
                foreach (Token expres in expres_list)
                {
                    this.dataSourceCollector.CopyDependencyWithOutUnknown(ref deps_internal, FindDependencyInExpression((NonterminalToken)expres, true));
                }
                result.Dependencies.AddRange(deps_internal);
                deps.Add(result);
            }
            return deps;
        }

        /// <summary>
        /// The first symbol-2398 token names the scheme. When the root is symbol 1973 and a second
        /// 2398 token exists, its text becomes a PartitionFunction dependency; tokens [ps1, pf1]
        /// give object ps1 depending on pf1.
        /// </summary>
        private DependencyArray FindDependencyInCreatePartitionScheme(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            List<Token> tokenObjectIds = ParsedTreeHelper.FindTokens(root, 2398, new List<int>(), null);
            if (tokenObjectIds.Count >= 1)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    tokenObjectIds[0], ItemClass.PartitionScheme,
                    GetParsedObjectUseType(
                        root.Symbol.Index,
                        1973,
                        1703
                    )
                );
                if (root.Symbol.Index == 1973 && tokenObjectIds.Count >= 2)
                {
                    result.Dependencies.Add(this.CreateDependency(tokenObjectIds[1].Text, DependencyType.createStatement, ItemClass.PartitionFunction));
                }
                deps.Add(result);
            }

            return deps;
        }

        /// <summary>
        /// Builds a StoredProc ParsedObject from the first symbol-2398 token and saves its create
        /// position. It returns an empty array when no such token exists.
        /// </summary>
        private DependencyArray FindDependencyInCreateProcedure(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            ParsedObject result;
            Token tokenObjectId = ParsedTreeHelper.FindToken(root, 2398, true);
            if (tokenObjectId != null)
            {
                int pos = GetCreatePosition(root);
                result = this.CreateParsedObjectWithTehComment(
                    tokenObjectId, ItemClass.StoredProc,
                    GetParsedObjectUseType(
                        root.Symbol.Index,
                        1974,
                        1704
                    )
                );
                ServerParser.ScriptTools.SavePositionStatement(root, pos, result.ScripterSqlObject);
            }
            else
            {
                return deps;
            }

            // Types under symbol 2466 are collected before the default schema is switched, so this
            // scan still runs with the earlier default.
            Token sql_option = ParsedTreeHelper.FindToken(root, 2466, true);
            if (sql_option != null)
            {
                result.Dependencies.AddRange(this.FindDependencyInSqlTypes((NonterminalToken)sql_option));
            }

            this.SetDefaultSchema(result.InternalSchemaName);

            // The symbol-2461 body is scanned with inProcedure raised by one. Without a body the
            // result carries only its name and any type dependencies.
            Token sql_routine_body = ParsedTreeHelper.FindToken(root, 2461, false);
            if (sql_routine_body != null)
            {
                this.inProcedure++;
                this.dataSourceCollector.CopyDependencyWithOutUnknown(ref result, FindDependencyInProcedureImplementation((NonterminalToken)sql_routine_body));
                this.inProcedure--;
            }

            deps.Add(result);

            // The result is added before the schema is restored, and FinishIgnoredColumnsArrange
            // runs last over the one-element array.
            this.DropDefaultSchema();
            dataSourceCollector.FinishIgnoredColumnsArrange(deps);
            return deps;
        }

        /// <summary>
        /// The symbol-2398 token names a Queue object. Its options can add stored-procedure and
        /// User-class dependencies.
        /// </summary>
        private DependencyArray FindDependencyInCreateQueue(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            NonterminalToken tokenObjectId = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2398, false);
            if (tokenObjectId != null)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    tokenObjectId, ItemClass.Queue,
                    GetParsedObjectUseType(
                        root.Symbol.Index,
                        1975,
                        1707
                    )
                );
                // Options are symbol-2492 nodes, searched with five other symbols in the extra
                // list. In each option a 2398 child becomes a StoredProc dependency. A symbol-40
                // token's text is passed through GetNameFromString and becomes a User-class
                // queueObject dependency unless it comes back empty.
                List<int> queueOptions = new List<int>() { 1977, 1976, 1709, 1708, 2493 };
                List<Token> options = ParsedTreeHelper.FindTokens(root, 2492, queueOptions, null);
                foreach (NonterminalToken option in options)
                {
                    Token procName = ParsedTreeHelper.FindToken(option, 2398, false);
                    if (procName != null)
                    {
                        result.Dependencies.Add(this.CreateDependency(procName.Text, DependencyType.createStatement, ItemClass.StoredProc));
                    }
                    Token procNameString = ParsedTreeHelper.FindToken(option, 40, false);
                    if (procNameString != null)
                    {
                        string procNameString2 = GetNameFromString(procNameString.Text, true);
                        if (procNameString2 != String.Empty)
                        {
                            result.Dependencies.Add(this.CreateDependency(procNameString2, DependencyType.queueObject, ItemClass.User));
                        }
                    }
                }

                deps.Add(result);
            }

            return deps;
        }

        /// <summary>
        /// The first symbol-2399 token names a RemServiceBinding object, and its use type is always
        /// create.
        /// </summary>
        private DependencyArray FindDependencyInCreateRemoteServiceBinding(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            List<Token> id_list = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            if (id_list.Count > 0)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    id_list[0], ItemClass.RemServiceBinding,
                    ParsedObjectUseType.create
                );
                deps.Add(result);
                // Each later id becomes a securityObject dependency. The last id is classed User,
                // and the ids between get the class TypeConvertHelper derives from securityObject.
                // For ids [b, s, u], s gets the derived class and u gets User; with only two ids,
                // the second is User.
                for (int i = 1; i < id_list.Count; i++)
                {
                    ItemClass ic;
                    if (i == id_list.Count - 1) { ic = ItemClass.User; }
                    else { ic = TypeConvertHelper.DependencyType2ItemClass(DependencyType.securityObject); }
                    result.Dependencies.Add(this.CreateDependency(id_list[i].Text, DependencyType.securityObject, ic));
                }
                // A symbol-40 token's text, passed through GetNameFromString, adds a Service
                // dependency unless the result is an empty string.
                Token remote_serv_binding = ParsedTreeHelper.FindToken(root, 40, false);
                if (remote_serv_binding != null)
                {
                    string serv2 = GetNameFromString(remote_serv_binding.Text, true);
                    if (serv2 != String.Empty)
                    {
                        result.Dependencies.Add(this.CreateDependency(serv2, DependencyType.remServiceBindObject, ItemClass.Service));
                    }
                }
            }
            return deps;
        }

        /// <summary>
        /// The first symbol-2399 token names the role. A second one, if present, becomes a
        /// securityObject dependency, and any further ids are ignored.
        /// </summary>
        private DependencyArray FindDependencyInCreateRole(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            List<Token> id_list = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            if (id_list.Count > 0)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    id_list[0], ItemClass.Role,
                    ParsedObjectUseType.create
                );
                deps.Add(result);
                if (id_list.Count > 1)
                {
                    result.Dependencies.Add(this.CreateDependency(id_list[1].Text, DependencyType.securityObject));
                }
            }

            return deps;
        }

        /// <summary>
        /// The first symbol-2399 token names the Route. A second id becomes a securityObject
        /// dependency, and the clauses can add one Service dependency.
        /// </summary>
        private DependencyArray FindDependencyInCreateRoute(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();
            List<Token> id_list = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            if (id_list.Count > 0)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    id_list[0], ItemClass.Route,
                    GetParsedObjectUseType(
                        root.Symbol.Index,
                        1981,
                        1714
                    )
                );
                deps.Add(result);
                if (id_list.Count > 1)
                {
                    result.Dependencies.Add(this.CreateDependency(id_list[1].Text, DependencyType.securityObject));
                }
                List<int> opt_clause = new List<int>();
                opt_clause.Add(2552);
                // Clauses are symbol-2551 nodes. The loop stops at the first one whose first child
                // is named SERVICE_NAME, compared case-insensitively, whether or not that clause
                // adds a dependency.
                List<Token> clauses = ParsedTreeHelper.FindTokens(root, 2551, opt_clause, null);
                foreach (NonterminalToken clause in clauses)
                {
                    if (string.Equals(clause.Tokens[0].Symbol.Name, "SERVICE_NAME", StringComparison.OrdinalIgnoreCase))
                    {
                        Token service_name = ParsedTreeHelper.FindToken(clause, 40, false);
                        if (service_name != null)
                        {
                            string serviceName2 = GetNameFromString(service_name.Text, true);
                            if (serviceName2 != String.Empty)
                            {
                                Dependency depService = this.CreateDependency(serviceName2, DependencyType.createStatement, ItemClass.Service);
                                if (depService != null)
                                {
                                    // The Service dependency is kept only when FindParsedObject
                                    // returns at least one Service class for that name. Otherwise
                                    // the route records no service link.
                                    if (this.FindParsedObject(serviceName2, ItemClass.Service).Length > 0)
                                    {
                                        result.Dependencies.Add(depService);
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }

            return deps;
        }

        private DependencyArray FindDependencyInCreateRule(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            Token tokenObjectId = ParsedTreeHelper.FindToken(root, 2398, true);
            if (tokenObjectId != null)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    tokenObjectId, ItemClass.Rule,
                    ParsedObjectUseType.create
                );
                // Unlike the function and procedure finders, the position is read after the object
                // is built. Both values are then passed to SavePositionStatement.
                int pos = GetCreatePosition(root);
                ServerParser.ScriptTools.SavePositionStatement(root, pos, result.ScripterSqlObject);
                // Names found in the symbol-1655 condition are merged into the rule through the
                // collector by reference.
                Token search_cond = ParsedTreeHelper.FindToken(root, 1655, false);
                if (search_cond != null)
                {
                    this.dataSourceCollector.CopyDependencyWithOutUnknown(ref result, FindDependencyInSearchCondition((NonterminalToken)search_cond));
                }
                deps.Add(result);
            }

            return deps;
        }

        private DependencyArray FindDependencyInCreateScheme(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();

            List<int> security_element = new List<int>();
            security_element.Add(2562);
            // Ids are symbol-2399 tokens searched with 2562 in the extra list. The first names the
            // Schema, and a second becomes a securityObject dependency.
            List<Token> id_list = ParsedTreeHelper.FindTokens(root, 2399, security_element, null);
            if (id_list.Count > 0)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    id_list[0], ItemClass.Schema,
                    ParsedObjectUseType.create
                );
                deps.Add(result);
                if (id_list.Count > 1)
                {
                    result.Dependencies.Add(this.CreateDependency(id_list[1].Text, DependencyType.securityObject));
                }
                // The same list is reused with 2561 as the extra list for the nested statement
                // search.
                security_element.Clear();
                security_element.Add(2561);
                List<int> createStmts = new List<int>();
                createStmts.Add(2002);
                createStmts.Add(2005);
                createStmts.Add(2283);
                createStmts.Add(2547);
                createStmts.Add(2132);
                // schemaOfCreateSchemaStatement holds the schema's name while nested statements
                // are dispatched and is reset to an empty string afterward. It is left untouched
                // when no id is found.
                this.schemaOfCreateSchemaStatement = result.ObjectName;
                List<Token> createTableStmts = ParsedTreeHelper.FindTokens(root, createStmts, security_element, null);
                foreach (NonterminalToken createStmt in createTableStmts)
                {
                    // Nested results go into the outer deps beside the schema object, not into its
                    // Dependencies. Symbols 2002 and 2005 go to the table and view finders, and
                    // 2132, 2283 and 2547 all go to the grant finder.
                    switch (createStmt.Symbol.Index)
                    {
                        case 2002:
                            deps.AddRange(this.FindDependencyInCreateTable(createStmt));
                            break;
                        case 2005:
                            deps.AddRange(this.FindDependencyInCreateView(createStmt));
                            break;
                        case 2132:
                        case 2283:
                        case 2547:
                            deps.AddRange(this.FindDependencyInGrantStatement(createStmt));
                            break;
                    }
                }
                this.schemaOfCreateSchemaStatement = string.Empty;
            }

            return deps;
        }

        /// <summary>
        /// Walks only the direct children of the statement, in order. Two flags switch on at symbol
        /// 210 and at symbol 775 and then stay on.
        /// </summary>
        private DependencyArray FindDependencyInCreateSeachPropertyList(NonterminalToken createStatement)
        {
            bool foundInfo = false;
            bool foundDescription = false;
            ParsedObject currentObject = null;
            DependencyArray result = new DependencyArray();

            for (int i = 0; i < createStatement.Tokens.Length; i++)
            {
                Token token = createStatement.Tokens[i];
                switch (token.Symbol.Index)
                {
                    // Before 210 is seen, each 2399 token creates a new SearchPropertyList object,
                    // so the last one wins. After that, each 2399 token becomes a User-class
                    // dependency of the current object. Children [2399 a, 210, 2399 b] give object
                    // a depending on b.
                    case 2399:
                        if (foundInfo)
                        {
                            if (currentObject != null)
                            {
                                currentObject.Dependencies.Add(
                                    this.CreateDependency(token.Text, DependencyType.createStatement, ItemClass.User)
                                );
                            }
                        }
                        else
                        {
                            currentObject = this.CreateParsedObjectWithTehComment(token, ItemClass.SearchPropertyList, ParsedObjectUseType.create);
                        }
                        break;
                    // Once 775 has been seen, a 2398 token adds a SearchPropertyList dependency
                    // whose text comes from GetTextWithoutCommentAndGarbage. Tokens before that
                    // flag, or tokens with no object yet, are ignored.
                    case 2398:
                        if (foundDescription && currentObject != null)
                        {
                            currentObject.Dependencies.Add(
                                this.CreateDependency(
                                    ParsedTreeHelper.GetTextWithoutCommentAndGarbage(token), DependencyType.createStatement, ItemClass.SearchPropertyList
                                )
                            );
                        }
                        break;
                    case 775:
                        {
                            foundDescription = true;
                        }
                        break;
                    case 210:
                        {
                            foundInfo = true;
                        }
                        break;
                }
            }

            // If no 2399 token came before 210, no object exists and the returned array is empty.
            if (currentObject != null)
            {
                result.Add(currentObject);
            }
            return result;
        }

        /// <summary>
        /// The first symbol-2399 token names the Service. A queue and contracts can be added as
        /// dependencies.
        /// </summary>
        private DependencyArray FindDependencyInCreateService(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();
            List<Token> id_list = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            if (id_list.Count > 0)
            {
                ParsedObject result = this.CreateParsedObjectWithTehComment(
                    id_list[0], ItemClass.Service,
                    ParsedObjectUseType.create
                );
                deps.Add(result);
                if (id_list.Count > 1)
                {
                    // The second id is recorded with the combined class Role | User.
                    result.Dependencies.Add(this.CreateDependency(id_list[1].Text, DependencyType.createStatement, ItemClass.Role | ItemClass.User));
                }
                Token tokenObjectId = ParsedTreeHelper.FindToken(root, 2398, false);
                if (tokenObjectId != null)
                {
                    result.Dependencies.Add(this.CreateDependency(tokenObjectId.Text, DependencyType.createStatement, ItemClass.Queue));
                }
                // Every 2399 token under the symbol-2400 child, searched with 2400 in the extra
                // list, becomes a Contract dependency.
                NonterminalToken tocken_service_on_contract = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2400, false);
                if (tocken_service_on_contract != null)
                {
                    List<int> tocken_service_on_contractTok = new List<int>();
                    tocken_service_on_contractTok.Add(2400);
                    List<Token> contracts = ParsedTreeHelper.FindTokens(tocken_service_on_contract, 2399, tocken_service_on_contractTok, null);
                    foreach (Token contract in contracts)
                    {
                        result.Dependencies.Add(this.CreateDependency(contract.Text, DependencyType.createStatement, ItemClass.Contract));
                    }
                }
            }

            return deps;
        }

        /// <summary>
        /// Requires exactly two symbol-2398 tokens. The second one's text becomes a select-type
        /// dependency classed Table | View, and the first one is not recorded. No ParsedObject is
        /// built for the statistics itself.
        /// </summary>
        private DependencyArray FindDependencyInCreateStatistics(NonterminalToken root)
        {
            DependencyArray deps = new DependencyArray();
            List<Token> tokenObjectIds = ParsedTreeHelper.FindTokens(root, 2398);
            if (tokenObjectIds.Count == 2)
            {
                Dependency res = this.CreateDependency(tokenObjectIds[1].Text, DependencyType.select, ItemClass.Table | ItemClass.View);
                deps.Add(res);
                // Column ids under the symbol-2400 child and names from a 1655 search condition
                // are both attached as columns of that single dependency.
                Token id_token = ParsedTreeHelper.FindToken(root, 2400, false);
                if (id_token != null)
                {
                    List<int> tokensToDel = new List<int>();
                    tokensToDel.Add(2400);
                    List<Token> ids = ParsedTreeHelper.FindTokens((NonterminalToken)id_token, 2399, tokensToDel, null);
                    foreach (Token id in ids)
                    {
                        res.Columns.Add(this.dbInfo.CreateColumnDependency(id.Text));
                    }
                }
                Token searchCondToken = ParsedTreeHelper.FindToken(root, 1655, false);
                if (searchCondToken != null)
                {
                    DependencyArray searchConds = FindDependencyInSearchCondition((NonterminalToken)searchCondToken);
                    foreach (ObjectRef searchCond in searchConds)
                    {
                        res.Columns.Add(this.dbInfo.CreateColumnDependency(searchCond));
                    }
                }
            }

            return deps;
        }
        #endregion helper finders

    }
}
