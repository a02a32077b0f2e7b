/*
 * Prunes actions from the grammar's LR state table so that chosen statements and statement options
 * stop parsing in one mode. Each UnsupportedStatement names a root nonterminal, an optional chain
 * of nonterminals to descend through, and the symbols whose actions are to be cleared.
 * FillAzureActions and FillMsSqlActions look up every rule of each root with FindRules and pass it
 * to HandleRule, starting at the grammar's initial LR state. HandleRule replays the rule's symbols
 * by following shift and goto actions, recurses into the rules of each path nonterminal from the
 * state where that nonterminal is taken, and sets either AzureAction or Action to None on matched
 * transitions. After a walk completes, UpdateParentStates clears transitions into states left with
 * no live Azure action. AddError and the name builder are small helpers for error reporting and
 * naming.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.GrammarParser.Helpers
{
    /// <summary>
    /// Holds the unsupported-statement tables and the routines that walk them; every member is
    /// static, so the tables are shared by all callers.
    /// </summary>
    internal static class AzureHelper
    {
        /// <summary>
        /// Signature of the callback that AddError forwards to: the parser state, the message,
        /// where the offending text begins, and that text.
        /// </summary>
        internal delegate void OnAddError(ParserState state, string errorMsg, Location beginLocation,
            string tokenText);

        #region AzureGenerator

        /// <summary>
        /// Lets callers report an error without first checking for a handler; when the handler is
        /// null, the error is dropped without notice.
        /// </summary>
        internal static void AddError(OnAddError errorHandler, ParserState state, string errorMsg, Location beginLocation,
            string tokenText)
        {
            if (errorHandler != null)
                errorHandler(state, errorMsg, beginLocation, tokenText);
        }

        /// <summary>
        /// Builds an upper-case name from the leading words of a parsed statement. Terminals are
        /// joined with single spaces until a token whose text starts with a non-letter, and a
        /// nonterminal ends the name, adding its own text only at position 0 or 1. For example,
        /// tokens "backup", "master", "key", ";" give "BACKUP MASTER KEY", while "alter", "table",
        /// &lt;nonterminal&gt; give "ALTER TABLE" because the nonterminal sits at position 2.
        /// </summary>
        private static string GenerateStatementOrOptionName(NonterminalToken stmt)
        {
            string generatedName = "";
            for (int i = 0; i < stmt.Tokens.Length; i++)
            {
                // The length test keeps Text[0] from throwing on an empty token text; such a token
                // does not end the name.
                if (stmt.Tokens[i].Text.Length > 0 && !char.IsLetter(stmt.Tokens[i].Text[0]))
                    break;

                // A nonterminal always ends the name, whether or not its text is added.
                if (stmt.Tokens[i].IsNonterminal)
                {
                    // A nonterminal from the third token on is left out, so the name stays within
                    // the statement's leading keywords.
                    if (i >= 2)
                        break;

                    if (!string.IsNullOrEmpty(generatedName))
                        generatedName = generatedName + " ";
                    generatedName = generatedName + stmt.Tokens[i].Text.ToUpper();
                    break;
                }

                // Spaces go only between words, so the result never begins with a separator.
                if (!string.IsNullOrEmpty(generatedName))
                    generatedName = generatedName + " ";
                generatedName = generatedName + stmt.Tokens[i].Text.ToUpper();
            }
            // Empty when the first token already fails the letter test.
            return generatedName;
        }

        /// <summary>
        /// One step of a HandleRule walk: the state reached and the action in the previous state
        /// that led to it. The first entry has a null action because it is the state the walk
        /// starts in.
        /// </summary>
        private class StateWithAction
        {
            internal LRState State { get; }

            internal LRStateAction Action { get; }

            internal StateWithAction(LRState state, LRStateAction action)
            {
                State = state;
                Action = action;
            }
        }

        private static void GetTokenSuffixes(ParserStackItem stackItem,
            List<List<ParserStackItem>> suffixes)
        {
            foreach (var action in stackItem.State.LRStateActions)
            {
                var action1 = action.Action;
            }
        }

        /// <summary>
        /// Propagates pruning back along a walked path; the list holds the deepest state first
        /// because HandleRule inserts at index 0. If every action of a state, apart from those on
        /// the listed symbol indices, already has AzureAction None, the state leads nowhere in
        /// Azure mode, so the action that entered it is cleared too. Deeper states come first, so a
        /// cleared entering action already counts as None when the earlier state holding it is
        /// checked later in the same pass, which lets a dead end spread back several levels.
        /// </summary>
        private static void UpdateParentStates(List<StateWithAction> parentStates)
        {
            foreach (var stateWithAction in parentStates)
            {
                // Starts true and is dropped by the first action that still does something in
                // Azure mode; a state with no actions at all is treated as dead.
                var clearAction = true;
                foreach (var stateAction in stateWithAction.State.LRStateActions)
                {
                    // Actions on these symbol indices are ignored when judging whether the state
                    // is dead, so a state offering only them still counts as having no live
                    // action. An action with no symbol is never ignored here.
                    if (stateAction.Symbol != null &&
                        (stateAction.Symbol.Index == 8 ||
                         stateAction.Symbol.Index == 9 ||
                         stateAction.Symbol.Index == 10 ||
                         stateAction.Symbol.Index == 11 ||
                         stateAction.Symbol.Index == 48 ||
                         stateAction.Symbol.Index == 823 ||
                         stateAction.Symbol.Index == 1080 ||
                         stateAction.Symbol.Index == 829))
                        continue;

                    // Only AzureAction is checked, whichever mode HandleRule ran in.
                    if (stateAction.AzureAction == LRAction.None)
                        continue;

                    // One live action is enough to keep the state, so the scan stops.
                    clearAction = false;
                    break;
                }
                // Clears the action in the previous state that shifted or went to this one,
                // cutting the path into it for Azure parsing.
                if (clearAction)
                    stateWithAction.Action.AzureAction = LRAction.None;
            }
        }


        #region Unsupported Azure statements

        /// <summary>
        /// Describes one statement or option to prune. RootSymbolId is the nonterminal whose rules
        /// are walked; PathIds, when set, is the chain of nonterminals to descend through in order;
        /// SymbolIds are the symbols whose actions are cleared once the chain is matched. With both
        /// arrays null, every action is cleared in each state where the root's rules take a
        /// nonterminal.
        /// </summary>
        private class UnsupportedStatement
        {
            protected int m_rootSymbolId;
            protected int[] m_symbolIds;
            protected string m_name;
            protected bool m_checkPath;

            internal int RootSymbolId => m_rootSymbolId;

            internal int[] SymbolIds => m_symbolIds;

            internal string Name => m_name;

            internal bool CheckPath => m_checkPath;

            /// <summary>
            /// Set only by the main constructor; null means the symbols are matched directly in the
            /// root's rules.
            /// </summary>
            internal int[] PathIds { get; }

            /// <summary>
            /// Main constructor; the two shorter forms below forward to it.
            /// </summary>
            internal UnsupportedStatement(int rootSymbolId, int[] pathIds = null,
                int[] symbolIds = null, string name = null, bool checkPath = false)
            {
                m_rootSymbolId = rootSymbolId;
                PathIds = pathIds;
                m_symbolIds = symbolIds;
                m_name = name;
                m_checkPath = checkPath;
            }

            /// <summary>
            /// Shorthand for clearing one symbol directly within the root's rules: (1778, 270)
            /// becomes root 1778, no path, symbols { 270 }.
            /// </summary>
            internal UnsupportedStatement(int rootSymbolId, int symbolId)
                : this(rootSymbolId, null, new[] { symbolId })
            {

            }

            /// <summary>
            /// Keeps the whole-root behaviour of a null path and null symbols while attaching a
            /// name.
            /// </summary>
            internal UnsupportedStatement(int rootSymbolId, string name)
                : this(rootSymbolId, null, null, name)
            {
            }
        }

        /// <summary>
        /// An empty table, so it holds no entries to process.
        /// </summary>
        private static UnsupportedStatement[] UnsupportedAzureStatements = new UnsupportedStatement[]
        {};

        #region Sql Azure v12

        /// <summary>
        /// Empty, so FillMsSqlActions finds nothing to walk.
        /// </summary>
        private static UnsupportedStatement[] UnsupportedAzureStatementsV12 = new UnsupportedStatement[]
        { };

        /// <summary>
        /// The entries FillAzureActions applies to AzureAction. Three forms appear: root only,
        /// which clears every action in each state where the root's rules take a nonterminal; root
        /// with symbols, which clears those symbols' actions directly in the root's rules; and root
        /// with a path, which first descends through the listed nonterminals. A root can appear
        /// several times, as 1939 and 2131 do, and each entry is walked separately over all rules
        /// of that root.
        /// </summary>
        private static UnsupportedStatement[] UnsupportedMsSqlStatementsV12 = new UnsupportedStatement[]
        {
            new UnsupportedStatement(2094),
            new UnsupportedStatement(2097),
            new UnsupportedStatement(2102),
            new UnsupportedStatement(2105),
            new UnsupportedStatement(2119),

            new UnsupportedStatement(1778, 270),
            new UnsupportedStatement(1779, 434),
            new UnsupportedStatement(1786, 931),
            new UnsupportedStatement(1787, null, new int[] { 947 }, "BACKUP MASTER KEY"),
            new UnsupportedStatement(1796, null, new int[] { 1361 }, "BACKUP SERVICE MASTER KEY"),
            new UnsupportedStatement(2515, 434),
            new UnsupportedStatement(2519, 731),
            new UnsupportedStatement(2521, 811),
            new UnsupportedStatement(2522, 898),
            new UnsupportedStatement(2524, 931),
            new UnsupportedStatement(2527, null, new int[] { 947 }, "RESTORE MASTER KEY"),
            new UnsupportedStatement(2531, 1288),
            new UnsupportedStatement(2532, null, new int[] { 1361 }, "RESTORE SERVICE MASTER KEY"),
            new UnsupportedStatement(2533, 1574),

            new UnsupportedStatement(1660, 158),
            new UnsupportedStatement(1666, 220),
            new UnsupportedStatement(1667, 248),
            new UnsupportedStatement(1670, 415),
            new UnsupportedStatement(1671, 417),
            new UnsupportedStatement(1674, 166),
            new UnsupportedStatement(1676, 675),
            new UnsupportedStatement(1685, 678),
            new UnsupportedStatement(1701, 987),
            new UnsupportedStatement(1707, 1200),
            new UnsupportedStatement(1710, 1361),
            new UnsupportedStatement(1711, 795),
            new UnsupportedStatement(1712, 1157),
            new UnsupportedStatement(1714, 1296),
            new UnsupportedStatement(1726, 1350),
            new UnsupportedStatement(1727, 1350),
            new UnsupportedStatement(1728, 1350),
            new UnsupportedStatement(1730, 1350),
            new UnsupportedStatement(1731, 1361),
            new UnsupportedStatement(1732, 1361),
            new UnsupportedStatement(1744, 1601),

            new UnsupportedStatement(1925, 220),
            new UnsupportedStatement(1926, 248),
            new UnsupportedStatement(1931, 340),
            new UnsupportedStatement(1932, 415),
            new UnsupportedStatement(1933, 417),
            new UnsupportedStatement(1936, 166),
            new UnsupportedStatement(1937, 675),
            new UnsupportedStatement(1946, 678),
            new UnsupportedStatement(1947, 1062),
            new UnsupportedStatement(1965, 987),
            new UnsupportedStatement(1975, 1193),
            new UnsupportedStatement(1978, 1361),
            new UnsupportedStatement(1979, 1268),
            new UnsupportedStatement(1981, 1296),
            new UnsupportedStatement(1994, 1350),
            new UnsupportedStatement(1995, 1350),
            new UnsupportedStatement(1996, 1350),
            new UnsupportedStatement(1997, 1361),
            new UnsupportedStatement(2006, 1601),

            new UnsupportedStatement(1805, 343),
            new UnsupportedStatement(1806, 573),
            new UnsupportedStatement(2159, 343),
            new UnsupportedStatement(2277, 343),
            new UnsupportedStatement(2381, 343),
            new UnsupportedStatement(2502, 1231),
            new UnsupportedStatement(2504, 1233),
            new UnsupportedStatement(2575, 1344),
            new UnsupportedStatement(2599, 1372),
            new UnsupportedStatement(2600, 1387),

            new UnsupportedStatement(1679, new int[] { 1675 }, new int[] { 726, 931, 729, 805, 332 }),
            new UnsupportedStatement(1679, new int[] { 1675, 1854 }, new int[] { 307 }),
            new UnsupportedStatement(1704, new int[] { 2247 }, new int[] { 1259 }),
            new UnsupportedStatement(1739, new int[] { 1736 }, new int[] { 735, 740, 738 }),
            new UnsupportedStatement(1681, new int[] { 2739 }, new int[] { 149 }),
            new UnsupportedStatement(1680, null, new int[] { 1350 }),
            new UnsupportedStatement(1699, 937),
            new UnsupportedStatement(1939, new int[] { 2077 }, new int[] { 1594 }),
            new UnsupportedStatement(1939, new int[] { 2050 }, new int[] { 1090 }),
            new UnsupportedStatement(1939, new int[] { 2245 }, new int[] { 754 }),
            new UnsupportedStatement(1939, new int[] { 1910 }, new int[] { 332 }),
            new UnsupportedStatement(1939, null, new int[] { 754, 1400, 166, 675 }),
            new UnsupportedStatement(1959, new int[] { 1961, 1960, 2236 }, new int[] { 735 }),
            new UnsupportedStatement(2002, null, new int[] { 736 }),
            new UnsupportedStatement(2002, new int[] { 2409, 2236 }, new int[] { 735 }),
            new UnsupportedStatement(2002, new int[] { 2648, 2645, 2647, 2646 }, new int[] { 734 }),
            new UnsupportedStatement(1940, null, new int[] { 1350 }),
            new UnsupportedStatement(1963, 937),
            new UnsupportedStatement(2131, new int[] { 2328, 2556 }, new int[] { 1098, 1096 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2556, 1915 }, new int[] { 334 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2556, 2252 }, new int[] { 774 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2556, 2422 }, new int[] { 1099 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2665, 2664 }, new int[] { 823, 1125, 1220, 1255, 1349, 1547 }),
            new UnsupportedStatement(2153, null, new int[] { 687 }),
            new UnsupportedStatement(2153, new int[] { 2147 }, new int[] { 270, 340, 415, 678, 987, 1200, 1244, 1296, 1361 }),
            new UnsupportedStatement(2153, new int[] { 2148 }, new int[] { 166, 220, 248, 1268, 1350, 1601 }),
            new UnsupportedStatement(2153, new int[] { 2145 }, new int[] { 687 }),
            new UnsupportedStatement(2158, null, new int[] { 1350 }),
            new UnsupportedStatement(2134, null, new int[] { 1350 }),
            new UnsupportedStatement(2204, new int[] { 2194 }, new int[] { 934 }),
            new UnsupportedStatement(2204, new int[] { 2196 }, new int[] { 162 }),
            new UnsupportedStatement(2195, new int[] { 2197 }, new int[] { 934 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2556 }, new int[] { 1098, 1096 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2556, 1915 }, new int[] { 334 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2556, 2252 }, new int[] { 774 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2556, 2422 }, new int[] { 1099 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2665, 2664 }, new int[] { 823, 1125, 1220, 1255, 1349, 1547 }),
            new UnsupportedStatement(2595, new int[] { 2594, 2593 }, new int[] { 1246 }),
            new UnsupportedStatement(1813, null, new int[] { 583 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2556 }, new int[] { 1098, 1096 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2556, 1915 }, new int[] { 334 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2556, 2252 }, new int[] { 774 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2556, 2422 }, new int[] { 1099 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2665, 2664 }, new int[] { 823, 1125, 1220, 1255, 1349, 1547 })
        };

        #endregion

        #region MS SQL

        /// <summary>
        /// Uses the same three forms as the V12 table. For a path entry such as (2002, { 2648, 2683
        /// }, { 1483 }), a walk descends into the rules of 2648 reached from 2002's rules, then
        /// into the rules of 2683 reached from those, and clears 1483 only inside the latter.
        /// </summary>
        private static UnsupportedStatement[] UnsupportedMsSqlStatements = new UnsupportedStatement[]
        {
            new UnsupportedStatement(2083),
            new UnsupportedStatement(2084),
            new UnsupportedStatement(2085),
            new UnsupportedStatement(2087),
            new UnsupportedStatement(2088),
            new UnsupportedStatement(2089),
            new UnsupportedStatement(2090),
            new UnsupportedStatement(2091),
            new UnsupportedStatement(2092),
            new UnsupportedStatement(2093),
            new UnsupportedStatement(2094),
            new UnsupportedStatement(2095),
            new UnsupportedStatement(2096),
            new UnsupportedStatement(2097),
            new UnsupportedStatement(2098),
            new UnsupportedStatement(2099),
            new UnsupportedStatement(2101),
            new UnsupportedStatement(2102),
            new UnsupportedStatement(2105),
            new UnsupportedStatement(2109),
            new UnsupportedStatement(2111),
            new UnsupportedStatement(2112),
            new UnsupportedStatement(2113),
            new UnsupportedStatement(2114),
            new UnsupportedStatement(2115),
            new UnsupportedStatement(2116),
            new UnsupportedStatement(2119),
            new UnsupportedStatement(2120),
            new UnsupportedStatement(2118),

            new UnsupportedStatement(1778, 270),
            new UnsupportedStatement(1779, 434),
            new UnsupportedStatement(1786, 931),
            new UnsupportedStatement(1787, null, new int[] { 947 }, "BACKUP MASTER KEY"),
            new UnsupportedStatement(1796, null, new int[] { 1361 }, "BACKUP SERVICE MASTER KEY"),
            new UnsupportedStatement(2515, 434),
            new UnsupportedStatement(2519, 731),
            new UnsupportedStatement(2521, 811),
            new UnsupportedStatement(2522, 898),
            new UnsupportedStatement(2524, 931),
            new UnsupportedStatement(2527, null, new int[] { 947 }, "RESTORE MASTER KEY"),
            new UnsupportedStatement(2531, 1288),
            new UnsupportedStatement(2532, null, new int[] { 1361 }, "RESTORE SERVICE MASTER KEY"),
            new UnsupportedStatement(2533, 1574),

            new UnsupportedStatement(1658, 150),
            new UnsupportedStatement(1660, 158),
            new UnsupportedStatement(1663, 160),
            new UnsupportedStatement(1666, 220),
            new UnsupportedStatement(1667, 248),
            new UnsupportedStatement(1668, 270),
            new UnsupportedStatement(1670, 415),
            new UnsupportedStatement(1671, 417),
            new UnsupportedStatement(1674, 166),
            new UnsupportedStatement(1676, 675),
            new UnsupportedStatement(1685, 678),
            new UnsupportedStatement(1688, 687),
            new UnsupportedStatement(1692, 781),
            new UnsupportedStatement(1693, 781),
            new UnsupportedStatement(1694, 781),
            new UnsupportedStatement(1700, 947),
            new UnsupportedStatement(1701, 987),
            new UnsupportedStatement(1702, 1134),
            new UnsupportedStatement(1703, 1134),
            new UnsupportedStatement(1707, 1200),
            new UnsupportedStatement(1710, 1361),
            new UnsupportedStatement(1711, 795),
            new UnsupportedStatement(1712, 1157),
            new UnsupportedStatement(1714, 1296),
            new UnsupportedStatement(1716, 1332),
            new UnsupportedStatement(1721, 1347),
            new UnsupportedStatement(1726, 1350),
            new UnsupportedStatement(1727, 1350),
            new UnsupportedStatement(1728, 1350),
            new UnsupportedStatement(1730, 1350),
            new UnsupportedStatement(1731, 1361),
            new UnsupportedStatement(1732, 1361),
            new UnsupportedStatement(1733, 1463),
            new UnsupportedStatement(1744, 1601),
            new UnsupportedStatement(1745, 1610),

            new UnsupportedStatement(1921, 65),
            new UnsupportedStatement(1922, 150),
            new UnsupportedStatement(1923, 158),
            new UnsupportedStatement(1924, 160),
            new UnsupportedStatement(1925, 220),
            new UnsupportedStatement(1926, 248),
            new UnsupportedStatement(1927, 270),
            new UnsupportedStatement(1930, 314),
            new UnsupportedStatement(1931, 340),
            new UnsupportedStatement(1932, 415),
            new UnsupportedStatement(1933, 417),
            new UnsupportedStatement(1936, 166),
            new UnsupportedStatement(1937, 675),
            new UnsupportedStatement(1941, 547),
            new UnsupportedStatement(1946, 678),
            new UnsupportedStatement(1947, 1062),
            new UnsupportedStatement(1948, 1365),
            new UnsupportedStatement(1954, 781),
            new UnsupportedStatement(1955, 781),
            new UnsupportedStatement(1956, 781),
            new UnsupportedStatement(1964, 947),
            new UnsupportedStatement(1965, 987),
            new UnsupportedStatement(1972, 1134),
            new UnsupportedStatement(1973, 1134),
            new UnsupportedStatement(1975, 1193),
            new UnsupportedStatement(1978, 1361),
            new UnsupportedStatement(1979, 1268),
            new UnsupportedStatement(1981, 1296),
            new UnsupportedStatement(1982, 1311),
            new UnsupportedStatement(1984, 1332),
            new UnsupportedStatement(1989, 1347),
            new UnsupportedStatement(1994, 1350),
            new UnsupportedStatement(1995, 1350),
            new UnsupportedStatement(1996, 1350),
            new UnsupportedStatement(1997, 1361),
            new UnsupportedStatement(2000, 1463),
            new UnsupportedStatement(2006, 1601),
            new UnsupportedStatement(2008, 1610),

            new UnsupportedStatement(1647, 1389),
            new UnsupportedStatement(1805, 343),
            new UnsupportedStatement(1806, 573),
            new UnsupportedStatement(1849, 293),
            new UnsupportedStatement(1851, 947),
            new UnsupportedStatement(1852, 1463),
            new UnsupportedStatement(2159, 343),
            new UnsupportedStatement(2277, 343),
            new UnsupportedStatement(2381, 343),
            new UnsupportedStatement(2412, 947),
            new UnsupportedStatement(2413, 1463),
            new UnsupportedStatement(2499, 1224),
            new UnsupportedStatement(2502, 1231),
            new UnsupportedStatement(2504, 1233),
            new UnsupportedStatement(2575, 1344),
            new UnsupportedStatement(2599, 1372),
            new UnsupportedStatement(2600, 1387),
            new UnsupportedStatement(2715, 1545),
            new UnsupportedStatement(2746, 1603),

            new UnsupportedStatement(1679, new int[] { 1675 }, new int[] { 726, 931, 729, 805, 332 }),
            new UnsupportedStatement(1679, new int[] { 1675, 1854 }, new int[] { 307 }),
            new UnsupportedStatement(1695, new int[] { 2273, 2266, 2265 }, new int[] { 675 }),
            new UnsupportedStatement(1695, new int[] { 2264 }, new int[] { 705 }),
            new UnsupportedStatement(1697, new int[] { 1696 }, new int[] { 1134, 1250 }),
            new UnsupportedStatement(1697, new int[] { 1696, 2316, 2315 }, new int[] { 1121, 743, 1404, 78, 77, 967 }),
            new UnsupportedStatement(1697, new int[] { 1696, 2322, 2321 }, new int[] { 78, 77 }),
            new UnsupportedStatement(1704, new int[] { 2469, 2468 }, new int[] { 675, 1023 }),
            new UnsupportedStatement(1704, new int[] { 2461 }, new int[] { 705, 1023 }),
            new UnsupportedStatement(1704, new int[] { 2247 }, new int[] { 1259 }),
            new UnsupportedStatement(1713, null, new int[] { 51, 588 }),
            new UnsupportedStatement(2714, new int[] { 2624, 2622 }, new int[] { 849 }),
            new UnsupportedStatement(1739, new int[] { 1736, 2642 }, new int[] { 1300, 1259 }),
            new UnsupportedStatement(1739, new int[] { 1736 }, new int[] { 273, 1462, 735, 1134, 929, 740, 738 }),
            new UnsupportedStatement(1681, new int[] { 2739 }, new int[] { 149 }),
            new UnsupportedStatement(1681, new int[] { 2394 }, new int[] { 1259 }),
            new UnsupportedStatement(1681, new int[] { 2461 }, new int[] { 705 }),
            new UnsupportedStatement(1681, new int[] { 2740, 2138 }, new int[] { 675 }),
            new UnsupportedStatement(1680, null, new int[] { 1350 }),
            new UnsupportedStatement(1680, new int[] { 2740, 2138 }, new int[] { 675 }),
            new UnsupportedStatement(1680, new int[] { 2461 }, new int[] { 705 }),
            new UnsupportedStatement(1699, 937),
            new UnsupportedStatement(1742, new int[] { 1741, 1740 }, new int[] { 1137 }),
            new UnsupportedStatement(1742, new int[] { 1741, 1740 }, new int[] { 550 }),
            new UnsupportedStatement(1743, new int[] { 2729, 2728 }, new int[] { 675 }),
            new UnsupportedStatement(1939, new int[] { 2077 }, new int[] { 1594 }),
            new UnsupportedStatement(1939, new int[] { 2050 }, new int[] { 1090 }),
            new UnsupportedStatement(1939, new int[] { 2245 }, new int[] { 754 }),
            new UnsupportedStatement(1939, new int[] { 1910 }, new int[] { 332 }),
            new UnsupportedStatement(1939, null, new int[] { 754, 1400, 166, 675 }),
            new UnsupportedStatement(1957, new int[] { 2273, 2266, 2265 }, new int[] { 675 }),
            new UnsupportedStatement(1957, new int[] { 2264 }, new int[] { 705 }),
            new UnsupportedStatement(1959, new int[] { 1961, 1960, 2314, 2313 }, new int[] { 1121, 743, 1404, 78, 77, 967 }),
            new UnsupportedStatement(1959, new int[] { 1961, 1960, 2236 }, new int[] { 735 }),
            new UnsupportedStatement(1959, new int[] { 1961, 1960, 1801, 1800 }, new int[] { 1121, 743, 1404, 836, 1441, 606 }),
            new UnsupportedStatement(1974, new int[] { 2469, 2468 }, new int[] { 675, 1023 }),
            new UnsupportedStatement(1974, new int[] { 2461 }, new int[] { 705 }),
            new UnsupportedStatement(1974, new int[] { 2247 }, new int[] { 1259 }),
            new UnsupportedStatement(1999, new int[] { 2624, 2622 }, new int[] { 849 }),
            new UnsupportedStatement(2002, null, new int[] { 736 }),
            new UnsupportedStatement(2002, new int[] { 2409 }, new int[] { 1090 }),
            new UnsupportedStatement(2002, new int[] { 2409, 2236 }, new int[] { 735 }),
            new UnsupportedStatement(2002, new int[] { 2648, 2683 }, new int[] { 1483 }),
            new UnsupportedStatement(2002, new int[] { 2671, 2662 }, new int[] { 1483 }),
            new UnsupportedStatement(2002, new int[] { 2671, 2662, 2365, 2365 }, new int[] { 982, 654 }),
            new UnsupportedStatement(2002, new int[] { 2648, 2645, 2647, 2646 }, new int[] { 734, 1300 }),
            new UnsupportedStatement(2002, new int[] { 2648, 2654, 2653, 2651, 2658, 1909, 2314, 2313 }, new int[] { 1121, 743, 78, 77 }),
            new UnsupportedStatement(1942, new int[] { 2739 }, new int[] { 149 }),
            new UnsupportedStatement(1942, new int[] { 2394 }, new int[] { 1259 }),
            new UnsupportedStatement(1942, new int[] { 2461 }, new int[] { 705 }),
            new UnsupportedStatement(1942, new int[] { 2740, 2138 }, new int[] { 675 }),
            new UnsupportedStatement(1940, null, new int[] { 1350 }),
            new UnsupportedStatement(1940, new int[] { 2740, 2138 }, new int[] { 675 }),
            new UnsupportedStatement(1940, new int[] { 2461 }, new int[] { 705 }),
            new UnsupportedStatement(1963, 937),
            new UnsupportedStatement(2003, null, new int[] { 705 }),
            new UnsupportedStatement(2003, new int[] { 2687, 2686 }, new int[] { 982 }),
            new UnsupportedStatement(2004, new int[] { 2721 }, new int[] { 270, 160 }),
            new UnsupportedStatement(2004, null, new int[] { 1137 }),
            new UnsupportedStatement(2004, new int[] { 2724, 2723 }, new int[] { 550 }),
            new UnsupportedStatement(2005, new int[] { 2729, 2728 }, new int[] { 675 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2556 }, new int[] { 1098, 1096 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2556, 1915 }, new int[] { 334 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2556, 2252 }, new int[] { 774 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2556, 2422 }, new int[] { 1099 }),
            new UnsupportedStatement(2131, new int[] { 2328, 2665, 2664 }, new int[] { 823, 1125, 1220, 1255, 1349, 1547 }),
            new UnsupportedStatement(2153, null, new int[] { 947, 687 }),
            new UnsupportedStatement(2153, new int[] { 2147 }, new int[] { 65, 150, 270, 340, 415, 547, 678, 781, 987, 1134, 1200, 1244, 1296, 1311, 1347, 1361, 1610 }),
            new UnsupportedStatement(2153, new int[] { 2148 }, new int[] { 166, 220, 248, 417, 1268, 1332, 1350, 1601 }),
            new UnsupportedStatement(2153, new int[] { 2139 }, new int[] { 158 }),
            new UnsupportedStatement(2153, new int[] { 2145 }, new int[] { 687 }),
            new UnsupportedStatement(2153, new int[] { 2140 }, new int[] { 160 }),
            new UnsupportedStatement(2153, new int[] { 2154 }, new int[] { 1463 }),
            new UnsupportedStatement(2153, new int[] { 2152 }, new int[] { 1389 }),
            new UnsupportedStatement(2158, null, new int[] { 1350 }),
            new UnsupportedStatement(2134, null, new int[] { 1350 }),
            new UnsupportedStatement(2204, new int[] { 2194 }, new int[] { 934 }),
            new UnsupportedStatement(2204, new int[] { 2196 }, new int[] { 162 }),
            new UnsupportedStatement(2195, new int[] { 2197 }, new int[] { 934 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2556 }, new int[] { 1098, 1096 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2556, 1915 }, new int[] { 334 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2556, 2252 }, new int[] { 774 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2556, 2422 }, new int[] { 1099 }),
            new UnsupportedStatement(2330, new int[] { 2328, 2665, 2664 }, new int[] { 823, 1125, 1220, 1255, 1349, 1547 }),
            new UnsupportedStatement(2595, new int[] { 2594, 2593 }, new int[] { 141, 145, 325, 146, 337, 1081, 1246 }),
            new UnsupportedStatement(1813, null, new int[] { 583 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2556 }, new int[] { 1098, 1096 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2556, 1915 }, new int[] { 334 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2556, 2252 }, new int[] { 774 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2556, 2422 }, new int[] { 1099 }),
            new UnsupportedStatement(2713, new int[] { 2328, 2665, 2664 }, new int[] { 823, 1125, 1220, 1255, 1349, 1547 }),
            new UnsupportedStatement(2742, new int[] { 1888, 1887 }, new int[] { 1612, 274 })
        };

        #endregion
        #endregion

        /// <summary>
        /// Replays one grammar rule through the LR state table, starting at initialState, and
        /// clears actions along the way. pathIndex selects the next path nonterminal to look for.
        /// Once pathIndex passes the end of pathIds, or when there is no path, the frame is in
        /// matching mode and clears the action of each symbol listed in symbolIds. Mode -1, used
        /// when both arrays are null, clears every action of the state at each nonterminal.
        /// azureAction picks which field is cleared, and the walk stops early, skipping
        /// UpdateParentStates, as soon as a symbol has no shift or goto to follow.
        /// </summary>
        private static void HandleRule(Grammar grammar, Rule rule, LRState initialState,
            int[] pathIds, int pathIndex, int[] symbolIds, bool azureAction)
        {
            // Holds the visited states with the deepest first, the order UpdateParentStates relies
            // on for its single backward pass.
            List<StateWithAction> parentStates = new List<StateWithAction>();
            LRState currentState = initialState;
            LRStateAction stateAction = null;
            // Zero means the path is matched or absent and symbolIds apply; -1 means clear
            // everything; any other value is the nonterminal still to be found.
            int currentPathId = 0;
            // The start state gets a null action, because no transition within this rule led into
            // it.
            parentStates.Insert(0, new StateWithAction(currentState, null));

            if (pathIds == null && symbolIds == null)
                currentPathId = -1;

            // Example: for pathIds { 1675, 1854 }, pathIndex 0 looks for 1675; the recursive call
            // into 1675's rules gets pathIndex 1 and looks for 1854; the call below that gets 2,
            // which is past the end, so currentPathId stays 0 and symbol 307 is cleared there.
            if (pathIds != null && pathIndex < pathIds.Length)
                currentPathId = pathIds[pathIndex];

            // Symbols are taken in rule order, so each lookup uses the state reached after all the
            // symbols before it.
            foreach (var symbol in rule.Symbols)
            {
                if (currentPathId == 0)
                {
                    //Current path matches, so perform the action on all symbol ids that are specified 
                    foreach (var symbolId in symbolIds)
                    {
                        // The action is read from the current state, before the symbol itself is
                        // shifted or taken as a goto, so clearing it cuts the transition on that
                        // symbol.
                        if (symbol.Index == symbolId)
                        {
                            //We should clear all actions for the specified symbol
                            var action = currentState[symbol.Index];
                            // A symbol with no action in this state is skipped here.
                            if (action != null)
                            {
                                // In Azure mode only AzureAction changes, so Action still holds
                                // the shift or goto and the walk below continues past the cleared
                                // symbol. In the other mode Action becomes None, and the walk ends
                                // at this symbol.
                                if (azureAction)
                                    action.AzureAction = LRAction.None;
                                else
                                    action.Action = LRAction.None;
                            }
                        }
                    }
                }

                if (symbol.SymbolType == SymbolType.Nonterminal)
                {
                    // This runs before the goto below is read, so in the non-Azure mode the goto
                    // itself is cleared and the walk returns at once.
                    if (currentPathId == -1)
                    {
                        // clear all actions of the current state
                        foreach (var action in currentState.LRStateActions)
                        {
                            if (azureAction)
                                action.AzureAction = LRAction.None;
                            else
                                action.Action = LRAction.None;
                        }
                    }

                    //If symbols map than increment path index & check if symbol index is path id
                    if (symbol.Index == currentPathId)
                    {
                        // Only this frame's counter moves: the nested walks start one step further
                        // along the path, while this rule continues with its remaining symbols.
                        pathIndex++;

                        //If current state contains statement path id than we should check it in it's state
                        var newRules = FindRules(grammar, symbol.Index);
                        // Each rule of the path nonterminal is walked from the current state,
                        // where the goto on that nonterminal is taken. In an LR automaton this is
                        // also the state where parsing of the nonterminal's right-hand side
                        // begins.
                        foreach (var newRule in newRules)
                        {
                            HandleRule(grammar, newRule, currentState, pathIds, pathIndex, symbolIds, azureAction);
                        }
                    }
                }

                // Reads the transition on this symbol from the current state; for a shift or goto,
                // stateAction.Value is the index of the next state in the LR state table.
                stateAction = currentState[symbol.Index];
                // Any other action, including one set to None above, means the rule cannot be
                // followed further from this state, so the method returns without the parent
                // update.
                if (stateAction.Action == LRAction.Shift || stateAction.Action == LRAction.Goto)
                    currentState = grammar.GetLrStateTable()[stateAction.Value];
                else
                    return;

                // Records the state entered, together with the action that entered it, at the
                // front of the list.
                parentStates.Insert(0, new StateWithAction(currentState,stateAction));
            }
            // Reached only when every symbol of the rule was followed; in Azure mode this can also
            // clear actions that lead into the emptied states.
            UpdateParentStates(parentStates);
        }

        /// <summary>
        /// Linear scan of the rule table for every rule whose left-hand nonterminal has this index.
        /// It returns an empty array when none match, and the callers then do nothing for that
        /// entry.
        /// </summary>
        private static Rule[] FindRules(Grammar grammar, int symbolId)
        {
            var rules = new List<Rule>();
            foreach (var rule in grammar.GetRuleTable())
            {
                if (rule.Nonterminal.Index == symbolId)
                    rules.Add(rule);
            }
            return rules.ToArray();
        }

        /// <summary>
        /// Applies the V12 table with azureAction set, so only AzureAction fields change and the
        /// Action fields used to follow states stay intact. Entries are handled in table order.
        /// </summary>
        internal static void FillAzureActions(Grammar grammar)
        {
            foreach (var statement in UnsupportedMsSqlStatementsV12)
            {
                var rules = FindRules(grammar, statement.RootSymbolId);
                foreach (var rule in rules)
                {
                    // Every rule of the root is walked from the grammar's initial LR state, with
                    // pathIndex 0 so the first path nonterminal, if any, is looked for in the
                    // root's own rules.
                    HandleRule(grammar, rule, grammar.InitialLRState, statement.PathIds, 0, statement.SymbolIds, true);
                }
            }
        }

        /// <summary>
        /// Runs the same loop in the non-Azure mode, where the Action fields themselves are set to
        /// None. The table it reads is empty, so it leaves the grammar as it is.
        /// </summary>
        internal static void FillMsSqlActions(Grammar grammar)
        {
            foreach (var statement in UnsupportedAzureStatementsV12)
            {
                var rules = FindRules(grammar, statement.RootSymbolId);
                foreach (var rule in rules)
                {
                    HandleRule(grammar, rule, grammar.InitialLRState, statement.PathIds, 0, statement.SymbolIds, false);
                }
            }
        }
        #endregion

    }
}
