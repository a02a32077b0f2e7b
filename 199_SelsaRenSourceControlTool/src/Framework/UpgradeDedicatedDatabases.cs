// The dedicated-model counterpart of UpgradeSharedDatabases (the add-in hands it the dedicated framework and its objects, shows its progress and reads the databases it had to turn the add-in off for).
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Wrapper;

namespace SelsaRen.SourceControlTool.Framework
{
    /// <summary>
    /// Creates the framework objects of the current version again for the dedicated databases.
    /// </summary>
    public class UpgradeDedicatedDatabases : UpgradeFramework
    {
        private readonly List<IScInfoWrapper> m_linkedDatabases;

        public UpgradeDedicatedDatabases(IEnumerable<IScInfoWrapper> linkedDatabases, ISqlDataContext sqlDataContext)
        {
            m_linkedDatabases = linkedDatabases.ToList();
        }

        public IFrameworkObjects DedicatedFramework { get; set; }

        public IEnumerable<IFrameworkObject> DedicatedFrameworkObjects { get; set; }

        public override List<string> InitializeSteps()
        {
            Steps.Add(UpgradingFramework);
            return base.InitializeSteps();
        }

        public override bool StartWork()
        {
            if (DedicatedFramework != null)
            {
                var dedicated = m_linkedDatabases.Where(db => db.SCInfo.ScConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel).ToList();
                ProgressUpdate.StartStep(dedicated.Count);
                try
                {
                    DedicatedFramework.CreateFrameworkObjects(false, DedicatedFrameworkObjects, new GenericObjectsCollection());
                    foreach (IScInfoWrapper db in dedicated)
                    {
                        db.FrameworkVersion = FrameworkVersion.NEW_FRAMEWORK_VERSION;
                        ProgressUpdate.SetProgress(-1);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(Properties.Resources.UPGRADE_FRAMEWORK_FAILED, ex);
                    foreach (IScInfoWrapper db in dedicated)
                        AddinDisabledForDatabase[db.Database] = true;
                }
            }

            ProgressUpdate.StartStep(0);
            return false;
        }
    }
}
