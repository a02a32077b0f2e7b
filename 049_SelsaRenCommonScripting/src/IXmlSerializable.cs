using System.Xml;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Local XML contract used for snapshots; it is not the one in System.Xml.Serialization.
	/// </summary>
	public interface IXmlSerializable
	{		
		/// <summary>
		/// defines xml element name for this particular data type
		/// </summary>
		string XmlElementName {get;}		
		/// <summary>
		/// Uses XmlElementName as the element name; the overload can override it.
		/// </summary>
		void ToXml(XmlWriter xmlWriter);
		/// <summary>
		/// implements serialization
		/// </summary>
		/// <param name="xmlWriter"></param>
		/// <param name="xmlElementName"></param>
		void ToXml(XmlWriter xmlWriter, string xmlElementName);

		/// <summary>
		/// implements deserialization
		/// </summary>
		/// <param name="xmlReader"></param>
		void FromXml(XmlReader xmlReader);
	}
}
