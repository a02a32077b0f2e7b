/*
 * Creates and lists branches through the TFS version-control client held by a shared
 * TFSControlImplementor. CreateBranch branches from ActualRepositoryPath, either at the latest
 * version or at a given changeset. If the target's team project is missing, it creates that
 * project and retries once, then marks the target as a branch object. Each read of BranchesList
 * queries the server for root branch objects. CurrentBranch is the implementor's
 * ActualRepositoryPath.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using Microsoft.TeamFoundation.VersionControl.Client;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.SourceControl.TFS
{
    public class TFSControlBranch : ISourceControlBranch
    {
        private const string PROJECT_TEMPLATE_AGILE = "adcc42ab-9882-485e-a3ed-7678f01f66bc";

        /// <summary>
        /// Supplies the VersionControl client, ActualRepositoryPath and Root used by every member.
        /// </summary>
        private readonly TFSControlImplementor m_implementor;

        public TFSControlBranch(TFSControlImplementor implementor)
        {
            m_implementor = implementor;
        }

        public ISourceControlResponse CreateBranch(string target, long sourceVersion, string comment, bool commitRemotely = false)
        {
            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse CreateBranch(string target, ISourceControlVersion version, string comment) [TFSControlBranch]");

            var response = new TFSControlResponse();
            try
            {
                var source = m_implementor.ActualRepositoryPath;

                var version = VersionSpec.Latest;
                // A sourceVersion of -1 selects the latest version. Any other value is narrowed to
                // int and used as a changeset number, so 42 branches from changeset 42.
                if (sourceVersion != -1)
                {
                    version = new ChangesetVersionSpec((int)sourceVersion);
                }

                try
                {
                    m_implementor.VersionControl.CreateBranch(source, target, version, null, comment, null, null, null);
                }
                catch (TeamProjectNotFoundException e)
                {
                    // For target "$/Db/1.0", removing "$/" and splitting on '/' gives the project
                    // name "Db". After creating it, the branch is attempted a second time.
                    Logger.Exception(e);

                    // in case the source control target in the following format: /dbName/dbVersion
                    // try to create the parent folder of the target (or /dbName)
                    var response2 = (m_implementor.Root as TFSControlFolder).AddProject(target.Replace("$/", "").Split('/')[0], "Create a new project", "Scrum");

                    // The project name is the first segment of the target after "$/". If creating
                    // it fails, that response is returned and no second branch attempt is made.
                    if (response2.IsError)
                    {
                        return response2;
                    }

                    m_implementor.VersionControl.CreateBranch(source, target, version, null, comment, null, null, null);
                }

                // set the version as the root for the branch
                try
                {
                    // A failure here is only logged, so the response still reports success for a
                    // branch whose folder was created.
                    m_implementor.VersionControl.CreateBranchObject(new BranchProperties(new ItemIdentifier(target)));
                }
                catch (System.Exception ex)
                {
                    Logger.Exception(ex);
                }

                response.AddSuccess(Properties.Resources.BRANCH_CREATED_SUCCESSFULLY);
            }
            catch (VersionControlException e)
            {
                // Only VersionControlException is turned into an error response; other exception
                // types leave the method.
                response.AddError(e.Message);
            }

            Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse CreateBranch(string target, ISourceControlVersion version, string comment) [TFSControlBranch]");

            return response;
        }

        /// <summary>
        /// Wraps the server item at ActualRepositoryPath in a TFSControlFolder, passing null as the
        /// third argument.
        /// </summary>
        private TFSControlFolder GetAbsoluteRepositoryRootPath()
        {
            var item = m_implementor.VersionControl.GetItem(m_implementor.ActualRepositoryPath);
            return new TFSControlFolder(item, m_implementor, null);
        }

        private List<string> GetAllBranches()
        {
            var branchesList = new List<string>();
            // Full recursion also returns branches nested under other branches. Branches whose
            // root item is deleted are dropped below.
            var branches = m_implementor.VersionControl.QueryRootBranchObjects(RecursionType.Full);
            foreach (var branch in branches)
            {
                if (branch.Properties.RootItem.IsDeleted)
                    continue;

                branchesList.Add(branch.Properties.RootItem.Item);
            }

            // The current path is put first when it is not a branch itself, for example a plain
            // folder, so the list always contains it.
            if (!branchesList.Contains(CurrentBranch))
            {
                branchesList.Insert(0, CurrentBranch);
            }
            return branchesList;
        }

        public List<string> BranchesList
        {
            get
            {
                return GetAllBranches();
            }
        }

        public string CurrentBranch
        {
            get
            {
                return m_implementor.ActualRepositoryPath;
            }
        }
    }

}
