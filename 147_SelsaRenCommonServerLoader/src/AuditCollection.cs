/*
 * Presents audits from either a saved snapshot or a live SMO audit collection, through one
 * enumerable and indexable wrapper. FromXml only records the snapshot reader, and InternalLoad
 * fills m_snapCollection on first use. From then on, every member answers from that snapshot. When
 * there is no reader, members fall back to the SMO collection through GetProperty or by
 * enumerating OriginalCollection. ToXml writes the collection's own element, then its Urn, its
 * properties and each audit, all tagged with this collection's UniqId as their parent id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    public class AuditCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.AuditCollection, Microsoft.SqlServer.Management.Smo.Audit, Audit>, ISqlObjectCollection, ISqlObjectCollection<Audit>, IEnumerable, IEnumerable<Audit>
    {
        internal AuditCollection(Microsoft.SqlServer.Management.Smo.AuditCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent){}
        public AuditCollection(){}
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        /// <summary>
        /// Snapshot items are yielded first when a reader exists. Each live SMO audit is then
        /// wrapped through GetDestinationObject when OriginalCollection is set, so if both sources
        /// are present, both are yielded in that order.
        /// </summary>
        public IEnumerator<Audit> GetEnumerator() {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                foreach (Audit x in m_snapCollection) {
                    yield return x;
                }
            }
            if (OriginalCollection != null) {
                foreach (Microsoft.SqlServer.Management.Smo.Audit X in OriginalCollection as Microsoft.SqlServer.Management.Smo.ISmoCollection) {
                    yield return GetDestinationObject(X as Microsoft.SqlServer.Management.Smo.Audit);
                }
            }
        }
        /// <summary>
        /// The snapshot path compares names with ordinal, case-sensitive ==, while the live path
        /// relies on the SMO collection's own Contains.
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
        public string Name { get { return "Audits"; } }
        public bool Refresh() { return RefreshCollection(); }
        /// <summary>
        /// An unknown name gives null in both modes. The live path builds a fresh Audit on every
        /// call instead of using GetDestinationObject, so two lookups of one name return distinct
        /// wrapper objects.
        /// </summary>
        public Audit this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                } else {
                    Microsoft.SqlServer.Management.Smo.Audit Item = GetProperty<Microsoft.SqlServer.Management.Smo.Audit>(x => x[Name]);
                    if (Item != null)
                        return new Audit(Item, Parent);
                    else
                        return null;
                }
            }
        }
        /// <summary>
        /// Snapshot mode indexes m_snapCollection directly. Live mode asks SMO for the item at that
        /// position and wraps it, or returns null when SMO gives null.
        /// </summary>
        public Audit this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
                    return m_snapCollection[Index];
                } else {
                    Microsoft.SqlServer.Management.Smo.Audit Item = GetProperty<Microsoft.SqlServer.Management.Smo.Audit>(x => x[Index]);
                    if (Item != null)
                        return new Audit(Item, Parent);
                    else
                        return null;
                }
            }
        }
        /// <summary>
        /// No data is read here unless ForceLoad is set. Otherwise the first Count, indexer,
        /// Contains or enumeration call triggers InternalLoad.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad) { InternalLoad(m_reader, options); }
        }
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element is closed before any child is written, so children are tied to it only
            // by this.UniqId passed as their parent id.
            WriteEndElement(w);
            {
                var x = this.Urn; x?.ToXml(w, this.UniqId, options);
            }
            {
                var x = this.Properties; x?.ToXml(w, this.UniqId, options);
            }
            try
            {
                // An exception during enumeration or item serialization goes to ExceptionHandler.
                // Items already written stay in the output and the remaining ones are skipped.
                foreach (Audit O in this)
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
            // Returning false tells every caller that no snapshot exists, which sends it down the
            // live SMO path.
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // The flag is set before any read, so loading runs at most once per instance, even
                // if one of the reads below throws.
                m_loaded = true;
                // The UniqId read back here becomes the parent id for this collection's children
                // if ToXml is called again.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
                // Each Item entry is created by the factory as an Audit with no SMO original,
                // attached to this collection's Parent, and stored in m_snapCollection.
                XmlSerializationHelper.GetCollectionCached<Audit>(reader, this, options, "Item", m_snapCollection, () => new Audit(null, Parent));
            }
            return true;
        }
    }
}
