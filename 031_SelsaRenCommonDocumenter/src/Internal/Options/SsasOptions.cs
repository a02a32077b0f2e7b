/*
 * Loads ten yes/no switches from the children of an XML options element. Each switch stays false
 * unless a child whose id equals the property name carries a val that parses as the integer 1;
 * children without val are skipped and unknown ids are ignored. Setters are private, so this
 * import is the only way to change them.
 */
using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
	internal class SsasOptions
	{
		public bool Connections { get; private set; }
		public bool Cubes { get; private set; }
		public bool DataSources { get; private set; }
		public bool DataSourceViews { get; private set; }
		public bool Dimensions { get; private set; }
		public bool MiningStructures { get; private set; }
		public bool MultidimensionalRoles { get; private set; }
		public bool Perspectives { get; private set; }
		public bool Roles { get; private set; }
		public bool Tables { get; private set; }

		/// <summary>
		///     Reads all options that are saved in xml file
		/// </summary>
		/// <param name="optionNode">
		///     Xml element that stores all document options
		///     document options that is needed
		/// </param>
		public void ImportFromXml(XmlNode optionNode)
		{
			// Only direct children are visited, in document order, so a later child with the same
			// id overrides an earlier one.
			foreach (XmlNode node in optionNode.ChildNodes)
			{
				// Throws if a child has no attribute collection or no id attribute, leaving
				// switches set by earlier children in place.
				var optionValue = node.Attributes["id"].Value;
				var val = node.Attributes["val"]?.Value;

				if (val == null)
					continue;

				// Matched against nameof of each property, so accepted ids follow the property
				// names exactly, for example "DataSourceViews" but not "DataSourceView".
				switch (optionValue)
				{
					case nameof(DataSources):
						// Example: val="1" gives true, val="0" gives false, and val="x" throws
						// FormatException.
						DataSources = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(DataSourceViews):
						DataSourceViews = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Cubes):
						Cubes = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Dimensions):
						Dimensions = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(MiningStructures):
						MiningStructures = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Connections):
						Connections = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Tables):
						Tables = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Perspectives):
						Perspectives = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Roles):
						Roles = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(MultidimensionalRoles):
						MultidimensionalRoles = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						// Last case; the separate Roles and MultidimensionalRoles ids never affect
						// each other.
						break;
				}
			}
		}
	}
}
