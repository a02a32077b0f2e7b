#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Microsoft.SqlServer.Management.Smo.Agent;
#endregion
namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Wraps the live operator-category collection, or a snapshot read from XML when a reader has
    /// been set through FromXml. Every member tries the snapshot first and only falls back to the
    /// live collection when no reader is set.
    /// </summary>
    [Serializable]
    public class OperatorCategoryCollection : SqlObjectsCollection<
        Microsoft.SqlServer.Management.Smo.Agent.OperatorCategoryCollection,
        Microsoft.SqlServer.Management.Smo.Agent.OperatorCategory,
        OperatorCategory>,
        ISqlObjectCollection,
        ISqlObjectCollection<OperatorCategory>,
        IEnumerable<OperatorCategory>
    {
        #region Constructors and destructor

        /// <summary>
        /// OperatorCategoryCollection class internal constructor
        /// </summary>
        /// <param name="OriginalCollection">Copy or extract from specified original collection of objects</param>
        internal OperatorCategoryCollection(Microsoft.SqlServer.Management.Smo.Agent.OperatorCategoryCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        { }

        /// <summary>
        /// OperatorCategoryCollection class default constructor
        /// </summary>
        public OperatorCategoryCollection()
        { }

        #endregion

        #region Overrided methods

        /// <summary>
        /// Private interface IEnumerable extension
        /// </summary>
        /// <returns>Current IEnumerator interface implementation</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the generic enumerator so both enumeration paths share the
            // snapshot-then-live logic.
            return GetEnumerator();
        }

        /// <summary>
        /// Helper method to extract aggregate current collection object pointer
        /// </summary>
        /// <returns>OperatorCategoryCollection class pointer as IEnumerator of OperatorCategory objects</returns>
        public IEnumerator<OperatorCategory> GetEnumerator()
        {
            //If internal collection is loaded and has data, return from it
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // When a reader is set, snapshot items are yielded first. The live collection
                // below is still enumerated afterwards if it is not null, so a collection holding
                // both yields both sets.
                foreach (OperatorCategory Item in m_snapCollection)
                    yield return Item;
            }

            //Enumerate the original collection of data, if any, converted to destination objects
            if (OriginalCollection != null)
                foreach(Microsoft.SqlServer.Management.Smo.Agent.OperatorCategory OriginalItem in OriginalCollection)
                    yield return GetDestinationObject(OriginalItem);
        }

        /// <summary>
        /// Method to find out if object with specified name exists in current collection
        /// </summary>
        /// <param name="Name">Object Name</param>
        /// <returns>True if specified object with specified name exists in current collection</returns>
        public bool Contains(String Name)
        {
            //Check internal object collection by data, cast and return it
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Name matching here is ordinal and case-sensitive, which can differ from the live
                // collection's own Contains used on the fallback path.
                var Value = m_snapCollection.Any(X => X.Name == Name);
                return Value;
            }

            //Check original collection of data, convert to destination and return it
            var Val = GetProperty(custOpCat => custOpCat.Contains(Name));
            // Reached only when no reader is set, so InternalLoad returned false and the live
            // collection answers through GetProperty.
            return Val;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Property to get requested objects count
        /// </summary>
        public int Count
        {
            // Calling Count triggers the lazy snapshot load on first use, so the first read may
            // parse XML.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                // Live-path count, used only when no snapshot reader is present.
                var Val = GetProperty(custOpCat => custOpCat.Count);
                return Val;
            }
        }

        /// <summary>
        /// OperatorCategories collection name
        /// </summary>
        public string Name
        {
            // Fixed collection name, independent of the parent object or the snapshot contents.
            get { return "OperatorCategories"; }
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Refresh requested collection
        /// </summary>
        /// <returns>True if collection has been successfully refreshed</returns>
        public bool Refresh()
        {
            //Refresh collection
            return RefreshCollection();
        }

        #endregion

        #region Inderxers

        /// <summary>
        /// OperatorCategory object by name indexer
        /// </summary>
        /// <param name="Name">Name of object</param>
        /// <returns>If object with specified name exists it will return information about it. Otherwise method will return NULL</returns>
        public OperatorCategory this[String Name]
        {
            // Returns null for an unknown name on both paths, and on the snapshot path returns the
            // first match if names repeat.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(X => X.Name == Name);

                // The live item is wrapped in a new OperatorCategory on every call, so two reads
                // of the same name give distinct wrapper instances.
                var Item = GetProperty(custOpCat => custOpCat[Name]);

                // A null result from the live lookup is passed through as null rather than
                // wrapped.
                return Item == null ? null : new OperatorCategory(Item, Parent);
            }
        }

        /// <summary>
        /// OperatorCategory object by index
        /// </summary>
        /// <param name="Index">Index position</param>
        /// <returns>If index position is valid returns OperatorCategory object requested. Otherwise returns NULL</returns>
        public OperatorCategory this[int Index]
        {
            // On the snapshot path an index outside 0..Count-1 throws from the list indexer
            // instead of returning null.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // Behaviour for an invalid index on the live path depends on the live collection's
                // indexer as reached through GetProperty.
                var Item = GetProperty(custOpCat => custOpCat[Index]);

                // Each call builds a fresh wrapper around the live item, or returns null when none
                // is found.
                return Item == null ? null : new OperatorCategory(Item, Parent);
            }
        }
        #endregion
        #region XML serialization

        /// <summary>
        /// Deserialize method
        /// </summary>
        /// <param name="reader"><see cref="SnapReader"/> object passed in for deserialization</param> 
        /// <param name="options">Options that passed in to be used in deserialization process</param>
        /// <param name="parentId">Parent object global hash code</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are stored here, and the XML is parsed later on first
            // access unless ForceLoad is set.
            m_reader = reader;
            // Kept for use when the snapshot is read lazily after FromXml has returned.
            m_parentId = parentId;

            //If force load is set to true force to internal load XML snap data. Otherwise do that on as needed basis
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Serialize method
        /// </summary>
        /// <param name="w"><see cref="XmlWriter"/> class used for serialization</param>
        /// <param name="parentId">Parent object reference hash code</param>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            //Writes xml object element start
            WriteStartElement(w, parentId);

            //Serialize ObjectState object properties
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            // The State and UserData attributes are read through GetValueSafe so a failing getter
            // does not stop the element being written.
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            //Writes xml object element end
            WriteEndElement(w);

            //Serialize object URN class
            this.Urn?.ToXml(w, UniqId, options);

            //Serialize SNAP properties
            this.Properties?.ToXml(w, UniqId, options);

            //Serialize all collection objects
            try
            {
                // Enumerating this collection may trigger the snapshot load and yields both
                // snapshot and live items.
                foreach (OperatorCategory catCollection in this)
                    catCollection?.ToXml(w, UniqId, options);
            }
            catch (Exception e) { ExceptionHandler.Handle(e, this); }

        }
        #endregion

        #region Snap providers

        /// <summary>
        /// Method to internally load data from snap serialized source
        /// </summary>
        /// <param name="reader">SNAP reading structure</param>
        /// <returns>True if load succeded false otherwise</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader means this instance was not built from XML, so callers fall back to
            // the live collection.
            if (reader == null) 
                return false;

            // The load runs at most once per instance, and later calls just report that snapshot
            // data is available.
            if (!m_loaded)
            {
                // The flag is set before reading, so a failure partway through is not retried on
                // the next access.
                m_loaded = true;
                // UniqId is read first because the items below are written under this id by ToXml.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Each item element is materialised as an OperatorCategory with no live object and
                // this collection's parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new OperatorCategory(null, Parent));
            }

            // True whenever a reader exists, even if the snapshot held no items.
            return true;
        }
        #endregion
    }
}
