/*
 * Extracts object dependencies from parsed SQL statement trees as one part of DependenciesFinder,
 * covering logins, credentials, partition functions and schemes, symmetric and asymmetric keys,
 * certificates, Service Broker items, indexes, statistics, rules, defaults, synonyms, PRINT and
 * EXECUTE. Each method takes the statement's root NonterminalToken and finds child nodes with
 * ParsedTreeHelper or the token's own FindToken methods. It returns a DependencyArray holding
 * either one ParsedObject for the object the statement defines, with its dependencies and columns
 * attached, or plain Dependency entries for statements that only use objects. The methods do not
 * call each other except through the shared helpers; they also use the class fields
 * dataSourceCollector and dbInfo. All but the PRINT method build a fresh array, which stays empty
 * when the expected name token is missing.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Helpers
{
    /// <summary>
    /// Find all object dependency(s) in parsed object tree with a specific DataSource
    /// </summary>
    internal partial class DependenciesFinder
    {
        #region ALTER LOGIN

        /// <summary>
        /// Find all dependencies in alter login statement
        /// </summary>
        /// <param name="root">Alter Login parsed tree</param>
        /// <returns>DependencyArray with all dependencies in alter login statement</returns>
        private DependencyArray FindDependencyInAlterLogin(NonterminalToken root)
        {
            // Only credential references of ALTER LOGIN are collected; the login name itself never
            // produces an entry. Results are built in tempDepen and copied into depen at the end.
            DependencyArray depen = new DependencyArray();

            // The whole search runs only when an ID token exists somewhere under root; without one
            // the method returns the empty array and does not look at any options.
            if (ParsedTreeHelper.FindToken(root, (int)Tokens.ID, false) != null)
            {
                DependencyArray tempDepen = new DependencyArray();
                //check if exist with out credential
                List<int> list1 = new List<int> { (int)Tokens.login_option };
                // Each login_option node is checked, and only those whose first child is the
                // credential rule contribute. The Length check skips option nodes with no children
                // before Tokens[0] is read.
                foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(
                             root, list1, null, list1))
                {
                    if (token.Tokens.Length > 0 && token.Tokens[0].Symbol.Index == (int)Tokens.credential)
                    {
                        string value = GetStringOrObjectNameForLogin(token);

                        // A null name means the option did not yield exactly one name token, so
                        // nothing is added for it; otherwise the credential is recorded with the
                        // createStatement type.
                        if (value != null)
                        {
                            Dependency dep = CreateDependency(value, DependencyType.createStatement,
                                ItemClass.Credential);

                            tempDepen.Add(dep);
                        }
                    }
                }

                {
                    // The old_password node is searched separately. Its first nested ID, when
                    // present, is also recorded as a Credential dependency of createStatement
                    // type. The cast assumes the match is a nonterminal.
                    Token loginToken = ParsedTreeHelper.FindToken(root, (int)Tokens.old_password, false);
                    if (loginToken != null)
                    {
                        Token tkObject = ParsedTreeHelper.FindToken((NonterminalToken)loginToken,
                            (int)Tokens.ID, false);

                        if (tkObject != null)
                        {
                            tempDepen.Add(CreateDependency(
                                    tkObject.Text, DependencyType.createStatement, ItemClass.Credential));
                        }
                    }
                }

                // Both sources, credential options and old_password, end up in the single returned
                // array in that order.
                depen.AddRange(tempDepen);
            }

            return depen;
        }

        /// <summary>
        /// Get objects name from login statement
        /// </summary>
        /// <param name="root">Login option parsed tree</param>
        /// <returns>Credential name</returns>
        private static string GetStringOrObjectNameForLogin(NonterminalToken root)
        {
            // Collects STRING and IDs tokens under the option node. A name is accepted only when
            // exactly one such token exists, so zero, two or more matches all return null.
            List<int> list1 = new List<int> { (int)Tokens.STRING, (int)Tokens.IDs };
            List<Token> listResult = ParsedTreeHelper.FindTokens(
                root, list1, null, list1);
            if (listResult.Count == 1)
            {
                switch (listResult[0].Symbol.Index)
                {
                    case (int)Tokens.STRING:
                        // A string literal is run through
                        // StringHelper.ExtractQuoteStringAndEscapeIfNeed before use, while an IDs
                        // token's text is returned exactly as written.
                        return StringHelper.ExtractQuoteStringAndEscapeIfNeed(listResult[0].Text);

                    case (int)Tokens.IDs:
                        return listResult[0].Text;
                }
            }

            return null;
        }

        #endregion

        #region create asymmetric key/create symmetric key/open symmetric key/backup certificate/restore certificate

        #region create partition function/ alter  partition function

        /// <summary>
        /// Find all dependencies in Create Partition function statement/alter partition function statement
        /// </summary>
        /// <param name="root">create partition Function parsed tree</param>
        /// <returns>DependencyArray with all dependencies in Create Partition function statement</returns>
        private DependencyArray FindDependencyInCreatePartitionFunction(NonterminalToken root)
        {
            // The result holds at most one ParsedObject, the partition function named by the first
            // ID token. Type and boundary-value dependencies are attached to that object rather
            // than returned at top level.
            DependencyArray depen = new DependencyArray();

            Token tokenObject = ParsedTreeHelper.FindToken(root, (int)Tokens.ID, false);
            //create partition function get name
            if (tokenObject != null)
            {
                // GetParsedObjectUseType receives the root's rule index together with the create
                // and alter rule ids, so the same method serves both CREATE and ALTER PARTITION
                // FUNCTION.
                ParsedObject par = CreateParsedObjectWithTehComment(tokenObject, ItemClass.PartitionFunction,
                    GetParsedObjectUseType(root.Symbol.Index, (int)Tokens.create_partition_function,
                        (int)Tokens.alter_partition_function));
               
                //create partition function add dependencies from sql_type
                tokenObject = ParsedTreeHelper.FindToken(root, (int)Tokens.sql_type, false);
                // The sql_type node is the function's input parameter type, as in CREATE PARTITION
                // FUNCTION pf (int); whatever FindDependencyInSqlTypes reports for it is added to
                // the object.
                if (tokenObject != null)
                {
                    par.Dependencies.AddRange(FindDependencyInSqlTypes((NonterminalToken)tokenObject));
                }

                // tmpDep gathers the dependencies of every expression_term, such as the values in
                // FOR VALUES (1, 100), before they are added to the object in one step.
                DependencyArray tmpDep = new DependencyArray();

                //create partition function add dependencies from expression(1.column in sql server)

                List<int> list1 = new List<int> { (int)Tokens.expression_term };
                foreach (Token nodeExpression in ParsedTreeHelper.FindTokens(
                             root, list1, null, list1))
                {
                    // Each expression's results are merged into tmpDep through
                    // dataSourceCollector.CopyDependencyWithOutUnknown instead of a plain
                    // AddRange. The true flag is passed on to FindDependencyInExpression.
                    dataSourceCollector.CopyDependencyWithOutUnknown(ref tmpDep,
                        FindDependencyInExpression((NonterminalToken)nodeExpression, true));
                }

                par.Dependencies.AddRange(tmpDep);

                // The partition function object is the only top-level entry; it is returned even
                // when no type or expression dependencies were found.
                depen.Add(par);
            }

            return depen;
        }

        #endregion

        #region partition scheme

        /// <summary>
        /// Find all dependencies in Create Partition scheme statement
        /// </summary>
        /// <param name="root">create partition scheme parsed tree</param>
        /// <returns>DependencyArray with all dependencies in Create Partition scheme statement</returns>
        private DependencyArray FindDependencyInCreatePartitionScheme(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();
            // All ID tokens under root are collected in order. For CREATE PARTITION SCHEME ps AS
            // PARTITION pf TO (fg1, fg2) the first is ps and the second is pf.
            List<Token> tokensObject = ParsedTreeHelper.FindTokens(root, (int)Tokens.ID, new List<int>(), null);
            if (tokensObject.Count >= 1)
            {
                int index;
                ParsedObject par = CreateParsedObjectWithTehComment(tokensObject[0], ItemClass.PartitionScheme,
                    GetParsedObjectUseType(root.Symbol.Index, (int)Tokens.create_partition_scheme,
                        (int)Tokens.alter_partition_scheme));
                index = root.Symbol.Index;
                // Only the CREATE form links the second ID to a partition function. In ALTER
                // PARTITION SCHEME ps NEXT USED fg the second ID names a filegroup, so nothing is
                // recorded for it.
                if (index == (int)Tokens.create_partition_scheme && tokensObject.Count >= 2)
                {
                    par.Dependencies.Add(
                        CreateDependency(tokensObject[1].Text, DependencyType.createStatement,
                            ItemClass.PartitionFunction));
                }

                // The scheme object is returned even for ALTER or when no second ID exists, then
                // with no dependencies.
                depen.Add(par);
            }

            return depen;
        }

        #endregion

        #region asymmetric key

        /// <summary>
        /// Find all dependencies in Create asymmetric key statement
        /// </summary>
        /// <param name="root">create asymmetric key parsed tree</param>
        /// <returns>DependencyArray with all dependencies in create asymmetric key statement</returns>
        private DependencyArray FindDependencyInCreateAsymmetricKey(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();
            // IDs tokens are collected in order. The first is the key name; a second one, when
            // present, is recorded as a User dependency with the securityObject type.
            List<Token> tokensObject = ParsedTreeHelper.FindTokens(root, (int)Tokens.IDs, new List<int>(), null);

            if (tokensObject.Count >= 1)
            {
                //Get dependency for crate asymmetric key
                ParsedObject asymKey = CreateParsedObjectWithTehComment(tokensObject[0], ItemClass.AsymmetricKey,
                    GetParsedObjectUseType(root.Symbol.Index, (int)Tokens.CREATE_ASYMMETRIC,
                        (int)Tokens.ALTER_ASYMMETRIC));
                if (tokensObject.Count >= 2)
                {
                    asymKey.Dependencies.Add(CreateDependency(tokensObject[1].Text,
                        DependencyType.securityObject, ItemClass.User));
                }

                // Only the first encryption_option node is examined. The as-cast yields null when
                // the match is not a nonterminal, and that skips the whole block.
                NonterminalToken nosURL = ParsedTreeHelper.FindToken(
                    root, (int)Tokens.encryption_option, false) as NonterminalToken;

                //Add dependency from encryption option
                if (nosURL != null && nosURL.Tokens.Length > 1)
                {
                    ItemClass itemType = ItemClass.None;
                    // The source keyword is read from the option's second child, so an option with
                    // fewer than two children is ignored. Only ASSEMBLY maps to a class; any other
                    // source leaves itemType at None and adds nothing.
                    string temp = nosURL.Tokens[1].Symbol.Name;

                    if (temp == "ASSEMBLY")
                    {
                        itemType = ItemClass.Assembly;
                    }

                    if (itemType != ItemClass.None)
                    {
                        // The assembly name is the first IDs token inside the option and is
                        // recorded with the assemblyObject dependency type.
                        Token nodeObject = ParsedTreeHelper.FindToken(
                            nosURL, (int)Tokens.IDs, false);
                        if (nodeObject != null)
                        {
                            asymKey.Dependencies.Add(CreateDependency(nodeObject.Text,
                                DependencyType.assemblyObject, itemType));
                        }
                    }
                }

                depen.Add(asymKey);
            }

            return depen;
        }

        #endregion

        #region symmetric key

        /// <summary>
        /// Find all dependencies in create symmetric key statement
        /// </summary>
        /// <param name="root">create symmetric key parsed tree</param>
        /// <returns>DependencyArray with all dependencies in create symmetric key statement</returns>
        private DependencyArray FindDependencyInCreateSymmetricKey(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();
            // As with asymmetric keys, the first IDs token names the key and a second one becomes
            // a User dependency of securityObject type.
            List<Token> tokensObject = ParsedTreeHelper.FindTokens(root, (int)Tokens.IDs, new List<int>(), null);

            if (tokensObject.Count >= 1)
            {
                ParsedObject symKey = CreateParsedObjectWithTehComment(tokensObject[0], ItemClass.SymmetricKey,
                    GetParsedObjectUseType(root.Symbol.Index, (int)Tokens.create_symmetric,
                        (int)Tokens.alter_symmetric));

                //create symmetric key get dependency for user
                if (tokensObject.Count >= 2)
                {
                    symKey.Dependencies.Add(CreateDependency(tokensObject[1].Text,
                        DependencyType.securityObject, ItemClass.User));
                }

                //create symmetric key get dependency for encryption key
                List<Token> encryptionBy = ParsedTreeHelper.FindTokens(root,
                    (int)Tokens.encryption_by_option, null, null);
                // Every encryption_by_option node is visited, so a key encrypted by several items
                // gets one dependency each; ENCRYPTION BY CERTIFICATE c1, SYMMETRIC KEY k2 adds c1
                // as Certificate and k2 as SymmetricKey.
                foreach (NonterminalToken nosURL in encryptionBy)
                {
                    if (nosURL.Tokens.Length > 0)
                    {
                        ItemClass itemType = ItemClass.None;

                        // The switch compares the symbol name of the option's first child. Other
                        // first keywords, such as PASSWORD, match no case and leave itemType at
                        // None, so no dependency is added.
                        switch (nosURL.Tokens[0].Symbol.Name)
                        {
                            case "CERTIFICATE":
                                itemType = ItemClass.Certificate;
                                break;

                            case "SYMMETRIC":
                                itemType = ItemClass.SymmetricKey;
                                break;

                            case "ASYMMETRIC":
                                itemType = ItemClass.AsymmetricKey;
                                break;
                        }

                        if (itemType != ItemClass.None)
                        {
                            // The referenced certificate or key name is the first IDs token inside
                            // that option and is recorded with the createStatement type.
                            Token nodeObject = ParsedTreeHelper.FindToken(
                                nosURL, (int)Tokens.IDs, false);
                            if (nodeObject != null)
                            {
                                symKey.Dependencies.Add(CreateDependency(
                                    nodeObject.Text, DependencyType.createStatement, itemType));
                            }
                        }
                    }
                }

                depen.Add(symKey);
            }

            return depen;
        }

        #endregion

        #region open symmetric key

        /// <summary>
        /// Find all dependencies in open symmetric key statement
        /// </summary>
        /// <param name="root">open symmetric key parsed tree</param>
        /// <returns>DependencyArray with all dependencies in open symmetric key statement</returns>
        private DependencyArray FindDependencyInOpenSymmetricKey(NonterminalToken root)
        {
            // Plain Dependency entries are returned, not a ParsedObject, since OPEN SYMMETRIC KEY
            // defines nothing. The key itself is the first IDs token anywhere under root.
            DependencyArray depen = new DependencyArray();

            Token tokenObject = ParsedTreeHelper.FindToken(root, (int)Tokens.IDs, false);
            if (tokenObject != null)
            {
                depen.Add(CreateDependency(tokenObject.Text,
                    DependencyType.createStatement, ItemClass.SymmetricKey));
            }

            // The decryption_by_option node names the object that unlocks the key. Its first child
            // keyword selects the item class and its first IDs token gives the name.
            NonterminalToken decryptionBy = (NonterminalToken)ParsedTreeHelper.FindToken(root,
                (int)Tokens.decryption_by_option, false);
            if (decryptionBy != null)
            {
                tokenObject = ParsedTreeHelper.FindToken(decryptionBy, (int)Tokens.IDs, false);
                if (tokenObject != null)
                {
                    ItemClass itemType = ItemClass.None;

                    switch (decryptionBy.Tokens[0].Symbol.Name)
                    {
                        case "CERTIFICATE":
                            itemType = ItemClass.Certificate;
                            break;

                        case "ASYMMETRIC":
                            itemType = ItemClass.AsymmetricKey;
                            break;

                        case "SYMMETRIC":
                            itemType = ItemClass.SymmetricKey;
                            break;
                    }

                    if (itemType != ItemClass.None)
                    {
                        // The decryption object is recorded with the execute dependency type,
                        // unlike the createStatement type used for the key. A keyword outside the
                        // three cases adds nothing.
                        depen.Add(CreateDependency(tokenObject.Text, DependencyType.execute, itemType));
                    }
                }
            }

            return depen;
        }

        #endregion

        #region backup certificate

        /// <summary>
        /// Find all dependencies in Backup Certificate statement
        /// </summary>
        /// <param name="root">backup certificate statement parsed tree</param>
        /// <returns>DependencyArray with all dependencies in backup certificate statement</returns>
        private DependencyArray FindDependencyInBackupCertificate(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            // Only the first IDs token, the certificate name, is recorded, with the
            // certificateObject type. File names and other clauses produce no entries, and no
            // ParsedObject is created.
            Token tokenObject = ParsedTreeHelper.FindToken(root, (int)Tokens.IDs, false);
            if (tokenObject != null)
            {
                depen.Add(CreateDependency(tokenObject.Text,
                    DependencyType.certificateObject, ItemClass.Certificate));
            }

            return depen;
        }

        #endregion

        #region print

        /// <summary>
        /// Find all dependencies in print statement
        /// </summary>
        /// <param name="root">print statement parsed tree</param>
        /// <returns>DependencyArray with all dependencies in print statement</returns>
        private DependencyArray FindDependencyInPrintStatement(NonterminalToken root)
        {
            DependencyArray depen;
            // Only the first expression_term under the PRINT root is analysed. The direct cast
            // assumes that match is a nonterminal.
            NonterminalToken tokenObject = (NonterminalToken)ParsedTreeHelper.FindToken(
                root, (int)Tokens.expression_term, false);
            if (tokenObject != null)
            {
                // When an expression exists, the array comes straight from
                // FindDependencyInExpression, and this method adds nothing of its own.
                depen = FindDependencyInExpression(tokenObject, true);
            }
            else
            {
                // Without an expression an empty array is created, so the caller receives an array
                // in both branches.
                depen = new DependencyArray();
            }

            return depen;
        }

        #endregion

        #region Create BROKER PRIORITY

        /// <summary>
        /// Find all dependency in Create BROKER PRIORITY statement.
        /// </summary>
        /// <param name="root">Parsed create broker priority statement parsed tree</param>
        /// <returns>DependencyArray with all dependencies in Create BROKER PRIORITY</returns>
        private DependencyArray FindDependencyInCreateBrokerPriority(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            // All the work is done by FindDependencyInBrokerPriorityOptions. Its results are
            // copied into a new array rather than returned directly.
            depen.AddRange(FindDependencyInBrokerPriorityOptions(root));

            return depen;
        }

        /// <summary>
        /// Find all dependency in broker priority options
        /// </summary>
        /// <param name="optionsToken">broker priority options parsed tree</param>
        /// <returns>dependency array with all reference objects</returns>
        private DependencyArray FindDependencyInBrokerPriorityOptions(NonterminalToken optionsToken)
        {
            DependencyArray depen = new DependencyArray();

            // broket_priority_option nodes are collected, with broket_classifier_option passed as
            // the list argument. Each matched node's first child is the option keyword that the
            // switch below tests.
            List<Token> conversationObjects = ParsedTreeHelper.FindTokens(
                optionsToken,
                new List<int> { (int)Tokens.broket_priority_option },
                new List<int> { (int)Tokens.broket_classifier_option, },
                null);

            foreach (NonterminalToken token in conversationObjects)
            {
                Token objectToken;

                // Keywords other than the three cases, such as PRIORITY_LEVEL, match no case and
                // add nothing.
                switch (token.Tokens[0].Symbol.Name)
                {
                    case "CONTRACT_NAME":
                        // CONTRACT_NAME takes an identifier, found as the first IDs token of the
                        // option. It is recorded as a Contract with the contractObject type.
                        objectToken = ParsedTreeHelper.FindToken(token,
                            (int)Tokens.IDs, false);

                        if (objectToken != null)
                            depen.Add(CreateDependency(objectToken.Text,
                                DependencyType.contractObject, ItemClass.Contract));

                        break;

                    case "LOCAL_SERVICE_NAME":
                        // LOCAL_SERVICE_NAME is also an identifier. It is recorded as a Service,
                        // still with the contractObject type.
                        objectToken = ParsedTreeHelper.FindToken(token,
                            (int)Tokens.IDs, false);

                        if (objectToken != null)
                            depen.Add(
                                CreateDependency(objectToken.Text, DependencyType.contractObject,
                                    ItemClass.Service));

                        break;

                    case "REMOTE_SERVICE_NAME":
                        // REMOTE_SERVICE_NAME is written as a string literal, so the STRING token
                        // is searched and passed to GetNameFromString. An empty result means there
                        // is no usable name and the option is skipped.
                        objectToken = ParsedTreeHelper.FindToken(token,
                            (int)Tokens.STRING, false);

                        if (objectToken != null)
                        {
                            string name = GetNameFromString(objectToken.Text, true);

                            if (name != string.Empty)
                                depen.Add(
                                    CreateDependency(name, DependencyType.remServiceBindObject,
                                        ItemClass.Service));
                        }

                        break;
                }
            }

            return depen;
        }

        #endregion

        #region Alter resource Goverry

        /// <summary>
        /// Find all dependency in alter resource goverry statement.
        /// </summary>
        /// <param name="root">Parsed alter resource goverry statement parsed tree</param>
        /// <returns>DependencyArray with all dependencies in alter resource goverry</returns>
        private DependencyArray FindDependencyInAlterResourceGovernor(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            // The first ID token under root is recorded as a UserFunc with the execute dependency
            // type. No other part of the statement produces entries.
            Token tokenObject = ParsedTreeHelper.FindToken(root, (int)Tokens.ID, false);
            if (tokenObject != null)
            {
                depen.Add(CreateDependency(
                    tokenObject.Text, DependencyType.execute, ItemClass.UserFunc));
            }

            return depen;
        }

        #region create credential

        /// <summary>
        /// Find all dependencies in create credential statement
        /// </summary>
        /// <param name="root">create credential  tree</param>
        /// <returns>DependencyArray with all dependencies in create credential statement</returns>
        private DependencyArray FindDependencyInCreateCredential(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            // The first IDs token names the credential. The returned ParsedObject carries no
            // dependencies, and the IDENTITY and SECRET values are not read.
            List<Token> listResult = ParsedTreeHelper.FindTokens(root, 
                (int)Tokens.IDs, new List<int>(), null);
            if (listResult.Count >= 1)
            {
                // create credential NOS_CBook with IDENTITY = N'user',SECRET = N'user'
                ParsedObject objCredential = CreateParsedObjectWithTehComment(listResult[0], ItemClass.Credential,
                    GetParsedObjectUseType(root.Symbol.Index, (int) Tokens.create_credential,
                        (int) Tokens.alter_credential));

                depen.Add(objCredential);
            }

            return depen;
        }

        #endregion

        #endregion

        #region Event notification

        /// <summary>
        /// Find all dependencies in create event notification statement
        /// </summary>
        /// <param name="root">create event notification  tree</param>
        /// <returns>DependencyArray with all dependencies in create event notification statement</returns>
        private DependencyArray FindDependencyInCreateEventNotification(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();
            // create event notification elppc4
            List<Token> tokensObject = ParsedTreeHelper.FindTokens(root, (int)Tokens.ID, new List<int>(), null);
            // The first ID token is the notification name. The use type is fixed to create here
            // instead of being derived from the root's rule index.
            if (tokensObject.Count >= 1)
            {
                ParsedObject eventNotification = CreateParsedObjectWithTehComment(tokensObject[0],
                    ItemClass.EventNotification, ParsedObjectUseType.create);
                //create event notification on queue
                Token queueTk = ParsedTreeHelper.FindToken(root, (int)Tokens.event_for_queue, false);
                // The event_for_queue node yields a queue dependency only when its first child is
                // the QUEUE keyword. The is-check excludes both null and a terminal match before
                // the cast.
                if (queueTk != null && queueTk is NonterminalToken)
                {
                    NonterminalToken queueNtTk = (NonterminalToken)queueTk;
                    if (queueNtTk.Tokens.Length > 0 && queueNtTk.Tokens[0].Symbol.Name.Equals("QUEUE"))
                    {
                        // queueTk is reused to hold the queue's ID token inside that node; when
                        // none exists, no queue dependency is added.
                        queueTk = ParsedTreeHelper.FindToken(queueNtTk, (int)Tokens.ID, false);

                        if (queueTk != null)
                        {
                            eventNotification.Dependencies.Add(CreateDependency(queueTk.Text,
                                DependencyType.queueObject, ItemClass.Queue));
                        }
                    }
                }

                //create event notification on service
                tokensObject = ParsedTreeHelper.FindTokens(
                    root, (int)Tokens.STRING, new List<int>(), null);

                // The first STRING token anywhere under root is taken as the target service, as in
                // TO SERVICE 'svc', 'current database'. Later strings, such as the broker
                // instance, are ignored.
                if (tokensObject.Count > 0)
                {
                    // GetNameFromString turns the literal into a name. An empty result adds no
                    // Service dependency, but the notification object is still returned.
                    string name = GetNameFromString(tokensObject[0].Text, true);
                    if (name != string.Empty)
                    {
                        eventNotification.Dependencies.Add(
                            CreateDependency(name, DependencyType.serviceObject, ItemClass.Service));
                    }
                }

                depen.Add(eventNotification);
            }

            return depen;
        }

        #endregion

        #region message type

        /// <summary>
        /// Find all dependencies in create message type statement
        /// </summary>
        /// <param name="root">create message type tree</param>
        /// <returns>DependencyArray with all dependencies in create message type statement</returns>
        private DependencyArray FindDependencyInCreateMessageType(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();
            // The first IDs token names the message type. GetParsedObjectUseType tells CREATE from
            // ALTER MESSAGE TYPE using the root's rule index.
            List<Token> tokensObject = ParsedTreeHelper.FindTokens(root, (int)Tokens.IDs, new List<int>(), null);
            if (tokensObject.Count >= 1)
            {
                int index;
                
                ParsedObject objMessageType = CreateParsedObjectWithTehComment(tokensObject[0],
                    ItemClass.MessageTypeObject, GetParsedObjectUseType(root.Symbol.Index,
                        (int)Tokens.create_message_type,
                        (int)Tokens.alter_message_type));

                // tokensObject is reused for the validation_scheme nodes, so after this line it no
                // longer holds the name tokens.
                List<int> list1 = new List<int> { (int)Tokens.validation_scheme };
                tokensObject = ParsedTreeHelper.FindTokens(root, list1, null, list1);

                Token tokenName;
                foreach (NonterminalToken token in tokensObject)
                {
                    if (token.Tokens.Length > 0)
                    {
                        // Each node is classified by its first child's symbol index. The WITH
                        // branch takes the first IDs token and the AUTHORIZATION branch the first
                        // ID token; other first children add nothing.
                        switch (token.Tokens[0].Symbol.Index)
                        {
                            //[VALIDATION = { NONE | EMPTY | WELL_FORMED_XML | VALID_XML WITH SCHEMA COLLECTION schema_collection_name }] 
                            case ((int)Tokens.WITH):
                                tokenName = ParsedTreeHelper.FindToken(token, (int)Tokens.IDs, false);
                                if (tokenName != null)
                                {
                                    objMessageType.Dependencies.Add(
                                        CreateDependency(tokenName.Text, DependencyType.securityObject));
                                }
                                break;
                            //WELL_FORMED_XML for xml
                            //[AUTHORIZATION ] )
                            case ((int)Tokens.AUTHORIZATION):
                                tokenName = ParsedTreeHelper.FindToken(token, (int)Tokens.ID, false);
                                if (tokenName != null)
                                {
                                    objMessageType.Dependencies.Add(CreateDependency(tokenName.Text,
                                        DependencyType.xmlSchemaCollectionObject,
                                        ItemClass.XmlSchemaCollection));
                                }

                                break;

                        }
                    }
                }
                index = root.Symbol.Index;
                if (index == (int)Tokens.create_partition_scheme && tokensObject.Count >= 2)
                {
                    objMessageType.Dependencies.Add(
                        CreateDependency(tokensObject[1].Text, DependencyType.createStatement,
                            ItemClass.PartitionFunction));
                }

                // The message type object is returned whether or not any validation dependency was
                // found.
                depen.Add(objMessageType);
            }

            return depen;
        }

        #endregion

        #region create synonym

        /// <summary>
        /// find all dependencies in create synonym statement
        /// </summary>
        /// <param name="root">Create synonym parsed tree</param>
        /// <returns>DependencyArray with all dependencies in create synonym statement</returns>
        private DependencyArray FindDependencyInCreateSynonym(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            // Both the synonym name and its target must be present as ID tokens. With fewer than
            // two, the array stays empty.
            List<Token> tokensObject = ParsedTreeHelper.FindTokens(root, (int)Tokens.ID, new List<int>(), null);

            if (tokensObject.Count >= 2)
            {
                //get synonym name
                ParsedObject obj = CreateParsedObjectWithTehComment(tokensObject[0], ItemClass.Synonym,
                    ParsedObjectUseType.create);

                // The syntax does not say what the target is, so FindParsedObject is asked for
                // every class matching the name and the results are ORed. A name found as both
                // Table and View gives Table | View, and no match leaves None.
                ItemClass[] itemClasses = FindParsedObject(tokensObject[1].Text, ItemClass.None);
                ItemClass itemClass = ItemClass.None;

                foreach (ItemClass item in itemClasses)
                {
                    itemClass |= item;
                }

                // The dependency is created with the combined flags even when nothing matched and
                // the class is still None.
                Dependency dep = CreateDependency(
                    tokensObject[1].Text, DependencyType.createStatement, itemClass);

                obj.Dependencies.Add(dep);

                depen.Add(obj);
            }

            return depen;
        }

        #endregion

        #region create index

        /// <summary>
        /// find all dependency in create index statement
        /// </summary>
        /// <param name="root">Parsed tree</param>
        /// <returns>DependencyArray with all dependency</returns>
        private DependencyArray FindDependencyInCreateIndex(NonterminalToken root)
        {
            // The result holds a ParsedObject for the indexed table or view, not for the index.
            // Key columns go into its Columns list and a partition scheme into its Dependencies.
            DependencyArray result = new DependencyArray();

            // The object name is the token that follows the object_name node, through Next. If
            // either is missing, the method returns an empty array.
            Token tk = ParsedTreeHelper.FindToken(root, (int)Tokens.object_name, false);
            if (tk != null)
            {
                tk = tk.Next;
            }

            if (tk != null)
            {
                // The search is limited to Table and View. The first class found wins, and Table
                // is assumed when the name is not found.
                ItemClass[] itemClasses = FindParsedObject(tk.Text, ItemClass.Table | ItemClass.View);

                ItemClass itemTable = ItemClass.Table;

                if (itemClasses.Length > 0)
                {
                    itemTable = itemClasses[0];
                }

                // The object is created with ParsedObjectUseType.none, since the statement uses it
                // without defining it.
                ParsedObject currObj = CreateParsedObject(tk.Text, itemTable,
                    ParsedObjectUseType.none);
                result.Add(currObj);

                int index = root.Symbol.Index;
                // The root's rule index decides where the key columns come from.
                switch (index)
                {
                    case (int)Tokens.alter_table_index_option:
                        // For alter_table_index_option, every IDs token inside column_names
                        // becomes a column dependency. Without a column_names node, no columns are
                        // added in this branch.
                        tk = ParsedTreeHelper.FindToken(root, (int)Tokens.column_names, false);
                        if (tk != null)
                        {
                            //ALTER INDEX ALL ON H_ForAlerts REBUILD WITH (MAXDOP = 3, ONLINE = OFF)
                            foreach (Token sourceToken in tk.AsNonterminal
                                         .FindTokens(new int[] { (int)Tokens.IDs }))
                            {
                                currObj.Columns.Add(dbInfo.CreateColumnDependency(sourceToken.Text));
                            }
                        }

                        break;
                    case (int)Tokens.on_column:
                        //CREATE XML INDEX PXML_Party6
                        //ON Party(Notes)
                        tk = ParsedTreeHelper.FindToken(root, (int)Tokens.IDs, false);
                        // on_column takes a single column: the first IDs token under root.
                        currObj.Columns.Add(dbInfo.CreateColumnDependency(tk.Text));
                        break;
                    default:
                        // In any other case, columns come from parent_db_object, or from db_object
                        // when that is absent. Each name from FindAllObjectName is cast to
                        // ObjectRef and added as a column.
                        tk = ParsedTreeHelper.FindToken(root, (int)Tokens.parent_db_object, false);
                        if (tk == null)
                        {
                            tk = ParsedTreeHelper.FindToken(root, (int)Tokens.db_object, false);
                        }

                        if (tk != null)
                        {
                            foreach (Dependency dep in FindAllObjectName((NonterminalToken)tk))
                            {
                                currObj.Columns.Add(dbInfo.CreateColumnDependency((ObjectRef)dep));
                            }
                        }

                        break;
                }

                List<int> list1 = new List<int> { (int)Tokens.columns_option };
                // index_options nodes are then scanned, with columns_option passed as the list
                // argument. Each node can add filter columns, more object columns and a partition
                // scheme.
                foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(root, (int)Tokens.index_options, list1,
                             null))
                {
                    // A filter condition (search_conditions_normal) contributes every column that
                    // FindDependencyInSearchCondition reports for it.
                    tk = ParsedTreeHelper.FindToken(token, (int)Tokens.search_conditions_normal, false);
                    if (tk != null)
                    {
                        foreach (ObjectRef refName in FindDependencyInSearchCondition((NonterminalToken)tk))
                        {
                            currObj.Columns.Add(dbInfo.CreateColumnDependency(refName));
                        }
                    }

                    tk = ParsedTreeHelper.FindToken(token, (int)Tokens.db_object, false);
                    if (tk != null)
                    {
                        foreach (Dependency refName in FindAllObjectName((NonterminalToken)tk))
                        {
                            currObj.Columns.Add(dbInfo.CreateColumnDependency((ObjectRef)refName));
                        }
                    }

                    // A PartitionScheme dependency is added only when the option contains a
                    // db_object node. The first IDs token inside the option is then taken as the
                    // scheme name.
                    tk = ParsedTreeHelper.FindToken(token, (int)Tokens.ON_partition_or_filegroup_option, false);
                    if (tk != null && ParsedTreeHelper.FindToken((NonterminalToken)tk, (int)Tokens.db_object, false) != null)
                    {
                        Token tokenPartitionScheme = ParsedTreeHelper.FindToken((NonterminalToken)tk, (int)Tokens.IDs,
                            false);
                        if (tokenPartitionScheme != null)
                        {
                            currObj.Dependencies.Add(CreateDependency(tokenPartitionScheme.Text,
                                DependencyType.createStatement,
                                ItemClass.PartitionScheme));
                        }
                    }
                }
            }

            return result;
        }

        #endregion

        #region Create Rule

        /// <summary>
        /// find all dependencies in create rule statement
        /// </summary>
        /// <param name="root">Create rule parsed tree</param>
        /// <returns>DependencyArray with all dependencies in create rule statement</returns>
        private DependencyArray FindDependencyInCreateRule(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            // The rule name is the first ID token, found with true passed as the last argument,
            // unlike most lookups here, which pass false.
            Token tokenObject = ParsedTreeHelper.FindToken(root, (int)Tokens.ID, true);
            if (tokenObject != null)
            {
                ParsedObject rule = CreateParsedObjectWithTehComment(tokenObject, ItemClass.Rule,
                    ParsedObjectUseType.create);
                // The value from GetCreatePosition is stored on the rule's ScripterSqlObject
                // through ServerParser.ScriptTools.SavePositionStatement.
                int position = GetCreatePosition(root);
                ServerParser.ScriptTools.SavePositionStatement(root, position, rule.ScripterSqlObject);

                tokenObject = ParsedTreeHelper.FindToken(root, (int)Tokens.search_conditions_normal, false);
                if (tokenObject != null)
                {
                    // Items referenced in the rule's condition are merged straight into the rule
                    // object by CopyDependencyWithOutUnknown, not into a separate array.
                    dataSourceCollector.CopyDependencyWithOutUnknown(ref rule,
                        FindDependencyInSearchCondition(
                            (NonterminalToken)tokenObject));
                }

                depen.Add(rule);
            }

            return depen;
        }

        #endregion

        #region Create Default

        /// <summary>
        /// find all dependencies in create default statement
        /// </summary>
        /// <param name="root">Create Default Parsed tree</param>
        /// <returns>DependencyArray with all dependencies in create default statement</returns>
        private DependencyArray FindDependencyInCreateDefault(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            Token tokenObject = ParsedTreeHelper.FindToken(root, (int)Tokens.ID, true);
            if (tokenObject != null)
            {
                // This has the same shape as create rule but no condition to scan: only the name
                // and the saved statement position are produced. Here the position is computed
                // before the object is created.
                int position = GetCreatePosition(root);
                ParsedObject obj = CreateParsedObjectWithTehComment(tokenObject, ItemClass.Default,
                    ParsedObjectUseType.create);
                ServerParser.ScriptTools.SavePositionStatement(root, position, obj.ScripterSqlObject);

                depen.Add(obj);
            }

            return depen;
        }

        #endregion

        #region Create Statistics

        /// <summary>
        /// find all dependencies in create Statistics statement
        /// </summary>
        /// <param name="root">Create Statistics Parsed tree</param>
        /// <returns>DependencyArray with all dependencies in create Statistics statement</returns>
        private DependencyArray FindDependencyInCreateStatistics(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            // Exactly two ID tokens are required: the statistics name and the table. For example,
            // CREATE STATISTICS s1 ON Orders (...) gives s1 and Orders; any other count returns an
            // empty array.
            List<Token> tkNames = ParsedTreeHelper.FindTokens(root, (int)Tokens.ID);
            if (tkNames.Count == 2)
            {
                //create Statistics category_hwpsgz
                Dependency dep = CreateDependency(tkNames[1].Text,
                    DependencyType.select, ItemClass.Table | ItemClass.View);
                depen.Add(dep);
                //create Statistics category_iugkfv on Performance_Errors_h_Interval ( MachineID,  StartTime,  EndTime  ) 
                Token tk = ParsedTreeHelper.FindToken(root, (int)Tokens.column_names, false);
                if (tk != null)
                {
                    // Each IDs token inside the column list, searched with column_names passed as
                    // the list argument, becomes a column of that dependency.
                    List<int> list1 = new List<int> { (int)Tokens.column_names };
                    foreach (Token node in ParsedTreeHelper.FindTokens(
                                 (NonterminalToken)tk, (int)Tokens.IDs, list1, null))
                    {
                        dep.Columns.Add(dbInfo.CreateColumnDependency(node.Text));
                    }
                }

                //create Statistics XIU_DOCUMENT5_TEST2#01l2x17 on Document ( TestField ) where TestField is not null
                tk = ParsedTreeHelper.FindToken(root, (int)Tokens.search_conditions_normal, false);
                // Columns referenced in a filter WHERE clause are added to the same dependency, so
                // filter and key columns share one list.
                if (tk != null)
                {
                    foreach (ObjectRef refName in FindDependencyInSearchCondition((NonterminalToken)tk))
                    {
                        dep.Columns.Add(dbInfo.CreateColumnDependency(refName));
                    }
                }
            }

            return depen;
        }

        #endregion

        #region Update Statistics

        /// <summary>
        /// find all dependencies in update Statistics statement
        /// </summary>
        /// <param name="root">Update Statistics Parsed tree</param>
        /// <returns>DependencyArray with all dependencies in update Statistics statement</returns>
        private DependencyArray FindDependencyInUpdateStatistics(NonterminalToken root)
        {
            DependencyArray depen = new DependencyArray();

            // The first ID token names the table or view. No count check is made here, unlike
            // create statistics.
            Token tkName = ParsedTreeHelper.FindToken(root, (int)Tokens.ID, false);
            if (tkName != null)
            {
                Dependency dep = CreateDependency(
                    tkName.Text, DependencyType.select, ItemClass.Table | ItemClass.View);
                depen.Add(dep);

                // An optional column list adds its IDs tokens as columns of that dependency;
                // without one the dependency carries no columns.
                Token tk = ParsedTreeHelper.FindToken(root, (int)Tokens.column_names, false);
                if (tk != null)
                {
                    List<int> list1 = new List<int> { (int)Tokens.column_names };
                    foreach (Token node in ParsedTreeHelper.FindTokens(
                                 (NonterminalToken)tk, (int)Tokens.IDs, list1, null))
                    {
                        dep.Columns.Add(dbInfo.CreateColumnDependency(node.Text));
                    }
                }
            }

            return depen;
        }

        #endregion

        #region EXECUTE

        /// <summary>
        /// Find all dependency in execute statement.
        /// </summary>
        /// <param name="root">Parsed execute statement parsed tree</param>
        /// <returns>DependencyArray with all dependencies in execute statement</returns>
        private DependencyArray FindDependencyInExecuteStatement(NonterminalToken root)
        {
            // Two independent passes add to one array. The first handles dynamic SQL through
            // FindDependencyInSpecificFunction; the second handles the AS USER and AS LOGIN
            // clauses.
            DependencyArray depen = new DependencyArray();

            #region EXECUTE (@sqlstring)

            // The first ID token found, with expression_creation_term and string_var passed as the
            // list argument, is whitespace-trimmed into sql. When none exists, the first pass is
            // skipped.
            List<Token> tokens = ParsedTreeHelper.FindTokens(
                root, (int)Tokens.ID, new List<int> { (int)Tokens.expression_creation_term, (int)Tokens.string_var }, null);
            if (tokens.Count > 0)
            {
                string sql = StringHelper.TrimWhiteSpace(tokens[0].Text);
                // tokens is reused for the function_call nodes, which are passed with sql to
                // FindDependencyInSpecificFunction.
                tokens = ParsedTreeHelper.FindTokens(
                    root, (int)Tokens.function_call,
                    new List<int> { (int)Tokens.expression_creation_term, (int)Tokens.object_creation_assignment }, null);
                depen.AddRange(FindDependencyInSpecificFunction(sql, tokens));
            }

            #endregion

            #region EXECUTE ('INSERT INTO objTab VALUES (@cost)') AS USER ='aa'

            // root.FindToken looks for an execute_name node, with expression_creation_term passed
            // as the second list. The as-cast gives null for a missing or terminal match, which
            // skips this pass.
            NonterminalToken asExecuteName = root.FindToken(
                new int[] { (int)Tokens.execute_name },
                new[] { (int)Tokens.expression_creation_term }, null) as NonterminalToken;

            if (asExecuteName != null)
            {
                // Each user_as node, searched with with_statement_execute as the second list, is
                // handled on its own, so several clauses add several entries.
                foreach (NonterminalToken as2 in asExecuteName.FindTokens(
                             new[] { (int)Tokens.user_as }, new[] { (int)Tokens.with_statement_execute }, null))
                {
                    // When the node has a direct ID child, a non-recursive search for a USER or
                    // LOGIN keyword beside it picks the ItemClass. Both cases use the execute
                    // type; no keyword means no entry.
                    NonterminalToken taName = as2.FindTokenNonRecursive(new[] { (int)Tokens.ID }) as NonterminalToken;
                    if (taName != null)
                    {
                        Token tokenTypeToken =
                            as2.FindTokenNonRecursive(new[] { (int)Tokens.USER, (int)Tokens.LOGIN });
                        if (tokenTypeToken != null)
                        {
                            switch (tokenTypeToken.Symbol.Index)
                            {
                                case (int)Tokens.USER:
                                    depen.Add(CreateDependency(taName.Text,
                                        DependencyType.execute,
                                        ItemClass.Table | ItemClass.View | ItemClass.UserFunc));
                                    break;
                                case (int)Tokens.LOGIN:
                                    depen.Add(CreateDependency(taName.Text,
                                        DependencyType.execute, ItemClass.UserType));
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Without a direct ID child, the sql_type child of each user_param_option
                        // node is passed to FindDependencyInSqlTypes, and its results are added.
                        foreach (NonterminalToken tCallConv in as2.FindTokens(
                                     new[] { (int)Tokens.user_param_option }, new[] { (int)Tokens.with_param_option }, null))
                        {
                            NonterminalToken tType =
                                tCallConv.FindTokenNonRecursive(new[] { (int)Tokens.sql_type }) as NonterminalToken;
                            depen.AddRange(FindDependencyInSqlTypes(tType));
                        }
                    }
                }
            }

            #endregion

            return depen;
        }

        #endregion
    }

    #endregion
}
