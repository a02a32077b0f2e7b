/*
 * Reads each parameter declaration node and records its name together with the text of its default
 * value, or null if it has none, in the DefaultValueGlobalContext dictionary. Function parameters
 * are scanned token by token after the equals sign, while procedure parameters keep their default
 * in a dedicated child node.
 */
using System.Text;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter.DefaultValues
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class DefaultValueLoadingRefactor : Refactor
    {
        private const int COMMA = 1222;

        private const int EQUALS = 36;

        private const int FUNCTION_PARAMETER_DECLARATION = 2268;

        private const int LOCAL_VARIABLE = 1570;

        private const int PROCEDURE_PARAMETER_DECLARATION = 2462;

        private const int PROCEDURE_PARAMETER_DEFAULT_VALUE = 2463;

        public DefaultValueLoadingRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void Format(
            Token token,
            RefactorContext refactorContextSettings,
            GlobalRefactorContext globalRefactorContext)
        {
            // It acts only when the pass supplies a DefaultValueGlobalContext; with any other
            // context the call returns without touching anything.
            DefaultValueGlobalContext context = globalRefactorContext as DefaultValueGlobalContext;
            if (context == null)
            {
                return;
            }

            switch (token.Symbol.Index)
            {
                case FUNCTION_PARAMETER_DECLARATION:
                    ProcessFunctionParameter(token.AsNonterminal, context);
                    break;

                case PROCEDURE_PARAMETER_DECLARATION:
                    ProcessProcedureParameter(token.AsNonterminal, context);
                    break;
            }
        }

        private static void ProcessFunctionParameter(NonterminalToken token, DefaultValueGlobalContext context)
        {
            Token parameterNameToken = token.FindTokenNonRecursive(LOCAL_VARIABLE);
            if (parameterNameToken == null)
            {
                return;
            }

            string parameterName = parameterNameToken.Text;
            string defaultValue = null;

            Token defaultDeclaration = token.FindTokenNonRecursive(EQUALS);
            if (defaultDeclaration != null)
            {
                StringBuilder builder = new StringBuilder();
                int depth = 0;

                // Collects tokens until a comma or closing parenthesis at nesting depth zero, so
                // commas inside calls stay in the value. For "= dbo.f(1, 2), @q int", depth rises
                // to 1 at '(' and falls back to 0 at ')', the inner comma is kept, and the scan
                // stops at the next comma, giving "dbo.f(1, 2)". For the last parameter, the
                // list's own ')' ends the scan.
                for (Token t = defaultDeclaration.NextNonComment();
                     t != null && (depth > 0 || (t.Symbol.Index != COMMA && t.Text != ")"));
                     t = t.NextNonComment())
                {
                    if (t.Text == "(")
                    {
                        depth++;
                    }
                    else if (t.Text == ")")
                    {
                        depth--;
                    }
                    builder.Append(t.TextWithGarbageNonComment);
                }
                defaultValue = builder.ToString().Trim();
            }

            // With the Dictionary built in Load, Add throws on a key already present, so a
            // repeated parameter name aborts the whole walk.
            context.DefaultValues.Add(parameterName, defaultValue);
        }

        private static void ProcessProcedureParameter(NonterminalToken token, DefaultValueGlobalContext context)
        {
            Token parameterNameToken = token.FindTokenNonRecursive(LOCAL_VARIABLE);
            if (parameterNameToken == null)
            {
                return;
            }
            string parameterName = parameterNameToken.Text;

            Token defaultValueToken = token.FindTokenNonRecursive(PROCEDURE_PARAMETER_DEFAULT_VALUE);
            // The whole default-value node is taken as written, without comments, and then
            // trimmed.
            string defaultValue = defaultValueToken == null ? null : defaultValueToken.TextWithGarbageNonComment.Trim();

            context.DefaultValues.Add(parameterName, defaultValue);
        }
    }
}
