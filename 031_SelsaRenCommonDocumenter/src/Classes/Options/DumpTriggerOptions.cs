/*
 * Holds four trigger documentation choices as bits of a TriggerOptionTypes flags value and maps
 * them to and from XML. Each boolean property reads or flips one bit of Options, the only member
 * XmlSerializer stores, and raises a change event on each set. ExportToXml writes the four bits as
 * 0 or 1 Option entries, and ImportFromXml matches the same ids to restore them, so an id renamed
 * in one method must be renamed in the other.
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
	[XmlRoot("TriggerOptions")]
	public class DumpTriggerOptions : PropertyChangedBase, IBaseOperations
	{
		#region Properties

		[XmlIgnore]
		public bool ExtendedProperties
		{
			get { return (Options & TriggerOptionTypes.ExtendedProperties) == 0 ? false : true; }

			set
			{
			    if (value)
					Options |= TriggerOptionTypes.ExtendedProperties;
				else
					Options &= ~TriggerOptionTypes.ExtendedProperties;

			    OnPropertyChanged(this, nameof(ExtendedProperties));
			}
		}

		[XmlAttribute("TriggerOptionTypes")]
		public TriggerOptionTypes Options { get; set; }

		[XmlIgnore]
		public bool OptionsSection
		{
			// For example, if Options holds only the Type bit, this returns false while Type
			// returns true.
			get { return (Options & TriggerOptionTypes.OptionsSection) == 0 ? false : true; }

			set
			{
			    // Only the OptionsSection bit changes; setting false when it is already clear
			    // leaves Options as it was but still raises the event.
			    if (value)
					Options |= TriggerOptionTypes.OptionsSection;
				else
					Options &= ~TriggerOptionTypes.OptionsSection;

			    OnPropertyChanged(this, nameof(OptionsSection));
			}
		}

		[XmlIgnore]
		public bool Properties
		{
			get { return (Options & TriggerOptionTypes.Properties) == 0 ? false : true; }

			set
			{
			    if (value)
					Options |= TriggerOptionTypes.Properties;
				else
					Options &= ~TriggerOptionTypes.Properties;

			    OnPropertyChanged(this, nameof(Properties));
			}
		}

		[XmlIgnore]
		public bool Type
		{
			get { return (Options & TriggerOptionTypes.Type) == 0 ? false : true; }

			set
			{
			    if (value)
					Options |= TriggerOptionTypes.Type;
				else
					Options &= ~TriggerOptionTypes.Type;

			    OnPropertyChanged(this, nameof(Type));
			}
		}

		#endregion

		#region Methods

		public void ExportToXml(StringBuilder xml)
		{
			// Empty separators keep the whole fragment on one line with no indentation.
			string crlf = string.Empty;
			string tabCrlf = string.Empty;

			xml.Append(tabCrlf);
			xml.Append(string.Format(CultureInfo.InvariantCulture, "<Options id=\"{0}\">", StrUtils.XmlEncode("Trigger")));
			xml.Append(crlf);
			xml.Append(DocCommon.FormatXmlOption("TriggerProperties",
				Convert.ToInt16(Properties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

			xml.Append(crlf);
			// The OptionsSection property is written under the id TriggerOptions, not under its
			// own name.
			xml.Append(DocCommon.FormatXmlOption("TriggerOptions",
				Convert.ToInt16(OptionsSection, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

			xml.Append(crlf);
			xml.Append(DocCommon.FormatXmlOption("TriggerType",
				Convert.ToInt16(Type, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

			xml.Append(crlf);
			// Entries are written in the order Properties, Options, Type, ExtendedProperties;
			// import matches by id, so it does not depend on this order.
			xml.Append(DocCommon.FormatXmlOption("TriggerExtendedProperties",
				Convert.ToInt16(ExtendedProperties, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));

			xml.Append(tabCrlf);
			xml.Append("</Options>");
		}

		public void ImportFromXml(XmlNode node)
		{
			// Reads each Option child; nodes with unknown ids are ignored, and a later duplicate
			// id overwrites an earlier one.
			XmlNodeList list = node.SelectNodes("Option");
			foreach (XmlNode tmpNode in list)
			{
				XmlAttribute idAttrib = tmpNode.Attributes["id"];
				XmlAttribute valAttrib = tmpNode.Attributes["val"];
				switch (idAttrib.Value)
				{
					case "TriggerProperties":
						// val must parse as a short under the invariant culture; any nonzero value
						// sets the bit and 0 clears it.
						Properties = Convert.ToBoolean(short.Parse(valAttrib.Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
						break;
					case "TriggerOptions":
						OptionsSection = Convert.ToBoolean(short.Parse(valAttrib.Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
						break;
					case "TriggerExtendedProperties":
						ExtendedProperties = Convert.ToBoolean(short.Parse(valAttrib.Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
						break;
					case "TriggerType":
						Type = Convert.ToBoolean(short.Parse(valAttrib.Value, CultureInfo.InvariantCulture),
							CultureInfo.InvariantCulture);
						break;
				}
			}
		}

		#endregion
	}
}
