/*
 * Index column that adds full-text settings (a language id and an optional type column), writes
 * them as sp_fulltext_column arguments, and saves them as XML attributes.
 */
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
	public class SqlFulltextIndexColumn : SqlIndexColumn
	{
		private int typeColumnId;
	    private string typeColumnName = string.Empty;
	    private int languageId;

        /// <summary>
        /// Only code in this assembly can create instances, for example
        /// SqlFulltextIndex.CreateColumn.
        /// </summary>
        internal SqlFulltextIndexColumn()
		{
		}

        [XmlSerializable]        
        public int TypeColumnId
		{
			get { return typeColumnId; }
			set { typeColumnId = value; }
		}

        [XmlSerializable]        
		public string TypeColumnName
		{
			get { return typeColumnName; }
			set { typeColumnName = value; }
		}

        [XmlSerializable]        
        public int LanguageId
		{
			get { return languageId; }
			set { languageId = value; }
		}

		public override string Definition
		{
			get
			{
				if (Formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure)
					return string.Empty;
				StringBuilder sb = new StringBuilder();
				sb.AppendFormat("@colname=N{0}, @action='add', @language={1}", Formater.SqlQuoted(Name), LanguageId);
				if (TypeColumnId > 0)
					sb.AppendFormat(", @type_colname=N{0}", Formater.SqlQuoted(TypeColumnName));
				return sb.ToString();
			}
		}

		public override void ToXml(XmlWriter xmlWriter, string xmlElementName)
		{
			xmlWriter.WriteStartElement(xmlElementName);
			xmlWriter.WriteAttributeString("ColumnId", ColumnId.ToString());
			xmlWriter.WriteAttributeString("Name", Name);
			xmlWriter.WriteAttributeString("KeyNo", KeyNo.ToString());
			xmlWriter.WriteAttributeString("IsDescending", IsDescending ? "1" : "0");
			xmlWriter.WriteAttributeString("TypeColumnId", TypeColumnId.ToString());
			xmlWriter.WriteAttributeString("LanguageId", LanguageId.ToString());
			xmlWriter.WriteAttributeString("TypeColumnName", TypeColumnName);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// ColumnId and KeyNo are required, because int.Parse throws on a missing attribute. The
		/// three full-text attributes are optional and keep their defaults when absent. Read()
		/// moves the reader past the element.
		/// </summary>
		public override void FromXml(XmlReader xmlReader)
		{
			ColumnId = int.Parse(xmlReader.GetAttribute("ColumnId"));
			Name = xmlReader.GetAttribute("Name");
			KeyNo = int.Parse(xmlReader.GetAttribute("KeyNo"));
			IsDescending = xmlReader.GetAttribute("IsDescending") == "1";
			string val = xmlReader.GetAttribute("TypeColumnId");
			if (val != null)
				TypeColumnId = int.Parse(val);
			val = xmlReader.GetAttribute("LanguageId");
			if (val != null)
				LanguageId = int.Parse(val);
			val = xmlReader.GetAttribute("TypeColumnName");
			if (val != null)
                TypeColumnName = val;
			xmlReader.Read();
		}
	}
}
