/*
 * Holds one key column as a name plus a key position (KeyNo), serialised as an element with Name
 * and KeyNo attributes, named ReferenceColumn by default. Definition square-quotes the name
 * through the attached formatter.
 */
namespace SelsaRen.Common.Scripting
{
	using System.Xml;
    using System.Globalization;

    public class SqlReferenceColumn : IColumn, IXmlSerializable
	{
		public SqlReferenceColumn(){}

		public SqlReferenceColumn(string name, IScriptFormatProvider formater)
		{
			this.name = name;
			this.formater = formater;
		}

        public SqlReferenceColumn(int keyNo, string name, IScriptFormatProvider formater)
		{
			this.name = name;
			this.formater = formater;
			this.keyNo = keyNo;
		}

		private int keyNo;
		//Properties
		public int KeyNo
		{
			get { return keyNo; }
			set { keyNo = value; }
		}

		private string name = string.Empty;
		
		public string Name 
		{
			get { return name; }
			set	{ name = value;	}
		}
		
		public string XmlElementName
		{
			get { return "ReferenceColumn"; }
		}

		public void ToXml(XmlWriter xmlWriter)
		{
			ToXml(xmlWriter, XmlElementName);
		}
		
		public void ToXml(XmlWriter xmlWriter, string xmlElementName)
		{
			xmlWriter.WriteStartElement(xmlElementName);
			xmlWriter.WriteAttributeString("Name", Name);
			xmlWriter.WriteAttributeString("KeyNo", KeyNo.ToString());
			xmlWriter.WriteEndElement();
		}

		public void FromXml(XmlReader xmlReader)
		{
			Name = xmlReader.GetAttribute("Name");
			// KeyNo is parsed with the invariant culture, so a missing or non-numeric attribute
			// makes int.Parse throw. The following Read moves the reader past the element so the
			// caller continues at the next node.
			KeyNo = int.Parse(xmlReader.GetAttribute("KeyNo"), CultureInfo.InvariantCulture);
			xmlReader.Read();
		}

		public string Definition
		{
			// Requires Formater to be set; the parameterless and XML-loading paths leave it null
			// until a caller assigns it.
			get { return Formater.SquareQuoted(Name); }
		}

		IScriptFormatProvider formater;
		#region IColumn Members
		public IScriptFormatProvider Formater
		{
			get { return formater; }
			set { formater = value; }
		}

		#endregion
	}
}
