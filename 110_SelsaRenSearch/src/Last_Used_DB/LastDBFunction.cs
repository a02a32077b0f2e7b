/*
 * Defines two XML-serializable records that each pair a server name with a database name. Both
 * names start as empty strings, and each internal constructor copies both values from another
 * instance.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.Search.Last_Used_DB
{
[Serializable]
[DefaultProperty("")]
[Description("Combo Box")]
public class LastDBObject
{
	/// <summary>
	/// Because the defaults are empty strings rather than null, an unset name is written as an
	/// empty element instead of being left out.
	/// </summary>
	private string m_serverName = "";
	private string m_databaseName = "";

	public LastDBObject()
	{
	}

	/// <summary>
	/// Copies both names through the properties, so the new record holds the same values as the
	/// given instance.
	/// </summary>
	internal LastDBObject(LastDBObject instance)
	{
		ServerName = instance.ServerName;
		DataBaseName = instance.DataBaseName;
	}

	[XmlElement(ElementName = "ServerName", IsNullable = false)]
	public string ServerName
	{
		get
		{
			return m_serverName;
		}

		set
		{
			m_serverName = value;
		}
	}

	[XmlElement(ElementName = "DataBaseName", IsNullable = false)]
	public string DataBaseName
	{
		get
		{
			return m_databaseName;
		}

		set
		{
			m_databaseName = value;
		}
	}
}

[Serializable]
[DefaultProperty("")]
[Description("Combo Box")]
public class LastDBText
{
	private string m_serverName = "";
	private string m_databaseName = "";

	public LastDBText()
	{
	}

	/// <summary>
	/// Works the same way as the LastDBObject copy: both names are read from the given instance,
	/// which must not be null.
	/// </summary>
	internal LastDBText(LastDBText instance)
	{
		ServerName = instance.ServerName;
		DataBaseName = instance.DataBaseName;
	}

	[XmlElement(ElementName = "ServerName", IsNullable = false)]
	public string ServerName
	{
		get
		{
			return m_serverName;
		}

		set
		{
			m_serverName = value;
		}
	}

	[XmlElement(ElementName = "DataBaseName", IsNullable = false)]
	public string DataBaseName
	{
		get
		{
			return m_databaseName;
		}

		set
		{
			m_databaseName = value;
		}
	}
}
}
