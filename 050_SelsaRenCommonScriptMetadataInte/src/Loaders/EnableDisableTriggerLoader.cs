/*
 * Sets the disabled flag on triggers named by an ENABLE or DISABLE TRIGGER statement. A first pass
 * over the children reads the mode, the database scope and the ON target, and returns at once on a
 * server scope. A second pass builds the list of triggers, either every trigger in scope or each
 * named one. A last loop writes IsDisabled on each collected object according to its runtime type.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class EnableDisableTriggerLoader : ILoader
    {
        private readonly MetadataSource m_source;

        public EnableDisableTriggerLoader(MetadataSource source)
        {
            m_source = source;
        }

        public void LoadObject(NonterminalToken root)
        {
            // The ON target, with its schema defaulted; it stays null when the statement names no
            // object, as with database scope.
            ObjectName owner = null;
            bool enable = true;
            SqlTypes type = SqlTypes.Trigger;
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case (int)TSqlStatementsSymbols.enable:
                        enable = true;
                        break;
                    case (int)TSqlStatementsSymbols.disable:
                        enable = false;
                        break;
                    case (int)TSqlStatementsSymbols.server:
                        return;
                    case (int)TSqlStatementsSymbols.database:
                        type = SqlTypes.DdlTrigger;
                        break;
                    case (int)TSqlStatementsSymbols.objectname:
                        owner = ObjectName.GetObjectName(root.Tokens[i]);
                        if (string.IsNullOrEmpty(owner.SchemaName))
                            owner.SchemaName = m_source.DataObjectsStore.DefaultSchemaName;
                        break;
                }
            }

            List<DataObject> lstObjects = new List<DataObject>();
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case (int)TSqlStatementsSymbols.all:
                        // ALL picks the store's DDL triggers when there is no ON object, otherwise
                        // every trigger on that object. Named triggers are added to the list,
                        // while ALL replaces it.
                        lstObjects = owner == null ? m_source.DataObjectsStore.DdlTriggers : m_source.DataObjectsStore.FindAllSubObjects(SqlTypes.Trigger, owner, true);
                        break;
                    case (int)TSqlStatementsSymbols.csharpidentifierreplication:
                        foreach (NonterminalToken ntoken in ParsedTreeHelper.FindTokens(root.Tokens[i].AsNonterminal,
                                                                                        (int)TSqlStatementsSymbols.objectname,
                                                                                        new [] { (int)TSqlStatementsSymbols.csharpidentifierreplication }))
                        {
                            ObjectName name = ObjectName.GetObjectName(ntoken);
                            if (string.IsNullOrEmpty(name.SchemaName))
                                name.SchemaName = m_source.DataObjectsStore.DefaultSchemaName;

                            // Names are looked up with the type set in the first pass, so under
                            // database scope they resolve as DdlTrigger. A name that is not found
                            // only logs an error, and the other names still apply.
                            DataObject obj = m_source.DataObjectsStore.FindObject(type, name.SchemaName, name.Name);
                            if (obj != null)
                                lstObjects.Add(obj);
                            else
                                m_source.DataObjectsStore.SaveError(string.Format(
                                    "ENABLE/DISABLE TRIGGER statement ignored for the trigger ‘{0}’. Trigger not found.", name));
                        }
                        break;
                }
            }

            foreach (DataObject obj in lstObjects)
            {
                // ITrigger is tried first. Objects that do not implement it are tried as
                // DDLTrigger and then DDLCLRTrigger, and any other object is left unchanged.
                ITrigger trigger = obj as ITrigger;
                if (trigger == null)
                {
                    var ddl = obj as DDLTrigger;
                    if (ddl != null)
                        ddl.IsDisabled = !enable;
                    else
                    {
                        var ddlclr = obj as DDLCLRTrigger;
                        if (ddlclr != null)
                            ddlclr.IsDisabled = !enable;
                    }
                }
                else
                {
                    trigger.IsDisabled = !enable;
                }
            }
        }
    }
}
