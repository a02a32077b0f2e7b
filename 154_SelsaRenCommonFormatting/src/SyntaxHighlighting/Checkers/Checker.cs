/*
 * Fixes the context type to CheckerContext; ToString reports the concrete class name.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers
{
    abstract class Checker : BaseChecker<CheckerContext>
    {
        public override string ToString()
        {
            return GetType().Name;
        }

    }

}
