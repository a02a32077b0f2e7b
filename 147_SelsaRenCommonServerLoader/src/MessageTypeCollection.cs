using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo.Broker;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// MessageTypeCollection collection class.
    /// </summary>
    /// <remarks>Inherited from SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.MessageTypeCollection, Microsoft.SqlServer.Management.Smo.Broker.MessageType, MessageType>.</remarks>
    /// <seealso ref="SelsaRen.Common.ServerLoader.SqlObjectsCollection&lt;Microsoft.SqlServer.Management.Smo.Broker.MessageTypeCollection, Microsoft.SqlServer.Management.Smo.Broker.MessageType, MessageType&gt;"/>
    public class MessageTypeCollection
        : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.MessageTypeCollection, Microsoft.SqlServer.Management.Smo.Broker.MessageType, MessageType>, ISqlObjectCollection, ISqlObjectCollection<MessageType>
    {
        /// <summary>
        /// Initializes a new instance of the MessageTypeCollection class from an SMO object.
        /// </summary>
        /// <param name="OriginalCollection">The original SMO collection object.</param>
        /// <param name="Parent">The parent.</param>
#pragma warning disable 1591
		/// <remarks>Overload constructor, not intended to instantiate from public code directly.</remarks>
#pragma warning restore 1591
        internal MessageTypeCollection(Microsoft.SqlServer.Management.Smo.Broker.MessageTypeCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MessageTypeCollection class.
        /// </summary>
        public MessageTypeCollection() : base()
        {
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An IEnumerator that can be used to iterate through the collection.</returns>
        public new IEnumerator<SelsaRen.Common.ServerLoader.MessageType> GetEnumerator()
        {
            // When a snapshot reader is set, only the saved items are yielded; the live SMO
            // branch below is skipped.
            if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (SelsaRen.Common.ServerLoader.MessageType item in m_snapCollection)
                {
                    yield return item;
                }

                yield break;
            }

            // Count is checked before walking the SMO collection; it reads the live collection
            // here since no reader exists.
            if (this.OriginalCollection != null)
            {
                if (this.Count > 0)
                {
                    foreach (object item in this.OriginalCollection)
                    {
                        // A non-matching element becomes null through the cast and is still handed
                        // to GetDestinationObject.
                        Microsoft.SqlServer.Management.Smo.Broker.MessageType messageType = item as Microsoft.SqlServer.Management.Smo.Broker.MessageType;
                        yield return this.GetDestinationObject(messageType);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the collection contains an object with the provided name
        /// </summary>
        /// <param name="Name">The name of the object.</param>
        public bool Contains(String Name)
        {
            // A snapshot answers by comparing names with ordinal equality; the live branch leaves
            // the match to the SMO collection.
            if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Any(X => X.Name == Name);
            }

            return this.GetProperty(X => X.Contains(Name));
        }

        /// <summary>
        /// Gets the count of objects in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                // InternalLoad returns false only when no reader is set, so any snapshot, even an
                // empty one, wins over the live collection.
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }

                return this.GetProperty(x => x.Count);
            }
        }

        /// <summary>
        /// Gets the name of the collection.
        /// </summary>
        public String Name
        {
            get
            {
                return "MessageTypes";
            }
        }

        /// <summary>
        /// Refreshes the collection. The collection data will stay outdated until refresh is called.
        /// </summary>
        /// <returns>true if success;otherwise false</returns>
        public bool Refresh()
        {
		    return RefreshCollection();	
		}

        /// <summary>
        /// Gets the <see cref="SelsaRen.Common.ServerLoader.MessageType"/> object with the specified name.
        /// </summary>
        /// <param name="Name">The name.</param>
        public new MessageType this[String Name]
        {
            get
            {
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns null when no snapshot item carries that name, the same as a live
                    // miss.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.Broker.MessageType newObject = this.GetProperty(x => x[Name]);
                if (newObject != null)
                {
                    // Each live lookup builds a new wrapper, so two calls for one name give two
                    // distinct objects.
                    return new SelsaRen.Common.ServerLoader.MessageType(newObject, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="SelsaRen.Common.ServerLoader.MessageType"/> object at the specified index.
        /// </summary>
        /// <param name="Index">The index.</param>
        public new MessageType this[Int32 Index]
        {
            get
            {
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Snapshot indexing goes straight to the list, so an index below zero or past
                    // Count throws instead of returning null.
                    return m_snapCollection[Index];
                }

                Microsoft.SqlServer.Management.Smo.Broker.MessageType newObject = this.GetProperty(X => X[Index]);
                if (newObject != null)
                {
                    return new SelsaRen.Common.ServerLoader.MessageType(newObject, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Only stores the reader and parent id; the XML is read at first access unless ForceLoad
        /// asks for it now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// The element is closed before Urn, Properties and items are written, so they follow it as
        /// siblings tied to it by UniqId.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            
            try
            {
                foreach (SelsaRen.Common.ServerLoader.MessageType obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            { ExceptionHandler.Handle(e, this); }
        }

        /// <summary>
        /// Returns true whenever a reader exists, even after the first load; later calls do not
        /// read again.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // Set before reading so a nested access during loading does not start a second
                // load.
                m_loaded = true;

                // UniqId is read first because the children written by ToXml refer to this id.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            
                XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Each saved item is rebuilt around a null SMO object, so it holds only snapshot
                // data.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new SelsaRen.Common.ServerLoader.MessageType((Microsoft.SqlServer.Management.Smo.Broker.MessageType)null, this.Parent));
            }

            return true;
        }
    }
}
