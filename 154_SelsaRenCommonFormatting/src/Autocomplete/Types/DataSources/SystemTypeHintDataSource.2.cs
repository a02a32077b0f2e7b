/*
 * Shows the hints of another CustomHintDataSource only while the connected server version is at
 * least a set minimum. When the version crosses that limit, the whole borrowed list is announced
 * as deleted or added. This source's own Hints list is never filled.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class SystemTypeHintDataSource : HintDataSource
    {
        private readonly int m_version;
        private readonly CustomHintDataSource m_dataSource;
        /// <summary>
        /// Starts as true and is false only while a server below m_version is in use.
        /// </summary>
        private bool m_allowed = true;

        internal SystemTypeHintDataSource(int inVersion, CustomHintDataSource inDataSource)
        {
            m_version = inVersion;
            m_dataSource = inDataSource;
        }

        public override System.Collections.Generic.IEnumerable<IHint> GetHints()
        {
            // An empty list is returned instead of null when hints are hidden.
            return m_allowed ? m_dataSource.Hints : new System.Collections.Generic.List<IHint>();
        }

        /// <summary>
        /// A null description changes nothing. Example with minimum 10: a server at 9 hides the
        /// hints and raises Deleted. A later server at 11 shows them again and raises Added. Every
        /// call below the minimum raises Deleted again, even when the hints were already hidden.
        /// </summary>
        public override System.Threading.WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            if (dbDescription != null && dbDescription.ServerVersion < m_version)
            {
                m_allowed = false;
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted,
                    m_dataSource.Hints));
            }
            else if (dbDescription != null && !m_allowed)
            {
                m_allowed = true;
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added,
                    m_dataSource.Hints));
            }

            return null;
        }

        /// <summary>
        /// Forwards the arguments unchanged to Updated subscribers.
        /// </summary>
        public virtual void Update(HintCollectionUpdateEventArgs args)
        {
            OnUpdated(args);
        }
    }
}
