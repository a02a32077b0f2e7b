/*
 * Wraps lists of recently used server and database entries so XmlSerializer writes each entry as a
 * repeated History element directly under the root, with no enclosing list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Search.Last_Used_DB
{
	public class DBObjectArray
	{
		private List<LastDBObject> m_LastDBObject;

		[XmlElement(ElementName = "History", IsNullable = false)]
		public List<LastDBObject> LastObjectDBArray
		{
			get { return m_LastDBObject; }
			set { m_LastDBObject = value; }
		}

		/// <summary>
		/// Starts with an empty list, so a new instance serializes with no History elements.
		/// </summary>
		public DBObjectArray()
		{
			m_LastDBObject = new List<LastDBObject>();
		}
	}

	public class DBTextArray
	{
		private List<LastDBText> m_LastDBText;

		[XmlElement(ElementName = "History", IsNullable = false)]
		public List<LastDBText> LastTextDBArray
		{
			get { return m_LastDBText; }
			set { m_LastDBText = value; }
		}

		public DBTextArray()
		{
			m_LastDBText = new List<LastDBText>();
		}
	}
}
