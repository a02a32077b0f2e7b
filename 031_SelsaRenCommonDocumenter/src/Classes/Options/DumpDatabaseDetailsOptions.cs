/*
 * Holds database-detail documentation choices as bits in a DatabaseDetailsOptionTypes flags value
 * and moves them to and from XML. DatabaseSummaryInfo reads and writes one bit of Options, and
 * XmlSerializer stores only Options, as an attribute. ExportToXml writes the bit as 0 or 1, and
 * ImportFromXml reads it back from Option nodes.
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
	[XmlRoot("DatabaseDetailsOptions")]
	public class DumpDatabaseDetailsOptions : PropertyChangedBase, IBaseOperations
	{
		#region Properties

		[XmlIgnore]
		public bool DatabaseSummaryInfo
		{
			// Any nonzero result after masking counts as set, whatever other bits Options holds.
			get { return (Options & DatabaseDetailsOptionTypes.DatabaseSummaryInfo) == 0 ? false : true; }
			set
			{
			    // The change event is raised on every set, even when the bit already had that
			    // value; assigning Options directly raises none.
			    if (value)
					Options |= DatabaseDetailsOptionTypes.DatabaseSummaryInfo;
				else
					Options &= ~DatabaseDetailsOptionTypes.DatabaseSummaryInfo;

			    OnPropertyChanged(this, nameof(DatabaseSummaryInfo));
			}
		}

		[XmlAttribute("DatabaseDetailsOptionTypes")]
		public DatabaseDetailsOptionTypes Options { get; set; }
		#endregion

		#region Methods

		public void ExportToXml(StringBuilder xml)
		{
			string crlf = string.Empty;
			string tabCrlf = string.Empty;
		    

			// Both separators are empty, so the fragment has no line breaks or indentation.
			xml.Append(tabCrlf);
			xml.Append(string.Format(CultureInfo.CurrentCulture, "<Options id=\"{0}\" >", StrUtils.XmlEncode("DatabaseDetailsOptions")));

			xml.Append(crlf);
			xml.Append(DocCommon.FormatXmlOption("DatabaseSummaryInfo", Convert.ToInt16(DatabaseSummaryInfo,
				CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
			

			xml.Append("</Options>");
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
					case "DatabaseSummaryInfo":
						// val is parsed as a short under the invariant culture: any nonzero number
						// such as "2" gives true, "0" gives false, and non-numeric text throws.
						DatabaseSummaryInfo = Convert.ToBoolean(short.Parse(valAttrib.Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
						break;
					// This id is accepted and ignored, and ids with no case are skipped as well.
					case "IncludeSystemObjects":
						break;
				}
			}
		}

		#endregion
	}
}
