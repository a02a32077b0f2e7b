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
    /// Wraps the live proxy account collection, or a snapshot read from XML when FromXml has set a
    /// reader. The snapshot is preferred whenever a reader exists.
    /// </summary>
    [Serializable]
    public class ProxyAccountCollection : SqlObjectsCollection<
        Microsoft.SqlServer.Management.Smo.Agent.ProxyAccountCollection,
        Microsoft.SqlServer.Management.Smo.Agent.ProxyAccount,
        ProxyAccount>,
        ISqlObjectCollection,
        ISqlObjectCollection<ProxyAccount>,
        IEnumerable<ProxyAccount>
    {
        #region Constructors and destructor

        /// <summary>
        /// ProxyAccountCollection class internal constructor
        /// </summary>
        /// <param name="OriginalCollection">Copy or extract from specified original collection of objects</param>
        /// <param name="Parent">Parent object</param>
        internal ProxyAccountCollection(Microsoft.SqlServer.Management.Smo.Agent.ProxyAccountCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        { }

        /// <summary>
        /// ProxyAccountCollection class default constructor
        /// </summary>
        public ProxyAccountCollection()
        { }
        #endregion

        #region Overrided methods

        /// <summary>
        /// Private interface IEnumerable extension
        /// </summary>
        /// <returns>Current IEnumerator interface implementation</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Shares the generic enumerator so both enumeration paths behave the same.
            return GetEnumerator();
        }

        /// <summary>
        /// Helper method to extract aggregate current collection object pointer
        /// </summary>
        /// <returns>ProxyAccountCollection class pointer as IEnumerator of ProxyAccount objects</returns>
        public IEnumerator<ProxyAccount> GetEnumerator()
        {
            //If internal collection is loaded and has data, return from it
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot items come first. The live collection is still enumerated afterwards
                // when it is not null, so both sets can be returned together.
                foreach (ProxyAccount Item in m_snapCollection)
                    yield return Item;
            }

            //Enumerate the original collection of data, if any, converted to destination objects
            if (OriginalCollection != null)
                foreach(Microsoft.SqlServer.Management.Smo.Agent.ProxyAccount OriginalItem in OriginalCollection)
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
                // Uses ordinal, case-sensitive name equality, which can differ from the live
                // collection's Contains.
                var Value = m_snapCollection.Any(X => X.Name == Name);
                return Value;
            }

            //Check original collection of data, convert to destination and return it
            var Val = GetProperty(prxOpColl => prxOpColl.Contains(Name));
            // Fallback used only when no reader is set.
            return Val;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Property to get requested objects count
        /// </summary>
        public int Count
        {
            // The first access may parse the snapshot XML.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                // Live-path count, used only without a snapshot reader.
                var Val = GetProperty(prxy => prxy.Count);
                return Val;
            }
        }

        /// <summary>
        /// ProxyAccounts collection name
        /// </summary>
        public string Name
        {
            // Fixed collection name.
            get { return "ProxyAccounts"; }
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
        /// ProxyAccount object by name indexer
        /// </summary>
        /// <param name="Name">Name of object</param>
        /// <returns>If object with specified name exists it will return information about it. Otherwise method will return NULL</returns>
        public ProxyAccount this[String Name]
        {
            // Returns null for an unknown name, and on the snapshot path the first match if names
            // repeat.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(X => X.Name == Name);

                // The live lookup is made through GetProperty.
                var Item = GetProperty(prxy => prxy[Name]);

                // A fresh ProxyAccount wrapper is created per call, or null is returned when none
                // is found.
                return Item == null ? null : new ProxyAccount(Item, Parent);
            }
        }

        /// <summary>
        /// ProxyAccount object by index
        /// </summary>
        /// <param name="Index">Index position</param>
        /// <returns>If index position is valid returns ProxyAccount object requested. Otherwise returns NULL</returns>
        public ProxyAccount this[int Index]
        {
            // An out-of-range index throws on the snapshot path instead of returning null.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // Live-path lookup by position, made through GetProperty.
                var Item = GetProperty(prxy => prxy[Index]);

                // Wraps the live item in a new ProxyAccount each time, or returns null when none
                // is found.
                return Item == null ? null : new ProxyAccount(Item, Parent);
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
            // Parsing is deferred until first access unless ForceLoad is set.
            m_reader = reader;
            // Stored for the lazy load that runs later.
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
            // GetValueSafe keeps a failing getter from aborting the element.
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
                // May trigger the snapshot load.
                foreach (ProxyAccount prxCollection in this)
                    prxCollection?.ToXml(w, UniqId, options);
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
            // With no reader there is no snapshot, so members use the live collection.
            if (reader == null) 
                return false;

            // The snapshot is read at most once per instance.
            if (!m_loaded)
            {
                // The flag is set before reading, so a failed load is not attempted again.
                m_loaded = true;
                // UniqId is restored first because the child items are keyed by it on write.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Item elements become ProxyAccount objects with no live object and this
                // collection's parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new ProxyAccount(null, Parent));
            }

            // True for any non-null reader, even if the snapshot held no items.
            return true;
        }
        #endregion
    }
}
