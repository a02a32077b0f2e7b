/*
 * Presents the Service Broker contract mappings of a parent object, either from a saved snapshot
 * read through a SnapReader or from a live SMO collection. Count, Contains, both indexers and
 * enumeration first call InternalLoad. When FromXml has supplied a reader, that call loads the
 * snapshot once and the member answers from m_snapCollection. Otherwise the member falls back to
 * the SMO collection through GetProperty and wraps each SMO object it returns. ToXml writes the
 * collection's attributes, Urn, Properties and then every item, in a form FromXml can later read
 * back lazily.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.ServerLoader;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The type arguments are the SMO collection, the SMO item type, and the wrapper type that both
    /// snapshot items and wrapped server items are returned as.
    /// </summary>
    [CollectionBuilder("{{namespace}}.ServiceContractMapping", "ServiceContractMapping", "ServiceContractMapping")]
    [Serializable]
    public class ServiceContractMappingCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMappingCollection, Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMapping, ServiceContractMapping>, ISqlObjectCollection, ISqlObjectCollection<ServiceContractMapping>
    {
        #region Constructors

        /// <inheritdoc />
        internal ServiceContractMappingCollection(Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMappingCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        { }

        /// <inheritdoc />
        public ServiceContractMappingCollection()
        { }

        #endregion

        #region Methods
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public System.Collections.Generic.IEnumerator<ServiceContractMapping> GetEnumerator()
        {
            // InternalLoad returns true whenever a reader is set and reads the snapshot on its
            // first call only, so snapshot items are yielded first.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var j in m_snapCollection)
                {
                    yield return j;
                }
            }

            // Server items come next whenever an SMO collection is attached, whether or not
            // snapshot items were yielded above.
            if (OriginalCollection != null)
            {
                // Count is checked before the server collection is walked, and a count of zero
                // ends enumeration without touching any item.
                if (Count == 0) yield break;
                foreach (var i in OriginalCollection)
                {
                    Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMapping Original = i as Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMapping;
                    // The as cast gives null for an element of another type, and that null is
                    // passed on to GetDestinationObject as it is.
                    yield return GetDestinationObject(Original);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // The snapshot branch compares names with ordinary string equality, so "Map" and
                // "map" differ there; the other branch relies on the SMO collection's own
                // Contains.
                return m_snapCollection.Any(X => X.Name == Name);
            }
            else
            {
                return GetProperty((X) => X.Contains(Name));
            }
        }
        #endregion

        #region Properties
        public int Count
        {
            get
            {
                // With a reader set, this is the number of loaded snapshot items, even when an SMO
                // collection is also attached.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }
                return GetProperty((x) => x.Count);
            }
        }

        /// <summary>
        /// A fixed name for the collection itself, independent of its contents and of whether a
        /// reader is set.
        /// </summary>
        public string Name => "ServiceContractMappings";

        public bool Refresh()
        {
            return RefreshCollection();
        }
        #endregion

        #region Indexers
        public ServiceContractMapping this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns null when no snapshot item has this name; if several items share it,
                    // the first in load order is returned.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMapping Result = GetProperty((x) => x[Name]);
                if (Result != null)
                {
                    // A new wrapper is built on every read, so reading the same name twice gives
                    // two distinct wrapper instances.
                    return new ServiceContractMapping(Result, Parent);
                }
                return null;
            }
        }

        public ServiceContractMapping this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Snapshot access by position goes straight to m_snapCollection's indexer, so
                    // only the server branch can return null here.
                    return m_snapCollection[Index];
                }
                Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMapping Result = GetProperty((x) => x[Index]);
                if (Result != null)
                {
                    return new ServiceContractMapping(Result, Parent);
                }
                return null;
            }
        }

        #endregion

        #region Serialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // Without ForceLoad nothing is read yet; the first later call that goes through
            // InternalLoad does the load with the lazy-load template options.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The element is closed before Urn, Properties and the items are written, so those
            // follow it and point back to it through UniqId as their parent id.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            // An error raised while enumerating goes to ExceptionHandler.Handle, and items already
            // written stay in the output.
            try
            {
                foreach (ServiceContractMapping obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means there is no snapshot; returning false sends every caller to its SMO
            // branch.
            if (reader == null)
            {
                return false;
            }

            if (m_loaded == false)
            {
                // The flag is set before any read, so later calls, including any made while these
                // reads run, skip loading; nothing in this class clears it.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SelsaRen.Common.ServerLoader.SqlPropertyCollection(this, null));
                // Each Item entry is created as a wrapper with no SMO object and this collection's
                // Parent, and the entries are gathered into m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ServiceContractMapping(null, Parent));
            }

            return true;
        }

        #endregion
    }
}
