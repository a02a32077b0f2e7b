/*
 * Tracks one renamed database object, its old and new ObjectName, and rewrites references to it
 * across scripted metadata and parsed SQL text. When a table or view moves to another schema, its
 * triggers are tracked with it. The constructor fills one list and two dictionaries keyed by the
 * same objects. Every processing method loops over that list and looks up both names per entry,
 * and the first entry is always the object the caller renamed. Parsed text goes through
 * ProcessTextObject into the base class, which calls back ObjectFound, ColumnFound and
 * ExPropertyFound to rewrite name tokens in place. Separate methods patch queue activation
 * procedures, synonyms, subobject expressions and extended properties, and RenameObject renames
 * the scripting objects, each rewrite recording parents and dependencies with OrderHelper.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using SelsaRen.Common.Formatting.Properties;
    using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
    using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
    using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn;
    using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameServiceBroker;
    using SelsaRen.Common.Formatting.Refactoring.Types;
    using SelsaRen.Common.GrammarParser.Tokens;
    using SelsaRen.Common.Refactoring.Types;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.Formatting.Formatting;
    using SelsaRen.Common.Formatting.Helpers;
    using SelsaRen.Common.Formatting.Refactoring.Helpers;
    using SelsaRen.Common.Refactoring.Enums;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
using static SelsaRen.Common.Formatting.Refactoring.Refactoring;

    /// <summary>
    /// Main parser of dependent objects, when you use Smart rename
    /// </summary>
    internal class SmartRenameHelper : RefactorTextObjectHelper
    {
        /// <summary>
        /// Objects being renamed; entry 0 is the object given to the constructor, later entries are
        /// triggers added only on a schema change of a table or view. Obj, ObjName, NewObjectName
        /// and ProcessColumnName read entry 0 only.
        /// </summary>
        private readonly List<SqlObject> m_objects = new List<SqlObject>();

        /// <summary>
        /// Old names, normalized through RefactorHelper.InitializeObjectName for the main object;
        /// every entry of m_objects gets a key here in the constructor, so the TryGetValue lookups
        /// in the loops find a value.
        /// </summary>
        private readonly Dictionary<SqlObject, ObjectName> m_oldObjectNames = new Dictionary<SqlObject, ObjectName>();

        /// <summary>
        /// New names for the same keys; the main object's new name is stored exactly as passed in,
        /// without initialization.
        /// </summary>
        private readonly Dictionary<SqlObject, ObjectName> m_newObjectNames = new Dictionary<SqlObject, ObjectName>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartRenameHelper"/> class
        /// </summary>
        /// <param name="renamedObject">Referenced object</param>
        /// <param name="newName">New name</param>
        /// <param name="metadataHelper">Refactoring metadata helper</param>
        /// <param name="progressInfo">Progress info used to monitor progress</param>
        /// <param name="logger">Instance of the <see cref="FormattingLogger"/> class</param>
        /// <param name="outputOptions">Refactoring output options</param>
        internal SmartRenameHelper(SqlObject renamedObject, ObjectName newName, MetadataHelper metadataHelper,
            GrammarParser.IProgressInfo progressInfo, FormattingLogger logger, RefactorOutputOptions outputOptions)
            : base(metadataHelper, progressInfo, logger, outputOptions)
        {
            // The object is replaced by the one GetSynchronizeSqlObject returns before anything is
            // stored, so all dictionary keys and the comparison in ProcessTextObject use that
            // instance.
            SqlObject sqlObject = GetSynchronizeSqlObject(renamedObject);
            var oldName = ObjectName.GetObjectName(sqlObject);
            // Only the old name is initialized, so that names found later, initialized the same
            // way, can be compared with it by MetadataHelper.Equals.
            RefactorHelper.InitializeObjectName(oldName, metadataHelper);
            var newObjectName = newName;

            m_objects.Add(sqlObject);
            m_oldObjectNames.Add(sqlObject, oldName);
            m_newObjectNames.Add(sqlObject, newObjectName);

            OrderHelper.AddParent(oldName, sqlObject);

            // Triggers follow only a schema change; a name-only rename leaves them alone. Example:
            // dbo.Orders renamed to sales.Orders gives trigger dbo.trgOrders the new name
            // sales.trgOrders, keeping its own name part.
            if (sqlObject is SqlView || sqlObject is SqlTable)
            {
                // Schemas are compared with MetadataHelper.EqualsString, the same comparison used
                // for names throughout this class.
                if (!metadataHelper.EqualsString(oldName.SchemaName, newObjectName.SchemaName))
                {
                    // Both SqlView and SqlTable must implement ISqlTriggeredObject for this cast
                    // to succeed.
                    foreach (SqlObject trigger in ((ISqlTriggeredObject)sqlObject).Triggers)
                    {
                        m_objects.Add(trigger);

                        var triggerName = ObjectName.GetObjectName(trigger);

                        OrderHelper.AddParent(triggerName, trigger);
                        // The trigger is recorded as depending on the table or view under its old
                        // name.
                        OrderHelper.AddDependency(oldName, triggerName);

                        m_oldObjectNames.Add(trigger, triggerName);
                        var newTriggerName = new ObjectName { Name = triggerName.Name, SchemaName = newObjectName.SchemaName };
                        newTriggerName.SetNeedQuote();
                        m_newObjectNames.Add(trigger, newTriggerName);
                    }
                }
            }

            // Registers the callbacks that the base class text processing invokes for object name
            // tokens and column name tokens.
            AddObjectFoundDelegate(ObjectFound);
            AddColumnFoundDelegate(ColumnFound);
        }

        /// <summary>
        /// Gets object for rename
        /// </summary>
        internal SqlObject Obj
        {
            get
            {
                // Never empty, because the constructor always adds the renamed object first.
                return m_objects[0];
            }
        }

        /// <summary>
        /// Gets objects for rename
        /// </summary>
        internal List<SqlObject> Objects
        {
            get
            {
                return m_objects;
            }
        }

        /// <summary>
        /// Gets current name for renamed object
        /// </summary>
        internal ObjectName ObjName
        {
            get
            {
                ObjectName oldName;
                // Found in every case, since the constructor adds this key.
                m_oldObjectNames.TryGetValue(m_objects[0], out oldName);
                return oldName;
            }
        }

        /// <summary>
        /// Gets new name for renamed object
        /// </summary>
        internal ObjectName NewObjectName
        {
            get
            {
                ObjectName newName;
                m_newObjectNames.TryGetValue(m_objects[0], out newName);
                return newName;
            }
        }

        /// <summary>
        /// Gets processed objects
        /// </summary>
        internal override ISqlObject[] ProcessedObjects
        {
            get
            {
                // Returns a new array each call, including any tracked triggers.
                ISqlObject[] processedObjects = m_objects.ToArray();

                return processedObjects;
            }
        }

        /// <summary>
        /// Process refactoring object
        /// </summary>
        /// <param name="inObj">Input object</param>
        /// <param name="parser">Main parser of text object</param>
        /// <param name="refactorings">Refactorings entry list</param>
        internal void ProcessTextObject(SqlCommentedObject inObj, GrammarParser.Parser parser, RefactorEntryList refactorings)
        {
            // When inObj is one of the renamed objects, its own CREATE text must be renamed too,
            // so a copy of the caller's list is extended with RenameCreateObjectRefactor entries;
            // the copy leaves the caller's list unchanged for other objects.
            RefactorEntryList list = null;
            foreach (SqlObject sqlObject in m_objects)
            {
                if (sqlObject == inObj)
                {
                    list = new RefactorEntryList();

                    list.AddRange(refactorings);

                    var renameCreateObjectRefactor = new RenameCreateObjectRefactor(Logger);

                    list.Add(new RefactorEntry((int)NonTerminals.identifier, renameCreateObjectRefactor));
                    list.Add(new RefactorEntry((int)NonTerminals.multipartIdentifier, renameCreateObjectRefactor));
                    list.Add(new RefactorEntry((int)NonTerminals.objectName, renameCreateObjectRefactor));
                    list.Add(new RefactorEntry((int)NonTerminals.objectNameItem, renameCreateObjectRefactor));
                    list.Add(new RefactorEntry((int)NonTerminals.all, renameCreateObjectRefactor));
                    break;
                }
            }

            // For any object not being renamed, the caller's list is used as is.
            if (list == null)
            {
                list = refactorings;
            }

            // The context generator receives this helper and inObj; ObjectFound and ColumnFound
            // later test whether the context they get is a SmartRenameContext.
            ProcessTextObject(inObj, list, new SmartRenameContextGenerator(this, inObj), parser);
        }

        /// <summary>
        /// Get object refactor list
        /// </summary>
        /// <returns>Object refactor list</returns>
        internal override RefactorEntryList GetRefactorList()
        {
            // Adds select-statement handling and an extended property refactor whose callback is
            // ExPropertyFound to the base list.
            RefactorEntryList list = base.GetRefactorList();

            SelectObjectRefactor selectRefactor = new RenameSelectObjectRefactor(Logger);

            list.Add(new RefactorEntry((int)NonTerminals.sourceCodeForSelect, selectRefactor));
            list.Add(new RefactorEntry((int)NonTerminals.selectStatement, selectRefactor));
            list.Add(new RefactorEntry((int)NonTerminals.enlistedStatement, selectRefactor));
            list.Add(new RefactorEntry((int)NonTerminals.selectStatementNotImplicitlyEnlisted, selectRefactor));
            list.Add(new RefactorEntry((int)NonTerminals.enlistedSingleSelect, selectRefactor));
            list.Add(new RefactorEntry((int)NonTerminals.selectStatementSingleRowNotImplicitlyEnlisted, selectRefactor));
            list.Add(new RefactorEntry((int)NonTerminals.extendedPropertyName, new RenameExPropertyRefactor(Logger, ExPropertyFound)));

            return list;
        }

        /// <summary>
        /// Rename object in SqlQueue if need
        /// </summary>
        /// <param name="inObj">Object for processing</param>
        internal void RenameProcedureInQueue(Sql2005Queue inObj)
        {
            // Each check below returns from the whole method, so later entries of m_objects are
            // compared only while the earlier ones matched and were rewritten.
            foreach (SqlObject sqlObject in m_objects)
            {
                ObjectName oldName;
                m_oldObjectNames.TryGetValue(sqlObject, out oldName);

                ObjectName newName;
                m_newObjectNames.TryGetValue(sqlObject, out newName);

                if (string.IsNullOrEmpty(inObj.ActivationProcedure))
                {
                    return;
                }

                // The parsed name keeps the form written in the queue, while a clone is
                // initialized with the Procedure type and the queue's schema as default; so an
                // unqualified ProcessOrders on a queue in schema sales resolves to
                // sales.ProcessOrders for comparison.
                var activationProcedureObjectName = new ObjectName(inObj.ActivationProcedure);
                if (!RefactorHelper.IsValidProcessObject(activationProcedureObjectName, MetadataHelper))
                {
                    return;
                }

                var activationProcedureName = activationProcedureObjectName.Clone();
                RefactorHelper.InitializeObjectName(activationProcedureName, MetadataHelper, SqlTypes.Procedure, ObjectName.GetObjectName(inObj).SchemaName);

                if (!MetadataHelper.Equals(oldName, activationProcedureName))
                {
                    return;
                }

                // The written form receives both the new schema and the new name, so an
                // unqualified activation procedure becomes schema-qualified.
                activationProcedureObjectName.SchemaName = newName.SchemaName;
                activationProcedureObjectName.Name = newName.Name;

                inObj.ActivationProcedure = activationProcedureObjectName.ToString();

                // The queue is recorded as depending on the old name of the object it now points
                // to.
                var inObjectName = ObjectName.GetObjectName(inObj);
                OrderHelper.AddParent(inObjectName, inObj);
                OrderHelper.AddDependency(oldName, inObjectName);
            }
        }

        /// <summary>
        /// Process synonyms and change object name in them
        /// </summary>
        internal void ProcessSynonyms()
        {
            // Runs ProcessSynonym on every synonym in the scripting metadata.
            foreach (Sql2005Synonym synonym in MetadataHelper.Scripting.Synonyms)
            {
                ProcessSynonym(synonym);
            }
        }

        /// <summary>
        /// Process synonym and change object name in them
        /// </summary>
        /// <param name="synonym">The synonym.</param>
        internal void ProcessSynonym(Sql2005Synonym synonym)
        {
            // Unlike RenameProcedureInQueue, a mismatch moves on to the next object, so every
            // tracked object is checked against each synonym.
            foreach (SqlObject sqlObject in m_objects)
            {
                ObjectName oldName;
                m_oldObjectNames.TryGetValue(sqlObject, out oldName);

                ObjectName newName;
                m_newObjectNames.TryGetValue(sqlObject, out newName);

                var baseObject = new ObjectName(synonym.BaseObjectName);
                // The base object is resolved with the synonym's schema as default before
                // comparing, so an unqualified base object name can still match the old name.
                RefactorHelper.InitializeObjectName(baseObject, MetadataHelper, SqlTypes.SynonymObjects, ObjectName.GetObjectName(synonym).SchemaName);
                if (!oldName.Equals(baseObject, MetadataHelper))
                {
                    continue;
                }

                // The base object name is replaced by the full new name, not just the changed
                // parts.
                synonym.BaseObjectName = newName.ToString();

                var syn = ObjectName.GetObjectName(synonym);
                OrderHelper.AddParent(syn, synonym);
                OrderHelper.AddDependency(oldName, syn);
            }
        }

        /// <summary>
        /// Process subobject expressions (check constraints and default values)
        /// </summary>
        /// <param name="parentObject">Parent object</param>
        internal void ProcessSubObjExpressions(SqlObject parentObject)
        {
            // Table columns are handled together: the whole table body script is processed once
            // and its result reused for every column; other subobjects are processed one at a
            // time.
            List<KeyValuePair<Token, Token>> modifiedColumns = null;
            bool columnsProcessed = false;

            List<ISqlSubObject> subObjects = GetSubObjectsWithExpression(parentObject);
            if (subObjects.Count > 0)
            {
                // The parent is registered only when it has at least one subobject with an
                // expression.
                OrderHelper.AddParent(ObjectName.GetObjectName(parentObject), parentObject);
            }

            foreach (var subObject in subObjects)
            {
                SqlColumn col = subObject as SqlColumn;
                if (col != null)
                {
                    if (!columnsProcessed)
                    {
                        // A column's parent is cast to SqlTable; the columnsProcessed flag keeps
                        // this parse to the first column even when it returns null.
                        modifiedColumns = ProcessObjectsInExpression((((SqlTable)parentObject).ScriptTableBody()), parentObject);
                        columnsProcessed = true;
                    }

                    // A null result leaves every computed column unchanged.
                    if (modifiedColumns != null)
                    {
                        ProcessComputedColumnsExpressions(col, modifiedColumns);
                    }
                }
                else
                {
                    ProcessSubObjExpression(subObject, parentObject);
                }
            }
        }

        /// <summary>
        /// Rename object in extended properties
        /// </summary>
        internal void RenameObjectInExtendedProperties()
        {
            // For a table or view, the extended properties of its subobjects and of its triggers
            // are gathered; any other object contributes only its own properties.
            foreach (SqlObject obj in m_objects)
            {
                ObjectName oldName;
                m_oldObjectNames.TryGetValue(obj, out oldName);

                ObjectName newName;
                m_newObjectNames.TryGetValue(obj, out newName);

                List<object> list;
                SqlTable st = obj as SqlTable;
                SqlView sv = obj as SqlView;

                if (st != null)
                {
                    list = SmartRenameColumnHelper.GetTableSubObjects(st);

                    foreach (SqlTrigger trigger in st.Triggers)
                    {
                        foreach (SqlExProperty exProperty in trigger.ExProperties)
                        {
                            list.Add(exProperty);
                        }
                    }
                }
                else if (sv != null)
                {
                    list = SmartRenameColumnHelper.GetViewSubObjects(sv);

                    foreach (SqlTrigger trigger in sv.Triggers)
                    {
                        foreach (SqlExProperty exProperty in trigger.ExProperties)
                        {
                            list.Add(exProperty);
                        }
                    }
                }
                else
                {
                    list = new List<object>();
                    list.Add(obj);
                }

                List<SqlExProperty> exPropertiesList = new List<SqlExProperty>();
                // The gathered list holds mixed types: extended properties are taken directly,
                // SqlObject and SqlSubObject items contribute their ExProperties, and anything
                // else is ignored.
                foreach (object o in list)
                {
                    SqlExProperty exProperty = o as SqlExProperty;
                    if (exProperty != null)
                    {
                        exPropertiesList.Add(exProperty);
                        continue;
                    }
                
                    SqlObject sqlObject = o as SqlObject;
                    if (sqlObject != null) 
                    {
                        foreach (SqlExProperty item in sqlObject.ExProperties)
                        {
                            exPropertiesList.Add(item);
                        }
                        continue;
                    }
                    
                    SqlSubObject subObject = o as SqlSubObject;
                    if (subObject != null)
                    {
                        foreach (SqlExProperty item in subObject.ExProperties)
                        {
                            exPropertiesList.Add(item);
                        }
                    }
                }

                // Only properties whose level 0 and level 1 names equal the old schema and name
                // are changed.
                RenameObjectInExtendedProperties(exPropertiesList, oldName, newName);
            }
        }

        /// <summary>
        /// Renames each tracked object in the scripting metadata, moving it to another schema when
        /// the new schema differs. A missing target schema or user is reported through processError
        /// rather than thrown.
        /// </summary>
        internal void RenameObject(ProcessRefactoringError processError)
        {
            foreach (SqlObject obj in m_objects)
            {
                ObjectName oldName;
                m_oldObjectNames.TryGetValue(obj, out oldName);

                ObjectName newName;
                m_newObjectNames.TryGetValue(obj, out newName);

                // Checked before any object is renamed, so a null Scripting leaves every object
                // untouched.
                if (MetadataHelper.Scripting == null)
                {
                    return;
                }

                // An empty new schema means no move. Example: dbo.Orders to sales.Orders sets
                // needChangeSchemaName true and needChangeName false.
                bool needChangeSchemaName = !string.IsNullOrEmpty(newName.SchemaName) &&
                    !MetadataHelper.EqualsString(oldName.SchemaName, newName.SchemaName);

                // Names use ordinal != here, unlike the schema test, so a change of letter case
                // alone counts as a rename.
                bool needChangeName = !string.IsNullOrEmpty(newName.Name) && oldName.Name != newName.Name;

                SqlObject scriptingObj = null;
                if (needChangeSchemaName)
                {
                    // On a SQL Server 2000 target, unless AlwaysCreate2005Objects is set, the
                    // owner is a user of that name; otherwise a Sql2005Schema is searched.
                    if (MetadataHelper.ServerVersion == SelsaRen.Common.Formatting.Refactoring.Enums.ServerVersion.Sql2000 && !MetadataHelper.Scripting.FormatProvider.Options.AlwaysCreate2005Objects)
                    {
                        foreach (SqlUser user in MetadataHelper.Scripting.Users)
                        {
                            if (MetadataHelper.EqualsString(user.Name, newName.SchemaName))
                            {
                                scriptingObj = user;
                                break;
                            }
                        }

                        if (scriptingObj == null)
                        {
                            InternalProcessError(processError, Resource.RENAMEOBJECTUSERNOTEXIST, newName.Name, newName.SchemaName);
                        }
                    }
                    else
                    {
                        foreach (Sql2005Schema item in MetadataHelper.Scripting.Schemas)
                        {
                            if (MetadataHelper.EqualsString(item.Name, newName.SchemaName))
                            {
                                scriptingObj = item;
                                break;
                            }
                        }

                        if (scriptingObj == null)
                        {
                            InternalProcessError(processError, Resource.RENAMEOBJECTSCHEMANOTEXIST, newName.Name, newName.SchemaName);
                        }
                    }
                }

                // When the target is missing but the name changed, RenameObject is still called,
                // with null as its third argument.
                if (scriptingObj != null || needChangeName)
                {
                    MetadataHelper.Scripting.RenameObject(obj, newName.Name, scriptingObj);
                }
            }
        }

        /// <summary>
        /// Formats with the invariant culture and does nothing when no callback is given.
        /// </summary>
        private static void InternalProcessError(ProcessRefactoringError processError, string format, params object[] args)
        {
            if (processError != null)
            {
                processError(string.Format(CultureInfo.InvariantCulture, format, args));
            }
        }

        /// <summary>
        /// Scripts the subobject, runs ProcessObjectsInExpression on that text, and writes the
        /// rewritten expression back into the field matching the subobject's type.
        /// </summary>
        private void ProcessSubObjExpression(ISqlSubObject subObject, SqlObject parentObject)
        {
            string expr;
            subObject.ScriptCreate(out expr);
            List<KeyValuePair<Token, Token>> modifiedExpression = ProcessObjectsInExpression(expr, parentObject);

            // Zero results, or more than one, leave the subobject untouched.
            if (modifiedExpression == null || modifiedExpression.Count != 1)
            {
                return;
            }

            // The rewritten text comes from the Value token of the single pair, with leading
            // whitespace removed.
            string expression = modifiedExpression[0].Value.TextWithGarbage.TrimStart();

            SqlColumnConstraint sqlColumnConstraint = subObject as SqlColumnConstraint;
            if (sqlColumnConstraint != null)
            {
                if (sqlColumnConstraint is SqlCheckConstraint)
                {
                    // Check bodies are wrapped in parentheses; default bodies, index filters and
                    // statistics filters are stored without them.
                    sqlColumnConstraint.Body = string.Format(CultureInfo.InvariantCulture, "({0})", expression);
                }
                else if (sqlColumnConstraint is SqlDefaultConstraint)
                {
                    sqlColumnConstraint.Body = expression;
                }
            }

            Sql2008Index sqlIndex = subObject as Sql2008Index;
            if (sqlIndex != null)
            {
                sqlIndex.FilterDefinition = expression;
            }

            Sql2008Statistics statistic = subObject as Sql2008Statistics;
            if (statistic != null)
            {
                statistic.FilterDefinition = expression;
            }
        }

        /// <summary>
        /// Gives the column the rewritten text of the first pair whose Key token names it; columns
        /// with no pair keep their text.
        /// </summary>
        private void ProcessComputedColumnsExpressions(SqlColumn column, IEnumerable<KeyValuePair<Token, Token>> modifiedColumns)
        {
            foreach (KeyValuePair<Token, Token> modifiedColumnPair in modifiedColumns)
            {
                string colName = ObjectName.GetObjectName(modifiedColumnPair.Key).Name;
                if (MetadataHelper.EqualsString(column.Name, colName))
                {
                    column.ComputedText = modifiedColumnPair.Value.TextWithGarbage.TrimStart();
                    break;
                }
            }
        }

        /// <summary>
        /// Schema and name move together, so a property whose schema matches but whose name differs
        /// is not touched.
        /// </summary>
        private void RenameObjectInExtendedProperties(IEnumerable<SqlExProperty> exProperties, ObjectName oldObjName, ObjectName newObjName)
        {
            foreach (SqlExProperty exProperty in exProperties)
            {
                if (MetadataHelper.EqualsString((string)exProperty.Level0Name, oldObjName.SchemaName) &&
                    MetadataHelper.EqualsString((string)exProperty.Level1Name, oldObjName.Name))
                {
                    exProperty.Level0Name = newObjName.SchemaName;
                    exProperty.Level1Name = newObjName.Name;
                }
            }
        }

        /// <summary>
        /// Called for each object name token. For each tracked object, the found name is resolved
        /// with objectType and the processed object's schema as default, and on a match the written
        /// name gets the new schema and name. Returns true on the first match.
        /// </summary>
        private bool ObjectFound(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType)
        {
            foreach (SqlObject obj in m_objects)
            {
                ObjectName oldName;
                m_oldObjectNames.TryGetValue(obj, out oldName);

                ObjectName newName;
                m_newObjectNames.TryGetValue(obj, out newName);

                SmartRenameContext smartContext = context as SmartRenameContext;
                // This test does not depend on the current object, so a context that needs no name
                // change skips all of them.
                if (smartContext != null && !smartContext.NeedChangeObjectName)
                {
                    continue;
                }

                ObjectName foundName = ObjectName.GetObjectName(nameToken);
                if (!RefactorHelper.IsValidProcessObject(foundName, MetadataHelper))
                {
                    continue;
                }

                ObjectName foundObjectName = foundName.Clone();
                RefactorHelper.InitializeObjectName(foundObjectName, MetadataHelper, objectType, context.ProcessedObjectName.SchemaName);

                if (!MetadataHelper.Equals(oldName, foundObjectName))
                {
                    continue;
                }

                // The written name is changed, not the resolved clone, so the token gets the new
                // schema even where the text had none.
                foundName.SchemaName = newName.SchemaName;
                foundName.Name = newName.Name;
                RefactorTextObjectHelper.RenameToken(nameToken, foundName);

                // When the context asks for it and the token sits directly in a FROM clause with
                // no alias, the old name is added as an alias. Example: FROM dbo.Orders renamed to
                // sales.Invoices gains the alias Orders, so references qualified by Orders keep
                // working.
                if (smartContext == null || !smartContext.NeedGenerateAliasOldName)
                {
                    return true;
                }

                List<int> tryParent = new List<int>();
                tryParent.Add((int)NonTerminals.joinedTable);
                tryParent.Add((int)NonTerminals.updateTableReference);
                tryParent.Add((int)NonTerminals.mergeTableReference);
                tryParent.Add((int)NonTerminals.tablesOrDerivedTables);
                tryParent.Add((int)NonTerminals.deleteTableDependent);
                tryParent.Add((int)NonTerminals.tableOnlyTableSource);
                tryParent.Add((int)NonTerminals.bulkTable);
                tryParent.Add((int)NonTerminals.bulkFormatFileTable);
                tryParent.Add((int)NonTerminals.bulkColumnsTable);
                tryParent.Add((int)NonTerminals.extTableOpenRowset);
                tryParent.Add((int)NonTerminals.extTableOpenDatasource);
                tryParent.Add((int)NonTerminals.derivedTable);
                tryParent.Add((int)NonTerminals.tableDerivedTable);
                tryParent.Add((int)NonTerminals.sourceCodeForSelect);
                tryParent.Add((int)NonTerminals.enlistedSingleSelect);
                tryParent.Add((int)NonTerminals.selectStatementNotImplicitlyEnlisted);
                tryParent.Add((int)NonTerminals.fromClause);
                Token parent = ParsedTreeHelper.FindParent(nameToken, tryParent.ToArray());
                if (parent == null)
                {
                    return true;
                }

                // If the parent found is another listed construct, such as a joined or derived
                // table, no alias is added.
                if (parent.Symbol.Index != (int)NonTerminals.fromClause)
                {
                    return true;
                }

                if (parent.AsNonterminal.FindTokenNonRecursive((int)NonTerminals.correlationName) != null)
                {
                    return true;
                }

                ParsedTreeHelper.AddAliasIntoTableSource(parent.AsNonterminal, oldName.Name);

                return true;
            }

            // No tracked object matched the token.
            return false;
        }

        /// <summary>
        /// Rewrites a column reference's qualifier only inside a SmartRenameContext. A quoted
        /// asterisk sets isAll for RenameToken, and an empty defaultSchema falls back to the
        /// processed object's schema.
        /// </summary>
        private bool ColumnFound(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType, string defaultSchema)
        {
            ObjectName foundName = ObjectName.GetObjectName(nameToken);
            bool isAll = foundName.Name == "*" && foundName.QuoteName != StringHelper.QuoteType.None;
            string defSchema = string.IsNullOrEmpty(defaultSchema) ? context.ProcessedObjectName.SchemaName : defaultSchema;

            SmartRenameContext smartContext = context as SmartRenameContext;
            if (smartContext == null)
            {
                return false;
            }

            if (smartContext.NeedSchemaForColumn)
            {
                if (!ProcessColumnName(foundName, objectType, defSchema))
                {
                    return false;
                }
            }
            else
            {
                // In a column reference the qualifiers sit one slot to the left, so DatabaseName
                // holds the schema part; clearing it drops the schema qualifier.
                foundName.DatabaseName = string.Empty;
            }

            RefactorTextObjectHelper.RenameToken(nameToken, foundName, isAll);

            return true;
        }

        /// <summary>
        /// Matches an extended property call on the tracked objects: level 0 must be a valid schema
        /// for the object, level 1 type must equal its ObjectClassName and level 1 name its old
        /// name; then both names are rewritten and true returned.
        /// </summary>
        private bool ExPropertyFound(Token level0Type, Token level0Name, Token level1Type, Token level1Name, Token level2Type, Token level2Name)
        {
            foreach (SqlObject obj in m_objects)
            {
                ObjectName oldName;
                m_oldObjectNames.TryGetValue(obj, out oldName);

                ObjectName newName;
                m_newObjectNames.TryGetValue(obj, out newName);

                if (!RefactorTextObjectHelper.IsValidExPropertySchema(level0Type, level0Name, obj))
                {
                    continue;
                }

                if (!RefactorTextObjectHelper.CheckExPropertyLevelValue(level1Type, new[] { obj.ObjectClassName }))
                {
                    continue;
                }

                if (!RefactorTextObjectHelper.CheckExPropertyLevelValue(level1Name, new[] { oldName.Name }))
                {
                    continue;
                }

                RefactorTextObjectHelper.RenameToken(level0Name, newName.SchemaName);
                RefactorTextObjectHelper.RenameToken(level1Name, newName.Name);

                return true;
            }

            return false;
        }

        /// <summary>
        /// After MoveRight the clone is checked as an object name against ObjName, so the column's
        /// table qualifier is what gets matched. Example: dbo.Orders.Id with dbo.Orders renamed to
        /// sales.Invoices matches, the schema slot becomes sales and the table slot Invoices,
        /// giving sales.Invoices.Id.
        /// </summary>
        private bool ProcessColumnName(ObjectName name, SqlTypes objectType, string defaultSchemaName)
        {
            ObjectName foundName = name.Clone();
            foundName.MoveRight();
            if (!RefactorHelper.IsValidProcessObject(foundName, MetadataHelper))
            {
                return false;
            }

            RefactorHelper.InitializeObjectName(foundName, MetadataHelper, objectType, defaultSchemaName);

            if (!MetadataHelper.Equals(ObjName, foundName))
            {
                return false;
            }

            // When the schema is unchanged, the schema slot keeps what was written, so Orders.Id
            // renamed to dbo.Invoices becomes Invoices.Id.
            if (!MetadataHelper.EqualsString(foundName.SchemaName, NewObjectName.SchemaName))
            {
                name.DatabaseName = NewObjectName.SchemaName;
            }

            name.SchemaName = NewObjectName.Name;

            return true;
        }
    }
}
