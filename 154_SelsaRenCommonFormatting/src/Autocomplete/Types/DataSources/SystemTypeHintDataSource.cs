/*
 * Exposes the system type hints of a shared CustomHintDataSource only while the server version is
 * at least the version given at construction. When that state flips, it raises Deleted or Added
 * events carrying that source's hints.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class SystemTypeHintDataSource : HintDataSource
    {
        private readonly CustomHintDataSource m_dataSource;
        private readonly int m_version;

        private bool m_allowed = true;

        internal SystemTypeHintDataSource(int inVersion, CustomHintDataSource inDataSource)
        {
            m_version = inVersion;
            m_dataSource = inDataSource;
        }

        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            // Like StaticMethodHintDataSource, this sets m_allowed back to true when a server at or
            // above m_version is seen, so the types are hidden only while a lower version is in use.
            if (dbDescription != null && dbDescription.ServerVersion < m_version)
            {
                m_allowed = false;
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, m_dataSource.Hints));
            }
            else if (dbDescription != null && !m_allowed)
            {
                m_allowed = true;
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, m_dataSource.Hints));
            }

            return null;
        }

        public override IEnumerable<IHint> GetHints()
        {
            // The custom source's Hints property is returned directly, and no copy is made here.
            return m_allowed ? m_dataSource.Hints : new List<IHint>();
        }

        public virtual void Update(HintCollectionUpdateEventArgs args)
        {
            OnUpdated(args);
        }
    }
}
