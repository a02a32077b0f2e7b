/*
 * Chooses the committed-objects operation for a model: the shared model gets a new SsmsHelper, the
 * label flag and the stored data context, while the dedicated model needs none of them.
 */
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class CommittedObjectsOperationFactory
    {
        private readonly ISqlDataContext m_sqlDataContext;

        public CommittedObjectsOperationFactory(ISqlDataContext sqlDataContext)
        {
            m_sqlDataContext = sqlDataContext;
        }

        /// <summary>
        /// isLabelApplying defaults to false and only affects the shared-model operation.
        /// </summary>
        public virtual ICommittedObjectsOperation CommittedObjectsOperation(bool isSharedModel, bool isLabelApplying = false)
        {
            if (isSharedModel)
            {
                return new CommittedObjectsOperationShared(new SsmsHelper(), isLabelApplying, m_sqlDataContext);
            }
            else
            {
                return new CommittedObjectsOperationDedicated();
            }
        }
    }
}
