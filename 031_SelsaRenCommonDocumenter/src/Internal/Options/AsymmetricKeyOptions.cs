using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
	internal class AsymmetricKeyOptions : PermissionPropertiesOptions
	{
		public bool ExtendedProperties { get; private set; }

		#region Public methods

		/// <summary>
		/// Reads all options that are saved in xml file
		/// </summary>
		/// <param name="optionNode">Xml element that stores all document options 
		/// document options that is needed</param>
		public void ImportFromXml(XmlNode optionNode)
		{
			foreach (XmlNode node in optionNode.ChildNodes)
			{
				var optionValue = node.Attributes["id"].Value;
				var val = node.Attributes["val"]?.Value;

				if (val == null)
					continue;

				// Ids are prefixed with "AsymmetricKey" and are matched as literals, so renaming
				// the properties does not change which ids are read.
				switch (optionValue)
				{
					case "AsymmetricKeyProperties":
						// Only 1 is on; a non-numeric value throws FormatException.
						Properties = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case "AsymmetricKeyPermissions":
						Permissions = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case "AsymmetricKeyExtendedProperties":
						ExtendedProperties = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
				}
			}
		}

		#endregion
	}
}
