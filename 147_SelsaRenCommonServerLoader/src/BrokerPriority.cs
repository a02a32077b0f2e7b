using System.Collections.Specialized;
using System.Linq;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Xml;
using System.Xml.Serialization;
using Dapper;
using System.Data.SqlClient;
using SelsaRen.Common.Extensions;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// Represents a SQL BrokerPriority. Implements <see cref="ISqlObject"/> interface.
	/// </summary>
	public class BrokerPriority : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Broker.BrokerPriority>, ISqlObject, ISqlScriptableObject
	{

		internal BrokerPriority(Microsoft.SqlServer.Management.Smo.Broker.BrokerPriority OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Initializes an instance of BrokerPriority
		/// </summary>
		/// <remarks><example>
		/// How to use this empty constructor
		/// </example>
		/// <code>
		/// BrokerPriority SqlObj = new BrokerPriority();
		/// </code>
		/// </remarks>
        public BrokerPriority() : base()
        {
        }

		/// <summary>Contract name for priority.</summary>
		public string ContractName { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ContractName", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Broker.BrokerPriority x) => x.ContractName);
		}
		}

		/// <summary>Internal SQL Server ID.</summary>
		public int ID { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Broker.BrokerPriority x) => x.ID);
		}
		}

		/// <summary>Service name for the priority.</summary>
		public string LocalServiceName { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LocalServiceName", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Broker.BrokerPriority x) => x.LocalServiceName);
		}
		}

		/// <summary>Priority level of a BrokerPriority object.</summary>
		public byte PriorityLevel { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				// PriorityLevel is stored as a byte, so snapshot text outside 0 to 255 cannot be
				// read into it.
				return XmlSerializationHelper.GetPropertyCached<byte>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PriorityLevel", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Broker.BrokerPriority x) => x.PriorityLevel);
		}
		}

		/// <summary>Remote service name for the priority.</summary>
		public string RemoteServiceName { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteServiceName", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Broker.BrokerPriority x) => x.RemoteServiceName);
		}
		}

		/// <summary>Gets the property Name. The name of the object.</summary>
		public override string Name { get
		{
			if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
			{
				return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
			}
			return GetProperty((Microsoft.SqlServer.Management.Smo.Broker.BrokerPriority x) => x.Name);
		}
		}

		/// <summary>Generate SQL DDL Script.</summary>
		public StringCollection Script()
		{
			return GenerateScript();
		}

		/// <summary>
		/// Generates a SQL DDL Script with specific options
		/// </summary>
		/// <param name="Options">Options to use for generation.</param>
		public StringCollection Script(ScriptGeneratorOptions Options)
		{
			return GenerateScript(Options);
		}

		///<summary>
		///Loads an object from XML stream
		///</summary>
		///<param name="reader">XML reader object</param>
		///<param name="options">Optional options that instruct how to load</param>
		///<param name="parentId">Optional parent object id</param>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			// Loading is deferred until first property access unless ForceLoad is set.
			m_reader = reader;
			m_parentId = parentId;
			if (options.ForceLoad)
			{
				InternalLoad(m_reader, options);
			}
		}

		/// <summary>
		/// <see cref="object.ToString"/> member
		/// </summary>	
		/// <returns>Name</returns>
		public override string ToString()
		{
			return Name;
		}

		///<summary>
		///Writes an object to XML stream
		///</summary>
		///<param name="w">XML writer object</param>
		///<param name="options">Optional options that instruct what to include</param>
		///<param name="parentId">Optional parent object id</param>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			WriteStartElement(w, parentId);

			// These attribute names must match the keys read in InternalLoad for the snapshot to
			// round-trip.
			XmlSerializationHelper.WriteAttributeString(w, "ContractName", GetValueSafe(() => ContractName));
			XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
			XmlSerializationHelper.WriteAttributeString(w, "LocalServiceName", GetValueSafe(() => LocalServiceName));
			XmlSerializationHelper.WriteAttributeString(w, "PriorityLevel", GetValueSafe(() => PriorityLevel));
			XmlSerializationHelper.WriteAttributeString(w, "RemoteServiceName", GetValueSafe(() => RemoteServiceName));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

			// Urn and Properties follow as separate elements keyed by UniqId, after this element
			// closes.
			WriteEndElement(w);

			if (options.IncludeScript)
            {
				XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
			}

			Urn?.ToXml(w, UniqId, options);

			Properties?.ToXml(w, UniqId, options);
		}

		///<summary>
		///Loads an object from SnapReader
		///</summary>
		///<param name="reader">SnapReader object</param>
		///<param name="options">Options that instruct how to load</param>
		///<returns>True if loaded, false otherwise</returns>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// With no reader, the method returns false and the getters read the live SMO
			// BrokerPriority instead.
			if(reader == null)
			{
				return false;
			}

			if(!m_loaded)
			{
				// The flag is set before the reads, so nested getter calls return early instead of
				// recursing. A read that fails part way is not retried.
				m_loaded = true;


				// UniqId is read with false, unlike the property values. ToXml keys the Urn and
				// Properties children by it, so it must be read first.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ContractName", true);
				XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "LocalServiceName", true);
				XmlSerializationHelper.GetPropertyCached<byte>(reader, this, options, "PriorityLevel", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "RemoteServiceName", true);
				XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
				// The factory gives an empty collection bound to this object when the snapshot has
				// no Properties child.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
				}
		return true;
		}

		

	
	}

}
