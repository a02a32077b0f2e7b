/*
 * Wraps SMO application role and asymmetric key objects so that each property can come either from
 * a live SMO object or from a snapshot held as XML. Every getter first calls InternalLoad with the
 * lazy-load template. When a SnapReader has been supplied through FromXml, that call pulls all
 * attributes from the reader once and the getter returns the cached value. Otherwise the getter
 * falls back to GetProperty on the wrapped SMO object. ToXml goes the other way: it writes one
 * element of attributes, then child sections tagged with this object's UniqId. FromXml must run
 * before any snapshot read.
 */
using System;
using System.Collections.Specialized;
using System.Data.SqlTypes;
using System.Linq.Expressions;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Broker;
using Microsoft.SqlServer.Management.Sdk.Sfc;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
///  Represents a Microsoft SQL Server application role
///</summary>
	public class ApplicationRole : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.ApplicationRole>, ISqlObject, ISqlScriptableObject
	{
		/// <summary>
		/// Wraps a live SMO application role; the base stores it together with the owning wrapper,
		/// and GetProperty later reads through it.
		/// </summary>
		internal ApplicationRole(Microsoft.SqlServer.Management.Smo.ApplicationRole OriginalObject, SqlObjectBase Parent):base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Builds an instance with no wrapped SMO object, so its property reads rely on a reader
		/// supplied later through FromXml.
		/// </summary>
		public ApplicationRole()
		{
		}

		/// <summary>
		///  Gets the date the application role was created
		///</summary>
		public DateTime CreateDate {
			get
			{
				// A true result means a reader is present and the snapshot values are in the
				// cache, so the SMO object is not touched. A false result means no reader was
				// supplied, and the live object answers instead.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
				}
				return GetProperty(x => x.CreateDate);
			}
		}

		/// <summary>
		///  The date the application role was last modified
		///</summary>
		public DateTime DateLastModified {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
				}
				return GetProperty(x => x.DateLastModified);
			}
		}

		/// <summary>
		///  Gets the default schema
		///</summary>
		public string DefaultSchema {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultSchema", true);
				}
				return GetProperty(x => x.DefaultSchema);
			}
		}

		/// <summary>
		///  Access to the collection of Extended Properties
		///</summary>
		public ExtendedPropertyCollection ExtendedProperties {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// This passes no factory. InternalLoad has already requested the same entry
					// with a factory that builds an empty collection.
					return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
				}
				// On the live path, each access builds a new wrapper around the SMO collection, so
				// two reads do not return the same instance.
				return new ExtendedPropertyCollection(this.GetProperty(x => x.ExtendedProperties), this);
			}
		}

		/// <summary>
		///  The unique identifier for the application role
		///</summary>
		public int ID {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
				}
				return GetProperty(x => x.ID);
			}
		}

		/// <summary>
		///  Gets the name of the application role
		///</summary>
		public override string Name {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				}
				return GetProperty(x => x.Name);
			}
		}

		public StringCollection Script()
		{
			// Produces the creation script for this role with default options. ToXml stores this
			// result when IncludeScript is set.
			return this.GenerateScript();
		}

		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			// Same as the default overload, but passes the given options through to the script
			// generator.
			return this.GenerateScript(Options);
		}


		/// <summary>
		/// Only records where the data lives and which parent it belongs to. Unless ForceLoad is
		/// set, reading the attributes waits until the first property access.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, Int32 parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		/// <summary>
		///  Gets the name of the current object
		///</summary>
		public override string ToString()
		{
			// In snapshot mode this may trigger the one-time load of every attribute, not just
			// Name.
			return Name;
		}

		/// <summary>
		/// Method to serialize the instance to the XML
		/// </summary>
		/// <param name="w">XML writer</param>
		/// <param name="options">Snap options</param>
		public override void ToXml(System.Xml.XmlWriter w, Int32 parentId, SnapOptions options)
		{
			// Attributes are read through GetValueSafe, so a property that fails to read does not
			// stop the rest of the element from being written.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(()=>this.CreateDate));
			XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(()=>this.DateLastModified));
			XmlSerializationHelper.WriteAttributeString(w, "DefaultSchema", this.GetValueSafe(()=>this.DefaultSchema));
			XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(()=>this.ID));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(()=>this.Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(()=>this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(()=>this.UserData));
			WriteEndElement(w);
			// The script lines go into their own "AxScript" section keyed by UniqId, so a reader
			// can attach them to this role.
			if (options.IncludeScript)
			{
				System.Collections.Specialized.StringCollection col = Script();
				XmlSerializationHelper.ToXmlStringCollection(w, col, "AxScript", UniqId);
			}
			// These child sections are written after the element is closed. Each one carries
			// this.UniqId as its parent id, which is the parentId a later FromXml receives. The
			// null checks skip sections that have no value.
			if(Urn != null) Urn.ToXml(w, this.UniqId, options);
			if(ExtendedProperties != null) ExtendedProperties.ToXml(w, this.UniqId, options);
			if(Properties != null) Properties.ToXml(w, this.UniqId, options);
		}

		//called when xml base inherited member is being accessed (on all base properties)
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// With no reader there is nothing to load. Returning false sends every getter to the
			// live SMO object.
			if (reader == null)
				return false;
			if (m_loaded == false)
			{
				// The flag is set before any read. A nested call made while loading returns true
				// at once instead of starting over. If a read throws, the load is not retried.
				m_loaded = true;
				// UniqId is the only value assigned to a member here, and it is read with false
				// where the attributes use true. Its value links child sections to this object.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
				XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
				XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "DefaultSchema", true);
				XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<global::SelsaRen.Common.ServerLoader.Urn>(reader, this, options, "Urn", null);
				// If the snapshot has no extended properties, the factory supplies an empty
				// collection bound to this role, so getters see an empty collection rather than no
				// value.
				XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", ()=> new ExtendedPropertyCollection((global::Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=> new SqlPropertyCollection(this, (global::Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
			}
			// Returns true whenever a reader exists, including after the first load, so every
			// later getter call goes straight to the cache.
			return true;
		}
	}

	/// <summary>
