using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for CREATE SCHEMA; it qualifies no names, but it records the new schema as the
    /// current schema for the statements that follow.
    /// </summary>
    internal class QualifyNameCreateSchema : Refactor
    {
        public QualifyNameCreateSchema(Formatting.FormattingLogger logger)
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
            // When there is no schema-name clause, the current schema stays as it was.
            Token schemaToken = token.AsNonterminal.FindTokenNonRecursive((int)SqlSymbols.Opt_schema_schema_name_clause);
            if (schemaToken == null)
            {
                return;
            }

            for (int index = 0; index < schemaToken.AsNonterminal.Tokens.Length; index++)
            {
                Token childToken = schemaToken.AsNonterminal.Tokens[index];
                // Setting the current schema here changes how later rules resolve names, so this
                // rule must run before them.
                if (childToken.Symbol.Index == (int)SqlSymbols.Schema_name)
                {
                    refactorContextSettings.CurrentSchema = ObjectName.GetObjectName(childToken).Name;
                }
                else if (childToken.Symbol.Index == (int)SqlSymbols.AUTHORIZATION)
                {
                    // The name after AUTHORIZATION is the owner rather than the schema, so the
                    // scan stops before it can overwrite the current schema.
                    break;
                }
            }
        }
    }
}
