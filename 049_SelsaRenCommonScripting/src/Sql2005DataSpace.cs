/*
 * Abstract file-group base that adds a serialized Type string, empty by default, for Sql2005-level
 * data spaces.
 */
using System.Xml.Serialization;
using System;

namespace SelsaRen.Common.Scripting;

public abstract class Sql2005DataSpace : SqlFileGroup, ISql2005Object, ISqlObject, IScriptableObject, IXmlSerializable
{
	private string type = string.Empty;
	internal  Sql2005DataSpace()
	{
	}
	[XmlSerializableAttribute]
	public string Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}
}
