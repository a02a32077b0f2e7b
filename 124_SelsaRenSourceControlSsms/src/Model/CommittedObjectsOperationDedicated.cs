/*
 * Dedicated-model committed-objects operation: for each committed entry, it passes the object
 * type, schema, name and mapping info to
 * SsmsCommandTarget.RemoveCommittedObjectsFromMonitoredTable, one call per entry, in list order.
 */
using System.Collections.Generic;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControl.Ssms.WrapperClasses;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class CommittedObjectsOperationDedicated : ICommittedObjectsOperation
    {
        private void RemoveCommittedObjectsFromMonitoredTable(IDatabaseMappingInfo dmi, IEnumerable<ICommitPageObject> listOfCommittedChanges)
        {
            foreach (ICommitPageObject committedObject in listOfCommittedChanges)
            {
                SsmsCommandTarget.RemoveCommittedObjectsFromMonitoredTable(committedObject.ObjectType, committedObject.Schema, committedObject.Name, dmi);
            }
        }

        public void CommittedOperation(IDatabaseMappingInfo dmi, IList<ICommitPageObject> listOfCommittedChanges)
        {
            RemoveCommittedObjectsFromMonitoredTable(dmi, listOfCommittedChanges);
        }
    }
}
