/*
 * Produces the SQL that installs the database monitor trigger on Azure. CommandText is a probe
 * batch that returns -1 only when no trigger of type TR with that name exists in sys.triggers.
 * ExtractObjectScript builds a keyed set of scripts in three steps: a USE of the target database,
 * the entries the shared-model helper adds from an embedded trigger script, then an extended
 * property naming the target database. Any failure is logged and yields null instead of a
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SelsaRen.Common.SC.Properties;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool.Framework;

namespace SelsaRen.SourceControlTool.Framework.Azure
{
    /// <summary>
    ///   Class that extract trigger script for Azure
    /// </summary>
    internal class AzureCreateTriggerFrameworkObject : CreateTriggerFrameworkObject
    {
        private readonly ConstructObjectNamesInSharedModel m_constructObjectNamesInSharedModel;

        #region Constants

        private const string TRIGGER_AZURE = "TriggerAzure";
        private const string EXTENDED_PROP_DESC_TRIGGER = "SelsaRen Description";
        private const string USE_STATEMENT = "USE statement";

        #endregion
        
        #region Constructor

        internal AzureCreateTriggerFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
            m_constructObjectNamesInSharedModel = new ConstructObjectNamesInSharedModel(info);
        }

        #endregion

        public override string CommandText
        {
            get
            {
                // When the trigger already exists the batch returns no row at all, so callers
                // never see -1 in that case.
                return string.Format(@"IF NOT EXISTS (SELECT * FROM sys.triggers
                   WHERE [type] = 'TR' AND [name] = '{0}') 
                   select -1", Resource.DB_MONITOR_TRIGGER);
            }
        }
       
        /// <summary>
        /// Sql scripts for system objects
        /// </summary>
        protected override Dictionary<string, string> ExtractObjectScript()
        {
            try
            {
                Assembly currentAssembly = Assembly.GetExecutingAssembly();
                LogHelper.LogInformation(string.Format("Assembly loaded: {0}", currentAssembly.FullName));

                // The level is only logged; the resource path chosen below is the same for every
                // level.
                int scriptCompatibility = Info.DatabaseVersion;
                Dictionary<string, string> script = new Dictionary<string, string>();

                LogHelper.LogInformation(string.Format("Script compatibility level: {0}", scriptCompatibility));

                string scriptFileName = TRIGGER_AZURE;
                string scriptLocation = "SelsaRen.SourceControlTool.Scripts.SharedSCTrigger2012.sql";
                // The key becomes "USE statement1". This entry is added before the helper runs, so
                // the USE comes ahead of the trigger entries.
                script.Add(USE_STATEMENT + 1, string.Format("USE {0}", Info.TargetDatabase));
                
                LogHelper.LogInformation(string.Format("Trigger script name: {0}", scriptLocation));
                // If no resource has this name, this returns null and the StreamReader constructor
                // throws, which ends in the catch and a null result.
                Stream sqlResource = currentAssembly.GetManifestResourceStream(scriptLocation);
                StreamReader sr = new StreamReader(sqlResource);

                m_constructObjectNamesInSharedModel.Construct(scriptFileName, script, sr);
                // The property is attached to the trigger by name, so the trigger must already
                // exist when this statement runs.
                script.Add("ADD_EXTENDED_PROP_TRIGGER", string.Format("EXEC sp_addextendedproperty @name = N'{0}', ", EXTENDED_PROP_DESC_TRIGGER) +
                                                        string.Format("@value = N'Framework objs are placed in: {0}', @level0type ='trigger', ", Info.TargetDatabase) +
                                                        string.Format("@level0name ='{0}'", Resource.DB_MONITOR_TRIGGER));

                return script;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("ExtractTriggerScript failed with exception: ", ex);
            }

            return null;
        }
    }
}
