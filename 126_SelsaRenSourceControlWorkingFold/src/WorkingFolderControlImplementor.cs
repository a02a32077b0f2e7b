/*
 * Connects the source-control layer to a plain working folder. Login stores only the local
 * repository path and the "repository" connection value. CreateRoot builds the root folder item
 * from that value, and Logout clears the stored connection values. Labels and branches are
 * reported as unsupported, branch and merge objects are null, and setting LocalPath also passes
 * the path to the root folder when one exists.
 */
using System.Collections.Generic;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.WorkingFolder
{
	public class WorkingFolderControlImplementor : SourceControlImplementor
	{

		#region Properties

		private string m_username;
		private string m_password;
		private string m_repository;
		private string m_url;
		private string m_localPath;
		/// <summary>
		/// Comments have no practical length limit.
		/// </summary>
		private const int COMMENT_MAX_LENGTH = int.MaxValue;

		public string Repository
		{
			get { return m_repository; }
			set
			{
				m_repository = value;
			}
		}

		public override string LocalPath
		{
			get { return m_localPath; }
			// The root is updated before the field is stored, and only when Root is not null.
			set
			{
				if (Root != null)
				{
					Root.SetLocalPath(value, true);
				}
				m_localPath = value;
			}
		}

		public override string LoginName
		{
			get { return m_username; }
		}

		public override bool IsLabelsSupported
		{
			get { return false; }
		}

		public override int CommentMaxLength
		{
			get { return COMMENT_MAX_LENGTH; }
		}

		public override string Activebranch { get; set; }

		public override string Version
		{
			// Reports this implementor's assembly version.
			get { return typeof(WorkingFolderControlImplementor).Assembly.GetName().Version.ToString(); }
		}

		public override List<string> BranchesList
		{
			get { return new List<string>(); }
		}
		#endregion

		#region Abstract methods

		/// <summary>
		/// No credentials are checked. An InvalidArgumentException raised while reading the
		/// "repository" parameter is turned into an AuthenticationException.
		/// </summary>
		protected override void Login(ConnectionParameters connectionParameters, string localRepositoryPath, bool connectToRemote, int timeout = 10, bool browse = false, bool file=false, bool ssh=false)
		{
			try
			{
				m_localPath = localRepositoryPath;
				Repository = connectionParameters.GetValue("repository");
			}
			catch (InvalidArgumentException ex)
			{
				throw new AuthenticationException(Properties.Resources.WFCOULDNTLOGINMISSINGPARAM, ex);
			}
		}

		protected override ISourceControlFolder CreateRoot()
		{
			// The repository value becomes the root item's path, with no parent; the cast yields
			// null if the created item is not a folder.
			return WorkingFolderControlItem.CreateInstance(Repository, null, this) as ISourceControlFolder;
		}

		protected override ISourceControlChangeSet CreateChangeset()
		{
			return new WorkingFolderControlChangeSet(this);
		}

		protected override ISourceControlBranch CreateBranch()
		{
			// A plain folder has no branches.
			return null;
		}

		protected override ISourceControlMerge CreateMerge()
		{
			return null;
		}

		public override void Logout()
		{
			// m_localPath and Activebranch are left unchanged.
			m_username = string.Empty;
			m_password = string.Empty;
			m_url = string.Empty;
			Repository = string.Empty;
        }

        #endregion

    }
}
