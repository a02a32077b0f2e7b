/*
 * Turns a parsed CREATE or ALTER statement for a DDL trigger into metadata objects in
 * Source.DataObjectsStore. LoadObject first runs CheckAllowCreate. That check rejects disabled
 * statements, statements without a trigger token or a name, duplicate creates and alters of
 * unknown triggers. For an alter it deletes the existing trigger and its TriggerEvent children so
 * the statement can rebuild them. CreateTriger then picks a T-SQL or CLR object through
 * IsClrTrigger, fills its name, EXECUTE AS, events and body from the root's direct children, and
 * stores it. Duplicate creates and unknown alters are logged through SaveError; the other
 * rejections return silently.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class DDLTriggerLoader : ObjectLoader
    {
        /// <summary>
        /// Grammar symbol indexes matched against Symbol.Index; a root whose index is not
        /// CreateDdlTriggerIndex is handled as an alter in CheckAllowCreate, and in CreateTriger it
        /// skips the technical-comment step.
        /// </summary>
        private const int CreateDdlTriggerIndex = 1940;
        private const int DdlTriggerOperationIndex = 2123;
        private const int EventTypeIndex = 2192;
        private const int EventGroupIndex = 2186;

        public DDLTriggerLoader(MetadataSource source) : base(source)
        {
        }

        /// <summary>
        /// CheckAllowCreate must run first: for an alter it removes the old object, so the store
        /// does not hold the old and new versions at the same time.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            if (!CheckAllowCreate(root))
            {
                return;
            }

            CreateTriger(root);
        }

        private bool CheckAllowCreate(NonterminalToken root)
        {
            // A statement in which FindToken locates DISABLE is skipped without logging an error,
            // and nothing is stored.
            if (ParsedTreeHelper.FindToken(root, TSqlConstants.INDEXCONSTANT_DISABLE) != null)
            {
                return false;
            }

            var triggerToken = ParsedTreeHelper.FindToken(root, TSqlConstants.INDEXCONSTANT_TRIGGER);
            if (triggerToken == null)
            {
                return false;
            }

            var objNameToken = ParsedTreeHelper.FindToken(root, TSqlConstants.INDEXCONSTANT_OBJECT_NAME);
            if (objNameToken == null)
            {
                return false;
            }

            var mName = ObjectName.GetObjectName(objNameToken);

            // On create, the technical comment may rewrite the name before the duplicate check, so
            // the lookup uses the same name CreateTriger will store.
            if (root.Symbol.Index == CreateDdlTriggerIndex)
            {
                ProcessTechnicalComment(root, ref mName);
                var obj = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.DdlTrigger, mName.SchemaName, mName.Name);
                if (obj != null)
                {
                    Source.DataObjectsStore.SaveError(string.Format("Create operation ignored for {0} ‘{1}’. Object already exists.", SqlTypes.DdlTrigger, mName));
                    return false;
                }
            }
            else
            {
                // Alter is handled as a replace: the existing trigger and all its TriggerEvent
                // sub-objects are removed here, and CreateTriger builds them again from the new
                // statement.
                var obj = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.DdlTrigger, mName.SchemaName, mName.Name);
                if (obj == null)
                {
                    Source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}’", SqlTypes.DdlTrigger, mName.Name));
                    return false;
                }
                var subObjects = Source.DataObjectsStore.FindAllSubObjects(SqlTypes.TriggerEvent, obj.Id);
                foreach (var item in subObjects)
                {
                    Source.DataObjectsStore.RemoveDataObject(item);
                }
                Source.DataObjectsStore.RemoveDataObject(obj);
            }

            return true;
        }

        private void CreateTriger(NonterminalToken root)
        {
            SqlObject triger;
            if (IsClrTrigger(root))
            {
                triger = new DDLCLRTrigger(Source.DataObjectsStore);
            }
            else
            {
                triger = new DDLTrigger(Source.DataObjectsStore);
            }

            // The Id is assigned before the loop because each TriggerEvent built below copies it
            // into ParentId.
            triger.Id = GetNextId();

            // Only the root's direct children are examined; each is dispatched on its grammar
            // symbol index, and unrecognised children are ignored.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case TSqlConstants.INDEXCONSTANT_OBJECT_NAME:
                        var name = ObjectName.GetObjectName(token);
                        if (root.Symbol.Index == CreateDdlTriggerIndex)
                            ProcessTechnicalComment(root, ref name);
                        triger.Name = name.Name;
                        // The schema from the parsed name is dropped and SchemaName is set to
                        // null, so the stored DDL trigger carries only its Name.
                        triger.SchemaName = null;

                        break;
                    case TSqlConstants.INDEXCONSTANT_NONTERMINAL_execute_as_clause:
                        // Looks inside the EXECUTE AS clause for its option node; when none is
                        // found the trigger's execute-as settings are left untouched.
                        var execAsClause = ParsedTreeHelper.FindToken(token.AsNonterminal, TSqlConstants.INDEXCONSTANT_NONTERMINAL_execute_as_option, true) as NonterminalToken;
                        if (execAsClause != null)
                        {
                            FunctionLoader.ParseExecuteAs(execAsClause, triger);
                        }
                        break;
                    // Each event-type or event-group token under the operation yields TriggerEvent
                    // children, and these are added to the store before the trigger itself.
                    case DdlTriggerOperationIndex:
                        var eventsToken = new List<int>(3);
                        eventsToken.Add(EventTypeIndex);
                        eventsToken.Add(EventGroupIndex);
                        foreach (var item in ParsedTreeHelper.FindTokens(token.AsNonterminal, eventsToken))
                        {
                            // The event name is the first non-comment child; a non-terminal first
                            // child produces no event.
                            var child = ParsedTreeHelper.GetFirstChildSkipComments((NonterminalToken)item) as TerminalToken;
                            if (child != null)
                            {
                                // Group lookup depends on the source's server version. A name that
                                // is not a known group is stored as a single event. A group is
                                // expanded into one TriggerEvent per listed event type, so a group
                                // with three event types adds three children, all pointing at
                                // triger.Id.
                                var triggerEventGroup = TriggerEvent.GetEventGroup(child.Symbol.Name, Source.DataObjectsStore.MetadataSource.Description.Version);
                                if (triggerEventGroup == null)
                                {
                                    var objTriggerEvent = new TriggerEvent(Source.DataObjectsStore);
                                    objTriggerEvent.ParentId = triger.Id;
                                    objTriggerEvent.SetEventDescription(child.Symbol.Name);
                                    Source.DataObjectsStore.AddDataObject(objTriggerEvent);
                                }
                                else
                                { 
                                    foreach (var eventType in triggerEventGroup.EventTypes)
                                    {
                                        var objTriggerEvent = new TriggerEvent(Source.DataObjectsStore);
                                        objTriggerEvent.ParentId = triger.Id;
                                        objTriggerEvent.SetEventDescription(eventType);
                                        Source.DataObjectsStore.AddDataObject(objTriggerEvent);
                                    }
                                }
                            }
                        }
                        break;
                    case TSqlConstants.INDEXCONSTANT_NONTERMINAL_sql_clauses:
                        // T-SQL triggers store the whole statement text taken from root, with
                        // PreviousGo passed along; CLR triggers instead parse this clause into
                        // their ClrBody.
                        if (triger is BodyObject)
                        {
                            ((BodyObject)triger).Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);
                        }
                        else
                        {
                            FunctionLoader.ParseImlementation(token.AsNonterminal, triger as ClrBody);
                        }
                        break;
                    default:
                        break;
                }
            }

            Source.DataObjectsStore.AddDataObject(triger);
        }

        /// <summary>
        /// Decides CLR versus T-SQL by whether the first non-comment child of the sql_clauses node
        /// is the EXTERNAL keyword token.
        /// </summary>
        private bool IsClrTrigger(NonterminalToken root)
        {
            var loadOptionToken = ParsedTreeHelper.FindToken(root, TSqlConstants.INDEXCONSTANT_NONTERMINAL_sql_clauses) as NonterminalToken;
            var firstChildToken = ParsedTreeHelper.GetFirstChildSkipComments(loadOptionToken);
            return firstChildToken.Symbol.Index == TSqlConstants.INDEXCONSTANT_EXTERNAL;
        }
    }
}
