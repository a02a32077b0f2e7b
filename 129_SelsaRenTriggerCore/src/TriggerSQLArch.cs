/*
 * Installs, removes and inspects the auditing architecture in SQL Server by running template
 * scripts through Scripts.ProcessScript and by calling the AUDIT_prc_Analyze stored procedure.
 * AddScripts runs each requested script, choosing the Azure variant where one exists, and
 * concatenates the lines every script returns. ExecuteAuditProcessAnalyze calls the procedure and
 * copies its bit output parameters into a TriggerProcessState. When that call fails,
 * SafeExecuteAuditProcessAnalyze and RunAnalyze first install the analyze script through
 * AddScripts, then use the procedure and drop it again with DEL_ANALYZE. All of these methods read
 * shared state from TriggerInfo.Audit, Server and DataLayer, and whether
 * TriggerInfo.Audit.RepositoryName is set decides where scripts run.
 */
using System;
using System.Collections.Generic;
using static SelsaRen.Trigger.Core.SQLServer;
using SelsaRen.Trigger.Core;
using System.Data.SqlClient;
using System.Data;
using SelsaRen.Common.Logging;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Offers helper methods to manage SelsaRen Trigger architecture
    /// </summary>
    public class TriggerSQLArch
    {
        /// <summary>
        /// Issued only after this class has installed the analyze procedure itself because the
        /// first call to it failed, so the temporary procedure does not stay in the database.
        /// </summary>
        const string DEL_ANALYZE = "drop procedure [dbo].[AUDIT_prc_Analyze]";

        /// <summary>
        /// Retrieves the state of the auditing process
        /// </summary>
        static public TriggerProcessState GetAuditProcessState()
        {
            // An instance is created only because SafeExecuteAuditProcessAnalyze is an instance
            // method; the class keeps no per-instance fields.
            var objTemp = new TriggerSQLArch();

            TriggerProcessState state;

            if (objTemp.SafeExecuteAuditProcessAnalyze(out state))
                return state;

            // Null means the state could not be read, either because both calls to the procedure
            // failed or because installing the analyze script reported an error.
            return null;
        }

        /// <summary>
        /// Executes the selected architecture scripts
        /// </summary>
        /// <param name="DDL">Indicates whether to execute the DDL script</param>
        /// <param name="aggregate">Indicates whether to execute the aggregate script</param>
        /// <param name="standard">Indicates whether to execute the standard script</param>
        /// <param name="ddlReport">Indicates whether to execute the ddlReport script</param>
        /// <param name="auditView">Indicates whether to execute the auditView script</param>
        /// <param name="purgeData">Indicates whether to execute the purgeData script</param>
        /// <param name="undo">Indicates whether to execute the undo script</param>
        /// <param name="deleteArch">Indicates whether to execute the deleteArch script</param>
        /// <param name="analyze">Indicates whether to execute an analyze checkup</param>
        /// <param name="factError">Indicates whether an error occurred during script execution</param>
        public ICollection<string> AddScripts(bool DDL, bool aggregate, bool standard,
                                              bool ddlReport, bool auditView, bool purgeData,
                                              bool undo, bool deleteArch, bool analyze, bool ddlAuditing,
                                              out bool factError)
        {
            // Only deleteArch decides whether the log says UnInstall or Install, even when other
            // flags are set in the same call.
            Logger.Info("Start {0} Architecture ", deleteArch ? "UnInstall" : "Install");
            ICollection<string> result = new List<string>();
            // error is overwritten by every ProcessScript call, while factError accumulates it
            // with OR, so one failing script leaves factError true even if later scripts succeed.
            bool error = false;
            factError = error;
            // Read once and reused for every block; DDL, aggregate, standard, DDL report, delete
            // and analyze have Azure variants, and the remaining scripts use one text for both.
            bool IsAzure = Server.IsSqlAzure;
            // Execute selected scripts
            if (DDL)
            {
                string scriptDDLText = IsAzure ? TriggerInfo.Audit.TriggerTemplate.ScriptDDLTextAzure : TriggerInfo.Audit.TriggerTemplate.ScriptDDLText;
                string descriptionDDL = SelsaRen.Trigger.Core.Properties.strings.ArchitectureDDL;
                // Both branches pass the same script and description and differ only in the last
                // argument, which is true when a separate repository database is named.
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                    result = MergeArrays(result, Scripts.ProcessScript(scriptDDLText, descriptionDDL, false, out error, false));
                else
                    result = MergeArrays(result, Scripts.ProcessScript(scriptDDLText, descriptionDDL, false, out error, true));
                factError = factError || error;
            }
            // The blocks run in a fixed order whatever flags are set: DDL, aggregate, views,
            // standard, DDL report, DDL auditing, purge, undo, delete, then analyze.
            if (aggregate)
            {
                string scriptReportingAggregateText = IsAzure ? TriggerInfo.Audit.TriggerTemplate.ScriptReportingAggregateTextAzure : TriggerInfo.Audit.TriggerTemplate.ScriptReportingAggregateText;
                string descriptionSPAgg = SelsaRen.Trigger.Core.Properties.strings.ArchitectureReportingSPAgg;
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                    result = MergeArrays(result, Scripts.ProcessScript(scriptReportingAggregateText, descriptionSPAgg, false, out error, false));
                else
                    result = MergeArrays(result, Scripts.ProcessScript(scriptReportingAggregateText, descriptionSPAgg, false, out error, true));
                factError = factError || error;
            }

            // Views run before the standard reporting script, not in the order of the parameter
            // list.
            if (auditView)
            {
                string scriptView = TriggerInfo.Audit.TriggerTemplate.ScriptViewsText;
                string descriptionViews = SelsaRen.Trigger.Core.Properties.strings.ArchitectureViews;
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                    result = MergeArrays(result, Scripts.ProcessScript(scriptView, descriptionViews, false, out error, false));
                else
                    result = MergeArrays(result, Scripts.ProcessScript(scriptView, descriptionViews, false, out error, true));
                factError = factError || error;
            }
            if (standard)
            {
                string scriptReportingStandardText = IsAzure ? TriggerInfo.Audit.TriggerTemplate.ScriptReportingStandardTextAzure : TriggerInfo.Audit.TriggerTemplate.ScriptReportingStandardText;
                string descriptionSPStd = SelsaRen.Trigger.Core.Properties.strings.ArchitectureReportingSPStd;
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                    result = MergeArrays(result, Scripts.ProcessScript(scriptReportingStandardText, descriptionSPStd, false, out error, false));
                else
                    result = MergeArrays(result, Scripts.ProcessScript(scriptReportingStandardText, descriptionSPStd, false, out error, true));
                factError = factError || error;
            }
            if (ddlReport)
            {
                string scriptDDLReportText = IsAzure ? TriggerInfo.Audit.TriggerTemplate.ScriptDDLReportTextAzure : TriggerInfo.Audit.TriggerTemplate.ScriptDDLReportText;
                string descriptionDDLReport = SelsaRen.Trigger.Core.Properties.strings.ArchitectureDDLReport;
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                {
                    // Without a repository the placeholder becomes the bare table name
                    // "AUDIT_LOG_DDL" in the current database.
                    scriptDDLReportText = scriptDDLReportText.Replace("{%AUDIT_LOG_DDL%}", "AUDIT_LOG_DDL");
                    result = MergeArrays(result, Scripts.ProcessScript(scriptDDLReportText, descriptionDDLReport, false, out error, false));
                }
                else
                {
                    // With a repository named, for example, AuditRepo, the placeholder becomes
                    // "AuditRepo.dbo.AUDIT_LOG_DDL", a three-part name that reaches the repository
                    // database.
                    scriptDDLReportText = scriptDDLReportText.Replace("{%AUDIT_LOG_DDL%}", TriggerInfo.Audit.RepositoryName + ".dbo.AUDIT_LOG_DDL");
                    result = MergeArrays(result, Scripts.ProcessScript(scriptDDLReportText, descriptionDDLReport, false, out error, true));

                }
                factError = factError || error;
            }

            if (ddlAuditing)
            {
                string descriptionDDLAuditing = SelsaRen.Trigger.Core.Properties.strings.ArchitectureDDLAuditing;
                // Unlike the other blocks, the last argument is always false here, whether or not
                // a repository is named.
                result = MergeArrays(result, Scripts.ProcessScript(TriggerInfo.Audit.TriggerTemplate.ScriptDDLAuditingText, descriptionDDLAuditing, false, out error, false));
                factError = factError || error;
            }

            if (purgeData)
            {
                string procedureDeleteText = TriggerInfo.Audit.TriggerTemplate.DeleteDataProceduresText;
                string descriptionDeleteSP = SelsaRen.Trigger.Core.Properties.strings.ArchitectureDeleteDataSP;
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                    result = MergeArrays(result, Scripts.ProcessScript(procedureDeleteText, descriptionDeleteSP, false, out error, false));
                else
                    result = MergeArrays(result, Scripts.ProcessScript(procedureDeleteText, descriptionDeleteSP, false, out error, true));
                factError = factError || error;
            }

            if (undo)
            {
                string undoText = TriggerInfo.Audit.TriggerTemplate.UndoSPsText;
                string descriptionUndoSP = SelsaRen.Trigger.Core.Properties.strings.ArchitectureUndoSP;
                // Without a repository the undo script is the only one processed with the third
                // argument true; with a repository that argument is false.
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                    result = MergeArrays(result, Scripts.ProcessScript(undoText, descriptionUndoSP, true, out error, false));
                else
                    result = MergeArrays(result, Scripts.ProcessScript(undoText, descriptionUndoSP, false, out error, true));
                factError = factError || error;
            }

            if (deleteArch)
            {
                // The delete script is chosen by IsAzure like the install scripts; it runs after
                // any install scripts requested in the same call.
                string scriptDelText = IsAzure ? TriggerInfo.Audit.TriggerTemplate.DeleteApexAuditArchTextAzure : TriggerInfo.Audit.TriggerTemplate.DeleteApexAuditArchText;
                string descriptionDelete = SelsaRen.Trigger.Core.Properties.strings.ArchitectureDelete;
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                    result = MergeArrays(result, Scripts.ProcessScript(scriptDelText, descriptionDelete, false, out error, false));
                else
                    result = MergeArrays(result, Scripts.ProcessScript(scriptDelText, descriptionDelete, false, out error, true));
                factError = factError || error;
            }

            if (analyze)
            {
                // Requested alone by RunAnalyze and SafeExecuteAuditProcessAnalyze to create
                // AUDIT_prc_Analyze when it cannot be called.
                string analyzeDelText = IsAzure ? TriggerInfo.Audit.TriggerTemplate.ScriptAnalyzeTextAzure : TriggerInfo.Audit.TriggerTemplate.ScriptAnalyzeText;
                string analyzeDelPropertiesText = SelsaRen.Trigger.Core.Properties.strings.ArchitectureAnalyze;
                if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                    result = MergeArrays(result, Scripts.ProcessScript(analyzeDelText, analyzeDelPropertiesText, false, out error, false));
                else
                    result = MergeArrays(result, Scripts.ProcessScript(analyzeDelText, analyzeDelPropertiesText, false, out error, true));
                factError = factError || error;
            }
            Logger.Info("End {0} Architecture ", deleteArch ? "UnInstall" : "Install");
            // Holds the lines from every executed script in run order; when no flag is set it is
            // the empty list created at the start.
            return result;
        }

        /// <summary>
        /// Executes the architecture file's audit process analyze stored procedure
        /// </summary>
        public IEnumerable<string> RunAnalyze()
        {
            Logger.Info("Start Execute script ");

            TriggerProcessState state;
            bool error = false;
            bool isScriptFound;

            // If the procedure cannot be called, the analyze script is installed first; the error
            // flag from AddScripts is discarded because isScriptFound is reassigned below.
            if (!ExecuteAuditProcessAnalyze(out state))
            {
                AddScripts(false, false, false,
                    false, false, false,
                    false, false, true, false, out isScriptFound);
                // Marks that this call installed the procedure, so it is dropped again once the
                // analyze run has finished.
                error = true;
            }

            IEnumerable<string> result;

            // The ten NULL arguments match the ten output parameters that
            // ExecuteAuditProcessAnalyze declares, from @DDL to @Analyze.
            string scriptExecute = "EXEC [dbo].[AUDIT_prc_Analyze] NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL ";
            // GO is appended on its own line after the EXEC, closing the batch in the script text
            // handed to ProcessScript.
            scriptExecute += Environment.NewLine + "GO";

            if (string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
                result = Scripts.ProcessScript(scriptExecute, SelsaRen.Trigger.Core.Properties.strings.ArchitectureAnalyze, false, out isScriptFound, false);
            else
                result = Scripts.ProcessScript(scriptExecute, SelsaRen.Trigger.Core.Properties.strings.ArchitectureAnalyze, false, out isScriptFound, true);

            // Here a null RepositoryName takes the repository branch, because this test compares
            // with string.Empty instead of using IsNullOrEmpty as the checks above do.
            if (error)
                if (TriggerInfo.Audit.RepositoryName != string.Empty)
                    DataLayer.ExecuteNonQueryWithErrors(DEL_ANALYZE, 0, true);
                else
                    DataLayer.ExecuteNonQueryWithErrors(DEL_ANALYZE, 0, false);
            Logger.Info("End Execute script ");

            return result;
        }

        /// <summary>
        /// Executes analyze process on audit architecture file
        /// </summary>
        /// <param name="state">Returns state of the process  executed</param>
        public bool SafeExecuteAuditProcessAnalyze(out TriggerProcessState state)
        {
            // The procedure is already present, so the state was read without installing anything.
            if (ExecuteAuditProcessAnalyze(out state)) return true;

            bool isScriptFound;
            AddScripts(false, false, false,
                    false, false, false,
                    false, false, true, false, out isScriptFound);

            // The flag is AddScripts' factError; if installing the analyze script reported an
            // error, no second attempt is made and state stays as the failed first call left it.
            if (isScriptFound)
                return false;

            // A failed second attempt still leaves state non-null, because
            // ExecuteAuditProcessAnalyze creates the object before doing anything else.
            var result = ExecuteAuditProcessAnalyze(out state);
            // The procedure is dropped right after this, so the returned state reports the analyze
            // part as absent, as it was before this call.
            state.Analyze = false;

            if (TriggerInfo.Audit.RepositoryName != string.Empty)
                DataLayer.ExecuteNonQueryWithErrors(DEL_ANALYZE, 0, true);
            else
                DataLayer.ExecuteNonQueryWithErrors(DEL_ANALYZE, 0, false);

            return result;
        }

        private bool ExecuteAuditProcessAnalyze(out TriggerProcessState auditState)
        {
            // Created first so every return path, including failures, hands callers a non-null
            // state with default values.
            auditState = new TriggerProcessState();


            // Clears earlier errors so that DataLayer.FactError, checked after the query, reflects
            // only this call.
            DataLayer.ClearErrors();
            // Create database connection
            SqlConnection cnConnection = DataLayer.ConnectionHelper.GetSafeConnection();
            if (!string.IsNullOrEmpty(TriggerInfo.Audit.RepositoryName))
            {//this is a separate repository
                // The repository connection string is made by replacing the database name, so
                // "Database=Sales" becomes "Database=AuditRepo"; String.Replace changes every
                // occurrence of that name in the string.
                cnConnection = new SqlConnection(Server.ConnectionString.Replace(Server.Database.Name, TriggerInfo.Audit.RepositoryName));
                cnConnection.Open();
            }
            // A null connection is recorded as a connection error in DataLayer and reported to
            // callers as failure.
            if (cnConnection == null)
            {
                DataLayer.ConnectionHelper.AddConnectionError();
                return false;
            }

            SqlParameter paramSQL;

            SqlCommand arch = cnConnection.CreateCommand();
            // The command timeout comes from the options rather than the connection.
            arch.CommandTimeout = TriggerOptions.RootOptions.ConnectionTimeout;
            arch.CommandText = "[dbo].[AUDIT_prc_Analyze]";

            arch.CommandType = CommandType.StoredProcedure;

            paramSQL = arch.CreateParameter();
            // The return value parameter carries no value and has size 0; SetParameter handles
            // this direction separately.
            paramSQL = SetParameter(paramSQL, "RETURN_VALUE", SqlDbType.Int, ParameterDirection.ReturnValue, null, 0);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            // Each output parameter is a bit of size 1 with a null input value; its name must
            // match the procedure's parameter for the value to be bound.
            paramSQL = SetParameter(paramSQL, "@DDL", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@Identity", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@View", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@standard", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@aggregate", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@ddl_report", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@purge", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@undo", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@Delete", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            paramSQL = arch.CreateParameter();
            paramSQL = SetParameter(paramSQL, "@Analyze", SqlDbType.Bit, ParameterDirection.Output, null, 1);
            arch.Parameters.Add(paramSQL);

            // Output parameter values are read only after the reader is done, so the reader is
            // closed before they are read below.
            SqlDataReader resultRow = DataLayer.ExecuteQueryWithErrors(arch, 0);
            // The reader can be null when the query fails, so it is closed only when present;
            // closing it lets the output values be read.
            if (resultRow != null)
                resultRow.Close();

            // A failed execution is reported as false before any output value is read.
            if (DataLayer.FactError)
            {
                return false;
            }

            try
            {
                // A NULL output comes back as DBNull, so the cast throws; the catch turns that
                // into false, and fields assigned before the failing cast keep their values.
                auditState.DDL = (bool)arch.Parameters["@DDL"].Value;
                auditState.Aggregate = (bool)arch.Parameters["@aggregate"].Value;
                auditState.Analyze = (bool)arch.Parameters["@Analyze"].Value;
                auditState.Delete = (bool)arch.Parameters["@Delete"].Value;
                auditState.Purge = (bool)arch.Parameters["@purge"].Value;
                auditState.Standard = (bool)arch.Parameters["@standard"].Value;
                auditState.DdlReport = (bool)arch.Parameters["@ddl_report"].Value;
                auditState.View = (bool)arch.Parameters["@View"].Value;

            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Appends every item of arr2 to arr1 in place and returns arr1, so arr1 must be a writable
        /// collection such as the List built in AddScripts.
        /// </summary>
        private ICollection<string> MergeArrays(ICollection<string> arr1, ICollection<string> arr2)
        {

            foreach (string s in arr2)
                arr1.Add(s);
            return arr1;
        }
        /// <summary>
        /// Sets the specified parameter
        /// </summary>
        /// <param name="param">The parameter to set</param>
        /// <param name="name">Name indicating the parameter</param>
        /// <param name="type">Type of the parameter</param>
        /// <param name="direction">Represents a parameter's direction</param>
        /// <param name="objValue">Value to assign to the parameter</param>
        /// <param name="size">An <see cref="System.Int32" />  value indicating the maximum data size of the parameter</param>
        /// <returns>SqlParameter</returns>
        private SqlParameter SetParameter(SqlParameter param, string name, SqlDbType type, ParameterDirection direction, object objValue, int size)
        {
            param.SqlDbType = type;
            param.ParameterName = name;
            param.Direction = direction;

            // A return value parameter gets size 0 and no value; every other direction takes both
            // objValue and size.
            if (direction == ParameterDirection.ReturnValue)
                param.Size = 0;
            else
            {
                param.Value = objValue;
                param.Size = size;
            }

            return param;
        }
    }
}
