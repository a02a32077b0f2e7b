/*
 * Turns parsed T-SQL syntax trees for computed columns and for statements that create or alter
 * aggregates, sequences, application roles, assemblies, keys, certificates, contracts,
 * credentials, triggers, defaults, event notifications, external objects and fulltext catalogs,
 * indexes and stop lists into DependencyArray entries. Most methods find name tokens by grammar
 * symbol index through ParsedTreeHelper, build a ParsedObject for the declared object, attach
 * Dependency entries for the objects it refers to and return the array. When the expected name
 * tokens are absent the array comes back empty. The trigger methods share finder state (the
 * default schema set by SetDefaultSchema, the inProcedure counter and the dataSourceCollector
 * column prefix), so each of them raises and lowers that state in matched pairs around parsing the
 * trigger body.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal partial class DependenciesFinder
    {
        /// <summary>
        /// Scans only the direct children of the computed column body, not the whole subtree.
        /// Partition scheme, REFERENCES and check-constraint children each go to their own finder.
        /// Any other child adds nothing.
        /// </summary>
        private DependencyArray FindDependencyInComputedColumnBodyForTable(NonterminalToken root)
        {
            DependencyArray dependecies = new DependencyArray();
            for (int j = 0; j < root.Tokens.Length; j++)
            {
                Token tokenDefinitionPartition = root.Tokens[j];
                switch (tokenDefinitionPartition.Symbol.Index)
                {
                    case GrammarConstants.s_OnPartitionScheme:
                        Token partitionSchemeToken = ParsedTreeHelper.FindToken(
                            (NonterminalToken)tokenDefinitionPartition,
                            GrammarConstants.s_PartitionSchemeNamesField,
                            false);
                        // When the partition scheme child has no names field, continue moves on to
                        // the next child of the for loop. That has the same effect as break here.
                        if (partitionSchemeToken == null)
                            continue;
                        dependecies.AddRange(FindDependencyInOnPartitionScheme(
                            (NonterminalToken)partitionSchemeToken));
                        break;
                    case GrammarConstants.s_ReferencesDef:
                        dependecies.AddRange(FindDependencyInReferences(
                            (NonterminalToken)tokenDefinitionPartition));
                        break;
                    case GrammarConstants.s_connectConstraint:
                        dependecies.AddRange(FindDependencyInConstraintCheck(
                            (NonterminalToken)tokenDefinitionPartition));
                        break;
                }
            }

            return dependecies;
        }

        /// <summary>
        /// Collects every computed column definition node and every computed column body node under
        /// root. Definitions go to the function-oriented finder, which receives addColumnName.
        /// Bodies go to FindDependencyInComputedColumnBodyForTable, so partition, reference and
        /// check dependencies end up in the same array.
        /// </summary>
        private DependencyArray FindDependencyInComputedColumnForTable(NonterminalToken root, bool addColumnName)
        {
            DependencyArray dependencies = new DependencyArray();
            List<int> tokensIndex = new List<int>();
            tokensIndex.Add(GrammarConstants.s_computedColumnDef);
            tokensIndex.Add(GrammarConstants.s_computedColumnBodyDef);
            foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(root, tokensIndex, new List<int>(), null))
            {
                switch (token.Symbol.Index)
                {
                    case GrammarConstants.s_computedColumnBodyDef:
                        dependencies.AddRange(FindDependencyInComputedColumnBodyForTable(token));
                        break;
                    case GrammarConstants.s_computedColumnDef:
                        dependencies.AddRange(FindDependencyInComputeColumnForFunction(token, addColumnName));
                        break;

                }
            }

            return dependencies;
        }

        /// <summary>
        /// Only the first search condition under the constraint is analysed. A constraint without
        /// one yields an empty array.
        /// </summary>
        private DependencyArray FindDependencyInConstraintCheck(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            NonterminalToken token = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                GrammarConstants.s_searchCondition, false);
            if (token != null)
                dependencies.AddRange(FindDependencyInSearchCondition(token));
            return dependencies;
        }

        /// <summary>
        /// A CONVERT-style call can depend on a user type named in its target SQL type and on
        /// objects used in its argument expressions. Both sources are merged into one array.
        /// </summary>
        private DependencyArray FindDependencyInConvertFunction(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            Token typeToken = ParsedTreeHelper.FindToken(root, GrammarConstants.s_SqlTypes, false);
            if (typeToken != null)
                dependencies.AddRange(FindDependencyInSqlTypes((NonterminalToken)typeToken));

            // Every Expression node under the call is analysed, and true is passed as the second
            // argument of FindDependencyInExpression.
            foreach (NonterminalToken expressionToken in ParsedTreeHelper.FindTokens(root, GrammarConstants.s_Expression, new List<int>(), null))
                dependencies.AddRange(FindDependencyInExpression(expressionToken, true)); 

            return dependencies;
        }

        /// <summary>
        /// The first BigName is the aggregate's own name. Without it the method returns an empty
        /// array. Dependencies from parameter and return types, and from the implementing assembly,
        /// are attached to the aggregate object rather than returned at the top level.
        /// </summary>
        private DependencyArray FindDependencyInCreateAggregate(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();

            Token nameToken = ParsedTreeHelper.FindToken(root, GrammarConstants.s_BigName, false);
            ParsedObject aggregate;
            if (nameToken != null)
                aggregate = CreateParsedObjectWithTehComment(nameToken, ItemClass.Aggregate, ParsedObjectUseType.create);
            else
                return dependencies;
            List<int> tokensIndex = new List<int>();
            tokensIndex.Add(GrammarConstants.s_inAggregate_parameter_list);
            tokensIndex.Add(GrammarConstants.s_aggregate_parameter_list);
            // SqlTypes nodes are searched with the two aggregate parameter-list indexes as the
            // second argument, and each type found adds its type dependencies to the aggregate.
            List<Token> sqlTypes = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_SqlTypes, tokensIndex, null);
            foreach (NonterminalToken token in sqlTypes)
                aggregate.Dependencies.AddRange(FindDependencyInSqlTypes(token));

            // The list is reused for BigName tokens. Exactly two means the aggregate name plus one
            // external name, and that second name becomes an assembly-object dependency. Any other
            // count adds no assembly dependency.
            sqlTypes = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_BigName, new List<int>(), null);
            if (sqlTypes.Count == 2)
            {
                Token tokendRootName = sqlTypes[1];
                if (tokendRootName != null)
                {
                    Dependency dependency = CreateDependency(tokendRootName.Text, DependencyType.assemblyObject);
                    // A name that does not parse with a schema part is added unchanged. Otherwise
                    // ConvertToColumn is applied and a new dependency is built from its internal
                    // string, so the stored dependency comes from the converted form.
                    if (!dependency.IsParsedSchemaName)
                        aggregate.Dependencies.Add(dependency);
                    else
                    {
                        dependency.ConvertToColumn();
                        aggregate.Dependencies.Add(CreateDependency(dependency.ToInternalString(), DependencyType.assemblyObject));
                    }
                }
            }
            dependencies.Add(aggregate);
            return dependencies;
        }

        /// <summary>
        /// The sequence is named by the first BigName among the statement's direct children, found
        /// non-recursively. The use type comes from comparing the statement's symbol index with the
        /// CREATE SEQUENCE and ALTER SEQUENCE indexes. Only an explicit data type clause can add a
        /// dependency, through its SqlTypes child.
        /// </summary>
        private DependencyArray FindDependencyInCreateAlterSequence(NonterminalToken createStatement)
        {
            DependencyArray array = new DependencyArray();
            ParsedObject obj = null;
            Token tok = createStatement.FindTokenNonRecursive(GrammarConstants.s_BigName);
            if (tok != null)
            {
                obj = CreateParsedObjectWithTehComment(tok, ItemClass.Sequence,
                    GetParsedObjectUseType(createStatement.Symbol.Index, GrammarConstants.s_createSequenceStatement,
                        GrammarConstants.s_alterSequenceStatement));
                foreach (Token t in createStatement.FindTokens(new int[] {GrammarConstants.s_sequenceDataTypeClause},
                    new int[] {GrammarConstants.s_sequenceSimpleDataTypeClause}, null))
                {
                    Token tType = ((NonterminalToken)t).FindTokenNonRecursive(GrammarConstants.s_SqlTypes);
                    if (tType != null)
                        obj.Dependencies.AddRange(FindDependencyInSqlTypes(tType.AsNonterminal));
                }
            }
            // obj stays null when no name token exists, and then the method returns an empty
            // array.
            if (obj != null)
                array.Add(obj);
            return array;
        }

        /// <summary>
        /// Every MediumName in the tree is collected. The first is the role name. Only when there
        /// are exactly two is the second treated as a schema the role depends on, so three or more
        /// names add no schema dependency.
        /// </summary>
        private DependencyArray FindDependencyInCreateApplicationRole(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();

            List<Token> tokens = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_MediumName, null, null);

            if (tokens.Count >= 1)
            {
                ParsedObject appRole = CreateParsedObjectWithTehComment(tokens[0], ItemClass.ApplicationRole, ParsedObjectUseType.create);
                if (tokens.Count == 2)
                    appRole.Dependencies.Add(CreateDependency(tokens[1].Text, DependencyType.schemaObject));

                dependencies.Add(appRole);
            }

            return dependencies;
        }

        /// <summary>
        /// The first BigName names the assembly. A second one, if present, becomes a
        /// security-object dependency. The use type comes from comparing root's symbol index with
        /// the create and update assembly option indexes.
        /// </summary>
        private DependencyArray FindDependencyInCreateAssembly(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();

            List<Token> tokens = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_BigName);

            if (tokens.Count >= 1)
            {
                ParsedObject assembly = CreateParsedObjectWithTehComment(tokens[0],
                    ItemClass.Assembly, GetParsedObjectUseType(root.Symbol.Index, GrammarConstants.s_createAssemblyOption,
                    GrammarConstants.s_updateAssemblyOption));

                if (tokens.Count >= 2)
                    assembly.Dependencies.Add(CreateDependency(tokens[1].Text, DependencyType.securityObject));

                dependencies.Add(assembly);
            }

            return dependencies;
        }

        /// <summary>
        /// The first MediumName is the key name and the second, if any, becomes a dependency
        /// restricted to ItemClass.User. An authentication clause adds an assembly dependency only
        /// when its second child's symbol name is exactly ASSEMBLY.
        /// </summary>
        private DependencyArray FindDependencyInCreateAsymmetricKey(NonterminalToken root)
        {
            DependencyArray arr = new DependencyArray();
            List<Token> tokens = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_MediumName, new List<int>(), null);
            if (tokens.Count >= 1)
            {
                ParsedObject obj = CreateParsedObjectWithTehComment(tokens[0],
                    ItemClass.AsymmetricKey, GetParsedObjectUseType(root.Symbol.Index,
                    GrammarConstants.s_createAsymmetricKeyOption, GrammarConstants.s_alterAsymmetricKeyOption));
                if (tokens.Count >= 2)
                    obj.Dependencies.Add(CreateDependency(tokens[1].Text, DependencyType.securityObject, ItemClass.User));
                NonterminalToken authToken = ParsedTreeHelper.FindToken(root, GrammarConstants.s_AuthenticationClause, false) as NonterminalToken;
                // Tokens[1] is read only when the clause has more than one child, which keeps the
                // index in range.
                if (authToken != null && authToken.Tokens.Length > 1)
                {
                    ItemClass it = ItemClass.None;
                    if (authToken.Tokens[1].Symbol.Name == "ASSEMBLY")
                        it = ItemClass.Assembly;

                    // it stays None for any other authentication source, so no dependency is added
                    // in that case.
                    if (it != ItemClass.None)
                    {
                        Token tok = ParsedTreeHelper.FindToken(authToken, GrammarConstants.s_MediumName, false);
                        if (tok != null)
                            obj.Dependencies.Add(CreateDependency(tok.Text, DependencyType.assemblyObject, it));
                    }
                }

                arr.Add(obj);
            }
            return arr;
        }

        /// <summary>
        /// All dependencies come from the broker priority options finder. No ParsedObject is
        /// created for the priority itself.
        /// </summary>
        private DependencyArray FindDependencyInCreateBrokerPriority(NonterminalToken root)
        {
            DependencyArray arr = new DependencyArray();
            arr.AddRange(FindDependencyInBrokerPriorityOptions(root));
            return arr;
        }

        /// <summary>
        /// The certificate object is added to arr before its dependencies are filled in. The same
        /// object is then modified in place, so the order of these steps does not change the
        /// result.
        /// </summary>
        private DependencyArray FindDependencyInCreateCertificate(NonterminalToken root)
        {
            DependencyArray arr = new DependencyArray();
            List<Token> tokens = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_MediumName, new List<int>(), null);
            if (tokens.Count > 0)
            {
                ParsedObject obj = CreateParsedObjectWithTehComment(tokens[0],
                    ItemClass.Certificate, ParsedObjectUseType.create);
                arr.Add(obj);
                if (tokens.Count > 1)
                    obj.Dependencies.Add(CreateDependency(tokens[1].Text, DependencyType.securityObject));
                // The encryption clause adds a certificate-object dependency only when it has
                // exactly two children. The second child's text is used as the name.
                NonterminalToken authToken = (NonterminalToken)ParsedTreeHelper.FindToken(root, GrammarConstants.s_keyEncryptionByClause, false);
                if (authToken != null && authToken.Tokens.Length == 2)
                    obj.Dependencies.Add(CreateDependency(authToken.Tokens[1].Text, DependencyType.certificateObject, ItemClass.Assembly));
            }
            return arr;
        }

        /// <summary>
        /// The BigName found first names the contract. The token right after the AUTHORIZATION
        /// keyword is taken as the owner. Every BigName inside the message-type part becomes a
        /// message type dependency.
        /// </summary>
        private DependencyArray FindDependencyInCreateContract(NonterminalToken root)
        {
            DependencyArray arr = new DependencyArray();
            Token nameToken = ParsedTreeHelper.FindToken(root, GrammarConstants.s_BigName, false);
            if (nameToken != null)
            {
                ParsedObject obj = CreateParsedObjectWithTehComment(nameToken, ItemClass.Contract, ParsedObjectUseType.create);
                Token authTok = ParsedTreeHelper.FindToken(root, GrammarConstants.s_AUTHORIZATION, false);
                if (authTok != null)
                {
                    // nameToken is reused for the owner. Next can be null at the end of the
                    // statement, and that case is skipped.
                    nameToken = authTok.Next;
                    if (nameToken != null)
                        obj.Dependencies.Add(CreateDependency(nameToken.Text, DependencyType.securityObject));
                }
                Token inContractTok = ParsedTreeHelper.FindToken(root, GrammarConstants.s_inContract, false);
                if (inContractTok != null)
                    foreach (Token tok in ParsedTreeHelper.FindTokens((NonterminalToken)inContractTok, GrammarConstants.s_BigName, null, null))
                        obj.Dependencies.Add(CreateDependency(tok.Text, DependencyType.messageTypeObject));
                arr.Add(obj);
            }
            return arr;
        }

        /// <summary>
        /// Only the credential object itself is recorded. No dependencies are attached to it.
        /// </summary>
        private DependencyArray FindDependencyInCreateCredential(NonterminalToken root)
        {
            DependencyArray arr = new DependencyArray();
            List<Token> tokens = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_MediumName, new List<int>(), null);
            if (tokens.Count >= 1)
            {
                ParsedObject obj = CreateParsedObjectWithTehComment(tokens[0], ItemClass.Credential,
                    GetParsedObjectUseType(root.Symbol.Index, GrammarConstants.s_createCredentialOption,
                    GrammarConstants.s_alterCredentialOption));
                arr.Add(obj);
            }
            return arr;
        }

        /// <summary>
        /// No ParsedObject is produced here. The result holds just a dependency on the certificate
        /// named by the first MediumName, as a security object of class Certificate.
        /// </summary>
        private DependencyArray FindDependencyInCreateDatabaseEncryptionKeyStatement(NonterminalToken root)
        {
            DependencyArray arr = new DependencyArray();
            Token tokenName = ParsedTreeHelper.FindToken(root, GrammarConstants.s_MediumName, false);
            if (tokenName != null)
            {
                Dependency dep = CreateDependency(tokenName.Text,
                    DependencyType.securityObject, ItemClass.Certificate);
                arr.Add(dep);
            }
            return arr;
        }

        /// <summary>
        /// A DDL trigger must have exactly one BigName, its own name. Other counts return an empty
        /// array. The statement position is saved on the scripter object before the body is
        /// analysed.
        /// </summary>
        private DependencyArray FindDependencyInCreateDdlTrigger(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            List<Token> tokensNames = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_BigName);

            if (tokensNames.Count == 1)
            {
                int pos = GetCreatePosition(root);
                ParsedObject obj = CreateParsedObjectWithTehComment(tokensNames[0], ItemClass.DDLTrigger,
                    GetParsedObjectUseType(root.Symbol.Index, 1940, 1680));
                ServerParser.ScriptTools.SavePositionStatement(root, pos, obj.ScripterSqlObject);
                // The trigger's schema is set as the default schema, and inProcedure is raised for
                // the duration of the body scan. Both are undone right after, and the two undo
                // calls must stay paired with these to keep finder state balanced for later
                // statements.
                SetDefaultSchema(obj.InternalSchemaName);
                inProcedure++;

                NonterminalToken tok =
                    (NonterminalToken)ParsedTreeHelper.FindToken(root,
                                                                 GrammarConstants.s_dmlTriggerCommonBody,
                                                                 false);
                // Body dependencies are merged into obj through CopyDependencyWithOutUnknown, not
                // appended directly.
                if (tok != null)
                    dataSourceCollector.CopyDependencyWithOutUnknown(ref obj,
                        FindDependencyInProcedureImplementation(tok));

                inProcedure--;
                DropDefaultSchema();
                dependencies.Add(obj);

                // arr refers to obj.Dependencies and is passed by ref to DeleteSpecialOperators so
                // that the trigger's own list is the one cleaned up.
                DependencyArray arr = obj.Dependencies;
                DeleteSpecialOperators(ref arr);
            }

            return dependencies;
        }

        /// <summary>
        /// The third argument of FindToken is true here, unlike most calls in this file. The
        /// default object gets the statement position saved and carries no dependencies.
        /// </summary>
        private DependencyArray FindDependencyInCreateDefault(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            Token tokensNames = ParsedTreeHelper.FindToken(root, GrammarConstants.s_BigName, true);
            if (tokensNames != null)
            {
                int pos = GetCreatePosition(root);
                ParsedObject obj = CreateParsedObjectWithTehComment(tokensNames, ItemClass.Default, ParsedObjectUseType.create);
                ServerParser.ScriptTools.SavePositionStatement(root, pos, obj.ScripterSqlObject);
                dependencies.Add(obj);
            }

            return dependencies;
        }

        /// <summary>
        /// A DML trigger needs exactly two BigNames: the trigger name first and the table or view
        /// it is defined on second. The target's schema is pushed as the default first, then the
        /// trigger's own schema, which is why DropDefaultSchema is called twice at the end.
        /// </summary>
        private DependencyArray FindDependencyInCreateDmlTrigger(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            List<Token> tokensNames = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_BigName);

            if (tokensNames.Count == 2)
            {
                ObjectRef objRef = this.dbInfo.CreateObjectRefWithDefault(tokensNames[1].Text);
                SetDefaultSchema(objRef.InternalSchemaName);

                int pos = GetCreatePosition(root);

                ParsedObject obj = CreateParsedObjectWithTehComment(tokensNames[0], ItemClass.Trigger,
                    GetParsedObjectUseType(root.Symbol.Index, 1942, 1681));
                ServerParser.ScriptTools.SavePositionStatement(root, pos, obj.ScripterSqlObject);
                // The target is recorded as a trigger dependency that may be either a Table or a
                // View. It is also registered as the column-prefix data source, so column
                // references in the body can resolve against it until RemoveColPrefixDataSource
                // runs.
                Dependency dep = CreateDependency(tokensNames[1].Text, DependencyType.trigger, ItemClass.Table | ItemClass.View);
                obj.Dependencies.Add(dep);
                dataSourceCollector.AddColPrefixDataSource(dep);

                // With tableAsChildOfTrigger set, a parsed object for the target is created and
                // the trigger is added as its dependency. This reverses the direction of the link.
                // It takes the single type that FindParsedObject reports and falls back to Table
                // when zero or several types are found. dep then points to this object and is the
                // one passed to CopyDependencyWithArrange.
                if (this.tableAsChildOfTrigger)
                {
                    ItemClass[] types = FindParsedObject(tokensNames[1].Text, ItemClass.Table | ItemClass.View);
                    if (types.Length == 1)
                    {
                        dep = CreateParsedObject(tokensNames[1].Text, types[0], ParsedObjectUseType.none);
                    }
                    else
                    {
                        dep = CreateParsedObject(tokensNames[1].Text, ItemClass.Table, ParsedObjectUseType.none);
                    }
                    ((ParsedObject)dep).Dependencies.Add(obj);
                }

                SetDefaultSchema(obj.InternalSchemaName);
                inProcedure++;

                NonterminalToken tok =
                    (NonterminalToken)ParsedTreeHelper.FindToken(root,
                                                                 GrammarConstants.s_dmlTriggerCommonBody,
                                                                 false);
                if (tok != null)
                {

                    // The body's dependencies are arranged into the trigger's existing list
                    // together with dep, which is either the target dependency or the target
                    // parsed object from above.
                    DependencyArray newArr = FindDependencyInProcedureImplementation(tok);
                    DependencyArray oldArr = obj.Dependencies;

                    dataSourceCollector.CopyDependencyWithArrange(ref oldArr, newArr, ref dep);
                }
                // Matching teardown happens in the reverse order of setup: the counter first, then
                // the column prefix, then both pushed default schemas.
                inProcedure--;
                dataSourceCollector.RemoveColPrefixDataSource();
                DropDefaultSchema();
                DropDefaultSchema();
                dependencies.Add(obj);

                DependencyArray arr = obj.Dependencies;
                // dep is cleared before DeleteSpecialOperators, so only the trigger's dependency
                // list is passed for cleanup alongside a null reference.
                dep = null;
                DeleteSpecialOperators(ref dep, ref arr);
            }

            // FinishIgnoredColumnsArrange runs even when the name count check failed, and in that
            // case it receives an empty array.
            dataSourceCollector.FinishIgnoredColumnsArrange(dependencies);
            return dependencies;
        }

        /// <summary>
        /// The first BigName names the notification. A target queue is recorded only when the
        /// server clause's first child is QUEUE. The service name comes from the first string
        /// literal in the statement, through GetNameFromString.
        /// </summary>
        private DependencyArray FindDependencyInCreateEventNotification(NonterminalToken root)
        {
            DependencyArray arr = new DependencyArray();
            List<Token> tokens = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_BigName, new List<int>(), null);
            if (tokens.Count >= 1)
            {
                ParsedObject eve = CreateParsedObjectWithTehComment(tokens[0], ItemClass.EventNotification, ParsedObjectUseType.create);
                Token tok = ParsedTreeHelper.FindToken(root, GrammarConstants.s_InstanceEventOnServer, false);
                if (tok != null && tok is NonterminalToken)
                {
                    NonterminalToken tok1 = (NonterminalToken)tok;
                    if (tok1.Tokens.Length > 0 && tok1.Tokens[0].Symbol.Name.Equals("QUEUE"))
                    {
                        tok = ParsedTreeHelper.FindToken(tok1, GrammarConstants.s_BigName, false);
                        if (tok != null)
                            eve.Dependencies.Add(CreateDependency(tok.Text, DependencyType.queueObject, ItemClass.Queue));
                    }
                }

                tokens = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_StringType, new List<int>(), null);
                if (tokens.Count > 0)
                {
                    string serviceName = GetNameFromString(tokens[0].Text, true);
                    // An empty name from GetNameFromString means no service could be read, and
                    // then no service dependency is added.
                    if (serviceName != string.Empty)
                        eve.Dependencies.Add(CreateDependency(serviceName, DependencyType.serviceObject, ItemClass.Service));
                }
                arr.Add(eve);
            }

            return arr;
        }

        /// <summary>
        /// Only the data source itself is recorded. A create index is supplied, and -1 is passed as
        /// the alternative statement index.
        /// </summary>
        private DependencyArray FindDependencyInCreateExternalDataSource(NonterminalToken createStatement)
        {
            DependencyArray array = new DependencyArray();
            ParsedObject obj = null;

            Token tok = createStatement.FindTokenNonRecursive(GrammarConstants.s_MediumName);
            if (tok != null)
            {
                obj = CreateParsedObjectWithTehComment(tok, ItemClass.ExternalDataSource,
                    GetParsedObjectUseType(createStatement.Symbol.Index, GrammarConstants.s_createExternalDataSourceStatement,
                        -1));
            }
            if (obj != null)
                array.Add(obj);
            return array;
        }

        /// <summary>
        /// Same shape as the external data source finder, using the file format class and the
        /// CREATE EXTERNAL FILE FORMAT index.
        /// </summary>
        private DependencyArray FindDependencyInCreateExternalFileFormat(NonterminalToken createStatement)
        {
            DependencyArray array = new DependencyArray();
            ParsedObject obj = null;


            Token tok = createStatement.FindTokenNonRecursive(GrammarConstants.s_MediumName);
            if (tok != null)
            {
                obj = CreateParsedObjectWithTehComment(tok, ItemClass.ExternalFileFormat,
                    GetParsedObjectUseType(createStatement.Symbol.Index, GrammarConstants.s_createExternalFileFormatStatement,
                        -1));
            }
            if (obj != null)
                array.Add(obj);
            return array;
        }

        /// <summary>
        /// The external table is classed as a Table. For each distribution definition, the option
        /// kind decides how its BigName is treated: a data source option makes it an external data
        /// source dependency and a file format option makes it an external file format dependency.
        /// The text is read without garbage or comments.
        /// </summary>
        private DependencyArray FindDependencyInCreateExternalTable(NonterminalToken createStatement)
        {
            DependencyArray array = new DependencyArray();
            ParsedObject obj = null;

            Token tok = createStatement.FindTokenNonRecursive(GrammarConstants.s_BigName);
            if (tok != null)
            {
                obj = CreateParsedObjectWithTehComment(tok, ItemClass.Table,
                    GetParsedObjectUseType(createStatement.Symbol.Index, GrammarConstants.s_std_createExternalTableStatement,
                        -1));
                foreach (NonterminalToken tableN in createStatement.FindTokens(new int[] {GrammarConstants.s_DistributionDef},
                    new int[] {GrammarConstants.s_DistributionName}, null))
                {
                    if (tableN.FindTokenNonRecursive(GrammarConstants.s_ExternalDataSourceOption) != null)
                    {
                        DependencyArray arr = new DependencyArray();
                        Token bigName = tableN.FindTokenNonRecursive(GrammarConstants.s_BigName);
                        arr.Add(CreateDependency(bigName.AsNonterminal.TextNonGarbageNonComment,
                            DependencyType.externalDataSource));
                        obj.Dependencies.AddRange(arr);
                    }
                    if (tableN.FindTokenNonRecursive(GrammarConstants.s_FileFormatOption) != null)
                    {
                        DependencyArray arr = new DependencyArray();
                        Token bigName = tableN.FindTokenNonRecursive(GrammarConstants.s_BigName);
                        arr.Add(CreateDependency(bigName.AsNonterminal.TextNonGarbageNonComment,
                            DependencyType.externalFileFormat));
                        obj.Dependencies.AddRange(arr);
                    }
                }
            }
            if (obj != null)
                array.Add(obj);
            return array;
        }

        /// <summary>
        /// The catalog is named by the first BigName. An authorization option adds its BigName as a
        /// security-object dependency, with the same true flag on FindToken that the default finder
        /// uses.
        /// </summary>
        private DependencyArray FindDependencyInCreateFulltextCatalog(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();
            Token tok = ParsedTreeHelper.FindToken(root, GrammarConstants.s_BigName, false);
            if (tok != null)
            {
                ParsedObject dependency = CreateParsedObjectWithTehComment(tok, ItemClass.FulltextCatalog,
                    GetParsedObjectUseType(root.Symbol.Index,
                        GrammarConstants.s_createFulltextCatalogOption,
                        GrammarConstants.s_alterFulltextCatalogOption));

                tok = ParsedTreeHelper.FindToken(root, GrammarConstants.s_authorizationOption, false);
                if (tok != null)
                {
                    tok = ParsedTreeHelper.FindToken((NonterminalToken)tok, GrammarConstants.s_BigName, true);
                    if (tok != null)
                        dependency.Dependencies.Add(CreateDependency(tok.Text, DependencyType.securityObject));
                }

                dependencies.Add(dependency);
            }

            return dependencies;
        }

        /// <summary>
        /// The statement needs at least two BigNames. The first names the indexed table, whose
        /// class is looked up in dbInfo and defaults to Table when none is known. Catalog, stop
        /// list and search property list dependencies are attached to that table object rather than
        /// to a separate index object.
        /// </summary>
        private DependencyArray FindDependencyInCreateFulltextIndex(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();

            List<Token> tokensName = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_BigName, new List<int>(), null);

            if (tokensName.Count >= 2)
            {
                ItemClass[] types = this.dbInfo.DetermineType(tokensName[0].Text, ItemClass.Table | ItemClass.View);
                ParsedObject table;
                if (types.Length == 0)
                    table = CreateParsedObject(tokensName[0].Text, ItemClass.Table, ParsedObjectUseType.none);
                else
                    table = CreateParsedObject(tokensName[0].Text, types[0], ParsedObjectUseType.none);

                //Add dependence from catalog from ON clause
                NonterminalToken onClause = ParsedTreeHelper.FindToken(root, GrammarConstants.s_catalogClause, false) as NonterminalToken;
                if (onClause != null)
                {
                    Token tok = null;
                    // The loop keeps the last MediumName in the ON clause that does not directly
                    // follow FILEGROUP. For example, in ON cat, FILEGROUP fg the token fg is
                    // skipped and cat becomes the catalog dependency.
                    for (int j = 0; j < onClause.Tokens.Length; j++)
                    {
                        if (onClause.Tokens[j].Symbol.Index == GrammarConstants.s_MediumName)
                        {
                            if (j == 0 || onClause.Tokens[j - 1].Symbol.Index != GrammarConstants.s_FILEGROUP)
                                tok = onClause.Tokens[j];
                        }
                    }

                    if (tok != null)
                    {
                        Dependency dep = CreateDependency(tok.Text, DependencyType.fulltext,
                            ItemClass.FulltextCatalog);
                        table.Dependencies.Add(dep);
                    }
                }

                //Add dependence from stoplist and search property list options
                NonterminalToken withClause = ParsedTreeHelper.FindToken(root, GrammarConstants.s_fulltextCreateGenericWithClause) as NonterminalToken;
                if (withClause != null)
                {
                    // Each generic set option under the WITH clause is examined, with the
                    // create-with-clause index passed as the second argument of FindTokens.
                    foreach (NonterminalToken tok in ParsedTreeHelper.FindTokens(withClause, 
                        GrammarConstants.s_fulltextCreateGenericSetOption,
			new List<int>(new int[] { GrammarConstants.s_fulltextCreateWithClause }), null))
                    {

                        // An option holding the symbol with index 1451 contributes its first
                        // MediumName as a stop list dependency. Failing that, an option with a
                        // PROPERTY child contributes its MediumName as a search property list
                        // dependency. Options matching neither add nothing.
                        if (ParsedTreeHelper.FindToken(tok, 1451, false) != null)
                        {
                            Token tableNameToken = ParsedTreeHelper.FindToken(tok, GrammarConstants.s_MediumName, false);

                            if (tableNameToken != null)
                            {
                                table.Dependencies.Add(CreateDependency(tableNameToken.Text, DependencyType.createStatement,
                                    ItemClass.FulltextStopList));
                            }
                        }
                        else if (tok.FindTokenNonRecursive(GrammarConstants.s_PROPERTY) != null)
                        {
                            Token searchPropList = tok.FindTokenNonRecursive(GrammarConstants.s_MediumName);
                            if (searchPropList != null)
                                table.Dependencies.Add(CreateDependency(searchPropList.Text, DependencyType.createStatement,
                                    ItemClass.SearchPropertyList));
                        }
                    }
                }

                dependencies.Add(table);
            }

            return dependencies;
        }

        /// <summary>
        /// The first MediumName is the stop list's name and the use type comes from the create and
        /// alter stop list indexes. A second name, if present, is recorded as an owner that may be
        /// a Role or a User.
        /// </summary>
        private DependencyArray FindDependencyInCreateFulltextStopList(NonterminalToken root)
        {
            DependencyArray dependencies = new DependencyArray();

            List<Token> tokensName = ParsedTreeHelper.FindTokens(root, GrammarConstants.s_MediumName, new List<int>(), null);

            if (tokensName.Count > 0)
            {
                ParsedObject list = CreateParsedObjectWithTehComment(tokensName[0],
                    ItemClass.FulltextStopList, GetParsedObjectUseType(root.Symbol.Index,
                    GrammarConstants.s_createFulltextStoplistOption,
                    GrammarConstants.s_alterFulltextStoplistOption));
                if (tokensName.Count > 1)
                {
                    list.Dependencies.Add(CreateDependency(tokensName[1].Text, DependencyType.createStatement,
                        ItemClass.Role | ItemClass.User));
                }
                dependencies.Add(list);
            }

            return dependencies;
        }
    }
}
