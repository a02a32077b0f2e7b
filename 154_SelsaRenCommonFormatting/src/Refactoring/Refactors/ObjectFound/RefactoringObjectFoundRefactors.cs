/*
 * A set of AbstractObjectFound handlers, one per statement shape, each given a statement token
 * from the parse tree. Each finds the name tokens inside that token by grammar symbol index and
 * reports them through AddObjectFound or AddColumnFound, with the SqlTypes mask that statement
 * allows. ExpressionObjectFound supplies the shared expression walk used by SetObjectFound and
 * SearchConditionObjectFound. SelectObjectRefactor keeps Context and StatementToken between an
 * InternalFormat call and the SyntaxColumnParser callbacks it wires up, so those properties must
 * be set before the parser runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Picks the name token by the statement's own symbol index: for 1999 it is the token after the
    /// direct 1090 child, and for 2714 it is the direct 2398 child. Any other index leaves it null
    /// and nothing is reported.
    /// </summary>
    internal class CreateUpdateStatisticsObjectFound : AbstractObjectFound
    {
        public CreateUpdateStatisticsObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token tableToken = null;
            switch (token.Symbol.Index)
            {
                case 1999:
                    tableToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 1090 });
                    tableToken = tableToken.NextNonComment();
                    break;
                case 2714:
                    tableToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
                    break;
            }
            // The index test also drops the 1999 case whenever the token following 1090 is not a
            // 2398 name.
            if (tableToken != null && tableToken.Symbol.Index == 2398)
            {
                AddObjectFound(token.AsNonterminal, tableToken, SqlTypes.View | SqlTypes.Table);
            }
        }
    }
    /// <summary>
    /// Processes expression. Detects object names in expression and adds then to objectFound collection
    /// </summary>
    internal class DefaultExpressionRefactor : AbstractObjectFound
    {
        /// <summary>
        /// Statement being processed, stored so that InternalOnObjectNameFound, reached from the
        /// ProcessExpression loop, can attach found names to it; each InternalFormat call
        /// overwrites it.
        /// </summary>
        private NonterminalToken m_statement;

        internal DefaultExpressionRefactor(FormattingLogger logger) : base(logger) { }

        /// <summary>
        /// Reports nothing unless the first non-comment token is symbol 547, a direct 1650 child
        /// exists and the global context is a RefactorTextObjectGlobalContext. The
        /// SmartRenameContext cast may give null, in which case only the change recording is
        /// skipped.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var tableColumnRefactorContext = globalRefactorContext as SmartRename.SmartRenameContext;
            m_statement = token.AsNonterminal;
            var toolToken = m_statement.FirstTokenNonComment;
            if (toolToken == null || toolToken.Symbol.Index != 547)
                return;

            var expressionToken = m_statement.FindTokenNonRecursive(new[] { 1650 });
            if (expressionToken == null)
                return;

            var refactorContext = globalRefactorContext as RefactorTextObject.RefactorTextObjectGlobalContext;
            if (refactorContext == null)
                return;

            var hasChanges = ProcessExpression(expressionToken.AsNonterminal, refactorContext);

            if (hasChanges)
            {
                // Looks up the same 1650 child again and records it as both key and value of the
                // ModifiedObjects entry.
                var tokenToModify = m_statement.FindTokenNonRecursive(new[] { 1650 });
                tableColumnRefactorContext?.ModifiedObjects.Add(new KeyValuePair<Token, Token>(tokenToModify, tokenToModify));
            }
        }

        /// <summary>
        /// A name whose parent is symbol 2476 is reported as a function object. Any other name is
        /// reported as a column of a view or table, together with the processed object's schema
        /// name, or null when no processed object name is set.
        /// </summary>
        private void InternalOnObjectNameFound(Token token)
        {
            if (((Token)token.Parent).Symbol.Index == 2476)
            {
                AddObjectFound(m_statement, token, SqlTypes.Function);
            }
            else
                AddColumnFound(m_statement, token, SqlTypes.View | SqlTypes.Table, CurrentContext.ProcessedObjectName?.SchemaName);
        }

        /// <summary>
        /// Clears Modified before each name so that hasChanges shows only what this expression
        /// changed, then ORs the old value back so the flag is never lowered overall. Example: with
        /// an old value of true and a handler that sets nothing, hasChanges stays false while
        /// Modified ends true.
        /// </summary>
        private bool ProcessExpression(NonterminalToken token, RefactorTextObjectGlobalContext globalContext)
        {
            bool hasChanges = false;
            foreach (NonterminalToken objectNameToken in token.FindTokens(new[] { 2398 }, null, new[] { 2398 }))
            {
                bool modifiedOld = globalContext.Modified;
                globalContext.Modified = false;
                InternalOnObjectNameFound(objectNameToken);
                hasChanges |= globalContext.Modified;
                globalContext.Modified |= modifiedOld;
            }
            return hasChanges;
        }
    }

    /// <summary>
    /// Takes the token after the direct 1090 child and reports it as a view or table, but only when
    /// that token is a 2398 name.
    /// </summary>
    internal class DmlTriggerObjectFound : AbstractObjectFound
    {
        public DmlTriggerObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var tableToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 1090 }).NextNonComment();
            if (tableToken != null && tableToken.Symbol.Index == 2398)
            {
                AddObjectFound(token.AsNonterminal, tableToken, SqlTypes.View | SqlTypes.Table);
            }
        }
    }
    /// <summary>
    /// Visits each 2149 token of the statement and reports the indexed object, either as an object
    /// or through a column reference. Both paths use the same View|Table mask.
    /// </summary>
    internal class DropIndexObjectFound : AbstractObjectFound
    {
        const SqlTypes OBJECT_TYPE = SqlTypes.View | SqlTypes.Table;

        public DropIndexObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            foreach (Token objectWithIndex in token.AsNonterminal.FindTokens(new[] { 2149 }
                , new[] { 2150 }, new[] { 2149 }))
            {
                FormatDropIndex(token, objectWithIndex);
            }
        }

        /// <summary>
        /// If the index part has a direct 1090 child, the object name follows that child; otherwise
        /// the direct 2398 child is reported as a column. The return keeps the two paths exclusive.
        /// </summary>
        private void FormatDropIndex(Token root, Token index)
        {
            var token = index.AsNonterminal.FindTokenNonRecursive(new[] { 1090 });
            if (token != null)
            {
                FormatObject(root, token);
                return;
            }
            FormatObjectWithColumn(root, index);
        }

        private void FormatObject(Token root, Token token)
        {
            var objectToken = token.NextNonComment();
            if (objectToken != null && objectToken.Symbol.Index == 2398)
            {
                AddObjectFound(root.AsNonterminal, objectToken, OBJECT_TYPE);
            }
        }

        private void FormatObjectWithColumn(Token root, Token token)
        {
            var columnToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            AddColumnFound(root.AsNonterminal, columnToken, OBJECT_TYPE, null);
        }
    }

    /// <summary>
    /// Works out the dropped object's type first and reports nothing when it is None. Otherwise it
    /// reports each 2398 name found, as a column reference when FormatObjectType asked for that and
    /// as an object when it did not.
    /// </summary>
    internal class DropObjectFound : AbstractObjectFound
    {
        public DropObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            bool isObjectWithColumn;
            SqlTypes objectType;
            FormatObjectType(token, out objectType, out isObjectWithColumn);

            if (objectType != SqlTypes.None)
            {
                foreach (Token nameToken in token.AsNonterminal.FindTokens(new[] { 2398 }
                    , new[] { 2402 }, new[] { 2398 }))
                {
                    if (isObjectWithColumn)
                        AddColumnFound(token.AsNonterminal, nameToken, objectType, null);
                    else
                        AddObjectFound(token.AsNonterminal, nameToken, objectType);
                }
            }
        }

        /// <summary>
        /// Tests the 2147 child's direct children in a fixed order, and the first match decides.
        /// 1470 gives Table, 1576 gives View, 1175 or 1173 gives Procedure and 782 gives Function.
        /// 1439 gives View|Table in column mode, and 781 together with 850 gives View|Table. With
        /// no 2147 child, or no match at all, the outputs stay None and false.
        /// </summary>
        private static void FormatObjectType(Token token, out SqlTypes objectType, out bool isObjectWithColumn)
        {
            isObjectWithColumn = false;
            objectType = SqlTypes.None;
            var droppedObject = token.AsNonterminal.FindTokenNonRecursive(new[] { 2147 });
            if (droppedObject == null)
                return;

            if (droppedObject.AsNonterminal.FindTokenNonRecursive(new[] { 1470 }) != null)
                objectType = SqlTypes.Table;
            else if (droppedObject.AsNonterminal.FindTokenNonRecursive(new[] { 1576 }) != null)
                objectType = SqlTypes.View;
            else if (droppedObject.AsNonterminal.FindTokenNonRecursive(new[] { 1175 }) != null ||
                       droppedObject.AsNonterminal.FindTokenNonRecursive(new[] { 1173 }) != null)
                objectType = SqlTypes.Procedure;
            else if (droppedObject.AsNonterminal.FindTokenNonRecursive(new[] { 782 }) != null)
                objectType = SqlTypes.Function;
            else if (droppedObject.AsNonterminal.FindTokenNonRecursive(new[] { 1439 }) != null)
            {
                isObjectWithColumn = true;
                objectType = SqlTypes.View | SqlTypes.Table;
            }
            else if (droppedObject.AsNonterminal.FindTokenNonRecursive(new[] { 781 }) != null &&
                droppedObject.AsNonterminal.FindTokenNonRecursive(new[] { 850 }) != null)
            {
                objectType = SqlTypes.View | SqlTypes.Table;
            }
        }
    }
    /// <summary>
    /// Reports a direct 2398 child as a procedure. It also scans each 2541 token under a 2200
    /// child, and one that has a 2398 name is reported only when its first 1072-or-1526 child is
    /// 1072.
    /// </summary>
    internal class ExecuteObjectFound : AbstractObjectFound
    {
        public ExecuteObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var procedureToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            if (procedureToken != null)
            {
                //"Execute p1". p1 is Procedure
                AddObjectFound(token.AsNonterminal, procedureToken, SqlTypes.Procedure);
            }

            var executeSql = token.AsNonterminal.FindTokenNonRecursive(new[] { 2200 });
            if (executeSql != null)
            {
                var tokens = executeSql.AsNonterminal.FindTokens(new[] { 2541 }
                                                                 , new[] { 2542 }, null);
                foreach (NonterminalToken item in tokens)
                {
                    var tokenName = item.FindTokenNonRecursive(new[] { 2398 });
                    if (tokenName != null)
                    {
                        SqlTypes type = SqlTypes.None;

                        if (item.FindTokenNonRecursive(new[] { 1072, 1526 }).Symbol.Index == 1072)
                            type = SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table;

                        // For the 1526 branch the type stays None, so the name is skipped.
                        if (type != SqlTypes.None)
                            AddObjectFound(token.AsNonterminal, tokenName, type);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base for handlers that report function calls inside expressions. FormatExpression walks the
    /// 1650 tokens under the given token and the 2398 names inside each one, and reports every name
    /// as a Function attached to that given token.
    /// </summary>
    internal abstract class ExpressionObjectFound : AbstractObjectFound
    {
        protected ExpressionObjectFound(FormattingLogger logger) : base(logger)
        {

        }

        protected void FormatExpression(Token token)
        {
            // The stop list here is 1650 plus the same six indices as
            // SelectObjectRefactor.Statements.
            foreach (Token expressionToken in token.AsNonterminal.FindTokens(new[] { 1650 }, null, new[] { 1650, 2568, 2741, 2131, 2713, 2370, 2330 }))
            {
                foreach (Token nameToken in expressionToken.AsNonterminal.FindTokens(new[] { 2398 }, null, new[] { 2398, 2568 }))
                {
                    AddObjectFound(token.AsNonterminal, nameToken, SqlTypes.Function);
                }
            }
        }
    }

    /// <summary>
    /// Reports the first direct 2398 child as a view or table.
    /// </summary>
    internal class FulltextIndexObjectFound : AbstractObjectFound
    {
        public FulltextIndexObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            Token newTableToken = token.AsNonterminal.FindTokensNonRecursive(new[] { 2398 })[0];
            AddObjectFound(token.AsNonterminal, newTableToken, SqlTypes.View | SqlTypes.Table);
        }
    }

    /// <summary>
    /// Extracts object that is in GRANT, DENY, REVOKE statement.
    /// </summary>
    /// <see cref="http://msdn.microsoft.com/en-us/library/ms187965.aspx"/>
    /// <see cref="http://msdn.microsoft.com/en-us/library/ms187941.aspx"/>
    /// <see cref="http://msdn.microsoft.com/en-us/library/ms190356.aspx"/>
    internal class GrantDenyRevokeObjectFound : AbstractObjectFound
    {
        public GrantDenyRevokeObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Follows the 2453 child, then its 1090 child, then the next non-comment token. When that
        /// token is a 2398 name, it is narrowed by ExtractNameOfObject and reported with a wide
        /// type mask. A missing 2453 child makes the null-conditional chain yield null, so nothing
        /// is reported.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var nameToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2453 })?.AsNonterminal.FindTokenNonRecursive(new[] { 1090 }).NextNonComment();
            if (nameToken != null && nameToken.Symbol.Index == 2398)
            {
                nameToken = ExtractNameOfObject(nameToken);
                if(nameToken != null)
                    AddObjectFound(token.AsNonterminal, nameToken, SqlTypes.FunctionObject | SqlTypes.View | SqlTypes.Table | SqlTypes.Procedure | SqlTypes.Synonym | SqlTypes.Queue | SqlTypes.Aggregate);
            }
        }

        /// <summary>
        /// Handles three shapes. With a direct 829 child, that child must be an OBJECT identifier,
        /// and the token after it is returned, or null if it is not one. With neither an 829 nor a
        /// 24 child, the input token is returned unchanged. With a 24 child, the leftmost
        /// non-comment terminal must be an OBJECT identifier, and the token after the 24 child is
        /// returned, or null if it is not.
        /// </summary>
        public static Token ExtractNameOfObject(Token token)
        {
            var objectToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 829 });
            if (objectToken != null)
            {
                if(!IsObjectIdentifier(objectToken))
                    return null;

                return objectToken.NextNonComment();//if use OBJECT:: then the next after OBJECT:: token
            }

            var doubleColonToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 24 });
            if (doubleColonToken == null)
                return token;

            objectToken = token.AsNonterminal.LeftmostTerminalNonComment;
            
            if (IsObjectIdentifier(objectToken))
            {
                return doubleColonToken.NextNonComment();
            }

            return null; //return null if DOUBLECOLON item not support and no find OBJECT item
        }

        /// <summary>
        /// Both tests must hold: the symbol index is 829 or 24, and the text equals OBJECT or
        /// OBJECT:: ignoring case.
        /// </summary>
        private static bool IsObjectIdentifier(Token token)
        {
            if (token.Symbol.Index != 829 && token.Symbol.Index != 24)
                return false;

            return StringHelper.CaseInsensitiveEqualsString(token.Text,"OBJECT")
                   || StringHelper.CaseInsensitiveEqualsString(token.Text, "OBJECT::");
        }
    }

    internal class ObjectFoundSelectObjectRefactor : SelectObjectRefactor
    {
        public ObjectFoundSelectObjectRefactor(FormattingLogger logger) : base(logger) { }

        /// <summary>
        /// Calls base first, which clears Context and StatementToken. It also returns early when
        /// the direct parent is 2740 or 1887.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            base.InternalFormat(token, refactorContextSettings, globalRefactorContext);
            if (ParsedTreeHelper.FindParent(token, Statements) != null) //Find last parent that relative for subquery
                return;

            if (((Token)token.Parent).Symbol.Index == 2740
               || ((Token)token.Parent).Symbol.Index == 1887)
                return;

            // Outside an object body, it waits for the ThreadHelper's earlier tasks for this
            // statement number before reporting anything.
            if (!refactorContextSettings.InObjectBody)
                globalRefactorContext.ThreadHelper?.WaitEndPreviouslyTasks(refactorContextSettings.StatementNumber);

            // Context and StatementToken must be set before ProcessColumns, because the
            // CheckDataSources and OnObjectFound callbacks read them. When the cast fails, Context
            // stays null and parsing is skipped.
            Context = globalRefactorContext as RefactorTextObjectGlobalContext;
            if (Context == null)
                return;

            StatementToken = token;
            var schemaName = Context.ProcessedObjectName != null ? Context.ProcessedObjectName.SchemaName : null;

            // The parser starts with an empty data-source list and the processed object's schema
            // name, or null.
            var syntaxColumnParser = new SyntaxColumnParser(refactorContextSettings.MetadataHelper, new List<DataSource>()
                                                                 , schemaName);
            syntaxColumnParser.CheckDataSourcesEvent = CheckDataSources;
            // A new parser is built on each call, so this subscription does not pile up across
            // statements.
            syntaxColumnParser.OnObjectFoundEvent += OnObjectFound;
            syntaxColumnParser.ProcessColumns(token.AsNonterminal);
        }
    }

    internal class QueueProcedureObjectFound : AbstractObjectFound
    {
        public QueueProcedureObjectFound(FormattingLogger logger) : base(logger) { }

        /// <summary>
        /// Reports the direct 2398 child as a procedure.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var tableToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            if (tableToken != null)
            {
                AddObjectFound(token.AsNonterminal, tableToken, SqlTypes.Procedure);
            }
        }
    }

    internal class ReadWriteUpdateTextObjectFound : AbstractObjectFound
    {
        public ReadWriteUpdateTextObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Reports the direct 2398 child as a column of a table, with no schema name.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var columnToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            if (columnToken != null)
            {
                AddColumnFound(token.AsNonterminal, columnToken, SqlTypes.Table, null);
            }
        }
    }

    internal class RenameCreateObjectRefactor : AbstractObjectFound
    {
        internal RenameCreateObjectRefactor(FormattingLogger logger) : base(logger) { }

        /// <summary>
        /// Terminal tokens are ignored; the first direct 2398 child is reported with the
        /// SynonymObjects mask.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            if (!token.IsNonterminal)
                return;

            var objectNameToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            if (objectNameToken == null)
                return;

            AddObjectFound(token.AsNonterminal, objectNameToken, SqlTypes.SynonymObjects);
        }
    }

    /// <summary>
    /// Sets CurrentContext.IsSchemaBinding from the WITH options of a 1957 statement (option child
    /// 2273) or a 2005 statement (option child 2728). Then, when the flag is set and a processed
    /// object exists, it registers the processed object in OrderHelper.
    /// </summary>
    internal class SchemaBindingDetectRefactor : AbstractObjectFound
    {
        public SchemaBindingDetectRefactor(FormattingLogger logger) : base(logger)
        {
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            switch (token.Symbol.Index)
            {
                case 1957:
                    {
                        var withOption = token.AsNonterminal.FindTokenNonRecursive(new[] { 2273 }) as NonterminalToken;
                        if (withOption != null)
                            ProcessFunctionWithOption(withOption);
                    }
                    break;
                case 2005:
                    {
                        var withOption = token.AsNonterminal.FindTokenNonRecursive(new[] { 2728 }) as NonterminalToken;
                        if (withOption != null)
                            ProcessViewWithOption(withOption);
                    }
                    break;
            }

            // This check runs for every symbol index, not only for 1957 and 2005.
            if (CurrentContext.IsSchemaBinding && CurrentContext.ProcessedObject != null)
                CurrentContext.Helper.OrderHelper.AddParent(CurrentContext.ProcessedObjectName, CurrentContext.ProcessedObject);
        }

        private void ProcessFunctionWithOption(NonterminalToken withOption)
        {
            // A direct terminal 1326 sets the flag at once; otherwise the 2266 option list is
            // searched.
            if (withOption.FindTokenNonRecursive(new[] { 1326 }) is TerminalToken)
            {
                CurrentContext.IsSchemaBinding = true;
                return;
            }

            var optionList = withOption.FindTokenNonRecursive(new[] { 2266 }) as NonterminalToken;
            if (optionList != null)
                ProcessOptionList(optionList);
        }

        private void ProcessOptionList(NonterminalToken optionList)
        {
            // Only a terminal result counts; a null or nonterminal result leaves the flag
            // unchanged.
            if (optionList.FindToken(new[] { 1326 }, new[] { 2727, 2266, 2265 }, null) is TerminalToken)
                CurrentContext.IsSchemaBinding = true;
        }

        /// <summary>
        /// Views are checked only through their 2727 option list.
        /// </summary>
        private void ProcessViewWithOption(NonterminalToken withOption)
        {
            var optionList = withOption.FindTokenNonRecursive(new[] { 2727 }) as NonterminalToken;
            if (optionList != null)
                ProcessOptionList(optionList);
        }
    }

    internal class SearchConditionObjectFound : ExpressionObjectFound
    {
        public SearchConditionObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Passes the direct 1655 child to FormatExpression, so function names are attached to that
        /// child and not to the whole statement.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var sub = token.AsNonterminal.FindTokenNonRecursive(new[] { 1655 });
            if (sub != null)
                FormatExpression(sub);
        }
    }

    /// <summary>
    /// Base for SELECT handlers. Its own InternalFormat only resets the shared Context and
    /// StatementToken, so subclasses call it before setting them for the parser callbacks.
    /// </summary>
    internal abstract class SelectObjectRefactor : AbstractObjectFound
    {
        protected SelectObjectRefactor(FormattingLogger logger) : base(logger) { }

        internal static int[] Statements { get; } = { 2568, 2741, 2131, 2713, 2370, 2330 };

        protected internal RefactorTextObjectGlobalContext Context { get; set; }

        protected internal Token StatementToken { get; set; }

        /// <summary>
        /// Skips alias sources and sources without a name token. A source resolved to ObjRef keeps
        /// that object's type, and any other source gets SynonymObjects. Names are attached to the
        /// query specification the parser passes in, not to StatementToken.
        /// </summary>
        protected virtual void CheckDataSources(DataSourceArray dataSources, Token querySpecification)
        {
            foreach (DataSource ds in dataSources)
            {
                if (ds.IsAliasSource || ds.NameToken == null)
                    continue;

                SqlTypes objType;
                if (ds.ObjRef != null)
                    objType = ds.ObjRef.ObjectType;
                else
                    objType = SqlTypes.SynonymObjects;

                AddObjectFound(querySpecification.AsNonterminal, ds.NameToken, objType);
            }
        }

        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            this.StatementToken = null;
            this.Context = null;
        }

        /// <summary>
        /// Relies on StatementToken having been set before the parser raises its event.
        /// </summary>
        protected void OnObjectFound(Token nameToken)
        {
            AddObjectFound(StatementToken.AsNonterminal, nameToken, SqlTypes.SynonymObjects);
        }
    }

    internal class SetObjectFound : ExpressionObjectFound
    {
        public SetObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Reports a direct 2398 child as a table, then reports function names in the statement's
        /// expressions.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var objectToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            if (objectToken != null)
            {
                //"SET IDENTITY_INSERT db1.dbo.Customer ON"
                AddObjectFound(token.AsNonterminal, objectToken, SqlTypes.Table);
            }
            FormatExpression(token);
        }
    }

    internal class TableReferencesObjectFound : AbstractObjectFound
    {
        public TableReferencesObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Reports the direct 2398 child as a table.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var nameToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            AddObjectFound(token.AsNonterminal, nameToken, SqlTypes.Table);
        }
    }

    internal class TruncateObjectFound : AbstractObjectFound
    {
        public TruncateObjectFound(FormattingLogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Reports the direct 2398 child as the table being truncated.
        /// </summary>
        protected override void InternalFormat(Token token, RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
        {
            var tableName = token.AsNonterminal.FindTokenNonRecursive(new[] { 2398 });
            AddObjectFound(token.AsNonterminal, tableName, SqlTypes.Table);
        }
    }
}
