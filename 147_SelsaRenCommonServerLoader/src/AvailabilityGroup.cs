using System;
using System.Xml;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// This class is used to represent an Availability Group.
	/// </summary>	
	public class AvailabilityGroup : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.AvailabilityGroup>, ISqlObject, ISqlScriptableObject
	{
		#region Constructors

		/// <summary>
		/// This constructor is internal, and is only used when copying
		/// an object.
		/// </summary>
		internal AvailabilityGroup(Microsoft.SqlServer.Management.Smo.AvailabilityGroup OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{}

		/// <summary>
		/// This constructor is used for deserialization.
		/// </summary>
		public AvailabilityGroup()
		{
			// Do nothing
		}
		#endregion
	
	
		#region SMO Properties	 

		/// <summary>
		/// Wraps the AutomatedBackupPreference property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public AvailabilityGroupAutomatedBackupPreference AutomatedBackupPreference
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// In XML mode the value comes only from the cache and the SMO object is not
					// touched.
					return XmlSerializationHelper.GetPropertyCached<AvailabilityGroupAutomatedBackupPreference>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutomatedBackupPreference", true);
				}
				return this.GetProperty<AvailabilityGroupAutomatedBackupPreference>(x => (AvailabilityGroupAutomatedBackupPreference)x.AutomatedBackupPreference);
            }
        }

		/// <summary>
		/// Wraps the AvailabilityDatabases property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public AvailabilityDatabaseCollection AvailabilityDatabases
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// The factory argument is null here, and the value is served from the cache
					// that InternalLoad has already filled using its factory, because InternalLoad
					// always runs first in this getter.
					return XmlSerializationHelper.GetPropertyObjectCached<AvailabilityDatabaseCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityDatabases", null);
				}
				// In live mode a new wrapper is built on every access, so two reads return
				// different wrapper instances over the same SMO collection.
				return new AvailabilityDatabaseCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityDatabaseCollection>(x => x.AvailabilityDatabases), this);
            }
        }

		/// <summary>
		/// Wraps the AvailabilityGroupListeners property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public AvailabilityGroupListenerCollection AvailabilityGroupListeners
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyObjectCached<AvailabilityGroupListenerCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityGroupListeners", null);
				}
				return new AvailabilityGroupListenerCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerCollection>(x => x.AvailabilityGroupListeners), this);
            }
        }

		/// <summary>
		/// Wraps the AvailabilityReplicas property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public AvailabilityReplicaCollection AvailabilityReplicas
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyObjectCached<AvailabilityReplicaCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AvailabilityReplicas", null);
				}
				return new AvailabilityReplicaCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.AvailabilityReplicaCollection>(x => x.AvailabilityReplicas), this);
            }
        }

		/// <summary>
		/// Wraps the DatabaseReplicaStates property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public DatabaseReplicaStateCollection DatabaseReplicaStates
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyObjectCached<DatabaseReplicaStateCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseReplicaStates", null);
				}
				return new DatabaseReplicaStateCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.DatabaseReplicaStateCollection>(x => x.DatabaseReplicaStates), this);
            }
        }

		/// <summary>
		/// Wraps the FailureConditionLevel property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public AvailabilityGroupFailureConditionLevel FailureConditionLevel
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<AvailabilityGroupFailureConditionLevel>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FailureConditionLevel", true);
				}
				return this.GetProperty<AvailabilityGroupFailureConditionLevel>(x => (AvailabilityGroupFailureConditionLevel)x.FailureConditionLevel);
            }
        }

		/// <summary>
		/// Wraps the HealthCheckTimeout property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public int HealthCheckTimeout
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HealthCheckTimeout", true);
				}
				return this.GetProperty(x => x.HealthCheckTimeout);
            }
        }

		/// <summary>
		/// Wraps the ID property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public int ID
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
				}
				return this.GetProperty(x => x.ID);
            }
        }

		/// <summary>
		/// Wraps the LocalReplicaRole property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public AvailabilityReplicaRole LocalReplicaRole
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRole>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LocalReplicaRole", true);
				}
				return this.GetProperty<AvailabilityReplicaRole>(x => (AvailabilityReplicaRole)x.LocalReplicaRole);
            }
        }

		/// <summary>
		/// Wraps the PrimaryReplicaServerName property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public string PrimaryReplicaServerName
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PrimaryReplicaServerName", true);
				}
				return this.GetProperty(x => x.PrimaryReplicaServerName);
            }
        }

		/// <summary>
		/// Wraps the UniqueId property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public System.Guid UniqueId
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Guid>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UniqueId", true);
				}
				return this.GetProperty(x => x.UniqueId);
            }
        }

		/// <summary>
		/// Wraps the Name property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public override string Name
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				}
				return this.GetProperty(x => x.Name);
            }
        }


		#endregion
	
		#region Class Properties
		#endregion

		#region SMO methods

		#region Fully Wrapped
		#endregion

		#region Auto Wrapped

		/// <summary>
		/// Wraps the Script method of the underlying SMO object.
		/// </summary>
		public StringCollection Script()
		{
			return GenerateScript();
		}
			
		/// <summary>
		/// Wraps the Script method of the underlying SMO object.
		/// </summary>
		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}
			
		#endregion

		#endregion
	
		#region Public Methods
		
	    /// <summary> 
        /// This method returns an object of this class from XML.
        /// Note that, when deserializating an object such as this,
        /// no properties are actually qualified,	
		/// to avoid the overhead of loading all possible properties into
		/// intermediate objects.	
		/// The properties are instead qualified lazilly, which means
		/// they will be loaded from a reader as requested. 
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
			// Loading is deferred until the first property access unless ForceLoad is set.
			m_reader = reader;
			m_parentId = parentId;
			if(options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
        }


		/// <summary>
		/// Serializes this object as XML.
		/// </summary> 
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
			// Only scalar values become attributes. Collections are written as separate elements
			// after the end tag, each tied to this group through UniqId.
			WriteStartElement( w , parentId);
			XmlSerializationHelper.WriteAttributeString(w, "AutomatedBackupPreference", this.GetValueSafe(() => AutomatedBackupPreference));
			XmlSerializationHelper.WriteAttributeString(w, "FailureConditionLevel", this.GetValueSafe(() => FailureConditionLevel));
			XmlSerializationHelper.WriteAttributeString(w, "HealthCheckTimeout", this.GetValueSafe(() => HealthCheckTimeout));
			XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "LocalReplicaRole", this.GetValueSafe(() => LocalReplicaRole));
			XmlSerializationHelper.WriteAttributeString(w, "PrimaryReplicaServerName", this.GetValueSafe(() => PrimaryReplicaServerName));
			XmlSerializationHelper.WriteAttributeString(w, "UniqueId", this.GetValueSafe(() => UniqueId));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));	
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
			WriteEndElement(w);
			if( options.IncludeScript )
			{
				XmlSerializationHelper.ToXmlStringCollection( w , Script() , "AxScript", UniqId );
			}
			Urn?.ToXml( w, UniqId, options);
			// Each child type is skipped when the options ignore it. The collection getter is not
			// called, so in live mode no SMO collection is fetched for a skipped type.
			if(!options.IgnoreObjectType[SnapObjectType.AVAILABILITYREPLICA]) 
				AvailabilityReplicas?.ToXml( w, UniqId, options);			
			if(!options.IgnoreObjectType[SnapObjectType.AVAILABILITYDATABASE]) 
				AvailabilityDatabases?.ToXml( w, UniqId, options);			
			if(!options.IgnoreObjectType[SnapObjectType.DATABASEREPLICASTATE]) 
				DatabaseReplicaStates?.ToXml( w, UniqId, options);			
			if(!options.IgnoreObjectType[SnapObjectType.AVAILABILITYGROUPLISTENER]) 
				AvailabilityGroupListeners?.ToXml( w, UniqId, options);			
			// Properties is written even when every child type is ignored.
			Properties?.ToXml( w, UniqId, options);
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Reads the cached properties and child collections of this object
		/// from the reader, once. Returns false when there is no reader.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			if(reader == null)
			{
				return false;
			}
			if(!m_loaded)
			{
				// The flag is set first so that getters called while loading do not start the load
				// again.
				m_loaded = true;
				// UniqId is read with the last argument false, unlike the other properties here.
				// It must be set in this method because ToXml passes it as the parent id for every
				// child collection it writes.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<AvailabilityGroupAutomatedBackupPreference>(reader, this, options, "AutomatedBackupPreference", true);
				XmlSerializationHelper.GetPropertyCached<AvailabilityGroupFailureConditionLevel>(reader, this, options, "FailureConditionLevel", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "HealthCheckTimeout", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<AvailabilityReplicaRole>(reader, this, options, "LocalReplicaRole", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PrimaryReplicaServerName", true);
				XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "UniqueId", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				// Urn has no factory and may stay null, so ToXml reaches it through "?.".
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// Each child collection gets a factory that builds an empty wrapper with a null
				// SMO collection, so a group saved without that child type still gives an empty
				// collection rather than null.
				XmlSerializationHelper.GetPropertyObjectCached<AvailabilityReplicaCollection>(reader, this, options, "AvailabilityReplicas", () => new AvailabilityReplicaCollection((Microsoft.SqlServer.Management.Smo.AvailabilityReplicaCollection)null, this));
				XmlSerializationHelper.GetPropertyObjectCached<AvailabilityDatabaseCollection>(reader, this, options, "AvailabilityDatabases", () => new AvailabilityDatabaseCollection((Microsoft.SqlServer.Management.Smo.AvailabilityDatabaseCollection)null, this));
				XmlSerializationHelper.GetPropertyObjectCached<DatabaseReplicaStateCollection>(reader, this, options, "DatabaseReplicaStates", () => new DatabaseReplicaStateCollection((Microsoft.SqlServer.Management.Smo.DatabaseReplicaStateCollection)null, this));
				XmlSerializationHelper.GetPropertyObjectCached<AvailabilityGroupListenerCollection>(reader, this, options, "AvailabilityGroupListeners", () => new AvailabilityGroupListenerCollection((Microsoft.SqlServer.Management.Smo.AvailabilityGroupListenerCollection)null, this));
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
			}
			return true;
		}

		#endregion

	}
}
