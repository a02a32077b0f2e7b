/*
 * Lays out CREATE/ALTER SCHEMA by indenting its schema element list one general step from the
 * whole statement node. The statement ends with a decrement that closes that level.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.SqlGrammar;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    internal class SqlFormatterCreateAlterSchema : Formatter
    {
        public SqlFormatterCreateAlterSchema(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Terminal tokens are rejected with the resource message, the token and the type name
            // suffixed with "1".
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            var elementList = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.NonterminalSchemaElementList);
            // A schema statement without an element list gets no indent tags at all.
            if (elementList == null)
            {
                return;
            }

            // The level is raised before the element list but lowered after the whole statement
            // node, not after the list itself.
            elementList.SetIndentTag(new RelativeIndentTag(token, options.GeneralIndentSpacesCount, options, IndentApplyType.Before));
            token.SetIndentTag(new DecrementIndentTag(IndentApplyType.After));
        }
    }
}
