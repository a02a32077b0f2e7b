using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Commit operation for Share database model and Branch share database model
    /// </summary>
    internal class CommittedObjectsOperationShared : ICommittedObjectsOperation
    {
        private readonly SsmsLibrary.ISsmsHelper m_ssmsHelper;
        private readonly bool m_isLabelApplying;
        private readonly ISqlDataContext m_sqlDataContext;

        public CommittedObjectsOperationShared(SsmsLibrary.ISsmsHelper ssmsHelper, bool isLabelApplying, ISqlDataContext sqlDataContext)
        {
            m_ssmsHelper = ssmsHelper;
            m_isLabelApplying = isLabelApplying;
            m_sqlDataContext = sqlDataContext;
        }

        /// <summary>
        /// Invoke for one commit
        /// </summary>
        /// <param name="dmi">Interface with database mapping info object</param>
        /// <param name="listOfCommittedChanges">Interface with committed objects items</param>
        public void CommittedOperation(IDatabaseMappingInfo dmi, IList<ICommitPageObject> listOfCommittedChanges)
        {
            // When a label is being applied the committed objects are only checked and the
            // monitored table and check-in records are left untouched.
            if (m_isLabelApplying)
            {
                Utility.ReturnAfterCheckingObjects(listOfCommittedChanges, dmi);
                return;
            }
            // Removal runs before the check-in insert, so an object committed while being edited
            // leaves the editing cache before its check-in row is written.
            RemoveCommittedObjectsFromMonitoredTable(dmi, listOfCommittedChanges);
            AddCommittedObjToObjectsTable(dmi, listOfCommittedChanges);
        }

        /// <summary>
        /// Remove committed objects from db monitored objects table
        /// </summary>
        /// <param name="dmi">Interface with database mapping info object</param>
        /// <param name="listOfCommittedChanges">Interface with committed objecs items</param>
        private void RemoveCommittedObjectsFromMonitoredTable(IDatabaseMappingInfo dmi, IList<ICommitPageObject> listOfCommittedChanges)
        {
            try
            {
                foreach (ICommitPageObject cpo in listOfCommittedChanges)
                {
                    // Objects with no mapping in this database are skipped rather than treated as
                    // an error.
                    IObjectMappingInfo omiToSearch = dmi.MappedObjects.GetObjectMapping(cpo.ObjectType, cpo.Schema, cpo.Name);
                    if (omiToSearch != null)
                        Utility.CacheCore.RemoveObjBeingEditedAfterCommit(dmi, omiToSearch);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException(@"RemoveCommittedObjectsFromMonitoredTable: ", ex);
                // The exception is logged and rethrown, so the check-in step is not reached when a
                // removal fails.
                throw;
            }
        }

        /// <summary>
        /// Add committed objects to db monitored objects table
        /// </summary>
        /// <param name="dmi">Interface with database mapping info object</param>
        /// <param name="listOfCommittedChanges">Interface with committed objects items</param>
        private void AddCommittedObjToObjectsTable(IDatabaseMappingInfo dmi, IEnumerable<ICommitPageObject> listOfCommittedChanges)
        {
            foreach (ICommitPageObject cpo in listOfCommittedChanges)
            {
                // Filter by object type to prevent inserting broken object entries in checkout table.
                // Table and table-data objects are a special case, because they do not have a script on their own,
                // which means that their metadata objects are queried as object-type Unknown.
                if (cpo.ObjectType != SqlObjClass.Unknown)
                {
                    // Each qualifying object is checked in separately against the mapped database
                    // name; an empty list makes no calls.
                    m_ssmsHelper.CheckInQuery(m_sqlDataContext, cpo, dmi.DatabaseInfo.DatabaseName);
                }
            }
        }
    }
}
