/*
 * Installs the DDL monitoring trigger, choosing one of several embedded trigger scripts by SQL
 * Server version and by shared or dedicated development model. CommandText checks sys.triggers in
 * the session database or, for the shared model above version 100, sys.server_triggers in master.
 * ExtractObjectScript probes @@VERSION to tell 2008 from 2008 R2, picks the resource and returns a
 * USE entry plus the trigger script. The dedicated model formats the script here and adds a
 * statement that disables the trigger; the shared model hands the work to
 * ConstructObjectNamesInSharedModel. Any failure is logged and yields null instead of a
 * dictionary.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Properties;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class CreateTriggerFrameworkObject : FrameworkObjectBase
    {
        /// <summary>
        /// Built once from the storage info in the constructor and used only by the shared-model
        /// branch of ExtractObjectScript.
        /// </summary>
        private readonly ConstructObjectNamesInSharedModel m_constructObjectNamesInSharedModel;
        /// <summary>
        /// Dictionary keys for the trigger entry. The case for 110 to 140 uses the literal
        /// Trigger2012 instead of a constant.
        /// </summary>
        private const string TRIGGER2008_R2 = "Trigger2008R2";
        private const string TRIGGER2008 = "Trigger2008";
        private const string TRIGGER2005 = "Trigger2005";
        /// <summary>
        /// Prefix for the USE entry key, which becomes USE statement1 once the 1 is appended.
        /// </summary>
        private const string USE_STATEMENT = "USE statement";

        #region constructor
        internal CreateTriggerFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context) 
            : base(info, context)
        {
            OrderOfExecution = (int) FrameworkOrderOfExecution.Trigger;
            m_constructObjectNamesInSharedModel = new ConstructObjectNamesInSharedModel(info);
        }
        #endregion constructor

        #region override
        /// <summary>
        /// Represents NonQuery running command text
        /// </summary>
        public override string CommandText
        {
            get
            {
                // Defaults for the dedicated model, and for the shared model on server version 100
                // or lower: the trigger is looked up in the session database's sys.triggers.
                string triggersLocation = "sys.triggers";
                string databaseName = Info.Session.DatabaseName;
                // The test is strictly greater than 100. Version 100 therefore keeps the
                // database-scope lookup, while 105 and 110 upward switch to sys.server_triggers in
                // master.
                if (Info.DevelopmentModel == DatabaseModel.SharedDatabaseModel && Info.ServerVersion > 100)
                {
                    /**
                     * From SQL Server 2008 the triggers are server scope triggers
                     */
                    triggersLocation = "sys.server_triggers";
                    databaseName = "master";
                }

                return CmdHelper.CreateTrigger(triggersLocation, databaseName);
            }
        }

        /// <summary>
        /// Marks if the object is created
        /// </summary>
        protected override bool ObjectCreated
        {
            get; set;
        }

        protected override Dictionary<string, string> ExtractObjectScript()
        {
            try
            {
                int dbVersion = Info.DatabaseVersion;
                Assembly assembly = Assembly.GetExecutingAssembly();
                LogHelper.LogInformation(string.Format("Assembly loaded: {0}", assembly.FullName));

                bool isSql2008R2Version = false;
                bool isShared = Info.DevelopmentModel == DatabaseModel.SharedDatabaseModel;

                // The R2 probe is keyed on DatabaseVersion, while script selection below uses
                // ServerVersion. The R2 script is chosen only when DatabaseVersion is 105 and
                // ServerVersion is 100 or 105.
                if (dbVersion == 105)
                {
                    // this way it will catch the versions from 2008 SP1 to R2
                    try
                    {
                        // The result is cast with as, so a null or non-string result leaves
                        // version null. Contains then throws, which lands in the catch below.
                        string version =
                            this.SqlDataContext.ExecuteScalar("SELECT @@VERSION") as string;
                        // A 10.50 substring anywhere in the version banner sets the R2 flag.
                        // Otherwise the flag stays false and the plain 2008 script is chosen.
                        if (version.Contains("10.50"))
                        {
                            /**
                         * First target is the release version of SQL server 2008
                         * In later SPs the indicator is the server version is: 10.50
                         */
                            isSql2008R2Version = true;
                        }
                        
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure of the probe falls back to R2 instead of aborting, so the
                        // method still goes on to produce a script.
                        LogHelper.LogException("Unable to determine SQL Server 2008 version! Default is 2008 R2!", ex);
                        isSql2008R2Version = true;
                    }
                }

                // Both stay empty when ServerVersion matches none of the branches below. The empty
                // resource name then makes reading the script fail, and the method returns null
                // through the outer catch.
                string sqlTriggerName = string.Empty;
                string triggerFileLocation = string.Empty;

                LogHelper.LogInformation(string.Format("Script compatibility level: {0}", dbVersion));
                LogHelper.LogInformation(string.Format("Server version: {0}", Info.ServerVersion));

                /*
                 * Server versions:
                 *  - SQL Server 2005                 = 9
                 *  - SQL Server 2008                 = 10        (10.00.xxxx)
                 *  - SQL Server 2008 R2              = 10.5      (10.5x.xxxx)
                 *  - SQL Server 2012                 = 11        (11.00.xxxx)
                 *  - SQL Server 2014                 = 12        (12.00.xxxx)
                 *  - SQL Server 2016                 = 13        (13.00.xxxx)
                 *  - SQL Server 2017                 = 14        (14.00.xxxx)
                 */

                if (Info.ServerVersion == 90)
                {
                    sqlTriggerName = TRIGGER2005;
                    triggerFileLocation = isShared ? "SelsaRen.SourceControlTool.Scripts.SharedSCTrigger2005.sql" : "SelsaRen.SourceControlTool.Scripts.DedicatedTrigger2005.sql";
                }
                else if (Info.ServerVersion == 100 || Info.ServerVersion == 105)
                {
                    /**
                     * Version 105 which is a result of using 
                     * "SELECT serverproperty('productversion')" is the same as version 10
                     */
                    if (isSql2008R2Version)
                    {
                        sqlTriggerName = TRIGGER2008_R2;
                        triggerFileLocation = isShared ? "SelsaRen.SourceControlTool.Scripts.SharedSCTrigger2008R2.sql" : "SelsaRen.SourceControlTool.Scripts.DedicatedTrigger2008R2.sql";
                    }
                    else
                    {
                        sqlTriggerName = TRIGGER2008;
                        triggerFileLocation = isShared ? "SelsaRen.SourceControlTool.Scripts.SharedSCTrigger2008.sql" : "SelsaRen.SourceControlTool.Scripts.DedicatedTrigger2008.sql";
                    }
                }
                else if (Info.ServerVersion == 110 || Info.ServerVersion == 120 || Info.ServerVersion == 130 || Info.ServerVersion == 140)
                {
                    sqlTriggerName = "Trigger2012";
                    triggerFileLocation = isShared ? "SelsaRen.SourceControlTool.Scripts.SharedSCTrigger2012.sql" : "SelsaRen.SourceControlTool.Scripts.DedicatedTrigger2012.sql";
                }

                Dictionary<string, string> commands = new Dictionary<string, string>();
                string databaseName = Info.Session.DatabaseName;
                // This USE targets the session database, in brackets, not Info.TargetDatabase, and
                // is added before the trigger script.
                commands.Add(USE_STATEMENT + 1, string.Format("USE [{0}]",
                    databaseName));
                LogHelper.LogInformation(string.Format("Trigger script name: {0}", triggerFileLocation));

                //Execute commands on database-object level
                StreamReader reader = new StreamReader(assembly.GetManifestResourceStream(triggerFileLocation));
                // In the dedicated model, the full monitor table name passed here is built exactly
                // as in the dedicated database log table object: DEDICATED_MONITOR_TABLE_FULL_NAME
                // formatted with the target database.
                if (!isShared)
                {
                    /**
                     * Monitor trigger for dedicated model
                     * Need to replace placeholders {0} - monitor trigger name, {1} - MonitoredTable name
                     */
                    commands.Add(sqlTriggerName, string.Format(reader.ReadToEnd(), Resource.DB_MONITOR_TRIGGER,
                        string.Format(Resource.DEDICATED_MONITOR_TABLE_FULL_NAME, Info.TargetDatabase)));

                    //during uninstallation monitor trigger must be disabled first
                    commands.Add("Disable DedicatedTrigger", string.Format("USE [{0}]; {1} TRIGGER [{2}] ON DATABASE;", 
                        databaseName, 
                        "DISABLE",
                        Resource.DB_MONITOR_TRIGGER));
                }
                else
                {
                    // The reader is passed unread, together with the trigger name and the
                    // dictionary that already holds the USE entry. Any shared-model trigger entry
                    // must therefore come from this call, since this branch adds none itself.
                    m_constructObjectNamesInSharedModel.Construct(sqlTriggerName, commands, reader);
                }

                return commands;

            }
            catch (System.Exception ex)
            {
                // Every exception, including a failed resource lookup, is logged and swallowed, so
                // callers receive null and must handle it.
                LogHelper.LogException("ExtractTriggerScript failed with exception: ", ex);
            }

            // Reached only through the catch, because the try block returns on success.
            return null;
            #endregion override
        }
    }
}
