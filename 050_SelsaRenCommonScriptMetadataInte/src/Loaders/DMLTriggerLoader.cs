/*
 * Turns a parsed CREATE or ALTER statement for a DML trigger into a Trigger or ClrTrigger, plus
 * one TriggerEvent per INSERT, UPDATE or DELETE keyword, all held in Source.DataObjectsStore.
 * LoadObject calls CheckAllowCreate, which silently drops disabled statements and statements
 * without exactly two object names. It logs duplicate creates and alters of unknown triggers, and
 * for an alter it removes the old trigger and its events. CreateTriger then walks the root's
 * direct children, taking the first object name as the trigger and the second as its parent. It
 * fills flags, EXECUTE AS and the body through the ITrigger view of the same object.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Loaders;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class DMLTriggerLoader : ObjectLoader
    {
        public DMLTriggerLoader(MetadataSource source) : base(source)
        {
        }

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
            if (ParsedTreeHelper.FindToken(root, TSqlConstants.INDEXCONSTANT_DISABLE) != null)
            {
                return false;
            }

            var mNames = ParsedTreeHelper.FindTokens(root, TSqlConstants.INDEXCONSTANT_OBJECT_NAME);
            // Exactly two object names are required: the trigger's own name and the object it is
            // defined on. Any other count skips the statement without an error.
            if (mNames.Count != 2)
            {
                return false;
            }
            var mName = ObjectName.GetObjectName(mNames[0]);

            // Create is recognised by the create_dmltrigger rule; any other root reaching this
            // method is treated as an alter.
            if (root.Symbol.Index == TSqlConstants.INDEXCONSTANT_NONTERMINAL_create_dmltrigger)
            {
                ProcessTechnicalComment(root, ref mName);
                var obj = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Trigger, mName.SchemaName, mName.Name);
                if (obj != null)
                {
                    Source.DataObjectsStore.SaveError(string.Format("Create operation ignored for {0} ‘{1}’. Object already exists.", SqlTypes.Trigger, mName));
                    return false;
                }
            }
            else
            {
                // Alter replaces the object: the stored trigger and its TriggerEvent sub-objects
                // are deleted so CreateTriger can rebuild them from this statement.
                var obj = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Trigger, mName.SchemaName, mName.Name);
                if (obj == null)
                {
                    Source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Trigger, mName.SchemaName, mName.Name));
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
            // Records whether the trigger name carried an explicit schema, which decides below
            // whether the parent's schema may overwrite the trigger's.
            bool isTriggerForSchema = false;
            SqlObject triger;
            if (IsClrTrigger(root))
            {
                triger = new ClrTrigger(Source.DataObjectsStore);
            }
            else
            {
                triger = new Trigger(Source.DataObjectsStore);
            }

            // objTrigger is the same instance as triger, seen through ITrigger, and is used for
            // the parent name and the event flags.
            ITrigger objTrigger = (ITrigger)triger;

            // The Id comes from GeneratingHelper keyed by SqlTypes.Trigger rather than the base
            // GetNextId. It is set before the loop because each TriggerEvent copies it into
            // ParentId.
            triger.Id = GeneratingHelper.GetNextId(SqlTypes.Trigger);
            // Counts object names seen so far: position 0 is the trigger, position 1 is its
            // parent, and later names are ignored.
            int mNameCount = 0;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                switch (token.Symbol.Index)
                {
                    case TSqlConstants.INDEXCONSTANT_OBJECT_NAME:
                        var name = ObjectName.GetObjectName(token);
                        switch (mNameCount)
                        {
                            case 0:
                                if (root.Symbol.Index == TSqlConstants.INDEXCONSTANT_NONTERMINAL_create_dmltrigger)
                                    ProcessTechnicalComment(root, ref name);
                                triger.Name = name.Name;
                                triger.SchemaName = name.SchemaName;
                                isTriggerForSchema = !string.IsNullOrEmpty(name.SchemaName);
                                break;
                            // Schema inheritance runs both ways and relies on the trigger name
                            // coming before the parent name among root's children. For trigger trg
                            // on dbo.Orders, the trigger takes dbo from the parent. For s.trg on
                            // Orders, the parent name gets schema s. If neither has a schema, both
                            // stay empty.
                            case 1:
                                if (string.IsNullOrEmpty(name.SchemaName))
                                {
                                    name.SchemaName = triger.SchemaName;
                                }
                                objTrigger.ParentName = name;
                                if (!isTriggerForSchema)
                                {
                                    triger.SchemaName = objTrigger.ParentName.SchemaName;
                                }
                                break;
                            default:
                                break;
                        }

                        mNameCount++;
                        break;
                    case TSqlConstants.INDEXCONSTANT_NONTERMINAL_execute_as_clause:
                        var execAsClause = ParsedTreeHelper.FindToken(token.AsNonterminal, TSqlConstants.INDEXCONSTANT_NONTERMINAL_execute_as_option, true) as NonterminalToken;
                        if (execAsClause != null)
                        {
                            FunctionLoader.ParseExecuteAs(execAsClause, triger);
                        }
                        break;
                    // IsInsteadOfTrigger becomes true only when an INSTEAD token is found inside
                    // this clause; otherwise it is explicitly set to false.
                    case TSqlConstants.INDEXCONSTANT_NONTERMINAL_WITH_APPEND:
                        objTrigger.IsInsteadOfTrigger = ParsedTreeHelper.FindToken(token.AsNonterminal, TSqlConstants.INDEXCONSTANT_INSTEAD) != null;
                        break;
                    // The presence of this clause alone sets IsNotForReplication; its contents are
                    // not inspected.
                    case TSqlConstants.INDEXCONSTANT_NONTERMINAL_WITH_APPEND2:
                        objTrigger.IsNotForReplication = true;
                        break;
                    case TSqlConstants.INDEXCONSTANT_NONTERMINAL_dml_trigger_operation:
                        var eventsToken = new List<int>(3);
                        eventsToken.Add(TSqlConstants.INDEXCONSTANT_INSERT);
                        eventsToken.Add(TSqlConstants.INDEXCONSTANT_UPDATE);
                        eventsToken.Add(TSqlConstants.INDEXCONSTANT_DELETE);
                        // Each INSERT, UPDATE or DELETE token found adds a TriggerEvent named
                        // after the token's symbol and sets the matching flag. For example, FOR
                        // INSERT, DELETE gives two events with IsInsertTrigger and IsDeleteTrigger
                        // true, and IsUpdateTrigger is left unchanged.
                        foreach (var item in ParsedTreeHelper.FindTokens(token.AsNonterminal, eventsToken))
                        {
                            var objTriggerEvent = new TriggerEvent(Source.DataObjectsStore);
                            objTriggerEvent.ParentId = triger.Id;

                            objTriggerEvent.SetEventDescription(item.Symbol.Name);
                            Source.DataObjectsStore.AddDataObject(objTriggerEvent);

                            switch ((item).Symbol.Index)
                            {
                                case TSqlConstants.INDEXCONSTANT_INSERT:
                                    objTrigger.IsInsertTrigger = true;
                                    break;
                                case TSqlConstants.INDEXCONSTANT_UPDATE:
                                    objTrigger.IsUpdateTrigger = true;
                                    break;
                                case TSqlConstants.INDEXCONSTANT_DELETE:
                                    objTrigger.IsDeleteTrigger = true;
                                    break;
                            }
                        }
                        break;
                    case TSqlConstants.INDEXCONSTANT_NONTERMINAL_sql_clauses:
                        // T-SQL triggers store the full statement text taken from root, with
                        // PreviousGo passed along; CLR triggers parse this clause into their
                        // ClrBody.
                        if (triger is BodyObject)
                        {
                            ((BodyObject)triger).Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);
                        }
                        else
                        {
                            FunctionLoader.ParseImlementation(token.AsNonterminal, (ClrBody)triger);
                        }
                        break;
                    default:
                        break;
                }
            }

            // The trigger is stored after its events, which were added to the store during the
            // loop.
            Source.DataObjectsStore.AddDataObject(triger);
        }

        /// <summary>
        /// CLR detection: returns true when the first non-comment child of sql_clauses is the
        /// EXTERNAL keyword.
        /// </summary>
        private bool IsClrTrigger(NonterminalToken root)
        {
            var loadOptionToken = ParsedTreeHelper.FindToken(root, TSqlConstants.INDEXCONSTANT_NONTERMINAL_sql_clauses) as NonterminalToken;
            var firstChildToken = ParsedTreeHelper.GetFirstChildSkipComments(loadOptionToken);
            return firstChildToken.Symbol.Index == TSqlConstants.INDEXCONSTANT_EXTERNAL;
        }
    }
}
