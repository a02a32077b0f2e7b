namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    #region

    using System.Collections.Generic;

    using SelsaRen.Common.Formatting.Refactoring.Helpers;
    using SelsaRen.Common.Formatting.Refactoring.Types;
    using SelsaRen.Common.GrammarParser.Tokens;
    using SelsaRen.Common.Formatting.Formatting;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Common.Refactoring.Refactors;

    #endregion

    /// <summary>
    /// Renames computed columns.
    /// </summary>
    internal class SmartRenameColumnComputedColumns : Refactor
    {
        /// <summary>
        /// Determines whether the object is renamed.
        /// </summary>
        private bool m_isRenamed;

        /// <summary>
        /// The _metadata helper.
        /// </summary>
        private MetadataHelper m_metadataHelper;

        /// <summary>
        /// The _smart rename global refactor context.
        /// </summary>
        private SmartRenameGlobalContext m_smartRenameGlobalRefactorContext;

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartRenameColumnComputedColumns"/> class.
        /// </summary>
        /// <param name="logger">
        /// The logger.
        /// </param>
        public SmartRenameColumnComputedColumns(FormattingLogger logger)
            : base(logger)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Formatting implementation.
        /// </summary>
        /// <param name="token">
        /// Root token.
        /// </param>
        /// <param name="refactorContextSettings">
        /// Refactor context.
        /// </param>
        /// <param name="globalRefactorContext">
        /// The global Refactor Context.
        /// </param>
        protected override void Format(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            // This step runs only under a smart-rename context; any other context leaves the token
            // untouched.
            m_smartRenameGlobalRefactorContext = globalRefactorContext as SmartRenameGlobalContext;
            if (m_smartRenameGlobalRefactorContext == null)
            {
                return;
            }

            m_metadataHelper = refactorContextSettings.MetadataHelper;

            this.ProcessExpressions(token.AsNonterminal);
            if (m_isRenamed)
            {
                // The record is added before the context is marked modified, and only when at
                // least one reference was replaced.
                this.AddRenamedColumn(token);
                m_smartRenameGlobalRefactorContext.Modified = true;
                // The flag is reset so the next token formatted by this instance starts clean;
                // without the reset a later token with no match would still be recorded as
                // renamed.
                m_isRenamed = false;
            }
        }

        /// <summary>
        /// Renames column in computed column.
        /// </summary>
        /// <param name="column">
        /// Column token.
        /// </param>
        internal virtual void ProcessColumn(Token column)
        {
            var objectName = ObjectName.GetObjectName(column);
            // The name comparison goes through the metadata helper rather than plain string
            // equality, so its string rules decide what counts as a match.
            if (m_metadataHelper.EqualsString(objectName.Name, m_smartRenameGlobalRefactorContext.OldName))
            {
                ParsedTreeHelper.RenameColumn(column, m_smartRenameGlobalRefactorContext.OldName, m_smartRenameGlobalRefactorContext.NewName);
                // The flag is set only after a replacement, and it is shared by every nested call
                // made while formatting one token.
                m_isRenamed = true;
            }
        }

        /// <summary>
        /// Processes the expression.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        internal void ProcessExpression(Token token)
        {
            // A direct column reference takes priority, and the return means function calls beside
            // it in the same expression are not visited.
            var column = token.AsNonterminal.FindTokenNonRecursive(GrammarParser.RuleIds.Column);
            if (column != null)
            {
                this.ProcessColumn(column);
                return;
            }

            // Only an expression made of exactly one function call is searched; with zero or
            // several calls at this level, no rename happens in that expression.
            List<Token> functions = token.AsNonterminal.FindTokensNonRecursive(GrammarParser.RuleIds.Function, GrammarParser.RuleIds.BuiltinFunc);
            if (functions.Count == 1)
            {
                this.ProcessFunction(functions[0]);
            }
        }

        /// <summary>
        /// Processes the expressions.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        internal void ProcessExpressions(NonterminalToken token)
        {
            // Matches below a Function, SelectCaseStmt or BuiltinFunc node are excluded here;
            // function arguments are reached only through ProcessFunction, which calls back into
            // this method for each argument expression.
            List<Token> computedColumnExpressions = token.FindTokens(new[] { GrammarParser.RuleIds.ComputedColumnExpression }, null, new[] { GrammarParser.RuleIds.Function, GrammarParser.RuleIds.SelectCaseStmt, GrammarParser.RuleIds.BuiltinFunc });

            foreach (Token computedColumnExpression in computedColumnExpressions)
            {
                this.ProcessExpression(computedColumnExpression);
            }
        }

        /// <summary>
        /// Processes the function.
        /// </summary>
        /// <param name="function">
        /// The function.
        /// </param>
        internal void ProcessFunction(Token function)
        {
            // Renames the column inside a user-defined function call used in a computed column definition
            List<Token> callParameters = function.AsNonterminal.FindTokens(new[] { GrammarParser.RuleIds.CallParameter }, null, new[] { GrammarParser.RuleIds.CallParameter });

            foreach (Token callParameter in callParameters)
            {
                // A call parameter without an Expression2 child is skipped.
                var expression = callParameter.AsNonterminal.FindTokenNonRecursive(GrammarParser.RuleIds.Expression2);
                if (expression != null)
                {
                    this.ProcessExpressions(expression.AsNonterminal);
                }
            }
        }

        /// <summary>
        /// Adds _renamed column to the context.
        /// </summary>
        /// <param name="token">
        /// The token.
        /// </param>
        private void AddRenamedColumn(Token token)
        {
            var column = ObjectName.GetObjectName(token.AsNonterminal.FindTokenNonRecursive(GrammarParser.RuleIds.Column));

            // TextWithGarbage is read after the renames, so the stored definition already contains
            // the new name.
            var computedColumnTokenTextWithGarbage = token.AsNonterminal.FindTokenNonRecursive(GrammarParser.RuleIds.Expression2).TextWithGarbage;

            // The column name is the dictionary key, so a second entry with the same name for this
            // token throws; each Format call adds at most once because the flag is cleared after
            // the add.
            m_smartRenameGlobalRefactorContext.RenamedComputerColumns.Add(column.Name, computedColumnTokenTextWithGarbage);
        }

        #endregion
    }
}
