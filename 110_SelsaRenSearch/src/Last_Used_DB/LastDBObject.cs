using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SelsaRen.Search.Last_Used_DB
{
	[Serializable]
	[DefaultProperty("")]
	[Description("Combo Box")]
	public class LastDBObject
	{
		/// <summary>
		/// Fields start empty so a new instance never reports null names.
		/// </summary>
		string m_serverName = "";
		string m_databaseName = "";

		public LastDBObject() { }

		/// <summary>
		/// Copies both names; the copy shares no state, since strings are immutable.
		/// </summary>
		internal LastDBObject(LastDBObject instance)
		{
			ServerName = instance.ServerName;
			DataBaseName = instance.DataBaseName;
		}

		/// <summary>
		/// Gets and sets the database server name
		/// </summary>
		[XmlElement(ElementName = "ServerName", IsNullable = false)]
		public string ServerName
		{
			get { return m_serverName; }
			// Null is allowed here; with IsNullable false the element is then omitted.
			set { m_serverName = value; }
		}

		/// <summary>
		/// Gets and sets the database name
		/// </summary>
		[XmlElement(ElementName = "DataBaseName", IsNullable = false)]
		public string DataBaseName
		{
			get { return m_databaseName; }
			set { m_databaseName = value; }
		}
	}
}
