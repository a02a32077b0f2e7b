using System;
using System.Xml;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// This class is used to represent an Availability Database.
	/// </summary>	
	public class AvailabilityDatabase : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.AvailabilityDatabase>, ISqlObject, ISqlScriptableObject
	{
		#region Constructors

		/// <summary>
		/// This constructor is internal, and is only used when copying
		/// an object.
		/// </summary>
		internal AvailabilityDatabase(Microsoft.SqlServer.Management.Smo.AvailabilityDatabase OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{}

		/// <summary>
		/// This constructor is used for deserialization.
		/// </summary>
		public AvailabilityDatabase()
		{
			// Do nothing
		}
		#endregion
	
	
		#region SMO Properties	 

		/// <summary>
		/// Wraps the IsFailoverReady property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool IsFailoverReady
        {
            get
            {
				// With a reader present the value always comes from the XML cache, never from the
				// SMO object, even when the object was built by the copying constructor. The same
				// order holds for every property below.
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFailoverReady", true);
				}
				// Reached only when there is no reader, that is, when the object wraps a live SMO
				// instance.
				return this.GetProperty(x => x.IsFailoverReady);
            }
        }

		/// <summary>
		/// Wraps the IsJoined property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool IsJoined
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsJoined", true);
				}
				return this.GetProperty(x => x.IsJoined);
            }
        }

		/// <summary>
		/// Wraps the IsPendingSecondarySuspend property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool IsPendingSecondarySuspend
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsPendingSecondarySuspend", true);
				}
				return this.GetProperty(x => x.IsPendingSecondarySuspend);
            }
        }

		/// <summary>
		/// Wraps the IsSuspended property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool IsSuspended
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSuspended", true);
				}
				return this.GetProperty(x => x.IsSuspended);
            }
        }

		/// <summary>
		/// Wraps the RecoveryLSN property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public decimal RecoveryLSN
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RecoveryLSN", true);
				}
				return this.GetProperty(x => x.RecoveryLSN);
            }
        }

		/// <summary>
		/// Wraps the SynchronizationState property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public AvailabilityDatabaseSynchronizationState SynchronizationState
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<AvailabilityDatabaseSynchronizationState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SynchronizationState", true);
				}
				return this.GetProperty<AvailabilityDatabaseSynchronizationState>(x => (AvailabilityDatabaseSynchronizationState)x.SynchronizationState);
            }
        }

		/// <summary>
		/// Wraps the TruncationLSN property of the underlying SMO object.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public decimal TruncationLSN
        {
            get
            {
				if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<decimal>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TruncationLSN", true);
				}
				return this.GetProperty(x => x.TruncationLSN);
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
			// Only the reader and parent id are stored here. Property values are read on the first
			// getter call unless ForceLoad asks for them now.
			m_reader = reader;
			m_parentId = parentId;
			if(options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
        }
		
		/// <summary>
		/// Returns the object as a string using the appropriate
		/// format depending on the object type.
		/// </summary>
		public override string ToString()
		{				
			// Name goes through the same getter, so calling ToString on an object read from XML
			// triggers the full load.
			return Name;
		}
		
		/// <summary>
		/// Serializes this object as XML.
		/// </summary> 
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
			WriteStartElement( w , parentId);
			// Each value is read through GetValueSafe, so one property that cannot be fetched does
			// not stop the rest of the element from being written.
			XmlSerializationHelper.WriteAttributeString(w, "IsFailoverReady", this.GetValueSafe(() => IsFailoverReady));
			XmlSerializationHelper.WriteAttributeString(w, "IsJoined", this.GetValueSafe(() => IsJoined));
			XmlSerializationHelper.WriteAttributeString(w, "IsPendingSecondarySuspend", this.GetValueSafe(() => IsPendingSecondarySuspend));
			XmlSerializationHelper.WriteAttributeString(w, "IsSuspended", this.GetValueSafe(() => IsSuspended));
			XmlSerializationHelper.WriteAttributeString(w, "RecoveryLSN", this.GetValueSafe(() => RecoveryLSN));			
			XmlSerializationHelper.WriteAttributeString(w, "SynchronizationState", this.GetValueSafe(() => SynchronizationState));
			XmlSerializationHelper.WriteAttributeString(w, "TruncationLSN", this.GetValueSafe(() => TruncationLSN));
			XmlSerializationHelper.WriteAttributeString(w, "UniqueId", this.GetValueSafe(() => UniqueId));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));	
			// State and UserData are written and loaded here, though neither is declared in this
			// class.
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));
			WriteEndElement(w);
			if( options.IncludeScript )
			{
				// Script output is written after the element is closed, as a sibling linked by
				// UniqId rather than nested inside it.
				XmlSerializationHelper.ToXmlStringCollection( w , Script() , "AxScript", UniqId );
			}
			Urn?.ToXml( w, UniqId, options);
			Properties?.ToXml( w, UniqId , options);
		}


		#endregion

		#region Protected Methods

		/// <summary>
		/// Reads the cached properties of this object from the reader,
		/// once. Returns false when there is no reader.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// A null reader means the object is live, so callers fall back to the SMO object.
			if(reader == null)
			{
				return false;
			}
			if(!m_loaded)
			{
				// The flag is set before any reads so that a property getter reached during
				// loading sees the object as loaded and does not start a second load.
				m_loaded = true;
				// UniqId is read with the last argument false, unlike every other property here,
				// and the value is kept because ToXml uses it as the parent id for the script, Urn
				// and Properties children.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFailoverReady", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsJoined", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsPendingSecondarySuspend", true);
				XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSuspended", true);
				XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "RecoveryLSN", true);
				XmlSerializationHelper.GetPropertyCached<AvailabilityDatabaseSynchronizationState>(reader, this, options, "SynchronizationState", true);
				XmlSerializationHelper.GetPropertyCached<decimal>(reader, this, options, "TruncationLSN", true);
				XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "UniqueId", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				// No factory is given for Urn, so it can stay null after loading from XML, which
				// is why ToXml reaches it through "?.".
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// When no Properties element was read, an empty collection with no SMO source is
				// built, so the result is an object rather than null.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
			}
			return true;
		}

		#endregion

	}
}
