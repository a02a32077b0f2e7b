using System;

namespace SelsaRen.SourceControlTool.Options
{
	/// <summary>
	/// Event arguments carrying the old and new repository working copy values.
	/// </summary>
	public class RepoWorkingCopyEventArgs : EventArgs
	{
		/// <summary>
		/// Both values are fixed at construction, so handlers all see the same old and new values;
		/// either may be null.
		/// </summary>
		private readonly string m_oldValueRepoWorkingCopy;
		private readonly string m_newValueRepoWorkingCopy;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="oldValueRepoWorkingCopy">Previous working copy value</param>
		/// <param name="repoWorkingCopy">New working copy value</param>
		public RepoWorkingCopyEventArgs(string oldValueRepoWorkingCopy, string repoWorkingCopy)
		{
			m_oldValueRepoWorkingCopy = oldValueRepoWorkingCopy;
			m_newValueRepoWorkingCopy = repoWorkingCopy;
		}

		/// <summary>
		/// Previous working copy value
		/// </summary>
		public string OldValueRepoWorkingCopy
		{
			get
			{
				return m_oldValueRepoWorkingCopy;
			}
		}

		/// <summary>
		/// New working copy value
		/// </summary>
		public string NewValueRepoWorkingCopy
		{
			get
			{
				return m_newValueRepoWorkingCopy;
			}
		}
	}//class
}//ns
