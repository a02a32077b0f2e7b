using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Builds the model that commits database changes to source control and exposes the operation
    /// it uses.
    /// </summary>
    internal interface ICommitChangesFactory
    {
        /// <summary>
        /// Gets the model of the committing changes from the database -> source control.
        /// E.g. using one type of the source control tools (TFS)/
        /// </summary>
        /// <param name="changesForSourceControl">List of changes to be committed to source control.</param>
        ICommitChangesToSourceControl GetModel(IList<ICommitPageObject> changesForSourceControl
            , ICommittedObjectsOperation getOperations);

        /// <summary>
        /// Chooses between a shared and a per-database model before GetModel is called.
        /// </summary>
        void SetModel(bool isSharedModel);
        IDatabaseMappingInfo Dmi { get; }
        ISourceControlOperation SourceControlOperation { get; }
    }
}
