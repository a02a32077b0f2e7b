/*
 * Collects, from a parsed SQL statement tree, the objects that a statement alters, creates,
 * executes or refers to, and returns them as a DependencyArray of ParsedObject and Dependency
 * entries. Each method finds nodes by grammar symbol index through ParsedTreeHelper or
 * FindTokenNonRecursive, then turns their text into entries with CreateParsedObject,
 * CreateParsedObjectWithTehComment or CreateDependency and returns a new array for the caller to
 * merge. Several methods pass subtrees on to the expression, search-condition, SQL-type,
 * constraint and operator finders and combine what those return. State is shared through
 * this.dbInfo, which resolves types and builds object and column references, and through
 * this.dataSourceCollector, which holds ignored columns and data sources. The bind and
 * check-filter finders take a list of argument tokens instead of a tree and read each argument by
 * its parameter name or its position.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal partial class DependenciesFinder
    {
        /// <summary>
        /// It has a responsibility to find dependency in ALTER FULLTEXT INDEX statement
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterFulltextIndex(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // The first symbol-2398 token names the object that carries the index. If there is
            // none, the whole method returns an empty array and the change clause is never
            // examined.
            Token token = ParsedTreeHelper.FindToken(root, 2398, false);
            if (token != null)
            {
                //Alter Index Statement was being parsed like full - text catalog which doesn't have "INDEX"  
                //in name
                ItemClass[] type = this.dbInfo.DetermineType(token.Text, ItemClass.Table | ItemClass.View);
                ParsedObject po;
                // When no type is known the object is recorded as a Table. Otherwise the first
                // class returned wins, so a name that matches both classes is recorded with
                // whichever class DetermineType lists first.
                if(type.Length == 0)
                {
                    po = CreateParsedObject(token.Text, ItemClass.Table, ParsedObjectUseType.none);
                }
                else
                {
                    po = CreateParsedObject(token.Text, type[0], ParsedObjectUseType.none);
                }

                // The change clause (2260) picks which extra dependency is attached. The ADD
                // branch attaches a full-text stop list, the SET SEARCH PROPERTY LIST branch
                // attaches a search property list, and any other change attaches nothing.
                NonterminalToken fulltextIndexChangeToken = ParsedTreeHelper.FindToken(root, 2260) as NonterminalToken;
                if(fulltextIndexChangeToken != null)
                {
                    if(ParsedTreeHelper.FindToken(fulltextIndexChangeToken, 1451, false) != null)//ADD
                    {
                        //find full-text stop list
                        token = ParsedTreeHelper.FindToken(fulltextIndexChangeToken, 2399, false);
                        if(token != null)
                        {
                            po.Dependencies.Add(CreateDependency(token.Text, DependencyType.createStatement, ItemClass.FulltextStopList));
                        }
                    }
                    else if(fulltextIndexChangeToken.FindTokenNonRecursive(1332) != null)//SET SEARCH PROPERTY list
                    {
                        // Unlike the ADD branch, which searches the whole change clause through
                        // ParsedTreeHelper, this lookup and the test above only look at the
                        // clause's direct children.
                        token = fulltextIndexChangeToken.FindTokenNonRecursive(2399);
                        if(token != null)
                        {
                            po.Dependencies.Add(CreateDependency(token.Text, DependencyType.createStatement, ItemClass.SearchPropertyList));
                        }
                    }
                }

                // The object is added even when there is no change clause or no list name, so a
                // plain ALTER FULLTEXT INDEX still yields one entry.
                parsedArray.Add(po);
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in ALTER LOGIN statement.
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterLogin(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            Token token = null;
            // The statement must contain a symbol-2398 token before anything is collected, but the
            // text of that token is not used anywhere in this method.
            if(ParsedTreeHelper.FindToken(root, 2398, false) != null)
            {
                // Credentials are collected into a separate array and copied into the result at
                // the end. No ParsedObject is created for the login itself.
                DependencyArray dependencyArray = new DependencyArray();
                List<int> path = new List<int>();
                path.Add(2357);
                // Each 2357 node found is looked at, and the same one-element list is passed in
                // both path positions of FindTokens.
                foreach(NonterminalToken modifyPasswordToken in ParsedTreeHelper.FindTokens(root, path, null, path))
                {
                    // The Length check keeps an empty node from failing on Tokens[0]. Only nodes
                    // whose first child has symbol 415 lead to a credential.
                    if(modifyPasswordToken.Tokens.Length > 0 && modifyPasswordToken.Tokens[0].Symbol.Index == 415)//*token OLD_PASSWORD - Credential
                    {
                        string credentialName = GetStringOrObjectNameForLogin(modifyPasswordToken);
                        // When GetStringOrObjectNameForLogin returns null, no credential is added
                        // for that node.
                        if(credentialName != null)
                        {
                            Dependency dependency = CreateDependency(credentialName, DependencyType.createStatement, ItemClass.Credential);
                            dependencyArray.Add(dependency);
                        }
                    }
                }

                token = ParsedTreeHelper.FindToken(root, 2009, false);//ADD identity
                if(token != null)
                {
                    // The credential name is the first 2398 token inside the 2009 node, not the
                    // one at the root. The node is cast to NonterminalToken so that it can be
                    // searched again.
                    token = ParsedTreeHelper.FindToken((NonterminalToken) token, 2398, false);
                    if(token != null)
                    {
                        dependencyArray.Add(CreateDependency(token.Text, DependencyType.createStatement, ItemClass.Credential));
                    }
                }

                parsedArray.AddRange(dependencyArray);
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in ALTER REMOTE SERVICE BINDING statement
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterRemoteServiceBinding(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Every 2399 token is collected in tree order. The first names the binding that is
            // being altered, an optional second becomes a User dependency, and any further names
            // are ignored.
            List<Token> objectNames = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            if(objectNames.Count > 0)
            {
                // Without at least one name the result stays empty.
                ParsedObject parsedObject = CreateParsedObjectWithTehComment(objectNames[0], ItemClass.RemServiceBinding,
                                                                             ParsedObjectUseType.alter);
                parsedArray.Add(parsedObject);
                if(objectNames.Count > 1)
                {
                    // The second name is attached to the binding's own Dependencies list, not to
                    // the returned array.
                    parsedObject.Dependencies.Add(CreateDependency(objectNames[1].Text,
                                                                   DependencyType.securityObject, ItemClass.User));
                }
            }

            return parsedArray;
        }

        /// <summary>
        /// Records the first 2398 name as an executed user function. No ParsedObject stands for the
        /// statement itself, so the result holds either that one dependency or nothing.
        /// </summary>
        private DependencyArray FindDependencyInAlterResourceGovernor(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            Token token = ParsedTreeHelper.FindToken(root, 2398, false);
            if(token != null)
            {
                parsedArray.Add(CreateDependency(token.Text, DependencyType.execute, ItemClass.UserFunc));
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in ALTER ROLE statement
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterRole(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // All 2399 tokens are gathered, and the count is checked next.
            List<Token> roles = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            // Exactly two names are needed: index 0 is the role being altered and index 1 is the
            // other name. With one name or three names the result is empty.
            if(roles.Count == 2)
            {
                ParsedObject parsedObject = CreateParsedObjectWithTehComment(roles[0], ItemClass.Role,
                                                                             ParsedObjectUseType.alter);
                // The second name is attached only when FindTokenNonRecursive, given symbols 51
                // and 588, finds something among the statement's direct children.
                if(root.FindTokenNonRecursive(51, 588) != null)
                {
                    //not ADD MEMBER or DROP MEMBER (dependency is handled with user)						  
                    Dependency dependency = CreateDependency(roles[1].Text, DependencyType.securityObject);//no ITEM class here
                    if(parsedObject != null)
                    {
                        parsedObject.Dependencies.Add(dependency);
                    }
                }

                // The role object goes into the result whether or not the second name was
                // attached.
                parsedArray.Add(parsedObject);
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in ALTER SCHEME statement
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterScheme(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // The 2399 token names the schema. The 2398 lookup below runs only when that name
            // exists.
            Token token = ParsedTreeHelper.FindToken(root, 2399, false);
            if(token != null)
            {
                // The schema is created with use type alter.
                ParsedObject parsedObject = CreateParsedObjectWithTehComment(token, ItemClass.Schema,
                                                                             ParsedObjectUseType.alter);
                parsedArray.Add(parsedObject);

                //user dependency
                token = ParsedTreeHelper.FindToken(root, 2398, false);
                if(token != null)
                {
                    // This dependency is added to the returned array next to the schema object,
                    // not to the schema's Dependencies list, and it has no ItemClass.
                    parsedArray.Add(CreateDependency(token.Text, DependencyType.createStatement));
                }
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in ALTER SEARCH PROPERTY LIST statement
        /// </summary>
        /// <param name="createStatement">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterSeachPropertyList(NonterminalToken createStatement)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Only the statement's direct children are searched, so a list name that sits deeper
            // in the tree is not found and the result stays empty.
            Token token = createStatement.FindTokenNonRecursive(2399);
            if(token != null)
            {
                ParsedObject parsedObject = CreateParsedObjectWithTehComment(token, ItemClass.SearchPropertyList,
                                                                             ParsedObjectUseType.alter);
                parsedArray.Add(parsedObject);
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in raise ALTER SERVICE statement
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterService(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            Token token = ParsedTreeHelper.FindToken(root, 2399, false);
            if(token != null)
            {
                ParsedObject parsedObject = CreateParsedObjectWithTehComment(token, ItemClass.Service,
                                                                             ParsedObjectUseType.alter);
                parsedArray.Add(parsedObject);

                // The 2398 token is attached to the service as a Queue dependency.
                token = ParsedTreeHelper.FindToken(root, 2398, false);
                if(token != null)
                {
                    parsedObject.Dependencies.Add(CreateDependency(token.Text, DependencyType.createStatement,
                                                                   ItemClass.Queue));
                }

                // Each 2399 token that FindTokens returns from the 2588 node, with the path 2588
                // and 2587, becomes a Contract dependency of the service. Three listed contract
                // names give three entries.
                NonterminalToken onClauseToken = (NonterminalToken) ParsedTreeHelper.FindToken(root, 2588, false);
                if(onClauseToken != null)
                {
                    List<int> deepPath = new List<int>();
                    deepPath.Add(2588);
                    deepPath.Add(2587);
                    foreach(Token tokenT in ParsedTreeHelper.FindTokens(onClauseToken, 2399, deepPath, null))
                    {
                        parsedObject.Dependencies.Add(CreateDependency(tokenT.Text, DependencyType.createStatement,
                                                                       ItemClass.Contract));
                    }
                }
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in alter_table statement
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterTable(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // The table name is the first 2398 token. With no name the result is empty and the
            // alter clause is not examined.
            Token token = ParsedTreeHelper.FindToken(root, 2398, false);
            if(token != null)
            {
                ParsedObject parsedObject = CreateParsedObjectWithTehComment(token, ItemClass.Table,
                                                                             ParsedObjectUseType.alter);
                // This FindToken call leaves out the third argument, so it runs with that
                // overload's default.
                NonterminalToken alterTableClause = (NonterminalToken) ParsedTreeHelper.FindToken(root, 1736);
                if(alterTableClause != null)
                {
                    // currDependency starts as the table object and is passed by ref, so
                    // CopyDependencyWithArrange may replace it. The table entry added below is
                    // still parsedObject.
                    Dependency currDependency = parsedObject;
                    //ignorer columns
                    this.dataSourceCollector.AddIgnoreColumnDS(currDependency);
                    this.dataSourceCollector.CopyDependencyWithArrange(ref parsedArray,
                                                                       FindDependencyInAlterClause(alterTableClause),
                                                                       ref currDependency);
                }

                //FIX FOR UC 4354 : for table alter, table column are shown as a dependent object.
                //Due to time constraint combined both dependency of source table in the column. 
                parsedObject.Dependencies.AddRange(parsedArray);
                // By this point parsedArray holds what was found in the clause, and those entries
                // have also been copied into the table's Dependencies. The table itself is
                // appended last, so the result lists the clause entries followed by the table.
                parsedArray.Add(parsedObject);
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in ALTER USER statement
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInAlterUser(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // The user name is the first 2398 token. With no name, the WITH options are not
            // examined.
            Token token = ParsedTreeHelper.FindToken(root, 2398, false);
            if(token != null)
            {
                ParsedObject parsedObject = CreateParsedObjectWithTehComment(token, ItemClass.User,
                                                                             ParsedObjectUseType.alter);
                List<int> deepPath = new List<int>();
                deepPath.Add(1741);
                // Each option node (1740) is found with path 1741, and its first child's symbol
                // name is compared. Only DEFAULT_SCHEMA yields a dependency, and every other
                // option is skipped.
                foreach(NonterminalToken with in ParsedTreeHelper.FindTokens(root, 1740, deepPath, null))
                {
                    //with ...
                    if(with.Tokens[0].Symbol.Name == "DEFAULT_SCHEMA")
                    {
                        // token is reused here. The user's own entry was already created from its
                        // earlier value, so overwriting it does not change that entry.
                        token = ParsedTreeHelper.FindToken(with, 2398, false);
                        if(token != null)
                        {
                            parsedObject.Dependencies.Add(CreateDependency(token.Text, DependencyType.schemaObject,
                                                                           ItemClass.Schema));
                        }
                    }
                }

                // The user object is added whether or not any schema option was found.
                parsedArray.Add(parsedObject);
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find dependency in backup certificate statement
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInBackupCertificate(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Only the first 2399 name is used. It becomes a certificate dependency, and no
            // ParsedObject is created.
            Token token = ParsedTreeHelper.FindToken(root, 2399, false);
            if(token != null)
            {
                parsedArray.Add(CreateDependency(token.Text, DependencyType.certificateObject, ItemClass.Certificate));
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in begin_dialog_conevrsation_statement
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInBeginDialogConevrsationStatement(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Three separate lookups each add at most one entry (the initiator service, the target
            // service and the contract), so the result holds between zero and three entries.
            Token token = ParsedTreeHelper.FindToken(root, 2398, false);
            if(token != null)
            {
                parsedArray.Add(CreateDependency(token.Text, DependencyType.serviceObject));
            }

            NonterminalToken targetServiceToken = (NonterminalToken) ParsedTreeHelper.FindToken(root, 1808, false);
            if(targetServiceToken != null)
            {
                // The target service comes from a symbol-40 token. Its text goes through
                // GetNameFromString, and the name is used only when the result is not empty.
                token = ParsedTreeHelper.FindToken(targetServiceToken, 40, false);
                if(token != null)
                {
                    string strippedObjectName = GetNameFromString(token.Text, true);
                    if(strippedObjectName != string.Empty)
                    {
                        parsedArray.Add(CreateDependency(strippedObjectName, DependencyType.serviceObject));
                    }
                }
            }

            NonterminalToken contractToken = (NonterminalToken) ParsedTreeHelper.FindToken(root, 1807, false);
            if(contractToken != null)
            {
                // Only the first 2398 token inside the contract node is used.
                token = ParsedTreeHelper.FindToken(contractToken, 2398, false);
                if(token != null)
                {
                    parsedArray.Add(CreateDependency(token.Text, DependencyType.contractObject));
                }
            }

            return parsedArray;
        }

        /// <summary>
        /// It has a responsibility to find dependency in begin... end block
        /// </summary>
        /// <param name="root">NonterminalToken value</param>
        /// <returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInBeginEndStatement(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            List<int> path = new List<int>();
            path.Add(2484);
            // Each 2478 node found with path 2484 is passed to FindDependencyInOperator, and the
            // results are added in the order the nodes are returned.
            foreach(NonterminalToken token in ParsedTreeHelper.FindTokens(root, 2478, path, null))
            {
                parsedArray.AddRange(FindDependencyInOperator(token));
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find dependency in bind default [table/view/datatype].column name.
        //This method will not track column!
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInBindDefault(IList<Token> parameters)
        {
            DependencyArray parsedArray = new DependencyArray();
            // At least two arguments are needed, the default and then the object. A call with one
            // argument gives an empty array.
            if(parameters.Count >= 2)
            {
                string defaultName = string.Empty;
                string objectName = string.Empty;
                // The default is the argument named @defname, or the argument at position 0.
                Token objectToken = GetParameterByNameOrIndex(parameters, "@defname", 0);
                if(objectToken != null)
                {
                    defaultName = GetStringOrObjectNameFromExpression((NonterminalToken) objectToken, false);
                }

                //NONunusual
                objectToken = GetParameterByNameOrIndex(parameters, "@objname", 1);
                if(objectToken != null)
                {
                    objectName = GetStringOrObjectNameFromExpression((NonterminalToken) objectToken, false);
                }

                if(!string.IsNullOrEmpty(objectName))
                {
                    ParsedObject po;
                    ObjectRef objRef = this.dbInfo.CreateObjectRef(objectName);
                    // ic is Table only when objRef reports a parsed schema name and
                    // FindParsedObject finds no UserType with that name. If either test fails, ic
                    // is UserType. So a name that is already a parsed user type is always treated
                    // as a type.
                    ItemClass ic =
                        objRef.IsParsedSchemaName && FindParsedObject(objectName, ItemClass.UserType).Length == 0
                            ? ItemClass.Table
                            : ItemClass.UserType;
                    if(ic == ItemClass.Table)
                    {
                        // In the table case the reference is rebuilt with defaults and turned into
                        // a column reference. The entry is named by its internal string, and the
                        // column is added to its Columns.
                        objRef = this.dbInfo.CreateObjectRefWithDefault(objectName);
                        objRef.ConvertToColumn();
                        po = CreateParsedObject(objRef.ToInternalString(), ItemClass.Table,
                                                ParsedObjectUseType.none);
                        po.Columns.Add(this.dbInfo.CreateColumnDependency(objRef));
                    }
                    else
                    {
                        po = CreateParsedObject(objectName, ItemClass.UserType, ParsedObjectUseType.none);
                    }

                    // The object is returned only when a default name was found. Otherwise the new
                    // po is dropped and the array stays empty.
                    if(defaultName != string.Empty && po != null)
                    {
                        po.Dependencies.Add(CreateDependency(defaultName, DependencyType.boundDefault));
                        parsedArray.Add(po);
                    }
                }
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find dependency in bind rule [table/view/datatype].column name.
        //This method will not track column!
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInBindRule(IList<Token> parameters)
        {
            DependencyArray parsedArray = new DependencyArray();
            // This works like FindDependencyInBindDefault: it needs two or more arguments, reads
            // @rulename or position 0 and @objname or position 1.
            if(parameters.Count >= 2)
            {
                string ruleName = string.Empty;
                string objectName = string.Empty;
                Token objectToken = GetParameterByNameOrIndex(parameters, "@rulename", 0);
                if(objectToken != null)
                {
                    ruleName = GetStringOrObjectNameFromExpression((NonterminalToken) objectToken, false);
                }

                //NONunusual
                objectToken = GetParameterByNameOrIndex(parameters, "@objname", 1);
                if(objectToken != null)
                {
                    objectName = GetStringOrObjectNameFromExpression((NonterminalToken) objectToken, false);
                }

                // With an empty object name nothing is created, even if a rule name was read.
                if(objectName != string.Empty)
                {
                    ParsedObject po;
                    ObjectRef objRef = this.dbInfo.CreateObjectRef(objectName);
                    // Table or user type is chosen by the same test as in the bind-default finder:
                    // a parsed schema name and no parsed UserType of that name means Table.
                    ItemClass ic =
                        objRef.IsParsedSchemaName && FindParsedObject(objectName, ItemClass.UserType).Length == 0
                            ? ItemClass.Table
                            : ItemClass.UserType;
                    if(ic == ItemClass.Table)
                    {
                        objRef = this.dbInfo.CreateObjectRefWithDefault(objectName);
                        objRef.ConvertToColumn();
                        po = CreateParsedObject(objRef.ToInternalString(), ItemClass.Table,
                                                ParsedObjectUseType.none);
                        po.Columns.Add(this.dbInfo.CreateColumnDependency(objRef));
                    }
                    else
                    {
                        po = CreateParsedObject(objectName, ItemClass.UserType, ParsedObjectUseType.none);
                    }

                    // The rule is attached, and the object returned, only when a rule name was
                    // found. The objectName test repeats the check made above.
                    if(ruleName != string.Empty && objectName != string.Empty)
                    {
                        po.Dependencies.Add(CreateDependency(ruleName, DependencyType.boundRule));
                        parsedArray.Add(po);
                    }
                }
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find dependency in the options of a broker priority.
        //</summary>
        //<param name="optionsToken">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInBrokerPriorityOptions(NonterminalToken optionsToken)
        {
            DependencyArray parsedArray = new DependencyArray();
            List<int> deepPath = new List<int>();
            deepPath.Add(1817);
            List<int> optionPath = new List<int>();
            optionPath.Add(1816);
            // Each option node (1816) found through path 1817 is chosen by the name of its first
            // child. Options not named in the switch add nothing.
            foreach(NonterminalToken option in ParsedTreeHelper.FindTokens(optionsToken, optionPath, deepPath, null))
            {
                Token token;
                switch(option.Tokens[0].Symbol.Name)
                {
                    case "CONTRACT_NAME":
                        token = ParsedTreeHelper.FindToken(option, 2399, false);
                        if(token != null)
                        {
                            // A contract name becomes a Contract dependency of type
                            // contractObject.
                            parsedArray.Add(CreateDependency(token.Text, DependencyType.contractObject,
                                                             ItemClass.Contract));
                        }

                        break;
                    case "LOCAL_SERVICE_NAME":
                        token = ParsedTreeHelper.FindToken(option, 2399, false);
                        if(token != null)
                        {
                            // The local service name is recorded with ItemClass.Service, but its
                            // dependency type is also contractObject.
                            parsedArray.Add(CreateDependency(token.Text, DependencyType.contractObject,
                                                             ItemClass.Service));
                        }

                        break;
                    case "REMOTE_SERVICE_NAME":
                        // The remote service name comes from a symbol-40 token. GetNameFromString
                        // processes it, and an empty result is skipped.
                        token = ParsedTreeHelper.FindToken(option, 40, false);
                        if(token != null)
                        {
                            string serviceName = GetNameFromString(token.Text, true);
                            if(serviceName != string.Empty)
                            {
                                parsedArray.Add(CreateDependency(serviceName, DependencyType.remServiceBindObject,
                                                                 ItemClass.Service));
                            }
                        }

                        break;
                }
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to analyze BULK INSERT query.
        //Ussually you can see this query result in following way:
        //executeInsert -> tableAlias OR columnAlias.
        //The order is not real (tableAlis can be located befor executeInsert, but from the
        //logical point of view this is not possible even database schema/objects cannot
        //me change in BULK INSERT query).
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInBulkInsert(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // The first 2398 name is recorded as an insert dependency with class Table | View, so
            // both classes are left open. Nothing else in the statement is examined.
            Token objectToken = ParsedTreeHelper.FindToken(root, 2398, false);
            if(objectToken != null)
            {
                parsedArray.Add(CreateDependency(objectToken.Text, DependencyType.insert,
                                                 ItemClass.Table | ItemClass.View));
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find dependency in case() function
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInCaseFunction(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            List<int> deepPath = new List<int>();
            deepPath.Add(1650);
            deepPath.Add(1655);
            List<int> deepNotPath = new List<int>();
            deepNotPath.Add(1828);
            deepNotPath.Add(1827);
            deepNotPath.Add(1830);
            deepNotPath.Add(1829);
            // Visits the 1650 and 1655 nodes and passes 1827 to 1830 in the deepNotPath list. 1650
            // nodes go to FindDependencyInExpression, 1655 nodes go to
            // FindDependencyInSearchCondition, and results are added in the order the nodes are
            // returned.
            foreach(NonterminalToken innerToken in ParsedTreeHelper.FindTokens(root, deepPath, deepNotPath, deepPath))
            {
                switch(innerToken.Symbol.Index)
                {
                    case 1650:
                        parsedArray.AddRange(FindDependencyInExpression(innerToken, true));
                        break;
                    case 1655:
                        parsedArray.AddRange(FindDependencyInSearchCondition(innerToken));
                        break;
                }
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to analyze CAST() function
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInCastFunction(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            // The operand expression is handled first and the target type second, so their
            // dependencies appear in that order in the result. Either part may be missing.
            NonterminalToken expressionToken = (NonterminalToken) ParsedTreeHelper.FindToken(root, 1650, false);
            if(expressionToken != null)
            {
                parsedArray.AddRange(FindDependencyInExpression(expressionToken, true));
            }

            NonterminalToken sqlType = (NonterminalToken) ParsedTreeHelper.FindToken(root, 2616, false);
            if(sqlType != null)
            {
                parsedArray.AddRange(FindDependencyInSqlTypes(sqlType));
            }

            return parsedArray;
        }

        private DependencyArray FindDependencyInChangetableFunction(NonterminalToken root)
        {
            DependencyArray parsedArray = new DependencyArray();
            NonterminalToken changeTableVersionClause =
                (NonterminalToken) ParsedTreeHelper.FindToken(root, 1848, false);
            if(changeTableVersionClause != null)
            {
                Token attachedObjectToken = ParsedTreeHelper.FindToken(changeTableVersionClause, 2398, false);
                if(attachedObjectToken != null)
                {
                    // d1 is added to the result before its columns are filled in. The later
                    // Columns.Add calls change that same object, because the array holds a
                    // reference to it.
                    Dependency d1 = CreateDependency(attachedObjectToken.Text, DependencyType.execute,
                                                     ItemClass.Table);
                    parsedArray.Add(d1);
                    NonterminalToken selectList = (NonterminalToken) ParsedTreeHelper.FindToken(changeTableVersionClause,
                                                                                                2402, false);
                    if(selectList != null)
                    {
                        // Each 2398 token in the 2402 list becomes a column of the tracked table.
                        foreach(
                            Token chName in ParsedTreeHelper.FindTokens(selectList, 2398, null, null))
                        {
                            d1.Columns.Add(this.dbInfo.CreateColumnDependency(chName.Text));
                        }
                    }

                    NonterminalToken exprList = (NonterminalToken) ParsedTreeHelper.FindToken(changeTableVersionClause,
                                                                                              1653, false);
                    if(exprList != null)
                    {
                        // Dependencies from the 1653 expression list have their type changed to
                        // columnDependency before they are added.
                        foreach(Dependency dependency in FindDependencyInExprList(exprList))
                        {
                            dependency.DependencyType = DependencyType.columnDependency;
                            parsedArray.Add(dependency);
                        }
                    }

                    NonterminalToken changeTableAlias =
                        (NonterminalToken) ParsedTreeHelper.FindToken(root, 2641, false);
                    if(changeTableAlias != null)
                    {
                        // The internal name is the alias text followed by the node's hash code, so
                        // alias CT with hash 1234 becomes CT1234. Two aliases with the same text
                        // usually end up with different names.
                        Dependency dependency =
                            CreateDependency(
                                changeTableAlias.Text + (changeTableAlias).GetHashCode(),
                                DependencyType.select);
                        // The alias takes the current selectLevel, keeps its written text as an
                        // alias, and is marked as an internal temporary object.
                        dependency.Level = this.selectLevel;
                        dependency.AddAlias(changeTableAlias.Text);
                        dependency.TemporaryObjectType = TemporaryType.InternalObject;
                        // Add returns a Dependency, and the one it returns, not the local one, is
                        // the instance registered as a data source.
                        dependency = parsedArray.Add(dependency);
                        this.dataSourceCollector.AddDataSource(dependency);
                    }
                }
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find dependency in CHECK_JOIN_FILTER statement.
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInCheckJoinFilter(IList<Token> parameters)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Exactly three arguments are needed, and any other count gives an empty array. Only
            // the first two are read.
            if(parameters.Count == 3)
            {
                string tableOne = string.Empty;
                string tableTwo = string.Empty;
                Token objectToken = GetParameterByNameOrIndex(parameters, "@filtered_table", 0);
                if(objectToken != null)
                {
                    // Each table name that is not empty becomes a select dependency on a Table, so
                    // the result can hold zero, one or two entries.
                    tableOne = GetStringOrObjectNameFromExpression((NonterminalToken) objectToken, false);
                    if(tableOne != string.Empty)
                    {
                        parsedArray.Add(CreateDependency(tableOne, DependencyType.select, ItemClass.Table));
                    }
                }

                objectToken = GetParameterByNameOrIndex(parameters, "@join_table", 1);
                if(objectToken != null)
                {
                    tableTwo = GetStringOrObjectNameFromExpression((NonterminalToken) objectToken, false);
                    if(tableTwo != string.Empty)
                    {
                        parsedArray.Add(CreateDependency(tableTwo, DependencyType.select, ItemClass.Table));
                    }
                }
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find dependency in CHECK_SUBSET_FILTER statement.
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInCheckSubsetFilter(IList<Token> parameters)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Two or more arguments are accepted, but only @filtered_table, or position 0, is
            // read.
            if(parameters.Count >= 2)
            {
                string tableOne = string.Empty;
                Token objectToken = GetParameterByNameOrIndex(parameters, "@filtered_table", 0);
                if(objectToken != null)
                {
                    tableOne = GetStringOrObjectNameFromExpression((NonterminalToken) objectToken, false);
                    if(tableOne != string.Empty)
                    {
                        parsedArray.Add(CreateDependency(tableOne, DependencyType.select, ItemClass.Table));
                    }
                }
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find all depending columns in column_definition_force for table in the select/dml part.
        //</summary>
        //<param name="root">NonterminalToken value</param>
        //<param name="addColumnName">bool value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInColumnDefinitionForTable(NonterminalToken root, bool addColumnName)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Only the direct children of the column definition are walked, and each is handled by
            // its symbol index. Children with other indexes are skipped.
            for(int i = 0; i < root.Tokens.Length; i++)
            {
                Token currToken = root.Tokens[i];
                switch(currToken.Symbol.Index)
                {
                    case 2398: //*token identity
                        // addColumnName decides whether the column itself is reported.
                        // FindDependencyInColumnsOfAlterClause passes false.
                        if(addColumnName)
                        {
                            parsedArray.Add(CreateDependency(currToken.Text, DependencyType.columnDependency));
                        }

                        // Whatever addColumnName is, the column is added to the ignore list
                        // whenever the collector's ignoreColumns flag is set.
                        if(this.dataSourceCollector.ignoreColumns)
                        {
                            this.dataSourceCollector.AddIgnoreColumn(this.dbInfo.CreateColumnDependency(currToken.Text));
                        }

                        break;
                    case 2616:
                        // A type child (2616) goes to FindDependencyInSqlTypes.
                        parsedArray.AddRange(FindDependencyInSqlTypes((NonterminalToken) currToken));
                        break;
                    case 2647:
                        // Each 2653 node found in the 2647 child, using the path 2647 and 2646,
                        // goes to FindDependencyInTableConstraint.
                        List<int> deepPath = new List<int>();
                        deepPath.Add(2647);
                        deepPath.Add(2646);
                        List<int> innerDeepPath = new List<int>();
                        innerDeepPath.Add(2653);
                        foreach(NonterminalToken representConstraint in
                            ParsedTreeHelper.FindTokens((NonterminalToken) currToken, innerDeepPath, deepPath, null))
                        {
                            parsedArray.AddRange(FindDependencyInTableConstraint(representConstraint));
                        }

                        break;
                }
            }

            return parsedArray;
        }

        //<summary>
        //It has a responsibility to find all depending columns of the alter clause
        //</summary>
        //<param name="alterTableClause">NonterminalToken value</param>
        //<returns>Array of parset objects</returns>
        private DependencyArray FindDependencyInColumnsOfAlterClause(NonterminalToken alterTableClause)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Only three kinds of direct child are handled: 1735, 1738 and 2642. Other children
            // add nothing.
            for(int i = 0; i < alterTableClause.Tokens.Length; i++)
            {
                Token currToken = alterTableClause.Tokens[i];
                switch(currToken.Symbol.Index)
                {
                    case 1735:
                    {
                        List<int> deepPath = new List<int>();
                        deepPath.Add(1735);
                        List<int> deepPath2 = new List<int>();
                        deepPath2.Add(1734);
                        foreach(NonterminalToken token in
                            ParsedTreeHelper.FindTokens((NonterminalToken) currToken, deepPath2, deepPath, null))
                        {
                            // The first child of each item decides how it is handled. 2645 goes to
                            // the column-definition finder and 1896 to the computed-column finder,
                            // both with addColumnName false, and 2653 goes to the constraint
                            // finder.
                            Token innerToken = token.Tokens[0];
                            switch(innerToken.Symbol.Index)
                            {
                                case 2645:
                                    parsedArray.AddRange(
                                        FindDependencyInColumnDefinitionForTable((NonterminalToken) innerToken, false));
                                    break;
                                case 1896:
                                    parsedArray.AddRange(
                                        FindDependencyInComputedColumnForTable((NonterminalToken) innerToken, false));
                                    break;
                                case 2653:
                                    parsedArray.AddRange(
                                        FindDependencyInTableConstraint((NonterminalToken) innerToken));
                                    // For a constraint item, the first 2398 token anywhere in the
                                    // item is also reported as a column dependency, after the
                                    // constraint's own dependencies.
                                    Token representToken =
                                        ParsedTreeHelper.FindToken(token, 2398, false);
                                    if(representToken != null)
                                    {
                                        parsedArray.Add(CreateDependency(representToken.Text,
                                                                         DependencyType.columnDependency));
                                    }

                                    break;
                            }
                        }

                        break;
                    }
                    case 1738:
                    {
                        List<int> deepPath = new List<int>();
                        List<int> deepPath2 = new List<int>();
                        deepPath.Add(1738);
                        deepPath2.Add(1737);
                        foreach(Token dropToken in
                            ParsedTreeHelper.FindTokens((NonterminalToken) currToken, deepPath2, deepPath, null))
                        {
                            // Only items whose first child is named COLUMN report the dropped
                            // column. Other kinds of drop add nothing.
                            if(((NonterminalToken) dropToken).Tokens[0].Symbol.Name == "COLUMN")
                            {
                                Token delColumnName = ParsedTreeHelper.FindToken((NonterminalToken) dropToken, 2398,
                                                                                 false);
                                if(delColumnName != null)
                                {
                                    parsedArray.Add(CreateDependency(delColumnName.Text,
                                                                     DependencyType.columnDependency));
                                }
                            }
                        }

                        break;
                    }
                    case 2642:
                    {
                        // The 2642 child reports its first column name and then the dependencies
                        // of its SQL type, each only if present.
                        Token columnNameToken = ParsedTreeHelper.FindToken((NonterminalToken) currToken, 2398, false);
                        if(columnNameToken != null)
                        {
                            parsedArray.Add(CreateDependency(columnNameToken.Text, DependencyType.columnDependency));
                        }

                        Token sqlTypeToken = ParsedTreeHelper.FindToken((NonterminalToken) currToken, 2616, false);
                        if(sqlTypeToken != null)
                        {
                            parsedArray.AddRange(FindDependencyInSqlTypes((NonterminalToken) sqlTypeToken));
                        }

                        break;
                    }
                }
            }

            return parsedArray;
        }

        private DependencyArray FindDependencyInComputeColumnForFunction(NonterminalToken token, bool addColumnName)
        {
            DependencyArray parsedArray = new DependencyArray();
            // Works like the 2398 case in FindDependencyInColumnDefinitionForTable. The name is
            // reported only when addColumnName is true, and it is added to the ignored columns
            // when the collector's flag is set.
            NonterminalToken ctToken = (NonterminalToken) ParsedTreeHelper.FindToken(token, 2398, false);
            if(ctToken != null)
            {
                if(addColumnName)
                {
                    parsedArray.Add(CreateDependency(ctToken.Text, DependencyType.columnDependency));
                }

                if(this.dataSourceCollector.ignoreColumns)
                {
                    this.dataSourceCollector.AddIgnoreColumn(this.dbInfo.CreateColumnDependency(ctToken.Text));
                }
            }

            // The computed expression is processed after the name, so a requested column name
            // comes before the expression's dependencies in the result.
            NonterminalToken exprToken = (NonterminalToken) ParsedTreeHelper.FindToken(token, 1650, false);
            if(exprToken != null)
            {
                parsedArray.AddRange(FindDependencyInExpression(exprToken, true));
            }

            return parsedArray;
        }
    }
}
