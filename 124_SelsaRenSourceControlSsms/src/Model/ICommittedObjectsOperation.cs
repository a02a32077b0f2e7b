/*
 * Callback contract that acts on the committed page objects of one mapped database.
 */
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal interface ICommittedObjectsOperation
    {
        void CommittedOperation(IDatabaseMappingInfo dmi, IList<ICommitPageObject> listOfCommittedChanges);
    }
}
