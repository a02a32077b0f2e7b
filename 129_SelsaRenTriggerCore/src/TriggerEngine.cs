using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.UI;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// The audit jobs the progress screens run: loading the audited tables, checking them for schema changes, creating the
    /// triggers from the template and deleting triggers; and whether the audit architecture is installed
    /// </summary>
    public static class TriggerEngine
    {
        private static TriggerProcessState s_architectureState;

        /// <summary>
        /// Connects to the project's database, loads its tables and applies the project's saved selection
        /// </summary>
        public static void GetAuditTables(IProgressInfo info, TriggerProject project)
        {
            SQLServer.Server.SetConnectionInfo(project.Session);
            SQLServer.Server.Connect();
            project.ApplySelection();
        }

        /// <summary>
        /// Logs the changes of the audited tables since the project was last saved
        /// </summary>
        public static void CheckSchemaChanges(TriggerProject project, IProgressInfo info)
        {
            DeltaStructureLog.ClearLog();
            if (project.LastSaveTablesXml != null)
                SQLServer.Server.Database.TablesCollection.GetDeltaStructure(project.LastSaveTablesXml.OuterXml);
        }

        /// <summary>
        /// Writes the trigger script from the template and runs it
        /// </summary>
        /// <returns>null when the triggers were created, else what went wrong</returns>
        public static string CreateTriggers(IProgressInfo info)
        {
            string error;
            TriggerInfo.Audit.CreateTriggerFilePath();
            if (ScriptHelper.ProcessTemplateBatch(true, out error) != (int)TemplateError.TempalteErrorNoError)
                return error;

            bool failed;
            ICollection<string> results = Scripts.ProcessScriptFile(TriggerInfo.Audit.TriggerFilePath, "Create triggers", true, out failed, false);
            return failed ? Join(results) : null;
        }

        /// <summary>
        /// Drops the triggers
        /// </summary>
        /// <returns>null when all were dropped, else the script results</returns>
        public static string DeleteTriggers(IProgressInfo info, ICollection<Trigger> triggers)
        {
            StringBuilder script = new StringBuilder();
            foreach (Trigger trigger in triggers)
            {
                if (trigger.IsDDLTrigger)
                    script.AppendFormat("DROP TRIGGER [{0}] ON DATABASE{1}GO{1}", trigger.Name.Replace("]", "]]"), Environment.NewLine);
                else
                    script.AppendFormat("DROP TRIGGER [{0}].[{1}]{2}GO{2}", trigger.Owner.Replace("]", "]]"), trigger.Name.Replace("]", "]]"), Environment.NewLine);
            }

            bool failed;
            ICollection<string> results = Scripts.ProcessScript(script.ToString(), "Delete triggers", true, out failed, false);
            return failed ? Join(results) : null;
        }

        /// <summary>
        /// Whether the audit architecture (its log tables) is installed
        /// </summary>
        /// <param name="refresh">read the state from the server again</param>
        public static bool RefreshArchitectureState(bool refresh)
        {
            if (refresh || s_architectureState == null)
                s_architectureState = TriggerSQLArch.GetAuditProcessState();
            return s_architectureState != null && s_architectureState.DDL;
        }

        private static string Join(IEnumerable<string> lines)
        {
            return lines == null ? string.Empty : string.Join(Environment.NewLine, lines);
        }
    }
}
