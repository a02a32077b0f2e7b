using Mercurial;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.Properties;
using ProjectNode = SelsaRen.Common.SourceControl.Interfaces.NewImplementation.ProjectNode;
using SelsaRen.SourceControl.Mercurial;

namespace SelsaRen.SourceControl.Mercurial
{
	public class MercurialCrudOperations : ICrudOperations
	{
		#region private variables
		private const string HGIGNORE = ".hgignore";
		private MercurialControlImplementor m_mercurialImplementor;
		private SourceControlConnectionInfo m_connectionInfo;
		private CommitCommand m_commit;
		#endregion private variables

		#region constructors

		public MercurialCrudOperations(MercurialControlImplementor mercurialImplementor)
		{
			m_mercurialImplementor = mercurialImplementor;
			m_connectionInfo = mercurialImplementor.SourceControlConnectionInfo;
			// The author is fixed at construction, so a later change to Username in the connection
			// info is not picked up.
			m_commit = new CommitCommand() { OverrideAuthor = m_connectionInfo.Username };
		}

		#endregion constructors

		#region public methods

		/// <summary>
		/// Retrieves root projects from item selection dialog
		/// </summary>
		/// <returns>Root project collection</returns>
		public List<ProjectNode> GetProjects()
		{
			//ignore .hg folder which is by default created in repository
			List<string> paths = Directory.GetDirectories(m_connectionInfo.LocalRootPath).ToList();
			// Only the first path containing ".hg" is removed, and Contains matches anywhere in
			// the full path, so a project folder such as "my.hgdata" (or a root path containing
			// ".hg") can be dropped instead of the metadata folder. Remove(null) is a no-op when
			// nothing matches.
			paths.Remove(paths.Find(x => x.Contains(".hg")));

			return CreateProjectNodes(paths);
		}

		#endregion public methods

		#region private methods

		/// <summary>
		/// Creates project collection from given path collection
		/// </summary>
		/// <param name="paths">Path collection</param>
		/// <returns>Project collection</returns>
		private List<ProjectNode> CreateProjectNodes(List<string> paths)
		{
			List<ProjectNode> precords = new List<ProjectNode>();
			foreach (string path in paths)
			{
				precords.Add(new MercurialProjectNode(path));
			}

			return precords;
		}

		/// <summary>
		/// Checks if there are any incoming changes
		/// </summary>
		/// <returns>TRUE if there are changes, FALSE otherwise</returns>
		private bool HasChanges()
		{
			IncomingCommand hgIncomingCommand = new IncomingCommand();

			m_mercurialImplementor.AuthenticateCommand(hgIncomingCommand);
			return m_mercurialImplementor.GetRepository.Incoming(hgIncomingCommand).Any();
		}

		/// <summary>
		/// Adds project (folder) to repository
		/// </summary>
		/// <param name="newProjectName">Name of a new project</param>
		/// <param name="comment">Comment for this action</param>
		public ProjectNode AddProject(ProjectNode projectNode, string newProjectName, string comment, string tfsProjectType = null)
		{
			string projPath = Path.Combine(m_connectionInfo.LocalRootPath, projectNode.RelativePath, newProjectName);

			//check if folder already exists
			if (Directory.Exists(projPath))
			{
				// Checked before creating anything, so an existing folder is never overwritten or
				// committed again.
				throw new Exception(string.Format(GUIStrings.FOLDER_ALREADY_EXISTS, newProjectName));
			}

			//create physical folder
			Directory.CreateDirectory(projPath);

			//create empty .hgignore file
			File.Create(Path.Combine(projPath, HGIGNORE)).Dispose();

			AddCommand hgAddCommand = new AddCommand();
			//add our new folder to the repository
			hgAddCommand.Paths.Add(projPath);
			m_mercurialImplementor.GetRepository.Add(hgAddCommand);

			//create default comment if not specified
			if (string.IsNullOrEmpty(comment))
			{
				comment = "Add folder " + newProjectName;
			}

			//commit changes
			List<CommitObject> collection = new List<CommitObject>
			{
				new CommitObject { CommitChangeType = CommitChangeType.Add, RelativePath = Path.Combine(projectNode.RelativePath, newProjectName) },
			};

			// CommitChanges reads RelativeProjectPath, so it is cleared first; the CommitObject
			// paths here are relative to the repository root.
			m_connectionInfo.RelativeProjectPath = string.Empty;
			// On a failed commit the folder is deleted and an exception is thrown.
			if (!m_mercurialImplementor.CommitChanges(collection, comment))
			{
				//remove projPath folder in case that commit fails
				IOHelper.DeleteDirectory(projPath);
				throw new Exception("Commit of folder " + newProjectName + " failed.");
			}

			return new MercurialProjectNode(projPath);
		}

		public List<ProjectNode> GetSubfolders(ProjectNode projectNode)
		{
			// Throws InvalidCastException unless the node was created by this class.
			List<string> paths = Directory.GetDirectories(((MercurialProjectNode)projectNode).FullPath).ToList();

			return CreateProjectNodes(paths);
		}

		/// <summary>
		/// Deletes project (folder) from repository
		/// </summary>
		/// <param name="folderName">Folder to be deleted</param>
		public bool DeleteProject(ProjectNode projectNode, bool force)
		{
			return Delete(projectNode.RelativePath);
		}

		/// <summary>
		/// Deletes folder from repository
		/// </summary>
		/// <param name="folderName">Folder to be deleted</param>
		public bool DeleteFolder(ProjectNode projectNode, bool force)
		{
			return Delete(projectNode.RelativePath);
		}

		private bool Delete(string folderName)
		{
			//delete folder from repository
			RemoveCommand removeCommand = new RemoveCommand();
			// The path is relative; Mercurial resolves it against the repository's working
			// directory, not LocalRootPath.
			removeCommand.Paths.Add(folderName);
			m_mercurialImplementor.GetRepository.Remove(removeCommand);

			//commit changes
			List<CommitObject> collection = new List<CommitObject>
			{
				new CommitObject { CommitChangeType = CommitChangeType.Delete, RelativePath = folderName },
			};

			// Same reset as in AddProject, so the commit is resolved against the repository root.
			m_connectionInfo.RelativeProjectPath = string.Empty;
			return m_mercurialImplementor.CommitChanges(collection, GUIStrings.DELETE_PROJECT);
		}
		#endregion private methods
	}

	public class MercurialProjectNode : ProjectNode
	{
		public MercurialProjectNode(string path)
		{
			FullPath = path;
		}

		public string FullPath { get; }

		/// <summary>
		/// FileInfo.Name returns the last path segment, e.g. "C:\repo\Sales" gives "Sales".
		/// </summary>
		public override string Text => new FileInfo(FullPath).Name;
	}
}
