/*
 * Qualifies the names in a drop statement according to the kind of object it drops. Format walks
 * the node's direct children in order and keeps one local type. An Object_type child sets that
 * type through GetTypeDroppingObject. A later Full_object_name_list child then has each of its
 * Full_object_name tokens qualified with that type through the metadata helper. The type keyword
 * must come before the list for anything to change.
 */
using System.Collections.Generic;

using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    internal class QualifyNameDrop:Refactor
    {
        internal QualifyNameDrop(Formatting.FormattingLogger logger)
            : base(logger)
        {
        }

        /// <summary>
        /// This method is called after the AST (parse tree) for the SQL command has been generated and is
        /// used to begin the actual formatting and any other transformations that are to be done on the SQL command
        /// </summary>
        /// <param name="token">
        /// Root token
        /// </param>
        /// <param name="refactorContextSettings">
        /// Context
        /// </param>
        /// <param name="globalRefactorContext">
        /// The object that holds information that is shared between the various transformations sometimes
        /// </param>
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // Starts as None, so a name list found before any Object_type child, or after an
            // unrecognized one, is skipped.
            SqlTypes type = SqlTypes.None;
            for (int index = 0; index < token.AsNonterminal.Tokens.Length; index++)
            {
                Token child = token.AsNonterminal.Tokens[index];
                switch (child.Symbol.Index)
                {
                    case (int)SqlSymbols.Object_type:
                        // Each Object_type child overwrites the type, so a list uses the nearest
                        // type keyword before it.
                        type = GetTypeDroppingObject(child.AsNonterminal);
                        break;
                    case (int)SqlSymbols.Full_object_name_list:
                        if (type != SqlTypes.None)
                        {
                            int[] nameSymbol = new int[] { (int)SqlSymbols.Full_object_name };
                            IList<Token> objectNames = child.AsNonterminal.FindTokens(nameSymbol, null, nameSymbol);
                            // Each name found under the list is qualified on its own with the same
                            // type, so a list of three names makes three lookups.
                            foreach (Token objectName in objectNames)
                            {
                                ParsedTreeHelper.QualifyObjectName(objectName.AsNonterminal, type, refactorContextSettings.MetadataHelper);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the object-kind keyword to a SqlTypes value using only its first non-comment
        /// terminal child. Nonterminal children are passed over, and comments are skipped so one
        /// placed before the keyword does not decide the type.
        /// </summary>
        private static SqlTypes GetTypeDroppingObject(NonterminalToken listType)
        {
            for (int index = 0; index < listType.Tokens.Length; index++)
            {
                Token child = listType.Tokens[index];
                if (child is TerminalToken && !child.IsComment)
                {
                    switch (child.Symbol.Index)
                    {
                        case (int)SqlSymbols.DEFAULT:
                            return SqlTypes.Default;
                        case (int)SqlSymbols.FUNCTION:
                            return SqlTypes.Function;
                        case (int)SqlSymbols.PROC:
                        case (int)SqlSymbols.PROCEDURE:
                            return SqlTypes.Procedure;
                        case (int)SqlSymbols.RULE:
                            return SqlTypes.Rule;
                        case (int)SqlSymbols.TABLE:
                            return SqlTypes.Table;
                        case (int)SqlSymbols.VIEW:
                            return SqlTypes.View;
                        case (int)SqlSymbols.ID:
                            return SqlTypes.Function;
                        case (int)SqlSymbols.TYPE:
                            return SqlTypes.DataType;
                        // Returns at once on an unknown keyword instead of checking later
                        // terminals, so only the first keyword ever counts.
                        default:
                            return SqlTypes.None;
                    }
                }
            }

            // Reached when the node has no non-comment terminal child.
            return SqlTypes.None;
        }
    }
}
