/*
 * Stores one relationship documentation choice, Columns, as a bit of a RelationshipOptionTypes
 * flags value and writes it to or reads it from XML. The Columns property is a view onto Options,
 * which is what XmlSerializer keeps. The two-argument ExportToXml writes the bit as 0 or 1 under
 * the id RelationshipColumns, and ImportFromXml sets Columns from an Option node with that id.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes.Options
{
	[Serializable]
	[XmlRoot("RelationshipOptions")]
	public class DumpRelationshipOptions : PropertyChangedBase, IBaseOperations
	{
		#region Properties

		[XmlIgnore]
		public bool Columns
		{
			get { return (Options & RelationshipOptionTypes.Columns) == 0 ? false : true; }
			set
			{
			    if (value)
					Options |= RelationshipOptionTypes.Columns;
				else
					Options &= ~RelationshipOptionTypes.Columns;

			    OnPropertyChanged(this, nameof(Columns));
			}
		}

		[XmlAttribute("RelationshipOptionTypes")]
		public RelationshipOptionTypes Options { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Produces no output; the overload that takes a value writes the fragment.
		/// </summary>
		public void ExportToXml(StringBuilder xml)
		{
		}

		public void ImportFromXml(XmlNode node)
		{
			XmlNodeList list = node.SelectNodes("Option");
			foreach (XmlNode tmpNode in list)
			{
				XmlAttribute idAttrib = tmpNode.Attributes["id"];
				XmlAttribute valAttrib = tmpNode.Attributes["val"];
				switch (idAttrib.Value)
				{
					// Only this id is recognized, and other Option nodes are skipped.
					case "RelationshipColumns":
						Columns = Convert.ToBoolean(short.Parse(valAttrib.Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		public void ExportToXml(StringBuilder xml, string value)
		{
			string crlf = string.Empty;
			string tabCrlf = string.Empty;

			xml.Append(tabCrlf);
			xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" val=\"{1}\" >",
				StrUtils.XmlEncode("Relationship"), value));

			xml.Append(crlf);
			// true is written as 1 and false as 0, using the invariant culture so the text does
			// not depend on the machine's settings.
			xml.Append(DocCommon.FormatXmlOption("RelationshipColumns", Convert.ToInt16(Columns,
				CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

			xml.Append("</Options>");
		}

		#endregion
	}
}
