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
    /// Wraps the live target server collection, or an XML snapshot once FromXml has set a reader.
    /// The snapshot wins whenever a reader exists.
    /// </summary>
    [Serializable]
    public class TargetServerCollection : SqlObjectsCollection<
        Microsoft.SqlServer.Management.Smo.Agent.TargetServerCollection,
        Microsoft.SqlServer.Management.Smo.Agent.TargetServer,
        TargetServer>,
        ISqlObjectCollection,
        ISqlObjectCollection<TargetServer>,
        IEnumerable<TargetServer>
    {
        #region Constructors and destructor

        /// <summary>
        /// TargetServerCollection class internal constructor
        /// </summary>
        /// <param name="OriginalCollection">Copy or extract from specified original collection of objects</param>
        /// <param name="Parent">Parent object</param>
        internal TargetServerCollection(Microsoft.SqlServer.Management.Smo.Agent.TargetServerCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        { }

        /// <summary>
        /// TargetServerCollection class default constructor
        /// </summary>
        public TargetServerCollection()
        { }
        #endregion

        #region Overrided methods

        /// <summary>
        /// Private interface IEnumerable extension
        /// </summary>
        /// <returns>Current IEnumerator interface implementation</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Delegates to the generic enumerator.
            return GetEnumerator();
        }

        /// <summary>
        /// Helper method to extract aggregate current collection object pointer
        /// </summary>
        /// <returns>TargetServerCollection class pointer as IEnumerator of TargetServer objects</returns>
        public IEnumerator<TargetServer> GetEnumerator()
        {
            //If internal collection is loaded and has data, return from it
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot items are yielded first. The live items follow if the live collection
                // is not null, so both sets can appear together.
                foreach (TargetServer Item in m_snapCollection)
                    yield return Item;
            }

            //Enumerate the original collection of data, if any, converted to destination objects
            if (OriginalCollection != null)
                foreach(Microsoft.SqlServer.Management.Smo.Agent.TargetServer OriginalItem in OriginalCollection)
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
                // Ordinal, case-sensitive match, which may differ from the live Contains used on
                // the fallback path.
                var Value = m_snapCollection.Any(X => X.Name == Name);
                return Value;
            }

            //Check original collection of data, convert to destination and return it
            var Val = GetProperty(trgServ => trgServ.Contains(Name));
            // Reached only when no reader is set.
            return Val;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Property to get requested objects count
        /// </summary>
        public int Count
        {
            // The first read may trigger parsing of the snapshot.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                // Live-path count, used only without a snapshot reader.
                var Val = GetProperty(trgServ => trgServ.Count);
                return Val;
            }
        }

        /// <summary>
        /// TargetServers collection name
        /// </summary>
        public string Name
        {
            // Constant name, not read from the snapshot.
            get { return "TargetServers"; }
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
        /// TargetServer object by name indexer
        /// </summary>
        /// <param name="Name">Name of object</param>
        /// <returns>If object with specified name exists it will return information about it. Otherwise method will return NULL</returns>
        public TargetServer this[String Name]
        {
            // Null when the name is absent, and on the snapshot path the first match when names
            // repeat.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(X => X.Name == Name);

                // The live lookup is made through GetProperty.
                var Item = GetProperty(trgServ => trgServ[Name]);

                // Every call builds a new TargetServer wrapper around the live item.
                return Item == null ? null : new TargetServer(Item, Parent);
            }
        }

        /// <summary>
        /// TargetServer object by index
        /// </summary>
        /// <param name="Index">Index position</param>
        /// <returns>If index position is valid returns TargetServer object requested. Otherwise returns NULL</returns>
        public TargetServer this[int Index]
        {
            // On the snapshot path an index outside 0..Count-1 throws instead of returning null.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // Live-path lookup by position, made through GetProperty.
                var Item = GetProperty(trgServ => trgServ[Index]);

                // A null live result is returned as null, and anything else is wrapped anew.
                return Item == null ? null : new TargetServer(Item, Parent);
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
            // Only the reader is captured here, and the XML is read lazily unless ForceLoad is
            // set.
            m_reader = reader;
            // Kept for the deferred load.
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
            // Values are read through GetValueSafe so a failing getter cannot abort the element.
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
                // Enumeration may load the snapshot.
                foreach (TargetServer trgServCollection in this)
                    trgServCollection?.ToXml(w, UniqId, options);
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
            // A null reader sends callers to the live collection.
            if (reader == null) 
                return false;

            // The load runs at most once per instance.
            if (!m_loaded)
            {
                // The flag is set first, so a failure partway through is not retried.
                m_loaded = true;
                // UniqId is needed before the items because ToXml writes them under it.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Item elements become TargetServer objects with no live object and this
                // collection's parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new TargetServer(null, Parent));
            }

            // True for any non-null reader, regardless of how many items were found.
            return true;
        }
        #endregion
    }
}
