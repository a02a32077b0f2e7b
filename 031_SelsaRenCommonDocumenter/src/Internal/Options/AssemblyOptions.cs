using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
	/// <summary>
	/// Properties and Permissions come from the base class; only ExtendedProperties is declared
	/// here.
	/// </summary>
	internal class AssemblyOptions : PermissionPropertiesOptions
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

				// The ids carry an "Assembly" prefix, so several object types can share one
				// options file without their ids clashing.
				switch (optionValue)
				{
					case "AssemblyProperties":
						// Only 1 turns the flag on; non-numeric text throws and stops the loop.
						Properties = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case "AssemblyPermissions":
						Permissions = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case "AssemblyExtendedProperties":
						ExtendedProperties = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
				}
			}
		}

		#endregion
	}
}
