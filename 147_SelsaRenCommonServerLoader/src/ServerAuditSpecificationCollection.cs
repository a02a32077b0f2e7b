/*
 * Presents server audit specifications from a live SMO collection, or from a snapshot read back
 * from XML, as a collection of ServerAuditSpecification wrappers. Each member calls InternalLoad
 * first. With a reader from FromXml, it serves m_snapCollection, which is loaded once from that
 * reader. Without a reader, it goes to OriginalCollection and wraps the SMO objects as they are
 * requested. ToXml writes the collection's attributes, Urn, Properties and then every item, which
 * is the form InternalLoad reads back.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ServerAuditSpecificationCollection : SqlObjectsCollection<
          Microsoft.SqlServer.Management.Smo.ServerAuditSpecificationCollection,
          Microsoft.SqlServer.Management.Smo.ServerAuditSpecification,
          ServerAuditSpecification>, ISqlObjectCollection<ServerAuditSpecification>
    {
        internal ServerAuditSpecificationCollection(
           Microsoft.SqlServer.Management.Smo.ServerAuditSpecificationCollection OriginalCollection,
           SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        public ServerAuditSpecificationCollection() { }

        public IEnumerator<ServerAuditSpecification> GetEnumerator()
        {
            // Snapshot items are yielded first; if OriginalCollection is also set, the live items
            // follow in the same sequence.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (var x in m_snapCollection)
                    yield return x;


            if (OriginalCollection != null)
            {
                // The live collection is walked lazily, with no count check and no try/catch, so
                // an exception from SMO reaches the caller partway through the sequence; ToXml
                // catches such failures.
                foreach (var x in OriginalCollection)
                {
                    var y = x as Microsoft.SqlServer.Management.Smo.ServerAuditSpecification;
                    yield return GetDestinationObject(y);
                }
            }
        }

        public bool Contains(string Name)
        {
            // Snapshot matching uses string ==, which is ordinal and case-sensitive; the live path
            // defers to the SMO collection's Contains.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return this.m_snapCollection.Any(X => X.Name == Name);
            else
                return GetProperty(X => X.Contains(Name));
        }


        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else
                    return GetProperty(x => x.Count);
            }
        }

        public string Name { get => "ServerAuditSpecifications"; }

        public bool Refresh() => RefreshCollection();


        public ServerAuditSpecification this[int Index]
        {
            get
            {
                // An index outside the snapshot list throws; a live hit is wrapped in a new
                // ServerAuditSpecification on every call.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    var o = this.GetProperty(x => x[Index]);
                    if (o != null) return new ServerAuditSpecification(o, Parent); else return null;
                }
            }
        }

        public ServerAuditSpecification this[string Name]
        {
            get
            {
                // FirstOrDefault returns null for an unknown name, the same result the live path
                // gives when its lookup finds nothing.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    var o = this.GetProperty(x => x[Name]);
                    if (o != null) return new ServerAuditSpecification(o, Parent); else return null;
                }
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Loading is deferred unless options.ForceLoad is set; after this call InternalLoad
            // returns true and every member reads the snapshot.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The element is closed before Urn, Properties and the items are written, so those are
            // separate elements linked back through UniqId.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, nameof(State), GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, nameof(UserData), GetValueSafe(() => UserData));
            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Enumeration failures, including any raised by the live SMO collection inside
                // GetEnumerator, go to ExceptionHandler and end the item list early.
                foreach (var x in this)
                    x?.ToXml(w, UniqId, options);
            }
            catch (Exception e) { ExceptionHandler.Handle(e, this); }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // Setting the flag before the reads keeps them from running twice, even if one of
                // them throws.
                m_loaded = true;
                UniqId = reader.GetPropertyCached<int>(this, options, nameof(UniqId), false);
                reader.GetPropertyCached<SQLState>(this, options, nameof(State), true);
                reader.GetPropertyCached<object>(this, options, nameof(UserData), true);
                reader.GetPropertyObjectCached<Urn>(this, options, nameof(Urn), null);
                reader.GetPropertyObjectCached(this, options, nameof(Properties), () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
                // Items are loaded into m_snapCollection; the factory makes
                // ServerAuditSpecification objects with no SMO object and this collection's
                // Parent.
                reader.GetCollectionCached(this, options, "Item", m_snapCollection, () => new ServerAuditSpecification(null, (Parent)));
            }

            return true;
        }

        #region GetEnumerator

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        #endregion
    }
}
