/*
 * Presents availability replicas from either a snapshot reader or a live SMO collection through
 * one enumerable, indexable wrapper. FromXml stores the reader, and InternalLoad reads the
 * snapshot into m_snapCollection exactly once, on first access or immediately under ForceLoad.
 * While a reader is present, Count, Contains, both indexers and enumeration answer from the
 * snapshot. Without one, they query the SMO collection through GetProperty or enumerate
 * OriginalCollection. ToXml emits the collection element, followed by its Urn, its properties and
 * every replica keyed to this UniqId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    public class AvailabilityReplicaCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.AvailabilityReplicaCollection, Microsoft.SqlServer.Management.Smo.AvailabilityReplica, AvailabilityReplica>, ISqlObjectCollection, ISqlObjectCollection<AvailabilityReplica>, IEnumerable, IEnumerable<AvailabilityReplica>
    {
        internal AvailabilityReplicaCollection(Microsoft.SqlServer.Management.Smo.AvailabilityReplicaCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent){}
        public AvailabilityReplicaCollection(){}
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        /// <summary>
        /// Yields snapshot replicas when a reader exists, then wraps each SMO replica through
        /// GetDestinationObject when OriginalCollection is set. If both are present, both sequences
        /// appear one after the other.
        /// </summary>
        public IEnumerator<AvailabilityReplica> GetEnumerator() {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                foreach (AvailabilityReplica x in m_snapCollection) {
                    yield return x;
                }
            }
            if (OriginalCollection != null) {
                foreach (Microsoft.SqlServer.Management.Smo.AvailabilityReplica X in OriginalCollection as Microsoft.SqlServer.Management.Smo.ISmoCollection) {
                    yield return GetDestinationObject(X as Microsoft.SqlServer.Management.Smo.AvailabilityReplica);
                }
            }
        }
        /// <summary>
        /// Snapshot names are matched with ordinal, case-sensitive ==. The live check is delegated
        /// to SMO's Contains, which may compare differently.
        /// </summary>
        public bool Contains(string Name) { if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) { return m_snapCollection.Any(X => X.Name == Name); } else { return GetProperty(X => X.Contains(Name)); } }
        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                    return m_snapCollection.Count;
                } else {
                    return GetProperty(x => x.Count);
                }
            }
        }
        public string Name { get { return "AvailabilityReplicas"; } }
        public bool Refresh() { return RefreshCollection(); }
        /// <summary>
        /// A missing name yields null in both modes. The live branch constructs a new
        /// AvailabilityReplica each call, so repeated lookups don't return the same wrapper
        /// instance.
        /// </summary>
        public AvailabilityReplica this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                } else {
                    Microsoft.SqlServer.Management.Smo.AvailabilityReplica Item = GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityReplica>(x => x[Name]);
                    if (Item != null)
                        return new AvailabilityReplica(Item, Parent);
                    else
                        return null;
                }
            }
        }
        /// <summary>
        /// Snapshot mode indexes the loaded list directly. Live mode wraps whatever SMO returns at
        /// that position, mapping null to null.
        /// </summary>
        public AvailabilityReplica this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                    return m_snapCollection[Index];
                } else {
                    Microsoft.SqlServer.Management.Smo.AvailabilityReplica Item = GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityReplica>(x => x[Index]);
                    if (Item != null)
                        return new AvailabilityReplica(Item, Parent);
                    else
                        return null;
                }
            }
        }
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // Only ForceLoad reads immediately. Otherwise the snapshot is read on the first member
            // access.
            if (options.ForceLoad) { InternalLoad(m_reader, options); }
        }
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element ends before its children are written. Each child gets this.UniqId as its
            // parent id, which is the only link back to this collection.
            WriteEndElement(w);
            {
                var x = this.Urn; x?.ToXml(w, this.UniqId, options);
            }
            {
                var x = this.Properties; x?.ToXml(w, this.UniqId, options);
            }
            try
            {
                // Iterating this draws from the active source. Any exception is passed to
                // ExceptionHandler with this collection, keeping replicas already written and
                // skipping the rest.
                foreach (AvailabilityReplica O in this)
                {
                    {
                        var x = O; x?.ToXml(w, this.UniqId, options);
                    }
                }
            }
            catch (Exception e) { ExceptionHandler.Handle(e, this); }
        }
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // False means no snapshot, and every caller then takes the live SMO route.
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // Marking loaded before reading limits the load to one attempt per instance, even
                // when a read throws partway.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
                // Each Item entry is built by the factory as a replica with no SMO original, under
                // this collection's Parent, and collected into m_snapCollection.
                XmlSerializationHelper.GetCollectionCached<AvailabilityReplica>(reader, this, options, "Item", m_snapCollection, () => new AvailabilityReplica(null, Parent));
            }
            return true;
        }
    }
}
