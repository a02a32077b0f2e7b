/*
 * Builds dependency lists for several separate constructs: NEXT VALUE FOR, a partition scheme
 * clause, OPEN SYMMETRIC KEY, the OPENXML function and ORDER BY. Each method starts a fresh
 * DependencyArray and finds its sub-nodes by grammar symbol index. Named objects are recorded
 * through CreateDependency with a DependencyType and an ItemClass. Nested expressions, OVER
 * clauses and SQL types are handed to the other finders, and their results are appended.
 */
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
            DependencyArray result = new DependencyArray();

            // The sequence name is taken with comments and extra text removed and recorded as a
            // createStatement of class Sequence.
            Token nextValueForToken = root.FindTokenNonRecursive(2398);
            if (nextValueForToken != null)
            {
                result.Add(CreateDependency(ParsedTreeHelper.GetTextWithoutCommentAndGarbage(nextValueForToken), 
                    DependencyType.createStatement, ItemClass.Sequence));
            }

            // The "as" cast gives null when the found token is not a nonterminal, so the OVER step
            // is then skipped.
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

            // An empty list is passed as FindTokens' third argument for this search.
            List<Token> tokenList = ParsedTreeHelper.FindTokens(root, 2399, new List<int>(), null);
            // A dependency is recorded only when exactly two 2399 tokens are found, and only the
            // first one's text is used. One or three matches record nothing.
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

            // The first 2399 token under root names the key being opened and is recorded as a
            // createStatement of class SymmetricKey.
            Token keyToken = ParsedTreeHelper.FindToken(root, 2399, false);
            if (keyToken != null)
            {
                result.Add(CreateDependency(keyToken.Text, DependencyType.createStatement, ItemClass.SymmetricKey));
            }
            NonterminalToken decryptionMechanism = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2631, false);
            if (decryptionMechanism != null)
            {
                // keyToken is reused for the object inside the 2631 sub-node, so the opened key's
                // token is no longer held here.
                keyToken = ParsedTreeHelper.FindToken(decryptionMechanism, 2399, false);
                if (keyToken != null)
                {
                    ItemClass itemClass = ItemClass.None;
                    // The first child's symbol name decides the class of that object. Any name
                    // other than the three cases leaves None, and nothing is added.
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
                        // The object used for decryption is recorded with the execute type, unlike
                        // the opened key, which is recorded as createStatement.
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
                // The 1653 token is cast to a nonterminal and handed to FindDependencyInExprList.
                result.AddRange(FindDependencyInExprList((NonterminalToken)token));
            }

            /* 2. table type */
            token = ParsedTreeHelper.FindToken(openXmlFunction, 2398, false);
            if (token != null)
            {
                result.Add(CreateDependency(token.Text, DependencyType.createStatement, ItemClass.Table));
            }

            /* 3. use the schema types to find column type */
            List<int> excludeIndexes = new List<int>();
            // 1653, the same symbol handled in step 1, is passed as FindTokens' exclusion list for
            // the 2616 search.
            excludeIndexes.Add(1653);
            foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(openXmlFunction, 2616, null, excludeIndexes))
            {
                // Each 2616 node found is handed to FindDependencyInSqlTypes.
                result.AddRange(FindDependencyInSqlTypes(item));
            }
            return result;
        }
        /*****************************************************************************************
        * end of add support for the Open XML function                                       *
        *****************************************************************************************/


        DependencyArray FindDependencyInOrderBy(NonterminalToken root)
        {
            DependencyArray result = new DependencyArray();

            List<int> indexes = new List<int>();
            indexes.Add(1650);

            // The one-element list holding 1650 is passed as both the symbols to match and the
            // fourth argument. Each match goes to FindDependencyInExpression with true.
            foreach (NonterminalToken item in ParsedTreeHelper.FindTokens(root, indexes, null, indexes))
            {
                result.AddRange(FindDependencyInExpression(item, true));
            }

            return result;
        }
    }
}
