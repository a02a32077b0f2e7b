using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.Models;
using SelsaRen.SourceControl.TFS.TeamProject;
using Microsoft.TeamFoundation.Core.WebApi;
using Microsoft.TeamFoundation.SourceControl.WebApi;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.VisualStudio.Services.Client;
using Microsoft.VisualStudio.Services.Common;
using Microsoft.VisualStudio.Services.Operations;
using Microsoft.VisualStudio.Services.WebApi;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IOHelper = SelsaRen.Common.SourceControl.Helpers.IOHelper;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Implements crud operations on items in TFS source control
    /// </summary>
    public class TFSCrudOperations : ICrudOperations
    {
        // Member variables

        private TFSControlImplementor m_tfsImplementor;

        /// <summary>
        /// Creates new TFSCrudOperations instance
        /// </summary>
        /// <param name="tfsImplementor"></param>
        public TFSCrudOperations(TFSControlImplementor tfsImplementor)
        {
            m_tfsImplementor = tfsImplementor;
        }

        /// <summary>
        /// Returns root level of a project in TFS
        /// </summary>
        /// <returns>All projects located in the root level</returns>
        public List<ProjectNode> GetProjects()
        {
            // Cleared before Login so the flag afterwards shows whether this call created the
            // workspace. Only then is the mapping removed below.
            m_tfsImplementor.WorkspaceCreated = false;
            m_tfsImplementor.Login();
            // OneLevel returns the queried folder itself as the first item, followed by its direct
            // children.
            var items = m_tfsImplementor.Server.GetClient<TfvcHttpClient>().GetItemsAsync("$/", VersionControlRecursionType.OneLevel).Result;

            var projects = new List<ProjectNode>();

            // Start 'for' loop from 1 since GetItemsAsync still returns path to the collection which the TFS server(not needed)
            for (int i = 1; i < items.Count; i++)
            {
                // Entries whose path is a deleted-item marker are skipped, so they never show up
                // as projects.
                if (!IsItemDeleted(items[i]))
                {
                    var item = items[i];
                    projects.Add(new TFSProjectNode(item.Path));
                }
            }

            // A workspace that already existed before this call is left mapped.
            if (m_tfsImplementor.WorkspaceCreated)
            {
                m_tfsImplementor.RemoveMapping();
            }
            return projects;
        }

        /// <summary>
        /// Creates new project as a root project folder or adds new folder to current project node
        /// </summary>
        /// <param name="projectNode">If project node is RootProjectNode then new root project will be created, otherwise new folder will be created unser given project node</param>
        /// <param name="newProjectName">Name of new root project or new folder</param>
        /// <param name="comment">Folder creation comment</param>
        /// <param name="projectTemplateTypeName">Specify template which will be used when creating new project. If null, then Agile template will be used, which is standard TFS project template</param>
        /// <returns></returns>
        public ProjectNode AddProject(ProjectNode projectNode, string newProjectName, string comment, string projectTemplateTypeName = null)
        {
            var type = GetProjectType(projectTemplateTypeName);
            var creationModel = new VsoTeamProject(newProjectName, comment, type);
            var teamProject = creationModel.TeamProject;

            // A root node creates a server-side team project. Any other node creates a
            // source-control folder beneath it.
            if (projectNode is RootProjectNode)
            {
                // Returns null when the queued creation finishes without success. A timeout throws
                // from WaitForOperation instead.
                if (TryCreateTeamProject(teamProject, new VssClientCredentials()))
                {
                    return new TFSProjectNode("$/" + newProjectName);
                }
            }
            else
            {
                return CreateNewFolder(projectNode, newProjectName, comment);
            }

            return null;
        }

        /// <summary>
        /// Returns project template type enum which will be used for project creation
        /// </summary>
        /// <param name="projectTemplateType">Project template name</param>
        /// <returns></returns>
        private ProjectTemplateType GetProjectType(string projectTemplateType)
        {
            // Matching is case-sensitive. Null and any unrecognised name fall back to Agile.
            switch (projectTemplateType)
            {
                case "Agile":
                    return SelsaRen.SourceControl.TFS.TeamProject.ProjectTemplateType.Agile;
                case "CMMI":
                    return SelsaRen.SourceControl.TFS.TeamProject.ProjectTemplateType.CMMI;
                case "Scrum":
                    return SelsaRen.SourceControl.TFS.TeamProject.ProjectTemplateType.Scrum;
                default:
                    return SelsaRen.SourceControl.TFS.TeamProject.ProjectTemplateType.Agile;
            }
        }

        /// <summary>
        /// Returns all subfolders(ProjectNodes) for the specified project node
        /// </summary>
        /// <param name="projectNode">The specified project node</param>
        /// <returns></returns>
        public List<ProjectNode> GetSubfolders(ProjectNode projectNode)
        {
            var projectNodes = new List<ProjectNode>();

            var currentTFSNode = (TFSProjectNode)projectNode;
            var projNodes = GetProjectNodes(currentTFSNode.RelativePath);

            for (int i = 0; i < projNodes.Count; i++)
            {
                var projNode = (TFSProjectNode)projNodes[i];
                projectNodes.Add(new TFSProjectNode(projNode.RelativePath));
            }

            return projectNodes;
        }

        /// <summary>
        /// Deletes project under the current project node
        /// </summary>
        /// <param name="projectNode">The project node containing the project to be deleted</param>
        /// <param name="force">(Not used in TFS) Value indicating whether deletion must be forced - including read only script files in the project</param>
        /// <returns></returns>
        public bool DeleteProject(ProjectNode projectNode, bool force)
        {
            // Text is the last path segment, so this deletes the team project with that name. The
            // force flag is ignored.
            return DeleteProject(new VssClientCredentials(), projectNode.Text);
        }

        /// <summary>
        /// Deletes project under the current project node
        /// </summary>
        /// <param name="integratedCredentials">The VisualStudio client credentials</param>
        /// <param name="projectName">Project title to be deleted</param>
        /// <returns>Value indicating whether the project deletion is successful</returns>
        private bool DeleteProject(VssClientCredentials integratedCredentials, string projectName)
        {
            VssConnection connection = new VssConnection(m_tfsImplementor.VersionControl.TeamProjectCollection.Uri, integratedCredentials);
            var projectClient = connection.GetClient<ProjectHttpClient>();
            var project = projectClient.GetProject(projectName).Result;

            // Deletion is only queued here. The server does the work asynchronously, so its
            // outcome has to be polled.
            var operation = projectClient.QueueDeleteProject(project.Id).Result;
            Guid operationId = operation.Id;

            // Polls every 2 seconds for up to 30 seconds. Task.Run keeps the awaits off the
            // caller's context before blocking on Result.
            var resOp = Task.Run(() => this.WaitForOperation(connection, operationId, 2, 30)).Result;
            // An operation that completed with any status other than Succeeded, such as Failed or
            // Cancelled, yields false.
            return resOp.Status == OperationStatus.Succeeded;
        }

        /// <summary>
        /// Deletes folder from the source control under the current project node
        /// </summary>
        /// <param name="projectNode">The project node containing the folder to be deleted</param>
        /// <param name="force">(Not used in TFS) Value indicating whether deletion must be forced - including read only script files in the project</param>
        /// <returns>Returns true if the deletion was successful, otherwise false</returns>
        public bool DeleteFolder(ProjectNode projectNode, bool force)
        {
            try
            {
                var currentTFSNode = (TFSProjectNode)projectNode;

                // The configured local root is the mapping target for the folder being deleted.
                var localFolderPath = m_tfsImplementor.SourceControlConnectionInfo.LocalRootPath;

                MapAndGet(currentTFSNode.RelativePath, localFolderPath);

                // Removes the parent directory of the local root from disk before the delete is
                // pended, but only when this call created the workspace.
                if (m_tfsImplementor.WorkspaceCreated)
                {
                    SelsaRen.Common.SourceControl.Helpers.IOHelper.DeleteDirectory(System.IO.Path.GetDirectoryName(localFolderPath), true);
                }

                // The project or folder will be cleared up after the changes are checked in
                m_tfsImplementor.Workspace.PendDelete(localFolderPath);
                PendingChange[] pendingChanges = m_tfsImplementor.Workspace.GetPendingChanges(localFolderPath);
                m_tfsImplementor.Workspace.CheckIn(pendingChanges, SelsaRen.Common.SourceControl.Properties.GUIStrings.DELETE_PROJECT);

                // Only a workspace created during MapAndGet is unmapped again.
                if (m_tfsImplementor.WorkspaceCreated)
                {
                    m_tfsImplementor.RemoveMapping();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tries to create new Visual studio team project (server-side only)
        /// </summary>
        /// <param name="teamProject"></param>
        /// <param name="integratedCredentials"></param>
        /// <returns></returns>
        private bool TryCreateTeamProject(Microsoft.TeamFoundation.Core.WebApi.TeamProject teamProject, VssClientCredentials integratedCredentials)
        {
            var credentials = integratedCredentials;
            var connection = new VssConnection(
                m_tfsImplementor.VersionControl.TeamProjectCollection.Uri,
                credentials);

            ProjectHttpClient projectClient = connection.GetClient<ProjectHttpClient>();

            var operation = projectClient.QueueCreateProject(teamProject).Result;
            // Project creation is polled every 5 seconds, with the same 30 second limit as
            // deletion.
            var resOp = Task.Run(() => this.WaitForOperation(connection, operation.Id, 5, 30)).Result;
            return resOp.Status == OperationStatus.Succeeded;
        }

        /// <summary>
        /// Awaits operation. If the operation is not finished within the maximum waiting time then exception is thrown
        /// </summary>
        /// <param name="Context">Connection to TFS</param>
        /// <param name="operationId">Operation id</param>
        /// <param name="interavalInSec">Waiting time</param>
        /// <param name="maxTimeInSeconds">Maximum waiting time that script method should do</param>
        /// <returns></returns>
        private async Task<Operation> WaitForOperation(VssConnection Context, Guid operationId, int interavalInSec = 5, int maxTimeInSeconds = 60)
        {
            var operationsClient = Context.GetClient<OperationsHttpClient>();
            // The loop always polls at least once and checks the deadline only after each delay.
            // With a 5 second interval and a 30 second limit it polls at about 0, 5, …, 30
            // seconds, which is 7 polls, and throws at about 35 seconds.
            var start = DateTime.Now;
            var expiration = start.AddSeconds(maxTimeInSeconds);
            Operation operation;
            do
            {
                operation = await operationsClient.GetOperation(operationId);
                // Completed covers success and failure alike. The caller inspects Status.
                if (operation.Completed) return operation;
                await Task.Delay(interavalInSec * 1000);
            }
            while (DateTime.Now <= expiration);

            throw new Exception(string.Format(Properties.GUIStrings.OPERATION_DIDNT_COMPLETE, maxTimeInSeconds));
        }

        /// <summary>
        /// Gets all subfolder in the specified relative path
        /// </summary>
        /// <param name="relativePath">The specified relative path in TFS source control</param>
        /// <returns>List of TFS project node objects found in te specified relative path</returns>
        private List<ProjectNode> GetProjectNodes(string relativePath)
        {
            var list = new List<ProjectNode>();

            try
            {
                var itemClient = m_tfsImplementor.Server.GetClient<TfvcHttpClient>();

                // The trailing slash makes the query address the folder's contents.
                string path = relativePath + '/';

                var items = itemClient.GetItemsAsync(path, VersionControlRecursionType.OneLevel).Result;

                for (int i = 1; i < items.Count; i++) // Start 'for' loop from 1 since GetItemsAsync still returns path to the collection which the TFS server(not needed)
                {
                    var item = items[i];

                    // Files are skipped, so only folders become project nodes.
                    if (item.IsFolder)
                    {
                        list.Add(new TFSProjectNode(item.Path));
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                // Logged here and rethrown, so callers still see the failure.
                Logger.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Determines whether the item is deleted.
        /// The items which are deleted returns $/D[number for collection][random Guid] as a path
        /// </summary>
        /// <param name="item">The TFS item</param>
        /// <returns>True if item is deleted otherwise false</returns>
        private static bool IsItemDeleted(TfvcItem item)
        {
            // TrimStart strips any leading run of '$', '/' and 'D' characters, not the literal
            // prefix. The item counts as deleted when the remainder parses as a GUID.
            return Guid.TryParse(item.Path.TrimStart("$/D".ToCharArray()), out Guid itemId);
        }

        /// <summary>
        /// Creates new subfolder under the specified project node
        /// </summary>
        /// <param name="projectNode">Project node under where subfolder will be created</param>
        /// <param name="newProjectName">Folder name</param>
        /// <param name="comment">Comment used for folder creation action</param>
        /// <returns></returns>
        private ProjectNode CreateNewFolder(ProjectNode projectNode, string newProjectName, string comment)
        {
            var currentTFSNode = (TFSProjectNode)projectNode;

            var localFolderPath = m_tfsImplementor.SourceControlConnectionInfo.LocalRootPath;
            // The new folder is created inside the local root, which is mapped to the parent
            // node's server path.
            var newFolderPath = System.IO.Path.Combine(localFolderPath, newProjectName);

            // Mapping and getting must come first. Otherwise PendAdd would reference a path
            // outside the workspace.
            MapAndGet(currentTFSNode.RelativePath, localFolderPath);

            System.IO.Directory.CreateDirectory(newFolderPath);

            m_tfsImplementor.Workspace.PendAdd(newFolderPath);
            PendingChange[] pendingChanges = m_tfsImplementor.Workspace.GetPendingChanges(newFolderPath);

            // With no comment given the default reads, for example, "Added Sub to $/Proj".
            if (string.IsNullOrEmpty(comment))
            {
                comment = "Added " + newProjectName + " to " + currentTFSNode.RelativePath;
            }

            m_tfsImplementor.Workspace.CheckIn(pendingChanges, comment);

            // Cleanup of the mapping and the local files only happens when this call created the
            // workspace.
            if (m_tfsImplementor.WorkspaceCreated)
            {
                m_tfsImplementor.RemoveMapping();

                SelsaRen.Common.SourceControl.Helpers.IOHelper.DeleteDirectory(System.IO.Path.GetDirectoryName(localFolderPath), true);
            }

            // The returned node's path is built locally as parent path + "/" + name, without a
            // further server query.
            return new TFSProjectNode(currentTFSNode.RelativePath + "/" + newProjectName);
        }

        /// <summary>
        /// Maps a relative TFS path to a local TFS path and get the latest source code from it
        /// </summary>
        /// <param name="relativePath">Relative path</param>
        /// <param name="localPath">Local path</param>
        private void MapAndGet(string relativePath, string localPath)
        {
            // Resets the flag so that Login records whether it creates a new workspace for this
            // operation.
            m_tfsImplementor.WorkspaceCreated = false;
            m_tfsImplementor.Login();

            m_tfsImplementor.Workspace.Map(relativePath, localPath);

            // Gets only the folder and its direct children at the latest version, not the whole
            // subtree.
            var objGetReq = new GetRequest(
                    new ItemSpec(
                        relativePath,
                        RecursionType.OneLevel),
                    LatestVersionSpec.Instance);

            var objGetOptions = GetOptions.GetAll;
            m_tfsImplementor.Workspace.Get(objGetReq, objGetOptions);
        }
    }
}
