using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Shared.Objects;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Wraps the SMO availability database collection, serving either snapshot data from a
    /// SnapReader or live SMO objects.
    /// </summary>
    public class AvailabilityDatabaseCollection :
        SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.AvailabilityDatabaseCollection, Microsoft.SqlServer.Management.Smo.AvailabilityDatabase, AvailabilityDatabase>, ISqlObjectCollection, ISqlObjectCollection<AvailabilityDatabase>
    {
        internal AvailabilityDatabaseCollection(Microsoft.SqlServer.Management.Smo.AvailabilityDatabaseCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Parameterless form for snapshot loading; OriginalCollection is never set here, so live
        /// reads cannot succeed.
        /// </summary>
        public AvailabilityDatabaseCollection()
        {
        }

        #region IEnumerable<AvailabilityDatabase> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields snapshot items and then live items; with a reader and a live collection both set,
        /// the two sets are concatenated.
        /// </summary>
        public new IEnumerator<AvailabilityDatabase> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (AvailabilityDatabase Item in m_snapCollection)
                {
                    yield return Item;
                }
            }
            if (OriginalCollection != null)
            {
                foreach (Microsoft.SqlServer.Management.Smo.AvailabilityDatabase Item in OriginalCollection)
                {
                    yield return GetDestinationObject(Item);
                }
            }
        }

        #endregion
        /// <summary>
        /// Returns true if the item contained exists in the collection.
        /// </summary>
        /// <param Name="Name">Name to look up</param>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Exact ordinal name match; the live Contains may follow the server's collation.
                return m_snapCollection.Any(X => X.Name == Name);
            }
            return GetProperty(X => X.Contains(Name));
        }

        /// <summary>
        /// The number of elements currently in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }
                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get { return "AvailabilityDatabases"; }
        }

        /// <summary>
        /// Refresh the contents of the properties.
        /// </summary>
        public bool Refresh()
        {
            return RefreshCollection();
        }
        
        /// <summary>
        /// Access an item in the collection by Name.
        /// </summary>
        /// <param Name="Name">Item to select</param>
        public AvailabilityDatabase this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // A missing name yields null.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }
                var item = GetProperty(x => x[Name]);
                // Every live lookup wraps the SMO object afresh, so references are not reused
                // across calls.
                return item != null ? new AvailabilityDatabase(item, Parent) : null;
            }
        }

        /// <summary>
        /// Access an item in the collection by index.
        /// </summary>
        /// <param Name="Index">Index of element to select</param>
        public AvailabilityDatabase this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // An index outside the snapshot list throws ArgumentOutOfRangeException.
                    return m_snapCollection[Index];
                }
                var item = GetProperty(x => x[Index]);
                return item != null ? new AvailabilityDatabase(item, Parent) : null;
            }
        }

        #region Xml handling

        /// <summary>
        /// Prepare the collection for Xml serialization
        /// </summary>
        /// <param Name="reader"></param>
        /// <param Name="options"></param>
        /// <param Name="parentId"></param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            this.m_parentId = parentId;
            // Without ForceLoad, loading is deferred to first use of Count, Contains, an indexer
            // or enumeration.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// Output the collection in Xml
        /// </summary>        
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            this.Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            try
            {
                // Exceptions from enumeration cut the item list short without notice; what was
                // already written stays in the output.
                foreach (AvailabilityDatabase item in this)
                {
                    item?.ToXml(w, UniqId, options);
                }
            }
            catch (System.Exception)
            {
                // when properties are requested, but we're not created from XML, we may not have the collection set on the parent
                // so quietly swallow things
            }
        }

        /// <summary>
        /// Read this object in
        /// </summary>
        /// <param Name="reader">Reader instance</param>
        /// <param Name="options">Options to load with</param>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Returning false makes every caller fall back to the live SMO collection.
            if (reader == null) return false;
            if (m_loaded) return true;
            // Marked first so reentry returns early; a partial load is never retried.
            m_loaded = true;
            UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
            XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
            XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            // @Urn is "used" so just create/load it
            XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
            XmlSerializationHelper.GetPropertyObjectCached<Common.ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => new Common.ServerLoader.SqlPropertyCollection(this, null));
            XmlSerializationHelper.GetCollectionCached<AvailabilityDatabase>(reader, this, options, "Item", m_snapCollection, () => new AvailabilityDatabase(null, Parent));

            return true;
        }

        #endregion
    }
}
