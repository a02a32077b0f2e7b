using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Dependency.Internal;

namespace SelsaRen.Common.Dependency.Helpers
{
    partial class DependenciesFinder
    {
        /*****************************************************************************************
         * start of add support for the NEXT VALUE FOR function                                *
         *****************************************************************************************/
        DependencyArray FindDependencyInNextValueForFunction(NonterminalToken root)
        {
            // NEXT VALUE FOR: the sequence named directly under this node is recorded, plus
            // anything referenced in its OVER clause.
            DependencyArray result = new DependencyArray();

            Token nextValueForToken = root.FindTokenNonRecursive(2398);
            if (nextValueForToken != null)
            {
                // Comments and garbage are stripped from the name so the same sequence written
                // with inline comments still matches by text.
                result.Add(CreateDependency(ParsedTreeHelper.GetTextWithoutCommentAndGarbage(nextValueForToken), 
                    DependencyType.createStatement, ItemClass.Sequence));
            }

            NonterminalToken overClause = root.FindTokenNonRecursive(2436) as NonterminalToken;
            if (overClause != null)
            {
                result.AddRange(FindDependencyInOver(overClause));
            }

            return result;
        }
        /*****************************************************************************************
         * end of add support for the NEXT VALUE FOR function                                  *
         *****************************************************************************************/


        /*****************************************************************************************
        * start of add support for the Partition scheme                                      *
        *****************************************************************************************/
        DependencyArray FindDependencyInOnPartitionScheme(NonterminalToken root)
        {
            DependencyArray result = new DependencyArray();

            // Exactly two name tokens are expected: the first is taken as the partition scheme;
            // any other count adds nothing.
            List<Token> tokenList = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            if (tokenList.Count == 2)
            {
                result.Add(CreateDependency(tokenList[0].Text, DependencyType.createStatement,
                    ItemClass.PartitionScheme));
            }

            return result;
        }
        /*****************************************************************************************
        * end of add support for the Partition scheme                                      *
        *****************************************************************************************/

        /*****************************************************************************************
        * start of add support for the Symmetric key                                         *
        *****************************************************************************************/
        DependencyArray FindDependencyInOpenSymmetricKey(NonterminalToken root)
        {
            DependencyArray result = new DependencyArray();

            // The first name found is the key being opened.
            Token keyToken = ParsedTreeHelper.FindToken(root, 2399, false);
            if (keyToken != null)
            {
                result.Add(CreateDependency(keyToken.Text, DependencyType.createStatement, ItemClass.SymmetricKey));
            }
            NonterminalToken decryptionMechanism = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2631, false);
            if (decryptionMechanism != null)
            {
                // The key, certificate or asymmetric key used to decrypt is recorded as executed;
                // its class comes from the first keyword of the mechanism, and any other keyword
                // records nothing.
                keyToken = ParsedTreeHelper.FindToken(decryptionMechanism, 2399, false);
                if (keyToken != null)
                {
                    ItemClass itemClass = ItemClass.None;
                    switch (decryptionMechanism.Tokens[0].Symbol.Name)
                    {
                        case "CERTIFICATE":
                            itemClass = ItemClass.Certificate;
                            break;
                        case "ASYMMETRIC":
                            itemClass = ItemClass.AsymmetricKey;
                            break;
                        case "SYMMETRIC":
                            itemClass = ItemClass.SymmetricKey;
                            break;
                    }
                    if (itemClass != ItemClass.None)
                    {
                        result.Add(CreateDependency(keyToken.Text, DependencyType.execute, itemClass));
                    }
                }
            }

            return result;
        }
        /*****************************************************************************************
        * end of add support for the Symmetric key                                           *
        *****************************************************************************************/


