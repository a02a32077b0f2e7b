/*
 * Builds the commit model for a set of source-control changes. SetModel must be called first to
 * choose between the shared and dedicated models. GetModel then builds the chosen type from the
 * stored comment, mapping info and source-control operation. Calling GetModel before SetModel
 * throws ArgumentException. A later SetModel call changes the choice for later GetModel calls.
 */
using System;
using System.Collections.Generic;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class CommitChangesFactory : ICommitChangesFactory
    {
        private readonly string m_comment;
        private ModelSet m_setModel;

        #region Ctor

        public CommitChangesFactory(string comment, IDatabaseMappingInfo dmi, ISourceControlOperation sourceControlOperation)
        {
            m_comment = comment;
            Dmi = dmi;

            SourceControlOperation = sourceControlOperation;
        }

        #endregion

        #region Private types

        /// <summary>
        /// The null state of m_setModel marks "not set yet", which a plain bool field could not
        /// express alongside the two choices.
        /// </summary>
        private class ModelSet
        {
            public ModelSet(bool isSharedModel)
            {
                IsSharedModel = isSharedModel;
            }

            #region Properties

            public bool IsSharedModel { get; }

            #endregion

        }

        #endregion

        /// <summary>
        /// Each call returns a new model instance, built for the given changes and
        /// committed-objects operation.
        /// </summary>
        public ICommitChangesToSourceControl GetModel(IList<ICommitPageObject> changesForSourceControl, ICommittedObjectsOperation committedObjectsOperation)
        {
            if (m_setModel == null)
                throw new ArgumentException("Database model has not been set.");

            if (m_setModel.IsSharedModel)
                return new CommitChangesToSourceControlShared(m_comment, changesForSourceControl, Dmi, committedObjectsOperation, SourceControlOperation);
            return new CommitChangesToSourceControlDedicated(
                m_comment, changesForSourceControl, Dmi, committedObjectsOperation, SourceControlOperation);
        }

        public void SetModel(bool isSharedModel)
        {
            m_setModel = new ModelSet(isSharedModel);
        }

        #region Properties

        public IDatabaseMappingInfo Dmi { get; }

        public ISourceControlOperation SourceControlOperation { get; }

        #endregion

    }
}
