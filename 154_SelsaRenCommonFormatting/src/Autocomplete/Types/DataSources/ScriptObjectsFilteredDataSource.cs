/*
 * Exposes the hints of a wrapped ScriptObjectsDataSource, but keeps only script objects whose
 * location is at or before a location fixed at construction. Reads and database-description
 * changes pass through to the wrapped source. The wrapped source's Updated events are filtered by
 * the same location rule and raised again, so pulled hints and pushed changes agree.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;
using System.Collections.Generic;
using System.Threading;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ScriptObjectsFilteredDataSource : HintDataSource, IMetadataHintDataSource
    {
        private readonly Location m_currentLocation;
        private readonly ScriptObjectsDataSource m_dataSource;

        internal ScriptObjectsFilteredDataSource(ScriptObjectsDataSource dataSource, Location currentLocation)
        {
            m_dataSource = dataSource;
            m_currentLocation = currentLocation;
            // Subscribing here sends every Updated event of the wrapped source through
            // HintDataSourceUpdated for as long as the wrapped source holds this handler.
            m_dataSource.Updated += new EventHandler<HintCollectionUpdateEventArgs>(HintDataSourceUpdated);
        }

        public override WaitHandle ChangeDbDescription(SelsaRen.Common.Scripting.DbDescription dbDescription)
        {
            return m_dataSource.ChangeDbDescription(dbDescription);
        }

        public override IEnumerable<IHint> GetHints()
        {
            return GetFilteredCollection(m_dataSource.GetHints());
        }

        public MetadataHelper Metadata => m_dataSource.Metadata;

        private List<IHint> GetFilteredCollection(IEnumerable<IHint> source)
        {
            if (source == null)
            {
                return null;
            }

            List<IHint> retList = new List<IHint>();
            // Every item must be a ScriptObjectHint, because the foreach casts each element and
            // any other hint type throws InvalidCastException.
            foreach (ScriptObjectHint hint in source)
            {
                // A CompareTo result of zero or less keeps the hint, so an object at the current
                // location itself is kept and one placed after it is dropped.
                if (hint.ScriptObject.Location.CompareTo(m_currentLocation) <= 0)
                {
                    retList.Add(hint);
                }
            }

            return retList;
        }

        private void HintDataSourceUpdated(object sender, HintCollectionUpdateEventArgs e)
        {
            List<IHint> deleteList = new List<IHint>();
            List<IHint> addList = new List<IHint>();
            List<IHint> modifiedList = new List<IHint>();

            IList<IHint> hints = e.Hints;
            // A null or empty change set leaves all three lists empty, and GenerateUpdateEvents
            // below still runs with them.
            if (hints != null && hints.Count > 0)
            {
                switch (e.UpdateType)
                {
                    case HintCollectionUpdateType.Added:
                        addList = GetFilteredCollection(hints);
                        break;
                    case HintCollectionUpdateType.Deleted:
                        deleteList = GetFilteredCollection(hints);
                        break;
                    case HintCollectionUpdateType.Modified:
                        modifiedList = GetFilteredCollection(hints);
                        break;
                    // Filtered-child notifications do not depend on location, so they are passed
                    // on unchanged, and the later GenerateUpdateEvents call then carries only
                    // empty lists.
                    case HintCollectionUpdateType.FilteredChilds:
                        OnUpdated(e);
                        break;
                    case HintCollectionUpdateType.ResetFilteredChilds:
                        OnUpdated(e);
                        break;
                }
            }
            GenerateUpdateEvents(modifiedList, deleteList, addList);
        }
    }
}
