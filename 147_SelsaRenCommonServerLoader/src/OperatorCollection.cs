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
    /// Wraps the live operator collection, or a snapshot read from XML when FromXml has supplied a
    /// reader. The snapshot is preferred, and the live collection is used only when no reader is
    /// set.
    /// </summary>
    [Serializable()]
    public class OperatorCollection : SqlObjectsCollection<
        Microsoft.SqlServer.Management.Smo.Agent.OperatorCollection,
        Microsoft.SqlServer.Management.Smo.Agent.Operator,
        Operator>,
        ISqlObjectCollection,
        ISqlObjectCollection<Operator>,
        IEnumerable<Operator>
    {
        #region Constructors and destructor

        /// <summary>
        /// OperatorCollection class internal constructor
        /// </summary>
        /// <param name="OriginalCollection">Copy or extract from specified original collection of objects</param>
        /// <param name="Parent">Parent object</param>
        internal OperatorCollection(Microsoft.SqlServer.Management.Smo.Agent.OperatorCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        { }

        /// <summary>
        /// OperatorCollection class default constructor
        /// </summary>
        public OperatorCollection()
        { }
        #endregion

        #region Overrided methods

        /// <summary>
        /// Private interface IEnumerable extension
        /// </summary>
        /// <returns>Current IEnumerator interface implementation</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Routes non-generic enumeration through the generic enumerator so both share the same
            // logic.
            return GetEnumerator();
        }

        /// <summary>
        /// Helper method to extract aggregate current collection object pointer
        /// </summary>
        /// <returns>OperatorCollection class pointer as IEnumerator of Operator objects</returns>
        public IEnumerator<Operator> GetEnumerator()
        {
            //If internal collection is loaded and has data, return from it
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot items only. The live collection is not enumerated when a snapshot is
                // present.
                foreach (Operator Item in m_snapCollection)
                    yield return Item;
                yield break;
            }

            //Enumerate the original collection of data, if any, converted to destination objects
            if (OriginalCollection != null)
                foreach(Microsoft.SqlServer.Management.Smo.Agent.Operator OriginalItem in OriginalCollection)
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
                // Name comparison is ordinal and case-sensitive, which may not match the live
                // collection's Contains on the fallback path.
                var Value = m_snapCollection.Any(X => X.Name == Name);
                return Value;
            }

            //Check original collection of data, convert to destination and return it
            var Val = GetProperty(ctsOp => ctsOp.Contains(Name));
            // Used only when no reader is set, in which case the live collection answers through
            // GetProperty.
            return Val;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Property to get requested objects count
        /// </summary>
        public int Count
        {
            // The first read of Count may trigger the lazy snapshot parse.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                // Live-path count, taken only when no snapshot reader is present.
                var Val = GetProperty(opColl => opColl.Count);
                return Val;
            }
        }

        /// <summary>
        /// Operators collection name
        /// </summary>
        public string Name
        {
            // Constant name, not taken from the snapshot.
            get { return "Operators"; }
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
        /// Operator object by name indexer
        /// </summary>
        /// <param name="Name">Name of object</param>
        /// <returns>If object with specified name exists it will return information about it. Otherwise method will return NULL</returns>
        public Operator this[String Name]
        {
            // Returns null when no operator has that name, and on the snapshot path returns the
            // first match if names repeat.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(X => X.Name == Name);

                // The live lookup is made through GetProperty.
                var Item = GetProperty(ctsOp => ctsOp[Name]);

                // Every call creates a new Operator wrapper, so reference equality between two
                // reads does not hold.
                return Item == null ? null : new Operator(Item, Parent);
            }
        }

        /// <summary>
        /// Operator object by index
        /// </summary>
        /// <param name="Index">Index position</param>
        /// <returns>If index position is valid returns Operator object requested. Otherwise returns NULL</returns>
        public Operator this[int Index]
        {
            // An index outside 0..Count-1 throws on the snapshot path instead of returning null.
            get
            {
                //Check internal object collection by data, cast and return it
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // Live-path lookup by position, made through GetProperty.
                var Item = GetProperty(custOp => custOp[Index]);

                // A null live result is passed back as null, and anything else is wrapped anew.
                return Item == null ? null : new Operator(Item, Parent);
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
            // Parsing is deferred, and only the reader and parent id are kept unless ForceLoad is
            // set.
            m_reader = reader;
            // Held for the lazy load that happens after this method has returned.
            m_parentId = parentId;

            //If force load is set to true force to internal load XML snap data. Otherwise do that on as needed basis
            if (options.ForceLoad)
                InternalLoad(m_reader,options);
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
            // Attributes are read through GetValueSafe so a failing getter does not abort writing
            // the element.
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
                foreach (Operator opCollection in this)
                    opCollection?.ToXml(w, UniqId, options);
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
            // Without a reader there is no snapshot, and callers use the live collection instead.
            if (reader == null) 
                return false;

            // The snapshot is parsed at most once per instance.
            if (!m_loaded)
            {
                // The flag is set before reading, so an exception during the load is not retried.
                m_loaded = true;
                // UniqId must be restored first because ToXml writes the child items under it.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Each item element becomes an Operator with no live object and this collection's
                // parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new Operator(null, Parent));
            }

            // Returns true for any non-null reader, including a snapshot with zero items.
            return true;
        }
        #endregion
    }
}
