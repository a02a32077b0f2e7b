/*
 * Chooses which IApplyChangesToDatabase implementation wraps a script, a change list and a base.
 * The flag fixed at construction selects ApplyChangesToDatabaseSyncEngine when true, otherwise
 * ApplyChangesToDatabaseDiffEngine.
 */
using System.Collections.Generic;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class ApplyChangesToDatabaseFactory
    {
        private readonly bool m_useAlternativeEngine;

        public ApplyChangesToDatabaseFactory(bool useAlternativeEngine)
        {
            m_useAlternativeEngine = useAlternativeEngine;
        }

        /// <summary>
        /// Gets engine based on the useAlternativeEngine option
        /// </summary>
        /// <param name="syncScript">Script synchronize</param>
        /// <param name="changesForDatabase">Changes for the database</param>
        /// <param name="applyChangesBase">Base</param>
        public IApplyChangesToDatabase GetEngine(string syncScript, IList<ICommitPageObject> changesForDatabase,
            IApplyChangesBase applyChangesBase)
        {
            // Both engines receive the same arguments in the same order, with the base passed
            // before the change list.
            if (m_useAlternativeEngine)
            {
                return new ApplyChangesToDatabaseSyncEngine(syncScript, applyChangesBase, changesForDatabase);
            }

            return new ApplyChangesToDatabaseDiffEngine(syncScript, applyChangesBase, changesForDatabase);
        }
    }
}
