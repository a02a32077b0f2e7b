/*
 * Base for committing commit-page changes to source control. Subclasses stage each change through
 * the abstract AddChangeForCommit. The public overload records a change in ListOfCommittedChanges
 * only when staging succeeds, and otherwise clears a success flag held by the caller. Commit runs
 * the source-control commit only when that flag is still true, and calls RemoveCommittedObjects
 * only on a response that is neither an error nor a warning. CreateObjectMappingInfo turns a
 * commit-page object into an object mapping.
 */
using System;
using System.Collections.Generic;
using SelsaRen.SourceControlTool;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal abstract class CommitChangesBase: ICommitChangesToSourceControl
    {
        private readonly IDatabaseMappingInfo m_dmi;

        #region Ctor

        protected CommitChangesBase(string comment, IDatabaseMappingInfo dmi, IFileSystem fileSystem)
        {
            m_dmi = dmi;

            Comment = comment;
            // Repository availability is read once here. Later changes in the checker do not
            // affect this instance.
            RepoConnectionAvailable = dmi.RepoConnectionChecker.RepositoryConnectionAvailable;
            ListOfCommittedChanges = new List<ICommitPageObject>();
            FileOperations = fileSystem;
        }

        #endregion

        #region Abstract members

        public abstract ISourceControlResponse CommitChanges(ISetProgress2 set, int total);
        protected abstract void RemoveCommittedObjects();
        protected abstract ISourceControlResponse AddChangeForCommit(ISourceControlSystem result, 
            IList<string> paths, CommitChangeType changeType, string resolutionType);
        public abstract void Undo();

        #endregion

        #region Properties

        protected string Comment { get; }

        protected internal bool RepoConnectionAvailable { get; }

        protected IList<ICommitPageObject> ListOfCommittedChanges { get; }

        public IFileSystem FileOperations { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// When no copy failed, the source-control commit runs and its response is returned, even
        /// when that response is null, an error or a warning. In every case the step is finished
        /// before the method returns. When a copy failed, the step is closed with SetFinishStep and
        /// the incoming result is returned unchanged.
        /// </summary>
        public ISourceControlResponse Commit(bool successfulCopyToLocalRepo, ISourceControlSystem nsc, ISourceControlResponse result, IDatabaseMappingInfo dmi, ISetProgress2 set)
        {
            if (successfulCopyToLocalRepo)
            {
                set.SetStepWithCancellation();
                var res = nsc.CommitChanges(dmi.SourceControlPath, Comment, RepoConnectionAvailable, dmi.DatabaseSCConnectionInfo.TfsPolicyChecked);

                if (res != null && !res.IsError && !res.IsWarning)
                {
                    // Cleanup of committed objects happens only on a clean response. A warning or
                    // an error leaves them in place.
                    RemoveCommittedObjects();
                    set.FinishStepWithCancellation();
                    return res;
                }

                set.FinishStepWithCancellation();
                return res;
            }

            set.SetFinishStep();
            return result;
        }


        protected internal IObjectMappingInfo CreateObjectMappingInfo(ICommitPageObject cpo)
        {
            IObjectMappingInfo omi;

            // Unknown and All types are built directly from the schema and name, and the All case
            // also passes the object path. Every other type is looked up in the mapped objects.
            if (cpo.ObjectType == SqlObjClass.Unknown)
                omi = new ObjectMappingInfo(m_dmi, cpo.Schema, cpo.Name, SqlObjClass.Unknown, true);

            else if (cpo.ObjectType == SqlObjClass.All)
                omi = new ObjectMappingInfo(m_dmi, cpo.Schema, cpo.Name, SqlObjClass.All, cpo.ObjectPath);

            else
            {
                omi = m_dmi.MappedObjects.GetObjectMapping(cpo.ObjectType, cpo.Schema, cpo.Name);
                // The looked-up mapping is passed through NewName together with the current schema
                // and name, and the result of that call is returned.
                omi = m_dmi.NewName(omi, cpo.ObjectType, cpo.Schema, cpo.Name);
            }

            return omi;
        }


        protected internal ISourceControlResponse AddChangeForCommit(ISourceControlSystem nsc,
            IList<string> paths,
            ICommitPageObject cpo, CommitChangeType changeType,
            ref bool successfulCopyToLocalRepo)
        {
            // Passes the change's ResolutionType to the abstract overload that subclasses
            // implement.
            var response = AddChangeForCommit(nsc, paths, changeType, cpo.ResolutionType);

            // A null or error response clears the success flag and is returned, so the change
            // is never recorded as committed.
            if (response == null || response.IsError)
            {
                successfulCopyToLocalRepo = false;
                return response;
            }

            ListOfCommittedChanges.Add(cpo);
            return response;
        }

        #endregion

    }
}
