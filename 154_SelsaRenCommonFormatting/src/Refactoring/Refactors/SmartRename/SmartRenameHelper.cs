/*
 * Renames one SQL object across the metadata model and the script text that refers to it. When a
 * table or view also changes schema, its triggers are renamed along with it. The constructor fills
 * Objects and two name maps keyed by the same SqlObject, and registers the ObjectFound and
 * ColumnFound callbacks with the base text-object refactor. The other entry points each walk
 * Objects and look up both names to update synonyms, queue activation procedures, extended
 * properties, sub-object expressions and object bodies. Each change is recorded with OrderHelper
 * as a parent plus a dependency on the old name. RenameObject then applies the rename through the
 * scripting layer.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Refactoring.Types;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename
{
    internal class SmartRenameHelper : RefactorTextObjectHelper
    {
        /// <summary>
        /// New names, one entry per element of Objects, stored exactly as supplied for the main
        /// object or built from the new schema for triggers; lookups use TryGetValue, so a missing
        /// key yields a null name.
        /// </summary>
        private readonly Dictionary<SqlObject, ObjectName> m_newObjectNames = new Dictionary<SqlObject, ObjectName>();
        /// <summary>
        /// Old names keyed like m_newObjectNames; the main object's entry is initialized through
        /// RefactorHelper, trigger entries are taken straight from GetObjectName.
        /// </summary>
        private readonly Dictionary<SqlObject, ObjectName> m_oldObjectNames = new Dictionary<SqlObject, ObjectName>();

        /// <summary>
        /// Element 0 is the renamed object itself, which Obj, ObjName and NewObjectName read; any
        /// further entries are triggers, added only when a table or view changes schema.
        /// </summary>
        internal List<SqlObject> Objects { get; } = new List<SqlObject>();

        internal SmartRenameHelper(SqlObject renamedObject, ObjectName newName, MetadataHelper metadataHelper, IProgressInfo progressInfo,
                FormattingLogger logger, RefactorOutputOptions outputOptions)
            : base(metadataHelper, progressInfo, logger, outputOptions)
        {
            // Everything below, including the dictionary keys and Objects[0], uses the object
            // returned by GetSynchronizeSqlObject rather than renamedObject.
            SqlObject obj = GetSynchronizeSqlObject(renamedObject);

            ObjectName oldName = ObjectName.GetObjectName(obj);
            // The old name is initialized with the metadata helper before it is stored, because
            // ObjectFound, ProcessSynonym and ProcessColumnName compare it with names initialized
            // the same way.
            RefactorHelper.InitializeObjectName(oldName, metadataHelper);

            // The new name is not initialized, so an empty schema or name part stays empty;
            // RenameObject reads an empty part as "leave unchanged".
            ObjectName newObjectName = newName;

            Objects.Add(obj);
            m_oldObjectNames.Add(obj, oldName);
            m_newObjectNames.Add(obj, newObjectName);
            // Registers the object under its old name; later AddDependency calls hang every
            // rewritten dependent off this same old name.
            OrderHelper.AddParent(oldName, obj, true);

            // Triggers are carried along only for a schema change: each keeps its own name and
            // takes the new schema. For example, dbo.T with trigger dbo.trg renamed to sales.T2
            // maps the trigger to sales.trg, while a plain dbo.T to dbo.T2 adds no triggers. The
            // cast to ISqlTriggeredObject relies on both SqlView and SqlTable implementing it.
            if (obj is SqlView || obj is SqlTable)
            {
                if (!metadataHelper.EqualsString(oldName.SchemaName, newObjectName.SchemaName))
                {
                    foreach (SqlObject trigger in ((ISqlTriggeredObject) obj).Triggers)
                    {
                        Objects.Add(trigger);

                        ObjectName triggerObj = ObjectName.GetObjectName(trigger);
                        OrderHelper.AddParent(triggerObj, trigger, true);
                        // The trigger is made to depend on the table's old name, in the same way
                        // as synonyms and queues.
                        OrderHelper.AddDependency(oldName, triggerObj);

                        m_oldObjectNames.Add(trigger, triggerObj);

                        var objectName = new ObjectName
                        {
                            Name = triggerObj.Name,
                            SchemaName = newObjectName.SchemaName
                        };
                        // The quoting flag is recomputed because this name is built from parts
                        // rather than parsed.
                        objectName.SetNeedQuote();

                        m_newObjectNames.Add(trigger, objectName);
                    }
                }
            }

            // These callbacks are invoked by the base class while it walks parsed text, once for
            // each object reference and each column reference found.
            AddObjectFoundDelegate(ObjectFound);
            AddColumnFoundDelegate(ColumnFound);
        }

        /// <summary>
        /// New name of the main object only; it is null only if the constructor did not run to the
        /// end, since it always stores Objects[0].
        /// </summary>
        internal ObjectName NewObjectName
        {
            get
            {
                ObjectName name;
                m_newObjectNames.TryGetValue(Objects[0], out name);
                return name;
            }
        }

        internal SqlObject Obj
        {
            get
            {
                return Objects[0];
            }
        }

        /// <summary>
        /// Old, initialized name of the main object; ProcessColumnName compares column qualifiers
        /// against this and never against trigger names.
        /// </summary>
        internal ObjectName ObjName
        {
            get
            {
                ObjectName name;
                m_oldObjectNames.TryGetValue(Objects[0], out name);
                return name;
            }
        }

        /// <summary>
        /// Returns a fresh array, so triggers added for a schema change count as processed objects
        /// too.
        /// </summary>
        internal override ISqlObject[] ProcessedObjects
        {
            get 
            { 
                return Objects.ToArray();
            }
        }

        /// <summary>
        /// Adds to the base list one shared select-object refactor for six table-reference token
        /// kinds, plus an extended-property refactor that calls ExPropertyFound for every
        /// extended-property statement.
        /// </summary>
        internal override RefactorEntryList GetRefactorList()
        {
            RefactorEntryList list = base.GetRefactorList();

            SelectObjectRefactor selectRefactor = new RenameSelectObjectRefactor(Logger);
            list.Add(new RefactorEntry((int)SqlTokens.SELECT_OBJECT1, selectRefactor));
            list.Add(new RefactorEntry((int)SqlTokens.SELECT_OBJECT2, selectRefactor));
            list.Add(new RefactorEntry((int)SqlTokens.SELECT_OBJECT3, selectRefactor));
            list.Add(new RefactorEntry((int)SqlTokens.SELECT_OBJECT4, selectRefactor));
            list.Add(new RefactorEntry((int)SqlTokens.INSERT_OBJECT4, selectRefactor));
            list.Add(new RefactorEntry((int)SqlTokens.UPDATE_OBJECT1, selectRefactor));
            list.Add(new RefactorEntry((int)SqlTokens.EXTENDED_PROPERTY, new RenameExPropertyRefactor(Logger, ExPropertyFound)));

            return list;
        }

        /// <summary>
        /// Rewrites expressions stored on the sub-objects of parentObject. Computed columns are
        /// handled in one pass by scripting the whole table body once, guarded by
        /// computedColumnsWasProcessed, and matching each resulting expression back by column name.
        /// Every other sub-object is scripted and processed on its own. A SqlColumn sub-object
        /// requires parentObject to be a SqlTable, otherwise the cast throws.
        /// </summary>
        internal void ProcessSubObjExpressions(SqlObject parentObject)
        {
            List<KeyValuePair<Token, Token>> modifiedColumns = null;
            bool computedColumnsWasProcessed = false;

            var subObjsWithExp = GetSubObjectsWithExpression(parentObject);
            if (subObjsWithExp.Count > 0)
                OrderHelper.AddParent(ObjectName.GetObjectName(parentObject), parentObject);

            foreach (ISqlSubObject subObject in subObjsWithExp)
            {
                SqlColumn column = subObject as SqlColumn;
                if (column != null)
                {
                    if (!computedColumnsWasProcessed)
                    {
                        modifiedColumns = ProcessObjectsInExpression(((SqlTable)parentObject).ScriptTableBody(), parentObject);
                        computedColumnsWasProcessed = true;
                    }

                    // A null result from ProcessObjectsInExpression leaves every computed column
                    // as it was.
                    if (modifiedColumns != null)
                    {
                        ProcessComputedColumnsExpressions(column, modifiedColumns);
                    }
                }
                else
                {
                    ProcessSubObjExpression(subObject, parentObject);
                }
            }
        }

        /// <summary>
        /// Resolves the synonym's base-object text with the synonym's schema passed as default and
        /// compares it with each old name. On a match it writes the new name's text into
        /// BaseObjectName and records the synonym as depending on the old name. The base name is
        /// re-read on each pass, so after a match later objects are compared against the rewritten
        /// value.
        /// </summary>
        internal void ProcessSynonym(Sql2005Synonym synonym)
        {
            foreach (SqlObject obj in Objects)
            {
                ObjectName oldName;
                m_oldObjectNames.TryGetValue(obj, out oldName);

                ObjectName newObjectName;
                m_newObjectNames.TryGetValue(obj, out newObjectName);

                var baseObjectName = new ObjectName(synonym.BaseObjectName);
                RefactorHelper.InitializeObjectName(baseObjectName, MetadataHelper, SqlTypes.SynonymObjects, ObjectName.GetObjectName(synonym).SchemaName);

                if (oldName.Equals(baseObjectName, MetadataHelper))
                {
                    synonym.BaseObjectName = newObjectName.ToString();

                    var synonymName = ObjectName.GetObjectName(synonym);
                    OrderHelper.AddParent(synonymName, synonym, true);
                    OrderHelper.AddDependency(oldName, synonymName);
                }
            }
        }

        internal void ProcessSynonyms()
        {
            foreach (Sql2005Synonym synonym in MetadataHelper.Scripting.Synonyms)
            {
                ProcessSynonym(synonym);
            }
        }

        /// <summary>
        /// When inObj is itself one of the renamed objects, its own CREATE statement must also be
        /// rewritten. In that case a copy of refactorings gets a RenameCreateObjectRefactor for
        /// five CREATE kinds, and the caller's list is left untouched. For any other object the
        /// caller's list is passed through as is. The break stops at the first match.
        /// </summary>
        internal void ProcessTextObject(SqlCommentedObject inObj, Parser parser, RefactorEntryList refactorings)
        {
            RefactorEntryList refactorList = null;
            foreach (SqlObject obj in Objects)
            {
                if (obj == inObj)
                {
                    refactorList = new RefactorEntryList();
                    refactorList.AddRange(refactorings);
                    RenameCreateObjectRefactor formattingRefactor = new RenameCreateObjectRefactor(Logger);

                    refactorList.Add(new RefactorEntry((int)SqlTokens.CREATE_PROCEDURE, formattingRefactor));
                    refactorList.Add(new RefactorEntry((int)SqlTokens.CREATE_FUNCTION, formattingRefactor));
                    refactorList.Add(new RefactorEntry((int)SqlTokens.CREATE_PARTITION_FUNCTION, formattingRefactor));
                    refactorList.Add(new RefactorEntry((int)SqlTokens.CREATE_TRIGGER, formattingRefactor));
                    refactorList.Add(new RefactorEntry((int)SqlTokens.CREATE_VIEW, formattingRefactor));
                    break;
                }
            }

            if (refactorList == null)
            {
                refactorList = refactorings;
            }

            ProcessTextObject(inObj, refactorList, new SmartRenameContextGenerator(this, inObj), parser);
        }

        /// <summary>
        /// Applies the rename to the scripting model for every entry of Objects. A schema change
        /// resolves the target schema among existing users on SQL2000 without
        /// AlwaysCreate2005Objects, and among schemas otherwise. A missing target is reported
        /// through processError without stopping. Example: dbo.T to dbo.T2 gives needNewSchema
        /// false and needNewName true, so RenameObject(obj, "T2", null) is called.
        /// </summary>
        internal void RenameObject(Refactoring.ProcessRefactoringError processError)
        {
            foreach (SqlObject obj in Objects)
            {
                ObjectName oldName;
                m_oldObjectNames.TryGetValue(obj, out oldName);

                ObjectName newObjectName;
                m_newObjectNames.TryGetValue(obj, out newObjectName);

                // This check sits inside the loop but before any work, so a null Scripting ends
                // the whole method without renaming anything.
                if (MetadataHelper.Scripting == null)
                {
                    return;
                }

                // The schema comparison goes through EqualsString, while the name comparison below
                // uses plain string inequality, which is ordinal and case-sensitive.
                bool needNewSchema = !string.IsNullOrEmpty(newObjectName.SchemaName) &&
                                     !MetadataHelper.EqualsString(oldName.SchemaName, newObjectName.SchemaName);
                bool needNewName = !string.IsNullOrEmpty(newObjectName.Name) && oldName.Name != newObjectName.Name;

                SqlObject newSchema = null;
                if (needNewSchema)
                {
                    if (MetadataHelper.ServerVersion == ServerVersion.SQL2000 && !MetadataHelper.Scripting.FormatProvider.Options.AlwaysCreate2005Objects)
                    {
                        foreach (SqlUser user in MetadataHelper.Scripting.Users)
                        {
                            if (MetadataHelper.EqualsString(user.Name, newObjectName.SchemaName))
                            {
                                newSchema = user;
                                break;
                            }
                        }

                        if (newSchema == null)
                        {
                            // The message is formatted with the new object name and the missing
                            // schema name, in that order.
                            InternalProcessError(processError, Resource.RENAMEOBJECTUSERNOTEXIST, newObjectName.Name, newObjectName.SchemaName);
                        }
                    }
                    else
                    {
                        foreach (Sql2005Schema schema in MetadataHelper.Scripting.Schemas)
                        {
                            if (MetadataHelper.EqualsString(schema.Name, newObjectName.SchemaName))
                            {
                                newSchema = schema;
                                break;
                            }
                        }

                        if (newSchema == null)
                        {
                            InternalProcessError(processError, Resource.RENAMEOBJECTSCHEMANOTEXIST, newObjectName.Name,
                                                 newObjectName.SchemaName);
                        }
                    }
                }

                // If the schema lookup failed and the name is unchanged, nothing is renamed. If
                // the name changed, the rename still runs with a null schema.
                if (newSchema != null || needNewName)
                {
                    MetadataHelper.Scripting.RenameObject(obj, newObjectName.Name, newSchema);
                }
            }
        }

        /// <summary>
        /// Collects every extended property that may name the object and rewrites those whose
        /// level-0 and level-1 names match the old schema and name. For a table or view these are
        /// the properties of its sub-objects from SmartRenameColumnHelper plus those of its
        /// triggers. Any other object, including a trigger entry of Objects, contributes only
        /// itself.
        /// </summary>
        internal void RenameObjectInExtendedProperties()
        {
            foreach (SqlObject obj in Objects)
            {
                ObjectName oldObjName;
                m_oldObjectNames.TryGetValue(obj, out oldObjName);

                ObjectName newObjName;
                m_newObjectNames.TryGetValue(obj, out newObjName);

                List<object> elements;

                SqlTable table = obj as SqlTable;
                SqlView view = obj as SqlView;

                if (table != null)
                {
                    elements = SmartRenameColumnHelper.GetTableSubObjects(table);
                    foreach (SqlTrigger trigger in table.Triggers)
                    {
                        foreach (SqlExProperty exProperty in trigger.ExProperties)
                        {
                            elements.Add(exProperty);
                        }
                    }
                }
                else if (view != null)
                {
                    elements = SmartRenameColumnHelper.GetViewSubObjects(view);
                    foreach (SqlTrigger trigger in view.Triggers)
                    {
                        foreach (SqlExProperty exProperty in trigger.ExProperties)
                        {
                            elements.Add(exProperty);
                        }
                    }
                }
                else
                {
                    elements = new List<object>();
                    elements.Add(obj);
                }

                var els = new List<SqlExProperty>();

                // The list holds mixed kinds: properties are kept directly, objects and
                // sub-objects give up their own ExProperties, and anything else is ignored.
                foreach (var el in elements)
                {
                    var exProperty = el as SqlExProperty;
                    if (exProperty != null)
                    {
                        els.Add(exProperty);
                        continue;
                    }

                    var sqlObj = el as SqlObject;
                    var sqlSubObj = el as SqlSubObject;
                    if (sqlObj != null)
                    {
                        foreach (SqlExProperty property in sqlObj.ExProperties)
                        {
                            els.Add(property);
                        }
                    }
                    else if (sqlSubObj != null)
                    {
                        foreach (SqlExProperty property in sqlSubObj.ExProperties)
                        {
                            els.Add(property);
                        }
                    }
                }

                RenameObjectInExtendedProperties(els, oldObjName, newObjName);
            }
        }

        /// <summary>
        /// Rewrites the queue's activation procedure when it resolves, as a procedure with the
        /// queue's schema as default, to an old name. Each failed check returns rather than
        /// continues, so the method stops at the first entry of Objects that has no procedure, is
        /// not processable or does not match.
        /// </summary>
        internal void RenameProcedureInQueue(Sql2005Queue inObj)
        {
            foreach (SqlObject obj in Objects)
            {
                ObjectName oldObjName;
                m_oldObjectNames.TryGetValue(obj, out oldObjName);

                ObjectName newObjName;
                m_newObjectNames.TryGetValue(obj, out newObjName);

                if (string.IsNullOrEmpty(inObj.ActivationProcedure))
                {
                    return;
                }

                var activationProcedureObj = new ObjectName(inObj.ActivationProcedure);
                if (!activationProcedureObj.IsValidProcessObject(MetadataHelper))
                {
                    return;
                }

                // The clone is resolved so that activationProcedureObj keeps its parsed parts;
                // only its schema and name are replaced below before it is written back.
                ObjectName activationProcedureTempName = activationProcedureObj.Clone();
                RefactorHelper.InitializeObjectName(activationProcedureTempName, MetadataHelper, SqlTypes.Procedure, ObjectName.GetObjectName(inObj).SchemaName);

                if (!MetadataHelper.Equals(oldObjName, activationProcedureTempName))
                {
                    return;
                }

                activationProcedureObj.SchemaName = newObjName.SchemaName;
                activationProcedureObj.Name = newObjName.Name;
                inObj.ActivationProcedure = activationProcedureObj.ToString();

                ObjectName parentName = ObjectName.GetObjectName(inObj);
                OrderHelper.AddParent(parentName, inObj, true);
                OrderHelper.AddDependency(oldObjName, parentName);
            }
        }

        /// <summary>
        /// Callback for column references during text processing. It always rewrites the token and
        /// returns true for a SmartRenameContext, unless schema qualification is required and
        /// ProcessColumnName rejects the qualifier. isStar is true only for a name part of * that
        /// carries quoting. When the caller gives no default schema, the processed object's schema
        /// is used.
        /// </summary>
        private bool ColumnFound(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType,
                                 string defaultSchema)
        {
            ObjectName name = ObjectName.GetObjectName(nameToken);
            bool isStar = (name.Name == "*" && (name.QuoteName != QuoteName.NoQuote));

            string tempDefaultSchema = string.IsNullOrEmpty(defaultSchema)
                                               ? context.ProcessedObjectName.SchemaName
                                               : defaultSchema;

            var smartRenameContext = context as SmartRenameContext;
            if (smartRenameContext == null)
            {
                return false;
            }

            if (smartRenameContext.NeedSchemaForColumn)
            {
                if (!ProcessColumnName(name, objectType, tempDefaultSchema))
                {
                    return false;
                }
            }
            else
            {
                // Without schema qualification the database part is blanked before the token is
                // rewritten.
                name.DatabaseName = string.Empty;
            }

            RenameToken(nameToken, name, isStar);

            return true;
        }

        /// <summary>
        /// Callback for extended-property statements. The first entry of Objects whose schema check
        /// passes and whose level-1 type and name equal its class name and old name gets its
        /// level-0 and level-1 name tokens rewritten; level 2 is not examined.
        /// </summary>
        private bool ExPropertyFound(Token level0Type, Token level0Name, Token level1Type, Token level1Name, Token level2Type, Token level2Name)
        {
            foreach (SqlObject obj in Objects)
            {
                ObjectName oldObjName;
                m_oldObjectNames.TryGetValue(obj, out oldObjName);

                ObjectName newObjName;
                m_newObjectNames.TryGetValue(obj, out newObjName);

                if (IsValidExPropertySchema(level0Type, level0Name, obj) &&
                    CheckExPropertyLevelValue(level1Type, obj.ObjectClassName) &&
                    CheckExPropertyLevelValue(level1Name, oldObjName.Name))
                {
                    RenameToken(level0Name, newObjName.SchemaName);
                    RenameToken(level1Name, newObjName.Name);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// With a null callback the error is dropped silently; the message is formatted with the
        /// invariant culture.
        /// </summary>
        private static void InternalProcessError(Refactoring.ProcessRefactoringError processError, string format, params object[] args)
        {
            if (processError != null)
            {
                processError(string.Format(CultureInfo.InvariantCulture, format, args));
            }
        }

        /// <summary>
        /// Callback for object references. Unless a SmartRenameContext forbids name changes, the
        /// token's name is resolved with the processed object's schema as default and compared with
        /// each old name in turn. The first match has its schema and name parts replaced. A context
        /// that asks for it also gets the old name passed to AddAliasIntoTableSource, so existing
        /// qualifiers in the text still bind. Returns false when nothing matched.
        /// </summary>
        private bool ObjectFound(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken,
                                 SqlTypes objectType)
        {
            foreach (SqlObject obj in Objects)
            {
                ObjectName oldObjName;
                m_oldObjectNames.TryGetValue(obj, out oldObjName);

                ObjectName newObjName;
                m_newObjectNames.TryGetValue(obj, out newObjName);

                var smartRenameContext = context as SmartRenameContext;
                if (smartRenameContext == null || smartRenameContext.NeedChangeObjectName)
                {
                    ObjectName currentName = ObjectName.GetObjectName(nameToken);

                    if (currentName.IsValidProcessObject(MetadataHelper))
                    {
                        ObjectName tempName = currentName.Clone();
                        RefactorHelper.InitializeObjectName(tempName, MetadataHelper, objectType, context.ProcessedObjectName.SchemaName);

                        if (MetadataHelper.Equals(oldObjName, tempName))
                        {
                            currentName.SchemaName = newObjName.SchemaName;
                            currentName.Name = newObjName.Name;
                            RenameToken(nameToken, currentName);
                            
                            if (smartRenameContext == null ||
                                !smartRenameContext.NeedGenerateAliasOldName)
                            {
                                return true;
                            }

                            // These kinds are the ancestors searched for; an alias is added only
                            // when the one FindParent returns is TABLE_SOURCE_ITEM, so INSERT
                            // targets, MERGE parts, OPENROWSET and the like get none.
                            List<int> tokensForFindParentsList = new List<int>();

                            tokensForFindParentsList.Add((int)SqlTokens.DERIVED_TABLE);
                            tokensForFindParentsList.Add((int)SqlTokens.MERGE_INUPDATE);
                            tokensForFindParentsList.Add((int)SqlTokens.MERGE_USING);
                            tokensForFindParentsList.Add((int)SqlTokens.MERGE_WHEN_INSERT);
                            tokensForFindParentsList.Add((int)SqlTokens.INSERT_STATEMENT);
                            tokensForFindParentsList.Add((int)SqlTokens.INSERT_INTO);
                            tokensForFindParentsList.Add((int)SqlTokens.INSERT_INTO_VAR);
                            tokensForFindParentsList.Add((int)SqlTokens.BULK);
                            tokensForFindParentsList.Add((int)SqlTokens.DBCC_CLAUSE);
                            tokensForFindParentsList.Add((int)SqlTokens.OPENROWSET);
                            tokensForFindParentsList.Add((int)SqlTokens.OPENQUERY);
                            tokensForFindParentsList.Add((int)SqlTokens.TABLE_REFERENCE_ESCAPE);
                            tokensForFindParentsList.Add((int)SqlTokens.UPDATE_OBJECT2);
                            tokensForFindParentsList.Add((int)SqlTokens.SELECT_OBJECT1);
                            tokensForFindParentsList.Add((int)SqlTokens.INSERT_OBJECT4);
                            tokensForFindParentsList.Add((int)SqlTokens.SELECT_OBJECT4);
                            tokensForFindParentsList.Add((int)SqlTokens.TABLE_SOURCE_ITEM);

                            var parenNonterminal = ParsedTreeHelper.FindParent(nameToken, tokensForFindParentsList.ToArray());

                            if (parenNonterminal == null || parenNonterminal.Symbol.Index != (int)SqlTokens.TABLE_SOURCE_ITEM)
                            {
                                return true;
                            }

                            // A table source that already has an alias keeps it, and no second
                            // alias is added.
                            if (parenNonterminal.AsNonterminal.FindTokenNonRecursive(new int[] { (int)SqlTokens.TABLE_SOURCE_ITEM_ALIAS }) != null)
                            {
                                return true;
                            }

                            ParsedTreeHelper.AddAliasIntoTableSource(parenNonterminal.AsNonterminal, oldObjName.Name);

                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks a column reference's qualifier against the main object only, then writes the new
        /// names into the reference. In a column name the SchemaName slot carries the table part
        /// and DatabaseName the schema part, as the assignments below show. Example: T.Col with
        /// dbo.T renamed to dbo.T2 becomes T2.Col. With sales.T2 instead, the schema slot also
        /// receives "sales".
        /// </summary>
        private bool ProcessColumnName(ObjectName name, SqlTypes objectType, string defaultSchemaName)
        {
            ObjectName tableName = name.Clone();
            tableName.MoveRight();

            if (!tableName.IsValidProcessObject(MetadataHelper))
            {
                return false;
            }

            RefactorHelper.InitializeObjectName(tableName, MetadataHelper, objectType, defaultSchemaName);
            if (!MetadataHelper.Equals(ObjName, tableName))
            {
                return false;
            }

            // The schema part is written only when the schema actually changes, so an unqualified
            // reference stays unqualified for a plain rename.
            if (!MetadataHelper.EqualsString(tableName.SchemaName, NewObjectName.SchemaName))
            {
                name.DatabaseName = NewObjectName.SchemaName;
            }

            name.SchemaName = NewObjectName.Name;

            return true;
        }

        /// <summary>
        /// Each pair's key gives the column name and its value the rewritten expression. The first
        /// pair whose name equals the column sets ComputedText without leading whitespace; a column
        /// with no pair is left unchanged.
        /// </summary>
        private void ProcessComputedColumnsExpressions(SqlColumn column,
                IEnumerable<KeyValuePair<Token, Token>> modifiedColumns)
        {
            foreach (KeyValuePair<Token, Token> token in modifiedColumns)
            {
                string tokenId = ObjectName.GetObjectName(token.Key).Name;
                if (MetadataHelper.EqualsString(column.Name, tokenId))
                {
                    column.ComputedText = token.Value.TextWithGarbage.TrimStart();
                    return;
                }
            }
        }

        /// <summary>
        /// Scripts the sub-object's CREATE text and reprocesses it, applying the result only when
        /// exactly one expression comes back. A check constraint body is wrapped in parentheses, so
        /// x &gt; 0 becomes (x &gt; 0). A default constraint body, an index filter and a statistics
        /// filter take the text as is.
        /// </summary>
        private void ProcessSubObjExpression(ISqlSubObject subObject, SqlObject parentObject)
        {
            string script;
            subObject.ScriptCreate(out script);
            List<KeyValuePair<Token, Token>> tokens = ProcessObjectsInExpression(script, parentObject);

            if (tokens == null || tokens.Count != 1)
            {
                return;
            }

            string newExpression = tokens[0].Value.TextWithGarbage.TrimStart();

            var columnconstraint = subObject as SqlColumnConstraint;
            if (columnconstraint != null)
            {
                if (columnconstraint is SqlCheckConstraint)
                {
                    columnconstraint.Body = string.Format(CultureInfo.InvariantCulture, "({0})", newExpression);
                }
                else if (columnconstraint is SqlDefaultConstraint)
                {
                    columnconstraint.Body = newExpression;
                }
            }

            Sql2008Index index = subObject as Sql2008Index;

            if (index != null)
            {
                index.FilterDefinition = newExpression;
            }

            Sql2008Statistics statistics = subObject as Sql2008Statistics;
            if (statistics != null)
            {
                statistics.FilterDefinition = newExpression;
            }
        }

        /// <summary>
        /// Both level names must match: level 0 against the old schema and level 1 against the old
        /// name. A property that matches only one of them is left unchanged.
        /// </summary>
        private void RenameObjectInExtendedProperties(IEnumerable<SqlExProperty> exProperties, ObjectName oldObjName, ObjectName newObjName)
        {
            foreach (SqlExProperty exProperty in exProperties)
            {
                if (MetadataHelper.EqualsString((string)exProperty.Level0Name, oldObjName.SchemaName) && MetadataHelper.EqualsString((string)exProperty.Level1Name, oldObjName.Name))
                {
                    exProperty.Level0Name = newObjName.SchemaName;
                    exProperty.Level1Name = newObjName.Name;
                }
            }
        }
    }
}
