/*
 * Wraps a server's SMO cryptographic providers so they can be read live from SMO or from a saved
 * XML snapshot, and writes them as XML. FromXml only stores the snapshot reader. Each member calls
 * InternalLoad, which reads the snapshot on first use and returns true whenever a reader is set,
 * choosing snapshot mode; otherwise members reach the SMO collection, most of them through
 * GetProperty. The indexers wrap each SMO hit in a new CryptographicProvider that shares this
 * collection's Parent.
 */
namespace SelsaRen.Common.ServerLoader
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using SelsaRen.Common.Shared;
    using Microsoft.SqlServer.Management.Smo;
    using Microsoft.SqlServer.Management.Smo.Mail;

    public class CryptographicProviderCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.CryptographicProviderCollection, Microsoft.SqlServer.Management.Smo.CryptographicProvider, CryptographicProvider>, ISqlObjectCollection<CryptographicProvider>
    {
        /// <summary>
        /// Live mode: no reader is set, so InternalLoad returns false and members use the SMO
        /// collection.
        /// </summary>
        internal CryptographicProviderCollection(Microsoft.SqlServer.Management.Smo.CryptographicProviderCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        /// <summary>
        /// Parameterless form for snapshot loading; until FromXml sets a reader, it has neither
        /// source.
        /// </summary>
        public CryptographicProviderCollection() { }

        #region System.Collections.IEnumerable interface implementation

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<CryptographicProvider> GetEnumerator()
        {
            // True once a reader has been set; the snapshot itself is read only on the first such
            // call.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (var item in m_snapCollection)
                    yield return item;

            if (OriginalCollection is null)
                yield break;

            foreach (var item in OriginalCollection)
                yield return GetDestinationObject(item as Microsoft.SqlServer.Management.Smo.CryptographicProvider);
        }

        #endregion System.Collections.IEnumerable interface implementation

        #region ISelsaRenSmoObjectCollection interface implementation

        public bool Contains(string Name)
        {
            // Snapshot names are compared with ==, an ordinal, case-sensitive match.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            return GetProperty(X => X.Contains(Name));
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                // The SMO count is read directly from OriginalCollection here, not through
                // GetProperty.
                return OriginalCollection.Count;
            }
        }

        public new string Name => "CryptographicProviders";

        public new bool Refresh()
        {
            return RefreshCollection();
        }

        public new CryptographicProvider this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                var value = GetProperty(x => x[Name]);
                // A null SMO result stays null; a match gets a fresh wrapper on every read.
                return value != null ? new(value, Parent) : null;
            }
        }

        public new CryptographicProvider this[int Index]
        {
            get
            {
                // Indexes the loaded snapshot items; no bounds check is made here.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                var value = GetProperty(x => x[Index]);
                return value != null ? new(value, Parent) : null;
            }
        }

        #endregion ISelsaRenSmoObjectCollection interface implementation

        /// <summary>
        /// Members later load with the lazy-load template options, so the options passed here
        /// matter only when ForceLoad triggers an immediate load.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The collection element holds only its own attributes and is closed before Urn,
            // properties and items, which follow as siblings linked by UniqId.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Enumeration errors go to ExceptionHandler, leaving items already written in
                // place; Urn and Properties are written outside this guard.
                foreach (var item in this)
                    item?.ToXml(w, UniqId, options);
            }
            catch (System.Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }
        #region Private members

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader is null)
                return false;

            if (!m_loaded)
            {
                // Marked loaded before reading, so a read that throws is not retried.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));

                // Snapshot Items become CryptographicProvider objects with no SMO object, parented
                // to Parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new CryptographicProvider(null, Parent));
            }

            return true;
        }

        #endregion Private members
    }
}
