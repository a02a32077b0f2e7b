/*
 * Reads ten yes/no switches from the children of an XML options element. A child whose id equals a
 * property name sets that property to true when its val parses as 1 and to false for any other
 * integer; children without val and unknown ids change nothing. The setters are private, so the
 * switches start false and only this import changes them.
 */
using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.Options
{
	internal class TableauOptions
	{
		public bool DataSources { get; private set; }
		public bool DataSourceTableColumns { get; private set; }
		public bool DataSourceTables { get; private set; }
		public bool Groups { get; private set; }
		public bool Projects { get; private set; }
		public bool Schedules { get; private set; }
		public bool Subscriptions { get; private set; }
		public bool Users { get; private set; }
		public bool Views { get; private set; }
		public bool Workbooks { get; private set; }

		/// <summary>
		/// Reads all options that are saved in xml file
		/// </summary>
		/// <param name="optionNode">Xml element that stores all document options 
		/// document options that is needed</param>
		public void ImportFromXml(XmlNode optionNode)
		{
			// Direct children only, in document order; with a repeated id the last child wins.
			foreach (XmlNode node in optionNode.ChildNodes)
			{
                // A child without attributes, such as a text or comment node, or one lacking id
                // makes this line throw, ending the import part way.
                var optionValue = node.Attributes["id"].Value;
                var val = node.Attributes["val"]?.Value;

                if (val == null)
					continue;

				// Ids are compared exactly, case-sensitively, with the property names through
				// nameof.
				switch (optionValue)
				{
					case nameof(Projects):
						Projects = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(DataSources):
						DataSources = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(DataSourceTables):
						DataSourceTables = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(DataSourceTableColumns):
						// Example: val="1" gives true, val="0" gives false, and val="on" throws
						// FormatException.
						DataSourceTableColumns = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Workbooks):
						Workbooks = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Views):
						Views = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Users):
						Users = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Groups):
						Groups = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Schedules):
						Schedules = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						break;
					case nameof(Subscriptions):
						Subscriptions = int.Parse(val, CultureInfo.InvariantCulture) == 1;
						// Last case; any other id is ignored.
						break;
				}
			}
		}

	}
}
