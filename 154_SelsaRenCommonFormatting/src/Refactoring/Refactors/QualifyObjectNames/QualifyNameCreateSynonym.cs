using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for CREATE SYNONYM: the synonym's own name stays as written, and the base object
    /// names that follow it are qualified.
    /// </summary>
    internal class QualifyNameCreateSynonym: Refactor
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="logger">Gets and stores the global logger object</param>
        public QualifyNameCreateSynonym(Formatting.FormattingLogger logger)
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
            // The count is used only to tell the first name from the later ones; it never goes
            // above 1.
            int count = 0;
            for (int index = 0; index < token.AsNonterminal.Tokens.Length; index++)
            {
                if (token.AsNonterminal.Tokens[index].Symbol.Index != (int)SqlSymbols.Full_object_name)
                {
                    continue;
                }
                else
                {
                    // The first full object name is the synonym being created, and it is left
                    // unqualified.
                    if (count == 0)
                    {
                        count++;
                        continue;
                    }
                    else
                    {
                        // Every name after the first one is looked up among all the kinds of
                        // object that a synonym can point at; unlike other rules, there is no
                        // break after the first match.
                        ParsedTreeHelper.QualifyObjectName(
                            token.AsNonterminal.Tokens[index].AsNonterminal,
                            SqlTypes.SynonymObjects,
                            refactorContextSettings.MetadataHelper);
                    }
                }
            }
        }
    }
}
