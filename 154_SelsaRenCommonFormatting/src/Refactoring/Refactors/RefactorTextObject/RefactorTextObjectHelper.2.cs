/*
 * Rewrites the SQL text of database objects by parsing each stored body, walking the parse tree
 * depth-first and applying handlers keyed by grammar production index, then writing the tree's
 * text back when the per-body context reports a change. Handlers report each object or column they
 * find through ProcessObjectFound and ProcessColumnFound, which call every registered delegate;
 * the one added at construction records schema-binding dependencies in the OrderHelper. Names
 * queued for renaming are kept normalized in RenamedObjects, along with synonyms that point at
 * them, so NeedReplace can test any reference against them. Table check, default and
 * computed-column expressions are scripted and reparsed with the one owned parser, which Dispose
 * releases. Static factories build sub-objects that match a table's or object's server-version
 * class.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using static SelsaRen.Diff.Engine.CoreProject;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using CoreProjectUpdateTableDataDelegate = SelsaRen.Diff.Engine.CoreProject.UpdateTableDataDelegate;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
using Warning = SelsaRen.Common.Refactoring.Types.Warning;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Owns one parser, a cloned metadata helper and an OrderHelper. It holds the lists of
    /// found-object and found-column callbacks that the refactor handlers report into.
    /// </summary>
    internal class RefactorTextObjectHelper: IDisposable
    {
        /// <summary>
        /// Same shape as ObjectFoundDelegate plus the default schema for resolving the column; a
        /// true return is folded into the modified result of ProcessColumnFound.
        /// </summary>
        internal delegate bool ColumnFoundDelegate(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType, string defaultSchema);

        /// <summary>
        /// Called for each object reference a handler finds; a true return means the handler
        /// changed the text and is OR-ed into the result of ProcessObjectFound.
        /// </summary>
        internal delegate bool ObjectFoundDelegate(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType);

        /// <summary>
        /// Starts with AddFoundObjectInOrderHelper, added in InitialHelper; AddObjectFoundDelegate
        /// appends more, and they run in insertion order.
        /// </summary>
        private readonly List<ObjectFoundDelegate> m_onObjectFound = new List<ObjectFoundDelegate>();
        /// <summary>
        /// Empty until AddColumnFoundDelegate is called; ProcessColumnFound then returns false
        /// because no callback runs.
        /// </summary>
        private readonly List<ColumnFoundDelegate> m_onColumnFound = new List<ColumnFoundDelegate>();

        /// <summary>
        /// Normalized names, including matching synonyms, that NeedReplace compares references
        /// against; filled only through FillObjectNameList.
        /// </summary>
        protected readonly List<ObjectName> RenamedObjects = new List<ObjectName>();

        private Parser m_parser;
        private MetadataHelper m_metadataHelper;
        private FormattingLogger m_logger;
        private OrderHelper m_orderHelper;
        private List<Warning> m_refactorMessages;
        private bool m_addToDoInText;
        private CoreProjectUpdateTableDataDelegate m_diffUpdateTableDataDelegate;

        public RefactorTextObjectHelper(MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, RefactorOutputOptions outputOptions)
        {
            // All setup lives in InitialHelper so the field order below is kept in one place.
            InitialHelper(metadataHelper, progressInfo, outputOptions, logger);
        }

        private void InitialHelper(MetadataHelper metadata, IProgressInfo progressInfo, RefactorOutputOptions outputOption, FormattingLogger newLogger)
        {
            // TokensOnly mode with every action callback null makes Run just build the token tree;
            // the handlers then walk the tree through InternalProcessTextObject.
            m_parser = new Parser(new Tokenizer(GrammarLoader.Grammar), progressInfo)
            {
                Mode = Parser.TokenMode.TokensOnly,
                States = Parser.OptionStates.None,
                TokenAction = null,
                ReductionAction = null,
                ErrorAction = null,
                StatementAction = null
            };

            m_logger = newLogger;

            // The helper gets a cloned scripting configuration, so rename work never touches the
            // caller's MetadataHelper; the OrderHelper below is still built on the original
            // metadata argument.
            var config = RefactorHelper.CloneScripting(metadata);

            m_metadataHelper = new MetadataHelper(config);

            m_refactorMessages = new List<Warning>();

            m_addToDoInText = (outputOption & RefactorOutputOptions.ToDoInText) > 0;

            m_orderHelper = new OrderHelper(metadata);
            // Registers the built-in dependency recorder, so a found object always reaches the
            // OrderHelper before any later callbacks run.
            m_onObjectFound.Add(AddFoundObjectInOrderHelper);

            // refactor report
            m_diffUpdateTableDataDelegate = null;
        }

        public MetadataHelper MetadataHelper
        {
            get { return m_metadataHelper; }
            internal set { m_metadataHelper = value; }
        }

        internal List<Warning> RefactorMessages
        {
            get { return m_refactorMessages; }
            set { m_refactorMessages = value; }
        }

        /// <summary>
        /// The base class reports no processed objects; derived helpers override this to expose
        /// their own.
        /// </summary>
        internal virtual ISqlObject[] ProcessedObjects
        {
            get { return new ISqlObject[0]; }
        }

        internal CoreProjectUpdateTableDataDelegate DiffUpdateTableDataDelegate
        {
            get { return m_diffUpdateTableDataDelegate; }
            set { m_diffUpdateTableDataDelegate = value; }
        }

        internal OrderHelper OrderHelper
        {
            get { return m_orderHelper; }
            set { m_orderHelper = value; }
        }

        /// <summary>
        /// Computed on each read from the OrderHelper, so the list reflects every AddParent and
        /// AddDependency call made so far.
        /// </summary>
        internal List<ISqlObject> CompareObjects
        {
            get { return m_orderHelper.GetObjectsForCompare(); }
        }

        internal List<ISqlObject> ModifiedObjects
        {
            get { return m_orderHelper.GetOriginallyModifiedObjects(); }
        }

        internal Parser Parser
        {
            get { return m_parser; }
            set { m_parser = value; }
        }

        internal FormattingLogger Logger
        {
            get { return m_logger; }
            set { m_logger = value; }
        }

        internal bool AddToDoInText
        {
            get { return m_addToDoInText; }
            set { m_addToDoInText = value; }
        }

        public void Dispose()
        {
            // The parser is set to null after disposal, so a second Dispose call skips this block.
            if (m_parser != null)
            {
                m_parser.Dispose();
                m_parser = null;
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Refactors every body of obj with a fresh list built from userRefactors, and returns true
        /// if at least one body's text was replaced.
        /// </summary>
        protected bool ProcessTextObject(SqlCommentedObject obj, RefactorEntryList userRefactors,
                                         RefactorTextObjectGlobalContextGenerator contextGenerator, Parser newParser)
        {
            // The generator hands out a new context per body, so each body's Modified flag starts
            // clean; the context is renewed at the end of each loop pass.
            var context = contextGenerator.GetContext();

            // Encrypted objects that cannot be decrypted, and objects with no body, are only
            // registered as parents in the OrderHelper. Assembly modules are left out of that, and
            // nothing is parsed.
            if (CheckTextObjectHasBody(obj) == false)
            {
                if (context.ProcessedObjectName != null && !(obj is ISql2005AssemblyModule))
                {
                    OrderHelper.AddParent(context.ProcessedObjectName, obj, true, null);
                }
                return false;
            }

            bool modified = false;

            foreach (SqlBody body in obj.Bodies)
            {
                newParser.Run(body.Body, Tokenizer.DataSource.File);
                // A body that fails to parse ends the whole call with false, whatever earlier
                // bodies produced.
                if (newParser.RootToken == null)
                {
                    return false;
                }

                // A per-body copy, so entries added while processing one body do not carry over to
                // the next.
                var refactors = new RefactorEntryList();
                refactors.AddRange(userRefactors);

                var localContext = new RefactorContext { MetadataHelper = m_metadataHelper };

                InternalProcessTextObject(newParser.RootToken, refactors, localContext, context);

                if (context.Modified)
                {
                    if (context.ProcessedObjectName != null)
                    {
                        OrderHelper.AddParent(context.ProcessedObjectName, obj, true, null);
                    }

                    // The new body text is the root token's TextWithGarbage with trailing
                    // whitespace trimmed; the "{0}" format only converts it to a string.
                    string txt = string.Format(CultureInfo.CurrentCulture,
                       "{0}", ((Token)newParser.RootToken).TextWithGarbage.TrimEnd());
                    
                    body.Body = txt;
                    modified = true;
                }
                context = contextGenerator.GetContext();
            }
            return modified;
        }

        /// <summary>
        /// Maps grammar production indices to handler instances. Several productions share one
        /// instance, for example the four ALTER productions all go to a single AlterObjectFound.
        /// Virtual so derived helpers can build a different list.
        /// </summary>
        internal virtual RefactorEntryList GetRefactorList()
        {
            var refactors = new RefactorEntryList();

            AbstractObjectFound schemaBindRefactor = new SchemaBindingDetectRefactor(m_logger);
            refactors.Add(new RefactorEntry((int)ProductionIndex.TableSpec, schemaBindRefactor));
            refactors.Add(new RefactorEntry((int)ProductionIndex.ViewOptions, schemaBindRefactor));

            AbstractObjectFound readWriteUpdateTextObjectFound = new ReadWriteUpdateTextObjectFound(m_logger);
            refactors.Add(new RefactorEntry((int)ProductionIndex.SelectStatement, readWriteUpdateTextObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.Update, readWriteUpdateTextObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.Delete, readWriteUpdateTextObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.ExecuteCall, new ExecuteObjectFound(m_logger)));

            AbstractObjectFound alterRefactor = new AlterObjectFound(m_logger);
            refactors.Add(new RefactorEntry((int)ProductionIndex.AlterProcedure, alterRefactor));
            refactors.Add(new RefactorEntry((int)ProductionIndex.AlterFunction, alterRefactor));
            refactors.Add(new RefactorEntry((int)ProductionIndex.AlterTrigger, alterRefactor));
            refactors.Add(new RefactorEntry((int)ProductionIndex.AlterView, alterRefactor));

            refactors.Add(new RefactorEntry((int)ProductionIndex.DropObjects, new DropObjectFound(m_logger)));

            AbstractObjectFound dmlTriggerObjectFound = new DmlTriggerObjectFound(m_logger);
            refactors.Add(new RefactorEntry((int)ProductionIndex.TriggerDMLClause, dmlTriggerObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.CreateTrigger, dmlTriggerObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.ObjectType, dmlTriggerObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.NotforReplication, dmlTriggerObjectFound));

            AbstractObjectFound createUpdateStatisticsObjectFound = new CreateUpdateStatisticsObjectFound(m_logger);
            // Some entries use bare numeric indices instead of ProductionIndex names; 1999 appears
            // here and again for the search-condition handler, so both handlers are registered
            // under that index.
            refactors.Add(new RefactorEntry(1999, createUpdateStatisticsObjectFound));
            refactors.Add(new RefactorEntry(2714, createUpdateStatisticsObjectFound));

            refactors.Add(new RefactorEntry((int)ProductionIndex.SetObject, new SetObjectFound(m_logger)));
            
            AbstractObjectFound searchConditionObjectFound = new SearchConditionObjectFound(m_logger);
            refactors.Add(new RefactorEntry(2310, searchConditionObjectFound));
            refactors.Add(new RefactorEntry(2731, searchConditionObjectFound));
            refactors.Add(new RefactorEntry(1907, searchConditionObjectFound));
            refactors.Add(new RefactorEntry(1960, searchConditionObjectFound));
            refactors.Add(new RefactorEntry(1999, searchConditionObjectFound));
            refactors.Add(new RefactorEntry(1982, searchConditionObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.AlterQueueStatement, searchConditionObjectFound));
            refactors.Add(new RefactorEntry(2304, searchConditionObjectFound));

            AbstractObjectFound createAlterIndexObjectFound = new CreateAlterIndexObjectFound(m_logger);
            refactors.Add(new RefactorEntry((int)ProductionIndex.CreateIndex, createAlterIndexObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.AlterOrCreateXmlIndex, createAlterIndexObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.CreateVectorIndex, createAlterIndexObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.AlterIndex, createAlterIndexObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.DropIndex, new DropIndexObjectFound(m_logger)));

            refactors.Add(new RefactorEntry((int)ProductionIndex.TruncateTable, new TruncateObjectFound(m_logger)));
            refactors.Add(new RefactorEntry((int)ProductionIndex.BulkInsert, new BulkInsertStatement(m_logger)));

            AbstractObjectFound grantDenyRevokeObjectFound = new GrantDenyRevokeObjectFound(m_logger);
            refactors.Add(new RefactorEntry((int)ProductionIndex.ObjectPermissionRightList, grantDenyRevokeObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.ObjectColumnPermissionRightList, grantDenyRevokeObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.ObjectPermissionColumnList, grantDenyRevokeObjectFound));

            refactors.Add(new RefactorEntry((int)ProductionIndex.ObjectPermissionWithGrantOptionClause, new AlterAuthorizationObjectFound(m_logger)));

            refactors.Add(new RefactorEntry((int)ProductionIndex.OnFilegroup, new QueueProcedureObjectFound(m_logger)));

            refactors.Add(new RefactorEntry((int)ProductionIndex.FulltextIndexOptions, new FulltextIndexObjectFound(m_logger)));

            AbstractObjectFound tableReferencesObjectFound = new TableReferencesObjectFound(m_logger);
            refactors.Add(new RefactorEntry((int)ProductionIndex.FromClause, tableReferencesObjectFound));
            refactors.Add(new RefactorEntry((int)ProductionIndex.DmlWhenClause, tableReferencesObjectFound));

            return refactors;
        }

        protected bool CheckTextObjectHasBody(SqlCommentedObject obj)
        {
            return CheckTextObjectHasBody(obj, m_metadataHelper);
        }

        /// <summary>
        /// Static form so callers without a helper instance can apply the same rule: a body counts
        /// only if it is decryptable and not null.
        /// </summary>
        internal static bool CheckTextObjectHasBody(SqlCommentedObject obj, MetadataHelper metadataHelper)
        {
            //check if can be decrypted
            if (CannotBeDecrypted(obj, metadataHelper))
            {
                return false;
            }

            return obj.Body != null;
        }

        /// <summary>
        /// Picks the 2005+ or the older decryption switch by the object's interface, and reports
        /// true only when that switch is off and the object is encrypted. For example, an encrypted
        /// ISql2005Object with UseDecry2005 false cannot be decrypted. The cast assumes sqlObj is a
        /// SqlCommentedObject.
        /// </summary>
        private static bool CannotBeDecrypted(SqlObject sqlObj, MetadataHelper metadataHelper)
        {
            return (sqlObj is ISql2005Object ?
                    !metadataHelper.Scripting.UseDecry2005 : // sql 2005 and higher
                    !metadataHelper.Scripting.UseDecry) // < sql 2005
                   && ((SqlCommentedObject)sqlObj).IsEncripted;
        }

        /// <summary>
        /// Pre-order depth-first walk: every node is offered to the refactors before its children,
        /// so a handler that rewrites a node does so before its subtree is visited. Recursion depth
        /// equals the tree's depth.
        /// </summary>
        protected void InternalProcessTextObject(Token token, RefactorEntryList refactors,
                                                 RefactorContext localContext,
                                                 GlobalRefactorContext globalRefactorContext)
        {
            refactors.RunRefactors(token, localContext, globalRefactorContext);

            // Terminals and empty nonterminals have no children to descend into.
            if (!token.IsNonterminal || token.AsNonterminal.Empty)
            {
                return;
            }

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                // Hook for derived helpers to skip whole subtrees; the base version never skips.
                if (NotRefactor(token.AsNonterminal.Tokens[i]))
                {
                    continue;
                }

                InternalProcessTextObject(token.AsNonterminal.Tokens[i], refactors,
                                          localContext, globalRefactorContext);
            }
        }

        internal void AddObjectFoundDelegate(ObjectFoundDelegate objectFoundDelegate)
        {
            m_onObjectFound.Add(objectFoundDelegate);
        }

        internal void AddColumnFoundDelegate(ColumnFoundDelegate columnFoundDelegate)
        {
            m_onColumnFound.Add(columnFoundDelegate);
        }

        internal bool ProcessObjectFound(RefactorTextObjectGlobalContext currentContext, NonterminalToken statement,
                                          Token objectName, SqlTypes objectType)
        {
            bool modified = false;

            foreach (ObjectFoundDelegate objectFoundDelegate in m_onObjectFound)
            {
                // The non-short-circuit |= calls every delegate even after one returns true, so
                // all callbacks see each found object.
                modified |= objectFoundDelegate(currentContext, statement, objectName, objectType);
            }

            return modified;
        }

        internal bool ProcessColumnFound(RefactorTextObjectGlobalContext currentContext, NonterminalToken statement,
                                         Token objectName, SqlTypes objectType, string defaultSchema)
        {
            bool modified = false;

            foreach (ColumnFoundDelegate columnFoundDelegate in m_onColumnFound)
            {
                modified |= columnFoundDelegate(currentContext, statement, objectName, objectType, defaultSchema);
            }

            return modified;
        }

        /// <summary>
        /// Skips the new warning when one already exists whose Caption equals the message argument
        /// and whose ObjectName equals the object's qualified name. Otherwise it appends a warning
        /// with the message formatted invariantly and its position in the list as index.
        /// </summary>
        internal void AddWarning(string message, SqlObject sqlObject, params object[] args)
        {
            foreach (var warning in m_refactorMessages)
            {
                if (!(warning.Caption == message && warning.ObjectName == sqlObject.QualifiedName))
                {
                    continue;
                }
                return;
            }

            m_refactorMessages.Add(
                new Warning(string.Format(CultureInfo.InvariantCulture, message, args), sqlObject, m_refactorMessages.Count));
        }

        /// <summary>
        /// Prefers the name of the resolved object when the data source is bound to one; otherwise
        /// it uses the data source itself as the name to test.
        /// </summary>
        internal bool NeedReplace(DataSource ds)
        {
            ObjectName name;
            if (ds.ObjRef != null && ds.ObjRef.Obj != null)
            {
                name = ObjectName.GetObjectName(ds.ObjRef.Obj);
            }
            else
            {
                name = ds;
            }

            return NeedReplace(name);
        }

        internal bool NeedReplace(ObjectName ds)
        {
            // Works on a clone, so InitializeObjectName fills in the copy and not the caller's
            // name.
            var dataBseSource = ds.Clone();

            RefactorHelper.InitializeObjectName(dataBseSource, m_metadataHelper);

            foreach (ObjectName name in RenamedObjects)
            {
                // Any match wins; an empty RenamedObjects list always yields false.
                if (name.EqualsInSelect(dataBseSource, m_metadataHelper))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Queues a rename target: the normalized clone of the name is added, then every synonym
        /// whose base object matches the name, so references made through a synonym are also caught
        /// by NeedReplace.
        /// </summary>
        internal void FillObjectNameList(ObjectName objectName)
        {
            var originalName = objectName.Clone();

            RefactorHelper.InitializeObjectName(originalName, m_metadataHelper);

            RenamedObjects.Add(originalName);

            foreach (Sql2005Synonym synonim in m_metadataHelper.Scripting.Synonyms)
            {
                ObjectName name = new ObjectName(synonim.BaseObjectName);

                // A base name qualified with the current database is made local. For example, a
                // base name in the current database with schema dbo and table T becomes the
                // two-part dbo.T, which can then match an unqualified reference.
                if (!string.IsNullOrEmpty(name.DatabaseName) &&
                    m_metadataHelper.EqualsString(name.DatabaseName, m_metadataHelper.Scripting.Description.Name))
                {
                    name.DatabaseName = string.Empty;
                }

                // The synonym is compared with objectName as passed in, not with the initialized
                // clone added above.
                if (name.EqualsInSelect(objectName, m_metadataHelper) == false)
                {
                    continue;
                }

                RefactorHelper.InitializeObjectName(name, m_metadataHelper);
                RenamedObjects.Add(name);
            }
        }

        /// <summary>
        /// The quote flag passed on is true when no quoted_identifier terminal is found inside the
        /// token; the token is read as a nonterminal for that search.
        /// </summary>
        protected static void RenameToken(Token token, ObjectName newName)
        {
            Token quoteIdentifier = token.AsNonterminal.FindToken((int)TerminalIndex.quoted_identifier);

            RenameToken(token, newName, quoteIdentifier == null);
        }

        protected static void RenameToken(Token token, ObjectName newName, bool quoteObjectName)
        {
            // Nonterminal names are rebuilt part by part through ParsedTreeHelper; a single
            // terminal just gets the whole new name as its text.
            if (token.IsNonterminal)
            {
                ParsedTreeHelper.ReplaceName(token.AsNonterminal, newName, quoteObjectName);
            }
            else
            {
                ParsedTreeHelper.ModifyTerminalText(token.AsTerminal, newName.ToString());
            }
        }

        protected static void RenameToken(Token token, string newName)
        {
            RenameToken(token, new ObjectName(newName));
        }

        /// <summary>
        /// True only when the level-type token reads schema or user and the level-name token equals
        /// the object's schema name. Schema-scoped 2005 objects use SchemaName and others use
        /// Owner. For example, a type token of 'Schema' and a name token of 'dbo' for an object in
        /// schema dbo gives true.
        /// </summary>
        protected static bool IsValidExPropertySchema(Token schemaTypeToken, Token schemaNameToken, ISqlObject obj)
        {
            var schemaScopedObject = obj as ISql2005SchemaScopedObject;

            if (CheckExPropertyLevelValue(schemaTypeToken, "schema", "user"))
            {
                return CheckExPropertyLevelValue(
                    schemaNameToken,
                    schemaScopedObject != null ? schemaScopedObject.SchemaName : obj.Owner);
            }
            return false;
        }

        protected static bool CheckExPropertyLevelValue(Token levelToken, params string[] levelValues)
        {
            // A missing level token never matches.
            if (levelToken == null)
            {
                return false;
            }

            // Comparison uses the text returned by StringHelper.ExtractQuoteString and is
            // case-insensitive, so 'USER' matches "user".
            string levelName = StringHelper.ExtractQuoteString(levelToken.Text);

            foreach (string value in levelValues)
            {
                if (StringHelper.CaseInsensitiveEqualsString(levelName, value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Collects sub-objects that carry their own SQL expression: checks, defaults and computed
        /// columns of a table, then filtered indexes and statistics of a table or view. Any other
        /// object type yields an empty list.
        /// </summary>
        protected List<ISqlSubObject> GetSubObjectsWithExpression(SqlObject parentObject)
        {
            List<ISqlSubObject> subObjectWithExpr = new List<ISqlSubObject>();

            SqlTable sqlTable = parentObject as SqlTable;
            SqlView sqlView = parentObject as SqlView;

            if (sqlTable != null)
            {
                foreach (SqlCheckConstraint check in sqlTable.Checks)
                {
                    subObjectWithExpr.Add(check);
                }
                foreach (SqlColumnConstraint constr in sqlTable.Defaults)
                {
                    subObjectWithExpr.Add(constr);
                }
                foreach (SqlColumn column in sqlTable.Columns)
                {
                    if (column.IsComputed)
                    {
                        subObjectWithExpr.Add(column);
                    }
                }
            }
            if (sqlTable != null || sqlView != null)
            {
                // Filtered indexes and statistics are gathered only when the server is Sql2008 or
                // later; on such servers the foreach casts expect every index and statistic to be
                // the 2008 types.
                if (m_metadataHelper.ServerVersion >= ServerVersion.Sql2008)
                {
                    foreach (Sql2008Index index in sqlTable != null ? sqlTable.Indexes : sqlView.Indexes)
                    {
                        // Indexes without a filter definition carry no expression and are left
                        // out.
                        if (!string.IsNullOrEmpty(index.FilterDefinition))
                        {
                            subObjectWithExpr.Add(index);
                        }
                    }
                    foreach (Sql2008Statistics stats in sqlTable != null ? sqlTable.Statistics : sqlView.Statistics)
                    {
                        if (!string.IsNullOrEmpty(stats.FilterDefinition))
                        {
                            subObjectWithExpr.Add(stats);
                        }
                    }
                }
            }
            return subObjectWithExpr;
        }

        internal virtual void ObjectFoundInExpressions(SqlTable table)
        {
            ObjectFoundInExpressions(table, new RefactorEntryList());
        }

        /// <summary>
        /// Registers the table as a parent once when it has any expression, then parses the whole
        /// table body once for computed columns and each check and default separately.
        /// </summary>
        internal void ObjectFoundInExpressions(SqlTable table, RefactorEntryList refactors)
        {
            if (table.HasComputedColumns || table.Checks.Count > 0 || table.Defaults.Count > 0)
            {
                OrderHelper.AddParent(ObjectName.GetObjectName(table), table);
            }
            if (table.HasComputedColumns)
            {
                string script = table.ScriptTableBody();

                // The same refactors list is passed to every ProcessObjectsInExpression call, and
                // each call appends its own entries to it; the returned pairs are not used here.
                ProcessObjectsInExpression(script, table, refactors);
            }

            if (table.Checks.Count > 0)
            {
                foreach (SqlCheckConstraint sqlEntity in table.Checks)
                {
                    string script;
                    sqlEntity.ScriptCreate(out script);

                    ProcessObjectsInExpression(script, table, refactors);
                }
            }

            if (table.Defaults.Count > 0)
            {
                foreach (SqlColumnConstraint sqlEntity in table.Defaults)
                {
                    string script;
                    sqlEntity.ScriptCreate(out script);

                    ProcessObjectsInExpression(script, table, refactors);
                }
            }
        }

        protected List<KeyValuePair<Token, Token>> ProcessObjectsInExpression(string script,
                                                                              SqlObject parentObject)
        {
            return ProcessObjectsInExpression(script, parentObject, new RefactorEntryList());
        }

        /// <summary>
        /// Reuses the shared m_parser, so the previous parse tree is replaced. Returns null on a
        /// parse failure or when nothing changed; otherwise it returns the token pairs recorded by
        /// the context.
        /// </summary>
        protected virtual List<KeyValuePair<Token, Token>> ProcessObjectsInExpression(string script,
                                                                                      SqlObject parentObject,
                                                                                      RefactorEntryList refactors)
        {
            // add object refactor
            m_parser.Run(script, Tokenizer.DataSource.File);

            if (m_parser.RootToken == null)
            {
                return null;
            }

            // One rename handler instance is bound to four expression productions, and a separate
            // handler is bound to 2651.
            var defaultDefSearchCondRefactor = new RenameObjectInExpressionRefactor(m_logger);

            refactors.Add(new RefactorEntry(1907, defaultDefSearchCondRefactor));
            refactors.Add(new RefactorEntry((int)ProductionIndex.DefaultDetail, defaultDefSearchCondRefactor));
            refactors.Add(new RefactorEntry(1960, defaultDefSearchCondRefactor));
            refactors.Add(new RefactorEntry(1999, defaultDefSearchCondRefactor));

            refactors.Add(new RefactorEntry(2651, new DefaultExpressionRefactor(m_logger)));

            // IsSchemaBinding is set because expressions in checks, defaults and computed columns
            // depend on the objects they name.
            var localContext = new SmartRenameContext(this, parentObject) { IsSchemaBinding = true };

            var context = new RefactorContext { MetadataHelper = MetadataHelper };

            InternalProcessTextObject(m_parser.RootToken, refactors, context, localContext);

            return localContext.Modified ? localContext.ModifiedObjects : null;
        }

        /// <summary>
        /// Built-in found-object callback: while a schema-bound object is being processed, it
        /// records that the object depends on the found name. It returns false because it changes
        /// no text.
        /// </summary>
        private bool AddFoundObjectInOrderHelper(RefactorTextObjectGlobalContext context, NonterminalToken statement,
                                                 Token nameToken, SqlTypes objectType)
        {
            if (context.ProcessedObject != null && context.IsSchemaBinding)
            {
                ObjectName name = ObjectName.GetObjectName(nameToken);
                OrderHelper.AddDependency(context.ProcessedObjectName, name);
            }

            return false;
        }

        /// <summary>
        /// Looks the object up by name in the cloned metadata; returns null when the name is
        /// unknown or the entry has no loaded object.
        /// </summary>
        internal SqlObject GetSynchronizeSqlObject(SqlObject sqlObject)
        {
            ObjectItem oi = m_metadataHelper.FindObject(ObjectName.GetObjectName(sqlObject), SqlTypes.Object);

            if (oi != null && oi.Obj != null)
            {
                return oi.Obj;
            }

            return null;
        }

        /// <summary>
        /// Each factory tests the newest version class first and returns an instance of the first
        /// class that matches; the plain base type is returned when none match.
        /// </summary>
        protected static SqlColumn CreateColumn(SqlTable table)
        {
            if (table is Sql2014Table)
            {
                return new Sql2014Column();
            }
            if (table is Sql2012Table)
            {
                return new Sql2012Column();
            }
            if (table is Sql2008Table)
            {
                return new Sql2008Column();
            }
            if (table is Sql2005Table)
            {
                return new Sql2005Column();
            }
            
            return new SqlColumn();
        }

        protected static SqlIndexColumn CreateIndexColumn(SqlTable table)
        {
            if (table is Sql2014Table)
            {
                return new Sql2014IndexColumn();
            }
            if (table is Sql2012Table)
            {
                return new Sql2012IndexColumn();
            }
            if (table is Sql2008Table)
            {
                return new Sql2008IndexColumn();
            }
            if (table is Sql2005Table)
            {
                return new Sql2005IndexColumn();
            }

            return new SqlIndexColumn();
        }

        /// <summary>
        /// Only a Sql2014Table copies anything from its source: the memory-optimized flag and
        /// Durability, and only when the source is memory-optimized.
        /// </summary>
        protected static SqlTable CreateTable(SqlTable table)
        {
            if (table is Sql2014Table)
            {
                var tableElement2014 = table as Sql2014Table;
                var sql2012Table = new Sql2014Table();
                if (tableElement2014.IsMemoryOptimized)
                {
                    sql2012Table.IsMemoryOptimized = true;
                    sql2012Table.Durability = tableElement2014.Durability;
                }
                return sql2012Table;
            }
            if (table is Sql2012Table)
            {
                return new Sql2012Table();
            }
            if (table is Sql2008Table)
            {
                return new Sql2008Table();
            }
            if (table is Sql2005Table)
            {
                return new Sql2005Table();
            }

            return new SqlTable();
        }

        protected static SqlIndex CreateIndex(SqlTable table)
        {
            if (table is Sql2014Table)
            {
                return new Sql2014Index();
            }
            if (table is Sql2012Table)
            {
                return new Sql2012Index();
            }
            if (table is Sql2008Table)
            {
                return new Sql2008Index();
            }
            if (table is Sql2005Table)
            {
                return new Sql2005Index();
            }

            return new SqlIndex();
        }

        /// <summary>
        /// Unlike the other factories, a table matching none of the version classes gets null, so
        /// callers must check the result.
        /// </summary>
        protected static Sql2005XmlIndex CreateXmlIndex(SqlTable table)
        {
            if (table is Sql2014Table)
            {
                return new Sql2014XmlIndex();
            }
            if (table is Sql2012Table)
            {
                return new Sql2012XmlIndex();
            }
            if (table is Sql2008Table)
            {
                return new Sql2008XmlIndex();
            }
            if (table is Sql2005Table)
            {
                return new Sql2005XmlIndex();
            }

            return null;
        }

        protected static SqlUnique CreateUnique(SqlTable table)
        {
            if (table is Sql2014Table)
            {
                return new Sql2014Unique();
            }
            if (table is Sql2012Table)
            {
                return new Sql2012Unique();
            }
            if (table is Sql2008Table)
            {
                return new Sql2008Unique();
            }
            if (table is Sql2005Table)
            {
                return new Sql2005Unique();
            }

            return new SqlUnique();
        }

        /// <summary>
        /// Checks only reach Sql2008Table; any table that is not a 2008, 2012 or 2014 table gets
        /// the base SqlStatistics.
        /// </summary>
        protected static SqlStatistics CreateStatistics(SqlTable table)
        {
            if (table is Sql2014Table)
            {
                return new Sql2014Statistics();
            }
            if (table is Sql2012Table)
            {
                return new Sql2012Statistics();
            }
            if (table is Sql2008Table)
            {
                return new Sql2008Statistics();
            }

            return new SqlStatistics();
        }

        /// <summary>
        /// Chooses by the object's version interface rather than a table class, so it works for any
        /// SqlObject, such as a procedure or function.
        /// </summary>
        protected static SqlParameter CreateParameter(SqlObject obj)
        {
            if (obj is ISql2014Object)
            {
                return new Sql2014Parameter();
            }
            if (obj is ISql2012Object)
            {
                return new Sql2012Parameter();
            }
            if (obj is ISql2008Object)
            {
                return new Sql2008Parameter();
            }
            if (obj is ISql2005Object)
            {
                return new Sql2005Parameter();
            }

            return new SqlParameter();
        }

        protected static SqlPrimaryKey CreatePrimaryKey(SqlTable table)
        {
            if (table is Sql2014Table)
            {
                return new Sql2014PrimaryKey();
            }
            if (table is Sql2012Table)
            {
                return new Sql2012PrimaryKey();
            }
            if (table is Sql2008Table)
            {
                return new Sql2008PrimaryKey();
            }
            if (table is Sql2005Table)
            {
                return new Sql2005PrimaryKey();
            }

            return new SqlPrimaryKey();
        }

        protected static SqlPermission CreatePermission(SqlObject sqlObject)
        {
            if (sqlObject is ISql2014Object)
            {
                return new Sql2014Permission();
            }
            if (sqlObject is ISql2012Object)
            {
                return new Sql2012Permission();
            }
            if (sqlObject is ISql2008Object)
            {
                return new Sql2008Permission();
            }
            if (sqlObject is ISql2005Object)
            {
                return new Sql2005Permission();
            }

            return new SqlPermission();
        }

        /// <summary>
        /// The base helper refactors every subtree; override this to stop InternalProcessTextObject
        /// from descending into chosen tokens.
        /// </summary>
        protected virtual bool NotRefactor(Token token)
        {
            return false;
        }
    }
}
