using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo.Broker;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// RemoteServiceBindingCollection collection class.
    /// </summary>
    /// <remarks>Inherited from SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBindingCollection, Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding, RemoteServiceBinding>.</remarks>
    /// <seealso ref="SelsaRen.Common.ServerLoader.SqlObjectsCollection&lt;Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBindingCollection, Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding, RemoteServiceBinding&gt;"/>
    public class RemoteServiceBindingCollection
        : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBindingCollection, Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding, RemoteServiceBinding>, ISqlObjectCollection, ISqlObjectCollection<RemoteServiceBinding>
    {
        /// <summary>
        /// Initializes a new instance of the RemoteServiceBindingCollection class from an SMO object.
        /// </summary>
        /// <param name="OriginalCollection">The original SMO collection object.</param>
        /// <param name="Parent">The parent.</param>
#pragma warning disable 1591
		/// <remarks>Overload constructor, not intended to instantiate from public code directly.</remarks>
#pragma warning restore 1591
        internal RemoteServiceBindingCollection(Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBindingCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the RemoteServiceBindingCollection class.
        /// </summary>
        public RemoteServiceBindingCollection() : base()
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
        public new IEnumerator<SelsaRen.Common.ServerLoader.RemoteServiceBinding> GetEnumerator()
        {
            // A reader makes the saved bindings the only ones yielded; the live branch is then
            // skipped.
            if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (SelsaRen.Common.ServerLoader.RemoteServiceBinding item in m_snapCollection)
                {
                    yield return item;
                }

                yield break;
            }

            if (this.OriginalCollection != null)
            {
                if (this.Count > 0)
                {
                    foreach (object item in this.OriginalCollection)
                    {
                        // Elements not of the binding type turn into null and are yielded through
                        // GetDestinationObject.
                        Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding binding = item as Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding;
                        yield return this.GetDestinationObject(binding);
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
            // The snapshot branch matches names by ordinal equality; the live branch defers to
            // SMO.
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
                // Once a reader is set, the snapshot count is returned even when it is zero.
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
                return "RemoteServiceBindings";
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
        /// Gets the <see cref="SelsaRen.Common.ServerLoader.RemoteServiceBinding"/> object with the specified name.
        /// </summary>
        /// <param name="Name">The name.</param>
        public new RemoteServiceBinding this[String Name]
        {
            get
            {
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Null when no saved binding carries the name.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding newObject = this.GetProperty(x => x[Name]);
                if (newObject != null)
                {
                    // Every lookup wraps the SMO object anew, so reference equality between
                    // results does not hold.
                    return new SelsaRen.Common.ServerLoader.RemoteServiceBinding(newObject, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="SelsaRen.Common.ServerLoader.RemoteServiceBinding"/> object at the specified index.
        /// </summary>
        /// <param name="Index">The index.</param>
        public new RemoteServiceBinding this[Int32 Index]
        {
            get
            {
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    // An invalid index throws from the list instead of giving null.
                    return m_snapCollection[Index];
                }

                Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding newObject = this.GetProperty(X => X[Index]);
                if (newObject != null)
                {
                    return new SelsaRen.Common.ServerLoader.RemoteServiceBinding(newObject, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Keeps the reader for lazy loading; reading happens now only with ForceLoad.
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
        /// Urn, Properties and items go after the closed element and link to it through UniqId.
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
                foreach (SelsaRen.Common.ServerLoader.RemoteServiceBinding obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            { ExceptionHandler.Handle(e, this); }
        }

        /// <summary>
        /// The false result for a null reader is the signal that sends every member to the live
        /// path.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // Marked loaded up front to stop recursive loading through members called during
                // the read.
                m_loaded = true;

                // Read before the children, which are keyed by this id.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            
                XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Bindings are rebuilt without an SMO object and rely only on the snapshot.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new SelsaRen.Common.ServerLoader.RemoteServiceBinding((Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBinding)null, this.Parent));
            }

            return true;
        }
    }
}
