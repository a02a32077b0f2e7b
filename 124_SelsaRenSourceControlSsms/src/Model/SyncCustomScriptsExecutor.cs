/*
 * Executor with a single progress step that copies the given custom script changes using the base
 * class's ApplyChangesToScripts. The change list is copied when the executor is constructed.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.WrapperClasses;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class SyncCustomScriptsExecutor : ExecutorBase
    {
        private readonly List<ICommitPageObject> m_changesForCustomScripts;

        public SyncCustomScriptsExecutor(IDatabaseMappingInfo dmi, IList<ICommitPageObject> changesForCustomScripts, IFileSystem fileSystem) : base(dmi, fileSystem)
        {
            m_changesForCustomScripts = changesForCustomScripts.ToList();
        }

        public override List<string> InitializeSteps()
        {
            Steps.Add(GuiStrings.SYNC_SC_DATABASE_COPY_CUSTOM_SCRIPTS);

            return Steps;
        }

        public override bool StartWork()
        {
            ApplyChangesToScripts(m_changesForCustomScripts, ScriptsType.CustomScripts);
            
            // Returning false reports no errors to the base executor.
            return false;
        }

        /// <summary>
        /// Nothing to stop; the single copy step is not cancellable here.
        /// </summary>
        public override void CancelWork()
        {
        }
    }
}
