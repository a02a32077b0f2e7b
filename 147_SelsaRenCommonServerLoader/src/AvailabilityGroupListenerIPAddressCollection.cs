/*
 * Exposes availability group listener IP addresses from a saved snapshot or from a live SMO
 * collection, behind one enumerable wrapper. FromXml records the reader, and InternalLoad reads
 * the snapshot once, on first use or at once under ForceLoad. After that, Count, the integer
 * indexer and enumeration serve snapshot data, and without a reader they go to SMO. Lookup by name
 * and Contains are linear scans over the enumeration, so they follow whichever source is active.
 * The three-part indexer always queries SMO.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    public class AvailabilityGroupListenerIPAddressCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddressCollection, Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddress, AvailabilityGroupListenerIPAddress>, ISqlObjectCollection, ISqlObjectCollection<AvailabilityGroupListenerIPAddress>, IEnumerable, IEnumerable<AvailabilityGroupListenerIPAddress>
    {
        internal AvailabilityGroupListenerIPAddressCollection(Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddressCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent){}
        public AvailabilityGroupListenerIPAddressCollection(){}
        /// <summary>
        /// This goes through GetProperty on the SMO collection using address, subnet mask and
        /// subnet IP, and never consults snapshot data. The result is wrapped in a new object on
        /// every call.
        /// </summary>
        public AvailabilityGroupListenerIPAddress this[string IpAddress, string SubNetMask, string SubNetIP]
        {
            get { return new AvailabilityGroupListenerIPAddress(GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddress>(x => x[IpAddress, SubNetMask, SubNetIP]), Parent); }
        }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        /// <summary>
        /// Snapshot items come first when a reader exists, and live items follow when
        /// OriginalCollection is set.
        /// </summary>
        public IEnumerator<AvailabilityGroupListenerIPAddress> GetEnumerator() {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                foreach (AvailabilityGroupListenerIPAddress x in m_snapCollection) {
                    yield return x;
                }
            }
            if (OriginalCollection != null) {
                // Count answers from the snapshot whenever a reader is present. So an empty
                // snapshot, or an empty live collection, ends enumeration before
                // OriginalCollection is iterated.
                if (this.Count == 0)
                    yield break;
                foreach (Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddress X in OriginalCollection as Microsoft.SqlServer.Management.Smo.ISmoCollection) {
                    yield return GetDestinationObject(X as Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddress);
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
        public string Name { get { return "AvailabilityGroupListenerIPAddresses"; } }
        public bool Refresh() { return RefreshCollection(); }
        /// <summary>
        /// This scans every enumerated item with ordinal, case-sensitive name comparison, so its
        /// cost grows with the item count in either mode.
        /// </summary>
        public bool Contains(string Name) { return this.Any(x => x.Name == Name); }
        /// <summary>
        /// Returns the first match in enumeration order, with snapshot items ahead of live ones, or
        /// null when nothing matches.
        /// </summary>
        public AvailabilityGroupListenerIPAddress this[string Name] { get { return this.FirstOrDefault(x => x.Name == Name); } }
        public AvailabilityGroupListenerIPAddress this[int Index]
        {
            get
            {
                // Snapshot mode reads m_snapCollection by position. Live mode wraps the SMO item,
                // or returns null when SMO returns null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                    return m_snapCollection[Index];
                } else {
                    Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddress Item = GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerIPAddress>(x => x[Index]);
                    if (Item != null)
                        return new AvailabilityGroupListenerIPAddress(Item, Parent);
                    else
                        return null;
                }
            }
        }
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // Without ForceLoad, reading is deferred until a member first calls InternalLoad.
            if (options.ForceLoad) { InternalLoad(m_reader, options); }
        }
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element is closed before the children are written. The Urn, the properties and
            // each address refer back to it through this.UniqId.
            WriteEndElement(w);
            {
                var x = this.Urn; x?.ToXml(w, this.UniqId, options);
            }
            {
                var x = this.Properties; x?.ToXml(w, this.UniqId, options);
            }
            try
            {
                // An exception while enumerating or serializing goes to ExceptionHandler, so
                // addresses already written remain and later ones are dropped.
                foreach (AvailabilityGroupListenerIPAddress O in this)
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
            // False signals that no snapshot exists, and the callers then fall back to SMO.
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // The flag is set first, so a second call never re-reads the snapshot, including
                // after a read that threw.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
                // Each Item entry becomes an address built with no SMO original under this
                // collection's Parent, and is appended to m_snapCollection.
                XmlSerializationHelper.GetCollectionCached<AvailabilityGroupListenerIPAddress>(reader, this, options, "Item", m_snapCollection, () => new AvailabilityGroupListenerIPAddress(null, Parent));
            }
            return true;
        }
    }
}
