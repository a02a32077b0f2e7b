/*
 * Walks the expressions of computed columns, check constraints, ON clauses and WHERE/CURRENT OF
 * clauses, and calls an object-name callback for each object name inside. When any of those calls
 * marks the global context modified, it calls a completion callback on the enclosing node.
 * InternalFormat wires default callbacks that report functions or columns through
 * AbstractObjectFound and record modified tokens in SmartRenameContext.ModifiedObjects.
 * FormatExpression can also be called directly with other callbacks. The three delegates and
 * rootStatement are instance fields that each call overwrites.
 */
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    internal class RenameObjectInExpressionRefactor : AbstractObjectFound
    {
        /// <summary>
        /// Set only in InternalFormat and passed as the statement to AddObjectFound and
        /// AddColumnFound. A direct FormatExpression call leaves the value from the last
        /// InternalFormat call here.
        /// </summary>
        private NonterminalToken rootStatement;
        private SmartRenameContext context;
        private AllExpressionProcessedDelegate onAllExpressionProcessed;
        private SearchConditionProcessedDelegate onSearchConditionProcessed;
        private ObjectNameFoundDelegate onObjectNameFound;

        public RenameObjectInExpressionRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        private void DefaultOnAllExpressionProcessed(NonterminalToken token)
        {
            // Records the node's object-name token paired with its expression-list token.
            context.ModifiedObjects.Add(new KeyValuePair<Token, Token>(token.FindTokenNonRecursive((int)SqlTokenConstants.NONTERMINAL_OBJECT_NAME), token.FindTokenNonRecursive((int)SqlTokenConstants.NONTERMINAL_EXPRESSION_LIST_OR_ASTERISK)));
        }

        private void DefaultOnSearchConditionProcessed(NonterminalToken token)
        {
            Token searchToken = token.FindTokenNonRecursive((int)SqlTokenConstants.NONTERMINAL_SEARCH_CONDITION);
            // For a search condition, the same token serves as both key and value.
            context.ModifiedObjects.Add(new KeyValuePair<Token, Token>(searchToken, searchToken));
        }

        private void DefaultOnObjectNameFound(Token token)
        {
            // A name whose parent is a function call is reported as a function. Any other name is
            // reported as a column of a table or view, using the schema of
            // CurrentContext.ProcessedObjectName.
            if (((Token) token.Parent).Symbol.Index == (int) SqlTokenConstants.NONTERMINAL_FUNCTION_CALL)
            {
                AddObjectFound(rootStatement, token, SqlTypes.Function);
                return;
            }

            AddColumnFound(rootStatement, token, SqlTypes.Table | SqlTypes.View, CurrentContext.ProcessedObjectName.SchemaName);
        }
            
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            context = globalRefactorContext as SmartRenameContext;

            if (context == null)
            {
                return;
            }

            onAllExpressionProcessed = DefaultOnAllExpressionProcessed;
            onSearchConditionProcessed = DefaultOnSearchConditionProcessed;
            onObjectNameFound = DefaultOnObjectNameFound;
            rootStatement = token.AsNonterminal;

            // The defaults are passed back in, so the fields keep the same delegates after
            // FormatExpression reassigns them.
            FormatExpression(token, context, onAllExpressionProcessed, onSearchConditionProcessed, onObjectNameFound);
        }

        /// <summary>
        /// Symbols other than the four handled below fall through and do nothing.
        /// </summary>
        internal void FormatExpression(Token token, RefactorTextObjectGlobalContext globalContext, AllExpressionProcessedDelegate allExpressionProcessedDelegate, SearchConditionProcessedDelegate searchConditionProcessedDelegate, ObjectNameFoundDelegate objectNameFoundDelegate)
        {
            onAllExpressionProcessed = allExpressionProcessedDelegate;
            onSearchConditionProcessed = searchConditionProcessedDelegate;
            onObjectNameFound = objectNameFoundDelegate;

            switch (token.Symbol.Index)
            {
                case (int)SqlTokenConstants.NONTERMINAL_COMPUTED_COLUMN_DEFINITION:
                {
                    ProcessAllExpression(token.AsNonterminal, globalContext);
                    break;
                }

                case (int)SqlTokenConstants.NONTERMINAL_CHECK_CONSTRAINT:
                case (int)SqlTokenConstants.NONTERMINAL_ON_EXPRESSION:
                case (int)SqlTokenConstants.NONTERMINAL_OPTIONAL_WHERE_OR_CURRENT_OF:
                {
                    ProcessSearchCondition(token.AsNonterminal, globalContext);
                    break;
                }
            }
        }

        private void InternalOnAllExpressionProcessed(NonterminalToken token)
        {
            // A delegate may be null when FormatExpression is called directly, so each callback is
            // null-checked.
            if (onAllExpressionProcessed != null)
            {
                onAllExpressionProcessed(token);
            }
        }

        private void InternalOnSearchConditionProcessed(NonterminalToken token)
        {
            if (onSearchConditionProcessed != null)
            {
                onSearchConditionProcessed(token);
            }
        }

        private void InternalOnObjectNameFound(Token token)
        {
            if (onObjectNameFound != null)
            {
                onObjectNameFound(token);
            }
        }

        private void ProcessAllExpression(NonterminalToken token, RefactorTextObjectGlobalContext globalContext)
        {
            Token expressionsToken = token.FindTokenNonRecursive((int)SqlTokenConstants.NONTERMINAL_EXPRESSION_LIST_OR_ASTERISK);

            if (ProcessExpression(expressionsToken.AsNonterminal, globalContext))
            {
                InternalOnAllExpressionProcessed(token);
            }
        }

        private void ProcessSearchCondition(NonterminalToken token, RefactorTextObjectGlobalContext globalContext)
        {
            Token searchToken = token.FindTokenNonRecursive((int)SqlTokenConstants.NONTERMINAL_SEARCH_CONDITION);

            // A clause without a search condition is skipped without calling any callback.
            if (searchToken == null)
            {
                return;
            }

            if (ProcessExpression(searchToken.AsNonterminal, globalContext))
            {
                InternalOnSearchConditionProcessed(token);
            }
        }

        /// <summary>
        /// Before each callback, Modified is cleared so that a change can be attributed to that one
        /// name, and the earlier value is then ORed back. For example, entering with true and
        /// getting callbacks that set false and then true returns true and leaves Modified true.
        /// Entering with false, with no callback setting it, returns false and leaves Modified
        /// false.
        /// </summary>
        private bool ProcessExpression(NonterminalToken token, RefactorTextObjectGlobalContext globalContext)
        {
            bool modifiedExpression = false;
            foreach (Token refactoredToken in token.FindTokens(new[] {(int) SqlTokenConstants.NONTERMINAL_OBJECT_NAME}, null, new[] {(int) SqlTokenConstants.NONTERMINAL_OBJECT_NAME}))
            {
                bool oldModified = globalContext.Modified;
                globalContext.Modified = false;
                InternalOnObjectNameFound(refactoredToken);
                modifiedExpression |= globalContext.Modified;
                globalContext.Modified |= oldModified;
            }
            return modifiedExpression;
        }

        public delegate void AllExpressionProcessedDelegate(NonterminalToken token);

        public delegate void ObjectNameFoundDelegate(Token token);

        public delegate void SearchConditionProcessedDelegate(NonterminalToken token);
    }
}
