/*
 * Finds conflicting or misplaced table hints in a parsed syntax tree and reports them as syntax
 * errors through the checker context's highlighter. Check picks one of three entry paths by the
 * token's symbol index. Each path gathers the hint tokens under that node and maps each one to a
 * TableHintType by its uppercased first terminal. The types are checked twice: against the group
 * table, where two hints that share a group give one conflict error for the whole list, and one by
 * one, where READCOMMITTEDLOCK and READPAST are judged by the nearest enclosing statement found by
 * walking up the parents.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Properties;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Hints
{
    internal class HintsChecker : Checker
    {
        #region TableHints

        /// <summary>
        /// Holds the static lookup tables that turn a hint's text into a TableHintType, and a type
        /// into the groups it belongs to.
        /// </summary>
        private static class TableHint
        {
            #region enums

            /// <summary>
            /// A group is a set of hint types that must not appear together in one list. One type
            /// can belong to several groups: Nolock is in Granularity, IsolationLevel, Unnamed1 and
            /// Unnamed2.
            /// </summary>
            internal enum TableHintGroupType
            {
                Granularity,
                IsolationLevel,
                ForceSeekForceScan,
                Unnamed1,
                Unnamed2
            }

            /// <summary>
            /// Undefined is returned for any text missing from the name table. Types that are in no
            /// group, such as Index, Readpast or KeepIdentity, can never cause a group conflict.
            /// </summary>
            internal enum TableHintType
            {
                Undefined,
                Index,
                ForceSeek,
                ForceScan,
                Nolock,
                FastFirstRow,
                Holdlock,
                Nowait,
                Paglock,
                Readcommitted,
                Readcommittedlock,
                Readpast,
                Readuncommitted,
                Repeatableread,
                Rowlock,
                Serializable,
                Tablock,
                Tablockx,
                Updlock,
                Xlock,
                KeepIdentity,
                KeepDefaults,
                IgnoreConstraints,
                IgnoreTriggers
            }

            #endregion
            #region static fields

            /// <summary>
            /// Both tables are built lazily on first access through the properties below and are
            /// never rebuilt afterwards.
            /// </summary>
            private static Dictionary<TableHintGroupType, IList<TableHintType>> s_typesByGroupTypes;
            private static Dictionary<string, TableHintType> s_typesByHintName;

            #endregion
            #region static properties

            private static Dictionary<TableHintGroupType, IList<TableHintType>> TypesByGroupTypes
            {
                get
                {
                    // The empty dictionary is assigned to the field before the initializer runs,
                    // because InitializeTypesByGroups writes into the field directly rather than
                    // through this property.
                    if (s_typesByGroupTypes == null)
                    {
                        s_typesByGroupTypes = new Dictionary<TableHintGroupType, IList<TableHintType>>();
                        InitializeTypesByGroups();
                    }

                    return s_typesByGroupTypes;
                }
            }
            private static Dictionary<string, TableHintType> TypesByHintName
            {
                get
                {
                    if (s_typesByHintName == null)
                    {
                        s_typesByHintName = new Dictionary<string, TableHintType>();
                        InitializeTypesByNames();
                    }

                    return s_typesByHintName;
                }
            }

            #endregion
            #region static methods

            /// <summary>
            /// Collects every group whose list contains the type. For example, Nolock yields four
            /// groups, Tablockx yields only Granularity, and Index or Undefined yields an empty
            /// list.
            /// </summary>
            internal static IEnumerable<TableHintGroupType> GetTableHintGroupTypes(TableHintType type)
            {
                List<TableHintGroupType> groupTypes = new List<TableHintGroupType>();

                foreach (KeyValuePair<TableHintGroupType, IList<TableHintType>> typesByGroupType 
                    in TypesByGroupTypes)

                {
                    TableHintGroupType groupType = typesByGroupType.Key;
                    if (typesByGroupType.Value.Contains(type) && !groupTypes.Contains(groupType))
                    {
                        groupTypes.Add(groupType);
                    }
                }

                return groupTypes;
            }


            /// <summary>
            /// Reads the leftmost non-comment terminal of the hint node, so for a hint node such as
            /// INDEX(...) only the first word decides the type. If any link in that chain is null,
            /// the result is Undefined.
            /// </summary>
            internal static TableHintType GetTableHintType(Token token)
            {
                TerminalToken hint = token?.AsNonterminal?.LeftmostTerminalNonComment;

                if (hint == null)
                {
                    return TableHintType.Undefined;
                }

                string text = hint.Text;
                // A null text becomes an empty string, which is not a key in the table, so the
                // method returns Undefined. Uppercasing with the invariant culture makes matching
                // case-insensitive: for example, "nolock" finds NOLOCK.
                string hintName = text != null ? text.ToUpper(CultureInfo.InvariantCulture) : string.Empty;
                if (!TypesByHintName.ContainsKey(hintName))
                {
                    return TableHintType.Undefined;
                }

                return TypesByHintName[hintName];
            }

            /// <summary>
            /// Every list except ForceSeekForceScan contains a locking hint, which is why only that
            /// group gets its own error message in CheckTableHintsByGroups.
            /// </summary>
            private static void InitializeTypesByGroups()
            {
                s_typesByGroupTypes[TableHintGroupType.Granularity] = new List<TableHintType>() 
                { TableHintType.Nolock, TableHintType.Paglock, TableHintType.Rowlock,
                    TableHintType.Tablock, TableHintType.Tablockx };

                s_typesByGroupTypes[TableHintGroupType.IsolationLevel] = new List<TableHintType>() 
                { TableHintType.Nolock, TableHintType.Holdlock, TableHintType.Readcommitted, TableHintType.Repeatableread, TableHintType.Serializable };

                s_typesByGroupTypes[TableHintGroupType.ForceSeekForceScan] = new List<TableHintType>() 
                { TableHintType.ForceSeek, TableHintType.ForceScan };

                s_typesByGroupTypes[TableHintGroupType.Unnamed1] = new List<TableHintType>() 
                { TableHintType.Nolock, TableHintType.Updlock, TableHintType.Xlock };

                s_typesByGroupTypes[TableHintGroupType.Unnamed2] = new List<TableHintType>() 
                { TableHintType.Nolock, TableHintType.Readcommittedlock };
            }

            /// <summary>
            /// Keys must be stored in uppercase because GetTableHintType uppercases the text before
            /// the lookup. A key written in mixed case could never match.
            /// </summary>
            private static void InitializeTypesByNames()
            {
                s_typesByHintName["INDEX"] = TableHintType.Index;
                s_typesByHintName["FORCESEEK"] = TableHintType.ForceSeek;
                s_typesByHintName["FORCESCAN"] = TableHintType.ForceScan;
                s_typesByHintName["NOLOCK"] = TableHintType.Nolock;
                s_typesByHintName["FASTFIRSTROW"] = TableHintType.FastFirstRow;
                s_typesByHintName["HOLDLOCK"] = TableHintType.Holdlock;
                s_typesByHintName["NOWAIT"] = TableHintType.Nowait;
                s_typesByHintName["PAGLOCK"] = TableHintType.Paglock;
                s_typesByHintName["READCOMMITTED"] = TableHintType.Readcommitted;
                s_typesByHintName["READCOMMITTEDLOCK"] = TableHintType.Readcommittedlock;
                s_typesByHintName["READPAST"] = TableHintType.Readpast;
                s_typesByHintName["READUNCOMMITTED"] = TableHintType.Readuncommitted;
                s_typesByHintName["REPEATABLEREAD"] = TableHintType.Repeatableread;
                s_typesByHintName["ROWLOCK"] = TableHintType.Rowlock;
                s_typesByHintName["SERIALIZABLE"] = TableHintType.Serializable;
                s_typesByHintName["TABLOCK"] = TableHintType.Tablock;
                s_typesByHintName["TABLOCKX"] = TableHintType.Tablockx;
                s_typesByHintName["UPDLOCK"] = TableHintType.Updlock;
                s_typesByHintName["XLOCK"] = TableHintType.Xlock;
                s_typesByHintName["KEEPIDENTITY"] = TableHintType.KeepIdentity;
                s_typesByHintName["KEEPDEFAULTS"] = TableHintType.KeepDefaults;
                s_typesByHintName["IGNORE_CONSTRAINTS"] = TableHintType.IgnoreConstraints;
                s_typesByHintName["IGNORE_TRIGGERS"] = TableHintType.IgnoreTriggers;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Set at the start of each Check call so that the private check methods can reach the
        /// highlighter without passing the context down.
        /// </summary>
        private CheckerContext m_checkerContext;

        /// <summary>
        /// Throws ArgumentNullException for a null token or context. A token whose symbol index
        /// matches none of the three cases is ignored.
        /// </summary>
        protected override void Check(Token token, CheckerContext checkerContext)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (checkerContext == null)
            {
                throw new ArgumentNullException("checkerContext");
            }

            m_checkerContext = checkerContext;

            // The first two cases each have their own method, but both paths end in
            // CheckTableHints. The third case and CheckTableSourceWithOption take the same route
            // through child 2211.
            switch (token.Symbol.Index)
            {
                case 2665:
                    CheckTableHintLimitedList(token);
                    break;
                case 2677:
                    CheckTableSourceWithOption(token);
                    break;
                case 2482:
                    CheckQueryHint(token);
                    break;
            }
        }

        #region GetTokens

        /// <summary>
        /// Treats every 2209 child found by FindTokensNonRecursive as one hint. The parameter list
        /// itself is passed on as the node that receives any group-conflict error.
        /// </summary>
        private void CheckExpressionParameterList(Token expressionParameterList)
        {
            if (expressionParameterList == null)
            {
                return;
            }

            CheckTableHints(expressionParameterList.AsNonterminal.FindTokensNonRecursive(2209),
                expressionParameterList);
        }

        /// <summary>
        /// If FindTokenNonRecursive yields null, CheckExpressionParameterList returns at once and
        /// nothing is reported.
        /// </summary>
        private void CheckQueryHint(Token queryHint)
        {
            if (queryHint == null)
            {
                return;
            }

            CheckExpressionParameterList(queryHint.AsNonterminal.FindTokenNonRecursive(2211));
        }


        /// <summary>
        /// Treats each 2664 child as one hint. The limited-list node becomes the target of any
        /// group-conflict error.
        /// </summary>
        private void CheckTableHintLimitedList(Token tableHintLimitedList)
        {
            if (tableHintLimitedList == null)
            {
                return;
            }

            CheckTableHints(tableHintLimitedList.AsNonterminal.FindTokensNonRecursive(2664),
                tableHintLimitedList);
        }

        private void CheckTableHints(IEnumerable<Token> tableHints, Token tableHintList)
        {
            if (tableHints == null)
            {
                return;
            }

            // Keys are the hint tokens themselves, so Dictionary.Add throws ArgumentException if
            // the same token key appears twice in the input sequence.
            Dictionary<Token, TableHint.TableHintType> typesByHints = new Dictionary<Token, TableHint.TableHintType>();
            foreach (Token tableHint in tableHints)
            {
                typesByHints.Add(tableHint, TableHint.GetTableHintType(tableHint));
            }

            CheckTableHints(typesByHints, tableHintList);
        }


        /// <summary>
        /// Runs the group check first; it reports at most one error for the list. Per-hint errors
        /// are then added independently, so one list can receive several errors.
        /// </summary>
        private void CheckTableHints(Dictionary<Token, TableHint.TableHintType> typesByHints, Token tableHintList)
        {
            CheckTableHintsByGroups(typesByHints.Values, tableHintList);

            // Looks up the nearest statement ancestor once for the whole list. If there is none,
            // statementSymbolId is null.
            Token statement = FindParentStatement(tableHintList);
            int? statementSymbolId = statement?.Symbol.Index;
            Token tableReferenceWithHint = FindParent(tableHintList, 2674);

            foreach (KeyValuePair<Token, TableHint.TableHintType> tableHintPair
                in typesByHints)
            {
                Token tableHint = tableHintPair.Key;
                TableHint.TableHintType tableHintType = tableHintPair.Value;

                switch (tableHintType)
                {
                    case TableHint.TableHintType.Readcommittedlock:
                        // Adds the ERRORREADCOMMITTEDLOCKININSERT error on the individual hint
                        // token only when the enclosing statement's symbol index is 2330. A null
                        // id never equals 2330, so without a statement no error is added.
                        if (statementSymbolId == 2330)
                        {
                            m_checkerContext.Highlighter.AddError(
                                new SyntaxError(Resource.ERRORREADCOMMITTEDLOCKININSERT,
                                    tableHint));
                        }
                        break;
                    case TableHint.TableHintType.Readpast:
                        // A null statement id passes both inequalities, so READPAST with no
                        // enclosing statement and no 2674 ancestor is reported. With a 2674
                        // ancestor, READPAST is accepted regardless of the statement.
                        if (statementSymbolId != 2713
                            && statementSymbolId != 2131
                            && tableReferenceWithHint == null)
                        {
                            m_checkerContext.Highlighter.AddError(
                                new SyntaxError(Resource.ERRORREADPASTALLOWEDUPDATEDELETE,
                                    tableHint));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Adds each hint's groups to usedGroupTypes in order. The first group seen a second time
        /// raises an error. Example: NOLOCK then ROWLOCK both fall in Granularity, giving
        /// ERRORCONFLICTLOCKINGHINT; FORCESEEK then FORCESCAN give ERRORFORCESEEKFORCESCAN. Writing
        /// the same grouped hint twice, such as NOLOCK, NOLOCK, is also a conflict.
        /// </summary>
        private void CheckTableHintsByGroups(IEnumerable<TableHint.TableHintType> tableHintTypes, Token tableHintList)
        {
            List<TableHint.TableHintGroupType> usedGroupTypes = new List<TableHint.TableHintGroupType>();

            foreach (TableHint.TableHintType tableHintType in tableHintTypes)
            {
                foreach (TableHint.TableHintGroupType tableHintGroupType 
                    in TableHint.GetTableHintGroupTypes(tableHintType))
                {
                    if (usedGroupTypes.Contains(tableHintGroupType))
                    {
                        TableHint.TableHintGroupType groupType = tableHintGroupType;
                        if (groupType == TableHint.TableHintGroupType.ForceSeekForceScan)
                        {
                            m_checkerContext.Highlighter.AddError(new SyntaxError(Resource.ERRORFORCESEEKFORCESCAN, tableHintList));
                        }
                        else
                        {
                            m_checkerContext.Highlighter.AddError(new SyntaxError(Resource.ERRORCONFLICTLOCKINGHINT, tableHintList));
                        }

                        // Stops after the first conflict, so a list with several clashing pairs is
                        // reported once. The error is attached to the whole hint list, not to a
                        // single hint.
                        return;
                    }

                    usedGroupTypes.Add(tableHintGroupType);
                }
            }
        }

        /// <summary>
        /// Follows the same path as CheckQueryHint: it reads child 2211 and treats that node's 2209
        /// children as hints.
        /// </summary>
        private void CheckTableSourceWithOption(Token tableSourceWithOption)
        {
            if (tableSourceWithOption == null)
            {
                return;
            }

            CheckExpressionParameterList(tableSourceWithOption.AsNonterminal.FindTokenNonRecursive(2211));
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Convenience overload for a single symbol index. It delegates to the list form below.
        /// </summary>
        private static Token FindParent(Token token, int parentId)
        {
            return FindParent(token, new[] { parentId });
        }

        /// <summary>
        /// Starts at the token's parent, so the token itself is never returned even if its own
        /// index matches. Recurses upward and returns the nearest matching ancestor, or null once a
        /// node without a parent is reached.
        /// </summary>
        private static Token FindParent(Token token, IEnumerable<int> parentIds)
        {
            Token parent = token.Parent;
            if (parent == null)
            {
                return null;
            }

            int parentSymbolId = parent.Symbol.Index;
            foreach (int id in parentIds)
            {
                if (parentSymbolId == id)
                {
                    return parent;
                }
            }

            return FindParent(parent, parentIds);
        }

        /// <summary>
        /// Returns the closest ancestor whose symbol index is one of these five values.
        /// CheckTableHints compares that ancestor's index against 2330, 2713 and 2131.
        /// </summary>
        private static Token FindParentStatement(Token token)
        {
            int[] statementIds = new[] { 2131, 2330,
                2568, 2713, 2370 };

            return FindParent(token, statementIds);
        }

        #endregion
    }
}
