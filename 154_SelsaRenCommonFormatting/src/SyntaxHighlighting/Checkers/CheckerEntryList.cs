/*
 * Registers checkers against grammar symbol indexes and dispatches a token to every checker
 * registered for its symbol. Entries pair an index with a checker, and Add groups them in a
 * dictionary keyed by that index. RunCheck looks up the token's Symbol.Index and runs the matching
 * checkers in the order they were added.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers
{
    class CheckerEntry : BaseCheckerEntry<CheckerContext>
    {
        #region Constructors

        internal CheckerEntry(int tokenIndex, Checker checker) : base(tokenIndex, checker) { }

        #endregion

    }

    /// <summary>
    /// The pairing is set once at construction. TokenIndex is compared with a token's Symbol.Index,
    /// so it identifies a grammar symbol, not a position in the script.
    /// </summary>
    class BaseCheckerEntry<T>
        where T : class
    {
        #region Constructors

        internal BaseCheckerEntry(int tokenIndex, BaseChecker<T> generator)
        {
            TokenIndex = tokenIndex;
            Generator = generator;
        }

        #endregion

        #region Properties
        
        internal BaseChecker<T> Generator
        {
            get;
        }

        internal int TokenIndex
        {
            get;
        }


        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}] applied to token [{1}]", Generator, TokenIndex);
        }
    }

    class CheckerEntryList : BaseCheckerEntryList<CheckerContext> { }

    class BaseCheckerEntryList<T>
        where T : class
    {
        #region Fields

        /// <summary>
        /// Maps a symbol index to its checkers. A list is created on the first Add for an index, so
        /// every stored list has at least one checker.
        /// </summary>
        private readonly Dictionary<int, List<BaseChecker<T>>> m_data = new Dictionary<int, List<BaseChecker<T>>>();

        #endregion

        #region Internal methods

        /// <summary>
        /// An empty registry prints Empty. Otherwise each index gets a "Token [n]:" line, followed
        /// by one tab-indented bracketed line per checker.
        /// </summary>
        public override string ToString()
        {
            StringBuilder strbuilder = new StringBuilder();
            if (m_data.Count == 0)
            {
                strbuilder.Append("Empty");
            }
            else
            {
                foreach (var pair in m_data)
                {
                    strbuilder.AppendFormat("Token [{0}]:", pair.Key);
                    strbuilder.Append(System.Environment.NewLine);
                    foreach (var value in pair.Value)
                    {
                        strbuilder.AppendFormat("\t[{0}]\r\n", value);
                    }
                }

            }

            return strbuilder.ToString();
        }

        /// <summary>
        /// Duplicates are kept: adding the same checker twice for one index makes it run twice for
        /// each matching token.
        /// </summary>
        internal void Add(BaseCheckerEntry<T> entry)
        {
            List<BaseChecker<T>> entries;
            if (m_data.TryGetValue(entry.TokenIndex, out entries))
            {
                entries.Add(entry.Generator);
            }
            else
            {
                entries = new List<BaseChecker<T>> { entry.Generator };
                m_data.Add(entry.TokenIndex, entries);
            }
        }

        /// <summary>
        /// A token whose symbol has no registrations is ignored without error.
        /// </summary>
        internal void RunCheck(Token token, T context)
        {
            List<BaseChecker<T>> entries;
            if (m_data.TryGetValue(token.Symbol.Index, out entries))
            {
                foreach (var entry in entries)
                {
                    entry.RunCheck(token, context);
                }
            }
        }

        #endregion

    }
}
