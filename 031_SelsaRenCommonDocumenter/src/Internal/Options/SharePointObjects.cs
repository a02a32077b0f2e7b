/*
 * Holds twelve yes/no switches and fills them from an XML options element. ImportFromXml walks the
 * element's direct children, reads each child's id and val attributes, and when the id equals a
 * property's name sets that property to true only if val parses as the integer 1. Unknown ids and
 * children without val are skipped, and switches not mentioned keep their previous value, which is
 * false until the first import.
 */
using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
	internal class SharePointObjects
	{
		public bool ApplicationManagement { get; private set; }
		public bool Applications { get; private set; }
		public bool BackupAndRestore { get; private set; }
		public bool FarmOverview { get; private set; }
		public bool GeneralApplicationSettings { get; private set; }
		public bool Monitoring { get; private set; }
		public bool Security { get; private set; }
		public bool ServersInFarmObject { get; private set; }
		public bool ServicesOnServer { get; private set; }
		public bool SystemSettings { get; private set; }
		public bool UpgradeAndMigration { get; private set; }
		public bool UserLicensing { get; private set; }

		/// <summary>
		/// Reads all options that are saved in xml file
		/// </summary>
		/// <param name="optionNode">Xml element that stores all document options 
		/// document options that is needed</param>
		public void ImportFromXml(XmlNode optionNode)
		{
			foreach (XmlNode node in optionNode.ChildNodes)
			{
				// A child with no attribute collection, such as a text or comment node, or an
				// element without an id attribute, makes this line throw and ends the import with
				// later children unread.
				var optionValue = node.Attributes["id"].Value;
				var val = node.Attributes["val"]?.Value;

				// Skipping leaves the matching switch at its prior value instead of resetting it
				// to false.
				if (val == null)
					continue;

				// Case labels use nameof, so ids must match the property names exactly and
				// case-sensitively; renaming a property changes which XML id it accepts.
				switch (optionValue)
				{
					case nameof(ApplicationManagement):
						// Parsing uses the invariant culture: "1" gives true, "0" or "2" give
						// false, and a non-integer such as "true" throws FormatException, keeping
						// switches already set.
						ApplicationManagement = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Applications):
						Applications = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(BackupAndRestore):
						BackupAndRestore = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(FarmOverview):
						FarmOverview = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(GeneralApplicationSettings):
						GeneralApplicationSettings = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Monitoring):
						Monitoring = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Security):
						Security = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ServersInFarmObject):
						ServersInFarmObject = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(ServicesOnServer):
						ServicesOnServer = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(SystemSettings):
						SystemSettings = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(UpgradeAndMigration):
						UpgradeAndMigration = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(UserLicensing):
						UserLicensing = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						// Last case; any id not listed above matches nothing and is ignored.
						break;
				}
			}
		}
	}
}