        /*****************************************************************************************
        * start of add support for the Open XML function                                     *
        *****************************************************************************************/
        DependencyArray FindDependencyInOpenXmlFunction(NonterminalToken openXmlFunction)
        {
            DependencyArray result = new DependencyArray();

            /* 1. find the first expression */
            Token token = ParsedTreeHelper.FindToken(openXmlFunction, 1653, false);
            if (token != null)
            {
                result.AddRange(FindDependencyInExprList((NonterminalToken)token));
            }

            /* 2. table type */
            token = ParsedTreeHelper.FindToken(openXmlFunction, 2398, false);
            if (token != null)
            {
                // The table named in the WITH part of OPENXML is recorded as a table dependency.
                result.Add(CreateDependency(token.Text, DependencyType.update, ItemClass.Table));
            }

            /* 3. use the schema types to find column type */
            List<int> excludeIndexes = new List<int>();
            excludeIndexes.Add(1653);
            // Type nodes inside the first expression are excluded so types of the XML input are
            // not taken as column types of the schema.
            foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(openXmlFunction, 2616, null, excludeIndexes))
            {
                result.AddRange(FindDependencyInSqlTypes(item));
            }
            return result;
        }
        /*****************************************************************************************
        * end of add support for the Open XML function                                       *
        *****************************************************************************************/

        DependencyArray FindDependencyInOperator(NonterminalToken root)
        {
            // Every top-level statement resets the select level to 1, so levels never carry over
            // between statements.
            selectLevel = 1;

            /* find out the first operator in this tree */
            Token result = root;
            // Descends through nested wrapper nodes 2478 until none remains; root ends at the
            // innermost one, whose first child is the statement itself.
            while (result != null)
            {
                result = ParsedTreeHelper.FindToken(root, 2478, false);
                if (result != null)
                {
                    root = (NonterminalToken)result;
                }
            }

            Token operatorToken = null;
            // An empty node yields no statement and an empty result.
            if (root.Tokens.Length > 0)
            {
                operatorToken = root.Tokens[0];
            }

            if (operatorToken != null)
            {
                // Dispatches on the grammar symbol of the statement; several symbols share one
                // handler where the grammar has separate CREATE and ALTER forms.
                switch (operatorToken.Symbol.Index)
                {
                    case 2568:
                        return FindDependencyInQueryExpression(
                            (NonterminalToken)operatorToken, true);
                    case 2713:
                        return FindDependencyInUpdate((NonterminalToken)operatorToken);
                    case 2131:
                        return FindDependencyInDelete((NonterminalToken)operatorToken);
                    case 2330:
                        return FindDependencyInInsert((NonterminalToken)operatorToken);
                    case 1821:
                        return FindDependencyInBulkInsert((NonterminalToken)operatorToken);
                    case 2370:
                        return FindDependencyInMerge((NonterminalToken)operatorToken);
                    case 1743:
                    case 2005:
                        return FindDependencyInCreateView((NonterminalToken)operatorToken);
                    case 1739:
                        return FindDependencyInAlterTable((NonterminalToken)operatorToken);
                    case 2002:
                        return FindDependencyInCreateTable((NonterminalToken)operatorToken);

                    case 1695:
                    case 1957:
                        return FindDependencyInCreateFunction((NonterminalToken)operatorToken);
                    case 1680:
                    case 1940:
                        return FindDependencyInCreateDdlTrigger((NonterminalToken)operatorToken);
                    /* create aggregate */
                    case 1921:
                        return FindDependencyInCreateAggregate((NonterminalToken)operatorToken);
                    /* create application role */
                    case 1922:
                        return FindDependencyInCreateApplicationRole((NonterminalToken)operatorToken);
                    /* alter application role */
                    case 1658:
                        return FindDependencyInAlterApplicationRole((NonterminalToken)operatorToken);
                    /* create assembly */
                    case 1660:
                    case 1923:
                        return FindDependencyInCreateAssembly((NonterminalToken)operatorToken);
                    /* create contract */
                    case 1931:
                        return FindDependencyInCreateContract((NonterminalToken)operatorToken);
                    /* create fulltext catalog */
                    case 1692:
                    case 1954:
                        return FindDependencyInCreateFulltextCatalog((NonterminalToken)operatorToken);
                    /* alter login */
                    case 1698:
                        return FindDependencyInAlterLogin((NonterminalToken)operatorToken);
                    /* Create login */
                    case 1962:
                        return FindDependencyInCreateLogin((NonterminalToken)operatorToken);
                    /* create partition function */
                    case 1702:
                    case 1972:
                        return FindDependencyInCreatePartitionFunction((NonterminalToken)operatorToken);
                    /* create partition scheme */
                    case 1703:
                    case 1973:
                        return FindDependencyInCreatePartitionScheme((NonterminalToken)operatorToken);
                    /* create asymmetric key */
                    case 1663:
                    case 1924:
                        return FindDependencyInCreateAsymmetricKey((NonterminalToken)operatorToken);
                    /* create symmetric key */
                    case 1733:
                    case 2000:
                        return FindDependencyInCreateSymmetricKey((NonterminalToken)operatorToken);
                    /* create credential */
                    case 1670:
                    case 1932:
                        return FindDependencyInCreateCredential((NonterminalToken)operatorToken);
                    /* create event notificaiton */
                    case 1947:
                        return FindDependencyInCreateEventNotification((NonterminalToken)operatorToken);
                    /* create message type */
                    case 1701:
                    case 1965:
                        return FindDependencyInCreateMessageType((NonterminalToken)operatorToken);
                    /* create synonym */
                    case 2001:
                        return FindDependencyInCreateSynonym((NonterminalToken)operatorToken);
                    /* alter fulltext index */
                    case 1693:
                        return FindDependencyInAlterFulltextIndex((NonterminalToken)operatorToken);
                    /* create fulltext index */
                    case 1955:
                        return FindDependencyInCreateFulltextIndex((NonterminalToken)operatorToken);
                    /* Alter authorization */
                    case 1665:
                        return FindDependencyInAlterAuthorization((NonterminalToken)operatorToken);
                    /* create or alter index */
                    case 1697:
                    case 1930:
                    case 1959:
                    case 1998:
                    case 2007:
                        return FindDependencyInCreateIndex((NonterminalToken)operatorToken);
                    /* create rule */
                    case 1982:
                        return FindDependencyInCreateRule((NonterminalToken)operatorToken);
                    /* create default */
                    case 1941:
                        return FindDependencyInCreateDefault((NonterminalToken)operatorToken);
                    /* CREATE_STATISTICS_STMT */
                    case 1999:
                        return FindDependencyInCreateStatistics((NonterminalToken)operatorToken);
                    /* UPDATE_STATISTICS_STMT */
                    case 2714:
                        return FindDependencyInUpdateStatistics((NonterminalToken)operatorToken);
                    /* SetStatement */
                    case 2595:
                        return FindDependencyInSetStatement((NonterminalToken)operatorToken);
                    /* If or While */
                    case 2732:
                        return FindDependencyInIfElse((NonterminalToken)operatorToken);
                    // A second statement form also goes to the IF/ELSE handler.
                    case 2310:
                        return FindDependencyInIfElse((NonterminalToken)operatorToken);
                    /* return statement */
                    case 2545:
                        return FindDependencyInReturn((NonterminalToken)operatorToken);
                    /* Execute Statement */
                    case 2203:
                        return FindDependencyInExecuteStatement((NonterminalToken)operatorToken);
                    /* begin end statement */
                    case 1812:
                        return FindDependencyInBeginEndStatement((NonterminalToken)operatorToken);
                    /* Raise statement */
                    case 2495:
                        return FindDependencyInRaise((NonterminalToken)operatorToken);
                    /* drop statement */
                    case 2153:
                        return FindDependencyInDropStatement((NonterminalToken)operatorToken);
                    /* declare statement */
                    case 2128:
                        return FindDependencyInDeclareStatement((NonterminalToken)operatorToken);
                    /*declare cursor */
                    case 2127:
                        return FindDependencyInDeclareCursorStatement((NonterminalToken)operatorToken);
                    /* Grant/deny */
                    case 2132:
                    case 2283:
                    case 2547:
                        return FindDependencyInGrantStatement((NonterminalToken)operatorToken);
                    /* Truncate*/
                    case 2702:
                        return FindDependencyInTruncateStatement((NonterminalToken)operatorToken);
                    /* with */
                    case 2742:
                        return FindDependencyInWithStatement((NonterminalToken)operatorToken);
                    /* create xml schema */
                    case 1745:
                    case 2008:
                        return FindDependencyInCreateXmlSchemaCollection((NonterminalToken)operatorToken);
                    /* queue */
                    case 1707:
                    case 1975:
                        return FindDependencyInCreateQueue((NonterminalToken)operatorToken);
                    /* create user */
                    case 2004:
                        return FindDependencyInCreateUser((NonterminalToken)operatorToken);
                    /* alter user */
                    case 1742:
                        return FindDependencyInAlterUser((NonterminalToken)operatorToken);
                    /* type */
                    case 2003:
                        return FindDependencyInCreateType((NonterminalToken)operatorToken);
                    /* Service */
                    case 1997:
                        return FindDependencyInCreateService((NonterminalToken)operatorToken);
                    case 1732:
                        return FindDependencyInAlterService((NonterminalToken)operatorToken);
                    /* Schema */
                    case 1983:
                        return FindDependencyInCreateScheme((NonterminalToken)operatorToken);
                    case 1715:
                        return FindDependencyInAlterScheme((NonterminalToken)operatorToken);
                    case 1714:
                    case 1981:
                        return FindDependencyInCreateRoute((NonterminalToken)operatorToken);
                    /* Role */
                    case 1980:
                        return FindDependencyInCreateRole((NonterminalToken)operatorToken);
                    case 1713:
                        return FindDependencyInAlterRole((NonterminalToken)operatorToken);
                    /* RemoteServiceBinding */
                    case 1978:
                        return FindDependencyInCreateRemoteServiceBinding((NonterminalToken)operatorToken);
                    case 1710:
                        return FindDependencyInAlterRemoteServiceBinding((NonterminalToken)operatorToken);
                    /* Certificate */
                    case 1927:
                        return FindDependencyInCreateCertificate((NonterminalToken)operatorToken);
                    case 1668:
                        return FindDependencyInAlterCertificate((NonterminalToken)operatorToken);
                    /* case function */
                    case 1826:
                        return FindDependencyInCaseFunction((NonterminalToken) operatorToken);
                    /* convert function */
                    case 1916:
                        return FindDependencyInConvertFunction((NonterminalToken)operatorToken);
                    /* changetable */
                    case 1847:
                        return FindDependencyInChangetableFunction((NonterminalToken)operatorToken);
                    /* Dbcc_DBReindex */
                    case 2093:
                        return FindDependencyInDbccDbReindex((NonterminalToken)operatorToken);
                    /* dbcc_indexdefrag */
                    case 2098:
                        return FindDependencyInDbccIndexDefrag((NonterminalToken)operatorToken);
                    /* dbcc_dbccheckconstraints */
                    case 2085:
                        return FindDependencyInDbccCheckConstraints((NonterminalToken)operatorToken);
                    /* dbcc_checkident */
                    case 2089:
                        return FindDependencyInDbccCheckIdent((NonterminalToken)operatorToken);
                    /* dbcc_dbccheck */
                    case 2090:
                        return FindDependencyInDbccCheckTable((NonterminalToken)operatorToken);
                    /* dbcc_cleantable */
                    case 2091:
                        return FindDependencyInDbccCleanTable((NonterminalToken)operatorToken);
                    /* SHOW_STATISTICS */
                    case 2108:
                        return FindDependencyInDbccShowStatistics((NonterminalToken)operatorToken);
                    /* dbcc_showcontig */
                    case 2109:
                        return FindDependencyInDbccShowContig((NonterminalToken)operatorToken);
                    /* dbcc_updateusage */
                    case 2120:
                        return FindDependencyInDbccUpdateUsage((NonterminalToken)operatorToken);
                    // This statement form is scanned like a BEGIN...END block.
                    case 2706:
                        return FindDependencyInBeginEndStatement((NonterminalToken)operatorToken);
                    /* Receive */
                    case 2502:
                        return FindDependencyInReceiveStatement((NonterminalToken)operatorToken);
                    /* Get conversation */
                    case 2277:
                        return FindDependencyInGetConversationGroupStatement((NonterminalToken)operatorToken);
                    /* Send statement */
                    case 2575:
                        return FindDependencyInSendStatement((NonterminalToken)operatorToken);
                    /* Wait for */
                    case 2730:
                        return FindDependencyInWaitForStatement((NonterminalToken)operatorToken);
                    /* BeginDialog */
                    case 1806:
                        return FindDependencyInBeginDialogConevrsationStatement((NonterminalToken)operatorToken);
                    /* OpenSymmetricKey */
                    case 1852:
                    case 2413:
                        return FindDependencyInOpenSymmetricKey((NonterminalToken)operatorToken);
                    /* BackupCertificate */
                    case 1778:
                        return FindDependencyInBackupCertificate((NonterminalToken)operatorToken);
                    /* print statement */
                    case 2460:
                        return FindDependencyInPrintStatement((NonterminalToken)operatorToken);
                    /* create/alter database encryption key */
                    case 1676:
                    case 1937:
                        return FindDependencyInCreateDatabaseEncryptionKeyStatement((NonterminalToken)operatorToken);
                    /* signature statement */
                    case 1647:
                        return FindDependencyInSignatureStatement((NonterminalToken)operatorToken);
                    /* Create/Alter BrokerPriority */
                    case 1667:
                    case 1926:
                        return FindDependencyInCreateBrokerPriority((NonterminalToken)operatorToken);
                    /* Alter ResourceGovernor */
                    case 1711:
                        return FindDependencyInAlterResourceGovernor((NonterminalToken)operatorToken);
                    /* Update text */
                    case 2499:
                    case 2715:
                    case 2746:
                        return FindDependencyInUpdateText((NonterminalToken)operatorToken);
                    /* Create/Alter fulltext stoplist */
                    case 1694:
                    case 1956:
                        return FindDependencyInCreateFulltextStopList((NonterminalToken)operatorToken);
                    /* Enable/Disable trigger */
                    case 2134:
                    case 2158:
                        return FindDependencyInEnableTrigger((NonterminalToken)operatorToken);
                    /* find search property list */
                    case 1984:
                        return FindDependencyInCreateSeachPropertyList(operatorToken.AsNonterminal);
                    /* find alter property list */
                    case 1716:
                        return FindDependencyInAlterSeachPropertyList(operatorToken.AsNonterminal);
                    /* sequence */
                    case 1721:
                    case 1989:
                        return FindDependencyInCreateAlterSequence(operatorToken.AsNonterminal);
                    /* external data source */
                    case 1949:
                        return FindDependencyInCreateExternalDataSource((NonterminalToken)operatorToken);
                    /* CreateExternalFileFormat */
                    case 1950:
                        return FindDependencyInCreateExternalFileFormat((NonterminalToken)operatorToken);
                    /* CreateExternalTable */
                    case 1953:
                        return FindDependencyInCreateExternalTable((NonterminalToken)operatorToken);
                    default:
                        // Procedures, DML triggers and logon triggers get their own handlers only
                        // when nonessential classes are scanned; otherwise, like any unlisted
                        // symbol, they are scanned generically as a block.
                        if (!skipScanningDropNonessentialClasses)
                        {
                            switch (operatorToken.Symbol.Index)
                            {
                                case 1704:
                                case 1974:
                                    return FindDependencyInCreateProcedure((NonterminalToken)operatorToken);
                                case 1681:
                                case 1942:
                                    return FindDependencyInCreateDmlTrigger((NonterminalToken)operatorToken);
                                case 1699:
                                case 1963:
                                    return FindDependencyInCreateLogonTrigger((NonterminalToken)operatorToken);
                                default:
                                    // Unlisted statements fall back to a generic block scan of the
                                    // innermost wrapper, not of the statement node.
                                    return FindDependencyInBeginEndStatement(root);
                            }
                        }
                        else
                        {
                            DependencyArray results = FindDependencyInBeginEndStatement(root);

                            // When nonessential classes are skipped, any technical comment
                            // recorded under the object's name is dropped so nothing is kept for
                            // an object that is not scanned.
                            if (technicalComments != null)
                            {
                                Token objectName = ParsedTreeHelper.FindToken(root, 2398);

                                if (objectName != null)
                                {
                                    technicalComments.RemoveComment(objectName.Text);
                                }
                            }

                            return results;
                        }
                }
            }
            else
            {
                return new DependencyArray();
            }
        }

        /// <summary>
        /// ORDER BY: each sort expression is scanned; the same index list is passed as the stop set
        /// so nested expressions inside one item are not scanned twice.
        /// </summary>
        DependencyArray FindDependencyInOrderBy(NonterminalToken root)
        {
            DependencyArray result = new DependencyArray();

            List<int> indexes = new List<int>();
            indexes.Add(1650);

            foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(root, indexes, null, indexes))
            {
                result.AddRange(FindDependencyInExpression(item, true));
            }

            return result;
        }
    }
}
