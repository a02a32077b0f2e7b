/*
 * Base class for availability checks. It caches the outcome of a subclass's CheckStatus and links
 * each status to an optional parent, so a database-server-machine chain can be checked upward.
 */
using SelsaRen.Monitor.Shared.Classes;

namespace SelsaRen.Monitor.Crd.Api
{
	public abstract class SourceStatus
	{
		private bool? m_sourceAvaiable;
		protected SourceStatus m_parentSource;
		
		protected SourceStatus()
		{

		}
		public abstract bool CheckStatus();

		public bool IsSourceAvaiable(bool forcecheck = false)
		{
			// The first call runs CheckStatus; later calls reuse the cached value unless
			// forcecheck is set. An exception from CheckStatus is cached as false.
			if (m_sourceAvaiable.HasValue && !forcecheck)
				return m_sourceAvaiable.Value;

			try
			{
				m_sourceAvaiable = CheckStatus();
			}
			catch
			{
				m_sourceAvaiable = false;
			}

			return m_sourceAvaiable.Value;
		}

		public virtual bool IsParentAvaiable(bool forcecheck = false)
		{
			if (m_parentSource == null)
				return true;
			else
				return m_parentSource.IsSourceAvaiable(forcecheck) && m_parentSource.IsParentAvaiable(forcecheck);
		}

		public void InvalidateSource()
		{
			// Only a status already checked is set to false; an unchecked one stays null, so its
			// next call still runs CheckStatus. A false value sticks until a forced check.
			if (m_sourceAvaiable != null)
				m_sourceAvaiable = false;
		}
	}
}
