/*
 * Applies SET statements to the state held by the source's data-object store. An ON/OFF setting
 * updates the store's ANSI_NULLS, ANSI_PADDING and QUOTED_IDENTIFIER flags. SET @variable =
 * expression stores the evaluated text in the store's Variables map, so later loaders that read
 * this state see the values in script order. Both forms are checked on every root, independently
 * of each other.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Generated;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class SetLoader : ILoader
    {
        private const string ANSI_NULLS = "ANSI_NULLS";
        private const string ANSI_PADDING = "ANSI_PADDING";
        private const string QUOTED_IDENTIFIER = "QUOTED_IDENTIFIER";
        private readonly MetadataSource source;

        public SetLoader(MetadataSource source)
        {
            this.source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            // Every Id token anywhere under root counts as a setting name, so a statement listing
            // several names updates each of them.
            List<Token> settings = ParsedTreeHelper.FindTokens(root, (int)TokenTerminal.Id, true);

            if (settings.Count > 0)
            {
                // Without an ON/OFF token, no flag changes.
                Token valueToken = ParsedTreeHelper.FindToken(root, (int)TokenTerminal.On_Off);

                if (valueToken != null)
                {
                    // Any text other than "ON", in any case, turns the listed flags off.
                    bool setOn = valueToken.Text.ToUpperInvariant() == "ON";

                    foreach (Token token in settings)
                    {
                        // Setting names are matched ignoring case; unknown names are skipped.
                        switch (token.Text.ToUpperInvariant())
                        {
                            case ANSI_NULLS:
                                source.DataObjectsStore.IsAnsiNullsOn = setOn;
                                break;
                            case ANSI_PADDING:
                                source.DataObjectsStore.IsAnsiPaddingOn = setOn;
                                break;
                            case QUOTED_IDENTIFIER:
                                source.DataObjectsStore.IsQuotedIdentifiersOn = setOn;
                                break;
                        }
                    }
                }
            }

            //SET @variable = @value
            Token variable = root.FindTokenNonRecursive((int)TokenTerminal.LocalVariable);
            // The variable and expression are looked for among the root's direct children only.
            NonterminalToken expressionToken = root.FindTokenNonRecursive((int)AlterSection.simple_expression) as NonterminalToken;

            if (variable != null && expressionToken != null)
            {
                string varName = variable.Text;
                VariableHelper helper = new VariableHelper(source.DataObjectsStore);

                // @lifetime_seconds gets its own evaluation method in VariableHelper; every other
                // variable uses GetExpressionValue.
                string value = varName == "@lifetime_seconds" ? helper.GetExpressionValueForLifeTime(expressionToken) : helper.GetExpressionValue(expressionToken);

                // A null result leaves any earlier value in place. Otherwise the indexer adds the
                // variable or overwrites it.
                if (value != null)
                {
                    source.DataObjectsStore.Variables[varName] = value;
                }
            }
        }
	}
}
