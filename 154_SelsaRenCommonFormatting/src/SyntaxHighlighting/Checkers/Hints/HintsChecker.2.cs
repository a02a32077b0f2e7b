/*
 * Flags conflicting or misplaced table hints in a parsed tree. Check stores the context in a field
 * and dispatches on the token's symbol to one of three entry points. Each entry point collects a
 * list's hint child tokens and resolves every hint to a TableHintType from its leftmost keyword.
 * The nested TableHint class maps keyword text to hint types and hint types to conflict groups. A
 * list is rejected when two of its hints share a group, and single hints are then checked against
 * the nearest enclosing statement symbol. All errors go to the context's highlighter.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Hints
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using SelsaRen.Common.Formatting.Properties;
    using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
    using SelsaRen.Common.GrammarParser.Tokens;

    #endregion

    internal class HintsChecker : Checker
    {
        /// <summary>
        /// Check sets this on each call and the private helpers read it to report errors, so those
        /// helpers must only run after Check has assigned it.
        /// </summary>
        private CheckerContext m_checkerContext;

        private static class TableHint
        {
            /// <summary>
            /// Sets of mutually exclusive hints; one hint type may belong to several groups.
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
            /// Undefined is returned for any keyword not in the name table and belongs to no group,
            /// so an unknown hint never causes a conflict error.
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
                IgnoreTriggers,
            }

            private static Dictionary<string, TableHintType> s_typesByHintName;
            /// <summary>
            /// Built on first access and reused afterwards. Its keys are upper-case keyword
            /// spellings.
            /// </summary>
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

            private static Dictionary<TableHintGroupType, IList<TableHintType>> s_typesByGroupTypes;
            /// <summary>
            /// Built on first access and reused afterwards, in the same way as the name table.
            /// </summary>
            private static Dictionary<TableHintGroupType, IList<TableHintType>> TypesByGroupTypes
            {
                get
                {
                    if (s_typesByGroupTypes == null)
                    {
                        s_typesByGroupTypes = new Dictionary<TableHintGroupType, IList<TableHintType>>();
                        InitializeTypesByGroups();
                    }
                    return s_typesByGroupTypes;
                }
            }

            /// <summary>
            /// Upper-cases the leftmost non-comment terminal with the invariant culture, so
            /// "nolock" and "NoLock" both give Nolock. A null token, a token that is not a
            /// nonterminal, a missing terminal or an unknown word gives Undefined.
            /// </summary>
            internal static TableHintType GetTableHintType(Token token)
            {
                if (token == null)
                {
                    return TableHintType.Undefined;
                }

                NonterminalToken tokenAsNonterminal = token.AsNonterminal;
                if (tokenAsNonterminal == null)
                {
                    return TableHintType.Undefined;
                }

                TerminalToken tokenTerminal = tokenAsNonterminal.LeftmostTerminalNonComment;
                if (tokenTerminal == null)
                {
                    return TableHintType.Undefined;
                }

                string tokenText = tokenTerminal.Text;
                string tokenName = tokenText != null
                    ? tokenText.ToUpper(CultureInfo.InvariantCulture)
                    : string.Empty;

                if (!TypesByHintName.ContainsKey(tokenName))
                {
                    return TableHintType.Undefined;
                }

                return TypesByHintName[tokenName];
            }

            /// <summary>
            /// Scans every group and returns each group whose list contains the type, once. For
            /// example, Nolock yields Granularity, IsolationLevel, Unnamed1 and Unnamed2, while
            /// Index yields nothing.
            /// </summary>
            internal static IEnumerable<TableHintGroupType> GetTableHintGroupTypes(TableHintType type)
            {
                List<TableHintGroupType> items = new List<TableHintGroupType>();
                foreach (KeyValuePair<TableHintGroupType, IList<TableHintType>> pair in TypesByGroupTypes)
                {
                    TableHintGroupType groupType = pair.Key;

                    if (pair.Value.Contains(type)
                        && !items.Contains(groupType))
                    {
                        items.Add(groupType);
                    }
                }

                return items;
            }

            /// <summary>
            /// Nolock sits in four groups, so pairing it with Rowlock, Holdlock, Updlock or
            /// Readcommittedlock conflicts. Readuncommitted, Readpast, Nowait, Index, FastFirstRow
            /// and the Keep and Ignore hints are in no group and never conflict.
            /// </summary>
            private static void InitializeTypesByGroups()
            {
                s_typesByGroupTypes[TableHintGroupType.Granularity] = new List<TableHintType>(new TableHintType[] {
                    TableHintType.Nolock,
                    TableHintType.Paglock,
                    TableHintType.Rowlock,
                    TableHintType.Tablock,
                    TableHintType.Tablockx
                });
                s_typesByGroupTypes[TableHintGroupType.IsolationLevel] = new List<TableHintType>(new TableHintType[] {
                    TableHintType.Nolock,
                    TableHintType.Holdlock,
                    TableHintType.Readcommitted,
                    TableHintType.Repeatableread,
                    TableHintType.Serializable
                });
                s_typesByGroupTypes[TableHintGroupType.ForceSeekForceScan] = new List<TableHintType>(new TableHintType[] {
                    TableHintType.ForceSeek,
                    TableHintType.ForceScan
                });
                s_typesByGroupTypes[TableHintGroupType.Unnamed1] = new List<TableHintType>(new TableHintType[] {
                    TableHintType.Nolock,
                    TableHintType.Updlock,
                    TableHintType.Xlock
                });
                s_typesByGroupTypes[TableHintGroupType.Unnamed2] = new List<TableHintType>(new TableHintType[]
                {
                    TableHintType.Nolock,
                    TableHintType.Readcommittedlock
                });
            }

            /// <summary>
            /// Keys must be upper case because GetTableHintType upper-cases the token text before
            /// the lookup. IGNORE_CONSTRAINTS and IGNORE_TRIGGERS keep their underscores.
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
        }

        /// <summary>
        /// Any symbol other than the three listed does nothing.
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

            // Stored so the private helpers can report errors without the context being passed
            // down to them.
            m_checkerContext = checkerContext;

            switch (token.Symbol.Index)
            {
                // TableHintLimitedList
                case 2665:
                    CheckTableHintLimitedList(token);
                    break;
                // TableSourceWithOption
                case 2677:
                    CheckTableSourceWithOption(token);
                    break;
                // QueryHint
                case 2482:
                    CheckQueryHint(token);
                    break;
            }
        }

        /// <summary>
        /// Returns the nearest ancestor whose symbol is one of five indices treated as the
        /// enclosing statement. CheckTableHints uses it to decide where READCOMMITTEDLOCK and
        /// READPAST are allowed.
        /// </summary>
        private static Token FindParentStatement(Token token)
        {
            return FindParent(token, new int[] { 2131, 2330, 2568, 2713, 2370 });
        }

        private static Token FindParent(Token token, int parentId)
        {
            return FindParent(token, new int[] { parentId });
        }

        /// <summary>
        /// Searches upwards recursively, starting at the token's parent, so the token itself is
        /// never matched. The first ancestor whose symbol is in parentIds wins, and null means the
        /// root was reached without a match.
        /// </summary>
        private static Token FindParent(Token token, IEnumerable<int> parentIds)
        {
            Token parent = token.Parent;
            if (parent == null)
            {
                return null;
            }

            int parentRuleIndex = parent.Symbol.Index;
            foreach (int parentId in parentIds)
            {
                if (parentRuleIndex == parentId)
                {
                    return parent;
                }
            }
            return FindParent(parent, parentIds);
        }

        private void CheckTableHintLimitedList(Token tableHintLimitedList)
        {
            if (tableHintLimitedList == null)
            {
                return;
            }
            // Hint tokens (symbol 2664) are taken from the list's direct children only.
            CheckTableHints(tableHintLimitedList.AsNonterminal.FindTokensNonRecursive(new int[] { 2664 }), tableHintLimitedList);
        }

        private void CheckTableSourceWithOption(Token tableSourceWithOption)
        {
            if (tableSourceWithOption == null)
            {
                return;
            }
            // The option list is looked for among direct children only. A missing list gives null,
            // which CheckExpressionParameterList ignores.
            CheckExpressionParameterList(tableSourceWithOption.AsNonterminal.FindTokenNonRecursive(new int[] { 2211 }));
        }

        private void CheckQueryHint(Token queryHint)
        {
            if (queryHint == null)
            {
                return;
            }
            // Follows the same path as a table source option: the same child symbol 2211, then the
            // same hint symbol 2209.
            CheckExpressionParameterList(queryHint.AsNonterminal.FindTokenNonRecursive(new int[] { 2211 }));
        }

        private void CheckExpressionParameterList(Token expressionParameterList)
        {
            if (expressionParameterList == null)
            {
                return;
            }
            CheckTableHints(expressionParameterList.AsNonterminal.FindTokensNonRecursive(new int[] { 2209 }), expressionParameterList);
        }

        private void CheckTableHints(IEnumerable<Token> tableHints, Token tableHintList)
        {
            if (tableHints == null)
            {
                return;
            }

            // Keyed by token so each hint keeps its own position for error marking. Values keeps
            // repeats: NOLOCK given twice yields Nolock twice, which the group check reports as a
            // conflict.
            Dictionary<Token, TableHint.TableHintType> typesByHints = new Dictionary<Token, TableHint.TableHintType>();
            foreach (Token tableHint in tableHints)
            {
                typesByHints.Add(tableHint, TableHint.GetTableHintType(tableHint));
            }

            CheckTableHints(typesByHints, tableHintList);
        }

        private void CheckTableHints(Dictionary<Token, TableHint.TableHintType> typesByHints, Token tableHintList)
        {
            // Group conflicts are reported against the whole list token. The per-hint checks below
            // still run afterwards.
            CheckTableHintsByGroups(typesByHints.Values, tableHintList);

            // This is null when no enclosing statement symbol is found. Null compares unequal to
            // every number below, so READCOMMITTEDLOCK is then accepted, and READPAST is rejected
            // unless a 2674 ancestor exists.
            int? parentStatementRuleIndex = FindParentStatement(tableHintList)?.Symbol.Index;
            Token parentTableOption = FindParent(tableHintList, 2674);

            foreach (KeyValuePair<Token, TableHint.TableHintType> pair in typesByHints)
            {
                Token key = pair.Key;
                TableHint.TableHintType type = pair.Value;
                switch (type)
                {
                    case TableHint.TableHintType.Readcommittedlock:
                        // READCOMMITTEDLOCK is rejected only when the nearest enclosing statement
                        // has symbol 2330, and the error marks the hint token itself.
                        if (parentStatementRuleIndex == 2330)
                        {
                            m_checkerContext.Highlighter.AddError(new SyntaxError(Resource.ERRORREADCOMMITTEDLOCKININSERT, key));
                        }
                        break;
                    case TableHint.TableHintType.Readpast:
                        // READPAST is accepted under statement symbols 2713 or 2131, or anywhere
                        // beneath a 2674 ancestor; otherwise it is reported on the hint token.
                        if (parentStatementRuleIndex != 2713 && parentStatementRuleIndex != 2131 &&
                            parentTableOption == null)
                        {
                            m_checkerContext.Highlighter.AddError(new SyntaxError(Resource.ERRORREADPASTALLOWEDUPDATEDELETE, key));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Collects the groups of each hint in turn. The first time a group is seen again, one
        /// error is reported and the method returns, so a list yields at most one group error.
        /// Example: FORCESEEK with FORCESCAN both give ForceSeekForceScan, and NOLOCK with TABLOCK
        /// share Granularity.
        /// </summary>
        private void CheckTableHintsByGroups(IEnumerable<TableHint.TableHintType> tableHintTypes, Token tableHintList)
        {
            List<TableHint.TableHintGroupType> groups = new List<TableHint.TableHintGroupType>();
            foreach (TableHint.TableHintType type in tableHintTypes)
            {
                IEnumerable<TableHint.TableHintGroupType> typeGroups = TableHint.GetTableHintGroupTypes(type);
                foreach (TableHint.TableHintGroupType group in typeGroups)
                {
                    if (!groups.Contains(group))
                    {
                        groups.Add(group);
                    }
                    else
                    {
                        // ForceSeekForceScan has its own message; every other shared group gets
                        // the general locking-conflict message.
                        if (group == TableHint.TableHintGroupType.ForceSeekForceScan)
                        {
                            m_checkerContext.Highlighter.AddError(new SyntaxError(Resource.ERRORFORCESEEKFORCESCAN, tableHintList));
                        }
                        else
                        {
                            m_checkerContext.Highlighter.AddError(new SyntaxError(Resource.ERRORCONFLICTLOCKINGHINT, tableHintList));
                        }
                        return;
                    }
                }
            }
        }

    }
}
