using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.QualifyObjectNames
{
    /// <summary>
    /// Refactor for EXECUTE: qualifies the called module, and also the object names that parameters
    /// refer to through LIKE or TYPE.
    /// </summary>
    internal class QualifyNameExecute:Refactor
    {
        public QualifyNameExecute(Formatting.FormattingLogger logger)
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
            // Only direct children are scanned, so a module named inside nested expressions is not
            // touched here.
            for (int index = 0; index < token.AsNonterminal.Tokens.Length; index++)
            {
                Token child = token.AsNonterminal.Tokens[index];

                if (child.Symbol.Index == (int)SqlSymbols.Full_object_name)
                {
                    // The called module can be a function, a procedure or an aggregate, so all
                    // three are allowed to match.
                    ParsedTreeHelper.QualifyObjectName(
                        child.AsNonterminal,
                        SqlTypes.FunctionObject | SqlTypes.Procedure | SqlTypes.Aggregate,
                        refactorContextSettings.MetadataHelper);
                    // A child that is an object name cannot also be a procedure reference, so the
                    // second check is skipped for it.
                    continue;
                }

                if (child.Symbol.Index == (int)SqlSymbols.Procedure_name_reference)
                {
                    // The search does not go into the not-for-replication part, so names in it are
                    // left as written.
                    foreach (NonterminalToken parameterToken in child.AsNonterminal.FindTokens(
                        new int[] { (int)SqlSymbols.Procedure_parameter },
                        new int[] { (int)SqlSymbols.Procedure_statement_not_for_replication },
                        null))
                    {
                        NonterminalToken objectToken = parameterToken.FindTokenNonRecursive((int)SqlSymbols.Full_object_name) as NonterminalToken;
                        if (objectToken != null)
                        {
                            SqlTypes type = SqlTypes.None;
                            // This expects LIKE or TYPE to be present whenever a parameter holds
                            // an object name; FindTokenNonRecursive returning null would throw
                            // here.
                            switch (parameterToken.FindTokenNonRecursive((int)SqlSymbols.LIKE, (int)SqlSymbols.TYPE).Symbol.Index)
                            {
                                case (int)SqlSymbols.LIKE:
                                    // LIKE refers to a shape taken from a table, a view or a
                                    // function result.
                                    type = SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table;
                                    break;
                                case (int)SqlSymbols.TYPE:
                                    type = SqlTypes.DataType;
                                    break;
                            }
                            // Any other keyword leaves the type as None, and the name is then left
                            // as it is.
                            if (type != SqlTypes.None)
                            {
                                ParsedTreeHelper.QualifyObjectName(objectToken, type, refactorContextSettings.MetadataHelper);
                            }
                        }
                    }
                }
            }
        }
    }
}
