/*
 * Exposes the server's physical partitions either live, through the wrapped SMO collection, or
 * from a saved XML snapshot. FromXml records a reader and a parent id. InternalLoad then reads
 * UniqId, State, UserData, Urn, Properties and the items once, filling m_snapCollection. Every
 * count, lookup and enumeration first calls InternalLoad with the lazy-load template: when a
 * reader is set the snapshot list answers, otherwise the call goes through GetProperty to the
 * wrapped collection. ToXml writes State, UserData, Urn, Properties and the items, which are the
 * pieces InternalLoad reads back.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class PhysicalPartitionCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.PhysicalPartitionCollection,
        Microsoft.SqlServer.Management.Smo.PhysicalPartition, PhysicalPartition>, ISqlObjectCollection,
        ISqlObjectCollection<PhysicalPartition>
    {
        /// <summary>
        /// Items built by this collection receive this.Parent as their parent, not the collection
        /// itself.
        /// </summary>
        internal PhysicalPartitionCollection(Microsoft.SqlServer.Management.Smo.PhysicalPartitionCollection
            OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        public PhysicalPartitionCollection()
        {
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<PhysicalPartition> GetEnumerator()
        {
            // Snapshot items come first when a reader is set, but no yield break follows this
            // loop, so the live branch below still runs whenever OriginalCollection is also set.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (var X in m_snapCollection)
                    yield return X;

            if (OriginalCollection != null)
            {
                // Count prefers the snapshot when a reader is set, so this check reads the
                // snapshot size in that case, not the live one.
                if (Count == 0)
                    yield break;

                foreach (var Obj in OriginalCollection)
                {
                    // Each wrapped item is cast with as and handed to GetDestinationObject; an
                    // item of another type reaches it as null.
                    var X = Obj as Microsoft.SqlServer.Management.Smo.PhysicalPartition;

                    yield return GetDestinationObject(X);
                }
            }
        }

        public new bool Contains(string Name)
        {
            // Names are compared with ==, which is ordinal and case-sensitive for strings, so "P1"
            // does not match "p1".
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            throw new NotImplementedException();
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                // Without a reader, the count is taken from the wrapped SMO collection.
                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get { return "PhysicalPartitions"; }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public PhysicalPartition this[string Name]
        {
            get
            {
                // Returns the first snapshot item with an equal Name, or null when none matches.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                throw new NotImplementedException();
            }
        }

        public PhysicalPartition this[int Index]
        {
            get
            {
                // The index goes straight to m_snapCollection; no range check is done here.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // The live lookup wraps a found partition in a new PhysicalPartition on every
                // call, so two reads of the same index give different wrapper instances.
                var X = GetProperty(x => x[Index]);

                if (X != null)
                    return new PhysicalPartition(X, this.Parent);

                return null;
            }
        }

        #region Serialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // Without ForceLoad nothing is read here; the first count, lookup or enumeration loads
            // the snapshot through the lazy-load template instead.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The element opened with parentId holds only the State and UserData attributes. Urn,
            // Properties and the items are written after it closes and take UniqId as their parent
            // id.
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));

            WriteEndElement(w);


            this.Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            // An exception during enumeration stops further items from being written. Items
            // already written stay in the output, and the error goes to ExceptionHandler instead
            // of leaving ToXml.
            try
            {
                foreach (var Item in this)
                {
                    Item?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader there is no snapshot, and false sends the caller to the live path.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before any read, so a later call, including one made while these
                // reads run, returns true without reading again. The options of the first call
                // decide how everything is read.
                m_loaded = true;

                // ToXml passes UniqId as the parent id of the Urn, Properties and item elements.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
           () => new SqlPropertyCollection(this, null));

                // Elements named Item are added to m_snapCollection, each built by the factory
                // with no SMO object and this.Parent as its parent.
                XmlSerializationHelper.GetCollectionCached<PhysicalPartition>(reader, this, options, "Item", m_snapCollection,
                           () => new PhysicalPartition(null, this.Parent));
            }

            return true;
        }

        #endregion
    }
}
