/*
 * Keeps the index documentation choices Columns and Properties as bits of an IndexOptionTypes
 * flags value and converts them to and from an XML fragment. Each boolean property maps to one bit
 * of Options, the only member XmlSerializer writes. The two-argument ExportToXml writes both bits
 * as 0 or 1 under the ids IndexProperties and IndexColumns, which ImportFromXml matches when it
 * reads Option nodes back.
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
	[XmlRoot("IndexOptions")]
	public class DumpIndexOptions : PropertyChangedBase, IBaseOperations
	{
		#region Properties

		[XmlIgnore]
		public bool Columns
		{
			get { return (Options & IndexOptionTypes.Columns) == 0 ? false : true; }

			set
			{
			    // Sets or clears only this bit, leaving the other flags unchanged, then always
			    // raises the change event.
			    if (value)
					Options |= IndexOptionTypes.Columns;
				else
					Options &= ~IndexOptionTypes.Columns;

			    OnPropertyChanged(this, nameof(Columns));
			}
		}

		[XmlAttribute("IndexOptionTypes")]
		public IndexOptionTypes Options { get; set; }

		[XmlIgnore]
		public bool Properties
		{
			get { return (Options & IndexOptionTypes.Properties) == 0 ? false : true; }

			set
			{
			    if (value)
					Options |= IndexOptionTypes.Properties;
				else
					Options &= ~IndexOptionTypes.Properties;

			    OnPropertyChanged(this, nameof(Properties));
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Writes nothing; the overload that takes a value produces the output.
		/// </summary>
		public void ExportToXml(StringBuilder xml)
		{
		}

		public void ImportFromXml(XmlNode node)
		{
			XmlNodeList list = node.SelectNodes("Option");
			foreach (XmlNode tmpNode in list)
			{
				// Every Option node needs an id attribute; without one, idAttrib is null and
				// reading its Value throws.
				XmlAttribute idAttrib = tmpNode.Attributes["id"];
				XmlAttribute valAttrib = tmpNode.Attributes["val"];
				switch (idAttrib.Value)
				{
					case "IndexProperties":
						// For example, val="1" sets the Properties bit and "0" clears it; a
						// missing val attribute throws.
						Properties = Convert.ToBoolean(short.Parse(valAttrib.Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
						break;
					case "IndexColumns":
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
			// The caller's value becomes the val attribute of the Options element.
			xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\" val=\"{1}\">",
				StrUtils.XmlEncode("Index"), value));

			xml.Append(crlf);
			xml.Append(DocCommon.FormatXmlOption("IndexProperties",
				Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

			xml.Append(crlf);
			xml.Append(DocCommon.FormatXmlOption("IndexColumns",
				Convert.ToInt16(Columns, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

			xml.Append(tabCrlf);
			xml.Append("</Options>");
		}

		#endregion
	}
}
