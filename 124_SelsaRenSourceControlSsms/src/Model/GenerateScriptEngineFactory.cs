using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.SourceControl.DatabaseUpdater;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Factory class for creating an engine class.
    /// Depending on the property, it will construct needed engine type.
    /// Reganding to a result / input class in need of the engine can run it
    /// to create a script to apply on the database.
    /// </summary>
    internal class GenerateScriptEngineFactory
    {
        private readonly IDatabaseMappingInfo m_dmi;
        private readonly IFileSystem m_fileSystem;
        private ExecutorBase m_engine;

        public GenerateScriptEngineFactory(bool alternativeEngine, IDatabaseMappingInfo dmi, IFileSystem fileSystem)
        {
            AlternativeEngine = alternativeEngine;
            m_dmi = dmi;
            m_fileSystem = fileSystem;
        }

        /// <summary>
        /// Determines if it is regular or alternative engine which must be constructed
        /// </summary>
        public bool AlternativeEngine { get; }

        /// <summary>
        /// Constructs an engine that the class type should run.
        /// </summary>
        /// <returns>Result script class</returns>
        public IResultScript GetEngine(IList<ICommitPageObject> changesForDatabase, IExecuteMigrationScripts executeMigrationScript, ISourceControlOperation sourceControlOperation)
        {
            // The alternative engine syncs by database name; the regular one diffs with the
            // database scripter and configured comparison options.
            if (AlternativeEngine)
            {
                SyncUpdater updater = new SyncUpdater(m_dmi.DatabaseInfo.DatabaseName);
                ScriptDatabaseSync script = new ScriptDatabaseSync(m_dmi, changesForDatabase, updater, m_fileSystem);

                // The created engine is kept so GenerateScriptToApplyOnDatabase can show it;
                // GetEngine must be called first.
                m_engine = script;
                return script;
            }
            else
            {
                DiffUpdater diffUpdater = new DiffUpdater(m_dmi.DatabaseInfo.GetScripter())
                {
                    ComparisonOptions = m_dmi.ComparisonOptions
                };

                ScriptDatabaseDiff script = new ScriptDatabaseDiff(m_dmi, changesForDatabase, sourceControlOperation, executeMigrationScript, diffUpdater);

                m_engine = script;
                return script;
            }
        }

        /// <summary>
        /// Generates script to apply changes on database
        /// </summary>
        /// <param name="parent">Parent window handle</param>
        public void GenerateScriptToApplyOnDatabase(IWin32Window parent)
        {
            try
            {
                // Errors are logged and rethrown so callers still see the failure.
                m_engine.Show(parent);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unexpected error:", ex);
                throw;
            }
        }
    }
}
