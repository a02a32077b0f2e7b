/*
 * Applies a parsed SET statement to state held in the data object store. The flags ANSI_NULLS,
 * ANSI_PADDING and QUOTED_IDENTIFIER are switched on or off, and a variable assignment is stored
 * in the Variables map. Both parts are checked independently on the same root.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class SetLoader : ILoader
    {
        #region Constants

        /// <summary>
        /// These are upper case because they are compared with option text after ToUpperInvariant.
        /// </summary>
        private const string ANSI_NULLS = "ANSI_NULLS";
        private const string ANSI_PADDING = "ANSI_PADDING";
        private const string QUOTED_IDENTIFIER = "QUOTED_IDENTIFIER";

        #endregion Constants

        #region Fields

        private readonly MetadataSource source;

        #endregion Fields

        #region Constructors

        public SetLoader(MetadataSource source)
        {
            this.source = source;
        }

        #endregion Constructors

        #region Methods

        public void LoadObject(NonterminalToken root)
        {
            // Every Option token is collected, so SET ANSI_NULLS, QUOTED_IDENTIFIER ON sets both
            // flags to true.
            List<Token> tokens = ParsedTreeHelper.FindTokens(root,
                (int)SelsaRen.Common.GrammarParser.SqlSymbol.Option, true);

            if (tokens.Count > 0)
            {
                // If no ON symbol is found, no flag changes.
                Token isOnToken = ParsedTreeHelper.FindToken(root, (int)SelsaRen.Common.GrammarParser.SqlSymbol.ON);
                if (isOnToken != null)
                {
                    // Any token text other than "ON", in any case, is read as off.
                    bool isOn = isOnToken.Text.ToUpperInvariant() == "ON";

                    foreach (Token t in tokens)
                    {
                        // Matching ignores case; other option names are ignored.
                        switch (t.Text.ToUpperInvariant())
                        {
                            case ANSI_NULLS:
                                source.DataObjectsStore.IsAnsiNullsOn = isOn;
                                break;
                            case ANSI_PADDING:
                                source.DataObjectsStore.IsAnsiPaddingOn = isOn;
                                break;
                            case QUOTED_IDENTIFIER:
                                source.DataObjectsStore.IsQuotedIdentifiersOn = isOn;
                                break;
                        }
                    }
                }
            }

            // An assignment is recorded only when both a Variables token and an expression token
            // are found.
            Token variable = root.FindTokenNonRecursive((int)SelsaRen.Common.GrammarParser.SqlSymbol.Variables);
            NonterminalToken expression = root.FindTokenNonRecursive((int)SelsaRen.Common.GrammarParser.SqlSymbol.expression) as NonterminalToken;

            if (variable != null && expression != null)
            {
                // The exact token text, for example @x, is used as the key in Variables.
                string variableName = variable.Text;

                VariableHelper helper = new VariableHelper(source.DataObjectsStore);
                // The comparison is ordinal and case-sensitive, so only the exact text
                // @lifetime_seconds gets the lifetime evaluation.
                string variableValue = variableName == "@lifetime_seconds"
                    ? helper.GetExpressionValueForLifeTime(expression)
                    : helper.GetExpressionValue(expression);

                // A null result leaves any earlier value of the variable unchanged.
                if (variableValue != null)
                    source.DataObjectsStore.Variables[variableName] = variableValue;
            }
        }

        #endregion Methods
    }
}
