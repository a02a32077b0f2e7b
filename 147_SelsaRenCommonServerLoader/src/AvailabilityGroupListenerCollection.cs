using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Shared.Objects;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Wraps the SMO availability group listener collection, reading from an XML snapshot when a
    /// reader is set and from live SMO objects otherwise.
    /// </summary>
    public class AvailabilityGroupListenerCollection :
        SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerCollection, Microsoft.SqlServer.Management.Smo.AvailabilityGroupListener, AvailabilityGroupListener>, ISqlObjectCollection, ISqlObjectCollection<AvailabilityGroupListener>
    {
        internal AvailabilityGroupListenerCollection(Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Snapshot-only constructor; no live collection is attached.
        /// </summary>
        public AvailabilityGroupListenerCollection()
        {
        }

        #region IEnumerable<AvailabilityGroupListener> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields the snapshot items, then every live listener; both run if both sources exist.
        /// </summary>
        public new IEnumerator<AvailabilityGroupListener> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (AvailabilityGroupListener Item in m_snapCollection)
                {
                    yield return Item;
                }
            }
            if (OriginalCollection != null)
            {
                foreach (Microsoft.SqlServer.Management.Smo.AvailabilityGroupListener Item in OriginalCollection)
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
                // Case-sensitive exact match against snapshot names.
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
            get { return "AvailabilityGroupListeners"; }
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
        public AvailabilityGroupListener this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns null for an unknown name.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }
                var item = GetProperty(x => x[Name]);
                // A fresh wrapper per call; compare listeners by name, not by reference.
                return item != null ? new AvailabilityGroupListener(item, Parent) : null;
            }
        }

        /// <summary>
        /// Access an item in the collection by index.
        /// </summary>
        /// <param Name="Index">Index of element to select</param>
        public AvailabilityGroupListener this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Out-of-range indexes throw here.
                    return m_snapCollection[Index];
                }
                var item = GetProperty(x => x[Index]);
                return item != null ? new AvailabilityGroupListener(item, Parent) : null;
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
            // Lazy by default; ForceLoad reads the snapshot at once.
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
                // Any exception while listing ends the items silently, keeping the items already
                // written.
                foreach (AvailabilityGroupListener item in this)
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
            // False tells callers to use the live collection.
            if (reader == null) return false;
            if (m_loaded) return true;
            // Flag set up front to stop reentrant loading; a failed load is not retried.
            m_loaded = true;
            UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
            XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
            XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            // @Urn is "used" so just create/load it
            XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
            XmlSerializationHelper.GetPropertyObjectCached<Common.ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => new Common.ServerLoader.SqlPropertyCollection(this, null));
            XmlSerializationHelper.GetCollectionCached<AvailabilityGroupListener>(reader, this, options, "Item", m_snapCollection, () => new AvailabilityGroupListener(null, Parent));

            return true;
        }

        #endregion
    }
}
