/*
 * Abstract base for checkers that inspect one parse-tree token with a shared context of type T.
 * Callers go through the internal RunCheck, which forwards to the subclass's Check, and ToString
 * gives the concrete class name that the entry and list ToString output prints.
 */
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers
{
    abstract class BaseChecker<T>
        where T : class
    {
        #region Abstract methods

        protected abstract void Check(Token token, T context);

        protected static void ThrowIfArgumentNull(object argument, string name)
        {
            if (argument == null)
            {
                throw new System.ArgumentNullException(name);
            }
        }

        #endregion

        public override string ToString()
        {
            return GetType().Name;
        }

        internal void RunCheck(Token token, T context)
        {
            Check(token, context);
        }
    }
}
