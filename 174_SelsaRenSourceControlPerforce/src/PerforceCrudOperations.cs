using Perforce.P4;
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.SourceControl.Perforce;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.SourceControl.Perforce.Properties;

namespace SelsaRen.SourceControl.Perforce
{
    internal class PerforceCrudOperations : ICrudOperations
    {
        #region Fields

        private PerforceControlImplementor m_perforceImplementor;
        private Repository m_repository;
        private IList<Depot> m_depots = new List<Depot>();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PerforceCrudOperations(PerforceControlImplementor perforceImplementor)
        {
            m_perforceImplementor = perforceImplementor;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Retrieves all projects/repositories
        /// </summary>
        public List<ProjectNode> GetProjects()
        {
            List<ProjectNode> projectNodes = new List<ProjectNode>();

            // Each call opens a new repository and replaces the previous one, so later calls to
            // AddProject and DeleteProject act on this connection.
            m_repository = new Repository(new Server(new ServerAddress(m_perforceImplementor.SourceControlConnectionInfo.Host)), true);
            m_repository.Connection.Client = new Client { Name = m_perforceImplementor.SourceControlConnectionInfo.Workspace };

            m_repository.Connection.UserName = m_perforceImplementor.SourceControlConnectionInfo.Username;
            // The connection must be open before Login, because Login sends the password over it.
            m_repository.Connection.Connect(null);
            m_repository.Connection.Login(m_perforceImplementor.SourceControlConnectionInfo.Password);
            // This list is kept so AddProject can refuse names that already exist.
            m_depots = m_repository.GetDepots();

            projectNodes.AddRange(m_depots.Select(depot => new PerforceProjectNode(depot)));
            return projectNodes;
        }

        /// <summary>
        /// Creates a new project/repository
        /// </summary>
        /// <param name="projectNode">The project tree node under which the new project will be added</param>
        /// <param name="newProjectName">The name of the project to be created</param>
        /// <param name="comment">The description of the new depot</param>
        /// <returns>A project node</returns>
        public ProjectNode AddProject(ProjectNode projectNode, string newProjectName, string comment, string tfsProjectType = null)
        {
            // Requires GetProjects to have run first, since it opens m_repository and fills
            // m_depots. The depot returned here serves as the spec that CreateDepot submits.
            Depot depot = m_repository.GetDepot(newProjectName);
            depot.Description = comment;

            // The check is case-insensitive and runs against the depot list cached by the last
            // GetProjects call, so a depot added since then is not seen here.
            if (m_depots.Any(d => d.Id.Equals(newProjectName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new Exception(string.Format(GUIStrings.DEPOT_ALREADY_EXISTS, newProjectName));
            }

            return new PerforceProjectNode(m_repository.CreateDepot(depot, new DepotCmdOptions(DepotCmdFlags.Input)));
        }

        /// <summary>
        /// Gets the subfolders under the selected repository/project node
        /// </summary>
        /// <param name="projectNode">The selected project tree node</param>
        /// <returns>A list of child repositories/projects</returns>
        public List<ProjectNode> GetSubfolders(ProjectNode projectNode)
        {
            // Callers get null rather than an empty list, because subfolders are not supported.
            return null;
        }

        /// <summary>
        /// Deletes a project. In the case of a main repository/project, the depot is removed
        /// </summary>
        /// <param name="projectNode">The selected project tree node</param>
        /// <returns>The status of the deletion action, Success or Failure</returns>
        public bool DeleteProject(ProjectNode projectNode, bool force)
        {
            // Only nodes built by this class hold a Depot; any other ProjectNode throws
            // InvalidCastException here.
            PerforceProjectNode node = (PerforceProjectNode)projectNode;

            // The force flag is not passed on, and true is returned only when DeleteDepot does not
            // throw.
            m_repository.DeleteDepot(node.Depot, new Options());

            return true;
        }

        /// <summary>
        /// Deletes a subfolder
        /// </summary>
        /// <param name="projectNode">The folder tree node</param>
        public bool DeleteFolder(ProjectNode projectNode, bool force)
        {
            return true;
        }

        #endregion Methods
    }

    public class PerforceProjectNode : Common.SourceControl.Interfaces.NewImplementation.ProjectNode
    {
        #region Properties

        /// <summary>
        /// The node shows the depot's name and uses its mapping as the path.
        /// </summary>
        public override string Text
        {
            get { return Depot.Id; }
        }

        public override string RelativePath
        {
            get { return Depot.Map; }
        }

        public Depot Depot { get; set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initiates an instance of the PerforceProjectNode
        /// </summary>
        /// <param name="depot">A Perforce depot</param>
        public PerforceProjectNode(Depot depot)
        {
            Depot = depot;
        }

        #endregion
    }

}
