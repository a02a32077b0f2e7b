/*
 * Exposes database replica states from a saved snapshot or a live SMO collection through one
 * enumerable wrapper. FromXml keeps the reader, and InternalLoad reads the snapshot once into
 * m_snapCollection, either lazily or at once under ForceLoad. Count, the integer indexer and
 * enumeration then use the snapshot, and they use SMO when there is no reader. Name lookup and
 * Contains scan the enumeration, so they follow the active source. The replica-and-name indexer
 * always asks SMO.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    public class DatabaseReplicaStateCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.DatabaseReplicaStateCollection, Microsoft.SqlServer.Management.Smo.DatabaseReplicaState, DatabaseReplicaState>, ISqlObjectCollection, ISqlObjectCollection<DatabaseReplicaState>, IEnumerable, IEnumerable<DatabaseReplicaState>
    {
        internal DatabaseReplicaStateCollection(Microsoft.SqlServer.Management.Smo.DatabaseReplicaStateCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent){}
        public DatabaseReplicaStateCollection(){}
        /// <summary>
        /// This resolves through GetProperty on the SMO collection by replica name and state name,
        /// regardless of any loaded snapshot. It returns null when SMO finds nothing and a new
        /// wrapper otherwise.
        /// </summary>
        public DatabaseReplicaState this[string ReplicaName, string Name]
        {
            get
            {
                Microsoft.SqlServer.Management.Smo.DatabaseReplicaState Item = GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseReplicaState>(x => x[ReplicaName, Name]);
                if (Item != null)
                    return new DatabaseReplicaState(Item, Parent);
                else
                    return null;
            }
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        /// <summary>
        /// Snapshot states are yielded first when a reader is set, then each live SMO state is
        /// wrapped through GetDestinationObject when OriginalCollection is set.
        /// </summary>
        public IEnumerator<DatabaseReplicaState> GetEnumerator() {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                foreach (DatabaseReplicaState x in m_snapCollection) {
                    yield return x;
                }
            }
            if (OriginalCollection != null) {
                foreach (Microsoft.SqlServer.Management.Smo.DatabaseReplicaState X in OriginalCollection as Microsoft.SqlServer.Management.Smo.ISmoCollection) {
                    yield return GetDestinationObject(X as Microsoft.SqlServer.Management.Smo.DatabaseReplicaState);
                }
            }
        }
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
        public string Name { get { return "DatabaseReplicaStates"; } }
        public bool Refresh() { return RefreshCollection(); }
        /// <summary>
        /// This is a linear scan of every enumerated state using ordinal, case-sensitive name
        /// equality.
        /// </summary>
        public bool Contains(string Name) { return this.Any(x => x.Name == Name); }
        /// <summary>
        /// Gives the first state whose Name matches in enumeration order, or null. Names alone may
        /// not single out one state, so the two-key indexer above is the precise lookup.
        /// </summary>
        public DatabaseReplicaState this[string Name] { get { return this.FirstOrDefault(x => x.Name == Name); } }
        /// <summary>
        /// Snapshot mode reads by position from m_snapCollection. Live mode wraps the SMO item at
        /// that index, or returns null when SMO returns null.
        /// </summary>
        public DatabaseReplicaState this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                    return m_snapCollection[Index];
                } else {
                    Microsoft.SqlServer.Management.Smo.DatabaseReplicaState Item = GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseReplicaState>(x => x[Index]);
                    if (Item != null)
                        return new DatabaseReplicaState(Item, Parent);
                    else
                        return null;
                }
            }
        }
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // Apart from ForceLoad, loading waits for the first member that calls InternalLoad.
            if (options.ForceLoad) { InternalLoad(m_reader, options); }
        }
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element closes before any child is written, and children point back to it only
            // through this.UniqId.
            WriteEndElement(w);
            {
                var x = this.Urn; x?.ToXml(w, this.UniqId, options);
            }
            {
                var x = this.Properties; x?.ToXml(w, this.UniqId, options);
            }
            try
            {
                // Exceptions from enumeration or a child's ToXml go to ExceptionHandler. States
                // already written remain, and later ones are not written.
                foreach (DatabaseReplicaState O in this)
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
            // A null reader returns false, which routes callers to the SMO collection.
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // Set before reading, so a later call never reloads, even if an earlier read
                // threw.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
                // Each Item entry becomes a state created with no SMO original, attached to this
                // collection's Parent, and is added to m_snapCollection.
                XmlSerializationHelper.GetCollectionCached<DatabaseReplicaState>(reader, this, options, "Item", m_snapCollection, () => new DatabaseReplicaState(null, Parent));
            }
            return true;
        }
    }
}
