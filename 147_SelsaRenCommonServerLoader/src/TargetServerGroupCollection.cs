using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Shared.Objects;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Wraps the SMO target server group collection: reads go to the XML snapshot once a reader is
    /// set, otherwise to the live SMO collection through GetProperty.
    /// </summary>
    public class TargetServerGroupCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Agent.TargetServerGroupCollection, Microsoft.SqlServer.Management.Smo.Agent.TargetServerGroup, TargetServerGroup>, ISqlObjectCollection, ISqlObjectCollection<TargetServerGroup>
    {
        internal TargetServerGroupCollection(Microsoft.SqlServer.Management.Smo.Agent.TargetServerGroupCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Parameterless form used when the collection is rebuilt from a snapshot;
        /// OriginalCollection stays unset, so only snapshot data is served.
        /// </summary>
        public TargetServerGroupCollection()
        {
        }

        #region IEnumerable<TargetServerGroup> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Snapshot items come first, then live items; when both a reader and OriginalCollection
        /// are present, the caller gets both sets in one pass.
        /// </summary>
        public new IEnumerator<TargetServerGroup> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (TargetServerGroup Item in m_snapCollection)
                {
                    yield return Item;
                }
            }
            if (OriginalCollection != null)
            {
                foreach (Microsoft.SqlServer.Management.Smo.Agent.TargetServerGroup Item in OriginalCollection)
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
            // Name matching on snapshot items is an ordinal, case-sensitive string comparison,
            // which can differ from how the live collection compares names.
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
            get { return "TargetServerGroups"; }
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
        public TargetServerGroup this[string Name]
        {
            get
            {
                // A name not in the snapshot gives null rather than an exception.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }
                // Each live hit builds a new wrapper, so two lookups of the same name return
                // different instances.
                var item = GetProperty(x => x[Name]);
                return item != null ? new TargetServerGroup(item, Parent) : null;
            }
        }

        /// <summary>
        /// Access an item in the collection by index.
        /// </summary>
        /// <param Name="Index">Index of element to select</param>
        public TargetServerGroup this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Unlike the live branch, an out-of-range index here throws from the list
                    // instead of returning null.
                    return m_snapCollection[Index];
                }
                var item = GetProperty(x => x[Index]);
                return item != null ? new TargetServerGroup(item, Parent) : null;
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
            // Without ForceLoad the reader is only stored and loading waits for the first member
            // access.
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
                // Enumerating this may touch the live server; any failure ends item output
                // silently, leaving the element with its header, Urn and properties but only the
                // items written so far.
                foreach (TargetServerGroup item in this)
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
            // No reader means no snapshot: false sends callers to the live collection.
            if (reader == null) return false;
            if (m_loaded) return true;
            // Set before reading so a re-entrant call during the reads below returns true instead
            // of loading twice; a read that throws still leaves the collection marked loaded.
            m_loaded = true;
            UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
            XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
            XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            // @Urn is "used" so just create/load it
            XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
            XmlSerializationHelper.GetPropertyObjectCached<Common.ServerLoader.SqlPropertyCollection>(reader, this, options, "Properties", () => new Common.ServerLoader.SqlPropertyCollection(this, null));
            // Items are appended to m_snapCollection; the factory gives each new item the same
            // Parent as this collection.
            XmlSerializationHelper.GetCollectionCached<TargetServerGroup>(reader, this, options, "Item", m_snapCollection, () => new TargetServerGroup(null, Parent));

            return true;
        }

        #endregion
    }
}
