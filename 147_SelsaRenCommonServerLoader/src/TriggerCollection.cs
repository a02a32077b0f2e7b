/*
 * Presents the SMO triggers of a parent object as loader Trigger objects. Contains, Count, the
 * indexers and enumeration answer from a snapshot read once from XML when a reader is attached,
 * and from the live SMO collection otherwise. FromXml only stores the reader unless ForceLoad is
 * set, so the snapshot is normally read lazily on first access through InternalLoad. ToXml writes
 * State and UserData, then Urn, Properties and each enumerated trigger nested under this
 * collection's UniqId. Lookups take a name or an index only; there is no name-and-schema form.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Collection of Triggers
    /// </summary>
    public class TriggerCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.TriggerCollection, Microsoft.SqlServer.Management.Smo.Trigger, Trigger>, ISqlObjectCollection, ISqlObjectCollection<Trigger>
    {
        /// <summary>
        /// Parent given here is passed to every Trigger wrapper this collection creates.
        /// </summary>
        internal TriggerCollection(Microsoft.SqlServer.Management.Smo.TriggerCollection OriginalCollection, SqlObjectBase Parent)
            :base(OriginalCollection, Parent)
        { }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TriggerCollection()
        { }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// "IEnumerable implementation"
        /// </summary>
        public new IEnumerator<SelsaRen.Common.ServerLoader.Trigger> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot triggers are yielded first; execution then continues to the null check
                // below rather than ending here.
                foreach (SelsaRen.Common.ServerLoader.Trigger val in m_snapCollection)
                {
                    yield return val;
                }
            }

            if (OriginalCollection == null)
            { 
                yield break; 
            }
            // No Count check precedes this loop; each SMO trigger is converted by
            // GetDestinationObject as it is reached.
            foreach(Microsoft.SqlServer.Management.Smo.Trigger prop in OriginalCollection)
            {
                yield return  GetDestinationObject(prop);

            }
            yield break;
        }

        /// <summary>
        /// "collection manipultation"
        /// </summary>
        public new bool Contains(String Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Name-only match; on the snapshot path, case-sensitive ordinal equality decides.
                return m_snapCollection.Where(X => X.Name == Name).Any();
            }
            else
            {
                return (bool)GetProperty(X => X.Contains(Name));
            }
        }

        /// <summary>
        /// "collection manipultation"
        /// </summary>
        public new int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Example: a snapshot saved with 4 triggers returns 4 here, without consulting
                    // SMO.
                    return m_snapCollection.Count;
                }
                else
                {
                    return (int)GetProperty(x => x.Count);
                }
            }
        }

        /// <summary>
        /// "ISqlObjectCollection implementation"
        /// </summary>
        public new string Name
        {
            get
            {
                return "Triggers";
            }
        }

        /// <summary>
        /// "ISqlObjectCollection implementation"
        /// </summary>
        public new bool Refresh()
        {
            // Only the SMO side is refreshed; nothing loaded from a snapshot is rebuilt here.
            return RefreshCollection();
        }

        /// <summary>
        /// By Name
        /// </summary>
        public new SelsaRen.Common.ServerLoader.Trigger this[String Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns the first snapshot trigger with that name, or null if there is none.
                    return m_snapCollection.Where(x => x.Name == Name).FirstOrDefault();
                }
                else
                {
                    Microsoft.SqlServer.Management.Smo.Trigger prop = GetProperty(x => x[Name]);
                    if (prop != null)
                    {
                        // A fresh wrapper is made on each call, so repeated reads give different
                        // instances.
                        return new Trigger(prop, Parent);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// By Index
        /// </summary>
        public new SelsaRen.Common.ServerLoader.Trigger this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Index is a position in the snapshot, in read order.
                    return m_snapCollection[Index];
                }
                else
                {
                    Microsoft.SqlServer.Management.Smo.Trigger prop = GetProperty(x => x[Index]);
                    if (prop != null)
                    {
                        return new Trigger(prop, Parent);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// "XmlSerializationHelper.ISnapshotable implementation" 
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are kept; the read waits for first access unless
            // ForceLoad requests it now.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
                return;
            }
        }

        /// <summary>
        /// "XmlSerializationHelper.ISnapshotable implementation" 
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            
            // Urn, Properties and items are nested with UniqId, not parentId, as their parent id.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            // Items come from the enumerator above. An exception is passed to ExceptionHandler,
            // and the triggers already written stay in the output.
            try
            {
                // serialize collection elements
                foreach (var e in this)
                {
                    e?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, this);
            }
        }

        /// <summary>
        /// "Based on Lazy load" 
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // False means no snapshot is attached, so callers take the SMO path.
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // This is set before reading, so the snapshot is read at most once and re-entrant
                // calls during the reads return true. A failed read is not retried.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Each trigger is created with a null SMO object and this collection's Parent,
                // then collected into m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new Trigger(null, Parent));
            }
            return true;
        }
    }
}
