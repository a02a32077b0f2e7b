/*
 * Walks an expression or search-condition subtree and reports every object name inside it to a
 * handler; when any handler call marks the context modified, it records the changed subtree.
 * InternalFormat installs default handlers. These register a name as a function found when its
 * parent is a function call, or otherwise as a column of a table or view, and they add token pairs
 * to the rename context's ModifiedObjects list. FormatExpression can also be called directly with
 * another context and other handlers; it replaces the stored handlers, dispatches on the token's
 * symbol index and leaves unmatched symbols untouched.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    internal class RenameObjectInExpressionRefactor : AbstractObjectFound
    {
        /// <summary>
        /// Symbol indices used to dispatch the incoming token and to find the object names, bodies,
        /// blocks and function-call parents below it.
        /// </summary>
        private const int AllExpressionSymbol = 1895;
        private const int SearchConditionBodySymbol = 1907;
        private const int SearchConditionEndSymbol = 1960;
        private const int SearchConditionSymbol = 1999;
        private const int ObjectNameSymbol = 2398;
        private const int AllExpressionBodySymbol = 1650;
        private const int SearchConditionBlockSymbol = 1655;
        private const int FunctionCallSymbol = 2476;

        /// <summary>
        /// Set on each InternalFormat call; the default handlers read its ModifiedObjects list and
        /// rootStatement, so they depend on InternalFormat having run first.
        /// </summary>
        private SmartRenameContext context;
        private AllExpressionProcessedDelegate onAllExpressionProcessed;
        private ObjectNameFoundDelegate onObjectNameFound;
        private SearchConditionProcessedDelegate onSearchConditionProcessed;
        private NonterminalToken rootStatement;

        public RenameObjectInExpressionRefactor(FormattingLogger logger)
            : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            context = globalRefactorContext as SmartRenameContext;
            if (context == null)
                return;
            onAllExpressionProcessed = DefaultOnAllExpressionProcessed;
            onSearchConditionProcessed = DefaultOnSearchConditionProcessed;
            onObjectNameFound = DefaultOnObjectNameFound;
            // Kept so the default object-name handler can attach each found object to the whole
            // statement rather than to the nested name token.
            rootStatement = token.AsNonterminal;
            FormatExpression(token, context, onAllExpressionProcessed, onSearchConditionProcessed, onObjectNameFound);
        }

        /// <summary>
        /// Stores the given handlers in the fields first, so later calls through the Internal*
        /// wrappers use whichever handlers were passed most recently; a null handler is skipped.
        /// </summary>
        internal void FormatExpression(Token token, RefactorTextObjectGlobalContext globalContext, AllExpressionProcessedDelegate allExpressionProcessedDelegate, SearchConditionProcessedDelegate searchConditionProcessedDelegate, ObjectNameFoundDelegate objectNameFoundDelegate)
        {
            onAllExpressionProcessed = allExpressionProcessedDelegate;
            onSearchConditionProcessed = searchConditionProcessedDelegate;
            onObjectNameFound = objectNameFoundDelegate;

            var type = token.Symbol;

            switch (type.Index)
            {
                case AllExpressionSymbol:
                    ProcessAllExpression(token.AsNonterminal, globalContext);
                    break;
                case SearchConditionBodySymbol:
                case SearchConditionEndSymbol:
                case SearchConditionSymbol:
                    ProcessSearchCondition(token.AsNonterminal, globalContext);
                    break;
            }
        }

        private void DefaultOnAllExpressionProcessed(NonterminalToken token)
        {
            // Pairs the expression's object name token with its body token; either one is null if
            // the expression lacks that child.
            context.ModifiedObjects.Add(
                new KeyValuePair<Token, Token>(
                    token.FindTokenNonRecursive(ObjectNameSymbol),
                    token.FindTokenNonRecursive(AllExpressionBodySymbol)));
        }

        private void DefaultOnObjectNameFound(Token token)
        {
            // The parent's symbol decides the kind: a name directly under a function call is a
            // function, and any other name is looked up as a column in tables or views of the
            // processed object's schema.
            if (((Token)token.Parent).Symbol.Index == FunctionCallSymbol)
            {
                AddObjectFound(rootStatement, token, SqlTypes.Function);
            }
            else
            {
                AddColumnFound(rootStatement, token, SqlTypes.Table | SqlTypes.View,
                        CurrentContext.ProcessedObjectName.SchemaName);
            }
        }

        private void DefaultOnSearchConditionProcessed(NonterminalToken token)
        {
            Token blockToken = token.FindTokenNonRecursive(SearchConditionBlockSymbol);
            // The block serves as both the key and the value of the pair.
            context.ModifiedObjects.Add(
                new KeyValuePair<Token, Token>(blockToken, blockToken));
        }

        private void InternalOnAllExpressionProcessed(NonterminalToken token)
        {
            onAllExpressionProcessed?.Invoke(token);
        }

        private void InternalOnObjectNameFound(Token token)
        {
            onObjectNameFound?.Invoke(token);
        }

        private void InternalOnSearchConditionProcessed(NonterminalToken token)
        {
            onSearchConditionProcessed?.Invoke(token);
        }

        private void ProcessAllExpression(NonterminalToken token, RefactorTextObjectGlobalContext globalContext)
        {
            Token block = token.FindTokenNonRecursive(AllExpressionBodySymbol);
            if (ProcessExpression(block.AsNonterminal, globalContext))
                InternalOnAllExpressionProcessed(token);
        }

        /// <summary>
        /// Returns true only when some handler call itself set Modified. Each iteration saves the
        /// flag, clears it, runs the handler, reads the flag, then ORs the saved value back. For
        /// example, with Modified already true and a handler that changes nothing, the result stays
        /// false while the context flag ends up true again.
        /// </summary>
        private bool ProcessExpression(NonterminalToken token, RefactorTextObjectGlobalContext globalContext)
        {
            bool modified = false;
            var tokensForRename = token.FindTokens(new[] { ObjectNameSymbol },
                                                   null, new[] { ObjectNameSymbol });
            foreach (NonterminalToken objectNameToken in tokensForRename)
            {
                var contextModifiedChanged = globalContext.Modified;
                globalContext.Modified = false;
                InternalOnObjectNameFound(objectNameToken);
                modified |= globalContext.Modified;
                globalContext.Modified |= contextModifiedChanged;
            }

            return modified;
        }

        private void ProcessSearchCondition(NonterminalToken token, RefactorTextObjectGlobalContext globalContext)
        {
            Token block = token.FindTokenNonRecursive(SearchConditionBlockSymbol);
            // A search condition without a block has nothing to scan and is skipped.
            if (block == null)
                return;

            if (ProcessExpression(block.AsNonterminal, globalContext))
                InternalOnSearchConditionProcessed(token);
        }

        #region Nested type: AllExpressionProcessedDelegate

        /// <summary>
        /// Public delegate types let callers of FormatExpression supply their own handlers in place
        /// of the defaults.
        /// </summary>
        public delegate void AllExpressionProcessedDelegate(NonterminalToken token);

        #endregion

        #region Nested type: ObjectNameFoundDelegate

        public delegate void ObjectNameFoundDelegate(Token token);

        #endregion

        #region Nested type: SearchConditionProcessedDelegate

        public delegate void SearchConditionProcessedDelegate(NonterminalToken token);

        #endregion
    }
}
