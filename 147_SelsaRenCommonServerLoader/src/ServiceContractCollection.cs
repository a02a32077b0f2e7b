using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo.Broker;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// ServiceContractCollection collection class.
    /// </summary>
    /// <remarks>Inherited from SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.ServiceContractCollection, Microsoft.SqlServer.Management.Smo.Broker.ServiceContract, ServiceContract>.</remarks>
    /// <seealso ref="SelsaRen.Common.ServerLoader.SqlObjectsCollection&lt;Microsoft.SqlServer.Management.Smo.Broker.ServiceContractCollection, Microsoft.SqlServer.Management.Smo.Broker.ServiceContract, ServiceContract&gt;"/>
    public class ServiceContractCollection
        : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Broker.ServiceContractCollection, Microsoft.SqlServer.Management.Smo.Broker.ServiceContract, ServiceContract>, ISqlObjectCollection, ISqlObjectCollection<ServiceContract>
    {
        /// <summary>
        /// Initializes a new instance of the ServiceContractCollection class from an SMO object.
        /// </summary>
        /// <param name="OriginalCollection">The original SMO collection object.</param>
        /// <param name="Parent">The parent.</param>
#pragma warning disable 1591
		/// <remarks>Overload constructor, not intended to instantiate from public code directly.</remarks>
#pragma warning restore 1591
        internal ServiceContractCollection(Microsoft.SqlServer.Management.Smo.Broker.ServiceContractCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Initializes a new instance of the ServiceContractCollection class.
        /// </summary>
        public ServiceContractCollection() : base()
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
        public new IEnumerator<SelsaRen.Common.ServerLoader.ServiceContract> GetEnumerator()
        {
            // Snapshot contracts are yielded first, then live ones if an original collection also
            // exists.
            if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (SelsaRen.Common.ServerLoader.ServiceContract item in m_snapCollection)
                {
                    yield return item;
                }
            }

            if (this.OriginalCollection != null)
            {
                // Count reads the snapshot when a reader is set, so this guard may reflect saved
                // data.
                if (this.Count > 0)
                {
                    foreach (object item in this.OriginalCollection)
                    {
                        // A wrong-typed element becomes null and is still yielded.
                        Microsoft.SqlServer.Management.Smo.Broker.ServiceContract contract = item as Microsoft.SqlServer.Management.Smo.Broker.ServiceContract;
                        yield return this.GetDestinationObject(contract);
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
            // Names in the snapshot are compared with ordinal equality.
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
                // Any reader, even for an empty snapshot, overrides the live SMO count.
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
                return "ServiceContracts";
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
        /// Gets the <see cref="SelsaRen.Common.ServerLoader.ServiceContract"/> object with the specified name.
        /// </summary>
        /// <param name="Name">The name.</param>
        public new ServiceContract this[String Name]
        {
            get
            {
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Null if no saved contract has this name.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.Broker.ServiceContract newObject = this.GetProperty(x => x[Name]);
                if (newObject != null)
                {
                    // A new wrapper is built on each access.
                    return new SelsaRen.Common.ServerLoader.ServiceContract(newObject, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the <see cref="SelsaRen.Common.ServerLoader.ServiceContract"/> object at the specified index.
        /// </summary>
        /// <param name="Index">The index.</param>
        public new ServiceContract this[Int32 Index]
        {
            get
            {
                if (this.InternalLoad(m_reader, ServerLoader.SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Indexes outside the list throw rather than return null.
                    return m_snapCollection[Index];
                }

                Microsoft.SqlServer.Management.Smo.Broker.ServiceContract newObject = this.GetProperty(X => X[Index]);
                if (newObject != null)
                {
                    return new SelsaRen.Common.ServerLoader.ServiceContract(newObject, Parent);
                }

                return null;
            }
        }

        /// <summary>
        /// Reading is lazy unless options.ForceLoad requests it immediately.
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
        /// Child data follows the closed element and refers to it by UniqId.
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
                foreach (SelsaRen.Common.ServerLoader.ServiceContract obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            { ExceptionHandler.Handle(e, this); }
        }

        /// <summary>
        /// Returns false only without a reader; afterwards the cached result stays and no reread
        /// happens.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // Set first to prevent a second load through reentrant calls.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
            
                XmlSerializationHelper.GetPropertyObjectCached<SelsaRen.Common.ServerLoader.Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Contracts are built around a null SMO object and carry snapshot data only.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new SelsaRen.Common.ServerLoader.ServiceContract((Microsoft.SqlServer.Management.Smo.Broker.ServiceContract)null, this.Parent));
            }

            return true;
        }
    }
}
