/*
 * Parses the SQL text of database objects and of table expressions, walks each parse tree
 * depth-first and runs refactor handlers keyed by production or token id, writing rewritten text
 * back into an object's bodies when the global context reports a change. Construction builds one
 * shared parser, a MetadataHelper over a cloned scripting copy, an empty warning list and an
 * OrderHelper that gathers parents and dependencies; Dispose releases the parser.
 * FillObjectNameList records renamed names, plus synonyms that point at them, which NeedReplace
 * later matches. ProcessColumnFound and ProcessObjectFound fan out to registered delegates, and
 * one built-in object-found delegate feeds schema-bound dependencies into the OrderHelper. Static
 * factories create metadata objects of the server-version class matching a given table or object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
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

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
    /// <summary>
    /// Owns a Parser that must be released through Dispose; ProcessObjectsInExpression runs on that
    /// shared parser, so its RootToken is overwritten by each run and only one expression can be
    /// processed at a time.
    /// </summary>
    internal class RefactorTextObjectHelper : IDisposable
    {
        public RefactorTextObjectHelper(MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, RefactorOutputOptions outputOptions)
        {
            // All state is set up in InitialHelper, so the helper is ready to parse and refactor
            // as soon as construction returns.
            InitialHelper(metadataHelper, progressInfo, outputOptions, logger);
        }

        /// <summary>Add comment "TO DO" to objects in which definition was
        /// referenced object, after smart renaming</summary>
        internal bool AddToDoInText { get; set; }

        /// <summary>Objects changed after refactoring</summary>
        internal List<ISqlObject> CompareObjects => OrderHelper.GetObjectsForCompare();

        /// <summary>Update table data method</summary>
        internal SelsaRen.Diff.Engine.CoreProject.UpdateTableDataDelegate DiffUpdateTableDataDelegate { get; set; }

        /// <summary>Logger class (in catalog SelsaRenRefactor)</summary>
        internal FormattingLogger Logger { get; set; }

        /// <summary>Metadata for scripting source object.</summary>
        public MetadataHelper MetadataHelper { get; internal set; }

        /// <summary>Objects changed after refactoring</summary>
        internal List<ISqlObject> ModifiedObjects => OrderHelper.GetOriginallyModifiedObjects();

        /// <summary>Ordered helper</summary>
        internal OrderHelper OrderHelper { get; set; }

        /// <summary>Parser class (in catalog SelsaRenRefactor)</summary>
        internal Parser Parser { get; set; }

        /// <summary>List with objects which must processing</summary>
        internal virtual ISqlObject[] ProcessedObjects => new ISqlObject[]{};

        /// <summary>Refactoring messages as warnings</summary>
        internal List<Warning> RefactorMessages { get; set; }

        /// <summary>
        /// Dispose Parser
        /// </summary>
        public void Dispose()
        {
            // Parser is set to null after disposal, so a second Dispose call does nothing; any
            // later call that runs Parser will find no parser.
            if (Parser != null)
            {
                Parser.Dispose();
                Parser = null;
            }

            // The class declares no finalizer, so this call only stops finalization that a derived
            // class might add.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Check level value, contain in extended property
        /// </summary>
        /// <param name="levelToken">The level type or name token</param>
        /// <param name="levelValues">The possible values</param>
        /// <returns>true if value exist in expected value</returns>
        protected static bool CheckExPropertyLevelValue(Token levelToken, params string[] levelValues)
        {
            // A missing level token never matches, whatever values are given.
            if (levelToken == null)
                return false;
            var levelValue = StringHelper.ExtractQuoteString(levelToken.Text);
            // Values are tried in order and the first case-insensitive match returns true; with an
            // empty levelValues array the loop does not run and the result is false.
            foreach (var levelValueInList in levelValues)
            {
                if (StringHelper.CaseInsensitiveEqualsString(levelValue, levelValueInList))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Check object of body object
        /// </summary>
        /// <param name="obj">Checked SQL object</param>
        protected bool CheckTextObjectHasBody(SqlCommentedObject obj)
        {
            // Uses this helper's MetadataHelper, which wraps the cloned scripting, so the
            // decryption settings come from that copy.
            return CheckTextObjectHasBody(obj, MetadataHelper);
        }

        /// <summary>
        /// Create new column class (in particular database type)
        /// </summary>
        /// <param name="table">Metadata</param>
        /// <returns>SqlColumn</returns>
        protected static SqlColumn CreateColumn(SqlTable table)
        {
            // Checks run from newest to oldest version and the first match wins, so a table that
            // passes several of these tests gets the newest column class; a table matching none
            // gets the plain SqlColumn.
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

        /// <summary>
        /// Create new index class (in particular database type)
        /// </summary>
        /// <param name="table">Metadata</param>
        /// <returns>SqlIndex</returns>
        protected static SqlIndex CreateIndex(SqlTable table)
        {
            // Same newest-first order as CreateColumn: the first matching table class decides the
            // index class, and anything else gets a plain SqlIndex.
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
        /// Create new index column class (in particular database type)
        /// </summary>
        /// <param name="table">Metadata</param>
        /// <returns>SqlIndexColumn</returns>
        protected static SqlIndexColumn CreateIndexColumn(SqlTable table)
        {
            // Index columns follow the same newest-first selection, falling back to a plain
            // SqlIndexColumn.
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
        /// Create parameter class
        /// </summary>
        /// <param name="obj">Metadata</param>
        /// <returns>SqlParameter</returns>
        protected static SqlParameter CreateParameter(SqlObject obj)
        {
            // Chosen by the version interfaces the object implements rather than by table class,
            // so it works for any SqlObject; the first matching interface, newest first, wins.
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

        /// <summary>
        /// Create permission
        /// </summary>
        /// <param name="sqlObject">The parrent object of the permission</param>
        /// <returns>New instance of SqlPermission class</returns>
        protected static SqlPermission CreatePermission(SqlObject sqlObject)
        {
            // Permissions follow the same interface test as parameters: first matching version
            // interface, newest first, else a plain SqlPermission.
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
        /// Create primary key
        /// </summary>
        /// <param name="table">Metadata</param>
        /// <returns>SqlPrimaryKey</returns>
        protected static SqlPrimaryKey CreatePrimaryKey(SqlTable table)
        {
            // Primary keys follow the newest-first table-class test, else a plain SqlPrimaryKey.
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

        /// <summary>
        /// Create statistisc class (in particular database type)
        /// </summary>
        /// <param name="table">Metadata</param>
        /// <returns>SqlStatistics</returns>
        protected static SqlStatistics CreateStatistics(SqlTable table)
        {
            // Only three version classes are tested here; any table that passes none of them gets
            // the plain SqlStatistics.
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
        /// Create table class (in particular database type)
        /// </summary>
        /// <param name="table">Metadata</param>
        /// <returns>SqlTable</returns>
        protected static SqlTable CreateTable(SqlTable table)
        {
            // Only the 2014 branch copies settings: IsMemoryOptimized and Durability are carried
            // over, and Durability only when the source is memory-optimized, so a disk-based
            // source leaves the new table's defaults untouched.
            if (table is Sql2014Table table2014)
            {
                var newTable = new Sql2014Table();
                if (table2014.IsMemoryOptimized)
                {
                    newTable.IsMemoryOptimized = true;
                    newTable.Durability = table2014.Durability;
                }
                return newTable;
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

        /// <summary>
        /// Create unique key
        /// </summary>
        /// <param name="table">Metadata</param>
        /// <returns>SqlUnique</returns>
        protected static SqlUnique CreateUnique(SqlTable table)
        {
            // Unique keys follow the newest-first table-class test, else a plain SqlUnique.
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
        /// Create xml index
        /// </summary>
        /// <param name="table">Metadata</param>
        /// <returns>Sql2005XmlIndex</returns>
        protected static Sql2005XmlIndex CreateXmlIndex(SqlTable table)
        {
            // Unlike the other factories there is no plain fallback class: a table matching none
            // of the four classes yields null, so callers must check the result.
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

        /// <summary>
        /// Get sub-objects with expression string (not NULL)
        /// </summary>
        /// <param name="parentObject">Parent SQL object</param>
        protected List<ISqlSubObject> GetSubObjectsWithExpression(SqlObject parentObject)
        {
            // The list is filled from table checks, defaults and computed columns, then from
            // filtered indexes and statistics; a view contributes only the latter two.
            List<ISqlSubObject> subObjects = new List<ISqlSubObject>();

            if (parentObject is SqlTable table)
            {
                // Every check constraint and default is added without testing its text, while
                // columns are added only when computed.
                foreach (SqlCheckConstraint check in table.Checks)
                {
                    subObjects.Add(check);
                }

                foreach (SqlColumnConstraint defaul in table.Defaults)
                {
                    subObjects.Add(defaul);
                }

                foreach (SqlColumn column in table.Columns)
                {
                    if (column.IsComputed)
                    {
                        subObjects.Add(column);
                    }
                }
            }

            if (parentObject is SqlTable || parentObject is SqlView)
            {
                // Filtered indexes and statistics are looked at only when the server version is
                // 2008 or later; below that a view yields an empty list and a table yields only
                // its checks, defaults and computed columns.
                if (MetadataHelper.ServerVersion >= SqlVersion.Sql2008)
                {
                    foreach (Sql2008Index ind in (parentObject is SqlTable ? ((SqlTable)parentObject).Indexes : ((SqlView) parentObject).Indexes))
                    {
                        // An index or statistics object is kept only when its FilterDefinition is
                        // neither null nor empty, i.e. only filtered ones.
                        if (!string.IsNullOrEmpty(ind.FilterDefinition))
                        {
                            subObjects.Add(ind);
                        }
                    }
                
                    foreach (Sql2008Statistics stat in (parentObject is SqlTable ? ((SqlTable)parentObject).Statistics : ((SqlView) parentObject).Statistics))
                    {
                        if (!string.IsNullOrEmpty(stat.FilterDefinition))
                        {
                            subObjects.Add(stat);
                        }
                    }
                }
            }

            return subObjects;
        }

        /// <summary>
        /// Processing token
        /// </summary>
        /// <param name="token">Current token</param>
        /// <param name="refactors">Refactor list</param>
        /// <param name="localContext">Current context</param>
        /// <param name="globalRefactorContext">Global context</param>
        protected void InternalProcessTextObject(Token token, RefactorEntryList refactors, RefactorContext localContext, GlobalRefactorContext globalRefactorContext)
        {
            // Pre-order walk: refactors run on a node before any of its children, so a handler on
            // a statement sees it before the handlers on its parts.
            refactors.RunRefactors(token, localContext, globalRefactorContext);
            
            // Terminals and empty nonterminals end the recursion here.
            if (!token.IsNonterminal || token.AsNonterminal.Empty)
                return;

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                // When NotRefactor returns true for a child, that child and its whole subtree are
                // skipped; the base version never skips.
                if (NotRefactor(token.AsNonterminal.Tokens[i]))
                    continue;

                InternalProcessTextObject(token.AsNonterminal.Tokens[i], refactors, localContext, globalRefactorContext);
            }
        }

        /// <summary>
        /// Verify if sql object is valid in extended property
        /// </summary>
        /// <param name="schemaTypeToken">The schema level type token</param>
        /// <param name="schemaNameToken">The schema level name token</param>
        /// <param name="obj">The checked SQL object.</param>
        protected static bool IsValidExPropertySchema(Token schemaTypeToken, Token schemaNameToken, ISqlObject obj)
        {
            // Objects that are not schema-scoped fall back to their Owner below when the schema
            // name is compared.
            var schemaScopedObj = obj as ISql2005SchemaScopedObject;

            // The level-0 type must read schema or user, matched case-insensitively; any other
            // level type makes the check fail without looking at the name.
            if (CheckExPropertyLevelValue(schemaTypeToken, "schema", "user"))
            {
                return CheckExPropertyLevelValue(schemaNameToken, schemaScopedObj != null ? schemaScopedObj.SchemaName : obj.Owner);
            }

            return false;
        }

        /// <summary>
        /// Check refactor list object for token
        /// </summary>
        /// <param name="token">Checked token</param>
        protected virtual bool NotRefactor(Token token)
        {
            // Hook for derived helpers to prune subtrees from InternalProcessTextObject; returning
            // true stops descent into that token.
            return false;
        }

        /// <summary>
        /// Processing objects in expression
        /// </summary>
        /// <param name="script">Processed script</param>
        /// <param name="parentObject">Parent object</param>
        protected List<KeyValuePair<Token, Token>> ProcessObjectsInExpression(string script, SqlObject parentObject)
        {
            // Starts from an empty list, so only the expression refactors added by the overload
            // run.
            return ProcessObjectsInExpression(script, parentObject, new RefactorEntryList());
        }

        ///  <summary>
        /// Processing objects in expression
        ///  </summary>
        ///  <param name="script">Processed script</param>
        ///  <param name="parentObject">Parent object</param>
        ///  <param name="refactors">The list of refactors to use</param>
        protected virtual List<KeyValuePair<Token, Token>> ProcessObjectsInExpression(string script, SqlObject parentObject, RefactorEntryList refactors)
        {
            //if expression does not exist exit
            Parser.Run(script, Tokenizer.DataSource.Batch);
            // A script that fails to parse, or yields no root, gives null, the same result as an
            // expression with nothing renamed.
            if (Parser.RootToken == null)
            {
                return null;
            }

            // One rename handler is registered under four ids and shares its state across them.
            // The entries are appended to the caller's list, so a list reused across calls keeps
            // the entries added by earlier calls.
            RenameObjectInExpressionRefactor objRefactor = new RenameObjectInExpressionRefactor(Logger);
            refactors.Add(new RefactorEntry((int)ProductionId.ChecksInLine, objRefactor));
            refactors.Add(new RefactorEntry((int)ProductionId.Columncefintion, objRefactor));
            refactors.Add(new RefactorEntry((int)ProductionId.Usehint, objRefactor));
            refactors.Add(new RefactorEntry((int)ProductionId.EncryptionInlibOption, objRefactor));

            DefaultExpressionRefactor defaultExpressionRefactor = new DefaultExpressionRefactor(Logger);
            refactors.Add(new RefactorEntry((int)ProductionId.ColumnConstaintNull, defaultExpressionRefactor));
            
            // IsSchemaBinding is set so the built-in object-found delegate records each found name
            // as a dependency of parentObject in OrderHelper.
            SmartRenameContext smartRenameContext = new SmartRenameContext(this, parentObject) {IsSchemaBinding = true};
            RefactorContext refactorContext = new RefactorContext { MetadataHelper = MetadataHelper };
            InternalProcessTextObject(Parser.RootToken, refactors, refactorContext, smartRenameContext);

            // Gives the context's modified list only when the walk changed something, otherwise
            // null; ObjectFoundInExpressions ignores this result.
            return smartRenameContext.Modified ? smartRenameContext.ModifiedObjects : null;
        }

        /// <summary>
        /// Refactoring body of object
        /// </summary>
        /// <param name="obj">Processed object</param>
        /// <param name="userRefactors">User refactors</param>
        /// <param name="contextGenerator">Global context generator</param>
        /// <param name="newParser">New parser</param>
        protected bool ProcessTextObject(
            SqlCommentedObject obj,
            RefactorEntryList userRefactors,
            RefactorTextObjectGlobalContextGenerator contextGenerator,
            Parser newParser)
        {
            // The context comes from the generator so handlers record Modified and
            // ProcessedObjectName for this object.
            var globalContext = contextGenerator.GetContext();

            // An object fails this test when it is encrypted and the matching decryption option is
            // off, or when it has no body.
            if (!CheckTextObjectHasBody(obj))
            {
                //added encrypted object to order list
                if (globalContext.ProcessedObjectName != null && !(obj is ISql2005AssemblyModule))
                {
                    // Such objects still enter the order list as parents, except assembly modules,
                    // and the method reports no change.
                    OrderHelper.AddParent(globalContext.ProcessedObjectName, obj, true);
                }

                return false;
            }

            bool modified = false;

            foreach (SqlBody body in obj.Bodies)
            {
                // The caller-supplied parser is used here, not the helper's own Parser field.
                newParser.Run(body.Body, Tokenizer.DataSource.Batch);
                if (newParser.RootToken == null)
                {
                    // A body that does not parse returns false at once, without trying the bodies
                    // after it.
                    return false;
                }

                //clone refactor list for process new text
                RefactorEntryList cloneList = new RefactorEntryList();
                // The walk gets its own list holding the same entries, so changes to the list
                // during one body's walk do not reach userRefactors or later bodies.
                cloneList.AddRange(userRefactors);

                RefactorContext refactorContext = new RefactorContext { MetadataHelper = MetadataHelper };

                InternalProcessTextObject(newParser.RootToken, cloneList, refactorContext, globalContext);

                if (globalContext.Modified)
                {
                    // To properly update Smart Rename properties for encrypted object,
                    // there will be added this object to the list of renamed objects
                    if (globalContext.ProcessedObjectName != null)
                    {
                        OrderHelper.AddParent(globalContext.ProcessedObjectName, obj, true);
                    }

                    // TextWithGarbage is the tree's text under the FullRecordWithGarbage mode set
                    // in InitialHelper; trailing whitespace is trimmed before the text replaces
                    // the body. Formatting with "{0}" leaves the string as it is.
                    string newBody = string.Format(CultureInfo.CurrentCulture, "{0}", newParser.RootToken.TextWithGarbage.TrimEnd());
                    body.Body = newBody;
                    modified = true;
                }

                // The context is fetched again after each body, so the next body is checked with
                // what the generator now gives rather than the one just used.
                globalContext = contextGenerator.GetContext();
            }

            return modified;
        }

        /// <summary>
        /// Rename token
        /// </summary>
        /// <param name="token">Old token</param>
        /// <param name="newName">New token name</param>
        protected static void RenameToken(Token token, ObjectName newName)
        {
            // Passes true for quoteObjectName when no quoted identifier token is found inside the
            // token, false when one is.
            Token delimToken = token.AsNonterminal.FindToken((int) TokenId.QuotedIdentifier);
            RenameToken(token, newName, delimToken == null);
        }

        /// <summary>
        /// Rename token
        /// </summary>
        /// <param name="token">Old token</param>
        /// <param name="newName">New token name</param>
        /// <param name="quoteObjectName">Indicate if new object name should be quoted</param>
        protected static void RenameToken(Token token, ObjectName newName, bool quoteObjectName)
        {
            // Nonterminals have their name parts replaced through ParsedTreeHelper.ReplaceName; a
            // terminal's whole text becomes the new name's string form and the quote flag is not
            // used.
            if (token.IsNonterminal)
                ParsedTreeHelper.ReplaceName(token.AsNonterminal, newName, quoteObjectName);
            else
                ParsedTreeHelper.ModifyTerminalText(token.AsTerminal, newName.ToString());
        }

        /// <summary>
        /// Rename token
        /// </summary>
        /// <param name="token">Old token</param>
        /// <param name="newName">New token name</param>
        protected static void RenameToken(Token token, string newName)
        {
            // The string is wrapped in an ObjectName, so quoting follows the rule of the
            // two-argument overload.
            RenameToken(token, new ObjectName(newName));
        }

        /// <summary>
        /// Signature of a column-found handler; ProcessColumnFound passes the statement, the name
        /// token, its object type and a default schema.
        /// </summary>
        internal delegate bool ColumnFoundDelegate(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType, string defaultSchema);
        internal delegate bool ObjectFoundDelegate(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType);

        /// <summary>
        /// Handlers run in the order they were added; InitialHelper places
        /// AddFoundObjectInOrderHelper first in the object-found list.
        /// </summary>
        private readonly List<ColumnFoundDelegate> m_onColumnFound = new List<ColumnFoundDelegate>();
        private readonly List<ObjectFoundDelegate> m_onObjectFound = new List<ObjectFoundDelegate>();
        internal void AddColumnFoundDelegate(ColumnFoundDelegate columnFoundDelegate)
        {
            m_onColumnFound.Add(columnFoundDelegate);
        }

        internal void AddObjectFoundDelegate(ObjectFoundDelegate objectFoundDelegate)
        {
            m_onObjectFound.Add(objectFoundDelegate);
        }

        internal void AddWarning(string message, SqlObject sqlObject, params object[] args)
        {
            // Linear scan: a warning is skipped when a stored one has a Caption equal to message
            // and an ObjectName equal to the object's qualified name.
            foreach (var warning in RefactorMessages)
            {
                if(warning.Caption == message && warning.ObjectName == sqlObject.QualifiedName)
                {
                    return;
                }
            }
            // The count before adding goes to the Warning, so the first warning gets 0 and the
            // third gets 2; the message is formatted with the invariant culture.
            RefactorMessages.Add(new Warning(string.Format(CultureInfo.InvariantCulture, message, args), sqlObject, RefactorMessages.Count));
        }

        /// <summary>
        /// Check object of body object
        /// </summary>
        /// <param name="obj">Checked SQL object</param>
        /// <param name="metadataHelper"> </param>
        internal static bool CheckTextObjectHasBody(SqlCommentedObject obj, MetadataHelper metadataHelper)
        {
            // Encryption is tested first, so an encrypted object that may not be decrypted reports
            // no body even if Body is set.
            if (CannotBeDecrypted(obj, metadataHelper))
            {
                return false;
            }
            return obj.Body != null;
        }

        /// <summary>
        /// Names filled by FillObjectNameList; NeedReplace compares against every entry in turn.
        /// </summary>
        protected readonly List<ObjectName> RenamedObjects = new List<ObjectName>();

        internal void FillObjectNameList(ObjectName objectName)
        {
            // A clone is initialized through RefactorHelper before it is stored, leaving the
            // caller's ObjectName unchanged.
            ObjectName newObjectName = objectName.Clone();
            RefactorHelper.InitializeObjectName(newObjectName, MetadataHelper);
            this.RenamedObjects.Add(newObjectName);

            // Every synonym whose base object matches the renamed name is also stored, so
            // references through the synonym are found by NeedReplace as well.
            foreach (Sql2005Synonym synonym in MetadataHelper.Scripting.Synonyms)
            {
                ObjectName synonymObject = new ObjectName(synonym.BaseObjectName);

                // A database part equal to the current database's name is cleared so the synonym's
                // base name compares like a name written without a database.
                if (!string.IsNullOrEmpty(synonymObject.DatabaseName) &&
                    MetadataHelper.EqualsString(synonymObject.DatabaseName, MetadataHelper.Scripting.Description.Name))
                {
                    //remove database name for equals metadata
                    synonymObject.DatabaseName = string.Empty;
                }

                // The comparison is against the caller's objectName as passed, not the initialized
                // clone stored above.
                if (synonymObject.EqualsInSelect(objectName, MetadataHelper))
                {
                    RefactorHelper.InitializeObjectName(synonymObject, MetadataHelper);
                    this.RenamedObjects.Add(synonymObject);
                }
            }
        }

        /// <summary>
        /// Virtual and built fresh on each call. One handler instance is shared by all ids it is
        /// added under, and some ids, such as EncryptionInlibOption, are added to more than one
        /// handler, so several handlers run for the same node.
        /// </summary>
        internal virtual RefactorEntryList GetRefactorList()
        {
            RefactorEntryList list = new RefactorEntryList();
            SchemaBindingDetectRefactor defRefactor = new SchemaBindingDetectRefactor(Logger);
            list.Add(new RefactorEntry((int)ProductionId.CreateView, defRefactor));
            list.Add(new RefactorEntry((int)ProductionId.CreateFunction, defRefactor));

            //checking need refactoring SqlText
            ReadWriteUpdateTextObjectFound readWrite = new ReadWriteUpdateTextObjectFound(Logger);
            list.Add(new RefactorEntry((int)TokenId.Readtext, readWrite));
            list.Add(new RefactorEntry((int)ProductionId.Writetext, readWrite));
            list.Add(new RefactorEntry((int)ProductionId.Updatetext, readWrite));
            list.Add(new RefactorEntry((int)TokenId.Execute, new ExecuteObjectFound(Logger)));

            //Check alter command
            AlterObjectFound alterFound = new AlterObjectFound(Logger);
            list.Add(new RefactorEntry((int)ProductionId.AlterDbCrtblHv, alterFound));
            list.Add(new RefactorEntry((int)ProductionId.AlterTblRvHv, alterFound));
            list.Add(new RefactorEntry((int)TokenId.Alter, alterFound));
            list.Add(new RefactorEntry((int)TokenId.Add, alterFound));

            //check drop command
            list.Add(new RefactorEntry((int)ProductionId.Drop, new DropObjectFound(Logger)));

            //check for logon, database triggers
            DmlTriggerObjectFound dmlTriggerObjectFound = new DmlTriggerObjectFound(Logger);
            list.Add(new RefactorEntry((int) ProductionId.With, dmlTriggerObjectFound));
            list.Add(new RefactorEntry((int) ProductionId.Disable, dmlTriggerObjectFound));
            list.Add(new RefactorEntry((int) TokenId.Enable, dmlTriggerObjectFound));
            list.Add(new RefactorEntry((int) ProductionId.Trigger, dmlTriggerObjectFound));

            var createUpdateStatistics = new CreateUpdateStatisticsObjectFound(Logger);
            list.Add(new RefactorEntry((int)ProductionId.EncryptionInlibOption, createUpdateStatistics));
            list.Add(new RefactorEntry((int)ProductionId.CreateUpdateStatistics, createUpdateStatistics));

            list.Add(new RefactorEntry((int)TokenId.Set, new SetObjectFound(Logger)));

            //check search condition
            SearchConditionObjectFound searchConditionFound = new SearchConditionObjectFound(Logger);
            list.Add(new RefactorEntry((int)ProductionId.FulltextBooleanTerm, searchConditionFound));
            list.Add(new RefactorEntry((int) ProductionId.CreateRuleHv, searchConditionFound));
            list.Add(new RefactorEntry((int) ProductionId.ChecksInLine, searchConditionFound));
            list.Add(new RefactorEntry((int) ProductionId.Usehint, searchConditionFound));
            list.Add(new RefactorEntry((int) ProductionId.EncryptionInlibOption, searchConditionFound));
            list.Add(new RefactorEntry((int) ProductionId.DateInterval, searchConditionFound));
            list.Add(new RefactorEntry((int) ProductionId.Whenclause, searchConditionFound));
            list.Add(new RefactorEntry((int) ProductionId.DdlDmlEventsForAssemblies, searchConditionFound));

            //check index
            var indexFound = new CreateAlterIndexObjectFound(Logger);
            list.Add(new RefactorEntry((int)TokenId.Spaitar, indexFound));
            list.Add(new RefactorEntry((int)ProductionId.AlterTableAlterReIndexStatement, indexFound));
            list.Add(new RefactorEntry((int)ProductionId.CreateIndex, indexFound));
            list.Add(new RefactorEntry((int)ProductionId.CreateColumnstoreIndex, indexFound));

            //check drop index
            list.Add(new RefactorEntry((int)ProductionId.DropIndex, new DropIndexObjectFound(Logger)));

            //check to truncate table
            list.Add(new RefactorEntry((int)ProductionId.TruncateTable, new TruncateObjectFound(Logger)));

            //check bulk insert statement
            list.Add(new RefactorEntry((int)ProductionId.BulkInsert, new BulkInsertStatement(Logger)));

            //check to revoke
            var grantDenyRevoke = new GrantDenyRevokeObjectFound(Logger);
            list.Add(new RefactorEntry((int)ProductionId.GrantPermissionToObject, grantDenyRevoke));
            list.Add(new RefactorEntry((int)ProductionId.ClrTypeName, grantDenyRevoke));
            list.Add(new RefactorEntry((int)ProductionId.RevokePermissionToObject, grantDenyRevoke));

            //check for alter authorization
            list.Add(new RefactorEntry((int)ProductionId.PermissionTarget, new AlterAuthorizationObjectFound(Logger)));

            //check for activation clause
            list.Add(new RefactorEntry((int)ProductionId.ActivationClauseOption, new QueueProcedureObjectFound(Logger)));

            //check for fulltext index
            list.Add(new RefactorEntry((int)ProductionId.CreateFulltextIndex, new FulltextIndexObjectFound(Logger)));

            //check for table references
            var tableReferences = new TableReferencesObjectFound(Logger);
            list.Add(new RefactorEntry((int)ProductionId.TableName, tableReferences));
            list.Add(new RefactorEntry((int)ProductionId.TableSchemaNamePrototype, tableReferences));
            return list;
        }

        internal SqlObject GetSynchronizeSqlObject(SqlObject sqlObject)
        {
            // The search runs over the cloned metadata held by MetadataHelper, so the result is
            // that copy's object; no match, or a match with no object, gives null.
            ObjectItem objItem = MetadataHelper.FindObject(ObjectName.GetObjectName(sqlObject), SqlTypes.Object);
            if (objItem != null && objItem.Obj != null)
            {
                return objItem.Obj;
            }

            return null;
        }

        internal bool NeedReplace(DataSource ds)
        {
            ObjectName objectname;
            // A resolved reference supplies the name of the object it points at; otherwise the
            // data source's own name is used.
            if (ds.ObjRef != null && ds.ObjRef.Obj != null)
            {
                objectname = ObjectName.GetObjectName(ds.ObjRef.Obj);
            }
            else
            {
                objectname = ds;
            }
            return NeedReplace(objectname);
        }

        internal bool NeedReplace(ObjectName ds)
        {
            // The name is cloned and initialized the same way as stored names before comparing, so
            // partly qualified names can match; the first match returns true and an empty list
            // gives false.
            ObjectName objectname = ds.Clone();
            RefactorHelper.InitializeObjectName(objectname, MetadataHelper);

            foreach (ObjectName renamedObject in RenamedObjects)
            {
                if (renamedObject.EqualsInSelect(objectname, MetadataHelper))
                {
                    return true;
                }
            }
            return false;
        }

        virtual internal void ObjectFoundInExpressions(SqlTable table)
        {
            // Starts from an empty list; derived helpers may override this to pass their own
            // refactors.
            this.ObjectFoundInExpressions(table, new RefactorEntryList());
        }

        internal void ObjectFoundInExpressions(SqlTable table, RefactorEntryList refactors)
        {
            // The table is registered as a parent in OrderHelper once if it has any computed
            // column, check or default, before its expressions are processed.
            if (table.HasComputedColumns || table.Checks.Count > 0 || table.Defaults.Count > 0)
            {
                this.OrderHelper.AddParent(ObjectName.GetObjectName(table), table);
            }

            // Computed columns are handled by scripting the whole table body and parsing it once,
            // not column by column.
            if (table.HasComputedColumns)
            {
                //refactoring computed column
                string stmt = table.ScriptTableBody();
                ProcessObjectsInExpression(stmt, table, refactors);
            }

            if (table.Checks.Count > 0)
            {
                // Each check and each default is scripted and parsed separately, and the same
                // refactors list is passed to every call.
                foreach (SqlCheckConstraint check in table.Checks)
                {
                    //refactoring check
                    string checksql;
                    check.ScriptCreate(out checksql);
                    ProcessObjectsInExpression(checksql, table, refactors);
                }
            }

            if (table.Defaults.Count > 0)
            {
                foreach (SqlColumnConstraint defaul in table.Defaults)
                {
                    //refactoring defaults
                    string defsql;
                    defaul.ScriptCreate(out defsql);
                    ProcessObjectsInExpression(defsql, table, refactors);
                }
            }
        }

        internal bool ProcessColumnFound(RefactorTextObjectGlobalContext currentContext, NonterminalToken statement, Token objectName, SqlTypes objectType, string defaultSchema)
        {
            bool result = false;
            foreach (ColumnFoundDelegate del in this.m_onColumnFound)
            {
                // The non-short-circuit |= runs every delegate even after one returns true; the
                // result is true if any returned true and false when none are registered.
                result |= del(currentContext, statement, objectName, objectType, defaultSchema);
            }
            return result;
        }

        internal bool ProcessObjectFound(RefactorTextObjectGlobalContext currentContext, NonterminalToken statement, Token objectName, SqlTypes objectType)
        {
            bool result = false;
            foreach (ObjectFoundDelegate del in this.m_onObjectFound)
            {
                // Same rule as ProcessColumnFound: every object-found delegate runs and the
                // results are OR-ed.
                result |= del(currentContext, statement, objectName, objectType);
            }
            return result;
        }

        private bool AddFoundObjectInOrderHelper(RefactorTextObjectGlobalContext context,
                                 NonterminalToken statement, Token nameToken, SqlTypes objectType)
        {
            // A dependency is recorded only while a processed object exists and is schema-bound;
            // the method always returns false, so it never changes the result of
            // ProcessObjectFound.
            if (context.ProcessedObject != null && context.IsSchemaBinding)
            {
                ObjectName name = ObjectName.GetObjectName(nameToken);
                this.OrderHelper.AddDependency(context.ProcessedObjectName, name);
            }
            return false;
        }

        /// <summary>
        /// Check object is encrypted and cannot be decrypted
        /// </summary>
        /// <param name="sqlObj">Checked object</param>
        /// <param name="metadataHelper"></param>
        private static bool CannotBeDecrypted(SqlObject sqlObj, MetadataHelper metadataHelper)
        {
            // Objects implementing ISql2005Object use the UseDecry2005 setting, all others
            // UseDecry; the cast below expects a SqlCommentedObject, which every caller in this
            // class passes.
            bool decry2005 = sqlObj is ISql2005Object ? metadataHelper.Scripting.UseDecry2005 : metadataHelper.Scripting.UseDecry;
            return !decry2005 && ((SqlCommentedObject)sqlObj).IsEncripted;
        }

        private void InitialHelper(MetadataHelper metadata, IProgressInfo progressInfo, RefactorOutputOptions outputOption, FormattingLogger newLogger)
        {
            //Initialization parser
            Parser = new Parser(new Tokenizer(GrammarLoader.Grammar), progressInfo)
            {
                Mode = Parser.TokenMode.FullRecordWithGarbage,
                States = Parser.OptionStates.TransparentNonterminals | Parser.OptionStates.TransparentLists | Parser.OptionStates.EliminateUnitNonterminals | Parser.OptionStates.ExpandLeftRecursion,
                TokenAction = null,
                ReductionAction = null,
                ErrorAction = null,
                StatementAction = null
            };

            Logger = newLogger;

            //create clone Scripting. For this process, scripting cannot return to default state.
            SelsaRen.Common.Scripting.Scripting cloneScripting = RefactorHelper.CloneScripting(metadata);

            // Refactoring works on this cloned scripting, so changes made while refactoring stay
            // out of the caller's metadata.
            MetadataHelper = new MetadataHelper(cloneScripting);

            RefactorMessages = new List<Warning>();

            // Only the Visible bit of the output options is tested; any other flags leave
            // AddToDoInText false.
            AddToDoInText = (outputOption & RefactorOutputOptions.Visible) > 0;

            // Unlike MetadataHelper, OrderHelper is built from the original metadata passed in,
            // not from the clone.
            OrderHelper = new OrderHelper(metadata);
            // Registered before any caller can add delegates, so it is always the first
            // object-found handler to run.
            this.m_onObjectFound.Add(new ObjectFoundDelegate(this.AddFoundObjectInOrderHelper));

            DiffUpdateTableDataDelegate = null;
        }
    }
}
