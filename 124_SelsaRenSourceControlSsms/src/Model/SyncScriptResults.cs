/*
 * Wraps script generation for a sync. It asks the factory for an engine and generates the script;
 * when a script exists, it shows the confirmation dialog and keeps the user's answer, the script
 * text and the static data selections. Any exception from generation or the dialog deletes the
 * engine's temporary folder before being rethrown. GenerateScript must run before
 * ContinueExecution is read, because the getter uses the engine it stores.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class SyncScriptResults
    {
        private readonly GenerateScriptEngineFactory m_factory;
        private readonly IWin32Window m_parent;
        private IResultScript m_scriptDatabase;
        private bool m_continueExecution;

        public SyncScriptResults(IWin32Window parent, GenerateScriptEngineFactory factory)
        {
            m_parent = parent;
            m_factory = factory;
        }

        public IList<Tuple<string, string, string>> StaticCheckedObjectsCollection { get; private set; }

        public bool ContinueExecution
        {
            get
            {
                // Each read of a false value deletes the engine's temporary folder again.
                if (m_continueExecution)
                {
                    return m_continueExecution;
                }
                m_scriptDatabase.DeleteTempFolderUponCancel();
                return false;
            }
        }

        public string SyncScript { get; private set; }
        public bool IsSyncScriptCreated { get; private set; }

        public void GenerateScript(IList<ICommitPageObject> changesForDatabase, IExecuteMigrationScripts executeMigrationScript, ISourceControlOperation sourceControlOperation, IUISyncFormFactory factoryForm)
        {
            m_scriptDatabase = m_factory.GetEngine(changesForDatabase, executeMigrationScript, sourceControlOperation);

            try
            {
                m_factory.GenerateScriptToApplyOnDatabase(m_parent);
            }
            catch (Exception)
            {
                m_scriptDatabase.DeleteTempFolderUponCancel();
                throw;
            }

            // With no script, the dialog is skipped and SyncScript and
            // StaticCheckedObjectsCollection keep their earlier values, which are null on a new
            // instance.
            if (!m_scriptDatabase.IsSyncScriptCreated)
            {
                IsSyncScriptCreated = false;
                return;
            }

            IsSyncScriptCreated = true;
            try
            {
                m_continueExecution = m_scriptDatabase.ShowExecutionScriptDialog(m_parent, factoryForm);
            }
            catch (Exception)
            {
                m_scriptDatabase.DeleteTempFolderUponCancel();
                throw;
            }

            SyncScript = m_scriptDatabase.SyncScript;
            StaticCheckedObjectsCollection = m_scriptDatabase.StaticCheckedObjectsCollection;
        }
    }
}
