/*
 * Offers static method hints only while the database's server version is at least the version
 * given at construction. A description below that version reports all hints as deleted and makes
 * GetHints return an empty list. At or above it, each hint takes the new description and the
 * source is refiltered.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class StaticMethodHintDataSource : HintDataSource
    {
        private readonly int m_version;

        private bool m_allowed = true;

        public StaticMethodHintDataSource(int version)
        {
            m_version = version;
        }

        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            // A null description counts as allowed; with m_version 11, server version 10 disallows
            // and 11 or higher allows.
            m_allowed = dbDescription == null || !(dbDescription.ServerVersion < m_version);

            if (!m_allowed)
            {
                Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, Hints));
            }
            else if (dbDescription != null && Hints.Count > 0)
            {
                // Every hint must be a StaticMethodHint, because each one is cast directly.
                foreach (IHint hint in Hints)
                {
                    ((StaticMethodHint)hint).DbDescription = dbDescription;
                }

                RefilterDataSource();
            }

            return null;
        }

        public override IEnumerable<IHint> GetHints()
        {
            if (!m_allowed)
            {
                IEnumerable<IHint> retVal = new List<IHint>();
                return retVal;
            }

            return base.GetHints();
        }

        public virtual void Update(HintCollectionUpdateEventArgs args)
        {
            OnUpdated(args);
        }
    }
}
