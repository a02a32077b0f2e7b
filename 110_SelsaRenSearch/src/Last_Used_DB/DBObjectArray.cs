/*
 * Holds the list of previously used database objects, which XmlSerializer writes as repeated
 * History elements.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace SelsaRen.Search.Last_Used_DB
{
    public class DBObjectArray
    {
        List<LastDBObject> m_LastDBObject;

        [XmlElement(ElementName = "History", IsNullable = false)]
        public List<LastDBObject> LastObjectDBArray
        {
            get { return m_LastDBObject; }
            set { m_LastDBObject = value; }
        }

        public DBObjectArray()
        {
            // Starts empty rather than null, so callers can add items at once.
            m_LastDBObject = new List<LastDBObject>();
        }
    }
}
