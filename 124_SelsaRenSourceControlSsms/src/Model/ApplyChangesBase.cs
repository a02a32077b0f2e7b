/*
 * Carries out the database side of applying changes: it runs a synchronization script, updates
 * static data through a supplied updater, and commits the objects that are not static data through
 * an operation chosen by database model. The engines built by ApplyChangesToDatabaseFactory call
 * into it, passing their stored script and change list. ExecuteFullScript records any error text
 * that SyncExecutionErrors later exposes, and PrepareTablesWithStaticDataForUpdate sets
 * StaticDataSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.StaticData;
using SelsaRen.SourceControlInterfacesNativeWrapper;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class ApplyChangesBase: IApplyChangesBase
    {
        /// <summary>
        /// Stays null until ExecuteFullScript finds an error message, so SyncExecutionErrors
        /// returns null when the script ran without reported errors.
        /// </summary>
        private StringBuilder m_sbSyncExecutionErrors;
        private readonly CommittedObjectsOperationFactory m_committedObjectsOperationFactory;
        private readonly ISqlDatabase m_database;
        /// <summary>
        /// In label mode the static-data check always reports true, and this flag is also passed to
        /// the committed-objects operation.
        /// </summary>
        private readonly bool m_isLabelApplyingChanges;

        internal ApplyChangesBase(IDatabaseMappingInfo dmi, CommittedObjectsOperationFactory committedObjectsOperationFactory, ISqlDatabase database,
            bool isLabelApplyingChanges = false)
        {
            m_committedObjectsOperationFactory = committedObjectsOperationFactory;
            m_database = database;
            m_isLabelApplyingChanges = isLabelApplyingChanges;
            Dmi = dmi;
        }

        public IDatabaseMappingInfo Dmi { get; }

        public string SyncExecutionErrors => m_sbSyncExecutionErrors?.ToString();

        public bool StaticDataSelected { get; private set; }

        public void ExecuteFullScript(string syncScript, System.ComponentModel.ProgressChangedEventHandler databaseProgressChangedAction)
        {
            try
            {
                // The handler is attached before Execute so that progress reported while the
                // script runs reaches it.
                m_database.ProgressChanged += databaseProgressChangedAction;
                m_database.Execute(syncScript);
            }
            finally
            {
                // This runs in finally, so errors are collected and the database wrapper is
                // disposed even when Execute throws; a new message replaces any earlier one.
                string msg = m_database.CheckErrors();
                if (!string.IsNullOrEmpty(msg))
                {
                    m_sbSyncExecutionErrors = new StringBuilder(msg);
                }
                m_database.Dispose();
            }
        }

        public void UpdateStaticData(IStaticDataUpdater staticDataUpdater, ISetProgress2 setProgress)
        {
            LogHelper.LogInformation("Start update static data");
            // The connection string comes from the mapping info, and the progress callback is
            // wrapped in a SetProgressAdapter.
            staticDataUpdater.UpdateStaticData(Dmi.DatabaseInfo.ConnectionString, new SetProgressAdapter(setProgress));
            LogHelper.LogInformation("Finished updating static data");
        }

        public bool PrepareTablesWithStaticDataForUpdate(IList<ICommitPageObject> changesForDatabase)
        {
            if (m_isLabelApplyingChanges)
            {
                return true;
            }

            // All returns true on an empty list, so no changes also returns true; in both early
            // returns StaticDataSelected keeps its previous value.
            if (changesForDatabase.All(x => (long) x.ObjectType == (long) SqlObjectType.StaticData))
            {
                return true;
            }

            // Each static-data name is cut at " [Data]", so schema dbo with name "Customers
            // [Data]" gives "dbo.Customers". A name without that suffix makes IndexOf return -1,
            // and Substring then throws ArgumentOutOfRangeException.
            var staticDataNames = changesForDatabase
                .Where(cpo => (long) cpo.ObjectType == (long) SqlObjectType.StaticData)
                .Select(cpo => new {cpo, name = cpo.Name.Substring(0, cpo.Name.IndexOf(" [Data]", StringComparison.Ordinal))})
                .Select(a => a.cpo.Schema + "." + a.name).ToList();

            // This is true when a mixed list holds at least one static-data item.
            StaticDataSelected = staticDataNames.Any();

            return StaticDataSelected;
        }

        public void CommitObjects(IList<ICommitPageObject> changesForDatabase)
        {
            // Static data and items of type None are left out of the commit.
            var nonStaticDataObjects = changesForDatabase.Where(cpo =>
                (long) cpo.ObjectType != (long) SqlObjectType.StaticData &&
                (ulong) cpo.ObjectType != (ulong) SqlObjectType.None);

            // The operation depends on whether the database uses the shared model and on label
            // mode; it receives the mapping info and the filtered list.
            m_committedObjectsOperationFactory.
                CommittedObjectsOperation(Dmi.DatabaseSCConnectionInfo.DatabaseModel == Common.SC.DatabaseModel.SharedDatabaseModel, m_isLabelApplyingChanges)
                .CommittedOperation(Dmi, nonStaticDataObjects.ToList());
        }
    }
}
