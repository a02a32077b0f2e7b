using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Search.Last_Used_DB
{
	/// <summary>
	/// Serialized wrapper whose list becomes repeated History elements.
	/// </summary>
	public class DBTextArray
	{
		List<LastDBText> m_LastDBText;

		public DBTextArray()
		{
			// Starts empty so callers can add entries without a null check.
			m_LastDBText = new List<LastDBText>();
		}

		/// <summary>
		/// Gets and sets the list of recently used server and database entries
		/// </summary>
		[XmlElement(ElementName = "History", IsNullable = false)]
		public List<LastDBText> LastTextDBArray
		{
			get { return m_LastDBText; }
			set { m_LastDBText = value; }
		}
	}
}
