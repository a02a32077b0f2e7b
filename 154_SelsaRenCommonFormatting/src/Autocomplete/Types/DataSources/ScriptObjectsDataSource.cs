/*
 * Keeps hints for script objects keyed by UniqueId, adding and removing them one batch at a time
 * through AddObjects and RemoveObjects, and mirrors the same objects into a
 * ScriptObjectMetadataHelper. GetHints reads the dictionary rather than the base Hints list, and
 * in this class the Hints object serves as the lock guarding that dictionary. Update events are
 * raised only after the lock is released.
 */
#region

using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Threading;

#endregion

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ScriptObjectsDataSource : HintDataSource, IMetadataHintDataSource
    {
        private readonly Dictionary<UniqueId, IHint> m_data = new Dictionary<UniqueId, IHint>();
        private readonly ScriptObjectMetadataHelper m_metadataHelper = new ScriptObjectMetadataHelper();

        public override WaitHandle ChangeDbDescription(DbDescription dbDescription)
        {
            // A null description is ignored, and metadata and filtering stay as they were.
            if (dbDescription != null)
            {
                m_metadataHelper.ChangeDbDescription(dbDescription);

                base.ChangeDbDescription(dbDescription);

                // Refiltering runs last, after the metadata helper and the base class both hold
                // the new description.
                RefilterDataSource();
            }

            return null;
        }

        public override IEnumerable<IHint> GetHints()
        {
            List<IHint> hints;
            lock (Hints)
            {
                // A snapshot is returned so callers can enumerate it while objects are added or
                // removed.
                hints = new List<IHint>();
                foreach (KeyValuePair<UniqueId, IHint> pair in m_data)
                {
                    hints.Add(pair.Value);
                }
            }

            return hints;
        }

        public MetadataHelper Metadata
        {
            get { return m_metadataHelper; }
        }

        internal void AddObjects(IEnumerable<BaseScriptObject> objects)
        {
            var addedHints = new List<IHint>();
            lock (Hints)
            {
                // foreach casts each element to ScriptObject, so every item must be one. An id
                // that is already present keeps its existing hint and is not reported again.
                foreach (ScriptObject scriptObject in objects)
                {
                    if (!m_data.ContainsKey(scriptObject.UniqueId))
                    {
                        IHint hint = new ScriptObjectHint(scriptObject, this, null);
                        addedHints.Add(hint);
                        m_data[scriptObject.UniqueId] = hint;
                    }
                }
            }

            // The metadata helper receives the full sequence, including objects that already had
            // hints.
            m_metadataHelper.AddObjects(objects);

            GenerateUpdateEvents(
                new List<IHint>(),
                new List<IHint>(),
                addedHints);
        }

        internal void RemoveObjects(IEnumerable<BaseScriptObject> objects)
        {
            var removedHints = new List<IHint>();
            lock (Hints)
            {
                foreach (ScriptObject scriptObject in objects)
                {
                    IHint hint;
                    // Ids without a hint are ignored, so removing an unknown or already-removed
                    // object reports nothing for it.
                    if (m_data.TryGetValue(scriptObject.UniqueId, out hint))
                    {
                        removedHints.Add(hint);
                        m_data.Remove(scriptObject.UniqueId);
                    }
                }
            }

            m_metadataHelper.RemoveObjects(objects);

            GenerateUpdateEvents(
                new List<IHint>(),
                removedHints,
                new List<IHint>());
        }
    }
}
