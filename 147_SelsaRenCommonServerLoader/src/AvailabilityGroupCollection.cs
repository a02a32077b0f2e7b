using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Shared.Objects;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Wraps the SMO availability group collection; unlike its siblings, live groups are read once
    /// and cached in m_AllGroups.
    /// </summary>
    public class AvailabilityGroupCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.AvailabilityGroupCollection, Microsoft.SqlServer.Management.Smo.AvailabilityGroup, AvailabilityGroup>, ISqlObjectCollection, ISqlObjectCollection<AvailabilityGroup>
    {
        internal AvailabilityGroupCollection(Microsoft.SqlServer.Management.Smo.AvailabilityGroupCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Used for snapshot loading; OriginalCollection stays unset.
        /// </summary>
        public AvailabilityGroupCollection()
        {
        }

        #region IEnumerable<AvailabilityGroup> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Snapshot items when a reader is set, otherwise the cached live list.
        /// </summary>
        public new IEnumerator<AvailabilityGroup> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (AvailabilityGroup Item in m_snapCollection)
                {
                    yield return Item;
                }
                yield break;
            }
            // After the first call the cached list is reused, so groups added or removed on the
            // server are not seen by later enumerations.
            SafeLoadAvailabiltyGroups();
            if (m_AllGroups != null)
            {
                foreach (AvailabilityGroup Item in m_AllGroups)
                {
                    yield return Item;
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
            // Contains, Count and the indexers bypass m_AllGroups and query the live collection
            // directly, so they can disagree with enumeration after server changes.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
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
            get { return "AvailabilityGroups"; }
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
        public AvailabilityGroup this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Null when no snapshot group has this exact name.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }
                var item = GetProperty(x => x[Name]);
                return item != null ? new AvailabilityGroup(item, Parent) : null;
            }
        }

        /// <summary>
        /// Access an item in the collection by index.
        /// </summary>
        /// <param Name="Index">Index of element to select</param>
        public AvailabilityGroup this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Throws for an index outside the snapshot list.
                    return m_snapCollection[Index];
                }
                var item = GetProperty(x => x[Index]);
                return item != null ? new AvailabilityGroup(item, Parent) : null;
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
            // Deferred otherwise until a member first needs snapshot data.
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
                // Failures while enumerating stop item output silently after the items already
                // written.
                foreach (AvailabilityGroup item in this)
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
            // Null reader means live mode.
            if (reader == null) return false;
            if (m_loaded) return true;
            // Set before the reads to stop reentrant loads; not reset on failure.
            m_loaded = true;
            UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
            XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
            XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            // @Urn is "used" so just create/load it
            XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
            XmlSerializationHelper.GetPropertyObjectCached<Common.ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => new Common.ServerLoader.SqlPropertyCollection(this, null));
            XmlSerializationHelper.GetCollectionCached<AvailabilityGroup>(reader, this, options, "Item", m_snapCollection, () => new AvailabilityGroup(null, Parent));

            return true;
        }

        #endregion

        /// <summary>
        /// Null until the first live enumeration; afterwards never null, possibly empty or partial.
        /// </summary>
        private List<AvailabilityGroup> m_AllGroups;
        private void SafeLoadAvailabiltyGroups()
        {
            if (m_AllGroups != null)
            {
                return;
            }
            // Assigned before the loop, so after a failure the partial list is kept and never
            // reloaded.
            m_AllGroups = new List<AvailabilityGroup>();
            try
            {
                // With a null OriginalCollection this throws and the handler receives it, leaving
                // an empty list.
                foreach (Microsoft.SqlServer.Management.Smo.AvailabilityGroup Item in OriginalCollection)
                {
                    m_AllGroups.Add(GetDestinationObject(Item));
                }
            }
            catch (System.Exception ex)
            {
                // The error goes to ExceptionHandler instead of the caller, so enumeration
                // proceeds with whatever groups were read.
                ExceptionHandler.Handle(ex, this);
            }
        }
    }
}