///  Represents a Microsoft SQL Server asymmetric key
///</summary>
	public class AsymmetricKey : SqlNamedObject<Microsoft.SqlServer.Management.Smo.AsymmetricKey>, ISqlObject
	{
		/// <summary>
		/// Wraps a live SMO asymmetric key; the base stores it together with the owning wrapper for
		/// later GetProperty calls.
		/// </summary>
		internal AsymmetricKey(Microsoft.SqlServer.Management.Smo.AsymmetricKey OriginalObject, SqlObjectBase Parent):base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Builds an instance with no wrapped SMO object, so its property reads rely on a reader
		/// supplied later through FromXml.
		/// </summary>
		public AsymmetricKey()
		{
		}

		/// <summary>
		///  The unique identifier for the asymmetric key
		///</summary>
		public int ID {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
				}
				return GetProperty(x => x.ID);
			}
		}

		/// <summary>
		///  Gets the encryption algorithm used by the key
		///</summary>
		public AsymmetricKeyEncryptionAlgorithm KeyEncryptionAlgorithm {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// The cached value is read as the SMO enum type, which is the type
					// InternalLoad cached it under, and is then cast to this property's return
					// type.
					return (AsymmetricKeyEncryptionAlgorithm)XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.AsymmetricKeyEncryptionAlgorithm>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "KeyEncryptionAlgorithm", true);
				}
				return (AsymmetricKeyEncryptionAlgorithm)GetProperty(x => x.KeyEncryptionAlgorithm);
			}
		}

		/// <summary>
		///  Gets the length of the key
		///</summary>
		public Int32 KeyLength {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "KeyLength", true);
				}
				return GetProperty(x => x.KeyLength);
			}
		}

		/// <summary>
		///  Gets the owner
		///</summary>
		public string Owner {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
				}
				return GetProperty(x => x.Owner);
			}
		}

		/// <summary>
		///  Gets the encryption type used to encrypt the private key
		///</summary>
		public PrivateKeyEncryptionType PrivateKeyEncryptionType {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<PrivateKeyEncryptionType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PrivateKeyEncryptionType", true);
				}
				return GetProperty(x => x.PrivateKeyEncryptionType);
			}
		}

		/// <summary>
		///  Gets the friendly name used to identify the SQL connector.
		///</summary>
		public string ProviderName {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProviderName", true);
				}
				return GetProperty(x => x.ProviderName);
			}
		}

		/// <summary>
		///  Gets the public key
		///</summary>
		public byte[] PublicKey {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					// Key material is cached and returned as a byte array. The live path returns
					// whatever array the SMO object gives back.
					return XmlSerializationHelper.GetPropertyCached<System.Byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PublicKey", true);
				}
				return GetProperty(x => x.PublicKey);
			}
		}

		/// <summary>
		///  Gets the sid of the asymmetric key
		///</summary>
		public byte[] Sid {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Sid", true);
				}
				return GetProperty(x => x.Sid);
			}
		}

		/// <summary>
		///  Gets the thumbprint of the asymmetric key
		///</summary>
		public byte[] Thumbprint {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.Byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Thumbprint", true);
				}
				return GetProperty(x => x.Thumbprint);
			}
		}

		/// <summary>
		///  Gets the name of the asymmetric key
		///</summary>
		public override string Name {
			get
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				{
					return XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				}
				return GetProperty(x => x.Name);
			}
		}

		/// <summary>
		/// Records the reader and parent id. The attributes are read only when ForceLoad is set, or
		/// otherwise on the first property access.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, Int32 parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		/// <summary>
		///  Gets the name of the current object
		///</summary>
		public override string ToString()
		{
			// In snapshot mode this may trigger the one-time load of every attribute, not just
			// Name.
			return Name;
		}

		/// <summary>
		/// Method to serialize the instance to the XML
		/// </summary>
		/// <param name="w">XML writer</param>
		/// <param name="options">Snap options</param>
		public override void ToXml(System.Xml.XmlWriter w, Int32 parentId, SnapOptions options)
		{
			// Unlike the application role, this writes no script and no extended-properties
			// section. Only the attribute element, Urn and Properties are produced.
			WriteStartElement(w, parentId);
			XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(()=>this.ID));
			XmlSerializationHelper.WriteAttributeString(w, "KeyEncryptionAlgorithm", this.GetValueSafe(()=>this.KeyEncryptionAlgorithm));
			XmlSerializationHelper.WriteAttributeString(w, "KeyLength", this.GetValueSafe(()=>this.KeyLength));
			XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(()=>this.Owner));
			XmlSerializationHelper.WriteAttributeString(w, "PrivateKeyEncryptionType", this.GetValueSafe(()=>this.PrivateKeyEncryptionType));
			XmlSerializationHelper.WriteAttributeString(w, "ProviderName", this.GetValueSafe(()=>this.ProviderName));
			XmlSerializationHelper.WriteAttributeString(w, "PublicKey", this.GetValueSafe(()=>this.PublicKey));
			XmlSerializationHelper.WriteAttributeString(w, "Sid", this.GetValueSafe(()=>this.Sid));
			XmlSerializationHelper.WriteAttributeString(w, "Thumbprint", this.GetValueSafe(()=>this.Thumbprint));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(()=>this.Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(()=>this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(()=>this.UserData));
			WriteEndElement(w);
			// Both child sections carry this.UniqId as their parent id, so a reader can match them
			// back to this key. The null checks skip sections that have no value.
			if(Urn != null) Urn.ToXml(w, this.UniqId, options);
			if(Properties != null) Properties.ToXml(w, this.UniqId, options);
		}

		//called when xml base inherited member is being accessed (on all base properties)
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// With no reader every getter falls back to the wrapped SMO object.
			if (reader == null)
				return false;
			if (m_loaded == false)
			{
				// Setting the flag first means a failed or re-entrant load is never repeated for
				// this instance.
				m_loaded = true;
				// UniqId is the only value assigned to a member here, and it is read with false
				// where the attributes use true. Its value links child sections to this key.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ID", true);
				// The algorithm is cached under the SMO enum type, and the KeyEncryptionAlgorithm
				// getter reads it back with that same type.
				XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.AsymmetricKeyEncryptionAlgorithm>(reader, this, options, "KeyEncryptionAlgorithm", true);
				XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "KeyLength", true);
				XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Owner", true);
				XmlSerializationHelper.GetPropertyCached<PrivateKeyEncryptionType>(reader, this, options, "PrivateKeyEncryptionType", true);
				XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "ProviderName", true);
				XmlSerializationHelper.GetPropertyCached<System.Byte[]>(reader, this, options, "PublicKey", true);
				XmlSerializationHelper.GetPropertyCached<System.Byte[]>(reader, this, options, "Sid", true);
				XmlSerializationHelper.GetPropertyCached<System.Byte[]>(reader, this, options, "Thumbprint", true);
				XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<global::SelsaRen.Common.ServerLoader.Urn>(reader, this, options, "Urn", null);
				// If the snapshot has no properties section, the factory supplies an empty
				// collection bound to this key.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=> new SqlPropertyCollection(this, (global::Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
			}
			// Returns true whenever a reader exists, so later getter calls read the cache without
			// loading again.
			return true;
		}
	}

}
