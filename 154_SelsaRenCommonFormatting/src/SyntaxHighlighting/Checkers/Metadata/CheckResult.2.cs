using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Contains result of checking single item <see cref="TokenCheck"/>  for existence in metadata.
	/// </summary>
	internal class CheckResult
	{
		/// <summary>
		/// Success results carry a null database list, so callers must read NotLoadedDatabases only
		/// on failure.
		/// </summary>
		private readonly bool m_isSucceeded;
		/// <summary>
		/// Gets list of databases which wasn't yet loaded and for which check should be performed after database will be loaded.
		/// </summary>
		private readonly IEnumerable<string> m_notLoadedDatabases;

		private CheckResult(bool isSucceeded, IEnumerable<string> notLoadedDatabases)
		{
			m_isSucceeded = isSucceeded;
			m_notLoadedDatabases = notLoadedDatabases;
		}

		public bool IsSucceeded
		{
			get { return m_isSucceeded; }
		}

		/// <summary>
		/// Gets list of databases which wasn't yet loaded and for which check should be performed after database will be loaded.
		/// </summary>
		/// <value>The not loaded databases list.</value>
		public IEnumerable<string> NotLoadedDatabases
		{
			get { return m_notLoadedDatabases; }
		}

		/// <summary>
		/// Creates <see cref="CheckResult"/> failed result.
		/// </summary>
		/// <param name="notLoadedDatabases">The not loaded databases list.</param>
		/// <returns></returns>
		public static CheckResult CreateFailedResult(IEnumerable<string> notLoadedDatabases)
		{
			// A failed result may list databases whose metadata is not loaded yet, so the check
			// can be retried once they load.
			return new CheckResult(false, notLoadedDatabases);
		}

		/// <summary>
		/// Creates <see cref="CheckResult"/> succeeded result.
		/// </summary>
		/// <returns></returns>
		public static CheckResult CreateSucceededResult()
		{
			// Success never carries databases, so the list is null.
			return new CheckResult(true, null);
		}
	}
}
