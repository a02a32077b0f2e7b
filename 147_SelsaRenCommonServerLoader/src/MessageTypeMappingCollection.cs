using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo.Broker;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// MessageTypeMappingCollection collection class.
    /// </summary>
    /// <remarks>Inherited from SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMappingCollection, Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping, MessageTypeMapping>.</remarks>
    /// <seealso ref="SelsaRen.Common.ServerLoader.SqlObjectsCollection&lt;Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMappingCollection, Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping, MessageTypeMapping&gt;"/>
    public class MessageTypeMappingCollection
        : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMappingCollection, Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping, MessageTypeMapping>, ISqlObjectCollection, ISqlObjectCollection<MessageTypeMapping>
    {
        /// <summary>
        /// Initializes a new instance of the MessageTypeMappingCollection class from an SMO object.
        /// </summary>
        /// <param name="OriginalCollection">The original SMO collection object.</param>
        /// <param name="Parent">The parent.</param>
#pragma warning disable 1591
		/// <remarks>Overload constructor, not intended to instantiate from public code directly.</remarks>
#pragma warning restore 1591
        internal MessageTypeMappingCollection(Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMappingCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MessageTypeMappingCollection class.
        /// </summary>
        public MessageTypeMappingCollection() : base()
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
        public new IEnumerator<SelsaRen.Common.ServerLoader.MessageTypeMapping> GetEnumerator()
        {
            // Snapshot mappings come first; with both a reader and an original collection, the
            // live ones follow.
            if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (SelsaRen.Common.ServerLoader.MessageTypeMapping item in m_snapCollection)
                {
                    yield return item;
                }
            }

            if (this.OriginalCollection != null)
            {
                // This Count uses the snapshot when a reader is set, so it can block or allow the
                // live walk on snapshot data.
                if (this.Count > 0)
                {
                    foreach (object item in this.OriginalCollection)
                    {
                        // The as-cast yields null for an element of another type, and that null is
                        // still passed on.
                        Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping mapping = item as Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping;
                        yield return this.GetDestinationObject(mapping);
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
            // Snapshot lookup compares names with ordinal equality, which may differ from the SMO
            // lookup below.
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
                // Any reader, even one whose snapshot holds no items, takes precedence over the
                // live count.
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
                return "MessageTypeMappings";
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
        /// Gets the <see cref="SelsaRen.Common.ServerLoader.MessageTypeMapping"/> object with the specified name.
        /// </summary>
        /// <param name="Name">The name.</param>
        public new MessageTypeMapping this[String Name]
        {
            get
            {
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    // A missing name gives null here, matching the live branch.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping newObject = this.GetProperty(x => x[Name]);
                if (newObject != null)
                {
                    // A fresh wrapper is created on every call instead of reusing a cached one.
                    return new SelsaRen.Common.ServerLoader.MessageTypeMapping(newObject, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="SelsaRen.Common.ServerLoader.MessageTypeMapping"/> object at the specified index.
        /// </summary>
        /// <param name="Index">The index.</param>
        public new MessageTypeMapping this[Int32 Index]
        {
            get
            {
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Out-of-range indexes throw from the list rather than returning null.
                    return m_snapCollection[Index];
                }

                Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping newObject = this.GetProperty(X => X[Index]);
                if (newObject != null)
                {
                    return new SelsaRen.Common.ServerLoader.MessageTypeMapping(newObject, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Loading is deferred until first access unless options.ForceLoad is set.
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
        /// Child elements are written after this element is closed and carry UniqId to point back
        /// to it.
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
                foreach (SelsaRen.Common.ServerLoader.MessageTypeMapping obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            { ExceptionHandler.Handle(e, this); }
        }

        /// <summary>
        /// Without a reader it reports false so callers fall back to the live SMO collection.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // Flagged before reading so that reentrant access does not trigger a second load.
                m_loaded = true;

                // UniqId must be restored first since written children reference it.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            
                XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Items are made around a null SMO mapping and hold snapshot values only.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new SelsaRen.Common.ServerLoader.MessageTypeMapping((Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping)null, this.Parent));
            }

            return true;
        }
    }
}
