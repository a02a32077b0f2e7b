/*
 * Fills nine yes/no switches from an XML options element; each child's id picks a switch, and its
 * val, parsed as an integer, turns that switch on only when it equals 1. Most ids match property
 * names through nameof, but two are fixed string literals. Setters are private, so the import is
 * the only way to change the switches, which start false.
 */
using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
	internal class SsrsOptions
	{
		public bool Datasets { get; private set; }
		public bool DataSources { get; private set; }
		public bool EmbeddedImages { get; private set; }
		public bool PageBody { get; private set; }
		public bool PageFooter { get; private set; }
		public bool PageHeader { get; private set; }
		public bool Parameters { get; private set; }
		public bool SharedDatasets { get; private set; }
		public bool SharedDataSources { get; private set; }

		/// <summary>
		///     Reads all options that are saved in xml file
		/// </summary>
		/// <param name="optionNode">
		///     Xml element that stores all document options
		///     document options that is needed
		/// </param>
		public void ImportFromXml(XmlNode optionNode)
		{
			foreach (XmlNode node in optionNode.ChildNodes)
			{
				// Skips children without an attribute collection, such as text or comment nodes,
				// which would otherwise throw on the next line; an element missing id still throws
				// there.
				if (node.Attributes == null)
					continue;

				var optionValue = node.Attributes["id"].Value;
				var val = node.Attributes["val"]?.Value;

				// A child with id but no val leaves its switch unchanged.
				if (val == null)
					continue;

				switch (optionValue)
				{
					case nameof(DataSources):
						DataSources = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Datasets):
						Datasets = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					// This id and the next are string literals, not nameof, so the accepted XML id
					// differs from the property name and renaming the property does not change
					// what is read.
					case "EmbededImages":
						EmbeddedImages = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case "Parametars":
						Parameters = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(SharedDatasets):
						SharedDatasets = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(SharedDataSources):
						SharedDataSources = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					// The three page switches are independent; setting one never implies the
					// others.
					case nameof(PageBody):
						PageBody = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(PageHeader):
						PageHeader = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(PageFooter):
						PageFooter = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
				}
			}
		}
	}
}
