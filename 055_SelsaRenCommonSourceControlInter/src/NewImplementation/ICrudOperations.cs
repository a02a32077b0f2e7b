/*
 * Contract for adding, deleting and listing ProjectNode entries, where callers pass the node to
 * act on.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public interface ICrudOperations
    {
        /// <summary>
        /// Returns a ProjectNode; projectTemplateType may be left out and is then null.
        /// </summary>
        ProjectNode AddProject(ProjectNode projectNode, string newProjectName, string comment, string projectTemplateType = null);

        bool DeleteFolder(ProjectNode projectNode, bool force = false);

        bool DeleteProject(ProjectNode projectNode, bool force = false);

        List<ProjectNode> GetProjects();

        List<ProjectNode> GetSubfolders(ProjectNode projectNode);
    }
}
