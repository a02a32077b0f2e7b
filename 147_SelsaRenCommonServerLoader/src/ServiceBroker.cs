/*
 * Represents a database's Service Broker as a container for its message types, contracts,
 * services, queues, routes, remote service bindings and priorities, read from a live SMO
 * ServiceBroker or from an XML snapshot. Each collection getter asks InternalLoad whether a
 * snapshot reader is attached, then either returns the cached collection or wraps the matching SMO
 * collection. ToXml writes only State and UserData as attributes. It then writes the URN, each
 * collection the options do not exclude, and the property collection, all linked to this object
 * through UniqId.
 */
using Microsoft.SqlServer.Management.Broker;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Smo.Broker;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Derives from SqlObject rather than SqlScriptableObject, so it has no Script method and ToXml
    /// never writes script text.
    /// </summary>
    public class ServiceBroker : SqlObject<Microsoft.SqlServer.Management.Smo.Broker.ServiceBroker>, ISqlObject
    {
        #region Constructors

        /// <summary>
        /// The SMO broker is the source for every getter as long as no reader is attached.
        /// </summary>
        internal ServiceBroker(Microsoft.SqlServer.Management.Smo.Broker.ServiceBroker OriginalObject, SqlObjectBase Parent) :
            base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Builds an instance with no SMO source; its data arrives once FromXml attaches a reader.
        /// </summary>
        public ServiceBroker() : base()
        {
        }

        #endregion

        #region Properties
        public MessageTypeCollection MessageTypes
        {
            get
            {
                // Snapshot mode: returns the collection that InternalLoad cached under
                // "MessageTypes" on its first call.
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<MessageTypeCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MessageTypes", null);
                }
                else
                {
                    // Live mode builds a fresh wrapper around the SMO collection on every access,
                    // with this broker as parent, so repeated reads get separate wrapper
                    // instances.
                    return new MessageTypeCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.MessageTypeCollection>(x => x.MessageTypes), this);
                }
            }
        }

        public BrokerPriorityCollection Priorities
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<BrokerPriorityCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Priorities", null);
                }
                else
                {
                    return new BrokerPriorityCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.BrokerPriorityCollection>(x => x.Priorities), this);
                }
            }
        }

        public ServiceQueueCollection Queues
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<ServiceQueueCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Queues", null);
                }
                else
                {
                    return new ServiceQueueCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.ServiceQueueCollection>(x => x.Queues), this);
                }
            }
        }

        public RemoteServiceBindingCollection RemoteServiceBindings
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<RemoteServiceBindingCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteServiceBindings", null);
                }
                else
                {
                    return new RemoteServiceBindingCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.RemoteServiceBindingCollection>(x => x.RemoteServiceBindings), this);
                }
            }
        }

        public ServiceRouteCollection Routes
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<ServiceRouteCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Routes", null);
                }
                else
                {
                    return new ServiceRouteCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.ServiceRouteCollection>(x => x.Routes), this);
                }
            }
        }

        public ServiceContractCollection ServiceContracts
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<ServiceContractCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ServiceContracts", null);
                }
                else
                {
                    return new ServiceContractCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.ServiceContractCollection>(x => x.ServiceContracts), this);
                }
            }
        }

        public BrokerServiceCollection Services
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<BrokerServiceCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Services", null);
                }
                else
                {
                    return new BrokerServiceCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Broker.BrokerServiceCollection>(x => x.Services), this);
                }
            }
        }

        /// <summary>
        /// Fixed name rather than a value from SMO or the snapshot; InternalLoad caches no Name and
        /// ToXml writes none.
        /// </summary>
        public string Name => "ServiceBroker";
        #endregion

        #region Methods
        /// <summary>
        /// Stores the reader and parent id only. Loading waits for the first getter unless
        /// ForceLoad is set, in which case the caller's options are the ones that fill the cache.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad)
            {
                this.InternalLoad(this.m_reader, options);
            }
        }

        /// <summary>
        /// There is no system-object check here; filtering is done per collection type through
        /// options.IgnoreObjectType.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            this.WriteEndElement(w);
            this.Urn?.ToXml(w, this.UniqId, options);
            // IgnoreObjectType is indexed by SnapObjectType. A true entry leaves that collection
            // out of the output, and its getter is never called.
            if (!options.IgnoreObjectType[SnapObjectType.MESSAGETYPE])
            {
                // Collections are written in the same order that InternalLoad reads their keys.
                this.MessageTypes?.ToXml(w, this.UniqId, options);
            }
            if (!options.IgnoreObjectType[SnapObjectType.SERVICECONTRACT])
            {
                this.ServiceContracts?.ToXml(w, this.UniqId, options);
            }
            if (!options.IgnoreObjectType[SnapObjectType.BROKERSERVICE])
            {
                this.Services?.ToXml(w, this.UniqId, options);
            }
            if (!options.IgnoreObjectType[SnapObjectType.SERVICEQUEUE])
            {
                this.Queues?.ToXml(w, this.UniqId, options);
            }
            if (!options.IgnoreObjectType[SnapObjectType.SERVICEROUTE])
            {
                this.Routes?.ToXml(w, this.UniqId, options);
            }
            if (!options.IgnoreObjectType[SnapObjectType.REMOTESERVICEBINDING])
            {
                this.RemoteServiceBindings?.ToXml(w, this.UniqId, options);
            }
            if (!options.IgnoreObjectType[SnapObjectType.BROKERPRIORITY])
            {
                this.Priorities?.ToXml(w, this.UniqId, options);
            }
            // Properties is always written last and is not subject to IgnoreObjectType.
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Returns false only when no reader is attached, which sends getters to the SMO object.
        /// With a reader it returns true and reads the cache only on the first call, because
        /// m_loaded is set before the reads. Whichever options that first call carries are the ones
        /// used.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (!this.m_loaded)
            {
                this.m_loaded = true;
                // UniqId is kept on the object because ToXml passes it as the parent id of the URN
                // and of every collection.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Each collection key gets a factory that builds a collection with no SMO source
                // and this broker as parent; Urn, above, gets none.
                XmlSerializationHelper.GetPropertyObjectCached<MessageTypeCollection>(reader, this, options, "MessageTypes", () => new MessageTypeCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ServiceContractCollection>(reader, this, options, "ServiceContracts", () => new ServiceContractCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<BrokerServiceCollection>(reader, this, options, "Services", () => new BrokerServiceCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ServiceQueueCollection>(reader, this, options, "Queues", () => new ServiceQueueCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ServiceRouteCollection>(reader, this, options, "Routes", () => new ServiceRouteCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<RemoteServiceBindingCollection>(reader, this, options, "RemoteServiceBindings", () => new RemoteServiceBindingCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<BrokerPriorityCollection>(reader, this, options, "Priorities", () => new BrokerPriorityCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            return true;
        }
        #endregion
        // End of generated codes fro ServiceBroker class
    }
}
