/*
 * Plain holder for one index key column (id, name, key position and sort direction) that reads and
 * writes itself as an XML element and renders its bracketed name for index column lists. Formater
 * must be set before Definition is read, because the parameterless constructor leaves it null.
 */
using System.Xml;

namespace SelsaRen.Common.Scripting
{
	public class SqlIndexColumn : ISqlIndexColumn, IXmlSerializable
    {
        private int columnId;
        private int keyNo;
		private int includedColumnId;
        private bool isDescending;
        private string name = string.Empty;
        private IScriptFormatProvider formater;

        public SqlIndexColumn()
        {
        }

        public SqlIndexColumn(int columnId, string name, int keyNo, bool isDescending, IScriptFormatProvider formater)
        {
            this.columnId = columnId;
            this.name = name;
            this.keyNo = keyNo;
            this.isDescending = isDescending;
            this.formater = formater;
        }

        [XmlSerializable]
        public int ColumnId
        {
            get { return columnId; }
            set { columnId = value; }
        }

        [XmlSerializable]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlSerializable]
        public int KeyNo
        {
            get { return keyNo; }
            set { keyNo = value; }
        }

        [XmlSerializable]
        public int IncludedColumnId
        {
            get { return includedColumnId; }
            set { includedColumnId = value; }
        }

        public IScriptFormatProvider Formater
        {
            get { return formater; }
            set { formater = value; }
        }

        public bool IsDescending
        {
            get { return isDescending; }
            set { isDescending = value; }
        }

		public string XmlElementName
		{
			get { return "IndexColumn"; }
		}

		/// <summary>
		/// Uses the default element name "IndexColumn"; subclasses may override the two-argument
		/// overload to write more attributes.
		/// </summary>
		public void ToXml(XmlWriter xmlWriter)
		{
			ToXml(xmlWriter, XmlElementName);
		}

		public virtual void ToXml(XmlWriter xmlWriter, string xmlElementName)
        {
            xmlWriter.WriteStartElement(xmlElementName);
            xmlWriter.WriteAttributeString("ColumnId", ColumnId.ToString());
            xmlWriter.WriteAttributeString("Name", Name);
            xmlWriter.WriteAttributeString("KeyNo", KeyNo.ToString());
            xmlWriter.WriteAttributeString("IsDescending", IsDescending ? "1" : "0");
            xmlWriter.WriteEndElement();
        }

		/// <summary>
		/// ColumnId and KeyNo must be present, because int.Parse throws on a missing attribute. Any
		/// IsDescending value other than "1" reads as ascending.
		/// </summary>
		public virtual void FromXml(XmlReader xmlReader)
        {
            ColumnId = int.Parse(xmlReader.GetAttribute("ColumnId"));
            Name = xmlReader.GetAttribute("Name");
            KeyNo = int.Parse(xmlReader.GetAttribute("KeyNo"));
            IsDescending = xmlReader.GetAttribute("IsDescending") == "1";
            xmlReader.Read();
        }

        /// <summary>
        /// Example: Name "Col" with IsDescending set gives the SquareQuoted name followed by "
        /// DESC". With IgnoreIndexSortOrder on and IgnoreOptions off, only the quoted name is
        /// returned.
        /// </summary>
        public virtual string Definition
        {
            get
            {
				if (!Formater.Options.IgnoreIndexSortOrder || Formater.Options.IgnoreOptions)
					return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}{1}", Formater.SquareQuoted(Name), (IsDescending ? " DESC" : string.Empty));
	            return Formater.SquareQuoted(Name);
            }
        }
    }
}
