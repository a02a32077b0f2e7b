/*
 * Sets the disabled flag on triggers named in an enable or disable trigger statement. LoadObject
 * reads the statement's top-level tokens twice. The first pass fixes the action, the trigger type
 * and the parent object name. The second pass uses those values to gather the target triggers,
 * either by name or as all triggers of the parent (or the store's DDL triggers when no parent was
 * given). Each gathered object of a known trigger class then gets IsDisabled set to the opposite
 * of the action.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;


namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loads enable disable trigger statements
    /// </summary>
    internal class EnableDisableTriggerLoader : ILoader
    {
        private readonly MetadataSource source;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="source">Metadata source</param>
        public EnableDisableTriggerLoader(MetadataSource source)
        {
            this.source = source;
        }

        /// <summary>
        /// Load statement
        /// </summary>
        /// <param name="root">Statement to load</param>
        public void LoadObject(NonterminalToken root)
        {
            ObjectName parentName = null;
            // Defaults to enable, so a statement with neither 669 nor 577 enables its triggers.
            bool enable = true;
            // Becomes DdlTrigger when a 434 token is seen, and is used for the by-name lookups in
            // the second pass.
            SqlTypes objectType = SqlTypes.Trigger;
            // disable trigger schema.trigger_name [ ,...n ] ON { object_name | DATABASE | ALL SERVER } [ ; ]
            // enable trigger schema.trigger_name [ ,...n ] ON { object_name | DATABASE | ALL SERVER } [ ; ]
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case 669:
                        enable = true;
                        break;
                    case 577:
                        enable = false;
                        break;
                    case 1350:
                        //Server scoped, ignore
                        return;
                    case 434:
                        objectType = SqlTypes.DdlTrigger;
                        break;
                    case 2398:
                        parentName = ObjectName.GetObjectName(root.Tokens[i]);
                        // An empty schema on the parent gets the store's default schema.
                        if (String.IsNullOrEmpty(parentName.SchemaName))
                        {
                            parentName.SchemaName = source.DataObjectsStore.DefaultSchemaName;
                        }
                        break;
                    default:
                        break;
                }
            }
            List<DataObject> dataObjects = new List<DataObject>();

            // A second pass is needed because the 434 and 2398 tokens that shape the lookups may
            // come after the trigger names.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case 67:
                        if (parentName != null)
                        {
                            // This assignment replaces the list, dropping any triggers that
                            // earlier 2402 names had added to it.
                            dataObjects = source.DataObjectsStore.FindAllSubObjects(SqlTypes.Trigger, parentName, true);
                        }
                        else
                        {
                            //database scope
                            dataObjects = source.DataObjectsStore.DdlTriggers;
                        }
                        break;
                    case 2402:
                        foreach (Token token in ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal, 2398, new int[] { 2402 }))
                        {
                            ObjectName name = ObjectName.GetObjectName((NonterminalToken)token);
                            if (String.IsNullOrEmpty(name.SchemaName))
                            {
                                name.SchemaName = source.DataObjectsStore.DefaultSchemaName;
                            }
                            // Each named trigger is looked up with the type from the first pass,
                            // after its schema is filled in with the default schema.
                            DataObject dataObject = source.DataObjectsStore.FindObject(objectType, name.SchemaName, name.Name);
                            if (dataObject != null)
                            {
                                dataObjects.Add(dataObject);
                            }
                            else
                            {
                                // A trigger that is not found is recorded as an error, and the
                                // other names are still processed.
                                source.DataObjectsStore.SaveError(Resources.IgnoreEnableTriggerStatement, name.ToString());
                            }
                        }
                        break;
                }
            }
            // Objects that match none of the three trigger classes are left unchanged.
            foreach (DataObject dataObject in dataObjects)
            {
                if (dataObject is ITrigger)
                {
                    ((ITrigger)dataObject).IsDisabled = !enable;
                }
                else if (dataObject is DDLTrigger)
                {
                    ((DDLTrigger)dataObject).IsDisabled = !enable;
                }
                else if (dataObject is DDLCLRTrigger)
                {
                    ((DDLCLRTrigger)dataObject).IsDisabled = !enable;
                }
            }
        }
    }
}
